/*
 * Keeps one note, or bookmark, for either a page of a digital book or a chapter of a scripture
 * book, and moves it to and from the local BookMarks and ScriptureBookMarks tables. The two
 * constructors tie it to a book form or a scripture form. The page overloads read the current book
 * from that book form, and setBook reads the volume from the scripture form. setPage or setBook
 * records the target and sets getOpType. getBookMark fills m_noteText, m_noteTitle and m_srchVals,
 * and the noteText setter can replace the text. saveBookMark reads those fields back, so one of
 * these must run before a save, since save calls Replace on m_noteText.
 */
using System;
using scriptLib;
using System.Data;
using FileDataLib;
using System.Windows.Forms;

namespace script2_0
{
    public class CAnnotate : CObjBase
    {
        #region Member Variables
        /// <summary>
        /// Values stored in m_opType and reported by getOpType: TYPE_PAGE after setPage,
        /// TYPE_CHAPTER after setBook.
        /// </summary>
        private const int TYPE_PAGE = 1;
        private const int TYPE_CHAPTER = 2;
        protected DigitalBookPage m_page;
        protected string m_pageName;
        protected string m_ParentName;
        protected int m_parentTable;
        protected Book m_book;
        /// <summary>
        /// Both constructors set chapterId to -1, meaning no chapter is chosen; setBook and the
        /// scripture methods test for this -1.
        /// </summary>
        protected chapter m_chapterNum;
        protected string m_noteText;
        protected string m_noteTitle;
        protected string m_srchVals;
        protected int m_opType;
        protected CTextOp m_textOp;
        protected frmScripture mBindScript;
        protected frmBook mBindBook;
        #endregion

        #region Constructor
        /// <summary>
        /// Binds to a book form; the page overloads of getBookMark, saveBookMark and deleteBookMark
        /// read the current book id through mBindBook, which only this constructor sets.
        /// </summary>
        public CAnnotate(CApplication pApp, frmBook pBindBook): base(pApp, pBindBook)
        {
            m_app = pApp;
            m_chapterNum.chapterId = -1;
            m_textOp = new CTextOp(pBindBook.getNoteBox, pBindBook, m_app);
            mBindBook = pBindBook;
            m_bindToForm = mBindBook;
        }
        /// <summary>
        /// Binds to a scripture form; setBook reads the volume through mBindScript, which only this
        /// constructor sets.
        /// </summary>
        public CAnnotate(CApplication pApp, frmScripture pBindScript): base(pApp, pBindScript)
        {
            m_app = pApp;
            m_chapterNum.chapterId = -1;
            mBindScript = pBindScript;
            m_bindToForm = mBindScript;
            m_textOp = new CTextOp(pBindScript.getNoteText, pBindScript, m_app);
        }
        #endregion

        #region Set Methods
        public void setPage(DigitalBookPage pg)
        {
            m_opType = TYPE_PAGE;
            m_pageName = pg.name;
            m_parentTable = pg.bookId;
            m_ParentName = pg.tablename;
            m_page = pg;
        }
        /// <summary>
        /// The parent id comes from volume 0 of the scripture form's controller, not from pBook.
        /// The parent name is the chapter's long name when a chapter is given, else the book's. A
        /// chapterId of -1 leaves m_chapterNum as it was.
        /// </summary>
        public void setBook(Book pBook, chapter pChapter)
        {
            m_opType = TYPE_CHAPTER;
            m_book = pBook;
            m_parentTable = mBindScript.getController.getVolume(0).getId();
            m_ParentName = m_book.LongName;;
            if(pChapter.chapterId != -1)
            {
                m_chapterNum = pChapter;
                m_ParentName = m_chapterNum.LongName;
            }

        }
        #endregion

        #region Database Methods
        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. it's
        /// becomes it''s; null comes back as null.
        /// </summary>
        private static string sqlSafe(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Reads first to choose between insert and update; the key is the bound form's current
        /// book id plus the page id, so each page has at most one bookmark per book.
        /// </summary>
        public void saveBookMark(DigitalBookPage pg)
        {
            // attempt a read to decide if we need to update or insert
            string sqlStr = "Select * from BookMarks where fkParent=" + mBindBook.getBook.bookID.ToString();
            sqlStr = sqlStr + " and PageId=" + pg.id.ToString();
            DataSet ds = m_app.getLocalData.getDataSet(sqlStr);

            // No row, so insert. Apostrophes in the note become backticks rather than doubled
            // quotes. The placeholder that getBookMark leaves on a miss, or empty text, is stored
            // as "Blank Bookmark." instead. On insert the title is the page name, not m_noteTitle.
            if(ds.Tables[0].Rows.Count == 0)
            {
                // insert
                string noteStr = m_noteText.Replace("'", "`");
                if(noteStr.Equals("No Bookmark found.") || noteStr.Length <= 0)
                {
                    noteStr = "Blank Bookmark.";
                }
                
                sqlStr = "insert into BookMarks (PageId, PageTitle,NoteTitle,NoteText, " ;
                sqlStr = sqlStr + " isBookMarkOnly,ParentTable,ParentDescr, "; 
                sqlStr = sqlStr + " fkParent,BookMarkType,SearchKeys) values (" + pg.id.ToString();
                sqlStr = sqlStr + ",'" + sqlSafe(pg.name) + "', '" + sqlSafe(pg.name) + "', '" + noteStr + "',false, '" + sqlSafe(pg.tablename) + "', '" + sqlSafe(mBindBook.getBook.findBook(pg.bookId).name); 
                sqlStr = sqlStr + "' ," + mBindBook.getBook.bookID.ToString() + " ,1,'SEARCH')";
                 
                m_app.getLocalData.exeCommand(sqlStr);
            }
            else
            {
                //  update
                sqlStr = "update BookMarks set ";
                // Update overwrites title, text and search keys. m_srchVals is trimmed, so it must
                // already be set, as by a successful getBookMark.
                sqlStr = sqlStr + " NoteTitle='" + sqlSafe(m_noteTitle) + "',";
                sqlStr = sqlStr + " NoteText='" + m_noteText.Replace("'", "`") + "',";
                sqlStr = sqlStr + " isBookMarkOnly=false,";
                sqlStr = sqlStr + " SearchKeys='" + sqlSafe(m_srchVals.Trim()) + "' ";
                sqlStr = sqlStr + " where fkParent=" + mBindBook.getBook.bookID.ToString();
                sqlStr = sqlStr + " and PageId=" + pg.id.ToString();
                m_app.getLocalData.exeCommand(sqlStr);
            }
            ds = null;
        }
 
        /// <summary>
        /// Scripture rows are keyed by book id, chapter number (as PageId) and volume id. With no
        /// chapter (-1) the bookmark goes on chapter 1 and takes the book's long name as its
        /// description.
        /// </summary>
        public void saveBookMark(Book pBook, chapter pChapter)
        {
            string chapterDesc = pBook.LongName;
            int chapNum;
            if(pChapter.chapterId != -1)
            {
                chapterDesc = pChapter.LongName;
                chapNum = pChapter.chapterId;
            }
            else
            {
                chapNum = 1;   // force to chapter 1 for bookmarking
            }
            // attempt a read to decide if we need to update or insert
           
            string sqlStr = "Select * from ScriptureBookMarks where fkParent=" + pBook.BookId.ToString();
            sqlStr = sqlStr + " and PageId=" + chapNum.ToString() + " and VolId=" + pBook.volId.ToString();
            DataSet ds = m_app.getLocalData.getDataSet(sqlStr);

            if(ds.Tables[0].Rows.Count == 0)
            {
                // insert
                string noteStr = m_noteText.Replace("'", "`");
                // Same placeholder rule as the page insert: "No Bookmark found." or empty text is
                // stored as "Blank Bookmark.".
                if(noteStr.Equals("No Bookmark found.") || noteStr.Length <= 0)
                {
                    noteStr = "Blank Bookmark.";
                }
                
                sqlStr = "insert into ScriptureBookMarks (PageId, PageTitle,NoteTitle,NoteText, " ;
                sqlStr = sqlStr + " isBookMarkOnly,ParentTable,ParentDescr, "; 
                sqlStr = sqlStr + " fkParent,BookMarkType,SearchKeys, VolId) values (" + chapNum.ToString();
                // ParentTable receives m_parentTable, the volume id recorded by setBook, written
                // as quoted text; ParentDescr gets the book's name.
                sqlStr = sqlStr + ",'" + sqlSafe(chapterDesc) + "', '" + sqlSafe(chapterDesc) + "', '" + noteStr + "',false, '" + m_parentTable; 
                sqlStr = sqlStr + "', '" + sqlSafe(pBook.BookName) + "' ,";
                sqlStr = sqlStr + pBook.BookId.ToString() + " ,1,'SEARCH',";
                sqlStr = sqlStr + pBook.volId.ToString() + ")";
                 
                m_app.getLocalData.exeCommand(sqlStr);
            }
            else
            {
                // in this case we are overwriting the plain note took - happens when you have a
                // published note and write from there and remove this note from books published so as to
                // put it on the books publish search list
                if(m_noteTitle == null || m_noteTitle.Length == 0)
                {
                    m_noteTitle = "ScriptureNote";
                }

                //  update
                sqlStr = "update ScriptureBookMarks set ";
                sqlStr = sqlStr + " NoteTitle='" + sqlSafe(m_noteTitle) + "',";
                sqlStr = sqlStr + " NoteText='" + m_noteText.Replace("'", "`") + "',";
                sqlStr = sqlStr + " isBookMarkOnly=false,";
                // Unlike the page update, search keys are always reset to the fixed value SEARCH
                // here.
                sqlStr = sqlStr + " SearchKeys='SEARCH' ";
                sqlStr = sqlStr + " where fkParent=" + pBook.BookId.ToString();
                sqlStr = sqlStr + " and PageId=" + chapNum.ToString() + " and VolId=" + pBook.volId.ToString();
                m_app.getLocalData.exeCommand(sqlStr);
            }
            ds = null;
        }
       
        /// <summary>
        /// Chapter -1 maps to 1. Septuagint books then shift up by one, e.g. chapter 3 reads PageId
        /// 4. This query has no VolId filter, unlike the two-argument overload.
        /// </summary>
        public bool getBookMark(Book pBook, int pChapter, bool createOn)
        {
            // we need to ensure that we capture the Old Testament of the Septuagint as well
            // but that we let the LXE be just the way we want it
            int lcChapter = pChapter;
            if(lcChapter == -1)
            {
                lcChapter = 1;
            }
            if(pBook.typeOf == bookType.septuagint)
            {
                lcChapter++;
            }

            m_noteText = "No Bookmark found.";

            // get the comment for this page if any is available 
            // store it for later display
            string sqlStr = "Select * from ScriptureBookMarks where fkParent=" + pBook.BookId.ToString();
            sqlStr = sqlStr + " and PageId=" + lcChapter.ToString();
            DataSet ds = m_app.getLocalData.getDataSet(sqlStr);
 
            m_noteText = "No Bookmark found.";
            // Only exactly one matching row counts as found. Zero or several rows leave the
            // placeholder text and return false, and m_noteTitle keeps its previous value.
            if(ds.Tables[0].Rows.Count == 1)
            {
                m_noteText = ds.Tables[0].Rows[0]["NoteText"].ToString();
                m_noteTitle = ds.Tables[0].Rows[0]["NoteTitle"].ToString();
                m_srchVals = ds.Tables[0].Rows[0]["SearchKeys"].ToString();
                ds = null;
                return true;
            }
            ds = null;
            return false;
        }
        /// <summary>
        /// Same lookup key as the page saveBookMark. On a miss the title is cleared as well as the
        /// text set to the placeholder.
        /// </summary>
        public bool getBookMark(DigitalBookPage pg)
        {
            string sqlStr = "Select * from BookMarks where fkParent=" + mBindBook.getBook.bookID.ToString();
            sqlStr = sqlStr + " and PageId=" + pg.id.ToString();
            DataSet ds = m_app.getLocalData.getDataSet(sqlStr);

            m_noteText = "No Bookmark found.";
            m_noteTitle = "";
            if(ds.Tables[0].Rows.Count == 1)
            {
                m_noteText = ds.Tables[0].Rows[0]["NoteText"].ToString();
                m_noteTitle = ds.Tables[0].Rows[0]["NoteTitle"].ToString();
                m_srchVals = ds.Tables[0].Rows[0]["SearchKeys"].ToString();
                ds = null;
                return true;
            }
            ds = null;
            return false;
        }
        /// <summary>
        /// Uses the same key as saveBookMark(Book, chapter): -1 becomes chapter 1 and the volume is
        /// filtered. A note saved there is found here when exactly one row matches.
        /// </summary>
        public bool getBookMark(Book pBook, int pChapter)
        {
            int lcChapter = pChapter;
            if(pChapter == -1)
            {
                lcChapter = 1;
            }
            // get the comment for this page if any is available 
            // store it for later display
            string sqlStr = "Select * from ScriptureBookMarks where fkParent=" + pBook.BookId.ToString();
            sqlStr = sqlStr + " and PageId=" + lcChapter.ToString() + " and VolId=" + pBook.volId.ToString();
            
            DataSet ds = m_app.getLocalData.getDataSet(sqlStr);
            m_noteText = "No Bookmark found.";
            if(ds.Tables[0].Rows.Count == 1)
            {
                m_noteText = ds.Tables[0].Rows[0]["NoteText"].ToString();
                m_noteTitle =  ds.Tables[0].Rows[0]["NoteTitle"].ToString();
                m_srchVals = ds.Tables[0].Rows[0]["SearchKeys"].ToString();
                ds = null;
                return true;
            }
            ds = null;
            return false;
        }
        /// <summary>
        /// Nothing is removed unless the user confirms with OK, and then only when exactly one
        /// matching row exists.
        /// </summary>
        public void deleteBookMark(DigitalBookPage pg)
        {
            if(MessageBox.Show("Are you sure you want to delete this bookmark permanently?", "Delete?",
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                string sqlStr = "Select * from BookMarks where fkParent=" + mBindBook.getBook.bookID.ToString();
                sqlStr = sqlStr + " and PageId=" + pg.id.ToString();
                DataSet ds = m_app.getLocalData.getDataSet(sqlStr);
                if(ds.Tables[0].Rows.Count == 1)
                {
                    sqlStr = "delete from  BookMarks where fkParent=" + mBindBook.getBook.bookID.ToString();
                    sqlStr = sqlStr + " and PageId=" + pg.id.ToString();
                    m_app.getLocalData.exeCommand(sqlStr);
                }
            }
        }
        /// <summary>
        /// Returns true only when the user confirmed and one row was deleted; Cancel or no match
        /// gives false.
        /// </summary>
        public bool deleteBookMark(Book pBook, chapter pChapter)
        {
            if(MessageBox.Show("Are you sure you want to delete this bookmark permanently?", "Delete?",
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                int lcChapter = 1;   // chapter bookmarks are always logged against the highest level
                if(pChapter.chapterId != -1)
                {
                    lcChapter = pChapter.chapterId;
                }

                string sqlStr = "Select * from ScriptureBookMarks where fkParent=" + pBook.BookId.ToString();
                sqlStr = sqlStr + " and PageId=" + lcChapter.ToString() + " and VolId=" + pBook.volId.ToString();
                
                DataSet ds = m_app.getLocalData.getDataSet(sqlStr);
                if(ds.Tables[0].Rows.Count == 1)
                {
                    sqlStr = "delete from  ScriptureBookMarks where fkParent=" + pBook.BookId.ToString();
                    sqlStr = sqlStr + " and PageId=" + lcChapter.ToString() + " and VolId=" + pBook.volId.ToString();
                    m_app.getLocalData.exeCommand(sqlStr);
                    return true;
                }
            }
            return false;
        }
        #endregion
        #region Properties

        public DigitalBookPage loadedPage
        {
            get{ return m_page;}
        }

        public Book loadedBook
        {
            get { return m_book; }
        }

        public chapter loadedChapter
        {
            get { return m_chapterNum; }
        }
        /// <summary>
        /// Holds the page's table name after setPage, or the chapter or book long name after
        /// setBook.
        /// </summary>
        public string getTableName
        {
            get{ return m_ParentName; }
        }
        public ContextMenu setMenu
        {
            get {
                    return m_textOp.getUtilityMenu(1);
                }
        }
        /// <summary>
        /// The getter shows apostrophes as backticks, the same substitution the saves apply, e.g.
        /// it's reads as it`s; the setter stores the text unchanged.
        /// </summary>
        public string noteText
        {
            get {return m_noteText.Replace("'", "`");}
            set {m_noteText = value;}
        }
        public string noteTitle
        {
            get { return m_noteTitle; }
        }
        public string SearchItems
        {
            get {return m_srchVals;}
        }

        public string getName
        {
            get{ return m_pageName; }
        }
        /// <summary>
        /// Holds the page's bookId after setPage, or the scripture volume id after setBook.
        /// </summary>
        public int getParent
        {
            get{ return m_parentTable; }
        }
        public int getOpType
        {
            get { return m_opType;}
        }
        #endregion
    }
}
