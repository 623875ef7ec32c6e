using System.Windows.Forms;
using scriptLib;

namespace script2_0
{
	/// <summary>The Scripture window (its issue fills it).</summary>
	public class frmScripture : frmBase
	{
		public TreeView ScriptTree = new TreeView();
		public TreeView resultsTree = new TreeView();
		public TreeView codexResultTree = new TreeView();
		public bool SelectMode;
		public bool isLinked;
		public bool isLoadLists;
		public bool pluginLoaded;
		public bool BookMarkEnable;
		public string labelBookmarks;
		public string labelSearch;
		public int setNavTabIndex;
		protected scriptRTB m_text = new scriptRTB();
		protected CBookController m_controller;
		protected CScripture m_scripture;

		public frmScripture(CApplication pApp, Volume vol) : base(pApp, WindowType.WINTYPE_SCRIPTURE)
		{
			m_scripture = new CScripture(pApp, this);
			m_controller = new CBookController(pApp, ScriptTree, this, vol);
		}

		public scriptRTB getDisplayText { get { return m_text; } }
		public CBookController getController { get { return m_controller; } }
		public CScripture getScripture { get { return m_scripture; } }
		public void setSelectedVerse() { }
		public void searchSelected() { }
		public void BookMark() { }
		public void deleteBookMark() { }
		public void saveAnnote() { }
		public void loadContext() { }
		public void openPlugin(int idx) { }
		public void switchOrientation() { }
		public void toggleRefPane() { }
		public void rebuildContext() { }
		public void setCaptions(string book, string caption) { }
		public void searchEnable() { }
		public void clearSearch() { }
		public void setDictionary() { }
	}
}
