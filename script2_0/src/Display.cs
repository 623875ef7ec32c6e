/*
 * Holds one display setup: default and current fonts, colors, two integer ids and a form.
 */
using System.Drawing;
using System.Windows.Forms;

namespace script2_0
{
	/// <summary>
	/// Description of Display.
	/// </summary>
	public struct Display
	{
		public Font defaultFont;
		public Font currentFont;
		public Color backColor;
		public Color foreColor;
		public int object_id;
		public int IDX;
		public Form frm;
	}
}
