using System.Drawing;
using System.Windows.Forms;

namespace script2_0
{
	/// <summary>
	/// The splash screen CApplication shows while it starts; the main window closes it once it is up.
	/// </summary>
	public class fSplash : Form
	{
		public fSplash()
		{
			Label title = new Label();
			title.Text = "Scriptorium\r\n\r\nLoading...";
			title.Font = new Font("Times New Roman", 20, FontStyle.Bold);
			title.TextAlign = ContentAlignment.MiddleCenter;
			title.Dock = DockStyle.Fill;
			this.Controls.Add(title);
			this.FormBorderStyle = FormBorderStyle.None;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ClientSize = new Size(400, 200);
			this.ShowInTaskbar = false;
			this.Text = "Scriptorium";
		}
	}
}
