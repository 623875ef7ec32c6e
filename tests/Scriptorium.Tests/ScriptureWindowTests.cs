/*
 * Opens Scripture windows through the main window's loadScript and checks how a volume is laid out
 * in the tree and shown as text. In a fresh folder, volume 0 is a Bible with books and chapters,
 * volume 1 a set of texts without chapters, and volume 2 a module read from its own file. One test
 * adds a Texts row for a volume whose tables are missing, to check that a failed open leaves the
 * program usable. Open is the shared entry point that the other test classes use.
 */
using System.Drawing;
using System.Windows.Forms;
using script2_0;
using scriptLib;
using Xunit;
using static Scriptorium.Tests.TestProgram;

namespace Scriptorium.Tests
{
	public class ScriptureWindowTests
	{
		public static frmScripture Open(CApplication app, int volume)
		{
			// loadScript takes the volume's index and its result is cast to frmScripture; DoEvents
			// lets the window load its tree and first chapter.
			frmScripture frm = (frmScripture)app.mainWindow.loadScript(volume);
			Application.DoEvents();
			return frm;
		}

		[Fact]
		public void OpeningTheBibleListsItsBooksAndReadsAChapter()
		{
			CApplication app = TestProgram.Start();
			frmScripture frm = Open(app, 0);
			TreeView tree = frm.ScriptTree;
			Assert.Equal(new[] { "Genesis", "Ruth", "John" }, new[] { tree.Nodes[0].Text, tree.Nodes[1].Text, tree.Nodes[2].Text });
			// Chapter nodes read 'Book Chapter: n', while verse tags in the text read 'Book:
			// chapter : verse' followed by three spaces.
			Assert.Equal("Genesis Chapter: 2", tree.Nodes[0].Nodes[1].Text);
			// The window opens on the first chapter.
			Assert.StartsWith("Genesis: 1 : 1   In the beginning God", frm.getDisplayText.Text);

			tree.SelectedNode = tree.Nodes[0].Nodes[1];
			Application.DoEvents();
			string text = frm.getDisplayText.Text;
			Assert.StartsWith("Genesis: 2 : 1   Thus the heavens", text);
			Assert.Contains("Genesis: 2 : 3   And God blessed the seventh day", text);
			Assert.Equal("King James Bible : Genesis Chapter 2", frm.Text);
			// records counts the verses loaded for the chapter shown, three for Genesis 2 in the
			// test data.
			Assert.Equal(3, frm.getScripture.records);

			// The verse tags are bold and dark red, the verse text is not.
			frm.getDisplayText.Select(text.IndexOf("Genesis: 2 : 2"), 14);
			Assert.True(frm.getDisplayText.SelectionFont.Bold);
			// Colours are compared as ARGB because the colour read from the selection is not the
			// named Color.DarkRed.
			Assert.Equal(Color.DarkRed.ToArgb(), frm.getDisplayText.SelectionColor.ToArgb());
			frm.getDisplayText.Select(text.IndexOf("Thus"), 4);
			Assert.False(frm.getDisplayText.SelectionFont.Bold);

			// The Scripture and Edit menus are the window's.
			Assert.Equal("Scripture", app.mainWindow.Menu.MenuItems[1].Text);
			Assert.Equal("Edit", app.mainWindow.Menu.MenuItems[2].Text);
			app.mainWindow.Close();
		}

		[Fact]
		public void AVolumeWhoseTablesAreMissingLeavesTheMainWindowUsable()
		{
			CApplication app = TestProgram.Start();
			// The new row names tables the database lacks; the main window is closed so the
			// restart reads the row with the other volumes.
			app.getLocalData.exeCommand("insert into Texts values (3, 'Lost Volume', 'lost_lines', 'lost_names', 1, -1, 2, 0)");
			app.mainWindow.Close();
			app = TestProgram.Restart();
			// Opening it raises a modal message, answered in advance; the window then has an empty
			// tree, the main window stays enabled and volume 0 still opens.
			TestProgram.Answer(DialogResult.OK);
			Assert.Empty(Open(app, 2).ScriptTree.Nodes);
			Assert.True(app.mainWindow.Enabled);
			Assert.StartsWith("Genesis: 1 : 1", Open(app, 0).getDisplayText.Text);
			app.mainWindow.Close();
		}

		[Fact]
		public void NavigationStopsAtTheEndsOfABookAndOfTheVolume()
		{
			CApplication app = TestProgram.Start();
			frmScripture frm = Open(app, 0);
			// At Genesis 1, Previous Chapter and Previous Book both leave the selection where it
			// is, as nothing comes before.
			Click(app, "Scripture", "Previous Chapter");
			Click(app, "Scripture", "Previous Book");
			Assert.Equal("Genesis Chapter: 1", frm.ScriptTree.SelectedNode.Text);

			Click(app, "Scripture", "Next Chapter");
			// The second Next Chapter starts at the last chapter of Genesis and does not cross
			// into Ruth.
			Click(app, "Scripture", "Next Chapter");
			Assert.Equal("Genesis Chapter: 2", frm.ScriptTree.SelectedNode.Text);
			Assert.StartsWith("Genesis: 2 : 1", frm.getDisplayText.Text);

			// Next Book goes to the first chapter of the next book.
			Click(app, "Scripture", "Next Book");
			Assert.Equal("Ruth Chapter: 1", frm.ScriptTree.SelectedNode.Text);
			Assert.StartsWith("Ruth: 1 : 1   Now it came to pass", frm.getDisplayText.Text);
			// Previous Chapter does not leave a book either: from Ruth 1 it stays put rather than
			// going back to Genesis 2.
			Click(app, "Scripture", "Previous Chapter");
			Assert.Equal("Ruth Chapter: 1", frm.ScriptTree.SelectedNode.Text);

			// From Ruth 1 the first Next Book reaches John 1; the second does nothing, as John is
			// the last book, so Next Chapter goes on to John 2.
			Click(app, "Scripture", "Next Book");
			Click(app, "Scripture", "Next Book");
			Click(app, "Scripture", "Next Chapter");
			Assert.Equal("John Chapter: 2", frm.ScriptTree.SelectedNode.Text);
			Assert.StartsWith("John: 2 : 1   And the third day", frm.getDisplayText.Text);
			// Collapse Tree leaves the chapter shown.
			Click(app, "Scripture", "Collapse Tree");
			Assert.False(frm.ScriptTree.Nodes[2].IsExpanded);
			Assert.StartsWith("John: 2 : 1   And the third day", frm.getDisplayText.Text);

			// Previous Book from John 2 goes to the first chapter of Ruth, not its last.
			Click(app, "Scripture", "Previous Book");
			Assert.Equal("Ruth Chapter: 1", frm.ScriptTree.SelectedNode.Text);
			app.mainWindow.Close();
		}

		[Fact]
		public void VolumesWithoutChaptersShowOneTextANode()
		{
			CApplication app = TestProgram.Start();
			frmScripture frm = Open(app, 1);
			// Volume 1 is typed BOOK, so its three texts are top-level nodes with no chapter
			// children.
			Assert.Equal(bookType.BOOK, frm.getScripture.documentType);
			Assert.Equal(3, frm.ScriptTree.Nodes.Count);
			Assert.Equal(0, frm.ScriptTree.Nodes[0].Nodes.Count);
			frm.ScriptTree.SelectedNode = frm.ScriptTree.Nodes[1];
			Application.DoEvents();
			Assert.StartsWith("   A Wolf, meeting with a Lamb", frm.getDisplayText.Text);
			Assert.Equal("Aesop's Fables : The Wolf and the Lamb", frm.Text);
			// Its menus are the Scripture ones, and Next Book moves through its texts.
			Click(app, "Scripture", "Next Book");
			Assert.Contains("A Lion was awakened", frm.getDisplayText.Text);

			// The module's volume is read from its own file.
			frm = Open(app, 2);
			Assert.Equal("The Lord's Prayer", frm.ScriptTree.Nodes[0].Text);
			Assert.Contains("Our Father which art in heaven", frm.getDisplayText.Text);
			app.mainWindow.Close();
		}
	}
}
