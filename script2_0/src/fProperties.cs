/*
 * Builds an options dialog over the application's font rows, its UI parameter store and its
 * history manager. The constructor copies each font row into m_fonts and fills the face and colour
 * pickers. Picking a row loads its values into the editors with m_loading set, so that
 * font_Changed does not write them straight back. Each later edit rewrites only the selected copy
 * and sets m_fontsChanged. A history list is cleared when Clear is pressed, apart from OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using scriptLib;

namespace script2_0
{
	/// <summary>
	/// The options window: the font rows of ObjectFonts, the UI parameters of UIParam.txt and the
	/// history lists. Fonts and parameters are saved with OK; a history list is cleared at once.
	/// </summary>
	public class fProperties : Form
	{
		protected CApplication m_app;
		/// <summary>Copies of the font rows, by position, written back with setObj on OK.</summary>
		protected objFont[] m_fonts;
		protected bool m_fontsChanged = false;
		/// <summary>Set while a row is shown, so the change handlers leave it alone.</summary>
		protected bool m_loading = false;
		/// <summary>The lists of cboHistory, in its order.</summary>
		protected historyType[] m_histTypes = { historyType.VOLUME_SEARCH, historyType.BOOK_SEARCH,
			historyType.DOCUMENT_OPEN, historyType.BROWSER_NAV };

		private GroupBox grpFonts;
		private ListBox lstFonts;
		private ComboBox cboFace;
		private NumericUpDown numSize;
		private CheckBox chkBold;
		private ComboBox cboColor;
		private GroupBox grpParams;
		private TextBox[] txtParams = new TextBox[4];
		private GroupBox grpHistory;
		private ComboBox cboHistory;
		private Button btnClear;
		private Button btnOK;
		private Button btnCancel;

		public fProperties(CApplication pApp)
		{
			m_app = pApp;
			InitializeComponent();

			m_fonts = new objFont[m_app.getUi.getFontDefCount];
			for (int i = 0; i < m_fonts.Length; i++)
			{
				m_fonts[i] = m_app.getUi.getFont(i);
				lstFonts.Items.Add(m_fonts[i].displayName);
			}
			foreach (FontFamily family in FontFamily.Families)
				cboFace.Items.Add(family.Name);
			foreach (KnownColor known in Enum.GetValues(typeof(KnownColor)))
			{
				// System colours are left out, so the colour list holds only fixed named colours.
				if (!Color.FromKnownColor(known).IsSystemColor)
					cboColor.Items.Add(known.ToString());
			}
			// The four UI parameters, in file order, each a name and its value.
			for (int i = 0; i < txtParams.Length; i++)
			{
				Label lbl = new Label();
				lbl.Location = new Point(8, 24 + i * 26);
				lbl.Size = new Size(200, 20);
				lbl.Text = m_app.getUiPersist.getItem(i).name;
				txtParams[i] = new TextBox();
				txtParams[i].Location = new Point(216, 22 + i * 26);
				txtParams[i].Name = "txtParam" + i;
				txtParams[i].Size = new Size(80, 20);
				txtParams[i].Text = m_app.getUiPersist.getItem(i).value;
				grpParams.Controls.Add(lbl);
				grpParams.Controls.Add(txtParams[i]);
			}
			// With no font rows nothing is selected, and font_Changed then returns on index -1.
			if (m_fonts.Length > 0)
				lstFonts.SelectedIndex = 0;
			// cboHistory's four entries index m_histTypes, so a new list must be added at the same
			// position in both.
			cboHistory.SelectedIndex = 0;
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.grpFonts = new GroupBox();
			this.lstFonts = new ListBox();
			this.cboFace = new ComboBox();
			this.numSize = new NumericUpDown();
			this.chkBold = new CheckBox();
			this.cboColor = new ComboBox();
			this.grpParams = new GroupBox();
			this.grpHistory = new GroupBox();
			this.cboHistory = new ComboBox();
			this.btnClear = new Button();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			Label lblFace = new Label();
			Label lblSize = new Label();
			Label lblColor = new Label();
			this.SuspendLayout();
			// 
			// grpFonts
			// 
			this.grpFonts.Controls.AddRange(new Control[] {this.lstFonts, lblFace, this.cboFace, lblSize,
				this.numSize, this.chkBold, lblColor, this.cboColor});
			this.grpFonts.Location = new Point(8, 8);
			this.grpFonts.Size = new Size(424, 170);
			this.grpFonts.Text = "Fonts";
			this.lstFonts.Location = new Point(8, 20);
			this.lstFonts.Name = "lstFonts";
			this.lstFonts.Size = new Size(180, 140);
			this.lstFonts.SelectedIndexChanged += new EventHandler(this.lstFonts_SelectedIndexChanged);
			lblFace.Location = new Point(200, 24);
			lblFace.Size = new Size(48, 20);
			lblFace.Text = "Face";
			this.cboFace.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboFace.Location = new Point(250, 20);
			this.cboFace.Name = "cboFace";
			this.cboFace.Size = new Size(160, 21);
			this.cboFace.SelectedIndexChanged += new EventHandler(this.font_Changed);
			lblSize.Location = new Point(200, 54);
			lblSize.Size = new Size(48, 20);
			lblSize.Text = "Size";
			this.numSize.Location = new Point(250, 50);
			this.numSize.Minimum = 6;
			this.numSize.Maximum = 72;
			this.numSize.Name = "numSize";
			this.numSize.Size = new Size(60, 20);
			this.numSize.ValueChanged += new EventHandler(this.font_Changed);
			this.numSize.Leave += new EventHandler(this.numSize_Leave);
			this.chkBold.Location = new Point(330, 50);
			this.chkBold.Name = "chkBold";
			this.chkBold.Size = new Size(80, 20);
			this.chkBold.Text = "Bold";
			this.chkBold.CheckedChanged += new EventHandler(this.font_Changed);
			lblColor.Location = new Point(200, 84);
			lblColor.Size = new Size(48, 20);
			lblColor.Text = "Colour";
			this.cboColor.Location = new Point(250, 80);
			this.cboColor.Name = "cboColor";
			this.cboColor.Size = new Size(160, 21);
			this.cboColor.TextChanged += new EventHandler(this.font_Changed);
			// 
			// grpParams
			// 
			this.grpParams.Location = new Point(8, 184);
			this.grpParams.Size = new Size(424, 130);
			this.grpParams.Text = "Settings";
			// 
			// grpHistory
			// 
			this.grpHistory.Controls.AddRange(new Control[] {this.cboHistory, this.btnClear});
			this.grpHistory.Location = new Point(8, 320);
			this.grpHistory.Size = new Size(424, 56);
			this.grpHistory.Text = "History";
			this.cboHistory.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboHistory.Items.AddRange(new object[] {"Scripture Searches", "Book Searches", "Recent Files", "Browser History"});
			this.cboHistory.Location = new Point(8, 22);
			this.cboHistory.Name = "cboHistory";
			this.cboHistory.Size = new Size(200, 21);
			this.btnClear.Location = new Point(216, 21);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new Size(80, 23);
			this.btnClear.Text = "Clear";
			this.btnClear.Click += new EventHandler(this.btnClear_Click);
			// 
			// btnOK, btnCancel
			// 
			this.btnOK.Location = new Point(272, 388);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.Text = "OK";
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(356, 388);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.Text = "Cancel";
			// 
			// fProperties
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(440, 420);
			this.Controls.AddRange(new Control[] {this.grpFonts, this.grpParams, this.grpHistory, this.btnOK, this.btnCancel});
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "fProperties";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Options";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>Shows the selected font row's face, size, bold and colour.</summary>
		private void lstFonts_SelectedIndexChanged(object sender, EventArgs e)
		{
			objFont obj = m_fonts[lstFonts.SelectedIndex];
			m_loading = true;
			cboFace.SelectedItem = obj.font.Name;
			// The size is rounded because numSize shows whole numbers only, between 6 and 72; for
			// example, 10.5 gives 10.
			numSize.Value = (decimal)Math.Round(obj.font.Size);
			chkBold.Checked = obj.isBold;
			cboColor.Text = obj.color;
			m_loading = false;
		}

		/// <summary>Puts the edited face, size, bold and colour into the selected row's copy.</summary>
		private void font_Changed(object sender, EventArgs e)
		{
			int idx = lstFonts.SelectedIndex;
			if (m_loading || idx < 0)
				return;
			// One new Font is built from all three editors, so a change to any one of them
			// rewrites face, size and style together.
			m_fonts[idx].font = new Font(cboFace.Text, (float)numSize.Value,
				chkBold.Checked ? FontStyle.Bold : FontStyle.Regular);
			m_fonts[idx].isBold = chkBold.Checked;
			m_fonts[idx].color = cboColor.Text;
			m_fontsChanged = true;
		}

		/// <summary>Takes the size the box shows, so that a typed size reaches the row shown.</summary>
		private void numSize_Leave(object sender, EventArgs e)
		{
			CUiUtility.numberShown(numSize);
		}

		private void btnClear_Click(object sender, EventArgs e)
		{
			m_app.getHistoryMgr.clearHistory(m_histTypes[cboHistory.SelectedIndex]);
			// The History menu is built again without the cleared entries.
			m_app.mainWindow.setMainMenu();
		}

		/// <summary>
		/// Saves the font rows (saveFontDefs reloads them) and, when a value changed, the UI
		/// parameters as id,name,value lines.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			// A size typed but not yet taken as the Value is taken here, so it reaches the copy
			// before the rows are written.
			CUiUtility.numberShown(numSize);
			if (m_fontsChanged)
			{
				for (int i = 0; i < m_fonts.Length; i++)
					m_app.getUi.setObj(m_fonts[i], i);
				m_app.getUi.saveFontDefs();
			}
			string[] vals = new string[txtParams.Length];
			bool changed = false;
			for (int i = 0; i < txtParams.Length; i++)
			{
				UIParameter param = m_app.getUiPersist.getItem(i);
				// Once a value differs, changed stays true, but every line is still built, so all
				// four parameters are written together.
				changed = changed || !param.value.Equals(txtParams[i].Text);
				vals[i] = param.id + "," + param.name + "," + txtParams[i].Text;
			}
			if (changed)
			{
				m_app.getUiPersist.saveUIDefs(vals);
				// Reading the file again makes the values just saved the ones the application
				// holds.
				m_app.getUiPersist.readUiParamsFile();
			}
			// Setting DialogResult closes the modal dialog and reports OK to its caller.
			this.DialogResult = DialogResult.OK;
		}
	}
}
