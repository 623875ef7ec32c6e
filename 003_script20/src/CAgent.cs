using script2_0;

namespace Tools
{
	/// <summary>Passes a search on to the linked Scripture windows (its issue fills it).</summary>
	public class CAgent
	{
		protected CApplication m_app;

		public CAgent(CApplication pApp)
		{
			m_app = pApp;
		}

		public void slavedSearch(frmScripture pMaster, string searchText) { }
		public void slavedClearSearch(frmScripture pMaster) { }
	}
}
