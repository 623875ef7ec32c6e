using System;
using System.Windows.Forms;
using scriptLib;

namespace script2_0
{
	/// <summary>
	/// The digital book window: the book's pages in the index pane, the page selected in the text,
	/// the pages a search found in the results pane, buttons to move through the pages and search in
	/// the navigation pane, and the page's bookmark note in the note box. Its document is the
	/// CAnnotate bound to it, which keeps the bookmarks.
	/// </summary>
	public class frmBook : frmBase
	{
		protected scriptRTB m_text = new scriptRTB();
		protected scriptRTB m_note = new scriptRTB();
		protected CDigitalBook m_book;
		protected CAnnotate m_annotate;
		/// <summary>The words of the last search, marked on every page shown.</summary>
		protected string[] m_words = new string[0];
		private TreeView m_index;
		private TreeView m_results;
		private Panel m_navPane;
		private TextBox m_searchText;

		public frmBook(CApplication pApp, DigitalBook book) : base(pApp, WindowType.WINTYPE_DIGITALBOOK)
		{
			InitializeComponent();
			m_book = new CDigitalBook(pApp, this);
			m_annotate = new CAnnotate(pApp, this);
			m_annotate.documentType = bookType.DIGITAL;
			documentBase = m_annotate;
			m_textOp = new CTextOp(m_text, this, pApp);
			m_text.ContextMenu = m_textOp.getContextMenuItems(bookType.DIGITAL);
			m_note.ContextMenu = m_annotate.setMenu;
			m_text.Font = m_app.getUi.getFont(scriptLib.fontType.MAIN_DOC).font;
			m_note.Font = m_text.Font;
			m_book.loadDigitalBookPages(book.id, m_index);
			m_book.navfirst();
			pageShown();
		}

		private void InitializeComponent()
		{
			m_index = new TreeView();
			m_results = new TreeView();
			m_navPane = new Panel();
			m_searchText = new TextBox();
			this.SuspendLayout();
			// 
			// m_text
			// 
			m_text.Name = "pageText";
			m_text.Dock = DockStyle.Fill;
			m_text.HideSelection = false;
			// 
			// m_note
			// 
			m_note.Name = "noteText";
			m_note.Dock = DockStyle.Bottom;
			m_note.Height = 90;
			m_note.Visible = false;
			// 
			// m_index
			// 
			m_index.Name = "indexTree";
			m_index.Dock = DockStyle.Left;
			m_index.Width = 180;
			m_index.HideSelection = false;
			m_index.AfterSelect += new TreeViewEventHandler(this.m_index_AfterSelect);
			// 
			// m_results
			// 
			m_results.Name = "resultsTree";
			m_results.Dock = DockStyle.Bottom;
			m_results.Height = 110;
			m_results.Visible = false;
			m_results.AfterSelect += new TreeViewEventHandler(this.m_results_AfterSelect);
			// 
			// m_navPane
			// 
			m_navPane.Name = "navPane";
			m_navPane.Dock = DockStyle.Top;
			m_navPane.Height = 30;
			string[] captions = { "|<", "<", ">", ">|" };
			for (int i = 0; i < captions.Length; i++)
			{
				Button nav = new Button();
				nav.Text = captions[i];
				// The buttons run formOps 6 to 9, as the menu's First, Previous, Next and Last Page.
				nav.Tag = 6 + i;
				nav.SetBounds(4 + i * 36, 3, 32, 24);
				nav.Click += new EventHandler(this.navButton_Click);
				m_navPane.Controls.Add(nav);
			}
			m_searchText.SetBounds(160, 5, 200, 20);
			m_searchText.KeyDown += new KeyEventHandler(this.m_searchText_KeyDown);
			Button search = new Button();
			search.Text = "Search";
			search.Tag = 0;
			search.SetBounds(366, 3, 70, 24);
			search.Click += new EventHandler(this.navButton_Click);
			m_navPane.Controls.AddRange(new Control[] { m_searchText, search });
			// 
			// frmBook
			// 
			this.Controls.AddRange(new Control[] { m_text, m_note, m_results, m_index, m_navPane });
			this.Name = "frmBook";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The Digital Book menu's items, by their Index: 0 Search, 1 Book Marks, 2 Toggle Results
		/// Pane, 4 Toggle Index Pane, 6 First Page, 7 Previous Page, 8 Next Page, 9 Last Page,
		/// 11 Toggle Navigation Pane.
		/// </summary>
		public override void formOps(int rq)
		{
			switch (rq)
			{
				case 0:
					search(m_searchText.Text);
					break;
				case 1:
					m_note.Visible = !m_note.Visible;
					if (m_note.Visible) showNote();
					break;
				case 2:
					m_results.Visible = !m_results.Visible;
					break;
				case 4:
					m_index.Visible = !m_index.Visible;
					break;
				case 6:
					m_book.navfirst();
					pageShown();
					break;
				case 7:
					m_book.navprev();
					pageShown();
					break;
				case 8:
					m_book.navnext();
					pageShown();
					break;
				case 9:
					m_book.navlast();
					pageShown();
					break;
				case 11:
					m_navPane.Visible = !m_navPane.Visible;
					break;
			}
		}

		/// <summary>
		/// After a move: selects the page in the index, names the book and the page in the caption
		/// and the reference, marks the searched words, and reads the page's note if the note box
		/// is open.
		/// </summary>
		protected void pageShown()
		{
			DigitalBookPage pg = m_book.currentPage;
			m_index.SelectedNode = m_index.Nodes[m_book.indexOf(pg.id)];
			m_RefString = m_book.findBook(m_book.bookID).name + " : " + pg.name;
			this.Text = m_RefString;
			foreach (string word in m_words)
			{
				int pos = 0;
				while (pos < m_text.TextLength && (pos = m_text.Find(word, pos, RichTextBoxFinds.None)) != -1)
				{
					m_text.Select(pos, word.Length);
					m_text.SelectionColor = m_app.getUi.SearchFindHighlight;
					pos += word.Length;
				}
			}
			m_text.Select(0, 0);
			if (m_note.Visible) showNote();
		}

		/// <summary>
		/// Lists in the results pane the pages whose text holds every word, and shows the page
		/// again with the words marked. With no words it only puts the cursor in the search box.
		/// </summary>
		protected void search(string words)
		{
			m_words = words.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (m_words.Length == 0)
			{
				m_navPane.Visible = true;
				m_searchText.Focus();
				return;
			}
			m_results.Nodes.Clear();
			foreach (DigitalBookPage pg in m_book.findPages(m_words))
			{
				TreeNode node = new TreeNode(pg.name);
				node.Tag = pg.id;
				m_results.Nodes.Add(node);
			}
			m_results.Visible = true;
			m_app.mainWindow.statusBarText = m_results.Nodes.Count.ToString() + " pages found.";
			m_book.showPage(m_book.currentPage.id);
			pageShown();
		}

		/// <summary>Searches for the words selected on the page.</summary>
		public void searchSelected()
		{
			m_searchText.Text = m_text.SelectedText.Trim();
			search(m_searchText.Text);
		}

		/// <summary>Reads the page's bookmark note into the note box.</summary>
		protected void showNote()
		{
			DigitalBookPage pg = m_book.currentPage;
			m_annotate.setPage(pg);
			m_annotate.getBookMark(pg);
			m_note.Text = m_annotate.noteText;
		}

		/// <summary>Bookmarks the page shown; a note already there is kept.</summary>
		public void BookMark()
		{
			DigitalBookPage pg = m_book.currentPage;
			m_annotate.setPage(pg);
			m_annotate.getBookMark(pg);
			m_annotate.saveBookMark(pg);
			m_app.mainWindow.statusBarText = "Bookmarked " + m_RefString;
			if (m_note.Visible) showNote();
		}

		/// <summary>Saves the note box's text as the page's bookmark note.</summary>
		public void saveAnnote()
		{
			DigitalBookPage pg = m_book.currentPage;
			m_annotate.setPage(pg);
			// The read comes first: an update writes back the search keys it reads.
			m_annotate.getBookMark(pg);
			m_annotate.noteText = m_note.Text;
			m_annotate.saveBookMark(pg);
		}

		/// <summary>Removes the page's bookmark, once the user agrees.</summary>
		public void deleteBookMark()
		{
			m_annotate.deleteBookMark(m_book.currentPage);
			showNote();
		}

		public override void putTextInDoc()
		{
			m_app.mainWindow.putTextInDoc(m_text.SelectedText);
		}

		public override void sendTextHyperTextEdit()
		{
			m_app.mainWindow.sendTextHyperTextEdit(m_text.SelectedText);
		}

		private void navButton_Click(object sender, EventArgs e)
		{
			formOps((int)((Button)sender).Tag);
		}

		private void m_searchText_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter) formOps(0);
		}

		private void m_index_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// pageShown selects the page shown, which needs no move.
			if (m_book.getPage(e.Node.Index).id != m_book.currentPage.id)
			{
				m_book.showPage(m_book.getPage(e.Node.Index).id);
				pageShown();
			}
		}

		private void m_results_AfterSelect(object sender, TreeViewEventArgs e)
		{
			m_book.showPage((int)e.Node.Tag);
			pageShown();
		}

		public scriptRTB getDisplayText { get { return m_text; } }
		/// <summary>The note box, whose menu (CAnnotate.setMenu) acts on it.</summary>
		public scriptRTB getNoteBox { get { return m_note; } }
		public CDigitalBook getBook { get { return m_book; } }
	}
}
