using System.Windows.Forms;

namespace script2_0
{
	/// <summary>
	/// The rich text box of the document windows. setPaintOn false stops its painting while the
	/// text is rebuilt; true paints it again.
	/// </summary>
	public class scriptRTB : RichTextBox
	{
		private const int WM_PAINT = 0x000F;
		private bool m_paint = true;

		public bool setPaintOn
		{
			get { return m_paint; }
			set
			{
				m_paint = value;
				if (m_paint) this.Invalidate();
			}
		}

		/// <summary>
		/// Mono's Find returns where the text is but leaves the selection where it was; as on
		/// Windows, the text found is selected.
		/// </summary>
		public new int Find(string str, int start, int end, RichTextBoxFinds options)
		{
			int at = base.Find(str, start, end, options);
			if (at >= 0) this.Select(at, str.Length);
			return at;
		}

		public new int Find(string str) { return Find(str, 0, -1, RichTextBoxFinds.None); }

		public new int Find(string str, int start, RichTextBoxFinds options) { return Find(str, start, -1, options); }

		protected override void WndProc(ref Message m)
		{
			if (m.Msg == WM_PAINT && !m_paint) return;
			base.WndProc(ref m);
		}
	}
}
