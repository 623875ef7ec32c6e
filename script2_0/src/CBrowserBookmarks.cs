using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using scriptLib;

namespace script2_0
{
	/// <summary>
	/// The browser's bookmarks, uri rows of the BrowserBookmarks table in the main database. It is
	/// the browser window's document, of type WWW, which gives the window the Browser menu.
	/// </summary>
	public class CBrowserBookmarks : CObjBase
	{
		protected ArrayList m_uris;

		public CBrowserBookmarks(CApplication pApp, frmBase pForm)
			: base(pApp, pForm)
		{
			documentType = bookType.WWW;
			m_uris = new ArrayList();
			this.load();
		}

		/// <summary>Reads the bookmarks again, in the order they were added.</summary>
		public void load()
		{
			m_uris.Clear();
			DataSet ds = m_app.getLocalData.getDataSet("select id, address, name, description from BrowserBookmarks order by id");
			foreach(DataRow row in ds.Tables[0].Rows)
			{
				uri pUri = new uri();
				pUri.id = (int)row["id"];
				pUri.address = row["address"].ToString();
				pUri.uriName = row["name"].ToString();
				pUri.description = row["description"].ToString();
				m_uris.Add(pUri);
			}
		}

		/// <summary>Stores a bookmark and reads the list again, so it holds the new row's id.</summary>
		public void add(string address, string name, string description)
		{
			m_app.getLocalData.exeCommand("insert into BrowserBookmarks (address, name, description) values (?, ?, ?)",
				address, name, description);
			this.load();
		}

		/// <summary>
		/// The bookmark at this position; a position out of range gives a blank uri with id -1
		/// rather than throwing.
		/// </summary>
		public uri geturi(int idx)
		{
			uri pUri = new uri();
			pUri.id = -1;
			if (idx >= 0 && idx < m_uris.Count)
				pUri = (uri)m_uris[idx];
			return pUri;
		}

		/// <summary>Lists the bookmarks' names, in the order geturi counts them.</summary>
		public void bindList(ListBox pListBox)
		{
			pListBox.Items.Clear();
			foreach(uri pUri in m_uris)
			{
				pListBox.Items.Add(pUri.uriName);
			}
		}
	}
}
