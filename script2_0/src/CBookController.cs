/*
 * Fills a tree view with the books of one volume read from a database table, then marks and lists
 * that volume's saved bookmarks. loadTree builds a query from the volume's tables and id range and
 * reads it from a module database or the local data. It adds one top-level node per book, with
 * chapter nodes under it for multi-chapter Bible volumes, and keeps a parallel list of Book
 * objects. It then calls setBookMarksOn, which colours bookmarked nodes and calls setBookMarksList
 * to rebuild the results tree and the list of bookmark points. Bookmark rows address nodes by
 * position, so they line up only with a tree that loadTree has just filled for the same volume.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;

using FileDataLib;
using scriptLib;
using System.Drawing;

namespace script2_0
{

public class CBookController:CObjBase
{
		/// <summary>
		/// Holds one Point per bookmark row, X from fkParent and Y from pageid, in the same order
		/// as the nodes setBookMarksList adds to the results tree.
		/// </summary>
		protected ArrayList bookmarksList;
		private TreeView bindTree;
		private TreeView resultTree;
		protected Boolean m_isdisplay = false;
		protected Volume m_vol;
		/// <summary>
		/// Book objects in load order; an entry's index equals its BookId and the index of its
		/// top-level node in the bound tree.
		/// </summary>
		protected ArrayList books;
		protected Boolean m_loading=false;
		/// <summary>
		/// Set to m_vol at the start of each loadTree.
		/// </summary>
		protected Volume m_loadedVol;
		//'''--------------------------------------------------------------------
		//'''<summary> Constructor
		//''' ---------------------------------------------------------------------

		public CBookController(CApplication pApp, TreeView pBindTree, frmScripture bindForm, Volume vol):base(pApp,bindForm)
		{
			bindTree = pBindTree;
			// The results tree comes from the form, so bookmark lists appear there and not in the
			// bound tree.
			resultTree = bindForm.resultsTree;
            m_vol = vol;
            books = new ArrayList();
			bookmarksList = new ArrayList();
        }

        //'''--------------------------------------------------------------------
        //'''  Loads a tree from info in a given table
        //''' ---------------------------------------------------------------------

        public void loadTree()
		{
			Int32 Id;

			Id = m_vol.getId();
            try
            {
                // Clearing first makes node positions start at 0, which the book and bookmark
                // indexes depend on; an exception here is ignored.
                bindTree.Nodes.Clear();
            }
            catch
            {
            }
            Book firstBook = default(Book);
			Book b = new Book();
			
			m_loading = true;
			// The main window is disabled until the load ends; when the query or a row fails, the
			// user is told, and the window is enabled again with the books read so far.
			m_app.mainWindow.Enabled = false;	
			
			// BeginUpdate holds redraws while nodes are added; the finally block calls EndUpdate.
			bindTree.BeginUpdate();
			try
			{
				string chapterLine = "";
			
				m_loadedVol = m_vol;
			
				string sqlstr = "SELECT * from " + m_vol.NameTable;
				// A non-empty list table replaces the name table only when the name table is
				// bible_books; otherwise the query stays on the name table.
				if (m_vol.ListTable.Length > 0)
				{
					if (m_vol.NameTable.Equals("bible_books"))
					{
						sqlstr = "SELECT * from " + m_vol.ListTable;
					}
					else
					{
						sqlstr = "SELECT * from " + m_vol.NameTable;
					}
				}
				string wh = "";
				// The range filters on the id column, and a start of 1 or an end of -1 sets no
				// bound; for example startChapter 5 and endChapter 9 give " where  id  >=5 and  id
				// <=9".
				if (m_vol.startChapter != 1)
				{
					wh += " where ";
					wh += " id  >=" + m_vol.startChapter.ToString();
				}
				if (m_vol.endChapter != - 1)
				{
					if (wh.Length > 0)
					{
						wh += " and ";
					}
					else
					{
						wh += " where ";
					}
					wh += " id  <=" + m_vol.endChapter.ToString();
				}
				sqlstr += wh;
			
				// Ordering by id then chapter keeps each book's chapter rows together, which the
				// name-change test below needs so that one book is started per run of rows.
				if (m_vol.BookType == bookType.BIBLE && ! m_vol.isSingleChapter)
				{
					sqlstr += " order by id, chapter ";
				}
			
				DataSet ds;
				CData db;
				// Module volumes are read from their own module file, others from the
				// application's local data.
				if (m_vol.isModule)
				{
					db = m_app.getMod.getModuleDB(m_vol.ModuleFile);
					ds = db.getDataSet(sqlstr);
				}
				else
				{
					ds = m_app.getLocalData.getDataSet(sqlstr);
				}
			
			
				string prevBookInColl = "";
				// numBooks is the index of the current book and its top-level node; it stays -1
				// until the first row is read.
				Int32 numBooks =- 1;
				books.Clear();
				b = new Book();
				Int32 chapterId = 0;
				for (int r = 0;r < ds.Tables[0].Rows.Count;r++)
				{
					DataRow drow = ds.Tables[0].Rows[r];

                    // Non-Bible volumes get a new top-level node for every row, even with a
                    // repeated name; Bible volumes start a new book only when the name differs
                    // from the previous row.
                    if (m_vol.BookType != bookType.BIBLE || !drow["name"].ToString().Equals(prevBookInColl))
                    {
                        prevBookInColl = drow["name"].ToString();
                        Int32 nTreeNode = bindTree.Nodes.Add(new TreeNode(prevBookInColl));
                        b = new Book();
                        b.init();
                        // Records how many chapter nodes the previous book got (0 for the first);
                        // chapterId is reset to 0 just after.
                        b.nodeStartCount = chapterId;
                        b.volId = Id;
                        // BookId equals the index the node just got, e.g. 0 for the first book and
                        // 1 for the second.
                        b.BookId = (numBooks + 1);
                        b.BookName = prevBookInColl;
                        b.LongName = prevBookInColl;
                        b.typeOf = m_vol.BookType;
                        books.Add(b);
                        bindTree.Nodes[nTreeNode].ImageIndex = 1;
                        bindTree.Nodes[nTreeNode].SelectedImageIndex = 1;

                        if (numBooks == - 1)
                        {
                            firstBook = b;
                        }

                        chapterId = 0;
                        numBooks++;
                    }

                    // Only multi-chapter Bible volumes get child nodes. For rows Genesis 1,
                    // Genesis 2, Exodus 1, Genesis gets chapter nodes with nodeID 0 and 1, and
                    // Exodus gets one with nodeID 0 and nodeStartCount 2.
                    if (m_vol.BookType == bookType.BIBLE && ! m_vol.isSingleChapter)
					{
					
						chapterLine = drow["name"].ToString() + " Chapter: " + drow["chapter"].ToString();
						chapter ch = new chapter();
						ch.bookId = Id;
						ch.nodeID = chapterId;
						ch.BookName = drow["name"].ToString();
						ch.chapterId = (int)(drow["chapter"]);
						ch.LongName = chapterLine;
						ch.typeOf = m_vol.BookType;
						b.bookChapters.Add(ch);
					
						// numBooks has already been advanced for this row's book, so the chapter
						// goes under that book's node.
						Int32 nTreeNode = bindTree.Nodes[numBooks].Nodes.Add(new TreeNode(chapterLine));
					
						bindTree.Nodes[numBooks].Nodes[nTreeNode].ImageIndex = 1;
						bindTree.Nodes[numBooks].Nodes[nTreeNode].SelectedImageIndex = 1;
						chapterId++;
					}
				
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("The volume " + m_vol.Book + " could not be loaded.\rMessage: " + ex.Message, "Open Volume", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				bindTree.EndUpdate();
				m_loading = false;
				m_app.mainWindow.Enabled = true;
			}
			
			// Both calls clear and refill the same results tree and bookmarks list, so the shown
			// output comes from the last call, with b. On an empty result, firstBook stays blank
			// and b is the blank Book made before the loop.
			setBookMarksOn(firstBook);
            setBookMarksOn(b);
			
			return;

		}

        //'''--------------------------------------------------------------------
        //'''<summary>
        //''' Bookmarks
        //''' ---------------------------------------------------------------------
        public void setBookMarksOn(Book book)
		{
			try
			{
				resultTree.Nodes.Clear();
			}
			catch
			{
			}
			
			string sql;
			Int32 ii;
			DataRow dr;
			Int32 idx;
			string bookf;
			DataSet drc;
			Int32 iBook;
			Int32 iPage;
			// Blue text and image index 0 mark a bookmarked node; loadTree gives every node image
			// index 1.
			if (m_vol.BookType != bookType.BIBLE)
			{
				sql = "Select * from ScriptureBookMarks where ";
				sql = sql + " VolId=" + m_vol.getId().ToString();
				drc = m_app.getLocalData.getDataSet(sql);
				
				for (ii = 0; ii < drc.Tables[0].Rows.Count; ii++)
				{
					dr = drc.Tables[0].Rows[ii];
					// For non-Bible volumes fkParent is the position of a top-level node.
					idx = (int)(dr["fkParent"]);
					bindTree.Nodes[idx].ForeColor = Color.Blue;
					bindTree.Nodes[idx].ImageIndex = 0;
					bindTree.Nodes[idx].SelectedImageIndex = 0;
				}
			}
			else
			{
				bookf = "Select * from ScriptureBookMarks where ";
				bookf = bookf + " VolId=" + m_vol.getId().ToString();
				DataSet drb = m_app.getLocalData.getDataSet(bookf);
				
				for (ii = 0; ii < drb.Tables[0].Rows.Count; ii++)
				{
					dr = drb.Tables[0].Rows[ii];
					iBook = (int)(dr["fkParent"]);
					// pageId is stored 1-based, so pageId 3 with fkParent 0 marks the third
					// chapter node of the first book.
					iPage = (int)(dr["pageId"])-1;
					bindTree.Nodes[iBook].Nodes[iPage].ForeColor = Color.Blue;
					bindTree.Nodes[iBook].Nodes[iPage].ImageIndex = 0;
					bindTree.Nodes[iBook].Nodes[iPage].SelectedImageIndex = 0;
				}
				
			}
			
			// The list is rebuilt after the marks, and it clears the results tree again itself.
			setBookMarksList(book);
		}
		
		//'''--------------------------------------------------------------------
		//'''<summary>
		//''' Bookmarks List
		//''' ---------------------------------------------------------------------
		public void setBookMarksList(Book book)
		{
			try
			{
				resultTree.Nodes.Clear();
			}
			catch
			{
			}
			// The list and the results tree are emptied together, so their entries stay matched by
			// index.
			bookmarksList.Clear();
			
			string sql;
			Int32 ii;
			DataRow dr;
			Int32 idx;

			if (m_vol.BookType != bookType.BIBLE)
			{
				sql = "Select * from ScriptureBookMarks where ";
				// Ordering by fkParent then pageid lists bookmarks in tree order.
				sql = sql + " VolId=" + m_vol.getId().ToString() + " order by fkParent,pageid";
				DataSet drc = m_app.getLocalData.getDataSet(sql);
				
				for (ii = 0; ii < drc.Tables[0].Rows.Count; ii++)
				{
					dr = drc.Tables[0].Rows[ii];
					idx = (int)(dr["fkParent"]);
					
					// Y keeps the stored pageid, not the 0-based chapter index used in
					// setBookMarksOn.
					bookmarksList.Add(new Point((int)(dr["fkParent"]), (int)(dr["pageid"])));
					resultTree.Nodes.Add(bindTree.Nodes[idx].Text);
				}
				
				((frmScripture)m_bindToForm).labelBookmarks = "Bookmarks for " + m_vol.Book;
				return;
			}
			
			sql = "Select * from ScriptureBookMarks where ";
			sql = sql + "  VolId=" + m_vol.getId().ToString() + " order by fkParent,pageid";
			DataSet drb = m_app.getLocalData.getDataSet(sql);
			Int32 iBook;
			Int32 iPage;
			for (ii = 0; ii < drb.Tables[0].Rows.Count; ii++)
			{
				dr = drb.Tables[0].Rows[ii];
				iBook = (int)(dr["fkParent"]);
				iPage = (int)(dr["pageId"]);
				
				bookmarksList.Add(new Point((int)(dr["fkParent"]), (int)(dr["pageid"])));
				// Bible entries show the book node's text and the page number, e.g. "Genesis 3"
				// for fkParent 0 and pageid 3 when node 0 is Genesis.
				resultTree.Nodes.Add(bindTree.Nodes[iBook].Text + " " + dr["pageid"].ToString());
			}
			
			((frmScripture)m_bindToForm).labelBookmarks = "Bookmarks for " + m_vol.Book;
			
			return;
		}

        //'''--------------------------------------------------------------------
        //'''<summary>
        //''' BookMark List
        //''' ---------------------------------------------------------------------
        public ArrayList bookMarkPageList
        {
            get
            {
                // Returns the controller's own list, so its contents change on the next
                // setBookMarksList call.
                return bookmarksList;
            }
        }
        
		//'''--------------------------------------------------------------------
		//'''<summary>
		//''' vol property
		//''' ---------------------------------------------------------------------
		public Volume getLoadedVolume
		{
			get
			{
				// Returns the volume given to the constructor.
				return m_vol;
			}
		}
		
		//'''--------------------------------------------------------------------
		//'''<summary>
		//''' Loading property
		//''' ---------------------------------------------------------------------
		public Boolean isLoading
		{
			get
			{
				// loadTree sets this true before reading and false in its finally block.
				return m_loading;
			}
			set
			{
				m_loading = value;
			}
		}

		//'''--------------------------------------------------------------------
		//'''<summary>
		//''' Get Book
		//''' ---------------------------------------------------------------------
		public Book getBook(int idx)
		{
			// idx is the book's position from loadTree; the cast relies on the list holding only
			// Book objects.
			return (Book) books[idx];
		}

		//'''--------------------------------------------------------------------
		//'''<summary>
		//''' Get Volume
		//''' ---------------------------------------------------------------------
		public Volume getVolume(Int32 idx)
		{
			// Returns the controller's single volume for any idx.
			return m_vol;
		}
}
}
