using scriptLib;

namespace script2_0
{
	/// <summary>The HTML editor window (its issue fills it).</summary>
	public class frmHtmlEdit : frmBase
	{
		protected scriptRTB m_text = new scriptRTB();

		public frmHtmlEdit(CApplication pApp) : base(pApp, WindowType.WINTYPE_HYPERTEXT)
		{
		}

		public scriptRTB getDisplayText { get { return m_text; } }
		public void startConversion() { }
		public void previewBrowser() { }
	}
}
