using System;
using System.Collections;
using System.Windows.Forms;
using FileDataLib;
using scriptLib;
namespace script2_0
{
    /// <summary>Base Functionality For Display Documents</summary>
    public abstract class CObjBase
    {
        // this keeps a first line of comment view
        protected const int m_docShortDescrLength = 20; //# extent of non-default shortDescription might become variable in future.
        protected string m_docName; // module name
        protected string m_docTitle; //#	a default, scripture or alternate name.
        protected string m_docShortDescription;
        protected ArrayList m_search_locate; //holds search results
        protected int ptrSearch; //keeps track of postions in search
        protected int loaded_book_id; //if doc is a scripture targets local* tables.
        protected int m_state = -1;
        protected string fBarText; //marks the portion of a major title
        protected scriptLib.bookType m_documentType; // type of document Scripture or Article
        protected string lastNavTag = ""; //marks the minor portion of title
        protected int m_queueID; //can be BookId(sc) or Text tableId
        protected int m_listpos; //can be used to determing position or page
        protected string m_docLongDescription;
        protected CApplication m_app;
        protected int m_srch_ptr;
        protected frmBase m_bindToForm;

        public CObjBase(CApplication pApp, frmBase pForm)
        {
            m_app = pApp;
            m_bindToForm = pForm;
        }
        #region property methods
        public bool setShortDescription(string descr)
        { //this should conform to a line limit
            // Only descriptions up to 20 characters are accepted; longer ones leave the old value
            // and return false.
            if (descr.Length <= m_docShortDescrLength)
            {
                m_docShortDescription = descr;
                return true;
            }
            return false;
        }
        /// <summary>Determines the module and int position to handle in the Data Layer.
        /// Sc-> BookId, Codex-> <c>#?</c></summary>
        public int Id
        {
            get { return m_queueID; }
        }

        /// <summary>Text-ID or BookId</summary>
        public int ListPosition
        {
            get { return m_listpos; }
            set { m_listpos = value; }
        }

        /// <summary>Descriptive Type Comments of loaded work</summary>
        public string LongDescription
        {
            get { return m_docLongDescription; }
            set { m_docLongDescription = value; }
        }

        /// <summary>Default Brief Description</summary>
        public string ShortDescription
        {
            get { return m_docShortDescription; }
            set { m_docShortDescription = value; }
        }

        /// <summary>Not The File Name - The User Readable Name</summary>
        public string Title
        {
            get { return m_docTitle; }
            set { m_docTitle = value; }
        }

        public string Name
        {
            get { return m_docName; }
            set { m_docName = value; }
        }

        public scriptLib.bookType documentType
        {
            get { return m_documentType; }
            set { m_documentType = value; }
        }

        /// <summary>Document states...  frmRef.ref_state.*</summary>
        public int state
        {
            get { return m_state; }
            set { m_state = value; }
        }

        /// <summary>Where matches start</summary>
        public ArrayList SearchLocations
        {
            get { return m_search_locate; }
            // Assigning a list resets ptrSearch, not SearchPointer; callers set SearchPointer
            // themselves.
            set { m_search_locate = value; ptrSearch = 0; }
        }

        /// <summary>Set/Get last item in history to ensure no duplicates w/ history entries</summary>
        public string taskBarHist
        {
            get { return lastNavTag; }
            set { lastNavTag = value; }
        }

        /// <summary>Match Positions in search</summary>
        public int SearchPointer
        {
            // SearchPointer indexes SearchLocations; a negative value makes findNext do nothing.
            get { return m_srch_ptr; }
            set { m_srch_ptr = value; }
        }
        #endregion
    }
}
