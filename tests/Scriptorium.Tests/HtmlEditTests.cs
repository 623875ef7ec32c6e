/*
 * Drives the HTML editor: converting formatted rich text to HTML under the window's options,
 * saving and previewing files, and the save prompt that closing a changed editor raises.
 * TypeGraceAndPeace builds the same two lines each time and formats two words through the text
 * box's context menu, so the tests can look for known tags. Item and Click come from TextFileTests
 * and TestProgram through static imports. Before each editor is closed, an answer to its save
 * prompt is set: Yes leads on to saving, and No closes without saving.
 */
using System.IO;
using System.Windows.Forms;
using script2_0;
using Xunit;
using static Scriptorium.Tests.TestProgram;
using static Scriptorium.Tests.TextFileTests;

namespace Scriptorium.Tests
{
	public class HtmlEditTests
	{
		/// <summary>Types two lines, "Grace" bold and "peace" italic, into a new HTML editor.</summary>
		static frmHtmlEdit TypeGraceAndPeace(CApplication app)
		{
			Click(app, "Program", " HTML Editor ");
			frmHtmlEdit frm = (frmHtmlEdit)app.mainWindow.ActiveMdiChild;
			RichTextBox text = frm.getDisplayText;
			// Characters 0 to 4 are "Grace" and 10 to 14 are "peace", the words the two selections
			// below format.
			text.SelectedText = "Grace and peace\nbe with you";
			text.Select(0, 5);
			Item(text.ContextMenu, "Bold").PerformClick();
			text.Select(10, 5);
			Item(text.ContextMenu, "Italic").PerformClick();
			return frm;
		}

		static void Set(Form frm, string name, object value)
		{
			Control control = frm.Controls.Find(name, true)[0];
			// Check boxes take a bool; every other control, the font number box included, takes
			// text.
			if (control is CheckBox) ((CheckBox)control).Checked = (bool)value;
			else control.Text = (string)value;
		}

		[Fact]
		public void ConvertToHtmlFollowsTheOptions()
		{
			CApplication app = TestProgram.Start();
			frmHtmlEdit frm = TypeGraceAndPeace(app);
			Click(app, "Hypertext", "Convert to Html");
			string html = frm.getDisplayText.Text;
			// With the default options the HTML starts with a table of width 100%, has no html or
			// head wrapper, and turns the one line break into one <BR>, counted as the number of
			// split pieces minus one.
			Assert.StartsWith("\r<TABLE width=100% >", html);
			Assert.Contains("<B>Grace</FONT>", html);
			Assert.Contains("<i>peace", html);
			Assert.Contains("</i>be with you", html);
			Assert.Contains("size='4'", html);
			Assert.Equal(1, html.Split(new[] { "<BR>" }, System.StringSplitOptions.None).Length - 1);
			Assert.DoesNotContain("<html>", html);

			// No closes the changed editor without saving, so a new one is typed for the second
			// set of options.
			TestProgram.Answer(DialogResult.No);
			frm.Close();
			frm = TypeGraceAndPeace(app);
			Set(frm, "chkNewLines", false);
			Set(frm, "chkTitleAndBody", true);
			Set(frm, "txtTitle", "Blessing");
			Set(frm, "txtTableSize", "80%");
			Set(frm, "numSmallestFont", "2");
			Set(frm, "chkPlus", true);
			// The last line, centered, ends with markup characters in bold.
			RichTextBox text = frm.getDisplayText;
			text.AppendText(" & <all>");
			// "Grace and peace" plus its line break is 16 characters, so this centers the second
			// line; the last 8 characters are " & <all>".
			text.Select(16, text.TextLength - 16);
			text.SelectionAlignment = HorizontalAlignment.Center;
			text.Select(text.TextLength - 8, 8);
			Item(text.ContextMenu, "Bold").PerformClick();
			frm.startConversion();
			html = frm.getDisplayText.Text;
			// With title and body on, the output is wrapped in html and head with the typed title.
			Assert.StartsWith("<html>\r\r<head>\r\r<title>Blessing", html);
			Assert.Contains("<TABLE width=80%>", html);
			Assert.Contains("size='+6'", html);
			Assert.DoesNotContain("<BR>", html);
			// Markup characters come out as entities, and the centered div closes before the bold
			// font tag.
			Assert.Contains("<B> &amp; &lt;all&gt;</div></FONT>", html);
			// Converted again, the HTML is plain left-aligned text: no bold or div is closed.
			frm.startConversion();
			html = frm.getDisplayText.Text;
			Assert.DoesNotContain("</B>", html);
			Assert.DoesNotContain("</div>", html);
			TestProgram.Answer(DialogResult.No);
			app.mainWindow.Close();
		}

		[Fact]
		public void ClosingWithYesKeepsTheWindowWhenTheSaveIsCancelled()
		{
			CApplication app = TestProgram.Start();
			frmHtmlEdit frm = TypeGraceAndPeace(app);
			// Yes leads to Save As; cancelling that dialog must leave the window open with its
			// text unchanged.
			TestProgram.Answer(DialogResult.Yes, DialogResult.Cancel);
			frm.Close();
			Assert.Equal("Save As", TestProgram.Answered);
			Assert.False(frm.IsDisposed);
			Assert.Equal("Grace and peace\nbe with you", frm.getDisplayText.Text);
			TestProgram.Answer(DialogResult.No);
			app.mainWindow.Close();
		}

		[Fact]
		public void SaveWritesTheHtmlAndPreviewPutsItInTheDocumentsFolder()
		{
			CApplication app = TestProgram.Start();
			string page = Path.GetFullPath("docs/grace.htm");
			frmHtmlEdit frm = TypeGraceAndPeace(app);
			frm.startConversion();
			string html = frm.getDisplayText.Text;
			TestProgram.AnswerFile(page);
			Click(app, "Hypertext", "Save");
			Assert.Equal(html, File.ReadAllText(page));

			Click(app, "Hypertext", "Preview in Browser");
			// The preview file is named with the editor's sessionId and sits in the docs folder.
			string preview = Path.GetFullPath("docs/preview" + frm.sessionId + ".htm");
			Assert.Equal(html, File.ReadAllText(preview));

			frm.getDisplayText.SelectedText = "<P>Amen</P>";
			// No file is given here: closing with Yes writes to the file already saved, which then
			// begins with the inserted text.
			TestProgram.Answer(DialogResult.Yes);
			frm.Close();
			Assert.True(frm.IsDisposed);
			Assert.StartsWith("<P>Amen</P>", File.ReadAllText(page));
			app.mainWindow.Close();
		}

		[Fact]
		public void SaveOffersTheSavedFileAndTellsTheUserWhenItCannotWrite()
		{
			CApplication app = TestProgram.Start();
			string page = Path.GetFullPath("docs/grace.htm");
			frmHtmlEdit frm = TypeGraceAndPeace(app);
			TestProgram.AnswerFile(page);
			Click(app, "Hypertext", "Save");
			frm.getDisplayText.Select(0, 0);
			frm.getDisplayText.SelectedText = "Amen ";
			// Saving again, the dialog offers the saved file, and asks before writing over it.
			TestProgram.AnswerFile(null, DialogResult.OK);
			Click(app, "Hypertext", "Save");
			Assert.StartsWith("Amen Grace", File.ReadAllText(page));

			frm.getDisplayText.SelectedText = "<P>";
			// The folder does not exist, so the write fails, a dialog titled "Save" tells the
			// user, and the text stays marked as changed.
			TestProgram.AnswerFile(Path.GetFullPath("docs/missing/grace.htm"), DialogResult.OK);
			Click(app, "Hypertext", "Save As");
			Assert.Equal("Save", TestProgram.Answered);
			Assert.True(frm.TextChangedFlag);
			TestProgram.Answer(DialogResult.No);
			app.mainWindow.Close();
		}

		[Fact]
		public void CopyToHyperTextEditorBringsTheSelectedVerseText()
		{
			CApplication app = TestProgram.Start();
			// loadScript(0) opens the first scripture window; SelectVerseText selects the given
			// words in it.
			frmScripture bible = (frmScripture)app.mainWindow.loadScript(0);
			SelectVerseText(bible, "Let there be light");
			Click(app, "Edit", "Copy to HyperText Editor");
			frmHtmlEdit frm = (frmHtmlEdit)app.mainWindow.ActiveMdiChild;
			RichTextBox text = frm.getDisplayText;
			Assert.Equal("Let there be light", text.Text);

			// Its Edit menu copies and selects in the editor.
			text.Select(13, 5);
			Click(app, "Edit", "&Copy");
			Assert.Equal("light", Clipboard.GetText());
			Click(app, "Edit", "Select All");
			Assert.Equal(text.Text.Length, text.SelectionLength);
			// Search opens the find bar on the selected words; Copy to Document puts them in a text window.
			Click(app, "Edit", "Search");
			Assert.Equal("Let there be light", frm.Controls.Find("txtFind", true)[0].Text);
			Click(text.ContextMenu, "Copy to Document");
			Assert.Equal("Let there be light", ((frmTextFile)app.mainWindow.ActiveMdiChild).getDisplayText.Text);
			// One No answer is set for each changed window closed.
			TestProgram.Answer(DialogResult.No);
			app.mainWindow.ActiveMdiChild.Close();
			TestProgram.Answer(DialogResult.No);
			frm.Close();
			app.mainWindow.Close();
		}
	}
}
