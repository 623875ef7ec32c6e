using System.Windows.Forms;
using System.Drawing;

namespace script2_0
{
	/// <summary>
	/// Description of IRichTextToHTML.
	/// </summary>
	interface  IRichTextToHTML
	{
		/// <summary>
		/// Copies rich text into the target box as HTML; minFont and deleteBreaks control the
		/// output.
		/// </summary>
		void convertToHTML( RichTextBox ptrRTB,  RichTextBox ptrTarget, bool deleteBreaks,int minFont,bool isPlus);
		//override to prep for publishing
		string prepText(string textIn, string replVal, string replWithVal);

		string setFontValues( RichTextBox rtb);

		/// <summary>
		/// closeTag picks between the opening and closing form of the tag.
		/// </summary>
		string getFontTag( Font font, Color sColor, bool closeTag);

	}
}
