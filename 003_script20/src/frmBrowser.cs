using scriptLib;

namespace script2_0
{
	/// <summary>The browser window (its issue fills it).</summary>
	public class frmBrowser : frmBase
	{
		public frmBrowser(CApplication pApp) : base(pApp, WindowType.WINTYPE_BROWSER)
		{
		}

		public CBrowserBookmarks getBookmarks { get { return null; } }
		public void navigateURL(string url) { }
		public void putPageTextToDoc() { }
		public void saveInnerText() { }
	}

	/// <summary>The browser's bookmarks (its issue fills it).</summary>
	public class CBrowserBookmarks
	{
		public uri geturi(int idx) { return new uri(); }
	}
}
