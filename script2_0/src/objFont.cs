/*
 * Font entry with its bound object id, index, names, color string and bold flag.
 */
using System.Drawing;

namespace script2_0
{
	/// <summary>
	/// Description of UICusomization.
	/// </summary>
	public struct objFont
	{
		public Font font;
		public int bind_obj_ID;
		public int IDX;
		public string nameOf;
		public string displayName;
		public string color;
		public bool isBold;
	}
}
