/*
 * Opens digital books from Program > Digital Books and checks page navigation, pane toggles, word
 * search with highlighted matches, and bookmark notes that survive a restart. Named finds each
 * pane and note box by its control name, and Click takes menu captions, so renaming a control or
 * menu item breaks these tests. Page texts and page names come from the shipped "Poor Richard's
 * Sayings" and "The Imitation of Christ" books. Each test starts the program fresh, so bookmark
 * counts begin at zero.
 */
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using script2_0;
using Xunit;
using static Scriptorium.Tests.TestProgram;

namespace Scriptorium.Tests
{
	public class DigitalBookTests
	{
		/// <summary>Opens the book through Program > Digital Books, as the user does.</summary>
		static frmBook Open(CApplication app, string name)
		{
			// Item 1 of the first top-level menu is the Digital Books submenu; every item whose
			// text matches is clicked.
			foreach (MenuItem item in app.mainWindow.Menu.MenuItems[0].MenuItems[1].MenuItems)
				if (item.Text == name) item.PerformClick();
			Application.DoEvents();
			return (frmBook)app.mainWindow.ActiveMdiChild;
		}

		static void ClickNote(frmBook frm, string text)
		{
			foreach (MenuItem item in Named<RichTextBox>(frm, "noteText").ContextMenu.MenuItems)
				if (item.Text == text) item.PerformClick();
		}

		static int BookMarkRows(CApplication app)
		{
			// Counts bookmark rows for every book, not just the open one.
			return app.getLocalData.getDataSet("select * from BookMarks").Tables[0].Rows.Count;
		}

		[Fact]
		public void BothBooksOpenOnTheirFirstPageNavigationStopsAtTheEndsAndPanesToggle()
		{
			CApplication app = TestProgram.Start();
			frmBook imitation = Open(app, "The Imitation of Christ");
			// Each book opens on page 1, and the window title reads "book : page name".
			Assert.StartsWith("He that followeth me", imitation.getDisplayText.Text);
			Assert.Equal("The Imitation of Christ : Imitation: Page 1", imitation.Text);
			Assert.Equal(3, Named<TreeView>(imitation, "indexTree").Nodes.Count);

			frmBook frm = Open(app, "Poor Richard's Sayings");
			TreeView index = Named<TreeView>(frm, "indexTree");
			Assert.Equal("Poor Richard's Sayings : Poor Richard: Page 1", frm.getDocRefDescription);
			// Previous on page 1 stays there.
			Click(app, "Digital Book", "Previous Page");
			Assert.StartsWith("Early to bed", frm.getDisplayText.Text);
			Click(app, "Digital Book", "Next Page");
			Assert.Equal("Lost time is never found again.", frm.getDisplayText.Text);
			Click(app, "Digital Book", "Last Page");
			Assert.StartsWith("Early morning", frm.getDisplayText.Text);
			// Next on the last page, page 4, stays there, as the unchanged title shows.
			Click(app, "Digital Book", "Next Page");
			Assert.Equal("Poor Richard's Sayings : Poor Richard: Page 4", frm.Text);
			Click(app, "Digital Book", "Previous Page");
			Assert.Equal("Well done is better than well said.", frm.getDisplayText.Text);
			// The index selection follows navigation: page 3 is node index 2.
			Assert.Equal(2, index.SelectedNode.Index);
			Click(app, "Digital Book", "First Page");
			Assert.StartsWith("Early to bed", frm.getDisplayText.Text);

			index.SelectedNode = index.Nodes[1];
			Assert.Equal("Lost time is never found again.", frm.getDisplayText.Text);

			Control results = Named<TreeView>(frm, "resultsTree");
			Control nav = Named<Panel>(frm, "navPane");
			Click(app, "Digital Book", "Toggle Index Pane");
			Click(app, "Digital Book", "Toggle Results Pane");
			Click(app, "Digital Book", "Toggle Navigation Pane");
			// Each pane toggles; the results pane starts hidden, so after one toggle it is the
			// only pane shown.
			Assert.Equal(new[] { false, true, false }, new[] { index.Visible, results.Visible, nav.Visible });
			Click(app, "Digital Book", "Toggle Index Pane");
			Assert.True(index.Visible);
			app.mainWindow.Close();
		}

		[Fact]
		public void SearchListsEveryPageHoldingTheWordAndShowsTheOneSelected()
		{
			CApplication app = TestProgram.Start();
			frmBook frm = Open(app, "Poor Richard's Sayings");
			// The selected word is the lower-case "early" on page 1, yet the results include page
			// 4 with "Early morning", so matching ignores case; page 1 holds two matches but is
			// listed once.
			frm.getDisplayText.Select(frm.getDisplayText.Text.IndexOf("early"), 5);
			Click(app, "Edit", "Search");

			TreeView results = Named<TreeView>(frm, "resultsTree");
			Assert.Equal(2, results.Nodes.Count);
			Assert.Equal("Poor Richard: Page 1", results.Nodes[0].Text);
			Assert.Equal("Poor Richard: Page 4", results.Nodes[1].Text);
			results.SelectedNode = results.Nodes[1];
			Assert.StartsWith("Early morning", frm.getDisplayText.Text);
			// On the shown page the matched word is red, while the words after it are not.
			frm.getDisplayText.Select(0, 5);
			Assert.Equal(Color.Red, frm.getDisplayText.SelectionColor);
			frm.getDisplayText.Select(6, 7);
			Assert.NotEqual(Color.Red, frm.getDisplayText.SelectionColor);

			// "Early morning" is 13 characters; searching it replaces the earlier results with
			// page 4 alone.
			frm.getDisplayText.Select(0, 13);
			frm.searchSelected();
			Assert.Equal("Poor Richard: Page 4", results.Nodes[0].Text);
			Assert.Single(results.Nodes);
			app.mainWindow.Close();
		}

		[Fact]
		public void BookmarkNoteIsSavedReadBackAfterARestartAndDeletedOnlyWhenAgreed()
		{
			CApplication app = TestProgram.Start();
			frmBook frm = Open(app, "Poor Richard's Sayings");
			Click(app, "Digital Book", "Next Page");
			// Bookmarking the same page twice stores one row.
			Click(app, "Edit", "Bookmark this Item");
			Click(app, "Edit", "Bookmark this Item");
			Assert.Equal(1, BookMarkRows(app));
			Click(app, "Digital Book", "Book Marks");
			RichTextBox note = Named<RichTextBox>(frm, "noteText");
			// A new bookmark with no note shows "Blank Bookmark."
			Assert.Equal("Blank Bookmark.", note.Text);
			note.Text = "Read it twice.";
			ClickNote(frm, "Save Bookmark");
			// A page with no bookmark shows "No Bookmark found."
			Click(app, "Digital Book", "Next Page");
			Assert.Equal("No Bookmark found.", note.Text);
			app.mainWindow.Close();

			app = TestProgram.Restart();
			frm = Open(app, "Poor Richard's Sayings");
			Click(app, "Digital Book", "Book Marks");
			note = Named<RichTextBox>(frm, "noteText");
			Assert.Equal("No Bookmark found.", note.Text);
			// After the restart, page 2 shows the note saved before.
			Click(app, "Digital Book", "Next Page");
			Assert.Equal("Read it twice.", note.Text);

			// Cancel keeps the bookmark; OK deletes it and its row.
			TestProgram.Answer(DialogResult.Cancel);
			ClickNote(frm, "Delete Bookmark");
			Assert.Equal("Read it twice.", note.Text);
			TestProgram.Answer(DialogResult.OK);
			ClickNote(frm, "Delete Bookmark");
			Assert.Equal("No Bookmark found.", note.Text);
			Assert.Equal(0, BookMarkRows(app));
			app.mainWindow.Close();
		}
	}
}
