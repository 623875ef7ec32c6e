using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using scriptLib;

namespace script2_0
{
	/// <summary>
	/// The bibliography window: one entry of the Bibliography table at a time, stepped through,
	/// added, saved, deleted or put back as stored from the Bibliography menu (formOps).
	/// </summary>
	public class frmBibliography : frmBase
	{
		protected CBibliography m_biblio;
		/// <summary>The entry ids in table order; m_pos is the position of the stored entry shown.</summary>
		protected ArrayList m_ids = new ArrayList();
		protected int m_pos = -1;
		/// <summary>Set by New until the entry is saved; Cancel or a move drops it.</summary>
		protected bool m_isNew = false;

		protected TextBox m_title;
		protected TextBox m_publisher;
		protected TextBox m_location;
		protected NumericUpDown m_format;
		protected NumericUpDown m_catagory;
		/// <summary>The secondary category codes, separated by commas.</summary>
		protected TextBox m_catagories;
		protected TextBox m_notes;

		public frmBibliography(CApplication pApp) : base(pApp, WindowType.WINTYPE_BIBLIOGRAPHY)
		{
			m_biblio = new CBibliography(pApp, -1);
			this.documentBase = m_biblio;
			InitializeComponent();
			loadIds();
			showEntry(0);
		}

		private void InitializeComponent()
		{
			TableLayoutPanel panel = new TableLayoutPanel();
			panel.Dock = DockStyle.Fill;
			panel.ColumnCount = 2;
			panel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			m_title = (TextBox)addField(panel, "Title", new TextBox());
			m_publisher = (TextBox)addField(panel, "Publisher", new TextBox());
			m_location = (TextBox)addField(panel, "Location", new TextBox());
			m_format = (NumericUpDown)addField(panel, "Format", new NumericUpDown());
			m_catagory = (NumericUpDown)addField(panel, "Category", new NumericUpDown());
			m_catagories = (TextBox)addField(panel, "Secondary Categories", new TextBox());
			m_notes = (TextBox)addField(panel, "Notes", new TextBox());
			m_notes.Multiline = true;
			m_notes.ScrollBars = ScrollBars.Vertical;
			m_notes.Font = m_app.getUi.getFont(scriptLib.fontType.MAIN_DOC).font;
			panel.RowStyles[panel.RowStyles.Count - 1] = new RowStyle(SizeType.Percent, 100);
			this.Controls.Add(panel);
			this.ClientSize = new Size(560, 400);
			this.Name = "frmBibliography";
			this.Text = "Bibliography";
		}

		/// <summary>Adds a labelled row to the panel and returns its control.</summary>
		private Control addField(TableLayoutPanel panel, string label, Control field)
		{
			Label lbl = new Label();
			lbl.Text = label;
			lbl.AutoSize = true;
			lbl.Anchor = AnchorStyles.Left | AnchorStyles.Top;
			field.Dock = DockStyle.Fill;
			if (field is NumericUpDown) ((NumericUpDown)field).Minimum = -1;
			panel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
			panel.Controls.Add(lbl, 0, panel.RowStyles.Count - 1);
			panel.Controls.Add(field, 1, panel.RowStyles.Count - 1);
			return field;
		}

		/// <summary>Reads the entry ids of the table in order.</summary>
		protected void loadIds()
		{
			m_ids.Clear();
			DataSet ds = m_app.getLocalData.getDataSet("Select BibliographyEntryID from Bibliography order by BibliographyEntryID");
			foreach (DataRow row in ds.Tables[0].Rows)
				m_ids.Add((int)row[0]);
		}

		/// <summary>
		/// Loads the stored entry at this position and shows its fields; with no entry in the table
		/// the fields are cleared.
		/// </summary>
		protected void showEntry(int pos)
		{
			m_isNew = false;
			m_pos = Math.Min(pos, m_ids.Count - 1);
			if (m_pos < 0)
			{
				clearFields();
				return;
			}
			m_biblio.load((int)m_ids[m_pos]);
			m_title.Text = m_biblio.Title;
			m_publisher.Text = m_biblio.Publisher;
			m_location.Text = m_biblio.Location;
			m_format.Value = m_biblio.Format;
			m_catagory.Value = m_biblio.Catagory;
			// A number typed but not yet taken as the Value stays shown when the Value is set to what
			// it already was, so the text is set too.
			m_format.Text = m_biblio.Format.ToString();
			m_catagory.Text = m_biblio.Catagory.ToString();
			m_catagories.Text = m_biblio.catagories.TrimEnd(',');
			m_notes.Text = m_biblio.Notes;
			m_RefString = m_biblio.Title;
			m_app.mainWindow.statusBarText = "Bibliography entry " + (m_pos + 1) + " of " + m_ids.Count;
		}

		protected void clearFields()
		{
			m_title.Text = "";
			m_publisher.Text = "";
			m_location.Text = "";
			m_format.Value = -1;
			m_catagory.Value = -1;
			m_catagories.Text = "";
			m_notes.Text = "";
			m_RefString = "";
			m_app.mainWindow.statusBarText = "Bibliography new entry";
		}

		/// <summary>
		/// Stores the fields shown: a new entry is inserted and takes its new id, a stored one is
		/// updated. The category codes are kept one by one and joined by bldCatagoryList.
		/// </summary>
		protected void saveEntry()
		{
			m_biblio.Title = m_title.Text;
			m_biblio.Publisher = m_publisher.Text;
			m_biblio.Location = m_location.Text;
			m_biblio.Format = CUiUtility.numberShown(m_format);
			m_biblio.Catagory = CUiUtility.numberShown(m_catagory);
			m_biblio.Notes = m_notes.Text;
			m_biblio.BiblioCatagorys.Clear();
			foreach (string code in m_catagories.Text.Split(','))
			{
				if (code.Trim().Length == 0) continue;
				BiblioCatagory cat = new BiblioCatagory();
				cat.CatagoryCode = code.Trim();
				m_biblio.addBiblioCatagory(cat);
			}
			m_biblio.bldCatagoryList();
			bool isNew = m_isNew || m_pos < 0;
			m_biblio.saveRec(isNew, 0);
			if (isNew) loadIds();
			showEntry(m_ids.IndexOf(m_biblio.BibliographyEntryID));
		}

		/// <summary>Asks, then deletes the stored entry shown and shows its neighbour.</summary>
		protected void deleteEntry()
		{
			if (m_isNew || m_pos < 0) return;
			if (MessageBox.Show("Delete \"" + m_biblio.Title + "\" from the bibliography?", "Bibliography",
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			m_biblio.delete((int)m_ids[m_pos]);
			loadIds();
			showEntry(m_pos);
		}

		/// <summary>
		/// rq is the item's position in the Bibliography menu (makeBiblioMenu): 3 New, 4 Save,
		/// 5 Delete, 6 Cancel, 8 to 11 Move to First, Previous, Next and Last Entry. Search and
		/// Clear Filter (0 and 1) are disabled there and do nothing.
		/// </summary>
		public override void formOps(int rq)
		{
			switch (rq)
			{
				case 3:
					m_isNew = true;
					// The entry's format notes have no field here: a new entry starts with the placeholder.
					m_biblio.FormatNotes = "NA";
					clearFields();
					break;
				case 4:
					saveEntry();
					break;
				case 5:
					deleteEntry();
					break;
				case 6:
					showEntry(m_pos);
					break;
				case 8:
					showEntry(0);
					break;
				case 9:
					showEntry(Math.Max(m_pos - 1, 0));
					break;
				case 10:
					showEntry(m_pos + 1);
					break;
				case 11:
					showEntry(m_ids.Count - 1);
					break;
			}
		}
	}
}
