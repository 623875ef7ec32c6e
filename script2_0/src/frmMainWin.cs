using System;
using System.Drawing;
using System.Windows.Forms;
using scriptLib;

namespace script2_0
{
	/// <summary>
	/// The MDI main window. Its menu is CApplicationMenu's, built again for the active window, and
	/// it opens the document windows for a type, a volume or a digital book.
	/// </summary>
	public class frmMainWin : Form
	{
		/// <summary>The PluginType of a dictionary in a plug-in's Plugin row.</summary>
		public const int PLUGIN_DICTIONARY = 2;
		/// <summary>The address a web search goes to, with the words appended.</summary>
		public const string WEB_SEARCH_URL = "http://www.google.com/search?q=";

		protected CApplication m_app;
		/// <summary>
		/// The menu builder of the current menu, kept so that activeWin reads the window ids of the
		/// Windows menu it built.
		/// </summary>
		protected CApplicationMenu m_appMenu;
		private StatusBar statusBar;
		/// <summary>
		/// Every search is passed on to the other Scripture windows: "Chain Search", the fourth UI
		/// parameter, as it stands now (Options may change it).
		/// </summary>
		public bool linkAllSearch
		{
			get { return m_app.getUiPersist.getItem(3).value.Trim().Equals("1"); }
		}

		public frmMainWin(CApplication pApp)
		{
			m_app = pApp;
			statusBar = new StatusBar();
			statusBar.Text = "Ready";
			this.Controls.Add(statusBar);
			this.IsMdiContainer = true;
			this.Text = "Scriptorium";
			this.ClientSize = new Size(1000, 700);
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Load += new EventHandler(this.frmMainWin_Load);
			// The menu is built again when a window is activated (each window's Activated: Mono raises
			// no MdiChildActivate for a window activated by a click) and when one closes and leaves
			// the MDI client.
			foreach (Control c in this.Controls)
			{
				if (!(c is MdiClient)) continue;
				c.ControlRemoved += new ControlEventHandler(this.frmMainWin_MdiChildActivate);
				c.ControlAdded += new ControlEventHandler(this.mdiClient_ControlAdded);
			}
			this.Closed += new EventHandler(this.frmMainWin_Closed);
		}

		private void frmMainWin_Load(object sender, EventArgs e)
		{
			setMainMenu();
			m_app.splash.Close();
		}

		private void frmMainWin_MdiChildActivate(object sender, EventArgs e)
		{
			setMainMenu();
		}

		private void mdiClient_ControlAdded(object sender, ControlEventArgs e)
		{
			((Form)e.Control).Activated += new EventHandler(this.frmMainWin_MdiChildActivate);
		}

		private void frmMainWin_Closed(object sender, EventArgs e)
		{
			// Writes history.txt, so the lists come back on the next run.
			m_app.getHistoryMgr.Dispose();
		}

		/// <summary>
		/// Builds the menu again: the base menu with no document window active, else the menu for
		/// the active window's document type.
		/// </summary>
		public void setMainMenu()
		{
			frmBase active = this.ActiveMdiChild as frmBase;
			if (active != null && !active.FormIsClosing && active.documentBase != null)
			{
				m_appMenu = new CApplicationMenu(m_app, active);
				this.Menu = m_appMenu.getAppMenu();
			}
			else
			{
				m_appMenu = new CApplicationMenu(m_app);
				this.Menu = m_appMenu.createBaseMenu();
			}
		}

		/// <summary>
		/// Opens the window for a document type. For DOCUMENT, op 1 asks for a file to open and op 0
		/// opens an empty document; Scripture and digital books open through loadScript and
		/// loadBook, for the list position op.
		/// </summary>
		public frmBase opFormFactory(bookType type, int op)
		{
			frmBase frm = null;
			switch (type)
			{
				case bookType.BIBLE:
					if (op >= 0) return loadScript(op);
					break;
				case bookType.DIGITAL:
					if (op >= 0) return loadBook(op);
					break;
				case bookType.DOCUMENT:
					frmTextFile txt = new frmTextFile(m_app);
					txt.Show();
					if (op == 1) txt.getTextFile.openFile();
					return txt;
				case bookType.BIBLIOGRAPHY:
					frm = new frmBibliography(m_app);
					break;
				case bookType.WWW:
					frm = new frmBrowser(m_app);
					break;
				case bookType.HYPERTEXT:
					frm = new frmHtmlEdit(m_app);
					break;
			}
			if (frm != null) frm.Show();
			return frm;
		}

		/// <summary>Opens a Scripture window on the volume at this position of getScriptList.</summary>
		public frmBase loadScript(int idx)
		{
			frmScripture frm = new frmScripture(m_app, (Volume)m_app.getScriptList[idx]);
			frm.Show();
			return frm;
		}

		/// <summary>Opens a digital book window on the book at this position of getDigitalBookList.</summary>
		public frmBase loadBook(int idx)
		{
			frmBook frm = new frmBook(m_app, (DigitalBook)m_app.getDigitalBookList[idx]);
			frm.Show();
			return frm;
		}

		/// <summary>
		/// Returns an open window of this type, brought to the front, or opens one for the
		/// document type.
		/// </summary>
		public frmBase findWindow(WindowType wt, bookType type)
		{
			foreach (Form child in this.MdiChildren)
			{
				frmBase frm = child as frmBase;
				if (frm != null && frm.wt == wt && !frm.FormIsClosing)
				{
					frm.Activate();
					return frm;
				}
			}
			return opFormFactory(type, 0);
		}

		/// <summary>Copy to Document: the text goes into an open text window, or a new one.</summary>
		public void putTextInDoc(string text)
		{
			((frmTextFile)findWindow(WindowType.WINTYPE_TEXT, bookType.DOCUMENT)).getDisplayText.SelectedText = text;
		}

		/// <summary>Copy to HyperText Editor: the text goes into an open HTML editor, or a new one.</summary>
		public void sendTextHyperTextEdit(string text)
		{
			((frmHtmlEdit)findWindow(WindowType.WINTYPE_HYPERTEXT, bookType.HYPERTEXT)).getDisplayText.SelectedText = text;
		}

		/// <summary>Windows menu: activates the window listed at the clicked item's position.</summary>
		public void activeWin(object sender, EventArgs e)
		{
			int id = m_appMenu.getWinId(((MenuItem)sender).Index);
			foreach (Form child in this.MdiChildren)
			{
				if (((frmBase)child).sessionId == id)
				{
					child.Activate();
					return;
				}
			}
		}

		public frmBrowser findBrowser()
		{
			return (frmBrowser)findWindow(WindowType.WINTYPE_BROWSER, bookType.WWW);
		}

		public void launchURL(string url)
		{
			findBrowser().navigateURL(url.Trim());
		}

		public void launchSearch(string words)
		{
			findBrowser().navigateURL(WEB_SEARCH_URL + Uri.EscapeDataString(words.Trim()));
		}

		/// <summary>The loaded dictionary plug-in, or a blank plugIn (no FileName) when none is.</summary>
		public plugIn findDictionary()
		{
			foreach (plugIn p in m_app.getPlugin.m_loadedPlugins)
			{
				if (p.plugInType == PLUGIN_DICTIONARY)
					return p;
			}
			return new plugIn();
		}

		public void showOptionPanel()
		{
			fProperties prop = new fProperties(m_app);
			prop.ShowDialog(this);
		}

		public string statusBarText
		{
			get { return statusBar.Text; }
			set { statusBar.Text = value; }
		}
	}
}
