using scriptLib;

namespace script2_0
{
	/// <summary>The digital book window (its issue fills it).</summary>
	public class frmBook : frmBase
	{
		protected scriptRTB m_text = new scriptRTB();
		protected CDigitalBook m_book;

		public frmBook(CApplication pApp, DigitalBook book) : base(pApp, WindowType.WINTYPE_DIGITALBOOK)
		{
		}

		public scriptRTB getDisplayText { get { return m_text; } }
		public CDigitalBook getBook { get { return m_book; } }
		public void searchSelected() { }
		public void BookMark() { }
		public void deleteBookMark() { }
		public void saveAnnote() { }
	}

	/// <summary>The digital book's page navigator (its issue fills it).</summary>
	public class CDigitalBook
	{
		public int bookID;
		public DigitalBook findBook(int id) { return new DigitalBook(); }
	}
}
