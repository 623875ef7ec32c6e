using System.Collections;
using System.Data;
using System.Windows.Forms;
using scriptLib;

namespace script2_0
{
	/// <summary>
	/// this class is primarily dealing with the navigation of a Book
	/// as well as its display, including movement between pages.
	/// The books are CApplication's digital book list; the pages are read
	/// through its local data.
	/// </summary>
	public class CDigitalBook
	{
		protected	System.Collections.ArrayList m_pages;
		protected	frmBook m_mainForm;
		protected	CApplication m_app;
		protected	int pageId = 1;
		protected   int loaded_book_id = 1;
		protected int pageCount = -1;

		/// <summary>
		/// must be bound to a book window
		/// </summary>
		public CDigitalBook(CApplication pApp, frmBook pbook)
		{
			m_app = pApp;
			m_pages = new System.Collections.ArrayList();
			m_mainForm = pbook;
			loaded_book_id = 1;
		}
		/// <summary>
		/// This routine sets the page Id, retrieves the
		/// page from the datasource and shows it in the book window.
		/// </summary>
		public string showPage(int page)
		{
			DigitalBook book = this.findBook(bookID);
			string sTable = book.tablename.Trim();
			DataSet pageSet = m_app.getLocalData.getDataSet("select * from "+sTable+" where num = ?", new object[] {page});
			pageId = page;
			m_mainForm.getDisplayText.Text = pageSet.Tables[0].Rows[0]["text"].ToString();
			return m_mainForm.getDisplayText.Text;
		}
		/// <summary>
		/// For a given book, it lists the pages in a tree view, in page order.
		/// </summary>
		public void loadDigitalBookPages(int pBookId, TreeView tree)
		{
			DigitalBook book = findBook(pBookId);
			bookID = pBookId;
			tree.SelectedNode = null;
			tree.Nodes.Clear();
			m_pages.Clear();
			DataSet pageSet = m_app.getLocalData.getDataSet("Select * from " + book.tablename + " order by num");
			for (int idx = 0; idx < pageSet.Tables[0].Rows.Count; idx++)
			{
				DataRow row = pageSet.Tables[0].Rows[idx];
				DigitalBookPage digPage = new DigitalBookPage();
				digPage.bookId = pBookId;
				digPage.tablename = book.tablename;
				digPage.name = row["page"].ToString();
				digPage.id = (int)row["num"];
				tree.Nodes.Add(new System.Windows.Forms.TreeNode(digPage.name));
				m_pages.Add(digPage);
			}
		}
		/// <summary>
		/// The pages whose text holds every one of the words, in page order.
		/// </summary>
		public ArrayList findPages(string[] words)
		{
			ArrayList found = new ArrayList();
			if (words.Length == 0) return found;
			string sqlStr = "select num from " + findBook(bookID).tablename + " where ";
			object[] values = new object[words.Length];
			for (int i = 0; i < words.Length; i++)
			{
				sqlStr = sqlStr + (i > 0 ? " and " : "") + "[text] like ?";
				values[i] = "%" + words[i] + "%";
			}
			DataSet pageSet = m_app.getLocalData.getDataSet(sqlStr + " order by num", values);
			foreach (DataRow row in pageSet.Tables[0].Rows)
			{
				found.Add(getPage(indexOf((int)row["num"])));
			}
			return found;
		}
		/// <summary>
		/// Move to next page
		/// </summary>
		public void navnext()
		{
			if (pageCount >= pageId+1)
			{
				this.showPage(++pageId);
			}
		}
		/// <summary>
		/// Move to previous page
		/// </summary>
		public void navprev()
		{
			if (pageId > 1)
			{
				pageId--;
				this.showPage(pageId);
			}
		}
		/// <summary>
		/// Move to first page
		/// </summary>
		public void navfirst()
		{
			this.showPage(1);
		}
		/// <summary>
		/// Move to last page
		/// </summary>
		public void navlast()
		{
			this.showPage(pageCount);
		}
		/// <summary>
		/// find a book, by ID.
		/// </summary>
		public DigitalBook findBook(int pId)
		{
			for (int idx=0;idx < m_app.getDigitalBookList.Count;idx++)
			{
				DigitalBook b = (DigitalBook)m_app.getDigitalBookList[idx];
				if (b.id == pId )
				{
					return b;
				}
			}
			return new DigitalBook();
		}
		/// <summary>
		/// Get the page, from the array of pages (loaded with all the pages, not movable)
		/// </summary>
		public DigitalBookPage getPage(int pageIndex)
		{
			return (DigitalBookPage)m_pages[pageIndex];
		}
		/// <summary>
		/// The position in the page list of the page with this id.
		/// </summary>
		public int indexOf(int page)
		{
			for (int idx = 0; idx < m_pages.Count; idx++)
			{
				if (getPage(idx).id == page) return idx;
			}
			return -1;
		}
		/// <summary>
		/// The page shown.
		/// </summary>
		public DigitalBookPage currentPage
		{
			get {return getPage(indexOf(pageId));}
		}
		/// <summary>
		/// Book ID assignment
		/// </summary>
		public int bookID
		{
			set
			{
				DigitalBook book = findBook(value);
				pageCount = book.pageCount;
				loaded_book_id = book.id;
				pageId = 1;
			}
			get {return loaded_book_id;}
		}
	}
}
