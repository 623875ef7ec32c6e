/*
 * Checks the reference plug-ins of a Scripture window. The Scripture > References submenu lists
 * the plug-ins found, and choosing one shows its text in a docked pane located by its title label.
 * The first test uses the cross-reference and dictionary plug-ins copied into the program folder.
 * The second deletes dictionary.spi before restarting, so only one plug-in is listed and the
 * Dictionary command is disabled.
 */
using System.IO;
using System.Windows.Forms;
using script2_0;
using Xunit;
using static Scriptorium.Tests.TestProgram;

namespace Scriptorium.Tests
{
	public class ScripturePluginTests
	{
		static MenuItem References(CApplication app)
		{
			return Item(Item(app.mainWindow.Menu, "Scripture"), "References");
		}

		/// <summary>The reference pane, found by the title it shows.</summary>
		static Control Pane(frmScripture frm, string title)
		{
			// Find walks the whole control tree, so the label can sit at any depth; its parent is
			// the pane holding both the title and the text.
			Label lbl = ScriptureSearchTests.Find<Label>(frm, title);
			Assert.NotNull(lbl);
			return lbl.Parent;
		}

		static string Reference(frmScripture frm, string title)
		{
			Control pane = Pane(frm, title);
			Assert.True(pane.Visible);
			// A null text matches any RichTextBox, so the pane's first one in control order is
			// read.
			return ScriptureSearchTests.Find<RichTextBox>(pane, null).Text;
		}

		static void Dictionary(frmScripture frm, string word)
		{
			scriptRTB text = frm.getDisplayText;
			// The dictionary looks up the selected word, so the selection must cover exactly that
			// word, taken at its first occurrence in the text.
			text.Select(text.Text.IndexOf(word), word.Length);
			Item(text.ContextMenu, "Dictionary").PerformClick();
			Application.DoEvents();
		}

		[Fact]
		public void ReferencesAndDictionaryShowTheirEntriesInTheReferencePane()
		{
			CApplication app = TestProgram.Start();
			frmScripture frm = ScriptureWindowTests.Open(app, 0);
			// There are two entries, one for each of references.spi and dictionary.spi in the
			// fresh folder.
			Assert.Equal(2, References(app).MenuItems.Count);
			Item(References(app), "Cross References").PerformClick();
			Assert.Contains("Genesis 1:3 - John 1:4-5", Reference(frm, "Cross References"));

			// The pane toggles, and choosing a plug-in opens it again.
			Click(app, "Scripture", "Toggle References Pane");
			// Toggle References Pane hides the pane; choosing Bible Dictionary next must show it
			// again, since Reference asserts that it is visible.
			Assert.False(Pane(frm, "Cross References").Visible);
			Item(References(app), "Bible Dictionary").PerformClick();
			Assert.StartsWith("Short entries for names", Reference(frm, "Bible Dictionary"));

			// It turns from beside the text to below it, and back.
			Click(app, "Scripture", "Switch Reference Orientation");
			// The switch moves the dock between Right and Bottom, so a second switch restores the
			// first layout.
			Assert.Equal(DockStyle.Bottom, Pane(frm, "Bible Dictionary").Dock);
			Click(app, "Scripture", "Switch Reference Orientation");
			Assert.Equal(DockStyle.Right, Pane(frm, "Bible Dictionary").Dock);

			// A word the dictionary holds, and one it lacks.
			frm.ScriptTree.SelectedNode = frm.ScriptTree.Nodes[1].Nodes[0];
			Application.DoEvents();
			// Ruth 1 is shown so that both words appear in the text, and pluginLoaded must be true
			// before the context menu is used.
			Assert.True(frm.pluginLoaded);
			Dictionary(frm, "Naomi");
			Assert.StartsWith("Naomi: wife of Elimelech", Reference(frm, "Bible Dictionary: Naomi"));
			Dictionary(frm, "famine");
			// A word with no entry gets a message under the plain title, while a word that is
			// found has its name added to the title.
			Assert.Equal("No entry for 'famine' in the Bible Dictionary.", Reference(frm, "Bible Dictionary"));
			app.mainWindow.Close();
		}

		[Fact]
		public void WithoutADictionaryPlugInTheDictionaryEntryIsGreyedOut()
		{
			TestProgram.FreshFolder();
			// FreshFolder copies every shipped file back, so the dictionary file is deleted after
			// it and before the restart looks for plug-ins.
			File.Delete(Path.Combine(Application.StartupPath, "dictionary.spi"));
			CApplication app = TestProgram.Restart();
			frmScripture frm = ScriptureWindowTests.Open(app, 0);
			Assert.False(frm.pluginLoaded);
			Assert.False(Item(frm.getDisplayText.ContextMenu, "Dictionary").Enabled);
			Assert.Equal("Cross References", References(app).MenuItems[0].Text);
			Assert.Equal(1, References(app).MenuItems.Count);
			app.mainWindow.Close();
		}
	}
}
