/*
 * Shows a fixed About dialog, with the program's name and summary above an OK button that closes
 * it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace script2_0
{
	/// <summary>
	/// Scriptorium > About: the program's name and parts, closed with OK.
	/// </summary>
	public class frmAboutBox : Form
	{
		public frmAboutBox()
		{
			Label about = new Label();
			about.Text = "Scriptorium\r\n\r\nScripture, digital books, text and hypertext documents, " +
				"a browser and a bibliography, with plug-in references and modules.";
			about.Dock = DockStyle.Fill;
			about.TextAlign = ContentAlignment.MiddleCenter;
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.Dock = DockStyle.Bottom;
			// The label is added before the button, so the button's bottom dock is laid out first
			// and the label fills only the space above it.
			this.Controls.Add(about);
			this.Controls.Add(ok);
			this.AcceptButton = ok;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(360, 180);
			this.Text = "About Scriptorium";
		}
	}
}
