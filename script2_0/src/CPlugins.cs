using System.Collections;
using scriptLib;
using System.Data;
using FileDataLib;

namespace script2_0
{
    /// <summary>
    /// Provide info about the plugIns
    /// </summary>
	public class CPlugins
	{
		public CPlugins(CApplication pApp)
		{
			m_app = pApp;
			m_loadedPlugins = new ArrayList();
		}

		protected CApplication m_app;

		public ArrayList m_loadedPlugins;
		
		/// <summary>
		/// Reads the Plugin table of every .spi file in the program folder and returns the highest
		/// index of the file array, so one file gives 0 and no files give -1.
		/// </summary>
		public int loadPlugins()
		{
			System.IO.DirectoryInfo myDir = new System.IO.DirectoryInfo(this.m_app.getRootPath);
			System.IO.FileInfo[] fiDir = myDir.GetFiles("*.spi");
			DataSet ds1;
			plugIn p;
			// A file whose read throws an OLE DB error is skipped.
			p = new plugIn();

			foreach (System.IO.FileInfo fFile in fiDir)
			{
				ds1 = new DataSet();

				try
				{
					string sql;
					sql = "Select * from Plugin";
					System.Data.OleDb.OleDbCommand mySQLCommand;
					System.Data.OleDb.OleDbDataAdapter mySQLDataAdapter;
					mySQLCommand = new System.Data.OleDb.OleDbCommand(sql, getConn(fFile.Name));
					mySQLDataAdapter = new System.Data.OleDb.OleDbDataAdapter(mySQLCommand);
					mySQLDataAdapter.Fill(ds1);
					// Only the first row of the Plugin table is used.
					DataRow vDataRow = ds1.Tables[0].Rows[0];

					p = new plugIn();
                    p.FileName = fFile.Name;
                    p.plugInId = (int)vDataRow["PluginId"];
                    p.plugInTitle = vDataRow["PluginName"].ToString();
                    p.plugInType = (int)vDataRow["PluginType"];
                    p.plugInLoadedState = (int)vDataRow["LoadPlugin"];

                }
				catch(System.Data.OleDb.OleDbException oleEx)
				{
                    string oleMess = oleEx.Message;					
                    continue;
				}
                
                m_loadedPlugins.Add(p);
                
			}

            return fiDir.GetUpperBound(0);

		}

        /// <summary>
        /// get the row from the plugin database
        /// </summary>
        /// <param name="plugin">the plugin to retrienve</param>
        /// <returns>a row object</returns>
        public DataRow getEntry(plugIn plugin)
        {
            string sql = "select * from pluginData where id=" + plugin.plugInId.ToString();
            DataSet ds;
            string pConn = m_app.getPlugin.getPluginsConnStr(plugin.FileName);
            CData cd = new CData(pConn);
            ds = cd.getDataSet(sql);

            try
            {
                return ds.Tables[0].Rows[0];
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Get the connection string for a plugin
        /// </summary>
        /// <param name="modFile">Name of the plugin file</param>
        /// <returns>string detailing path to the plugin</returns>
        public string getPluginsConnStr(string modFile)
        {
            // The plugin file name is appended to the program folder, so it must be a bare file
            // name.
            return "Provider=Microsoft.Jet.OLEDB.4.0;User ID=;Data Source=" + m_app.getRootPath + "\\" + modFile + ";";
        }

        /// <summary>
        /// Get the CData object for a plugin connection string
        /// </summary>
        /// <param name="modFile">Name of the plugin file</param>
        /// <returns>The open CData object</returns>
        public CData getPluginsDB(string modFile)
        {
            return new CData(getPluginsConnStr(modFile));
        }

        /// <summary>
        /// Get plugin connection
        /// </summary>
        /// <param name="fileName">Plugin file</param>
        /// <returns>the connection to the plugin database</returns>
        public System.Data.OleDb.OleDbConnection getConn(string fileName)
        {
            return new CConn(getPluginsConnStr(fileName)).conn();
        }

        /// <summary>
        /// The LOADPlugins values count the combinations of three plugins from 0 to 6, with -1
        /// meaning none.
        /// </summary>
        public const int Plugins_LOADED = 1;
        public const int Plugins_NOT_LOADED = 2;
        public const int Plugins_MAX = 2;
        public const int LOADPlugins_NONE = -1;
        public const int LOADPlugins_1 = 0;
        public const int LOADPlugins_2 = 1;
        public const int LOADPlugins_3 = 2;
        public const int LOADPlugins_1AND2 = 3;
        public const int LOADPlugins_1AND3 = 4;
        public const int LOADPlugins_2AND3 = 5;
        public const int LOADPlugins_ALL = 6;

    
	}
}
