using System.Collections;
using System.Windows.Forms;
using script2_0;

namespace Tools
{
	/// <summary>Passes a search in one Scripture window on to the other linked Scripture windows.</summary>
	public class CAgent
	{
		protected CApplication m_app;

		public CAgent(CApplication pApp)
		{
			m_app = pApp;
		}

		/// <summary>
		/// Runs the same search in every other open Scripture window that is linked, or in all of
		/// them when the main window links every search; each runs it as a slave, which writes no
		/// history.
		/// </summary>
		public void slavedSearch(frmScripture pMaster, string searchText)
		{
			foreach (frmScripture frm in linkedWindows(pMaster))
			{
				frm.getSearch.isSlave = true;
				frm.runSearch(searchText);
				frm.getSearch.isSlave = false;
			}
		}

		/// <summary>Clears the search in the same windows.</summary>
		public void slavedClearSearch(frmScripture pMaster)
		{
			foreach (frmScripture frm in linkedWindows(pMaster))
				frm.clearSearch();
		}

		protected ArrayList linkedWindows(frmScripture pMaster)
		{
			ArrayList linked = new ArrayList();
			foreach (Form child in m_app.mainWindow.MdiChildren)
			{
				frmScripture frm = child as frmScripture;
				if (frm != null && frm != pMaster && !frm.FormIsClosing && (frm.isLinked || m_app.mainWindow.linkAllSearch))
					linked.Add(frm);
			}
			return linked;
		}
	}
}
