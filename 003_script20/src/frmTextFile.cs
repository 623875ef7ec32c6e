using scriptLib;

namespace script2_0
{
	/// <summary>The text file window (its issue fills it).</summary>
	public class frmTextFile : frmBase
	{
		protected scriptRTB m_text = new scriptRTB();
		protected CTextFile m_file;

		public frmTextFile(CApplication pApp) : base(pApp, WindowType.WINTYPE_TEXT)
		{
			m_file = new CTextFile(pApp, this);
		}

		public scriptRTB getDisplayText { get { return m_text; } }
		public CTextFile getTextFile { get { return m_file; } }
		public void replace() { }
		public void loadDocOnOpen(string path) { }
		public void launchEditor() { }
	}
}
