/*
 * Defines the shared data records and enums: volume, book, chapter, verse, document, link and
 * plug-in records, plus two capped lists of recent strings. Book keeps its chapters in an untyped
 * ArrayList that findChapter scans by node id. History and PersistantHistory append strings in
 * arrival order and drop the oldest entry once the list is full. Because ArrayList is a reference
 * type, copying any of these structs copies only the reference, so every copy reads and changes
 * the same list.
 */
using System.Collections;

namespace scriptLib
{	
    // new volume info struct ///////////
    public struct Volume
    {
        // TABLES
        public string NameTable;
        public string ListTable;        
        public string BookTable;
        public string Book;

        public string ModuleFile;

        public bool isModule;

        public bookType BookType;

        /// <summary>
        /// Only the Volume(int) constructor sets this, and it is read only through getId. A default
        /// Volume has id 0 and a null m_volume_books.
        /// </summary>
        private int BookID;

        public int startChapter;
        public int endChapter;
        public bool isSingleChapter;

        public ArrayList m_volume_books;

        /// <summary>
        /// Assigns every field so the struct starts fully initialised. Each call gets its own new
        /// m_volume_books list.
        /// </summary>
        public Volume(int newID)
        {
            this.BookID = newID;
            this.NameTable = "";            
            this.BookTable = "";
            this.ModuleFile = "";
            this.ListTable = "";
            this.Book = "";
            this.endChapter = 0;
            this.startChapter = 0;
            this.isSingleChapter = false;
            this.isModule = false;
            // A new Volume starts with the enum's NULL type rather than BIBLE, which is value 0
            // and the type a plain default Volume would get.
            this.BookType = bookType.NULL;
            this.m_volume_books = new ArrayList();
        }

        public int getId()
        {
            return this.BookID;
        }
    };

    //book info struct ///////////////
    public struct Book
    {
        public int BookId;
        public int volId;
        public string BookName;
        public string LongName;
        public bookType typeOf;
        public ArrayList bookChapters;

        // used for quicker node lookups.  
        public int nodeStartCount;

        /// <summary>
        /// Must run before findChapter or before any chapter is added. In a default Book,
        /// bookChapters is null, and findChapter would then throw on bookChapters.Count.
        /// </summary>
        public void init()
        {
            bookChapters = new ArrayList();
        }

        /// <summary>
        /// Returns the first element whose nodeID equals the argument, checking in list order.
        /// Every element must be a boxed chapter, or the cast throws InvalidCastException. A miss
        /// returns a zeroed chapter with nodeID 0, so a caller cannot tell a miss from a real
        /// chapter whose nodeID is 0.
        /// </summary>
        public chapter findChapter(int nodeID)
        {
            for (int i = 0; i < bookChapters.Count; i++)
            {
                chapter curChapter = (chapter)bookChapters[i];
                if (curChapter.nodeID == nodeID)
                {
                    return curChapter;
                }
            }
            return new chapter();
        }
    };

    // used for BOTH list and placementList
    public struct History
    {
        public scriptLib.historyType ListID;
        public System.Collections.ArrayList m_history;

        /// <summary>
        /// Stores the caller's list as is, without copying it. Later adds or removes through either
        /// reference affect the same list.
        /// </summary>
        public History(scriptLib.historyType newID, System.Collections.ArrayList phistory)
        {
            this.ListID = newID;
            this.m_history = phistory;
        }

        public History(scriptLib.historyType newID)
        {
            this.ListID = newID;
            this.m_history = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Keeps the list at 20 entries. Once Count is 20 or more, the oldest entry at index 0 is
        /// removed before the append. For example, with 20 entries the first is dropped and the new
        /// one goes at the end, leaving 20. Only one entry is removed per call, so a list passed in
        /// with 25 entries stays at 25.
        /// </summary>
        public void addItemToList(string newItem)
        {
            if (this.m_history.Count > 19)
            {
                this.deleteItemFromList();
            }

            this.m_history.Add(newItem);
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException on an empty list. addItemToList only calls it when
        /// Count is above 19.
        /// </summary>
        public void deleteItemFromList()
        {
            this.m_history.RemoveAt(0);
        }
    };

    /// <summary>
    /// Works the same first-in-first-out way as History, but the cap is set when it is constructed
    /// instead of being fixed at 20.
    /// </summary>
    public struct PersistantHistory
    {        
        public System.Collections.ArrayList m_history;
        public int APP_HIST_MAX;

        /// <summary>
        /// A cap of zero or below falls back to 20. For example, historyMax 0 gives 20, and
        /// historyMax 5 gives 5. The list always starts empty.
        /// </summary>
        public PersistantHistory(int newID, int historyMax)
        {            
            this.m_history = new System.Collections.ArrayList();                                    

            try
            {
                if (historyMax <= 0)
                {
                    this.APP_HIST_MAX = 20;
                }
                else
                {
                    this.APP_HIST_MAX = historyMax;
                }
            }
            catch
            {
                this.APP_HIST_MAX = 20;
            }
        }

        /// <summary>
        /// Trims once Count reaches APP_HIST_MAX. With a cap of 5 and 5 entries, the oldest is
        /// removed and then the new one is added, keeping 5. A default PersistantHistory has a null
        /// list and a cap of 0, so this call would throw.
        /// </summary>
        public void addItemToList(string newItem)
        {
            if (this.m_history.Count > APP_HIST_MAX-1)
            {
                this.deleteItemFromList();
            }

            this.m_history.Add(newItem);
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException if the list is empty.
        /// </summary>
        public void deleteItemFromList()
        {
            this.m_history.RemoveAt(0);
        }
    };

    public struct Author
    {
        public int id;
        public int AuthorID;
        public string AuthorName;
        public int Document_FK;
    };

    public struct BiblioCatagory
    {
        public int CatID;
        public string Catagory;
        public string CatagoryCode;
        public string CatagoryDescr;
    };

    public struct DigitalBook
    {
        public int id;
        public string name;
        public string tablename;
        public int pageCount;
        public int displayIndex;
        public int pageIndex;
        public bool active;
    };

    public struct DigitalBookPage
    {
        public int id;
        public string name;
        public int bookId;
        public string tablename;
    };

    public struct HyperLink
    {
        public int id;        
        public string docPath;
        public string title;        
        public string displayText;
        public string targetWin;
        public string targetURL;
    };

    public enum IncludeType
    {
        INCLUDE_FILE,
        INCLUDE_IMAGE,
        INCLUDE_OTHER
    };

    public struct HypertextInclude
    {
        public int id;
        public IncludeType typeOf;
        public string tag;
    };

    public struct Verse
    {
        public int id;
        public int chapterId;
        public int bookID;
        public int start;
        public int end;
        public string verseText;
        public string verseBookName;
        public string verseTag;

        public int search_book;
        public int search_chapter;
        public int verseBookID;

        // parent node fields for use in list and placementlist speed
        // and due to a bug in using ordinalPosition.
        public int verseParentNode;
        /// <summary>
        /// The node fields are plain integers set by callers. Nothing in this struct links them to
        /// chapterId or bookID.
        /// </summary>
        public int verseNode;
        public int verseParentNodeInList;
    }

    public enum WindowType
    {
        WINTYPE_SCRIPTURE,
        WINTYPE_TEXT,
        WINTYPE_HYPERTEXT,
        WINTYPE_DIGITALBOOK,
        WINTYPE_EXPLORER,
        WINTYPE_BROWSER,
        WINTYPE_NULL,
        WINTYPE_BIBLIOGRAPHY
    };    
 
    public enum bookType
    {
        BIBLE,
        BOOK,
        DOCUMENT,
        HYPERTEXT,
        JOURNAL,
        DIGITAL,
        BIBLIOGRAPHY,
        LIST,
        WWW,
        SEARCHRESULT,
        NULL,
        septuagint
    };

    /// <summary>
    /// Positions of the font rows that CUiUtility.getFont(int) reads, in ObjectFonts' row order.
    /// </summary>
    public class fontType
    {
        /// <summary>
        /// MAIN_DOC is the first row, at position 0.
        /// </summary>
        public const int MAIN_DOC = 0;
    };

    public struct chapter
    {
        public int chapterId;
        public int bookId;
        public int nodeID;
        public string BookName;
        public string LongName;            
        public bookType typeOf;

    };
    
    public enum docObjectType
    {
        DOCTYPE_SCRIPTURE,
        DOCTYPE_TEXT,
        DOCTYPE_DIGITALBOOK,
        DOCTYPE_BIBLIOGRAPHY
    };

    public enum fontChangeType
    {
        FONT_BOLD,
        FONT_NOT_BOLD,
        FONT_UNDERLINE,
        FONT_NOT_UNDERLINE,
        FONT_ITALIC,
        FONT_NOT_ITALIC,
        FONT_SIZE,
        FONT_FACE
    };

    public enum historyType
    {
        VOLUME_SEARCH,
        BOOK_SEARCH,
        DOCUMENT_SEARCH,
        DOCUMENT_OPEN,
        JOURNAL_SEARCH,
        DIGITALBOOK_SEARCH,
        BROWSER_NAV,
        JOURNAL_PAGE_OPEN,
        NO_HISTORY
    }    

    public enum journalEdit
    {
        JOURNAL_ADD,
        JOURNAL_DELETE,
        JOURNAL_RENAME
    }

    public enum listSearchType {
        SEARCH_SINGLE,
        SEARCH_JOURNAL,
        SEARCH_DIGITALBOOK,
        SEARCH_FILE
    }

    public struct module
    {
        public int moduleId;
        public int bookId;
        public int moduleLoadedState;
        public int textId;
        public int[] nodeIDs;
        public string[] BookNames;        
        public string FileName;
        public string ModuleTitle;
        public scriptLib.bookType typeOf;
    };

    public struct plugIn
    {
        public int plugInId;
        public int bookId;
        public int plugInLoadedState;
        public int plugInType;
        public int[] nodeIDs;
        public string[] DescNames;
        public string FileName;
        public string plugInTitle;
        public scriptLib.bookType typeOf;
    };
}
