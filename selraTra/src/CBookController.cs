/*
 * Reads the Texts table into a list of Volume records, then fills the bound TreeView with one
 * volume's books and, for a Bible with chapters, their chapters. Alongside the tree it keeps a
 * list of Book objects in the same order as the top-level nodes. loadList must run before
 * loadTree, because loadTree looks up its argument by position in the list that loadList fills.
 * Both read through the CData connection, which rebind closes and replaces.
 */
using System;
using System.Data;
using System.Windows.Forms;
using scriptLib;

namespace selraTra { 


public class CBookController
// CBookController binds the list of texts (Volume) to the forms treeview
// the selected volume drawn from the scriptorium, appears in the booktree
{
		protected CData m_data;
		public CBookController(TreeView pBindTree, string pConnStr)
		{
			bindTree = pBindTree;
			texts    = new System.Collections.ArrayList();
			books    = new System.Collections.ArrayList();
			m_data   = new CData(pConnStr);
		}

		/// <summary>
		/// Only the connection changes; texts and books keep what they hold until loadList and
		/// loadTree fill them again.
		/// </summary>
		public void rebind(string pConnStr)
		{
			m_data.conn.Close();
			m_data = new CData(pConnStr);
		}

		private TreeView bindTree;

		protected bool m_isdisplay;

		protected System.Collections.ArrayList texts;

		protected System.Collections.ArrayList books;

		public string[] loadList()        // this loads the identity of each volume - without the chapters.
		                                  // use lookup to get the chapters of each volume
		{
			string sSQL    = "select * from Texts order by id";
			bool isdisplay = false;
			DataSet dataSet= this.data.getDataSet(sSQL);
			texts.Clear();
			string listTableName = "ChapterHeader";
			// The returned names are in id order, so retVal[i] names the same volume as texts[i].
			string[] retVal= new string[dataSet.Tables[0].Rows.Count];
			for (int ptr=0;ptr < dataSet.Tables[0].Rows.Count;ptr++)
			{
				DataRow row = dataSet.Tables[0].Rows[ptr];
				Volume t    = new Volume((int)row["id"]);
				t.BookTable = row["BookTable"].ToString();
				t.NameTable = row["NameTable"].ToString();
				t.Book      = row["BookName"].ToString();
				t.startChapter = (int)row["book_id_start"];
				t.endChapter   = (int)row["book_id_end"];
				retVal[ptr] = t.Book;

				int typ = (int)row["type"];

				// A volume read through the view takes its tree rows from ChapterHeader in place
				// of its NameTable. A type 1 volume without the view is a Bible without chapters
				// (isSingleChapter); any other type is a BOOK.
				isdisplay  = (bool)row["useView"];
				if (isdisplay) t.ListTable = listTableName;

				if (typ == 1)
				{
					t.BookType      = bookType.BIBLE;
					t.isSingleChapter = isdisplay == false;
				}
				else
				{
					t.BookType          = bookType.BOOK;
				}

				texts.Add(t);
			}
			return retVal;
		}

		public void loadTree(int book_id)
		{
			try
			{
				bindTree.Nodes.Clear();
			}
			catch{}

			bindTree.BeginUpdate();    // brackets for updating big control
			string treeLabel = "";
			// book_id is a position in texts, not a value of the Texts id column.
			Volume bk = (Volume)texts[book_id];
			string sql = "SELECT * from "+bk.NameTable; // the book-names
			if (bk.ListTable.Length > 0)
					sql = "SELECT * from "+bk.ListTable;
 
			string where = "";
			// A startChapter of 1 and an endChapter of -1 mean no bound. For example, start 40 and
			// end 66 give " where  id  >=40 and  id  <=66".
			if (bk.startChapter != 1)
			{
				where += " where "; 
				where = where +" id  >="+bk.startChapter.ToString();
			}
			if (bk.endChapter != -1)
			{
				if (where.Length > 0)
					where += " and ";
				else
					where += " where ";
				where = where +" id  <="+bk.endChapter.ToString();
			}

			sql += where;
			
			// Sorting puts all rows of a Bible book together, so the name test below starts one
			// node for each book.
			if (bk.BookType == bookType.BIBLE && bk.isSingleChapter == false)
				sql += " order by id, chapter ";

			DataSet ds = data.getDataSet(sql);
			string lastName = "";
			int lastNode     = -1;
			books.Clear();
			Book bk2 = new Book();

			int chap_id = 0;

			for (int ptr=0;ptr < ds.Tables[0].Rows.Count;ptr++)
			{
				DataRow row = ds.Tables[0].Rows[ptr];
				// A volume that is not a Bible gets a node for every row. BookId is lastNode+1,
				// which equals the index of the new node in the tree.
				if (bk.BookType != bookType.BIBLE 
					|| !(row["name"].ToString().Equals(lastName)))
				{
					lastName = row["name"].ToString();
					int idx = bindTree.Nodes.Add(new System.Windows.Forms.TreeNode(lastName));
					bk2 = new Book();
					bk2.init();
					bk2.nodeStartCount = chap_id;
					bk2.volId = book_id;
					bk2.BookId = lastNode+1;
					bk2.BookName = lastName;
					bk2.LongName = lastName;
					bk2.typeOf   = bk.BookType;
					books.Add(bk2);
					bindTree.Nodes[idx].ImageIndex = 1;
					bindTree.Nodes[idx].SelectedImageIndex = 1;
					chap_id = 0;
					lastNode ++;
				}

				// we add all 66 books for bible
				// we add subchapters for Chapter Books
				// we do not add subchapters for single chapters in Chapter Books
				//    these shown as toplevels nodes
				if (bk.BookType == bookType.BIBLE && bk.isSingleChapter == false)
				{
					treeLabel = "";
					treeLabel = row["name"].ToString() + " Chapter: "+row["chapter"].ToString();
					chapter aChapter = new chapter();
					aChapter.bookId = book_id;
					// nodeID is the chapter's index among its book's child nodes, counted from 0
					// again for each book.
					aChapter.nodeID = chap_id;
					aChapter.BookName = row["name"].ToString();
					aChapter.chapterId = (int)row["chapter"];
					aChapter.LongName = treeLabel;
					aChapter.typeOf   = bk.BookType;
					bk2.bookChapters.Add(aChapter);
					int idx2 = bindTree.Nodes[lastNode].Nodes.Add(new System.Windows.Forms.TreeNode(treeLabel));
					bindTree.Nodes[lastNode].Nodes[idx2].ImageIndex = 1;
					bindTree.Nodes[lastNode].Nodes[idx2].SelectedImageIndex = 1;
					chap_id ++;
				}
			}
			bindTree.EndUpdate();
		}

		public CData data
		{
			get
			{
				return m_data;
			}
		}

		/// <summary>
		/// idx is a top-level node index; each node and its Book are added together after both
		/// lists are cleared, so the indices match.
		/// </summary>
		public Book getBook(int idx)
		{
			return (Book)books[idx];
		}

		public Volume getVolume(int idx)
		{
			return (Volume)texts[idx];
		}
	}
}
