/*
 * Loads text from a local or module database into the scripture form's display, either one chapter
 * at a time or as the hits of a text search. It keeps a list of Verse records that map each verse
 * to its character span in that text. Both loaders rebuild m_verses and build one string in which
 * each verse is its tag, three spaces, its text and two newlines; findVerse then maps a cursor
 * position, or a chapter and verse, back to a record. For Bible books the chapter loader turns
 * painting off and leaves it off on success, so setVerseTags is expected to run next: it bolds and
 * colours the tags and turns painting back on. The nav methods move the selection in the form's
 * tree and, in select mode, ask the form to select the matching verse.
 */
using System;
using System.Collections;
using System.Data;
using scriptLib;
using FileDataLib;

namespace script2_0
{
	public class CScripture : CObjBase
	{
		/// <summary>
		/// Verse records for the text now shown, in query order; each holds the start and inclusive
		/// end offsets of its segment in the display string.
		/// </summary>
		protected ArrayList m_verses;
		protected frmScripture m_docForm;

		public string bookName;

		protected ScriptureDef m_ScriptDef;

		public CScripture(CApplication pApp, frmBase pForm) : base(pApp, pForm)
		{
			m_verses = new ArrayList();
			taskBarHist = "No Book Loaded.";
			// The cast throws if the form passed in is not a frmScripture.
			m_docForm = (frmScripture)pForm;
			documentType = bookType.BIBLE;
			m_ScriptDef = new ScriptureDef();
			m_ScriptDef.DEF_ID = -1;
			ptrSearch = -1;
		}

		public string loadVerses(Volume pVol, int pBookId, int chapter)
		{
			string h;
			h = "";

			if (pVol.BookType == bookType.BIBLE) m_docForm.getDisplayText.setPaintOn = false;

			bookName = pVol.Book;
			m_verses = new ArrayList();
			string nameTable = pVol.NameTable;
			string tableName = pVol.BookTable;
			m_docForm.getDisplayText.Text = "";
			m_docForm.getDisplayText.Font = m_docForm.getDisplay.currentFont;
			loaded_book_id = pBookId;

			// Volumes that start past book 1 number their books from startChapter, so the caller's
			// book is shifted: with startChapter 40 and pBookId 1 the query asks for book 40.
			if (pVol.startChapter != 1)
			{
				loaded_book_id += (pVol.startChapter - 1);
			}
			
			try
			{
				string sql;
				// The join on fkbook supplies the book name, and ordering by book, chapter and
				// verse makes the offsets built below follow reading order.
				sql = "SELECT " + tableName + ".book, " + tableName + ".chapter," + tableName + ".verse, " + tableName;
				sql = sql + ".verseText," + tableName + ".id, " + nameTable + ".name ";
				sql = sql + "FROM " + tableName + " INNER JOIN " + nameTable + " ON " + tableName;
				sql = sql + ".fkbook = " + nameTable + ".id  where " + tableName + ".book=" + loaded_book_id.ToString();
				sql = sql + " and " + tableName + ".chapter=" + chapter.ToString();
				sql = sql + " order by " + tableName + ".book, " + tableName + ".chapter," + tableName + ".verse";
				
				DataSet vDataSet;
				// Module volumes read from their own database file; the others use the
				// application's local data.
				if (pVol.isModule)
				{
					vDataSet = m_app.getMod.getModuleDB(pVol.ModuleFile).getDataSet(sql);

				}
				else
				{
					vDataSet = m_app.getLocalData.getDataSet(sql);
				}

				// An empty result throws here on Rows[0], and the catch below returns an empty
				// string with painting turned back on.
				fBarText = vDataSet.Tables[0].Rows[0]["name"].ToString();

				if (pVol.BookType == bookType.BIBLE)
				{
					fBarText = fBarText + " Chapter: " + vDataSet.Tables[0].Rows[0]["chapter"].ToString();
				}

				lastNavTag = pVol.Book + ": " + fBarText;
				LongDescription = fBarText;

				string pString;
				pString = "";
				m_verses.Clear();

				int i;
				int rows;
				rows = vDataSet.Tables[0].Rows.Count;

				if (rows > 0)
				{
					for (i = 0; i < vDataSet.Tables[0].Rows.Count; i++)
					{
                        Verse verse;
						verse = new Verse();
						if (h.Length > 0) verse.start = h.Length;
						DataRow vDataRow = vDataSet.Tables[0].Rows[i];
						verse.id = (int)vDataRow["id"];
						verse.chapterId = (int)vDataRow["chapter"];
						verse.verseText = vDataRow["verseText"].ToString().Trim();
						verse.bookID = pBookId;
						verse.verseBookID = (int)vDataRow["verse"];
						verse.verseBookName = vDataRow["name"].ToString();
						// start is the length of the text built so far, so segments are laid end
						// to end with no gaps between them.
						verse.start = pString.Length;
						// With startChapter 1 and book 3 this gives 2, the book's zero based index
						// in the tree.
						verse.verseParentNode = (int)vDataRow["book"] - pVol.startChapter;
						verse.verseNode = verse.verseBookID - 1;   // -1 accomodates the array index start with zero
						verse.verseParentNodeInList = (int)vDataRow["book"] - pVol.startChapter - 1;
						string tag;
						tag = "";

						if (pVol.BookType == bookType.BIBLE)
						{
							tag = tag + vDataRow["name"].ToString() + ": " + vDataRow["chapter"].ToString() + " : " + vDataRow["verse"].ToString().TrimEnd();
						}

						verse.verseTag = tag;
						// Example: tag "John: 3 : 16" (12 chars) and text "Hello" give a segment
						// of 12 + 3 + 5 + 2 = 22 chars. The untrimmed verse text is used here, not
						// the trimmed verseText.
						tag = tag + "   " + vDataRow["verseText"].ToString() + "\n\n";
						verse.search_book = (int)vDataRow["book"];
						// end is inclusive: the 22 char segment starting at 0 ends at 21, and the
						// next verse starts at 22, which findVerse(int) relies on.
						verse.end = verse.start + tag.Length - 1;
						m_verses.Add(verse);
						pString = pString + tag;

						if (pVol.BookType == bookType.BIBLE)
						{
							// The caption is rewritten for each row, so the last row's values
							// remain.
							m_docForm.Text = "" + pVol.Book + " : " + vDataRow["name"].ToString().Trim() + " Chapter " + verse.chapterId.ToString();

                        }
						else
						{
							m_docForm.Text = "" + pVol.Book + " : " + vDataRow["name"].ToString().Trim();
						}
					}
				}

				ptrSearch = -1;
				// The whole text is set once, after the loop, rather than appended for each verse.
				m_docForm.getDisplayText.Text = pString;
			}
			catch
			{
				m_docForm.getDisplayText.setPaintOn = true;
				return "";
			}

			this.m_app.mainWindow.setMainMenu();

			// h is never changed, so success also returns an empty string; the chapter text
			// reaches the user through the display control.
			return h;
			
		}

		/// <summary>
		/// Bolds and colours each verse tag by finding it in the display text, then turns painting
		/// back on. Only Bible book types get tags, so other types are left alone and painting
		/// stays as it was.
		/// </summary>
		public void setVerseTags()
		{
			if (this.m_documentType == bookType.BIBLE)
			{
				m_docForm.rtbSetPaint = false;
				System.Drawing.Font fnt;
				fnt = m_docForm.getDisplayText.Font;

				for (int i = 0; i < m_verses.Count; i++)
				{
					Verse vrs = (Verse)m_verses[i];
					// Find selects the tag text, so the font and colour set next apply to that
					// selection.
					m_docForm.getDisplayText.Find(vrs.verseTag);
					
					// A bold copy of the control's current font name and size, made for each
					// verse.
					System.Drawing.Font newFont = new System.Drawing.Font(m_docForm.getDisplayText.Font.Name, m_docForm.getDisplayText.Font.Size, System.Drawing.FontStyle.Bold);
					m_docForm.getDisplayText.SelectionFont = newFont;
					m_docForm.getDisplayText.SelectionColor = System.Drawing.Color.DarkRed;
				}

				// Collapses the selection so the last tag is not left highlighted.
				m_docForm.getDisplayText.SelectionStart = 1;
				m_docForm.getDisplayText.SelectionLength = 0;
				m_docForm.getDisplayText.setPaintOn = true;

			}
		}

		/// <summary>
		/// Same formatting as setVerseTags(), but over a list the caller supplies, such as search
		/// hits, instead of m_verses.
		/// </summary>
		public void setVerseTags(ArrayList pVerses)
		{
			if (this.m_documentType == bookType.BIBLE)
			{
				m_docForm.rtbSetPaint = false;
				System.Drawing.Font fnt;
				fnt = m_docForm.getDisplayText.Font;

				for (int i = 0; i < pVerses.Count; i++)
				{
					Verse vrs = (Verse)pVerses[i];
					m_docForm.getDisplayText.Find(vrs.verseTag);
					System.Drawing.Font newFont = new System.Drawing.Font(m_docForm.getDisplayText.Font.Name, m_docForm.getDisplayText.Font.Size, System.Drawing.FontStyle.Bold);
					m_docForm.getDisplayText.SelectionFont = newFont;
					m_docForm.getDisplayText.SelectionColor = System.Drawing.Color.DarkRed;
				}

				m_docForm.getDisplayText.SelectionStart = 1;
				m_docForm.getDisplayText.SelectionLength = 0;
				m_docForm.getDisplayText.setPaintOn = true;

			}
		}

		/// <summary>
		/// Returns the built text of at most 500 matching verses, with the same segment layout and
		/// offsets as the chapter loader. Unlike that loader, it does not write the text to the
		/// display.
		/// </summary>
		public string loadVerses(Volume pVol, int pBookId, string sText, bool exact) 
		{
			string h;
			h = "";
			if (pVol.BookType == bookType.BIBLE) m_docForm.getDisplayText.setPaintOn = false;
			m_verses = new ArrayList();
			string nameTable = pVol.NameTable;
			string tableName = pVol.BookTable;
			string pString;
			pString = "";
			// -1 makes bookID report no single loaded book after a search.
			loaded_book_id = -1;
			m_docForm.getDisplayText.Text = "";
			m_docForm.getDisplayText.Font = m_docForm.getDisplay.currentFont;
			int i, rows;
			rows=0;
			
			try
			{
				string sql;
				sql = "SELECT Top 500 " + tableName + ".book, " + tableName + ".chapter," + tableName + ".verse, " + tableName;
				sql = sql + ".verseText," + tableName + ".id, " + nameTable + ".name ";
				sql = sql + "FROM " + tableName + " INNER JOIN " + nameTable + " ON " + tableName;
				sql = sql + ".fkbook = " + nameTable + ".id  where ";
				string opts;
				opts = "";

				// Filters are joined with " and " only after the first one. With pBookId 5,
				// startChapter 40 and endChapter -1, the filters read " book=5 and T.book  >=40".
				if (pBookId != -1) 
				{
					if (opts.Length > 0)
					{
						opts = opts + " and ";
					}
					opts = opts + " book=" + pBookId.ToString();
				}

				if (pVol.startChapter != 1) 
				{
					if (opts.Length > 0)
					{
						opts = opts + " and ";
					}
					opts = opts + tableName + ".book  >=" + pVol.startChapter.ToString();
				}

				// An endChapter of -1 means there is no upper limit on book.
				if (pVol.endChapter != -1) 
				{
					if (opts.Length > 0)
					{
						opts = opts + " and ";
					}
					opts = opts + tableName + ".book  <=" + pVol.endChapter.ToString();
				}

				// A trailing " and " lets the LIKE clause follow the filters; with no filters, the
				// where goes straight to the LIKE.
				if (opts.Length > 0)
				{
					opts = opts + " and ";
				}

				sql = sql + opts;

				// Both branches wrap the text in % for a substring match and double single quotes
				// so they stay inside the SQL literal. The exact branch trims the text first;
				// otherwise leading and trailing spaces stay in the pattern.
				if (exact)
				{
					sql = sql + " verseText LIKE '%" + sText.Trim().Replace("'", "''") + "%' order by ";
				}
				else
				{
					sql = sql + " verseText LIKE '%" + sText.Replace("'", "''") + "%' order by ";
				}

				sql = sql + tableName + ".book, " + tableName + ".chapter," + tableName + ".verse";
				
				DataSet vDataSet;

				if (pVol.isModule)
				{
					vDataSet = m_app.getMod.getModuleDB(pVol.ModuleFile).getDataSet(sql);
				}
				else
				{
					vDataSet = m_app.getLocalData.getDataSet(sql);
				}

				// No hits throws here, and the catch returns an empty string.
				DataRow vDataRow0 = vDataSet.Tables[0].Rows[0]; 

				string pString2;
				pString2 = vDataRow0["name"].ToString() + " " + ((int)vDataRow0["chapter"]).ToString();

				m_verses.Clear();

				rows = vDataSet.Tables[0].Rows.Count;

					if (rows > 0)
					{
						for (i = 0; i < vDataSet.Tables[0].Rows.Count; i++)
						{
                            Verse verse;
							verse = new Verse();
							if (h.Length > 0) verse.start = h.Length;
							DataRow vDataRow = vDataSet.Tables[0].Rows[i];
							verse.id = (int)vDataRow["id"];
							verse.chapterId = (int)vDataRow["chapter"];
							verse.verseText = vDataRow["verseText"].ToString().Trim();
							// bookID gets the search filter, so it is -1 when the search spans all
							// books.
							verse.bookID = pBookId;
							verse.verseBookID = (int)vDataRow["verse"];
							verse.verseBookName = vDataRow["name"].ToString();
							verse.start = pString.Length;
							verse.verseParentNode = (int)vDataRow["book"] - pVol.startChapter;
							verse.verseNode = verse.verseBookID - 1;   // -1 accomodates the array index start with zero
							verse.verseParentNodeInList = (int)vDataRow["book"] - pVol.startChapter - 1;
							string tag;
							tag = "";

							if (pVol.BookType == bookType.BIBLE)
							{
								tag = tag + vDataRow["name"].ToString() + ": " + vDataRow["chapter"].ToString() + " : " + vDataRow["verse"].ToString().TrimEnd();
							}
							else
							{
								// Non Bible results get the book name as tag so each hit still
								// shows where it came from.
								tag = tag + vDataRow["name"].ToString() + "\n\n";
							}

							verse.verseTag = tag;
							tag = tag + "   " + vDataRow["verseText"].ToString() + "\n\n";
							verse.search_book = (int)vDataRow["book"];
							verse.end = verse.start + tag.Length - 1;
							m_verses.Add(verse);
							pString = pString + tag;
							// The caption is rewritten for each hit, so the last row's book and
							// chapter remain.
							m_docForm.Text = "" + pVol.Book + " : " + vDataRow["name"].ToString().Trim() + " Chapter " + verse.chapterId.ToString();

						}
					}
			}
			catch (Exception e)
			{
				string strError;
				strError = e.Message;
				return "";
			}

			this.m_app.mainWindow.setMainMenu();
			
			return pString;
		}

		/// <summary>
		/// Moves to the next sibling of a selected child node; a top level node or the last child
		/// leaves the selection unchanged.
		/// </summary>
		public void navnext()
		{
			if (m_docForm.ScriptTree.SelectedNode == null) return;
			if (m_docForm.ScriptTree.SelectedNode.Parent != null)
			{
				if (m_docForm.ScriptTree.SelectedNode.Index < m_docForm.ScriptTree.SelectedNode.Parent.Nodes.Count - 1)
				{
					m_docForm.ScriptTree.SelectedNode = m_docForm.ScriptTree.SelectedNode.Parent.Nodes[m_docForm.ScriptTree.SelectedNode.Index + 1];
					if (m_docForm.SelectMode)
					{
						m_docForm.setSelectedVerse();
					}
				}
			}
		}

		/// <summary>
		/// Moves to the previous sibling of a selected child node; a top level node or the first
		/// child leaves the selection unchanged.
		/// </summary>
		public void navprev()
		{
			
			if (m_docForm.ScriptTree.SelectedNode == null) return;
			if (m_docForm.ScriptTree.SelectedNode.Parent != null)
			{
				if (m_docForm.ScriptTree.SelectedNode.Index > 0)
				{
					m_docForm.ScriptTree.SelectedNode = m_docForm.ScriptTree.SelectedNode.Parent.Nodes[m_docForm.ScriptTree.SelectedNode.Index - 1];
					if (m_docForm.SelectMode)
					{
						m_docForm.setSelectedVerse();
					}
				}
			}
		}

		/// <summary>
		/// Works on top level nodes: a child node uses its parent's index, and the next top level
		/// node is selected. At the last one nothing happens.
		/// </summary>
		public void navnextBook()
		{
			
			int pIndex;
			pIndex = -1;

			if (m_docForm.ScriptTree.SelectedNode == null) return;
			if (m_docForm.ScriptTree.SelectedNode.Parent != null)
			{
				pIndex = m_docForm.ScriptTree.SelectedNode.Parent.Index;
			}
			else
			{
				pIndex = m_docForm.ScriptTree.SelectedNode.Index;
			}

			if (pIndex < m_docForm.ScriptTree.Nodes.Count - 1)
			{
				m_docForm.ScriptTree.SelectedNode = m_docForm.ScriptTree.Nodes[pIndex + 1];
				if (m_docForm.SelectMode)
				{
					m_docForm.setSelectedVerse();
				}
			}
		}

		/// <summary>
		/// Same as navnextBook, but steps back one top level node, and stops at the first.
		/// </summary>
		public void navlastBook()
		{

			int pIndex;
			pIndex = -1;

			if (m_docForm.ScriptTree.SelectedNode == null) return;
			if (m_docForm.ScriptTree.SelectedNode.Parent != null)
			{
				pIndex = m_docForm.ScriptTree.SelectedNode.Parent.Index;
			}
			else
			{
				pIndex = m_docForm.ScriptTree.SelectedNode.Index;
			}

			if (pIndex > 0)
			{
				m_docForm.ScriptTree.SelectedNode = m_docForm.ScriptTree.Nodes[pIndex - 1];
				if (m_docForm.SelectMode)
				{
					m_docForm.setSelectedVerse();
				}
			}
		}


		/// <summary>
		/// find the verse corresponding to the cursor
		/// </summary>
		/// <param name="cursorPos">the cursor position</param>
        /// <returns>the matching verse, or an empty verse if none matches</returns>
		public Verse findVerse(int cursorPos)
		{
			int i;

			// A linear scan for the first verse whose inclusive range covers the position: with
			// segments 0 to 21 and 22 to 43, position 21 hits the first and 22 the second.
			for (i = 0; i < m_verses.Count; i++)
			{
                Verse v = (Verse)m_verses[i];

				if (v.start <= cursorPos && v.end >= cursorPos)
				{
					return v;
				}
			}
			// When no range covers the position, for example past the end, a new Verse is returned
			// rather than null.
			return new Verse();

		}

		/// <summary>
		/// Returns the first verse with this chapter and verse number. After a search, hits from
		/// several books can match, and the lowest book wins because the rows are ordered by book.
		/// </summary>
		public Verse findVerse(int chptr, int verse)
		{
			int i;

			for (i = 0; i < m_verses.Count; i++)
			{
                Verse v = (Verse)m_verses[i];

				if (v.chapterId == chptr && v.verseBookID == verse)
				{
					return v;
				}
			}
			return new Verse();

		}

		/// <summary>
		/// Of the two loaders, only the chapter loader sets fBarText.
		/// </summary>
		public string baseCaption
		{
			get
			{
				return fBarText;
			}
		}

		public ScriptureDef ScriptureDef
		{
			get
			{
				return m_ScriptDef;
			}

			set
			{
				m_ScriptDef = value;
			}
		}

		public int records
		{
			get
			{
				return m_verses.Count;
			}
		}

		/// <summary>
		/// The shifted book number from the chapter loader, or -1 after a search.
		/// </summary>
		public int bookID
		{
			get
			{
				return loaded_book_id;
			}
		}
	}
}
