using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using scriptLib;

namespace script2_0
{
	/// <summary>
	/// The Scripture window: the book and chapter tree of a volume beside the text of the node
	/// selected. The navigation side holds the tree, the bookmarks list and the search results list
	/// as pages that setNavTabIndex chooses.
	/// </summary>
	public class frmScripture : frmBase
	{
		private const int WM_NCPAINT = 0x0085;
		public TreeView ScriptTree;
		public TreeView resultsTree;
		public TreeView codexResultTree;
		/// <summary>In selection mode a click in the text selects the verse under the caret.</summary>
		public bool SelectMode = false;
		/// <summary>A search in this window is passed on to the other linked Scripture windows.</summary>
		public bool isLinked = false;
		/// <summary>True while a list is being filled; selection events then do nothing.</summary>
		public bool isLoadLists = false;

		protected scriptRTB m_text;
		protected CBookController m_controller;
		protected CScripture m_scripture;
		protected ctlSearch m_search;
		protected CAnnotate m_annotate;

		private Panel navPanel;
		private Splitter navSplitter;
		private TabControl navTabs;
		private Label lblBookmarks;
		private Label lblSearch;
		private Label lblCaption;
		private scriptRTB txtNote;
		private Panel refPanel;
		private Splitter refSplitter;
		private Label lblRef;
		private RichTextBox txtRef;

		public frmScripture(CApplication pApp, Volume vol) : base(pApp, WindowType.WINTYPE_SCRIPTURE)
		{
			InitializeComponent();
			// CScripture sets the display's font from the display values on each load.
			m_display.currentFont = m_app.getUi.getFont(scriptLib.fontType.MAIN_DOC).font;
			m_display.defaultFont = m_display.currentFont;
			m_text.Font = m_display.currentFont;

			m_scripture = new CScripture(pApp, this);
			// A volume that is not a Bible is read as a book; getAppMenu gives it the Scripture menus.
			m_scripture.documentType = vol.BookType;
			documentBase = m_scripture;
			m_controller = new CBookController(pApp, ScriptTree, this, vol);
			m_textOp = new CTextOp(m_text, this, pApp);
			m_annotate = new CAnnotate(pApp, this);
			txtNote.ContextMenu = m_annotate.setMenu;
			m_search = new ctlSearch(pApp, this, vol.BookType);
			m_search.Dock = DockStyle.Right;
			m_search.Visible = false;
			this.Controls.Add(m_search);
			// "Auto Chain", the second UI parameter, links each new window's searches.
			isLinked = m_app.getUiPersist.getItem(1).value.Trim().Equals("1");
			this.Text = vol.Book;
		}

		private void InitializeComponent()
		{
			ScriptTree = newTree();
			resultsTree = newTree();
			codexResultTree = newTree();
			lblBookmarks = newLabel();
			lblSearch = newLabel();
			lblCaption = newLabel();
			lblCaption.Font = new Font(lblCaption.Font, FontStyle.Bold);

			navTabs = new TabControl();
			navTabs.Dock = DockStyle.Fill;
			navTabs.TabPages.Add(newPage("Books", ScriptTree, null));
			navTabs.TabPages.Add(newPage("Bookmarks", resultsTree, lblBookmarks));
			txtNote = new scriptRTB();
			txtNote.Dock = DockStyle.Bottom;
			txtNote.Height = 140;
			navTabs.TabPages[1].Controls.Add(txtNote);
			navTabs.TabPages.Add(newPage("Search", codexResultTree, lblSearch));
			navPanel = new Panel();
			navPanel.Dock = DockStyle.Left;
			navPanel.Width = 220;
			navPanel.Controls.Add(navTabs);
			navSplitter = new Splitter();
			navSplitter.Dock = DockStyle.Left;

			m_text = new scriptRTB();
			m_text.Dock = DockStyle.Fill;
			m_text.HideSelection = false;

			lblRef = newLabel();
			txtRef = new RichTextBox();
			txtRef.Dock = DockStyle.Fill;
			txtRef.ReadOnly = true;
			refPanel = new Panel();
			refPanel.Dock = DockStyle.Right;
			refPanel.Width = 260;
			refPanel.Visible = false;
			refPanel.Controls.Add(txtRef);
			refPanel.Controls.Add(lblRef);
			refSplitter = new Splitter();
			refSplitter.Dock = DockStyle.Right;
			refSplitter.Visible = false;

			this.Controls.Add(m_text);
			this.Controls.Add(refSplitter);
			this.Controls.Add(refPanel);
			this.Controls.Add(lblCaption);
			this.Controls.Add(navSplitter);
			this.Controls.Add(navPanel);
			this.ClientSize = new Size(760, 520);
			this.Load += new EventHandler(this.frmScripture_Load);
			ScriptTree.AfterSelect += new TreeViewEventHandler(this.ScriptTree_AfterSelect);
			codexResultTree.AfterSelect += new TreeViewEventHandler(this.codexResultTree_AfterSelect);
			resultsTree.AfterSelect += new TreeViewEventHandler(this.resultsTree_AfterSelect);
			m_text.MouseUp += new MouseEventHandler(this.m_text_MouseUp);
			m_text.SelectionChanged += new EventHandler(this.m_text_SelectionChanged);
		}

		private static TreeView newTree()
		{
			TreeView tree = new TreeView();
			tree.Dock = DockStyle.Fill;
			tree.HideSelection = false;
			return tree;
		}

		private static Label newLabel()
		{
			Label lbl = new Label();
			lbl.Dock = DockStyle.Top;
			lbl.Height = 20;
			lbl.TextAlign = ContentAlignment.MiddleLeft;
			return lbl;
		}

		private static TabPage newPage(string title, TreeView tree, Label caption)
		{
			TabPage page = new TabPage(title);
			page.Controls.Add(tree);
			if (caption != null) page.Controls.Add(caption);
			return page;
		}

		private void frmScripture_Load(object sender, EventArgs e)
		{
			isLoadLists = true;
			m_controller.loadTree();
			isLoadLists = false;
			rebuildContext();
			if (ScriptTree.Nodes.Count > 0) ScriptTree.SelectedNode = ScriptTree.Nodes[0];
		}

		private void ScriptTree_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (isLoadLists || m_controller.isLoading) return;
			loadNode(e.Node);
		}

		/// <summary>
		/// Shows the text of a tree node: a chapter of a Bible book, or one text of a volume without
		/// chapters (each kept as chapter 1). A book node with chapters selects its first chapter.
		/// </summary>
		protected void loadNode(TreeNode node)
		{
			if (node.Parent == null && node.Nodes.Count > 0)
				ScriptTree.SelectedNode = node.Nodes[0];
			else if (node.Parent != null)
				loadText(node.Parent.Index + 1, m_controller.getBook(node.Parent.Index).findChapter(node.Index).chapterId);
			else
				loadText(node.Index + 1, 1);
		}

		/// <summary>
		/// Shows a chapter of the volume's book (numbered from 1), in place of a search result; a
		/// chapter shown can be bookmarked again after any search.
		/// </summary>
		protected void loadText(int bookId, int chapter)
		{
			BookMarkEnable = true;
			if (isSearchDisplay)
			{
				isSearchDisplay = false;
				m_search.setInterfaceByBookType(m_scripture.documentType);
				rebuildContext();
			}
			m_scripture.loadVerses(m_controller.getLoadedVolume, bookId, chapter);
			m_scripture.setVerseTags();
			setCaptions(m_scripture.baseCaption, this.Text);
		}

		/// <summary>A text found by a search of a volume that is not a Bible: it shows with the words highlighted.</summary>
		private void codexResultTree_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (isLoadLists || m_search.getSearchCodexBookID == -1) return;
			loadText(m_search.getSearchCodexBookID, 1);
			m_search.searchCodex();
		}

		/// <summary>Searches this window's volume for the words, in its search pane.</summary>
		public void runSearch(string searchText)
		{
			searchEnable();
			m_search.searchFor = searchText;
			if (m_controller.getLoadedVolume.BookType == bookType.BIBLE)
				m_search.searchData();
			else
				m_search.searchCodexData();
		}

		/// <summary>Edit > Search and the context menu's Search: searches for the selected text.</summary>
		public void searchSelected()
		{
			runSearch(m_text.SelectedText);
		}

		/// <summary>Shows the search pane.</summary>
		public void searchEnable()
		{
			m_search.Visible = true;
		}

		/// <summary>Puts back the text of the node selected in the tree, in place of a search result.</summary>
		public void clearSearch()
		{
			m_search.clearSearch();
			if (ScriptTree.SelectedNode != null) loadNode(ScriptTree.SelectedNode);
		}

		/// <summary>Shows a node of the tree, also when it is the one selected already.</summary>
		protected void showNode(TreeNode node)
		{
			if (ScriptTree.SelectedNode == node)
				loadNode(node);
			else
				ScriptTree.SelectedNode = node;
		}

		/// <summary>The tree node of a chapter of the book at this tree index, or the book's own node.</summary>
		protected TreeNode chapterNode(int bookIndex, int chapterId)
		{
			foreach (chapter ch in m_controller.getBook(bookIndex).bookChapters)
				if (ch.chapterId == chapterId) return ScriptTree.Nodes[bookIndex].Nodes[ch.nodeID];
			return ScriptTree.Nodes[bookIndex];
		}

		/// <summary>The verses shown: the search result's, or the chapter's.</summary>
		protected CScripture shownVerses
		{
			get { return isSearchDisplay ? m_search.srchScript : m_scripture; }
		}

		/// <summary>Selects a verse's tag and text, without the blank line after it.</summary>
		protected void selectVerse(Verse v)
		{
			if (v.verseTag != null) m_text.Select(v.start, v.end - v.start - 1);
		}

		/// <summary>In selection mode, the verse under the caret is selected.</summary>
		public void setSelectedVerse()
		{
			selectVerse(shownVerses.findVerse(m_text.SelectionStart));
		}

		private void m_text_MouseUp(object sender, MouseEventArgs e)
		{
			if (SelectMode) setSelectedVerse();
		}

		/// <summary>The reference of the verse under the caret, such as "Genesis 1:3".</summary>
		private void m_text_SelectionChanged(object sender, EventArgs e)
		{
			Verse v = shownVerses.findVerse(m_text.SelectionStart);
			if (v.verseBookName != null) m_RefString = v.verseBookName + " " + v.chapterId + ":" + v.verseBookID;
		}

		/// <summary>
		/// Show Verse Context: the chapter of the search result's verse under the caret, selected
		/// in the tree, with that verse selected.
		/// </summary>
		public void loadContext()
		{
			Verse v = m_search.srchScript.findVerse(m_text.SelectionStart);
			if (v.verseTag == null) return;
			setNavTabIndex = 0;
			showNode(chapterNode(v.verseParentNode, v.chapterId));
			selectVerse(m_scripture.findVerse(v.chapterId, v.verseBookID));
		}

		/// <summary>Binds the notes to the book and chapter selected in the tree; false when none is.</summary>
		protected bool setAnnotateBook()
		{
			TreeNode node = ScriptTree.SelectedNode;
			if (node == null || !BookMarkEnable) return false;
			chapter ch = new chapter();
			ch.chapterId = -1;
			if (node.Parent != null)
			{
				ch = m_controller.getBook(node.Parent.Index).findChapter(node.Index);
				node = node.Parent;
			}
			m_annotate.setBook(m_controller.getBook(node.Index), ch);
			return true;
		}

		/// <summary>Lists the bookmarks again and marks their chapters in the tree.</summary>
		protected void refreshBookMarks()
		{
			isLoadLists = true;
			m_controller.setBookMarksOn(m_annotate.loadedBook);
			isLoadLists = false;
		}

		/// <summary>Bookmark this Page: a bookmark on the chapter shown, listed with its note.</summary>
		public void BookMark()
		{
			if (!setAnnotateBook()) return;
			if (!m_annotate.getBookMark(m_annotate.loadedBook, m_annotate.loadedChapter.chapterId))
				m_annotate.saveBookMark(m_annotate.loadedBook, m_annotate.loadedChapter);
			refreshBookMarks();
			m_annotate.getBookMark(m_annotate.loadedBook, m_annotate.loadedChapter.chapterId);
			txtNote.Text = m_annotate.noteText;
			formOps(1);
		}

		/// <summary>A bookmark chosen in the list: its chapter, and its note.</summary>
		private void resultsTree_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (isLoadLists) return;
			Point page = (Point)m_controller.bookMarkPageList[e.Node.Index];
			showNode(chapterNode(page.X, page.Y));
			setAnnotateBook();
			m_annotate.getBookMark(m_annotate.loadedBook, m_annotate.loadedChapter.chapterId);
			txtNote.Text = m_annotate.noteText;
		}

		/// <summary>Save Bookmark (the note's menu): the typed note, under the bookmark's title.</summary>
		public void saveAnnote()
		{
			if (!setAnnotateBook()) return;
			m_annotate.getBookMark(m_annotate.loadedBook, m_annotate.loadedChapter.chapterId);
			m_annotate.noteText = txtNote.Text;
			m_annotate.saveBookMark(m_annotate.loadedBook, m_annotate.loadedChapter);
			refreshBookMarks();
		}

		/// <summary>Delete Bookmark (the note's menu): asks, then removes the chapter's bookmark.</summary>
		public void deleteBookMark()
		{
			if (!setAnnotateBook() || !m_annotate.deleteBookMark(m_annotate.loadedBook, m_annotate.loadedChapter)) return;
			ScriptTree.SelectedNode.ForeColor = Color.Empty;
			txtNote.Text = "";
			refreshBookMarks();
		}

		/// <summary>Shows a text in the reference pane, opening the pane if it is hidden.</summary>
		protected void showReference(string title, string text)
		{
			lblRef.Text = title;
			txtRef.Text = text;
			refPanel.Visible = true;
			refSplitter.Visible = true;
		}

		/// <summary>References: the entry of the plug-in at this position of m_loadedPlugins.</summary>
		public void openPlugin(int idx)
		{
			plugIn plugin = (plugIn)m_app.getPlugin.m_loadedPlugins[idx];
			DataRow entry = m_app.getPlugin.getEntry(plugin);
			showReference(plugin.plugInTitle, entry == null ? "No entry found." : entry["entry"].ToString());
		}

		/// <summary>Toggle References Pane.</summary>
		public void toggleRefPane()
		{
			refPanel.Visible = !refPanel.Visible;
			refSplitter.Visible = refPanel.Visible;
		}

		/// <summary>Switch Reference Orientation: the reference pane beside the text or below it.</summary>
		public void switchOrientation()
		{
			refPanel.Size = new Size(260, 160);
			refPanel.Dock = refPanel.Dock == DockStyle.Right ? DockStyle.Bottom : DockStyle.Right;
			refSplitter.Dock = refPanel.Dock;
		}

		/// <summary>A dictionary plug-in is loaded (the context menu's Dictionary is greyed out otherwise).</summary>
		public bool pluginLoaded
		{
			get { return m_app.mainWindow.findDictionary().FileName != null; }
		}

		/// <summary>Dictionary: the selected word's entry in the dictionary plug-in's file, or that it has none.</summary>
		public void setDictionary()
		{
			plugIn dictionary = m_app.mainWindow.findDictionary();
			string word = m_text.SelectedText.Trim();
			DataSet ds = m_app.getPlugin.getPluginsDB(dictionary.FileName).getDataSet("select * from pluginData where word=?", new object[] { word });
			if (ds.Tables[0].Rows.Count > 0)
				showReference(dictionary.plugInTitle + ": " + word, ds.Tables[0].Rows[0]["entry"].ToString());
			else
				showReference(dictionary.plugInTitle, "No entry for '" + word + "' in the " + dictionary.plugInTitle + ".");
		}

		/// <summary>The Scripture menu's operations, by the item's Index in makeScriptMenu.</summary>
		public override void formOps(int rq)
		{
			switch (rq)
			{
				case 0: // Search
					searchEnable();
					break;
				case 1: // Book Marks
					navPanel.Visible = true;
					setNavTabIndex = 1;
					break;
				case 2: // Toggle Select Mode
					SelectMode = !SelectMode;
					break;
				case 4: // Collapse Tree: the selection moves up to the book node; the chapter shown stays.
					isLoadLists = true;
					ScriptTree.CollapseAll();
					isLoadLists = false;
					break;
				case 6: // Previous Book
					m_scripture.navlastBook();
					break;
				case 7: // Previous Chapter
					m_scripture.navprev();
					break;
				case 8: // Next Chapter
					m_scripture.navnext();
					break;
				case 9: // Next Book
					m_scripture.navnextBook();
					break;
				case 13: // Toggle Navigation Pane
					navPanel.Visible = !navPanel.Visible;
					navSplitter.Visible = navPanel.Visible;
					break;
			}
		}

		/// <summary>Builds the display's context menu again, and the main menu, for what is shown.</summary>
		public void rebuildContext()
		{
			m_text.ContextMenu = m_textOp.getContextMenuItems(m_scripture.documentType);
			m_app.mainWindow.setMainMenu();
		}

		/// <summary>The window caption, and the heading over the text.</summary>
		public void setCaptions(string book, string caption)
		{
			this.Text = caption;
			lblCaption.Text = book;
			// Mono paints an MDI child's title bar again only on WM_NCPAINT.
			Message paint = Message.Create(Handle, WM_NCPAINT, new IntPtr(1), IntPtr.Zero);
			WndProc(ref paint);
		}

		public override void putTextInDoc()
		{
			m_app.mainWindow.putTextInDoc(m_text.SelectedText);
		}

		public override void sendTextHyperTextEdit()
		{
			m_app.mainWindow.sendTextHyperTextEdit(m_text.SelectedText);
		}

		public scriptRTB getDisplayText { get { return m_text; } }
		public CBookController getController { get { return m_controller; } }
		public CScripture getScripture { get { return m_scripture; } }
		public ctlSearch getSearch { get { return m_search; } }
		/// <summary>The note of the bookmark shown, in the bookmarks page.</summary>
		public scriptRTB getNoteText { get { return txtNote; } }

		/// <summary>Bookmarks can be made and noted; not while a search result is shown.</summary>
		public bool BookMarkEnable
		{
			get { return txtNote.Enabled; }
			set { txtNote.Enabled = value; }
		}

		/// <summary>The page of the navigation side: 0 the tree, 1 the bookmarks, 2 the search results.</summary>
		public int setNavTabIndex
		{
			get { return navTabs.SelectedIndex; }
			set { navTabs.SelectedIndex = value; }
		}

		public string labelBookmarks
		{
			get { return lblBookmarks.Text; }
			set { lblBookmarks.Text = value; }
		}

		public string labelSearch
		{
			get { return lblSearch.Text; }
			set { lblSearch.Text = value; }
		}
	}
}
