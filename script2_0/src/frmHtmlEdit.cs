using System;
using System.IO;
using System.Windows.Forms;
using scriptLib;

namespace script2_0
{
	/// <summary>
	/// The HTML editor: the text window with a CHtmlEdit document. Convert to Html puts the HTML
	/// that CHtmlConvert makes of the formatted text in its place, with the converter's options
	/// set in the bar above it; Save and Save As write that HTML, and Preview shows it in the
	/// browser.
	/// </summary>
	public class frmHtmlEdit : frmTextFile
	{
		private FlowLayoutPanel pnlOptions;
		private CheckBox chkNewLines;
		private CheckBox chkCarriageReturns;
		private CheckBox chkTitleAndBody;
		private Label lblTitle;
		private TextBox txtTitle;
		private Label lblTableSize;
		private TextBox txtTableSize;
		private Label lblSmallestFont;
		private NumericUpDown numSmallestFont;
		private CheckBox chkPlus;

		public frmHtmlEdit(CApplication pApp) : base(pApp, WindowType.WINTYPE_HYPERTEXT)
		{
			m_file = new CHtmlEdit(pApp, this);
			InitializeComponent();
			bindDocument(new CTextOp(m_text, this, pApp), " Html File:");
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.pnlOptions = new System.Windows.Forms.FlowLayoutPanel();
			this.chkNewLines = new System.Windows.Forms.CheckBox();
			this.chkCarriageReturns = new System.Windows.Forms.CheckBox();
			this.chkTitleAndBody = new System.Windows.Forms.CheckBox();
			this.lblTitle = new System.Windows.Forms.Label();
			this.txtTitle = new System.Windows.Forms.TextBox();
			this.lblTableSize = new System.Windows.Forms.Label();
			this.txtTableSize = new System.Windows.Forms.TextBox();
			this.lblSmallestFont = new System.Windows.Forms.Label();
			this.numSmallestFont = new System.Windows.Forms.NumericUpDown();
			this.chkPlus = new System.Windows.Forms.CheckBox();
			this.pnlOptions.SuspendLayout();
			this.SuspendLayout();
			// 
			// chkNewLines
			// 
			this.chkNewLines.AutoSize = true;
			this.chkNewLines.Checked = true;
			this.chkNewLines.Name = "chkNewLines";
			this.chkNewLines.Text = "New lines as <BR>";
			// 
			// chkCarriageReturns
			// 
			this.chkCarriageReturns.AutoSize = true;
			this.chkCarriageReturns.Name = "chkCarriageReturns";
			this.chkCarriageReturns.Text = "Carriage returns as <BR>";
			// 
			// chkTitleAndBody
			// 
			this.chkTitleAndBody.AutoSize = true;
			this.chkTitleAndBody.Name = "chkTitleAndBody";
			this.chkTitleAndBody.Text = "Title and body";
			// 
			// lblTitle
			// 
			this.lblTitle.AutoSize = true;
			this.lblTitle.Text = "Title:";
			// 
			// txtTitle
			// 
			this.txtTitle.Name = "txtTitle";
			this.txtTitle.Size = new System.Drawing.Size(160, 20);
			this.txtTitle.Text = ((CHtmlEdit)m_file).getConverter.documentTitle;
			// 
			// lblTableSize
			// 
			this.lblTableSize.AutoSize = true;
			this.lblTableSize.Text = "Table size:";
			// 
			// txtTableSize
			// 
			this.txtTableSize.Name = "txtTableSize";
			this.txtTableSize.Size = new System.Drawing.Size(50, 20);
			this.txtTableSize.Text = ((CHtmlEdit)m_file).getConverter.tableSize;
			// 
			// lblSmallestFont
			// 
			this.lblSmallestFont.AutoSize = true;
			this.lblSmallestFont.Text = "Smallest font:";
			// 
			// numSmallestFont
			// 
			this.numSmallestFont.Name = "numSmallestFont";
			this.numSmallestFont.Size = new System.Drawing.Size(45, 20);
			// 
			// chkPlus
			// 
			this.chkPlus.AutoSize = true;
			this.chkPlus.Name = "chkPlus";
			this.chkPlus.Text = "Plus sign";
			// 
			// pnlOptions
			// 
			this.pnlOptions.Controls.Add(this.chkNewLines);
			this.pnlOptions.Controls.Add(this.chkCarriageReturns);
			this.pnlOptions.Controls.Add(this.chkTitleAndBody);
			this.pnlOptions.Controls.Add(this.lblTitle);
			this.pnlOptions.Controls.Add(this.txtTitle);
			this.pnlOptions.Controls.Add(this.lblTableSize);
			this.pnlOptions.Controls.Add(this.txtTableSize);
			this.pnlOptions.Controls.Add(this.lblSmallestFont);
			this.pnlOptions.Controls.Add(this.numSmallestFont);
			this.pnlOptions.Controls.Add(this.chkPlus);
			this.pnlOptions.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlOptions.Size = new System.Drawing.Size(769, 56);
			// 
			// frmHtmlEdit
			// 
			this.Controls.Add(this.pnlOptions);
			this.Name = "frmHtmlEdit";
			this.pnlOptions.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>The Hypertext menu is the File menu's, except that Save and Save As write HTML.</summary>
		public override void formOps(int rq)
		{
			if(rq == 2 || rq == 3)
				saveDocument(m_file.saveHtml);
			else
				base.formOps(rq);
		}

		/// <summary>
		/// Convert to Html: the converter takes the options set above and the formatted text, and
		/// the HTML it makes replaces the text.
		/// </summary>
		public void startConversion()
		{
			CHtmlConvert converter = ((CHtmlEdit)m_file).getConverter;
			converter.replaceNewLines = chkNewLines.Checked;
			converter.replaceCarriageReturn = chkCarriageReturns.Checked;
			converter.addTitleAndBody = chkTitleAndBody.Checked;
			converter.documentTitle = txtTitle.Text;
			converter.tableSize = txtTableSize.Text;
			converter.convertToHTML(m_text, converter.getTargetText, !chkNewLines.Checked, CUiUtility.numberShown(numSmallestFont), chkPlus.Checked);
			m_text.Text = converter.getTargetText.Text;
			TextChangedFlag = true;
		}

		/// <summary>
		/// Preview in Browser: the HTML is written to this window's file in the documents folder,
		/// which the browser window then shows.
		/// </summary>
		public void previewBrowser()
		{
			string path = Path.GetFullPath(Path.Combine(m_app.getUi.APP_DOCS_PATH, "preview" + sessionId + ".htm"));
			File.WriteAllText(path, m_text.Text);
			m_app.mainWindow.findBrowser().navigateURL(path);
		}

		public override bool flagDocumentStateChange(bool allowCancel)
		{
			return ((CHtmlEdit)m_file).flagDocumentStateChange(allowCancel);
		}
	}
}
