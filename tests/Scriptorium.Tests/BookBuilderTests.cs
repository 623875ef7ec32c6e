using System.Collections;
using System.IO;
using System.Windows.Forms;
using selraTra;
using Xunit;
using static Scriptorium.Tests.TestProgram;

namespace Scriptorium.Tests
{
	public class BookBuilderTests
	{
		[Fact]
		public void ConnectListsVolumesTheirTreeAndDigitalBooks()
		{
			frmBookBuilder win = Open();
			TreeView tree = Named<TreeView>(win, "bookTree");
			Assert.Equal(new[] { "King James Bible", "Aesop's Fables" }, Volumes(win));
			Assert.Equal(new[] { "Genesis", "Ruth", "John" }, Names(tree.Nodes));
			Assert.Equal(new[] { "Genesis Chapter: 1", "Genesis Chapter: 2" }, Names(tree.Nodes[0].Nodes));
			Assert.Equal(new[] { "Poor Richard's Sayings", "The Imitation of Christ" }, Names(Named<TreeView>(win, "digitalTree").Nodes));
			Assert.Equal(2, Named<CheckedListBox>(win, "lstBooks").CheckedItems.Count);

			// A string naming no database leaves the window on the one it has.
			Named<TextBox>(win, "tConnString").Text = win.connString.Replace("exegesis.mdb", "missing.mdb");
			TestProgram.Answer(DialogResult.OK);
			Click(win, "btnConnect");
			Assert.Equal(2, Volumes(win).Length);

			// Another database, where the Bible volume is gone and the Imitation is not active.
			File.Copy("exegesis.mdb", "other.mdb");
			string other = win.connString.Replace("exegesis.mdb", "other.mdb");
			new CData(other).exeCommand("delete from Texts where id=1");
			new CData(other).exeCommand("update DigitalTexts set active=0 where id=2");
			Named<TextBox>(win, "tConnString").Text = other;
			Click(win, "btnConnect");
			Assert.Equal(new[] { "Aesop's Fables" }, Volumes(win));
			Assert.Equal(new[] { "The Fox and the Grapes", "The Wolf and the Lamb", "The Lion and the Mouse" }, Names(tree.Nodes));
			Assert.Equal(new object[] { "Poor Richard's Sayings" }, new ArrayList(Named<CheckedListBox>(win, "lstBooks").CheckedItems).ToArray());
			Assert.Equal(other, win.connString);
			win.Close();
		}

		[Fact]
		public void ImportKeepsSkippedSegmentsAsNotesAndDontDropAppends()
		{
			frmBookBuilder win = Open();
			string file = Path.GetFullPath("book.txt");
			// The segment that starts with the skip character is the last one, with no marker after it.
			File.WriteAllLines(file, new[] { "Alpha one", "Alpha two", "~~~", "Beta", "~~~", "", "Gamma", "~~~", "#Note on gamma" });
			string[] names = { "Test: Page 1", "Test: Page 2", "Test: Page 3", "Appended Text: Notes" };
			string[] texts = { "Alpha one\rAlpha two\r", "Beta\r", "Gamma\r", "#Note on gamma\r\r" };
			win.textBox2.Text = "dbook_imitation";
			win.tPageName.Text = "Test";
			win.tPageMarker.Text = "~~~";
			win.textBox4.Text = "#";
			win.checkBox1.Checked = true;
			win.checkBox2.Checked = true;
			Named<TextBox>(win, "tFileName").Text = file;
			Click(win, "btnImport");
			Assert.Equal("4 pages", Named<Label>(win, "lblPages").Text);
			AssertPages(win, names, texts);

			// Without a typed path, Import asks for the file; the pages go after the others.
			win.chkDontDrop.Checked = true;
			Named<TextBox>(win, "tFileName").Text = "";
			TestProgram.AnswerFile(file);
			Click(win, "btnImport");
			Assert.Equal("8 pages", Named<Label>(win, "lblPages").Text);
			AssertPages(win, Twice(names), Twice(texts));
			win.Close();
		}

		[Fact]
		public void PageNavigationStopsAtBothEnds()
		{
			frmBookBuilder win = OpenOnPage(1);
			Assert.Equal("Lost time is never found again.", win.richTextBox1.Text);
			string first = "Early to bed and early to rise, makes a man healthy, wealthy and wise.";
			string last = "Early morning hath gold in its mouth.";
			AssertNav(win, "btnPrev", 1, first);
			AssertNav(win, "btnPrev", 1, first);
			AssertNav(win, "btnNext", 2, "Lost time is never found again.");
			AssertNav(win, "btnLast", 4, last);
			AssertNav(win, "btnNext", 4, last);
			AssertNav(win, "btnPrev", 3, "Well done is better than well said.");
			AssertNav(win, "btnFirst", 1, first);
			win.Close();
		}

		[Fact]
		public void SavedPageReadsBackHereAndInTheMainProgram()
		{
			frmBookBuilder win = OpenOnPage(2);
			// Open File loads a file into the text box; Save Page stores it as the page's text.
			File.WriteAllText("page.txt", "Edited page");
			TestProgram.AnswerFile(Path.GetFullPath("page.txt"));
			Click(win, "btnOpen");
			Click(win, "btnSave");
			AssertNav(win, "btnNext", 4, "Early morning hath gold in its mouth.");
			AssertNav(win, "btnPrev", 3, "Edited page");

			script2_0.CApplication app = TestProgram.Restart();
			Assert.Equal("Edited page", app.getLocalData.getDataSet("select [text] from dbook_richard where num=3").Tables[0].Rows[0][0]);
			app.mainWindow.Close();

			// Save Page says so when the page is not stored, here because its table was dropped meanwhile.
			Assert.Equal(0, new CData(win.connString).exeCommand("drop table dbook_richard"));
			TestProgram.Answer(DialogResult.OK);
			Click(win, "btnSave");
			Assert.Equal("Save Page", TestProgram.Answered);
			win.Close();
		}

		static frmBookBuilder Open()
		{
			TestProgram.FreshFolder();
			frmBookBuilder win = new frmBookBuilder();
			win.Show();
			Application.DoEvents();
			return win;
		}

		/// <summary>Opens the window on this page of Poor Richard's Sayings, the first digital book.</summary>
		static frmBookBuilder OpenOnPage(int node)
		{
			frmBookBuilder win = Open();
			TreeView pages = ChooseBook(win, 0);
			pages.SelectedNode = pages.Nodes[node];
			return win;
		}

		/// <summary>Chooses the digital book at this place of the list; returns the list of its pages.</summary>
		static TreeView ChooseBook(frmBookBuilder win, int book)
		{
			Named<TreeView>(win, "digitalTree").SelectedNode = Named<TreeView>(win, "digitalTree").Nodes[book];
			return Named<TreeView>(win, "pageTree");
		}

		static void Click(Form win, string name)
		{
			Named<Button>(win, name).PerformClick();
		}

		static void AssertNav(frmBookBuilder win, string button, int page, string text)
		{
			Click(win, button);
			Assert.Equal(page, win.pageId);
			Assert.Equal(text, win.richTextBox1.Text);
		}

		/// <summary>The Imitation's pages, as the window lists and shows them, and its pageCount.</summary>
		static void AssertPages(frmBookBuilder win, string[] names, string[] texts)
		{
			TreeView pages = ChooseBook(win, 1);
			Assert.Equal(names, Names(pages.Nodes));
			for (int i = 0; i < texts.Length; i++)
			{
				pages.SelectedNode = pages.Nodes[i];
				Assert.Equal(texts[i], win.richTextBox1.Text);
			}
			Assert.Equal(names.Length, win.getBookOp.findBook(2).pageCount);
		}

		static string[] Twice(string[] items)
		{
			string[] both = new string[items.Length * 2];
			items.CopyTo(both, 0);
			items.CopyTo(both, items.Length);
			return both;
		}

		static string[] Volumes(frmBookBuilder win)
		{
			ComboBox volumes = Named<ComboBox>(win, "cboVolumes");
			string[] names = new string[volumes.Items.Count];
			volumes.Items.CopyTo(names, 0);
			return names;
		}

		static string[] Names(TreeNodeCollection nodes)
		{
			string[] names = new string[nodes.Count];
			for (int i = 0; i < names.Length; i++) names[i] = nodes[i].Text;
			return names;
		}
	}
}
