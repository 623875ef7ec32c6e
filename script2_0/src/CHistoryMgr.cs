/*
 * Keeps four persisted history lists (volume search, book search, opened documents and browser
 * addresses) and loads them from a tagged text file in the startup folder when constructed. Combo
 * boxes or other callers register a History per historyType in m_list through addHistoryWatcher,
 * and getHistoryList reads back from that registered entry, so a type must be registered before it
 * is listed. addToHistory sends the four known types to their persistent store and any other type
 * to its registered History. Dispose rewrites the whole file, one "<n>"-tagged line per item.
 */
using System;
using System.Windows.Forms;
using scriptLib;
using System.IO;
using System.Collections;

namespace script2_0
{
	/// <summary>
	///
	/// 4 - Search Bible
	/// </summary>
	public class CHistoryMgr
	{
		private CApplication app;
		/// <summary>
		/// The number passed to each PersistantHistory matches the tag used in the file: 1 volume
		/// search, 4 book search, 2 files, 3 urls.
		/// </summary>
		private PersistantHistory g_Search;
		private PersistantHistory g_SearchBook;
		private PersistantHistory g_Files;
		private PersistantHistory g_url;
		protected ArrayList m_list = new ArrayList();
		/// <summary>
		/// Dispose always writes here, so after the first save the history.ecd fallback in
		/// readHistoryFile is no longer reached.
		/// </summary>
		protected String FILE_NAME = Application.StartupPath + @"\history.txt";

		public CHistoryMgr(CApplication pApp)
		{
			app = pApp;
			g_Search = new PersistantHistory(1,app.getUi.HISTORY_MAX);
			g_SearchBook = new PersistantHistory(4,app.getUi.HISTORY_MAX);
			g_Files = new PersistantHistory(2,app.getUi.HISTORY_MAX);
			g_url = new PersistantHistory(3,app.getUi.HISTORY_MAX);
			// Loading happens only here, so the lists already hold saved items before any watcher
			// is registered.
			this.readHistoryFile();

		}
		public  void addHistoryWatcher(historyType id, ComboBox bndCbo)
		{
			// Registration is idempotent: a second call for the same type keeps the first entry.
			// bndCbo is not stored.
			if(this.getHistoryWatcher(id).ListID != historyType.NO_HISTORY)
			{
				return;
			}
			switch(id)
			{
				case historyType.VOLUME_SEARCH:
					m_list.Add( new History(id,g_Search.m_history));
					break;
				case historyType.BOOK_SEARCH:
					m_list.Add( new History(id,g_SearchBook.m_history));
					break;
				case historyType.DOCUMENT_OPEN:
					m_list.Add( new History(id,g_Files.m_history));
					break;
				case historyType.BROWSER_NAV:
					m_list.Add( new History(id,g_url.m_history));
					break;
				// Types without a persistent store get an empty History that lives only in memory.
				default:
					m_list.Add( new History(id) );
					break;
			}
		}
		public void clearHistory(historyType type)
		{

			// Only the four persisted types can be cleared; any other type falls through and is
			// left unchanged.
			switch(type)
			{
				case historyType.VOLUME_SEARCH:
					g_Search.m_history.Clear();
					break;

				case historyType.BOOK_SEARCH:
					g_SearchBook.m_history.Clear();
					break;

				case historyType.DOCUMENT_OPEN:
					g_Files.m_history.Clear();
					break;

				case historyType.BROWSER_NAV:
					g_url.m_history.Clear();
					break;
			}
		}
		public  string[] getHistoryList(historyType id)
		{
			// Precondition: addHistoryWatcher was called for id, otherwise getHistory returns -1
			// and the indexer fails.
			History d = (History)m_list[ this.getHistory(id)];
			int x = d.m_history.Count;
			string[] str = new string[d.m_history.Count];
			if(x > 0)
			{
				for(int i=0;i<x;i++)
				{
					// Fills in reverse stored order: with 3 items, str[0] is item 2 and str[2] is
					// item 0.
					str[i] = d.m_history[x-(1+i)].ToString();
				}
			}
			else
			{
				// An empty list yields a single message entry instead of an empty array, so
				// callers always get at least one string.
				str = new string[]{"There are no items in History"};
			}
			return str;
		}

		public  string[] getHistoryList(historyType id, int x)
		{
			History d = (History)m_list[ this.getHistory(id)];
			string[] str = new string[d.m_history.Count];
			if(d.m_history.Count > 0)
			{
				for(int i=0;i<d.m_history.Count;i++)
				{
					// This overload keeps stored order instead of reversing it.
					str[i] = d.m_history[i].ToString();
				}
			}
			else
			{
				str = new string[]{"There are no items in History"};
			}
			return str;
		}
		public  void addToHistory(historyType id, string val)
		{
			switch(id)
			{
				case historyType.VOLUME_SEARCH:
					g_Search.addItemToList(val);
					break;
				case historyType.BOOK_SEARCH:
					g_SearchBook.addItemToList(val);
					break;
				case historyType.DOCUMENT_OPEN:
					g_Files.addItemToList(val);
					break;
				case historyType.BROWSER_NAV:
					g_url.addItemToList(val);
					break;
				default:
					// Other types need a registered watcher; an unregistered one gives index -1
					// here.
					History d = (History)m_list[ this.getHistory(id)];
					d.addItemToList(val);
					break;

			}
		}
		/// <summary>
		/// Linear search by ListID; the first match wins and -1 means no entry is registered.
		/// </summary>
		public  int getHistory(historyType id)
		{
			for(int i=0;i < m_list.Count;i++)
			{
				if( ((History)m_list[i]).ListID == id)
				{
					return i;
				}
			}
			return -1;
		}
		public  History getHistoryWatcher(historyType id)
		{
			for(int i=0;i < m_list.Count;i++)
			{
				History d = (History)m_list[i];
				if( d.ListID == id)
				{
					return d;
				}
			}
			// A fresh NO_HISTORY entry stands for "not found" instead of null.
			return new History(historyType.NO_HISTORY);

		}
		public void readHistoryFile()
		{
			string path = FILE_NAME;
			if(!File.Exists(FILE_NAME))
			{
				// Falls back to history.ecd when history.txt is absent.
				path = Application.StartupPath + @"\history.ecd";
			}

			StreamReader sr = File.OpenText(path);
			string s;
			while( (s = sr.ReadLine()) != null)
			{
				try
				{
					// Lines of three characters or fewer cannot hold a tag plus a value and are
					// skipped.
					if(s.Length > 3)
					{
						if(s.Substring(0,3) == "<1>")
						{
							// The value is everything after the tag: "<2>notes.txt" adds
							// "notes.txt" to the files list.
							g_Search.addItemToList( s.Substring(3,s.Length-3));
						}
						if(s.Substring(0,3) == "<2>")
						{
							g_Files.addItemToList( s.Substring(3,s.Length-3));
						}
						if(s.Substring(0,3) == "<3>")
						{
							g_url.addItemToList(s.Substring(3,s.Length-3));
						}
						if(s.Substring(0,3) == "<4>")
						{
							g_SearchBook.addItemToList(s.Substring(3,s.Length-3));
						}

					}
				}
				catch(Exception  )
				{
				}


			}
			sr.Close();
		}
		public void Dispose()
		{
			// FileMode.Create truncates any existing file, so the file holds exactly the current
			// lists.
			FileStream fs = new FileStream(FILE_NAME,FileMode.Create);
			StreamWriter sw = new StreamWriter(fs);
			int n = g_Search.m_history.Count;
			for(int io=0;io<n;io++)
			{
				sw.WriteLine("<1>" + g_Search.m_history[io].ToString());
			}
			// Written in tag order 1, 4, 2, 3; the reader matches by tag, so order between lists
			// does not matter.
			n = g_SearchBook.m_history.Count;
			for(int io=0;io<n;io++)
			{
				sw.WriteLine("<4>" + g_SearchBook.m_history[io].ToString());
			}
			n = g_Files.m_history.Count;
			for(int io=0;io<n;io++)
			{
				sw.WriteLine("<2>" + g_Files.m_history[io].ToString());
			}
			n = g_url.m_history.Count;
			for(int io=0;io<n;io++)
			{
				sw.WriteLine("<3>" + g_url.m_history[io].ToString());
			}
			sw.Close();
			fs.Close();

		}//method
	}
}//nameSpace
