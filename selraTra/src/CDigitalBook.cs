using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using scriptLib;

namespace selraTra {
	/// <summary>
	/// this class is primarily dealing with the navigation of a Book
	/// as well as its display, including movement between pages.
	/// </summary>
	public class CDigitalBook
	{
		protected	System.Collections.ArrayList m_books;
		protected	System.Collections.ArrayList m_pages;
		protected   int ptrSearch;
		protected	scriptLib.DigitalBook m_book;
		protected	frmBookBuilder m_mainForm;
		public		bool		m_isNewBook;
		protected	int pageId = 1;
		protected   int loaded_book_id = 1;
		protected int pageCount = -1;

		/// <summary>
		/// must be bound to a data control
		/// </summary>
		public CDigitalBook(frmBookBuilder pbook)
		{
			m_books = new System.Collections.ArrayList();
			m_pages = new System.Collections.ArrayList();
			ptrSearch = -1;
			m_mainForm = pbook;
			loaded_book_id = 1;
		}
        /// <summary>
		/// Loads all books in the book list
		/// </summary>
		public string[,] loadDigitalBooks(TreeView tree, TreeView booktree)
		{
			tree.Nodes.Clear();  
			m_books.Clear();
			DataSet book = m_mainForm.controller.data.getDataSet("Select * from DigitalTexts order by displayOrder");
			string[,] retVal = new String[book.Tables[0].Rows.Count,2];
			booktree.SelectedNode = null;
			booktree.Nodes.Clear();
			for (int idx=0;idx < book.Tables[0].Rows.Count;idx++)
			{
				DataRow row = book.Tables[0].Rows[idx];
				DigitalBook dBook; 
				dBook = new DigitalBook();
				dBook.name       = row["name"].ToString();
				dBook.pageCount  = (int)row["pageCount"];
				dBook.id         = (int)row["id"];
				dBook.displayIndex = (int)row["displayOrder"];
				dBook.tablename  = row["booktable"].ToString();
				dBook.pageIndex  = (int)row["displayOrder"];
				dBook.active     = System.Convert.ToBoolean(row["active"]);
				m_books.Add(dBook);
				booktree.Nodes.Add(new TreeNode(dBook.name));
			}
			return retVal;
		}
		/// <summary>
		/// This routine sets the page Id and retrieves the
		/// page from the datasource.
		/// </summary>
		public string showPage(int page)
		{
			DigitalBook book = this.findBook(bookID);
			string sTable = book.tablename.Trim();
			DataSet pageSet = m_mainForm.controller.data.getDataSet("select * from "+sTable+" where num ="+page.ToString());
            pageId = m_mainForm.pageId = page;
			return pageSet.Tables[0].Rows[0]["text"].ToString();
		}
		/// <summary>
		/// For a given book, it lists the pages in a tree view.
		/// </summary>
		public string loadDigitalBookPages(int pBookId, TreeView tree)
		{
			DigitalBook book = findBook(pBookId);
			string retVal = "";
			string tName = book.tablename;
			m_pages.Clear();
            bookID = pBookId;
			tree.SelectedNode = null;
			tree.Nodes.Clear();
			m_pages.Clear();
			try
			{
                DataSet pageSet = m_mainForm.controller.data.getDataSet("Select * from " + tName);
                for (int idx = 0; idx < pageSet.Tables[0].Rows.Count; idx++)
                { 
                    DataRow row = pageSet.Tables[0].Rows[0];
                    DigitalBookPage digPage = new DigitalBookPage();
                    try
                    {
                        row = pageSet.Tables[0].Rows[idx];
                    }
                    catch (Exception X)
                    {
                        string oh = X.Message;
                    }
                    try
                    {
                        digPage = new DigitalBookPage();
                    }
                    catch (Exception X)
                    {
                        string oh = X.Message;
                    }
                    try
                    {
                        digPage.bookId = pBookId;
                    }
                    catch(Exception X)
                    {
                        string oh = X.Message;
                    }
                    try
                    {
                        digPage.tablename = tName;
                    }
                    catch (Exception X)
                    {
                        string oh = X.Message;
                    }
                    try
                    {
                        digPage.name = row["page"].ToString();
                    }
                    catch (Exception X)
                    {
                        string oh = X.Message;
                    }
                    try
                    {
                        digPage.id = (int)row["num"];
                    }
                    catch (Exception X)
                    {
                        string oh = X.Message;
                    }
                    int dpage = tree.Nodes.Add(new System.Windows.Forms.TreeNode(digPage.name));
                    tree.Nodes[dpage].ImageIndex = 1;
                    tree.Nodes[dpage].SelectedImageIndex = 1;
                    m_pages.Add(digPage);
                }
			}
			catch(Exception e)
			{
				string mymessage = e.Message;
				MessageBox.Show("The pages of this book could not be loaded. Check that its table exists.","Digital Book",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return retVal;
			}
			return retVal;
		}
		/// <summary>
		/// Save the current RichTextBox to the datasource.
		/// </summary>
		public void savePage(DigitalBook book, RichTextBox rtf, int pageIDX)
		{
			CData thisData = m_mainForm.controller.data;
			if (thisData.exeCommand("update "+book.tablename + " set [text]=? where num="+pageIDX.ToString(), rtf.Text) == -1)
				MessageBox.Show("This page could not be saved. Check that the book's table exists and the database can be written to.","Save Page",MessageBoxButtons.OK,MessageBoxIcon.Error);
		}
		/// <summary>
		/// Move to next page
		/// </summary>
		public string navnext()
		{
			if (pageCount >= pageId+1)
			{
				return this.showPage(++pageId);
			}
			return this.showPage(pageId);
		}
		/// <summary>
		/// Move to previous page
		/// </summary>
		public string navprev()
		{
			if (pageId > 1)
			{
				pageId--;
			}
			return this.showPage(pageId);
		}
		/// <summary>
		/// Move to first page
		/// </summary>
		public string navfirst()
        {
            return this.showPage(1);
        }
		/// <summary>
		/// Move to last page
		/// </summary>
		public string navlast()
		{
			return this.showPage(pageCount);
		}
		/// <summary>
		/// find a book, by ID.
		/// </summary>
		public DigitalBook findBook(int pId)
		{
			for (int idx=0;idx < m_books.Count;idx++)
			{
				DigitalBook b = (DigitalBook)m_books[idx];
				if (b.id == pId )
				{
					return b;
				}
			}
			return new DigitalBook();
		}
		public DigitalBook findBook(int pIdx, bool failOn)
		{
			return (DigitalBook)m_books[pIdx];
		}
		/// <summary>
		/// return the quantity of pages loaded for this book
		/// </summary>
		public int pages
		{
			get {return m_pages.Count;}
		}
		/// <summary>
		/// Get the page, from the array of pages (loaded with all the pages, not movable)
		/// </summary>
		public DigitalBookPage getPage(int pageIndex)
		{
			return (DigitalBookPage)m_pages[pageIndex];
		}
		/// <summary>
		/// DigitalBooks Array Retrieval
		/// </summary>
        public ArrayList getBookArray()
        {
            return m_books;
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
