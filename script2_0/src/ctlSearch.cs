/*
 * Provides a search panel docked beside one display window: it reads the query from a combo box
 * backed by the search history, finds matches in the window's rich text box, highlights them and
 * records their start offsets so Find Next can step through them. The Search button picks one of
 * three paths: a Bible volume runs the scripture engine and then SearchAll, any other volume in a
 * scripture window queries the volume's tables and fills the form's result tree, and a text window
 * runs SearchAll directly. Offsets are kept in a CObjBase's SearchLocations and SearchPointer,
 * taken from srchDoc while the form shows search results and from the form's own document
 * otherwise. docContainerType, fixed by the constructor, decides which form field and engine every
 * later call touches. A slaved panel still searches but leaves the VOLUME_SEARCH history alone.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AxSHDocVw;
using FileDataLib;
using scriptLib;

namespace script2_0
{
	/// <summary>
	/// Search panel bound to one display window; a frmScripture form uses the scripture engine and
	/// the DOCTYPE_SCRIPTURE path, a frmTextFile form uses the text engine and the DOCTYPE_TEXT path.
	/// </summary>
	public class ctlSearch : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.RichTextBox txtMessage;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button5;
		private System.Windows.Forms.CheckBox chkExact;
		/// <summary>
		/// The bound form's display box; every highlight, Find and selection in this control acts
		/// on the text the user sees.
		/// </summary>
		private scriptRTB mRtf;
		protected CApplication m_app;
		protected CScripture searchScriptEngine;
		protected CTextFile searchTextEngine;
        protected scriptLib.bookType m_documentType;
		private System.ComponentModel.Container components;
		private System.Windows.Forms.CheckBox chkOnlyWindow;
		private System.Windows.Forms.CheckBox chkSearchBook;

		private frmScripture m_Script;
		private frmTextFile m_Text;
        /// <summary>
        /// Defaults to scripture, so the one-argument constructor follows the scripture branches.
        /// </summary>
        protected docObjectType docContainerType = docObjectType.DOCTYPE_SCRIPTURE;
		private System.Windows.Forms.CheckBox chkCase;
		private System.Windows.Forms.ComboBox cboSearch;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// One Book per row of the last codex query, added in the same order as the result tree
		/// nodes, so a node's Index maps back to its BookId in getSearchCodexBookID.
		/// </summary>
		private ArrayList searchResultNodes;

		/// <summary>
		/// Trimmed query of the last codex search, reused by searchCodex to find and highlight
		/// matches in the display box.
		/// </summary>
		public string lastCodexSearchValue = "";

		protected bool canReplaceText = false;

		/// <summary>
		/// When true, searches leave the VOLUME_SEARCH history and the combo list untouched; set
		/// through isSlave.
		/// </summary>
		protected bool slaved=false;

		/// <summary>
		/// Builds only the controls; the argument is not stored and no application, form or engine
		/// is set.
		/// </summary>
		public ctlSearch(frmScripture fBase)
		{
			InitializeComponent();
		}
		public ctlSearch(CApplication papp, frmScripture pForm, scriptLib.bookType typeOf)
		{
			InitializeComponent();
			m_app = papp;
			m_documentType = typeOf;
			m_Script = pForm;
			mRtf = m_Script.getDisplayText;
			docContainerType = docObjectType.DOCTYPE_SCRIPTURE;
			// An engine exists from the start so srchDoc is non-null; searchData replaces it with
			// a new one for each Bible search.
			searchScriptEngine = new CScripture(m_app, pForm);
		}

		/// <summary>
		/// Text documents leave m_Script null, so every path that reads m_Script must be reached
		/// only for the DOCTYPE_SCRIPTURE container.
		/// </summary>
		public ctlSearch(CApplication papp, frmTextFile pForm, scriptLib.bookType typeOf)
		{
			InitializeComponent();
			m_app = papp;
			m_documentType = typeOf;
			m_Text = pForm;
			mRtf = m_Text.getDisplayText;
			docContainerType = docObjectType.DOCTYPE_TEXT;
			searchTextEngine = new CTextFile(m_app, pForm);
			canReplaceText = true;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.txtMessage = new System.Windows.Forms.RichTextBox();
			this.chkCase = new System.Windows.Forms.CheckBox();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.chkSearchBook = new System.Windows.Forms.CheckBox();
			this.chkOnlyWindow = new System.Windows.Forms.CheckBox();
			this.button5 = new System.Windows.Forms.Button();
			this.chkExact = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.cboSearch = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.tableLayoutPanel1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// txtMessage
			// 
			this.txtMessage.BackColor = System.Drawing.SystemColors.Control;
			this.txtMessage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtMessage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtMessage.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.txtMessage.Location = new System.Drawing.Point(0, 324);
			this.txtMessage.Name = "txtMessage";
			this.txtMessage.Size = new System.Drawing.Size(191, 252);
			this.txtMessage.TabIndex = 1;
			this.txtMessage.Text = "";
			// 
			// chkCase
			// 
			this.chkCase.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.chkCase.Location = new System.Drawing.Point(3, 124);
			this.chkCase.Name = "chkCase";
			this.chkCase.Size = new System.Drawing.Size(112, 24);
			this.chkCase.TabIndex = 11;
			this.chkCase.Text = "Case Sensitive";
			// 
			// button1
			// 
			this.button1.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.button1.Location = new System.Drawing.Point(3, 8);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(112, 23);
			this.button1.TabIndex = 3;
			this.button1.Text = "Search";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.button2.Location = new System.Drawing.Point(3, 47);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(112, 23);
			this.button2.TabIndex = 4;
			this.button2.Text = "Find Next";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// chkSearchBook
			// 
			this.chkSearchBook.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.chkSearchBook.Location = new System.Drawing.Point(3, 202);
			this.chkSearchBook.Name = "chkSearchBook";
			this.chkSearchBook.Size = new System.Drawing.Size(148, 24);
			this.chkSearchBook.TabIndex = 9;
			this.chkSearchBook.Text = "Search in Current Book";
			// 
			// chkOnlyWindow
			// 
			this.chkOnlyWindow.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.chkOnlyWindow.Location = new System.Drawing.Point(3, 242);
			this.chkOnlyWindow.Name = "chkOnlyWindow";
			this.chkOnlyWindow.Size = new System.Drawing.Size(115, 24);
			this.chkOnlyWindow.TabIndex = 10;
			this.chkOnlyWindow.Text = "Search in Window";
			// 
			// button5
			// 
			this.button5.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.button5.Location = new System.Drawing.Point(3, 86);
			this.button5.Name = "button5";
			this.button5.Size = new System.Drawing.Size(112, 23);
			this.button5.TabIndex = 6;
			this.button5.Text = "Clear";
			this.button5.Click += new System.EventHandler(this.button5_Click);
			// 
			// chkExact
			// 
			this.chkExact.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.chkExact.Location = new System.Drawing.Point(3, 163);
			this.chkExact.Name = "chkExact";
			this.chkExact.Size = new System.Drawing.Size(96, 24);
			this.chkExact.TabIndex = 8;
			this.chkExact.Text = "Exact Phrase";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Dock = System.Windows.Forms.DockStyle.Top;
			this.label2.ForeColor = System.Drawing.SystemColors.Control;
			this.label2.Location = new System.Drawing.Point(0, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(25, 13);
			this.label2.TabIndex = 14;
			this.label2.Text = "nnn";
			// 
			// cboSearch
			// 
			this.cboSearch.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.cboSearch.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cboSearch.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
			this.cboSearch.Dock = System.Windows.Forms.DockStyle.Top;
			this.cboSearch.Location = new System.Drawing.Point(0, 29);
			this.cboSearch.Name = "cboSearch";
			this.cboSearch.Size = new System.Drawing.Size(191, 21);
			this.cboSearch.TabIndex = 12;
			this.cboSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cboSearch_KeyDown);
			// 
			// label1
			// 
			this.label1.Dock = System.Windows.Forms.DockStyle.Top;
			this.label1.Location = new System.Drawing.Point(0, 13);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(191, 16);
			this.label1.TabIndex = 2;
			this.label1.Text = "Search for: ";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.chkCase, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.button1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.button2, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.chkSearchBook, 0, 5);
			this.tableLayoutPanel1.Controls.Add(this.chkOnlyWindow, 0, 6);
			this.tableLayoutPanel1.Controls.Add(this.button5, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.chkExact, 0, 4);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 7;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(191, 274);
			this.tableLayoutPanel1.TabIndex = 12;
			this.tableLayoutPanel1.Resize += new System.EventHandler(this.tableLayoutPanel1_Resize);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.tableLayoutPanel1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 50);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(191, 274);
			this.panel1.TabIndex = 15;
			// 
			// ctlSearch
			// 
			this.Controls.Add(this.txtMessage);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.cboSearch);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Name = "ctlSearch";
			this.Size = new System.Drawing.Size(191, 576);
			this.Load += new System.EventHandler(this.ctlSearch_Load);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Dispatch for the Search button and the Enter key. For a Bible volume the window's link
		/// flag is cleared during the local search and restored afterwards, and the query is
		/// forwarded to the agent for linked windows when this window was linked or linking of all
		/// searches is on.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			if(docContainerType != docObjectType.DOCTYPE_TEXT)
			{
				if(m_Script.getController.getVolume(0).BookType == bookType.BIBLE)
				{
					bool wasLinkedSrch = m_Script.isLinked;
					m_Script.isLinked = false;
					searchData();
					if(m_app.mainWindow.linkAllSearch || wasLinkedSrch)
						m_app.getAgent.slavedSearch(m_Script,cboSearch.Text);

					m_Script.isLinked=wasLinkedSrch;
				}
				else
				{
					// Non-Bible volumes list matching texts in the result tree instead of
					// highlighting; only the global link setting forwards them.
					searchCodexData();

					if(m_app.mainWindow.linkAllSearch)
						m_app.getAgent.slavedSearch(m_Script,cboSearch.Text);

				}

			}
			else searchData(false);

		}

		/// <summary>
		/// Bible search: unless Search in Window is checked, the scripture engine refills the
		/// display box with the matching verses, limited to the current book when Search in Current
		/// Book is checked (its bookID, else -1 for all books). SearchAll then highlights the query
		/// in whatever the box holds. A blank query only sets the status bar.
		/// </summary>
		public void searchData()
		{
			string searchText = cboSearch.Text.Trim();
			if(searchText.Length == 0)
			{
				m_app.mainWindow.statusBarText =  "No valid search string found.";
				return;
			}
			try
			{
				Volume ptmpVol = m_Script.getController.getVolume(0);
                bookType typeOf = ptmpVol.BookType;

				int searchBookId = -1;
				if(chkSearchBook.Checked)
					searchBookId = m_Script.getScripture.bookID;

                // With Search in Window checked the box keeps its text and SearchAll only marks
                // the matches already shown.
                if ((m_Script.getController.getVolume(0).BookType == bookType.BIBLE) && (!chkOnlyWindow.Checked))
				{	
					// then we can use the custom bible search engine  - much faster than Find!

					searchScriptEngine = new CScripture(m_app, m_Script);

					string m_formatted_searchResults = searchScriptEngine.loadVerses(m_Script.getController.getVolume(0),
						searchBookId, cboSearch.Text, chkExact.Checked);
					m_Script.Text = " Search result " + ptmpVol.Book + " - Found " +
						searchScriptEngine.records+" verses searching for: '" + cboSearch.Text.Trim() + "'";
	
					txtMessage.Text = txtMessage.Text +
						"Found " + searchScriptEngine.records + " verses having '" +
						cboSearch.Text.Trim() + "'" + "\r";
					// Replacing the box text drops earlier highlights; the window is then flagged
					// as a search display so SearchAll and findNext use srchDoc rather than the
					// window's scripture.
					mRtf.Text = m_formatted_searchResults;

					m_Script.isSearchDisplay = true;
					m_Script.rebuildContext();
					setInterfaceByBookType(bookType.SEARCHRESULT);
					m_Script.setCaptions(ptmpVol.Book,m_Script.Text);

				}
				if(ptmpVol.BookType == bookType.BIBLE)
					searchScriptEngine.setVerseTags();

				// Runs on both paths; offsets go to srchDoc when isSearchDisplay was set above,
				// otherwise to the window's own scripture.
				SearchAll(cboSearch.Text, (typeOf!=bookType.BIBLE));
				try {
					// Guarded so a form that rejects the tab index does not stop the history
					// update below.
					m_Script.setNavTabIndex = 2;
				}
				catch {}
			
				m_Script.BookMarkEnable = false;

				// The query is added to history only when it differs from the first list item, so
				// repeating a search adds no duplicate. An empty list makes Items[0] throw, which
				// the outer catch turns into a status message.
				string test =cboSearch.Items[0].ToString();
				if(!test.Equals(cboSearch.Text) && !slaved)
				{
					m_app.getHistoryMgr.addToHistory(historyType.VOLUME_SEARCH,cboSearch.Text); 
					// The list is rebuilt from the history manager and its first entry selected.
					cboSearch.Items.Clear(); 
					cboSearch.Items.AddRange(m_app.getHistoryMgr.getHistoryList(historyType.VOLUME_SEARCH));
					cboSearch.SelectedIndex = 0;
				}
			}
			catch(Exception ex)
			{
				m_app.mainWindow.statusBarText = ex.Message;
			}		
		}

		/// <summary>
		/// Bolds and colours every occurrence of lastCodexSearchValue in the scripture window's
		/// box, then leaves the first match selected. Returns before touching the box when the last
		/// codex query produced no results.
		/// </summary>
		public void searchCodex()
		{
			try
			{

                if (searchResultNodes.Count > 0)
                    m_Script.searchEnable();
                else
                    return;

				m_Script.getDisplayText.SelectionStart = 0;
				m_Script.getDisplayText.SelectionLength =0;
				RichTextBoxFinds mOptions = RichTextBoxFinds.None;

				if(chkExact.Checked) 
					mOptions = RichTextBoxFinds.WholeWord; 
			
				// Toggled here and toggled back at the end, so the paint setting ends as it
				// started.
				m_Script.getDisplayText.setPaintOn = !m_Script.getDisplayText.setPaintOn;
				// Each Find starts just past the previous selection; Find selects the hit, so the
				// loop stops once no hit lies after it.
				while(m_Script.getDisplayText.Find(this.lastCodexSearchValue,(m_Script.getDisplayText.SelectionStart+m_Script.getDisplayText.SelectionLength),mOptions) != -1)
				{	
					m_Script.getDisplayText.SelectionFont = new System.Drawing.Font(
						m_Script.getDisplayText.SelectionFont.Name,
						m_Script.getDisplayText.SelectionFont.Size, 
						System.Drawing.FontStyle.Bold);
					m_Script.getDisplayText.SelectionColor = m_app.getUi.SearchFindHighlight;
				}
				// Reset to the top and search once more so the first match stays selected.
				m_Script.getDisplayText.SelectionStart = 0;
				m_Script.getDisplayText.SelectionLength =0;
				m_Script.getDisplayText.Find(this.lastCodexSearchValue,
					(m_Script.getDisplayText.SelectionStart+m_Script.getDisplayText.SelectionLength),mOptions);
				m_Script.getDisplayText.setPaintOn = !m_Script.getDisplayText.setPaintOn;

			}
			catch(Exception ex)
			{
				m_app.mainWindow.statusBarText = ex.Message;
			}	
		}

		/// <summary>Search Not Bible Volumes</summary>
		public void searchCodexData()
		{
			// Searches a non-Bible volume with SQL instead of the display box: it reads the
			// volume's row from texts (from the module database for a module, otherwise local
			// data), then selects every verse whose text contains the query, joined to its book
			// name. Each result row becomes a Book in searchResultNodes and a tree node with that
			// name.
			string searchText = cboSearch.Text.Trim();
			if(searchText.Trim().Length == 0)
			{
				m_app.mainWindow.statusBarText = "No valid search string found.";
				return;
			};
			// Stored before the query so searchCodex highlights the same value.
			lastCodexSearchValue = searchText;
			try
			{
				System.Data.DataSet sDS=null;
				Volume ptmpVol = m_Script.getController.getVolume(0);

                if (ptmpVol.isModule)
                {
                    sDS = m_app.getMod.getModuleDB(ptmpVol.ModuleFile).getDataSet("Select * from texts where id=" + ptmpVol.getId().ToString());
                }
                else
                    sDS = m_app.getLocalData.getDataSet("Select * from texts where id=" +
                        ptmpVol.getId().ToString());

				//get text by name
				if(sDS.Tables[0].Rows.Count==1)
				{
					// Exactly one texts row must match the volume id; otherwise nothing is
					// searched and no message is shown.
					DataRow drTmp = sDS.Tables[0].Rows[0];
					string searchTx = "SELECT a.verseText, b.name, b.BookID ";
						
					searchTx += "FROM " + ptmpVol.BookTable + " a INNER JOIN " + ptmpVol.NameTable + " b ON a.fkbook = b.BookID ";

					// Exact Phrase keeps the typed text's surrounding spaces inside the LIKE
					// pattern; otherwise it is trimmed. Quotes are doubled for the SQL literal, so
					// it's becomes it''s.
					if(chkExact.Checked) 
						searchTx += "  where [verseText] like  '%"+this.cboSearch.Text.Replace("'", "''")+"%'";
					else 
						searchTx += "  where [verseText] like '%"+this.cboSearch.Text.Trim().Replace("'", "''")+"%'";
		
                    if (ptmpVol.isModule)
                    {
                        sDS = m_app.getMod.getModuleDB(ptmpVol.ModuleFile).getDataSet(searchTx);
                    }
                    else
                        sDS = m_app.getLocalData.getDataSet(searchTx);

					// Rebuilt together with the tree so list and node indexes stay aligned.
					searchResultNodes = new System.Collections.ArrayList();
						
					try
					{
						m_Script.codexResultTree.SelectedNode = null;
						m_Script.codexResultTree.Nodes.Clear();
					}
					catch(Exception ex)
					{
                        String msg = ex.Message;
					}

					String names = "Found " + sDS.Tables[0].Rows.Count.ToString() +
						" Texts with '" +
						cboSearch.Text.Trim() + "'";

					// Raised while nodes are added and lowered afterwards; the outer catch lowers
					// it too if loading fails midway.
					m_Script.isLoadLists=true;
					for(int i = 0;i<sDS.Tables[0].Rows.Count;i++)
					{
						drTmp = sDS.Tables[0].Rows[i];							
						Book bkTmp = new Book();
						bkTmp.BookId = (int)drTmp["bookID"];

						bkTmp.BookName = drTmp["name"].ToString();
						chapter cTmp = new chapter();
						cTmp.bookId = bkTmp.BookId; cTmp.BookName = bkTmp.BookName; cTmp.chapterId = 1;
                        searchResultNodes.Add(bkTmp);

						m_Script.codexResultTree.Nodes.Add(new TreeNode(sDS.Tables[0].Rows[i]["name"].ToString()));
					}
					m_Script.isLoadLists = false;
					if(m_Script.codexResultTree.Nodes.Count > 0)
		 				m_Script.codexResultTree.SelectedNode = m_Script.codexResultTree.Nodes[0];

					m_Script.labelSearch = names;

					m_Script.setNavTabIndex = 2;

					//to setup history only
					string test = "";
					// Unlike searchData, an empty history list here only reports to the status bar
					// and the search still completes.
					try
					{
						test = cboSearch.Items[0].ToString();
					}
					catch(Exception ex)
					{
						m_app.mainWindow.statusBarText = ex.Message + "  EXT";
					}
					// When the list was empty, test stays empty, so any non-empty query is added.
					if(!test.Equals(cboSearch.Text) && !slaved)
					{
						m_app.getHistoryMgr.addToHistory(historyType.VOLUME_SEARCH,cboSearch.Text); 
						cboSearch.Items.Clear(); 
						cboSearch.Items.AddRange(m_app.getHistoryMgr.getHistoryList(historyType.VOLUME_SEARCH));
					}
					try
					{
						cboSearch.SelectedIndex = 0;
					}
					catch(Exception) { }
				}
			}
			catch(Exception ex)
			{
				m_Script.isLoadLists=false;
				m_app.mainWindow.statusBarText = ex.Message;
			}
		}

		/// <summary>
		/// Text-window search: Exact Phrase keeps the untrimmed query, otherwise it is trimmed;
		/// SearchAll then highlights it and history is updated as in the Bible path.
		/// </summary>
		public void searchData(bool textDoc)
		{
			try
			{
				
				bookType typeOf = bookType.NULL;

				string srchString = cboSearch.Text.Trim();
				if(chkExact.Checked)
				{
					srchString = cboSearch.Text;
				}
				// typeOf is always NULL here, so writeResult is always true.
				SearchAll(srchString, (typeOf!= bookType.BIBLE));

				string test =cboSearch.Items[0].ToString();
				if(!test.Equals(cboSearch.Text) && !slaved)
				{
					m_app.getHistoryMgr.addToHistory(historyType.VOLUME_SEARCH,cboSearch.Text); 
					cboSearch.Items.Clear(); 
					cboSearch.Items.AddRange(m_app.getHistoryMgr.getHistoryList(historyType.VOLUME_SEARCH));
					cboSearch.SelectedIndex = 0;
				}

			}
			catch(Exception ex)
			{
				m_app.mainWindow.statusBarText = ex.Message;
			}		
		}

		/// <summary>
		/// Walks the box with Find starting from the end of each previous hit, colours and bolds
		/// every hit, collects each start offset and returns the count. Exact Phrase adds WholeWord
		/// and keeps the untrimmed text; Case Sensitive adds MatchCase. Example: a query with hits
		/// at 10 and 42 stores offsets [10, 42] and returns 2.
		/// </summary>
		public int SearchAll( string searchString,bool writeResult)
		{
			mRtf.setPaintOn = false;
			ArrayList searchList = new ArrayList();
			mRtf.SelectionStart = 0;

			int i=0;
			try
			{
				// A blank query returns -1; the finally block still runs and stores an empty
				// offset list.
				if(searchString.Trim().Length == 0) return -1;
				RichTextBoxFinds mOptions = RichTextBoxFinds.None;
				string sText = searchString.Trim();
				if(chkExact.Checked) 
				{ sText = searchString; mOptions = RichTextBoxFinds.WholeWord; }
				if(chkCase.Checked) 
				{mOptions |= RichTextBoxFinds.MatchCase; }

				while(mRtf.Find(sText,(mRtf.SelectionStart+mRtf.SelectionLength),mOptions) != -1)
				{	
					// With Case Sensitive on, a hit whose selected text differs from the query is
					// coloured red instead of with the highlight colour.
					if(chkCase.Checked && (String.Compare(mRtf.SelectedText,sText) != 0))
						mRtf.SelectionColor = System.Drawing.Color.Red;
					else 
						mRtf.SelectionColor = m_app.getUi.SearchFindHighlight;

					mRtf.SelectionFont = new System.Drawing.Font(mRtf.Font.Name, mRtf.Font.Size , System.Drawing.FontStyle.Bold);

					searchList.Add(mRtf.SelectionStart);
					i++;
				}
			}
			catch(Exception ex)
			{m_app.mainWindow.statusBarText = ex.Message;}
			finally
			{
				// Offsets go to the search engine when the form shows search results, otherwise to
				// its own document, the same choice findNext makes when reading them.
				bool isDisplay = false;
				if(docContainerType == docObjectType.DOCTYPE_SCRIPTURE) isDisplay = m_Script.isSearchDisplay;
				else isDisplay = m_Text.isSearchDisplay;

				CObjBase fnd;

				if(!isDisplay) 
				{
					if(docContainerType == docObjectType.DOCTYPE_SCRIPTURE) 
						fnd = m_Script.getScripture;
					else fnd = m_Text.getTextFile;
				}
				else fnd = srchDoc;

				fnd.SearchLocations = searchList;
				// A whole-box Find without options selects the first occurrence, which
				// SearchPointer 0 refers to.
				mRtf.Find(searchString,0,mRtf.Text.Length, RichTextBoxFinds.None);
				mRtf.Focus(); 
				fnd.SearchPointer = 0;

				m_app.mainWindow.statusBarText = "Ready";
			}
			mRtf.setPaintOn = true;
			return i;
		}
		private void button3_Click(object sender, System.EventArgs e)
		{
			this.Visible = false;
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			findNext();
		}

		/// <summary>
		/// Moves to the next stored offset, wrapping to the first after the last, and selects the
		/// trimmed query's length there. Example: offsets [10, 42] with pointer 0 select at 42 and
		/// set pointer 1; the next call wraps to 10 with pointer 0.
		/// </summary>
		protected void findNext()
		{
			int searchLength = cboSearch.Text.Trim().Length;
			CObjBase fnd;
			bool isDisplay = false;
			if(docContainerType == docObjectType.DOCTYPE_SCRIPTURE) 
			{
					// A BOOK document only shows a status hint; isDisplay stays false, so stepping
					// continues over the window's own scripture.
					if(fScript.getScripture.documentType == bookType.BOOK)
					{
						m_app.mainWindow.statusBarText = "Use the \'Search Results Pane\' to view Codex search results";
					}
				else isDisplay = fScript.isSearchDisplay;
			}
			else isDisplay = fTxt.isSearchDisplay;

			if(!isDisplay) 
			{
				if(docContainerType == docObjectType.DOCTYPE_SCRIPTURE) 
					fnd = fScript.getScripture;
				else fnd = fTxt.getTextFile;
			}
			else fnd = srchDoc;


			// A negative pointer stops stepping.
			if(fnd.SearchPointer < 0) 
				return;

			int dPtr = -1;
				
			if(fnd.SearchLocations == null)
				fnd.SearchLocations = new ArrayList();
			// With a single offset the pointer lands on 0 every time.
			if(fnd.SearchPointer < (fnd.SearchLocations.Count -1))
				dPtr = fnd.SearchPointer + 1;
			else
				dPtr = 0;
			// Checked after the index is chosen, because with no offsets dPtr is 0 and would index
			// an empty list.
			if(fnd.SearchLocations.Count == 0) return;
			mRtf.SelectionStart = (int)fnd.SearchLocations[dPtr];
			// The length is that of the trimmed query, whatever Exact Phrase is set to.
			mRtf.SelectionLength = searchLength;
			fnd.SearchPointer = dPtr;
			mRtf.Focus(); 
		}

		private void button5_Click(object sender, System.EventArgs e)
		{
			// A text window clears the highlights of its own matches (from where they start, for the
			// length findNext selects); linked windows are Scripture windows only.
			if(docContainerType == docObjectType.DOCTYPE_TEXT)
			{
				CObjBase fnd = m_Text.getTextFile;
				int searchLength = cboSearch.Text.Trim().Length;
				if(fnd.SearchLocations != null)
				{
					foreach(int at in fnd.SearchLocations)
					{
						mRtf.Select(at, searchLength);
						mRtf.SelectionFont = mRtf.Font;
						mRtf.SelectionColor = mRtf.ForeColor;
					}
				}
				mRtf.SelectionLength = 0;
				fnd.SearchLocations = new ArrayList();
				clearSearch();
				return;
			}
			// Clear the search now
			if(m_Script.isSearchDisplay)
			{
				// Only a window showing results is cleared and has its check boxes reset to its
				// document's type; if that type cannot be read, NULL disables both book-scoped
				// options.
				m_Script.clearSearch();
                try
                {
                    setInterfaceByBookType(fScript.getScripture.documentType);
                }
                catch
                {
                    setInterfaceByBookType(bookType.NULL);
                }
			}
			// Runs whether or not this window shows results, so linked windows clear theirs too.
			m_app.getAgent.slavedClearSearch(m_Script);
		}

		public void clearSearch()
		{
			cboSearch.Text = "";
		}

		/// <summary>
		/// Book and window scoping apply only to Bible volumes; any other type disables both boxes.
		/// </summary>
		public void setInterfaceByBookType(bookType typeOf)
		{
			bool isBible= typeOf == bookType.BIBLE;

			chkSearchBook.Enabled = isBible;
			chkOnlyWindow.Enabled = isBible;
		}

		private void txtSearchWords_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == System.Windows.Forms.Keys.Return)
			{
				searchData();
			}

		}

		/// <summary>
		/// Enter in the combo box runs the same dispatch as the Search button.
		/// </summary>
		private void cboSearch_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
				button1_Click(null, null);
		}

		private void ctlSearch_Load(object sender, System.EventArgs e)
		{
			// The combo box is registered as a VOLUME_SEARCH watcher and then filled with the
			// current history.
			m_app.getHistoryMgr.addHistoryWatcher(historyType.VOLUME_SEARCH, cboSearch);
			cboSearch.Items.AddRange(m_app.getHistoryMgr.getHistoryList(historyType.VOLUME_SEARCH));
			// Codex results are stepped through the result tree, so Find Next and Clear are turned
			// off; a text document has no volume.
			if(docContainerType == docObjectType.DOCTYPE_SCRIPTURE && m_Script.getController.getLoadedVolume.BookType == bookType.BOOK)
			{
				button2.Enabled=false;
				button5.Enabled=false;
			}
		}
		#region Property getter/setter methods
		public RichTextBox getDisplayText
		{
			get 
			{ return mRtf;}
		}
		/// <summary>
		/// The engine matching the container type; it holds the offsets while the form shows search
		/// results.
		/// </summary>
		public CObjBase srchDoc
		{
			get 
			{ 
				if( docContainerType == docObjectType.DOCTYPE_SCRIPTURE) 
					return searchScriptEngine;
				else return searchTextEngine;
			}
		}
		public bool isSlave
		{
			get {return slaved;}
			set {slaved=value;}
		}
		public CTextFile srchText
		{
			get 
			{ return searchTextEngine;}
		}
		public CScripture srchScript
		{
			get 
			{ return searchScriptEngine;}
		}
		public frmScripture fScript
		{
			get 
			{ return m_Script;}
		}
		public String searchFor
		{
			set {this.cboSearch.Text = value;}
		}
		public frmTextFile fTxt
		{
			get
			{ return m_Text;}
		}
		/// <summary>
		/// Maps the selected result-tree node to its Book by index; no selection or no results
		/// returns -1 through the catch.
		/// </summary>
		public int getSearchCodexBookID
		{
			get
			{
				try
				{
					return ((Book)searchResultNodes[m_Script.codexResultTree.SelectedNode.Index]).BookId;
				}
				catch 
				{
					return -1;
				}
			}
		}
		public Form srchForm
		{
			get 
			{ 
				if(docContainerType == docObjectType.DOCTYPE_SCRIPTURE) 
					return m_Script;
				else return m_Text;
			}
		}
		#endregion

		private void tableLayoutPanel1_Resize(object sender, System.EventArgs e)
		{
		}
	}
}
