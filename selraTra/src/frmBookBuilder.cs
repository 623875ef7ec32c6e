using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace selraTra
{
	/// <summary>
	/// The book builder's window. It connects to the database the main program uses, lists its
	/// volumes with their tree and its digital books, imports a text file as the table of pages of
	/// a digital book, and browses and edits the pages of a digital book.
	/// </summary>
	public class frmBookBuilder : Form
	{
		/// <summary>The main program's database, exegesis.mdb in the working folder.</summary>
		public string connString = "Provider=Microsoft.Jet.OLEDB.4.0;User ID=;Data Source=exegesis.mdb;";
		/// <summary>Import appends to the book's table instead of building it again.</summary>
		public CheckBox chkDontDrop;
		/// <summary>Import skips a segment that starts with the character in textBox4.</summary>
		public CheckBox checkBox1;
		/// <summary>Import keeps the skipped segments as a notes page appended to the book.</summary>
		public CheckBox checkBox2;
		/// <summary>The book's table.</summary>
		public TextBox textBox2;
		public TextBox textBox4;
		public TextBox tPageName;
		public TextBox tPageMarker;
		public RichTextBox richTextBox1;
		public OpenFileDialog openFileDialog1;
		/// <summary>The page shown: its num in the book's table.</summary>
		public int pageId;
		private TextBox tConnString;
		private ComboBox cboVolumes;
		private TreeView bookTree;
		private TreeView digitalTree;
		private CheckedListBox lstBooks;
		private TreeView pageTree;
		private TextBox tFileName;
		private Label lblPages;
		private Panel navPanel;
		protected CBookController m_controller;
		protected CDatabase m_database;
		protected CDigitalBook m_bookOp;
		protected CImportFunctions m_import;

		public frmBookBuilder()
		{
			InitializeComponent();
			tConnString.Text = connString;
			m_controller = new CBookController(bookTree, connString);
			m_database = new CDatabase(this);
			m_bookOp = new CDigitalBook(this);
			m_import = new CImportFunctions(this);
			loadLists();
		}

		[STAThread]
		static void Main()
		{
			Application.Run(new frmBookBuilder());
		}

		private void InitializeComponent()
		{
			this.richTextBox1 = new RichTextBox();
			this.openFileDialog1 = new OpenFileDialog();
			this.bookTree = new TreeView();
			this.cboVolumes = new ComboBox();
			this.digitalTree = new TreeView();
			this.lstBooks = new CheckedListBox();
			this.pageTree = new TreeView();
			Panel connPanel = new Panel();
			Panel volPanel = new Panel();
			Panel bookPanel = new Panel();
			GroupBox importBox = new GroupBox();
			this.navPanel = new Panel();

			this.richTextBox1.Dock = DockStyle.Fill;
			this.richTextBox1.Name = "richTextBox1";
			this.Controls.Add(this.richTextBox1);

			this.navPanel.Dock = DockStyle.Top;
			this.navPanel.Height = 32;
			this.navPanel.Enabled = false;
			addButton(navPanel, "btnFirst", "First", 5, 4, new EventHandler(this.btnFirst_Click));
			addButton(navPanel, "btnPrev", "Previous", 85, 4, new EventHandler(this.btnPrev_Click));
			addButton(navPanel, "btnNext", "Next", 165, 4, new EventHandler(this.btnNext_Click));
			addButton(navPanel, "btnLast", "Last", 245, 4, new EventHandler(this.btnLast_Click));
			addButton(navPanel, "btnSave", "Save Page", 325, 4, new EventHandler(this.btnSave_Click));
			this.Controls.Add(this.navPanel);

			importBox.Text = "Import a text file";
			importBox.Dock = DockStyle.Top;
			importBox.Height = 112;
			this.textBox2 = addText(importBox, "textBox2", "Table", 10, 20, 130);
			this.tPageName = addText(importBox, "tPageName", "Page name", 230, 20, 130);
			this.tPageMarker = addText(importBox, "tPageMarker", "Page marker", 460, 20, 80);
			this.checkBox1 = addCheck(importBox, "checkBox1", "Skip a segment starting with", 10, 48, 190);
			this.textBox4 = addText(importBox, "textBox4", "", 200, 48, 30);
			this.checkBox2 = addCheck(importBox, "checkBox2", "Keep skipped segments as notes", 250, 48, 210);
			this.checkBox2.Enabled = false;
			this.chkDontDrop = addCheck(importBox, "chkDontDrop", "Don't drop the table", 470, 48, 160);
			this.tFileName = addText(importBox, "tFileName", "File", 10, 78, 285);
			addButton(importBox, "btnImport", "Import", 390, 76, new EventHandler(this.btnImport_Click));
			addButton(importBox, "btnOpen", "Open File", 470, 76, new EventHandler(this.btnOpen_Click));
			this.lblPages = new Label();
			this.lblPages.Name = "lblPages";
			this.lblPages.SetBounds(555, 80, 110, 20);
			importBox.Controls.Add(this.lblPages);
			this.checkBox1.CheckedChanged += new EventHandler(this.checkBox1_CheckedChanged);
			this.Controls.Add(importBox);

			this.pageTree.Dock = DockStyle.Fill;
			this.pageTree.Name = "pageTree";
			this.pageTree.HideSelection = false;
			this.pageTree.AfterSelect += new TreeViewEventHandler(this.pageTree_AfterSelect);
			this.lstBooks.Dock = DockStyle.Top;
			this.lstBooks.Name = "lstBooks";
			this.lstBooks.Height = 90;
			this.digitalTree.Dock = DockStyle.Top;
			this.digitalTree.Name = "digitalTree";
			this.digitalTree.Height = 150;
			this.digitalTree.HideSelection = false;
			this.digitalTree.AfterSelect += new TreeViewEventHandler(this.digitalTree_AfterSelect);
			bookPanel.Dock = DockStyle.Left;
			bookPanel.Width = 240;
			bookPanel.Controls.Add(this.pageTree);
			bookPanel.Controls.Add(this.lstBooks);
			bookPanel.Controls.Add(this.digitalTree);
			this.Controls.Add(bookPanel);

			this.bookTree.Dock = DockStyle.Fill;
			this.bookTree.Name = "bookTree";
			this.cboVolumes.Dock = DockStyle.Top;
			this.cboVolumes.Name = "cboVolumes";
			this.cboVolumes.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboVolumes.SelectedIndexChanged += new EventHandler(this.cboVolumes_SelectedIndexChanged);
			volPanel.Dock = DockStyle.Left;
			volPanel.Width = 260;
			volPanel.Controls.Add(this.bookTree);
			volPanel.Controls.Add(this.cboVolumes);
			this.Controls.Add(volPanel);

			connPanel.Dock = DockStyle.Top;
			connPanel.Height = 32;
			this.tConnString = addText(connPanel, "tConnString", "Connection", 5, 6, 700);
			addButton(connPanel, "btnConnect", "Connect", 800, 4, new EventHandler(this.btnConnect_Click));
			this.Controls.Add(connPanel);

			this.ClientSize = new Size(1180, 740);
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Book Builder";
		}

		private Button addButton(Control parent, string name, string text, int x, int y, EventHandler click)
		{
			Button button = new Button();
			button.Name = name;
			button.Text = text;
			button.SetBounds(x, y, 75, 24);
			button.Click += click;
			parent.Controls.Add(button);
			return button;
		}

		/// <summary>A text box with its label (none when the label is empty) before it.</summary>
		private TextBox addText(Control parent, string name, string label, int x, int y, int width)
		{
			if (label.Length > 0)
			{
				Label caption = new Label();
				caption.Text = label;
				caption.SetBounds(x, y + 3, 85, 20);
				parent.Controls.Add(caption);
				x += 88;
			}
			TextBox box = new TextBox();
			box.Name = name;
			box.SetBounds(x, y, width, 22);
			parent.Controls.Add(box);
			return box;
		}

		private CheckBox addCheck(Control parent, string name, string text, int x, int y, int width)
		{
			CheckBox check = new CheckBox();
			check.Name = name;
			check.Text = text;
			check.SetBounds(x, y, width, 22);
			parent.Controls.Add(check);
			return check;
		}

		/// <summary>Lists the volumes, with the first one's tree, and the digital books.</summary>
		private void loadLists()
		{
			cboVolumes.Items.Clear();
			cboVolumes.Items.AddRange(m_controller.loadList());
			if (cboVolumes.Items.Count > 0)
				cboVolumes.SelectedIndex = 0;
			loadBooks();
		}

		/// <summary>Lists the digital books in the tree and in the checked list; no page is listed.</summary>
		private void loadBooks()
		{
			m_bookOp.loadDigitalBooks(pageTree, digitalTree);
			m_database.getBookList(lstBooks);
			navPanel.Enabled = false;
		}

		/// <summary>
		/// Counts the pages of the book's table and shows the count; the digital book on that table
		/// takes it as its pageCount.
		/// </summary>
		public void cntPages()
		{
			string sTable = textBox2.Text.Trim();
			DataSet ds = m_controller.data.getDataSet("select count(*) as pages from " + sTable);
			int pages = (int)ds.Tables[0].Rows[0]["pages"];
			lblPages.Text = pages.ToString() + " pages";
			m_controller.data.exeCommand("update DigitalTexts set pageCount=? where booktable=?", pages, sTable);
		}

		/// <summary>Shows the text of the page CDigitalBook has reached.</summary>
		private void showText(string text)
		{
			richTextBox1.Text = text;
			this.Text = "Page " + pageId.ToString();
			navPanel.Enabled = true;
		}

		/// <summary>Binds the classes to the database of the string typed in, and lists its contents.</summary>
		private void btnConnect_Click(object sender, EventArgs e)
		{
			try
			{
				m_controller.rebind(tConnString.Text);
			}
			catch (System.Data.OleDb.OleDbException ex)
			{
				MessageBox.Show("The database could not be opened: " + ex.Message, "Connect", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			connString = tConnString.Text;
			m_database.rebind(connString);
			loadLists();
		}

		private void cboVolumes_SelectedIndexChanged(object sender, EventArgs e)
		{
			m_controller.loadTree(cboVolumes.SelectedIndex);
		}

		private void digitalTree_AfterSelect(object sender, TreeViewEventArgs e)
		{
			m_bookOp.loadDigitalBookPages(m_bookOp.findBook(e.Node.Index, false).id, pageTree);
			// Until one of its pages is shown, there is no page to move from or to save.
			richTextBox1.Clear();
			navPanel.Enabled = false;
		}

		private void pageTree_AfterSelect(object sender, TreeViewEventArgs e)
		{
			showText(m_bookOp.showPage(m_bookOp.getPage(e.Node.Index).id));
		}

		private void btnFirst_Click(object sender, EventArgs e)
		{
			showText(m_bookOp.navfirst());
		}

		private void btnPrev_Click(object sender, EventArgs e)
		{
			showText(m_bookOp.navprev());
		}

		private void btnNext_Click(object sender, EventArgs e)
		{
			showText(m_bookOp.navnext());
		}

		private void btnLast_Click(object sender, EventArgs e)
		{
			showText(m_bookOp.navlast());
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			m_bookOp.savePage(m_bookOp.findBook(m_bookOp.bookID), richTextBox1, pageId);
		}

		private void btnOpen_Click(object sender, EventArgs e)
		{
			m_import.openFileDialog();
		}

		/// <summary>Builds the book from the file typed in, or else from one asked for, and lists the books again.</summary>
		private void btnImport_Click(object sender, EventArgs e)
		{
			if (tFileName.Text.Trim().Length > 0)
				m_import.buildBook(cboVolumes.SelectedIndex, tFileName.Text.Trim());
			else
				m_import.buildBook(cboVolumes.SelectedIndex, 0);
			loadBooks();
		}

		private void checkBox1_CheckedChanged(object sender, EventArgs e)
		{
			checkBox2.Enabled = checkBox1.Checked;
		}

		public CBookController controller { get { return m_controller; } }
		public CDigitalBook getBookOp { get { return m_bookOp; } }
	}
}
