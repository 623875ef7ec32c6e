/*
 * Runs SQL through two database layers: CData with CConn over OleDb, and CSqlData over SqlClient.
 * Each call builds its command or adapter on the connection that conn() or the conn property hands
 * out. That accessor replaces any connection that is not open with a new, opened one, so callers
 * need no separate open step. Fetches return a DataSet and commands return ExecuteNonQuery's row
 * count. Some methods turn database errors into null, -1 or a partly filled set, while others let
 * them reach the caller.
 */
using System;
using System.Collections;

namespace FileDataLib
{
	public class CData
	{
		
			private CConn m_connection;
			private string connstr;

			/// <summary>
			/// The CConn made here has no connection string, and nothing opens until the first
			/// conn() call.
			/// </summary>
			public CData()
			{
				m_connection = new CConn();
			}
			public CData( string pConnStr)
			{
				connstr=pConnStr;
				m_connection = new CConn(connstr);
			}

			public System.Data.DataSet getDataSet(string sSQL,int recs)
			{
				System.Data.OleDb.OleDbCommand sqlCmd = new System.Data.OleDb.OleDbCommand(sSQL, m_connection.conn());
				System.Data.OleDb.OleDbDataAdapter sqlAdapter = new System.Data.OleDb.OleDbDataAdapter(sqlCmd);
				System.Data.DataSet dsData = new System.Data.DataSet();
				sqlAdapter.Fill(dsData);
				return dsData;
			}

			public System.Data.DataSet getDataSet(string sSQL,string src)
			{
				System.Data.OleDb.OleDbCommand sqlCmd = new System.Data.OleDb.OleDbCommand(sSQL, m_connection.conn());
				System.Data.OleDb.OleDbDataAdapter sqlAdapter = new System.Data.OleDb.OleDbDataAdapter(sqlCmd);
				System.Data.DataSet dsData = new System.Data.DataSet(src);
				sqlAdapter.Fill(dsData);
				return dsData;
			}

			/// <summary>The values fill the SQL's ? marks, in order.</summary>
			public System.Data.DataSet getDataSet(string sSQL, params object[] values)
			{
				System.Data.OleDb.OleDbCommand sqlCmd = new System.Data.OleDb.OleDbCommand(sSQL, m_connection.conn());
				// OleDb binds parameters by position, so every one can be named '?'. A lone extra
				// int or string argument picks the (string,int) or (string,string) overload
				// instead, so getDataSet(sql, 5) binds nothing; pass new object[] { 5 } to bind
				// it.
				foreach (object value in values)
					sqlCmd.Parameters.AddWithValue("?", value);
				System.Data.DataSet dsData = new System.Data.DataSet();
				new System.Data.OleDb.OleDbDataAdapter(sqlCmd).Fill(dsData);
				return dsData;
			}

			public System.Data.DataSet getDataSet(string sSQL)
			{
				try
				{
					System.Data.OleDb.OleDbCommand sqlCmd = new System.Data.OleDb.OleDbCommand(sSQL, m_connection.conn());
					System.Data.OleDb.OleDbDataAdapter sqlAdapter = new System.Data.OleDb.OleDbDataAdapter(sqlCmd);
					System.Data.DataSet dsData = new System.Data.DataSet();
					sqlAdapter.Fill(dsData);
					return dsData;
				}
				catch( System.Data.OleDb.OleDbException eDB)
				{
					string s = eDB.Message;
					// Only an OleDbException becomes null; other exceptions reach the caller.
					return null;
				}
			}

			/// <summary>values, if any, fill the command's ? placeholders in order.</summary>
			public int exeCommand(string sSQL, params object[] values)
			{
				try
				{
					System.Data.OleDb.OleDbCommand oleCmd = new System.Data.OleDb.OleDbCommand(sSQL, m_connection.conn());
					foreach (object value in values)
						oleCmd.Parameters.AddWithValue("?", value);
					// Returns the rows affected. The -1 below marks an OleDbException, but
					// ExecuteNonQuery itself also gives -1 for statements other than UPDATE,
					// INSERT and DELETE.
					return oleCmd.ExecuteNonQuery();
				}
				catch( System.Data.OleDb.OleDbException eDB )
				{
					string s = eDB.Message;
					return -1;
				}
			}

			public System.Data.OleDb.OleDbConnection conn
			{
				get
				{
					return m_connection.conn() ;
				}
			}
	}

	public class CConn
	{
		private System.Data.OleDb.OleDbConnection m_conn;

		public string connstr;

		public CConn()
		{}
		public CConn(string pConnStr)
		{
			connstr=pConnStr;
			m_conn=conn();
		}

		public void Dispose()
		{
			try
			{
				m_conn.Close();
			} catch {}
		}

		public System.Data.OleDb.OleDbConnection conn()
		{
			if ( m_conn == null )
				m_conn = new System.Data.OleDb.OleDbConnection();
			if ( m_conn.State != System.Data.ConnectionState.Open )
			{
				// Any connection that is not open, including the blank one made just above, is
				// replaced by a new one built from connstr as it stands at this call.
				m_conn = new System.Data.OleDb.OleDbConnection ( connstr );
				try
				{
					m_conn.Open();
				}
				catch( System.Data.OleDb.OleDbException eDB )
				{
					// A failed open is swallowed, so the connection returned can still be closed.
					string s = eDB.Message;
				}
			}
			return m_conn ;
		}
	}

	public sealed class CSqlData
	{
			private System.Data.SqlClient.SqlConnection mConnection;
			private int mRowCount;
			public string connstr;

			ArrayList errList = new ArrayList();

			public CSqlData()
			{
				// connstr is still null here. The conn property rebuilds from conn_str whenever
				// the connection is not open, so a connstr assigned after construction is used
				// from the next call.
				mConnection =new System.Data.SqlClient.SqlConnection(conn_str);
			}

			public CSqlData( string pConnStr)
			{
				connstr=pConnStr;
				mConnection = new System.Data.SqlClient.SqlConnection(conn_str);
			}

  
			public System.Data.DataSet getDataSet( string SQL )
			{
				mRowCount = -1;
				System.Data.DataSet dsData = new System.Data.DataSet("tempds");

				// conn is read outside the try, so a failure to open reaches the caller, while
				// Fill errors are swallowed.
				System.Data.SqlClient.SqlDataAdapter sqlAdp= new System.Data.SqlClient.SqlDataAdapter(SQL, conn);
				sqlAdp.MissingSchemaAction = System.Data.MissingSchemaAction.AddWithKey;
				
				try 
				{
					// Rows land in a table named Table1. On an error the set comes back with
					// whatever was loaded, possibly no table.
					sqlAdp.Fill(dsData,"Table1");
				} 
				catch (System.Exception ex) 
				{
					string s=ex.Message;
				}				
				
				return dsData;
			}
			
			public int exeCommand(string sSQL)
			{
				try
				{
					System.Data.SqlClient.SqlCommand sqlCom =new System.Data.SqlClient.SqlCommand(sSQL,conn);
					return sqlCom.ExecuteNonQuery();
				}
				catch( System.Exception eDB )
				{
					string s=eDB.Message;
					return -1;
				}
			}

			/*
			 * Property returns the Connection Object of data layer.
			 */
			public System.Data.SqlClient.SqlConnection conn
			{
				get
				{
					if (mConnection.State!=System.Data.ConnectionState.Open)
					{
						mConnection=new System.Data.SqlClient.SqlConnection(conn_str);
						mConnection.Open();
					}
					return mConnection;
				} 
			}

			public string conn_str
			{
				get{ return connstr;}
			}

			public int currentRowCount
			{
				get{return mRowCount;}
			}

	}
}
