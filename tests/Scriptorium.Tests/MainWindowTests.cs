using System.Windows.Forms;
using script2_0;
using Xunit;

namespace Scriptorium.Tests
{
	public class MainWindowTests
	{
		[Fact]
		public void ProgramMenuListsTheVolumesAndDigitalBooks()
		{
			CApplication app = TestProgram.Start();
			MenuItem program = app.mainWindow.Menu.MenuItems[0];
			Assert.Equal("Program", program.Text);

			MenuItem scripture = program.MenuItems[0];
			Assert.Equal(new[] { "King James Bible", "Aesop's Fables", "Prayers" }, Texts(scripture));
			MenuItem books = program.MenuItems[1];
			Assert.Equal(new[] { "Poor Richard's Sayings", "The Imitation of Christ" }, Texts(books));
			app.mainWindow.Close();
		}

		static string[] Texts(MenuItem menu)
		{
			string[] texts = new string[menu.MenuItems.Count];
			for (int i = 0; i < texts.Length; i++) texts[i] = menu.MenuItems[i].Text;
			return texts;
		}
	}
}
