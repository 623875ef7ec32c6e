// Stand-in for the Jet OLE DB provider (System.Data.OleDb). Mono implements no OleDb and the Jet
// engine runs only on Windows, so these are the OleDb types the code calls, handing on to SQLite
// through Mono.Data.Sqlite. Of Jet it emulates only what the code needs: the file named by
// Data Source (a missing file is an error), SELECT TOP n, COUNTER and int identity columns,
// 32-bit integers, and every error as an OleDbException.
using System.Collections;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public class OleDbException : DbException
	{
		public OleDbException(string message, Exception inner) : base(message, inner) { }
	}

	public class OleDbConnection
	{
		private SqliteConnection m_conn;
		private string m_file;

		public OleDbConnection() { }

		public OleDbConnection(string connectionString)
		{
			Match m = Regex.Match(connectionString, @"Data Source=([^;]*)", RegexOptions.IgnoreCase);
			if (m.Success) m_file = m.Groups[1].Value.Trim().Replace('\\', '/');
		}

		public ConnectionState State
		{
			get { return m_conn == null ? ConnectionState.Closed : m_conn.State; }
		}

		public void Open()
		{
			if (m_file == null || !IO.File.Exists(m_file))
				throw new OleDbException("Could not find file '" + m_file + "'.", null);
			try
			{
				m_conn = new SqliteConnection("Data Source=" + m_file);
				m_conn.Open();
			}
			catch (Exception e)
			{
				m_conn = null;
				throw new OleDbException(e.Message, e);
			}
		}

		public void Close()
		{
			if (m_conn != null) m_conn.Close();
		}

		internal SqliteConnection sqlite
		{
			get
			{
				if (State != ConnectionState.Open)
					throw new OleDbException("The connection is not open.", null);
				return m_conn;
			}
		}
	}

	public class OleDbParameterCollection
	{
		internal ArrayList values = new ArrayList();

		/// <summary>Jet's parameters are positional, so only the order of the values counts.</summary>
		public void AddWithValue(string name, object value)
		{
			values.Add(value);
		}
	}

	public class OleDbCommand
	{
		private string m_sql;
		private OleDbConnection m_conn;
		private OleDbParameterCollection m_params = new OleDbParameterCollection();

		public OleDbCommand(string sql, OleDbConnection conn)
		{
			m_sql = sql;
			m_conn = conn;
		}

		public OleDbParameterCollection Parameters
		{
			get { return m_params; }
		}

		public int ExecuteNonQuery()
		{
			try
			{
				using (SqliteCommand cmd = toSqlite())
					return cmd.ExecuteNonQuery();
			}
			catch (OleDbException) { throw; }
			catch (Exception e) { throw new OleDbException(e.Message, e); }
		}

		/// <summary>Jet SQL as SQLite takes it: TOP n becomes LIMIT n, autonumbers become
		/// INTEGER PRIMARY KEY AUTOINCREMENT.</summary>
		internal SqliteCommand toSqlite()
		{
			string sql = m_sql;
			Match top = Regex.Match(sql, @"^\s*SELECT\s+TOP\s+(\d+)\s", RegexOptions.IgnoreCase);
			if (top.Success)
				sql = "SELECT " + sql.Substring(top.Length) + " LIMIT " + top.Groups[1].Value;
			if (Regex.IsMatch(sql, @"^\s*CREATE\s+TABLE", RegexOptions.IgnoreCase))
				sql = Regex.Replace(sql, @"\b(COUNTER|int\s+identity)\b", "INTEGER PRIMARY KEY AUTOINCREMENT", RegexOptions.IgnoreCase);
			SqliteCommand cmd = new SqliteCommand(sql, m_conn.sqlite);
			foreach (object value in m_params.values)
				cmd.Parameters.Add(new SqliteParameter { Value = value });
			return cmd;
		}
	}

	public class OleDbDataAdapter
	{
		private OleDbCommand m_cmd;

		public OleDbDataAdapter(OleDbCommand cmd)
		{
			m_cmd = cmd;
		}

		/// <summary>
		/// Fills one table named "Table". Jet's integers are 32-bit, so SQLite's 64-bit integers
		/// fill as Int32; a column takes the type of its first value that is not null.
		/// </summary>
		public int Fill(DataSet ds)
		{
			try
			{
				DataTable table = new DataTable("Table");
				ArrayList rows = new ArrayList();
				using (SqliteCommand cmd = m_cmd.toSqlite())
				using (SqliteDataReader reader = cmd.ExecuteReader())
				{
					Type[] types = new Type[reader.FieldCount];
					for (int i = 0; i < reader.FieldCount; i++)
						types[i] = reader.GetFieldType(i);
					while (reader.Read())
					{
						object[] row = new object[reader.FieldCount];
						for (int i = 0; i < reader.FieldCount; i++)
						{
							row[i] = reader.GetValue(i);
							if (row[i] is long) row[i] = Convert.ToInt32(row[i]);
						}
						rows.Add(row);
					}
					for (int i = 0; i < types.Length; i++)
					{
						foreach (object[] row in rows)
							if (!(row[i] is DBNull)) { types[i] = row[i].GetType(); break; }
						if (types[i] == typeof(long)) types[i] = typeof(int);
						string name = reader.GetName(i);
						for (int n = 1; table.Columns.Contains(name); n++) name = reader.GetName(i) + n;
						table.Columns.Add(name, types[i]);
					}
				}
				foreach (object[] row in rows)
					table.Rows.Add(row);
				ds.Tables.Add(table);
				return rows.Count;
			}
			catch (OleDbException) { throw; }
			catch (Exception e) { throw new OleDbException(e.Message, e); }
		}
	}
}
