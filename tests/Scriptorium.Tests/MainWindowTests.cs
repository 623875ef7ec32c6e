using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using script2_0;
using scriptLib;
using Xunit;
using static Scriptorium.Tests.TestProgram;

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

			// Volumes and digital books are separate submenus, each listed in load order.
			MenuItem scripture = program.MenuItems[0];
			Assert.Equal(new[] { "King James Bible", "Aesop's Fables", "Prayers" }, Texts(scripture));
			MenuItem books = program.MenuItems[1];
			Assert.Equal(new[] { "Poor Richard's Sayings", "The Imitation of Christ" }, Texts(books));
			app.mainWindow.Close();

			// A module file that holds no module is passed over, whichever file is read first.
			string broken = Path.Combine(Application.StartupPath, "broken.smd");
			// An empty module file in the startup folder. The finally block removes it so later
			// tests never load it.
			File.WriteAllText(broken, "");
			try
			{
				app = TestProgram.Restart();
				Assert.Equal(new[] { "King James Bible", "Aesop's Fables", "Prayers" }, Texts(app.mainWindow.Menu.MenuItems[0].MenuItems[0]));
				CModules modules = new CModules(app);
				ArrayList texts = new ArrayList();
				// Only the one readable module is counted; the empty file adds nothing.
				Assert.Equal(1, modules.loadModules(ref texts));
				Assert.Equal("Prayers", ((module)Assert.Single(modules.m_loadedModules)).ModuleTitle);
				app.mainWindow.Close();
			}
			finally
			{
				File.Delete(broken);
			}
		}

		[Fact]
		public void WindowsMenuActivatesArrangesAndFollowsTheOpenWindows()
		{
			CApplication app = TestProgram.Start();
			frmMainWin main = app.mainWindow;
			Assert.Empty(Texts(Item(main.Menu, "Windows")));
			Form bib = main.opFormFactory(bookType.BIBLIOGRAPHY, -1);
			Form doc = main.opFormFactory(bookType.DOCUMENT, 0);
			// Lets the Windows menu update for the two new windows before it is read.
			Application.DoEvents();
			// Window titles come first, trimmed, then a separator and the four arrange commands.
			Assert.Equal(new[] { bib.Text.Trim(), doc.Text.Trim(), "-", "Cascade Windows", "Tile Horizontally", "Tile Vertically", "Arrange Icons" },
				Texts(Item(main.Menu, "Windows")));

			// Each entry activates its own window, through the menu built for the window active then.
			Assert.Same(doc, main.ActiveMdiChild);
			Item(main.Menu, "Windows").MenuItems[0].PerformClick();
			Assert.Same(bib, main.ActiveMdiChild);
			Item(main.Menu, "Windows").MenuItems[1].PerformClick();
			Assert.Same(doc, main.ActiveMdiChild);
			// A window clicked comes to the front and is activated; the menu becomes its own.
			bib.BringToFront();
			// OnActivated is protected, so reflection raises the activation a real click would.
			typeof(Form).GetMethod("OnActivated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(bib, new object[] { System.EventArgs.Empty });
			Assert.NotNull(Item(main.Menu, "Bibliography"));

			Item(Item(main.Menu, "Windows"), "Tile Vertically").PerformClick();
			Assert.Equal(bib.Top, doc.Top);
			Assert.True(bib.Right <= doc.Left || doc.Right <= bib.Left);
			Item(Item(main.Menu, "Windows"), "Tile Horizontally").PerformClick();
			Assert.Equal(bib.Left, doc.Left);
			Assert.True(bib.Bottom <= doc.Top || doc.Bottom <= bib.Top);
			Item(Item(main.Menu, "Windows"), "Cascade Windows").PerformClick();
			Assert.True(bib.Bounds.IntersectsWith(doc.Bounds));
			Assert.NotEqual(bib.Location, doc.Location);

			// A closed window leaves the menu; with none open it is empty.
			doc.Close();
			Application.DoEvents();
			// One window entry, the separator and the four commands: 1 + 1 + 4 = 6.
			Assert.Equal(6, Item(main.Menu, "Windows").MenuItems.Count);
			bib.Close();
			Application.DoEvents();
			Assert.Empty(Texts(Item(main.Menu, "Windows")));
			main.Close();
		}

		[Fact]
		public void HistoryMenuShowsEveryEntryOfThePreviousRun()
		{
			CApplication app = TestProgram.Start();
			Assert.Equal(new[] { "There are no items in History" }, HistoryMenu(app, "Recent Files"));
			app.getHistoryMgr.addToHistory(historyType.DOCUMENT_OPEN, "first.txt");
			app.getHistoryMgr.addToHistory(historyType.DOCUMENT_OPEN, "second.txt");
			// A browser entry goes to Browser History, not Recent Files.
			app.getHistoryMgr.addToHistory(historyType.BROWSER_NAV, "http://localhost/base.htm");
			app.mainWindow.Close();

			app = TestProgram.Restart();
			// The newest entry is listed first.
			Assert.Equal(new[] { "second.txt", "first.txt" }, HistoryMenu(app, "Recent Files"));
			Assert.Equal(new[] { "http://localhost/base.htm" }, HistoryMenu(app, "Browser History"));
			app.mainWindow.Close();
		}

		[Fact]
		public void ExitAsksAndCancelKeepsTheProgramRunning()
		{
			CApplication app = TestProgram.Start();
			TestProgram.Answer(DialogResult.Cancel);
			Item(Item(app.mainWindow.Menu, "Program"), "Exit Scriptorium").PerformClick();
			Assert.True(app.mainWindow.Visible);

			TestProgram.Answer(DialogResult.OK);
			Item(Item(app.mainWindow.Menu, "Program"), "Exit Scriptorium").PerformClick();
			Assert.True(app.mainWindow.IsDisposed);
		}

		[Fact]
		public void OptionsSaveAFontAndASettingForTheNextRunAndClearAHistoryList()
		{
			CApplication app = TestProgram.Start();
			app.getHistoryMgr.addToHistory(historyType.DOCUMENT_OPEN, "first.txt");
			// The second installed family is used; the next assertion makes sure it differs from
			// the current face.
			string face = FontFamily.Families[1].Name;
			Assert.NotEqual(face, app.getUi.getFont(fontType.MAIN_DOC).font.Name);
			// PerformClick on Options blocks while the dialog is modal. A timer drives the dialog
			// from inside that loop and stops itself once it has found it.
			Timer timer = new Timer();
			timer.Tick += delegate
			{
				foreach (Form dialog in Application.OpenForms)
				{
					if (!(dialog is fProperties)) continue;
					timer.Stop();
					Named<ListBox>(dialog, "lstFonts").SelectedIndex = fontType.MAIN_DOC;
					Named<ComboBox>(dialog, "cboFace").SelectedItem = face;
					// A size typed, taken by the next change, then typed again with one key.
					Named<NumericUpDown>(dialog, "numSize").Text = "16";
					Named<CheckBox>(dialog, "chkBold").Checked = true;
					Named<NumericUpDown>(dialog, "numSize").Text = "9";
					Named<Control>(dialog, "cboColor").Text = "DarkRed";
					// Index 3, counted from zero, is the fourth parameter.
					Named<Control>(dialog, "txtParam3").Text = "1";
					Named<ComboBox>(dialog, "cboHistory").SelectedItem = "Recent Files";
					Named<Button>(dialog, "btnClear").PerformClick();
					Named<Button>(dialog, "btnOK").PerformClick();
					return;
				}
			};
			timer.Start();
			Item(Item(app.mainWindow.Menu, "Program"), "Options").PerformClick();
			Assert.Equal(new[] { "There are no items in History" }, HistoryMenu(app, "Recent Files"));
			app.mainWindow.Close();

			app = TestProgram.Restart();
			objFont font = app.getUi.getFont(fontType.MAIN_DOC);
			Assert.Equal(face, font.font.Name);
			// The later typed size wins over the first.
			Assert.Equal(9, font.font.Size);
			Assert.True(font.font.Bold);
			Assert.Equal("DarkRed", font.color);
			// "Chain Search", the fourth parameter, links every search.
			Assert.True(app.mainWindow.linkAllSearch);
			Assert.Equal(new[] { "There are no items in History" }, HistoryMenu(app, "Recent Files"));
			app.mainWindow.Close();
		}

		static string[] HistoryMenu(CApplication app, string list)
		{
			return Texts(Item(Item(app.mainWindow.Menu, "History"), list));
		}

		static string[] Texts(Menu menu)
		{
			string[] texts = new string[menu.MenuItems.Count];
			for (int i = 0; i < texts.Length; i++) texts[i] = menu.MenuItems[i].Text;
			return texts;
		}
	}
}
