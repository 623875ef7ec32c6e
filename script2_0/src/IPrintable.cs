/*
 * Printing contract: save a document to a temp file, handle print pages, print, show dialog.
 */
using System.IO;
using System.Drawing.Printing;

namespace script2_0
{
	/// <summary>
	/// Description of IPrintable.
	/// </summary>
	interface IPrintable
	{
		 StreamReader savePrintDocToTemp(string ext);

		 void PrintPage(object sender, PrintPageEventArgs e);
		 void PrintDocument( );

		 void showPrintDialog();

	}
}
