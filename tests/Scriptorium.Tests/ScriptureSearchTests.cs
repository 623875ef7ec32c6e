/*
 * Exercises the search pane of a Scripture window by typing into its combo box and pressing its
 * buttons, then checks the window's text, title and options. Find and Search are shared helpers
 * that the bookmark and plug-in tests also call. The tests cover verse search with Find Next and
 * Clear, and search in a volume of texts without chapters. They also cover the search history kept
 * across a restart, and linked windows that repeat a search, with settings in UIParam.txt deciding
 * which windows take part.
 */
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using script2_0;
using Xunit;
using static Scriptorium.Tests.TestProgram;

namespace Scriptorium.Tests
{
	public class ScriptureSearchTests
	{
		/// <summary>
		/// Depth-first walk: each child is tested before its own children and the first match in
		/// that order wins. A null text matches any control of type T, and null comes back when
		/// nothing matches.
		/// </summary>
		public static T Find<T>(Control parent, string text) where T : Control
		{
			foreach (Control c in parent.Controls)
			{
				if (c is T && (text == null || c.Text == text)) return (T)c;
				T found = Find<T>(c, text);
				if (found != null) return found;
			}
			return null;
		}

		/// <summary>Types the words in the window's search pane and presses its button.</summary>
		public static void Search(frmScripture frm, string words, string button)
		{
			// Null words leave the combo box untouched, for buttons such as Find Next and Clear
			// that act on the last search.
			if (words != null) Find<ComboBox>(frm.getSearch, null).Text = words;
			Find<Button>(frm.getSearch, button).PerformClick();
			Application.DoEvents();
		}

		static frmScripture OpenSearch(CApplication app, int volume)
		{
			frmScripture frm = ScriptureWindowTests.Open(app, volume);
			Click(app, "Scripture", "Search");
			return frm;
		}

		[Fact]
		public void VerseSearchCountsFindsNextAndClears()
		{
			CApplication app = TestProgram.Start();
			frmScripture frm = OpenSearch(app, 0);
			// Whitespace alone is not searched, and the main window's status bar says so.
			Search(frm, "  ", "Search");
			Assert.Equal("No valid search string found.", app.mainWindow.statusBarText);

			Search(frm, "light", "Search");
			// The title counts 5 verses while SearchLocations holds 7 matches, so a verse can hold
			// the word more than once.
			Assert.Contains("Found 5 verses searching for: 'light'", frm.Text);
			Assert.StartsWith("Genesis: 1 : 3", frm.getDisplayText.Text);
			Assert.Contains("John: 1 : 5", frm.getDisplayText.Text);
			Assert.True(frm.isSearchDisplay);
			Assert.True(Item(frm.getDisplayText.ContextMenu, "Show Verse Context").Enabled);

			// Find Next steps through the seven matches and wraps to the first.
			ArrayList found = frm.getSearch.srchScript.SearchLocations;
			Assert.Equal(7, found.Count);
			// After the search the first match is current, so one Find Next lands on found[1], and
			// six more go past the seventh and wrap to found[0] (index 1 + 6 = 7, which wraps to
			// 0).
			Search(frm, null, "Find Next");
			Assert.Equal((int)found[1], frm.getDisplayText.SelectionStart);
			for (int i = 0; i < 6; i++) Search(frm, null, "Find Next");
			Assert.Equal((int)found[0], frm.getDisplayText.SelectionStart);
			Assert.Equal("light", frm.getDisplayText.SelectedText);

			// Clear puts the chapter back and the options as they were.
			CheckBox inBook = Find<CheckBox>(frm.getSearch, "Search in Current Book");
			// Search in Current Book is disabled while results are displayed, and Clear enables it
			// again.
			Assert.False(inBook.Enabled);
			Search(frm, null, "Clear");
			Assert.False(frm.isSearchDisplay);
			Assert.StartsWith("Genesis: 1 : 1   In the beginning", frm.getDisplayText.Text);
			Assert.True(inBook.Enabled);

			// Search in Current Book keeps to the book shown.
			frm.ScriptTree.SelectedNode = frm.ScriptTree.Nodes[1].Nodes[1];
			inBook.Checked = true;
			Search(frm, "light", "Search");
			Assert.Contains("Found 1 verses", frm.Text);
			Assert.StartsWith("Ruth: 2 : 3", frm.getDisplayText.Text);

			// Edit > Search looks for the selected text.
			inBook.Checked = false;
			// Edit > Search takes the selected word as its search text instead of the combo box
			// text.
			frm.getDisplayText.Select(frm.getDisplayText.Text.IndexOf("Boaz"), 4);
			Click(app, "Edit", "Search");
			Assert.Contains("Found 2 verses searching for: 'Boaz'", frm.Text);
			app.mainWindow.Close();
		}

		[Fact]
		public void TextSearchListsTheTextsAndShowsTheOneSelected()
		{
			CApplication app = TestProgram.Start();
			frmScripture frm = OpenSearch(app, 1);
			Search(frm, "saying", "Search");
			// In volume 1, whose texts have no chapters, results are listed per text in
			// codexResultTree on navigation tab 2, and the display shows the first text found.
			Assert.Equal(2, frm.codexResultTree.Nodes.Count);
			Assert.Equal("The Lion and the Mouse", frm.codexResultTree.Nodes[1].Text);
			Assert.Equal("Found 2 Texts with 'saying'", frm.labelSearch);
			Assert.Equal(2, frm.setNavTabIndex);
			Assert.Contains("The Grapes are sour", frm.getDisplayText.Text);

			frm.codexResultTree.SelectedNode = frm.codexResultTree.Nodes[1];
			Application.DoEvents();
			Assert.StartsWith("   A Lion was awakened", frm.getDisplayText.Text);
			// The words are highlighted in the text, and the first is selected.
			Assert.Equal("saying", frm.getDisplayText.SelectedText);
			// Colours are compared as ARGB because a Color read back from the RichTextBox is not
			// the named Color.Red and would not equal it directly.
			Assert.Equal(Color.Red.ToArgb(), frm.getDisplayText.SelectionColor.ToArgb());
			app.mainWindow.Close();
		}

		[Fact]
		public void SearchHistoryIsListedNewestFirstAndKept()
		{
			CApplication app = TestProgram.Start();
			frmScripture frm = OpenSearch(app, 0);
			Search(frm, "light", "Search");
			Search(frm, "darkness", "Search");
			ComboBox box = Find<ComboBox>(frm.getSearch, null);
			// The newest search goes to the top of the combo box list.
			Assert.Equal("darkness", box.Items[0]);
			Assert.Equal("light", box.Items[1]);
			app.mainWindow.Close();

			// After the restart the list comes back in the same order, so the history is read from
			// its file on start.
			app = TestProgram.Restart();
			box = Find<ComboBox>(OpenSearch(app, 0).getSearch, null);
			Assert.Equal(new object[] { "darkness", "light" }, new[] { box.Items[0], box.Items[1] });
			app.mainWindow.Close();
		}

		[Fact]
		public void LinkedSearchReachesTheOtherLinkedWindows()
		{
			CApplication app = TestProgram.Start();
			// "Auto Chain" links each new window.
			File.WriteAllText(Path.Combine(Application.StartupPath, "UIParam.txt"), "1,Show Agent Toolbar,0\n2,Auto Chain,1\n3,Link Type,0\n4,Chain Search,0\n");
			app.getUiPersist.readUiParamsFile();
			frmScripture other = ScriptureWindowTests.Open(app, 0);
			frmScripture unlinked = ScriptureWindowTests.Open(app, 0);
			// One window is unlinked by hand to show that a plain linked search passes it by.
			unlinked.isLinked = false;
			frmScripture frm = OpenSearch(app, 0);
			Assert.True(other.isLinked);

			Search(frm, "wine", "Search");
			// The linked window repeats the search and shows the same result and title.
			Assert.Contains("Found 1 verses searching for: 'wine'", other.Text);
			Assert.True(other.isSearchDisplay);
			Assert.StartsWith("John: 2 : 3", other.getDisplayText.Text);
			Assert.False(unlinked.isSearchDisplay);

			// Clear spreads to the linked window the same way, restoring its chapter and its
			// search options.
			Search(frm, null, "Clear");
			Assert.False(other.isSearchDisplay);
			Assert.StartsWith("Genesis: 1 : 1", other.getDisplayText.Text);
			Assert.True(Find<CheckBox>(other.getSearch, "Search in Current Book").Enabled);

			// "Chain Search" saved from Options passes every search on at once.
			app.getUiPersist.saveUIDefs(new[] { "1,Show Agent Toolbar,0", "2,Auto Chain,1", "3,Link Type,0", "4,Chain Search,1" });
			app.getUiPersist.readUiParamsFile();
			Search(frm, "wine", "Search");
			Assert.True(unlinked.isSearchDisplay);
			app.mainWindow.Close();
		}
	}
}
