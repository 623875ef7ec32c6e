/*
 * Runs SQL Server queries into a DataSet and runs non-query commands. Both go through conn, and
 * any exception is passed back to the caller.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;

namespace selraTra { 


public sealed class CSqlData  
	{
		public  CSqlData()
		{
			mConnection    = new SqlConnection(conn_str);
		}

		private SqlConnection mConnection;

		private int mRowCount;

		ArrayList errList = new ArrayList(); 

		public DataSet getDataSet(string SQL)
		{
			mRowCount = -1;
			DataSet ds = new DataSet("tempds");
			SqlDataAdapter sda= new SqlDataAdapter(SQL,conn);
			// AddWithKey also loads primary key information into the filled table.
			sda.MissingSchemaAction = MissingSchemaAction.AddWithKey;

			try
			{
				sda.Fill(ds, "Table1"); 
			}
			catch(Exception Xx)
			{
				string save = Xx.Message;
				throw;
			}

			return ds;
		}


		public	int exeCommand(string sSQL)
		{
			try
			{
				SqlCommand cmd = new SqlCommand(sSQL, this.conn);
				return cmd.ExecuteNonQuery();
			}
			catch(Exception Xx)
			{
				string save = Xx.Message;
				throw;
			}
		}

		/// <summary>
		/// When the current connection is not open, a new one is created and opened in its place,
		/// so each call gets an open connection.
		/// </summary>
		public SqlConnection conn
		{
			get
			{
				if (mConnection.State != System.Data.ConnectionState.Open)
				{
					mConnection    = new SqlConnection(conn_str);
					mConnection.Open();
				}

				return mConnection;
			}
		}

		public string conn_str 
		{
			get{ return  @"server=dbhost.example;Integrated Security=SSPI;database=Scriptorium";}
		}

		public int currentRowCount
		{
			get { return mRowCount;}
		}

	}
}
