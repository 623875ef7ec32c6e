using System.Windows.Forms;

namespace script2_0
{
	/// <summary>The options window (its issue fills it).</summary>
	public class fProperties : Form
	{
		public fProperties(CApplication pApp)
		{
		}
	}
}
