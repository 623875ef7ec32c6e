using System;
using System.Windows.Forms;

namespace selraTra
{
	/// <summary>The book builder's window and start (its issue fills it).</summary>
	public class frmBookBuilder : Form
	{
		public string connString = "Provider=Microsoft.Jet.OLEDB.4.0;User ID=;Data Source=exegesis.mdb;";
		public CheckBox chkDontDrop = new CheckBox();
		public CheckBox checkBox1 = new CheckBox();
		public CheckBox checkBox2 = new CheckBox();
		public TextBox textBox2 = new TextBox();
		public TextBox textBox4 = new TextBox();
		public TextBox tPageName = new TextBox();
		public TextBox tPageMarker = new TextBox();
		public RichTextBox richTextBox1 = new RichTextBox();
		public OpenFileDialog openFileDialog1 = new OpenFileDialog();
		public int pageId;
		protected CBookController m_controller;
		protected CDigitalBook m_bookOp;

		public frmBookBuilder()
		{
			this.Text = "Book Builder";
		}

		[STAThread]
		static void Main()
		{
			Application.Run(new frmBookBuilder());
		}

		public CBookController controller { get { return m_controller; } }
		public CDigitalBook getBookOp { get { return m_bookOp; } }
		public void cntPages() { }
	}
}
