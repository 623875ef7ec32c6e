using System;
using System.IO;
using System.Windows.Forms;
using AxSHDocVw;
using scriptLib;

namespace script2_0
{
	/// <summary>
	/// The browser window: an address box, the navigation pane listing the bookmarks and the page.
	/// Its document is the bookmarks, so the active window gets the Browser menu, whose items reach
	/// formOps; every page reached goes to the browser history.
	/// </summary>
	public class frmBrowser : frmBase
	{
		private TextBox txtAddress;
		private ListBox lstBookmarks;
		private Splitter splitter1;
		private AxWebBrowser m_browser;
		protected CBrowserBookmarks m_bookmarks;

		public frmBrowser(CApplication pApp) : base(pApp, WindowType.WINTYPE_BROWSER)
		{
			InitializeComponent();
			m_browser.Font = m_app.getUi.getFont(scriptLib.fontType.MAIN_DOC).font;
			m_bookmarks = new CBrowserBookmarks(m_app, this);
			this.documentBase = m_bookmarks;
			m_bookmarks.bindList(lstBookmarks);
		}

		private void InitializeComponent()
		{
			this.txtAddress = new TextBox();
			this.lstBookmarks = new ListBox();
			this.splitter1 = new Splitter();
			this.m_browser = new AxWebBrowser();
			this.SuspendLayout();
			//
			// txtAddress
			//
			this.txtAddress.Dock = DockStyle.Top;
			this.txtAddress.Name = "txtAddress";
			this.txtAddress.TabIndex = 0;
			//
			// lstBookmarks
			//
			this.lstBookmarks.Dock = DockStyle.Left;
			this.lstBookmarks.Width = 180;
			this.lstBookmarks.Name = "lstBookmarks";
			this.lstBookmarks.TabIndex = 1;
			this.lstBookmarks.SelectedIndexChanged += new EventHandler(this.lstBookmarks_SelectedIndexChanged);
			//
			// splitter1
			//
			this.splitter1.Dock = DockStyle.Left;
			//
			// m_browser
			//
			this.m_browser.Dock = DockStyle.Fill;
			this.m_browser.Name = "m_browser";
			this.m_browser.TabIndex = 2;
			this.m_browser.NavigateComplete2 += new EventHandler(this.m_browser_NavigateComplete2);
			//
			// frmBrowser
			//
			this.Controls.AddRange(new Control[] {this.m_browser, this.splitter1, this.lstBookmarks, this.txtAddress});
			this.Name = "frmBrowser";
			this.Text = "Browser";
			this.Load += new EventHandler(this.frmBrowser_Load);
			this.ResumeLayout(false);
		}

		/// <summary>The window opens on the home page, the HTTP_START_URL setting.</summary>
		private void frmBrowser_Load(object sender, EventArgs e)
		{
			navigateURL(m_app.getUi.HTTP_START_URL);
		}

		/// <summary>
		/// A page has loaded: the address box and the reference show its address, and it goes to the
		/// browser history, which History > Browser History lists once the menu is built again.
		/// </summary>
		private void m_browser_NavigateComplete2(object sender, EventArgs e)
		{
			txtAddress.Text = m_browser.LocationURL;
			m_RefString = m_browser.LocationURL;
			// taskBarHist is the address last put in the history, so a refresh adds no second entry.
			if (!m_bookmarks.taskBarHist.Equals(m_browser.LocationURL))
			{
				m_bookmarks.taskBarHist = m_browser.LocationURL;
				m_app.getHistoryMgr.addToHistory(historyType.BROWSER_NAV, m_browser.LocationURL);
				m_app.mainWindow.setMainMenu();
			}
		}

		/// <summary>Choosing a bookmark in the navigation pane goes to its page.</summary>
		private void lstBookmarks_SelectedIndexChanged(object sender, EventArgs e)
		{
			uri pUri = m_bookmarks.geturi(lstBookmarks.SelectedIndex);
			if (pUri.id != -1)
				navigateURL(pUri.address);
		}

		public CBrowserBookmarks getBookmarks
		{
			get { return m_bookmarks; }
		}

		/// <summary>Goes to an address: a file: or http: address, or a local path.</summary>
		public void navigateURL(string url)
		{
			txtAddress.Text = url;
			m_browser.Navigate(url);
		}

		/// <summary>
		/// The Browser menu, by the Index of the clicked item: its position (makeBrowserMenu), 9 for
		/// Toggle Navigation Pane. Save Page Text and Copy Page to Text Document have handlers of
		/// their own.
		/// </summary>
		public override void formOps(int rq)
		{
			switch(rq)
			{
				case 0:
					navigateURL(txtAddress.Text.Trim());
					break;
				case 1:
					OpenFileDialog dlg = new OpenFileDialog();
					dlg.Filter = "Web pages (*.htm;*.html)|*.htm;*.html|All files (*.*)|*.*";
					if (dlg.ShowDialog(this) == DialogResult.OK)
						navigateURL(dlg.FileName);
					break;
				case 2:
					m_browser.GoBack();
					break;
				case 3:
					m_browser.GoForward();
					break;
				case 4:
					m_browser.Refresh();
					break;
				case 5:
					navigateURL(m_app.getUi.HTTP_START_URL);
					break;
				case 7:
					m_bookmarks.add(m_browser.LocationURL, m_browser.LocationName, "");
					m_bookmarks.bindList(lstBookmarks);
					break;
				case 9:
					lstBookmarks.Visible = !lstBookmarks.Visible;
					splitter1.Visible = lstBookmarks.Visible;
					break;
			}
		}

		/// <summary>Writes the text the page shows to a file chosen in a dialog.</summary>
		public void saveInnerText()
		{
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				StreamWriter outFile = new StreamWriter(dlg.FileName);
				outFile.Write(m_browser.innerText);
				outFile.Close();
			}
		}

		/// <summary>Puts the text the page shows into an open text window, or a new one.</summary>
		public void putPageTextToDoc()
		{
			m_app.mainWindow.putTextInDoc(m_browser.innerText);
		}
	}
}
