using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using scriptLib;

namespace script2_0
{
	/// <summary>
	/// The text file window: a rich text document that its CTextFile opens and saves. The File
	/// menu (makeTextMenu) reaches formOps with the item's position; Search shows a ctlSearch built
	/// for this window and Replace a bar above the text. frmHtmlEdit is this window with its own
	/// document and menu.
	/// </summary>
	public class frmTextFile : frmBase
	{
		protected scriptRTB m_text = new scriptRTB();
		protected CTextFile m_file;
		protected ctlSearch m_search;
		private StatusBar statusBar;
		private Panel pnlReplace;
		private Label lblFind;
		private TextBox txtFind;
		private Label lblReplaceWith;
		private TextBox txtReplaceWith;
		private Button btnReplaceAll;
		private Button btnCloseReplace;

		public frmTextFile(CApplication pApp) : this(pApp, WindowType.WINTYPE_TEXT)
		{
			m_file = new CTextFile(pApp, this);
			bindDocument(new CTextOp(m_text, this, pApp), " Text File:");
		}

		/// <summary>Builds the window; the caller binds its document through bindDocument.</summary>
		protected frmTextFile(CApplication pApp, WindowType pType) : base(pApp, pType)
		{
			InitializeComponent();
		}

		/// <summary>
		/// The document is m_file (its documentType picks the main menu); the context menu is the
		/// text operations' menu for that type, and the text takes the main document font.
		/// </summary>
		protected void bindDocument(CTextOp pTextOp, string caption)
		{
			documentBase = m_file;
			m_textOp = pTextOp;
			m_text.ContextMenu = m_textOp.getContextMenuItems(m_file.documentType);
			m_text.Font = m_file.startFont;
			this.Text = caption + m_file.docLoaded.name;
			statusLabelText = this.Text;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.pnlReplace = new System.Windows.Forms.Panel();
			this.lblFind = new System.Windows.Forms.Label();
			this.txtFind = new System.Windows.Forms.TextBox();
			this.lblReplaceWith = new System.Windows.Forms.Label();
			this.txtReplaceWith = new System.Windows.Forms.TextBox();
			this.btnReplaceAll = new System.Windows.Forms.Button();
			this.btnCloseReplace = new System.Windows.Forms.Button();
			this.pnlReplace.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_text
			// 
			this.m_text.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_text.HideSelection = false;
			this.m_text.Name = "m_text";
			// 
			// lblFind
			// 
			this.lblFind.Location = new System.Drawing.Point(4, 8);
			this.lblFind.Size = new System.Drawing.Size(40, 16);
			this.lblFind.Text = "Find:";
			// 
			// txtFind
			// 
			this.txtFind.Location = new System.Drawing.Point(48, 5);
			this.txtFind.Name = "txtFind";
			this.txtFind.Size = new System.Drawing.Size(160, 20);
			// 
			// lblReplaceWith
			// 
			this.lblReplaceWith.Location = new System.Drawing.Point(216, 8);
			this.lblReplaceWith.Size = new System.Drawing.Size(80, 16);
			this.lblReplaceWith.Text = "Replace with:";
			// 
			// txtReplaceWith
			// 
			this.txtReplaceWith.Location = new System.Drawing.Point(300, 5);
			this.txtReplaceWith.Name = "txtReplaceWith";
			this.txtReplaceWith.Size = new System.Drawing.Size(160, 20);
			// 
			// btnReplaceAll
			// 
			this.btnReplaceAll.Location = new System.Drawing.Point(468, 4);
			this.btnReplaceAll.Name = "btnReplaceAll";
			this.btnReplaceAll.Size = new System.Drawing.Size(80, 23);
			this.btnReplaceAll.Text = "Replace All";
			this.btnReplaceAll.Click += new System.EventHandler(this.btnReplaceAll_Click);
			// 
			// btnCloseReplace
			// 
			this.btnCloseReplace.Location = new System.Drawing.Point(552, 4);
			this.btnCloseReplace.Size = new System.Drawing.Size(60, 23);
			this.btnCloseReplace.Text = "Close";
			this.btnCloseReplace.Click += new System.EventHandler(this.btnCloseReplace_Click);
			// 
			// pnlReplace
			// 
			this.pnlReplace.Controls.Add(this.lblFind);
			this.pnlReplace.Controls.Add(this.txtFind);
			this.pnlReplace.Controls.Add(this.lblReplaceWith);
			this.pnlReplace.Controls.Add(this.txtReplaceWith);
			this.pnlReplace.Controls.Add(this.btnReplaceAll);
			this.pnlReplace.Controls.Add(this.btnCloseReplace);
			this.pnlReplace.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlReplace.Size = new System.Drawing.Size(769, 32);
			this.pnlReplace.Visible = false;
			// 
			// statusBar
			// 
			this.statusBar.Text = "";
			// 
			// frmTextFile
			// 
			this.Controls.Add(this.m_text);
			this.Controls.Add(this.pnlReplace);
			this.Controls.Add(this.statusBar);
			this.Name = "frmTextFile";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmTextFile_Closing);
			this.pnlReplace.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// A changed document asks to be saved first; Cancel, or Yes with a save that fails or is
		/// cancelled, keeps the window open (and not closing, which frmBase's handler has just set).
		/// </summary>
		private void frmTextFile_Closing(object sender, CancelEventArgs e)
		{
			e.Cancel = flagDocumentStateChange(true);
			isClosing = !e.Cancel;
		}

		/// <summary>
		/// The File menu's items by position: 0 Search, 1 Load in this Window, 2 Save, 3 Save As,
		/// 5 Set Document Font, 6 Set Document Forecolor, 8 Set Selected Font, 9 Set Selected
		/// Forecolor.
		/// </summary>
		public override void formOps(int rq)
		{
			switch(rq)
			{
				case 0:
					if(m_search == null)
					{
						m_search = new ctlSearch(m_app, this, m_file.documentType);
						m_search.Dock = DockStyle.Right;
						this.Controls.Add(m_search);
					}
					else
						m_search.Visible = !m_search.Visible;
					break;
				case 1:
					if(flagDocumentStateChange(true))
						return;
					// Saved or discarded: loading replaces the text.
					TextChangedFlag = false;
					m_file.openFile();
					break;
				case 2:
					if(m_file.docIsNew)
						saveDocument(m_file.saveFile);
					else
						saveDocument(delegate() { m_file.saveFile(m_file.docLoaded); });
					break;
				case 3:
					saveDocument(m_file.saveFile);
					break;
				case 5:
					FontDialog docFont = new FontDialog();
					docFont.Font = m_text.Font;
					if(docFont.ShowDialog() == DialogResult.OK)
						m_text.Font = docFont.Font;
					break;
				case 6:
					ColorDialog docColor = new ColorDialog();
					docColor.Color = m_text.ForeColor;
					if(docColor.ShowDialog() == DialogResult.OK)
						m_text.ForeColor = docColor.Color;
					break;
				case 8:
					FontDialog selFont = new FontDialog();
					if(m_text.SelectionFont != null)
						selFont.Font = m_text.SelectionFont;
					if(selFont.ShowDialog() == DialogResult.OK)
						m_text.SelectionFont = selFont.Font;
					break;
				case 9:
					ColorDialog selColor = new ColorDialog();
					selColor.Color = m_text.SelectionColor;
					if(selColor.ShowDialog() == DialogResult.OK)
						m_text.SelectionColor = selColor.Color;
					break;
			}
		}

		/// <summary>
		/// Runs one of CTextFile's saves. A save that went through names the file in the status
		/// (taskBarHist); then the document is no longer new nor changed.
		/// </summary>
		protected void saveDocument(MethodInvoker save)
		{
			m_file.taskBarHist = "";
			save();
			if(m_file.taskBarHist.Length > 0)
			{
				m_file.docIsNew = false;
				TextChangedFlag = false;
			}
		}

		/// <summary>Recent Files: opens the file of this path in the window.</summary>
		public void loadDocOnOpen(string path)
		{
			m_file.openFile(path);
		}

		/// <summary>
		/// Launch Document for Printing: saves the document, then starts the external editor of
		/// TEXT_EXTERN_EDIT (a relative one is in the program folder) with the saved file.
		/// </summary>
		public void launchEditor()
		{
			formOps(2);
			if(m_file.docIsNew)
				return;
			string editor = Path.Combine(Application.StartupPath, m_app.getUi.TEXT_EXTERN_EDIT);
			try
			{
				System.Diagnostics.Process.Start(editor, "\"" + m_file.docLoaded.path + "\"");
			}
			catch(Exception ex)
			{
				MessageBox.Show("The editor " + editor + " could not be started.\r" + ex.Message, "Launch Document", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>Edit and context menus' Replace: shows the replace bar, finding the selected text.</summary>
		public void replace()
		{
			if(m_text.SelectedText.Length > 0)
				txtFind.Text = m_text.SelectedText.Trim();
			pnlReplace.Visible = true;
			txtReplaceWith.Focus();
		}

		private void btnReplaceAll_Click(object sender, System.EventArgs e)
		{
			if(txtFind.Text.Length == 0)
				return;
			int count = 0;
			int at = m_text.Find(txtFind.Text, 0, RichTextBoxFinds.None);
			while(at != -1)
			{
				m_text.SelectedText = txtReplaceWith.Text;
				count++;
				at = m_text.Find(txtFind.Text, at + txtReplaceWith.Text.Length, RichTextBoxFinds.None);
			}
			statusBarText = "Replaced " + count + " of '" + txtFind.Text + "'";
		}

		private void btnCloseReplace_Click(object sender, System.EventArgs e)
		{
			pnlReplace.Visible = false;
		}

		/// <summary>Copy to Document: the selected text goes into an open text window, or a new one.</summary>
		public override void putTextInDoc()
		{
			m_app.mainWindow.putTextInDoc(m_text.SelectedText);
		}

		/// <summary>Copy to HyperText Editor: the selected text goes into an open HTML editor, or a new one.</summary>
		public override void sendTextHyperTextEdit()
		{
			m_app.mainWindow.sendTextHyperTextEdit(m_text.SelectedText);
		}

		public override bool flagDocumentStateChange(bool allowCancel)
		{
			return m_file.flagDocumentStateChange(allowCancel);
		}

		/// <summary>The text has been edited since it was opened or saved.</summary>
		public override bool TextChangedFlag
		{
			get { return m_text.Modified; }
			set { m_text.Modified = value; }
		}

		/// <summary>The main window's status bar.</summary>
		public override string statusBarText
		{
			get { return m_app.mainWindow.statusBarText; }
			set { m_app.mainWindow.statusBarText = value; }
		}

		/// <summary>The window's own status line, naming its document.</summary>
		public override string statusLabelText
		{
			get { return statusBar.Text; }
			set { statusBar.Text = value; }
		}

		public scriptRTB getDisplayText { get { return m_text; } }
		public CTextFile getTextFile { get { return m_file; } }
	}
}
