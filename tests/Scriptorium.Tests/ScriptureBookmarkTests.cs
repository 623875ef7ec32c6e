/*
 * Drives a running copy of the program through its menus to check bookmarks, selection mode and
 * verse context in a Scripture window. Each test starts the program on fresh data with
 * TestProgram.Start and opens volume 0 through ScriptureWindowTests.Open. It then acts by
 * selecting tree nodes and clicking menu items, pumping the message loop after each action so the
 * window's handlers run before the asserts. The bookmark test closes the main window and calls
 * TestProgram.Restart on the same working folder, so what it checks after that is what the program
 * kept on disk. Modal confirmations are answered ahead of time with TestProgram.Answer, before the
 * click that raises them.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using script2_0;
using Xunit;
using static Scriptorium.Tests.TestProgram;

namespace Scriptorium.Tests
{
	public class ScriptureBookmarkTests
	{
		/// <summary>
		/// Setting SelectedNode raises the tree's selection handlers; DoEvents lets the window
		/// finish the work they start before the caller inspects it.
		/// </summary>
		static void Show(TreeView tree, TreeNode node)
		{
			tree.SelectedNode = node;
			Application.DoEvents();
		}

		/// <summary>
		/// Shows the chapter, opens Edit &gt; Bookmark this Page, expects the empty note the window
		/// offers for a new bookmark, then types the note and saves it from the note box's own
		/// context menu; the bookmark goes to whatever chapter is shown, so Show must come first.
		/// </summary>
		static void BookMarkWithNote(CApplication app, frmScripture frm, TreeNode chapter, string note)
		{
			Show(frm.ScriptTree, chapter);
			Click(app, "Edit", "Bookmark this Page");
			Assert.Equal("Blank Bookmark.", frm.getNoteText.Text);
			frm.getNoteText.Text = note;
			Click(frm.getNoteText.ContextMenu, "Save Bookmark");
		}

		[Fact]
		public void BookmarksWithNotesAreListedReadBackKeptAndDeleted()
		{
			CApplication app = TestProgram.Start();
			frmScripture frm = ScriptureWindowTests.Open(app, 0);
			TreeNodeCollection books = frm.ScriptTree.Nodes;
			// John 2 is bookmarked before Genesis 2, yet the asserts below expect Genesis 2 first,
			// so the list is not kept in the order the bookmarks were made.
			BookMarkWithNote(app, frm, books[2].Nodes[1], "The marriage in Cana");
			BookMarkWithNote(app, frm, books[0].Nodes[1], "The seventh day");
			// Saving a bookmark switches the navigation tabs to index 1, the bookmark list, titled
			// with the name of the open volume.
			Assert.Equal(1, frm.setNavTabIndex);
			Assert.Equal("Bookmarks for King James Bible", frm.labelBookmarks);
			Assert.Equal("Genesis 2", frm.resultsTree.Nodes[0].Text);
			Assert.Equal("John 2", frm.resultsTree.Nodes[1].Text);
			// A bookmarked chapter's node turns blue, while its unmarked neighbour John 1 does
			// not.
			Assert.Equal(Color.Blue, books[2].Nodes[1].ForeColor);
			Assert.NotEqual(Color.Blue, books[2].Nodes[0].ForeColor);

			// A bookmark chosen in the list shows its chapter and its note.
			Show(frm.ScriptTree, books[1].Nodes[0]);
			// Ruth 1 is shown first, so choosing the bookmark has to move the tree to John 2
			// rather than find it already selected.
			Show(frm.resultsTree, frm.resultsTree.Nodes[1]);
			Assert.Same(books[2].Nodes[1], frm.ScriptTree.SelectedNode);
			Assert.StartsWith("John: 2 : 1", frm.getDisplayText.Text);
			Assert.Equal("The marriage in Cana", frm.getNoteText.Text);
			app.mainWindow.Close();

			// Restart reads the same working folder, so the two bookmarks and the blue node must
			// come from what was saved before the close.
			app = TestProgram.Restart();
			frm = ScriptureWindowTests.Open(app, 0);
			books = frm.ScriptTree.Nodes;
			// Book Marks brings up the stored list before it is counted.
			Click(app, "Scripture", "Book Marks");
			Assert.Equal(2, frm.resultsTree.Nodes.Count);
			Assert.Equal(Color.Blue, books[0].Nodes[1].ForeColor);
			Show(frm.resultsTree, frm.resultsTree.Nodes[0]);
			Assert.Equal("The seventh day", frm.getNoteText.Text);

			// Delete asks first: Cancel keeps the bookmark, OK removes it.
			TestProgram.Answer(DialogResult.Cancel);
			// The confirmation is modal and the click does not return until it is answered, so the
			// answer is armed before each click.
			Click(frm.getNoteText.ContextMenu, "Delete Bookmark");
			Assert.Equal(2, frm.resultsTree.Nodes.Count);
			TestProgram.Answer(DialogResult.OK);
			Click(frm.getNoteText.ContextMenu, "Delete Bookmark");
			// The selected bookmark, Genesis 2, is removed, leaving John 2 first, and its chapter
			// node loses the blue colour.
			Assert.Equal("John 2", frm.resultsTree.Nodes[0].Text);
			Assert.Equal(1, frm.resultsTree.Nodes.Count);
			Assert.NotEqual(Color.Blue, books[0].Nodes[1].ForeColor);

			// After a "Search in Window" search, a chapter shown again can be bookmarked.
			Click(app, "Scripture", "Search");
			// With Search in Window checked, the results replace this window's display; the
			// bookmark that follows shows a chapter picked in the tree afterwards can still be
			// bookmarked.
			ScriptureSearchTests.Find<CheckBox>(frm.getSearch, "Search in Window").Checked = true;
			ScriptureSearchTests.Search(frm, "light", "Search");
			BookMarkWithNote(app, frm, books[1].Nodes[1], "Ruth gleans");
			// Ruth 2 comes before the kept John 2 bookmark in the list.
			Assert.Equal("Ruth 2", frm.resultsTree.Nodes[0].Text);
			Assert.Equal(2, frm.resultsTree.Nodes.Count);
			app.mainWindow.Close();
		}

		[Fact]
		public void SelectionModeSelectsTheVerseAndCopyWithReferenceAddsIt()
		{
			CApplication app = TestProgram.Start();
			frmScripture frm = ScriptureWindowTests.Open(app, 0);
			scriptRTB text = frm.getDisplayText;
			// Toggle Select Mode turns on the mode in which a click picks a whole verse.
			Click(app, "Scripture", "Toggle Select Mode");
			Assert.True(frm.SelectMode);

			// A click in the text selects the verse under the caret.
			text.Select(text.Text.IndexOf("Let there be light"), 0);
			// OnMouseUp is protected on Control, so reflection calls it to simulate a left click
			// at the caret set just above, without real mouse input.
			typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(text, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
			// The whole verse, tag and text, becomes the selection, and the window records its
			// reference as Genesis 1:3.
			Assert.Equal("Genesis: 1 : 3   And God said, Let there be light: and there was light.", text.SelectedText);
			Assert.Equal("Genesis 1:3", frm.getDocRefDescription);

			Click(text.ContextMenu, "&Copy with Reference");
			// The clipboard gets the selected verse, a carriage return, then the reference.
			Assert.Equal(text.SelectedText + "\rGenesis 1:3", Clipboard.GetText());

			// The chapter navigation selects the first verse in selection mode.
			Click(app, "Scripture", "Next Chapter");
			// In selection mode Next Chapter selects the first verse of Genesis 2, from its tag to
			// its last words.
			Assert.StartsWith("Genesis: 2 : 1   Thus", text.SelectedText);
			Assert.EndsWith("the host of them.", text.SelectedText);
			app.mainWindow.Close();
		}

		[Fact]
		public void VerseContextShowsTheChapterOfTheVerseFound()
		{
			CApplication app = TestProgram.Start();
			frmScripture frm = ScriptureWindowTests.Open(app, 0);
			Click(app, "Scripture", "Search");
			ScriptureSearchTests.Search(frm, "Elimelech", "Search");
			scriptRTB text = frm.getDisplayText;
			// A caret inside a search result, with nothing selected, decides which verse's chapter
			// is shown.
			text.Select(text.Text.IndexOf("kinsman"), 0);
			Click(text.ContextMenu, "Show Verse Context");

			// The window leaves the search display, selects Ruth 2 in the tree, selects the verse
			// found and shows the rest of its chapter around it.
			Assert.False(frm.isSearchDisplay);
			Assert.Same(frm.ScriptTree.Nodes[1].Nodes[1], frm.ScriptTree.SelectedNode);
			Assert.StartsWith("Ruth: 2 : 1   And Naomi had a kinsman", text.SelectedText);
			Assert.EndsWith("his name was Boaz.", text.SelectedText);
			Assert.Contains("Ruth: 2 : 3", text.Text);
			app.mainWindow.Close();
		}
	}
}
