using System.Windows.Forms;

namespace script2_0
{
	/// <summary>
	/// The rich text box of the document windows. setPaintOff false stops its painting while the
	/// text is rebuilt; true paints it again.
	/// </summary>
	public class scriptRTB : RichTextBox
	{
		private const int WM_PAINT = 0x000F;
		private bool m_paint = true;

		public bool setPaintOff
		{
			get { return m_paint; }
			set
			{
				m_paint = value;
				if (m_paint) this.Invalidate();
			}
		}

		/// <summary>
		/// Find selects the match it finds, as the Windows rich text box does (Mono's only returns
		/// its position); the search code steps on from the selection.
		/// </summary>
		public new int Find(string str, int start, RichTextBoxFinds options)
		{
			return Find(str, start, -1, options);
		}

		public new int Find(string str, int start, int end, RichTextBoxFinds options)
		{
			int at = base.Find(str, start, end, options);
			if (at != -1) Select(at, str.Length);
			return at;
		}

		protected override void WndProc(ref Message m)
		{
			if (m.Msg == WM_PAINT && !m_paint) return;
			base.WndProc(ref m);
		}
	}
}
