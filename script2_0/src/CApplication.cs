/*
 * Builds and holds the application-wide services and lists, then runs the main window. The
 * constructor shows a splash form, opens the local Access data store, and loads parameters and
 * font definitions. It then creates the module, plugin, agent, persistence and history managers,
 * and fills the digital-book and text lists from the DigitalTexts and Texts tables. Main creates
 * the application first, then the main window, and hands that window back through mainWindow
 * before Application.Run. Forms built on frmBase read mainWindow as their MDI parent, so this
 * order matters. Other code reaches the services through the get* properties.
 */
using System;
using scriptLib;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Tools;
using FileDataLib;
using System.Threading;


namespace script2_0
{
	/// <summary>
	/// Central Point for the application to get to other parts of 
	/// application. 
	/// Used to get and set global parameters and defaults
	/// </summary>
	/// 
	public class CApplication : object 
	{
		public const int APP_FORM_BIBLE = 1;
		public const int APP_FORM_BOOK = 2;
		public const int APP_FORM_BRWSR = 3;
		public const int APP_FORM_FILE = 4;
		public const int APP_FORM_BIBLIO = 5;

		protected frmMainWin m_main_window;
		/// <summary>
		///  The main Sql Server Connection string used to open connection within all app code
		/// </summary>
		protected CSqlData mSQLdata;
		protected CData m_local_data;
		protected CUiUtility ui;
		protected CModules modules;
		protected CPlugins plugins;
		protected CHistoryMgr m_hist_manager;
		protected CAgent m_scriptAgent;
		protected CDocumentPersistManager m_persistMgr;
		protected string SQL_CONN_STRING;
		protected string ACCESS_CONN_STRING;
		protected string APP_DATA_PATH;
		
		public bool DB_SQL_SERVER = false;


		/// <summary>
		/// Counters handed out by getTextSeed and getUtilSeed; the constructor starts them at 1000
		/// and 100.
		/// </summary>
		protected int textIdSeed;
		protected int UtilIdSeed;

		protected ArrayList texts;	
		
		//digital book vals
		protected ArrayList m_books;

		public fSplash splash;

		public CApplication()
		{
			splash = new fSplash();
			splash.Show();
			splash.Refresh();
            
			ui = new CUiUtility(this, 0);

			//Access STRING
            ACCESS_CONN_STRING = "Provider=Microsoft.Jet.OLEDB.4.0;"	+
                @"User ID=;" + 
                @"Data Source=exegesis.mdb;";
			
				
			
			// Must exist before popMainLists runs, since that method reads both tables through
			// getLocalData.
			m_local_data = new CData(ACCESS_CONN_STRING);
			ui.loadAppParameters();
			ui.loadFontDefs();
			 
			// Created before popMainLists, which ends by passing the text list to
			// modules.loadModules.
			modules = new CModules(this);
			plugins = new CPlugins(this);
			

			plugins.loadPlugins();

			m_scriptAgent = new CAgent(this);
			
			m_persistMgr = new CDocumentPersistManager(this, null);
			

			m_hist_manager = new CHistoryMgr(this);
			DB_SQL_SERVER = false;
			if(DB_SQL_SERVER)
			{
				SQL_CONN_STRING = @"server=" + 
					this.ui.SQL_CONN_SERVER
					+ ";UID=" + this.ui.SQL_CONN_UID
					+ ";pwd=;database=" + this.ui.SQL_CONN_INIT_CATALOG.Trim()  
					+ "; ";

				mSQLdata = new CSqlData(SQL_CONN_STRING);
			} 

			m_books = new ArrayList();
			texts = new ArrayList();

			
			this.popMainLists();
			textIdSeed = 1000;
			UtilIdSeed = 100;



			// Blocks the constructor, and so the thread that shows the splash, for five seconds
			// before Main goes on to build the main window.
			System.Threading.Thread.Sleep(5000);
			splash.Refresh();

		}
		[STAThread]
		static void Main()
		{
			
			
			CApplication app = new CApplication(); 

			frmMainWin win = new frmMainWin(app);
			// The setter keeps only the first window it is given and ignores later assignments. It
			// must run before any frmBase with a window type other than WINTYPE_NULL is built.
			app.mainWindow = win;
			
			try{
				Application.Run(win);
			}
			catch(Exception e)
			{
				// An exception escaping the message loop ends in this message box, after which
				// Main returns.
				MessageBox.Show("The application has encountered an unrecoverable error. script2_0 will now exit.", 
					"Fatal Exception\r" + e.Message, 
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
			}
		}

		/// <summary>
		/// Rebuilds m_books, ordered by displayOrder, and texts, ordered by id, from scratch, so
		/// calling it again replaces both lists rather than appending. A null in any column that is
		/// cast to int or bool throws InvalidCastException here.
		/// </summary>
		public void popMainLists()
		{
			//build local list variables
			
			DataSet ds2 = this.getLocalData.getDataSet("Select * from DigitalTexts where active order by displayOrder");
			this.m_books = new ArrayList();
			
			for (int i=0; i<ds2.Tables[0].Rows.Count; i++)
			{
				DataRow row = ds2.Tables[0].Rows[i];
				DigitalBook book = new DigitalBook();
				book.name = row["name"].ToString();
				book.pageCount = (int) row["pageCount"];
				book.id = (int)row["id"];
				book.tablename = row["booktable"].ToString();
				// pageIndex takes the displayOrder column, not a page number.
				book.pageIndex =(int) row["displayOrder"];
				m_books.Add(book);
			}


			ds2 = this.getLocalData.getDataSet("Select * from DigitalTexts where active order by displayOrder");


			String sql = "select * from Texts order by id";

			ds2 = this.getLocalData.getDataSet(sql);
			bool temp;
			String listTableName = "ChapterHeader";
			texts = new ArrayList();

			for (int x=0; x<ds2.Tables[0].Rows.Count; x++)
			{
				DataRow row = ds2.Tables[0].Rows[x];
				scriptLib.Volume book = new scriptLib.Volume((int)row["id"]);

				book.BookTable = row["BookTable"].ToString();	
				book.NameTable = row["NameTable"].ToString();		
				book.Book = row["BookName"].ToString();
				book.startChapter =(int)row["book_id_start"];
				book.endChapter = (int) row["book_id_end"];

				int typ = (int)row["type"];
				temp = (bool) row["useView"];

				// Only type 1 texts with useView set get the ChapterHeader list table. Type 1
				// means a Bible, and any other type is a text that is single-chapter when useView
				// is off.
				if(temp && typ == 1)
					book.ListTable = listTableName;

				// Example: type 2 with useView false gives a BOOK marked single-chapter with no
				// ListTable. Type 1 with useView false gives a BIBLE with no ListTable.
				if(typ == 1)
					book.BookType = bookType.BIBLE;
				else
				{
					book.BookType = bookType.BOOK;
					book.isSingleChapter = !temp;
				}
				

				texts.Add(book);
			}
		    // Passed by ref, so loadModules may add to or replace the list held in texts.
		    modules.loadModules(ref texts);
		}

		public CHistoryMgr getHistoryMgr
		{
			get{return m_hist_manager;}
		}
        


		public ArrayList getDigitalBookList
		{
			get{return m_books;}
			set{m_books = value;}
		}
		public ArrayList getScriptList
		{
			get{return texts;}
			set{texts = value;}
		}


		public frmMainWin mainWindow
		{
			get{return m_main_window;}
			set{ if(m_main_window==null) m_main_window = value;}
		}
		
		public int getTextSeed
		{
			// Post-increment: the first read returns 1000, the next 1001, and so on, so every read
			// advances the counter.
			get{return textIdSeed++;}
		}

		public string getRootPath
		{
			get{ return Application.StartupPath;}
		}

		public int getUtilSeed
		{
			// Same scheme as getTextSeed, starting at 100.
			get{return UtilIdSeed++;}
		}

		public CData getLocalData
		{
			get{return m_local_data;}
		}

		public CDocumentPersistManager getUiPersist
		{
			get{return m_persistMgr;}
		}
		public CUiUtility getUi
		{
			get{return ui;}
		}
		public CModules getMod
		{
			get{return modules;}
		}
		public CPlugins getPlugin
		{
			get{return plugins;}
		}
		public CAgent getAgent
		{
			get{return m_scriptAgent;}
		}
			

	}
}
