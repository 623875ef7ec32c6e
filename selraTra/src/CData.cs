/*
 * Runs SQL against one OleDb database. CData holds a CConn, which keeps a single connection open
 * and replaces it whenever it is found not open. Queries come back as a DataSet whose first table
 * callers read. Commands return the affected-row count, or -1 when the provider raises an
 * OleDbException.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace selraTra { 

/// <summary>
/// Summary description for CData.
/// </summary>

    public class CData 
    {
        private CConn m_connection;
        private string connstr;

        public CData(string pConnStr)
        {
            connstr = pConnStr;
            // CConn opens the connection straight away, so a bad connection string throws here
            // rather than on the first query.
            m_connection = new CConn(connstr);
        }

        public DataSet getDataSet(string sSQL, int recs)
        {
            OleDbCommand  sqlComm = new OleDbCommand(sSQL, this.m_connection.conn());
            OleDbDataAdapter sql = new OleDbDataAdapter(sqlComm);
            DataSet retVal = new DataSet();

            // Fill adds one table, and callers read it as Tables[0].
            sql.Fill(retVal);
            return retVal;
        }

        public DataSet getDataSet(string sSQL)
        {
            OleDbCommand  sqlComm = new OleDbCommand(sSQL, this.m_connection.conn());
            OleDbDataAdapter sql = new OleDbDataAdapter(sqlComm);
            DataSet retVal = new DataSet();
            sql.Fill(retVal);
            return retVal;
        }

        public int exeCommand(string sSQL)
        {
            try
            {
                OleDbCommand cmd = new OleDbCommand(sSQL, this.m_connection.conn());
                return cmd.ExecuteNonQuery();
            }
            catch(OleDbException ayy)
            {
                string peeps = ayy.Message;
                // -1 stands apart from a real count of 0 rows; savePage tests for it to report a
                // failed save.
                return -1;
            }
        }

        public int exeCommand(string sSQL, params object[] values)
        {
            try
            {
                OleDbCommand cmd = new OleDbCommand(sSQL, this.m_connection.conn());
                // Parameters are positional: the values fill each ? in order, and a null is sent
                // as DBNull.
                foreach (object value in values)
                    cmd.Parameters.AddWithValue("?", value ?? DBNull.Value);
                return cmd.ExecuteNonQuery();
            }
            catch(OleDbException ayy)
            {
                string peeps = ayy.Message;
                return -1;
            }
        }

        public OleDbConnection conn
        {
            get
            {
                return m_connection.getconn;
            }
        }
    }

    public class CConn
    {
        public CConn()
        {
        }

        public CConn(string pConnStr)
        {
            connstr = pConnStr;
            m_conn = conn();
        }

        public string connstr;	

        private OleDbConnection m_conn;

        /// <summary>
        /// With the parameterless constructor m_conn is null, and the resulting exception is
        /// swallowed like any other.
        /// </summary>
        public void Dispose()
        {
            try
            {
                m_conn.Close();
            }
            catch{};
        }

        public OleDbConnection conn()
        {
            if (m_conn == null)
                m_conn = new OleDbConnection();

            // A closed connection is not reopened but replaced by a new one built from connstr, so
            // after rebind closes it, later calls still work.
            if (m_conn.State != System.Data.ConnectionState.Open)
            {
                m_conn = new OleDbConnection(connstr);
                m_conn.Open();
            }
            return m_conn;
        }

        public OleDbConnection getconn
        {
            get
            {
                if (m_conn == null)
                    m_conn = new OleDbConnection();

                if (m_conn.State != System.Data.ConnectionState.Open)
                {
                    m_conn = new OleDbConnection(connstr);
                    m_conn.Open();
                }
                return m_conn;
            }
        }
    }
}
