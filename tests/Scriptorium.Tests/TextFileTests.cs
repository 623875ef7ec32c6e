/*
 * Tests the text file window: opening, editing, saving and reopening documents, the prompts when a
 * changed document closes, failed writes, search and replace, launching an external editor, and
 * copying verse text into a document. Files go in the docs folder of the fresh working folder.
 * File dialogs and message boxes are modal, so each is answered through TestProgram.AnswerFile or
 * Answer before the click that shows it. Where a test leaves a changed document open, it queues a
 * No before closing the main window so the save prompt is answered.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using script2_0;
using scriptLib;
using Xunit;
using static Scriptorium.Tests.TestProgram;

namespace Scriptorium.Tests
{
	public class TextFileTests
	{
		internal static frmTextFile NewTextFile(CApplication app)
		{
			// The menu text, spaces included, must match the item exactly; the new window becomes
			// the active MDI child.
			Click(app, "Program", " New Text File ");
			return (frmTextFile)app.mainWindow.ActiveMdiChild;
		}

		/// <summary>Selects these words of the chapter shown in a Scripture window.</summary>
		internal static void SelectVerseText(frmScripture bible, string words)
		{
			// Selects the first occurrence of the words, so they must appear in the chapter shown.
			bible.getDisplayText.Select(bible.getDisplayText.Text.IndexOf(words), words.Length);
		}

		static bool BoldAt(RichTextBox text, string word)
		{
			// Reads the bold state of the word's first occurrence and leaves that word selected.
			text.Select(text.Text.IndexOf(word), word.Length);
			return text.SelectionFont.Bold;
		}

		[Fact]
		public void SavedRtfAndTxtReopenFromRecentFilesAfterRestart()
		{
			CApplication app = TestProgram.Start();
			string notes = Path.GetFullPath("docs/notes.txt");
			string rtf = Path.GetFullPath("docs/word.rtf");
			string txt = Path.GetFullPath("docs/word.txt");
			File.WriteAllText(notes, "In the beginning was the Word");

			// The file dialog is modal, so its answer is armed before Open File is clicked.
			TestProgram.AnswerFile(notes);
			Click(app, "Program", " Open File ");
			RichTextBox text = ((frmTextFile)app.mainWindow.ActiveMdiChild).getDisplayText;
			Assert.Equal("In the beginning was the Word", text.Text);
			text.Select(text.Text.IndexOf("Word"), 4);
			// Only 'Word' is made bold, so the .rtf reopened later keeps bold there, and the .txt,
			// holding plain text, keeps none.
			Item(text.ContextMenu, "Bold").PerformClick();
			TestProgram.AnswerFile(rtf);
			Click(app, "File", "Save As");
			// The second Save As writes the same text under the .txt path; both paths appear in
			// the recent files list read after the restart.
			TestProgram.AnswerFile(txt);
			Click(app, "File", "Save As");
			app.mainWindow.Close();

			app = TestProgram.Restart();
			// The first item of the History menu holds the recent files, each one titled with its
			// full path.
			MenuItem recent = Item(app.mainWindow.Menu, "History").MenuItems[0];
			Item(recent, rtf).PerformClick();
			text = ((frmTextFile)app.mainWindow.ActiveMdiChild).getDisplayText;
			// TrimEnd ignores any trailing line break the saved file brings back.
			Assert.Equal("In the beginning was the Word", text.Text.TrimEnd());
			Assert.True(BoldAt(text, "Word"));
			Assert.False(BoldAt(text, "beginning"));
			Item(recent, txt).PerformClick();
			text = ((frmTextFile)app.mainWindow.ActiveMdiChild).getDisplayText;
			Assert.Equal("In the beginning was the Word", text.Text.TrimEnd());
			Assert.False(BoldAt(text, "Word"));
			app.mainWindow.Close();
		}

		[Fact]
		public void CancelOnTheOpenDialogClosesTheWindow()
		{
			CApplication app = TestProgram.Start();
			// Cancel on the file dialog leaves no text window open.
			TestProgram.Answer(DialogResult.Cancel);
			Click(app, "Program", " Open File ");
			Assert.Empty(app.mainWindow.MdiChildren);
			app.mainWindow.Close();
		}

		[Fact]
		public void ClosingAChangedDocumentCancelsDiscardsOrSaves()
		{
			CApplication app = TestProgram.Start();
			string grace = Path.GetFullPath("docs/grace.rtf");
			frmTextFile frm = NewTextFile(app);
			// Setting SelectedText inserts at the caret and leaves the caret after the insert, so
			// ' and peace' follows 'Grace'.
			frm.getDisplayText.SelectedText = "Grace";
			TestProgram.AnswerFile(grace);
			Click(app, "File", "&Save");

			frm.getDisplayText.SelectedText = " and peace";
			TestProgram.Answer(DialogResult.Cancel);
			// Cancel on the save prompt keeps the window open; No then closes it without writing '
			// and peace'.
			frm.Close();
			Assert.False(frm.IsDisposed);
			TestProgram.Answer(DialogResult.No);
			frm.Close();
			Assert.True(frm.IsDisposed);
			Assert.DoesNotContain("peace", File.ReadAllText(grace));

			// The reloaded document has its caret at the start, so 'Amen. ' goes before 'Grace'
			// and the saved file reads 'Amen. Grace'.
			frm = (frmTextFile)app.mainWindow.opFormFactory(bookType.DOCUMENT, 0);
			frm.loadDocOnOpen(grace);
			frm.getDisplayText.SelectedText = "Amen. ";
			// Yes saves before closing, so the file holds the added text.
			TestProgram.Answer(DialogResult.Yes);
			frm.Close();
			Assert.True(frm.IsDisposed);
			Assert.Contains("Amen. Grace", File.ReadAllText(grace));
			app.mainWindow.Close();
		}

		[Fact]
		public void SaveAndSaveAsThatCannotWriteTellTheUserAndLeaveTheDocumentChanged()
		{
			CApplication app = TestProgram.Start();
			string notes = Path.GetFullPath("docs/notes.txt");
			File.WriteAllText(notes, "Grace");
			frmTextFile frm = (frmTextFile)app.mainWindow.opFormFactory(bookType.DOCUMENT, 0);
			frm.loadDocOnOpen(notes);
			frm.getDisplayText.SelectedText = "Amen. ";

			// Save As into a folder that does not exist.
			TestProgram.AnswerFile(Path.GetFullPath("docs/missing/notes.txt"), DialogResult.OK);
			Click(app, "File", "Save As");
			Assert.Equal("Save", TestProgram.Answered);
			// After the failure the document is still marked changed and keeps its old path.
			Assert.True(frm.TextChangedFlag);
			Assert.Equal(notes, frm.getTextFile.docLoaded.path);

			// Save onto the document's path, where a folder now stands.
			File.Delete(notes);
			// A folder standing at the document's own path makes the plain Save fail as well.
			Directory.CreateDirectory(notes);
			TestProgram.Answer(DialogResult.OK);
			Click(app, "File", "&Save");
			Assert.Equal("Save", TestProgram.Answered);
			Assert.True(frm.TextChangedFlag);

			// Closing, Yes to saving: the save fails again and the window stays open.
			TestProgram.Answer(DialogResult.Yes, DialogResult.OK);
			frm.Close();
			Assert.Equal("Save", TestProgram.Answered);
			Assert.False(frm.IsDisposed);
			// No is queued for the prompt raised when the main window closes, so the prompt is
			// answered.
			TestProgram.Answer(DialogResult.No);
			app.mainWindow.Close();
		}

		[Fact]
		public void SearchHighlightsAndStepsThroughMatchesAndReplaceChangesThem()
		{
			CApplication app = TestProgram.Start();
			frmTextFile frm = NewTextFile(app);
			RichTextBox text = frm.getDisplayText;
			text.SelectedText = "the Word and the Word";
			Click(app, "File", "Search");
			// The search control is found by name among the window's direct children, and its
			// buttons by their control names.
			ctlSearch search = (ctlSearch)frm.Controls.Find("ctlSearch", false)[0];
			search.searchFor = "Word";
			((Button)search.Controls.Find("button1", true)[0]).PerformClick();
			// Matches are stored as start offsets: 'Word' begins at 4 and at 17 in 'the Word and
			// the Word'.
			Assert.Equal(new object[] { 4, 17 }, frm.getTextFile.SearchLocations.ToArray());
			text.Select(17, 4);
			// Matches are coloured with the UI's SearchFindHighlight colour.
			Assert.Equal(app.getUi.SearchFindHighlight, text.SelectionColor);
			Button findNext = (Button)search.Controls.Find("button2", true)[0];
			// Find Next moves from 4 to 17, and the next press wraps back to 4.
			findNext.PerformClick();
			Assert.Equal(17, text.SelectionStart);
			findNext.PerformClick();
			Assert.Equal(4, text.SelectionStart);

			// Clear takes the highlights off the matches.
			((Button)search.Controls.Find("button5", true)[0]).PerformClick();
			// Clear empties the match list and returns the matches to the text's normal colour and
			// regular weight.
			Assert.Empty(frm.getTextFile.SearchLocations);
			text.Select(17, 4);
			Assert.Equal(text.ForeColor, text.SelectionColor);
			Assert.False(text.SelectionFont.Bold);

			// The word to replace comes from the selection, 'Word' at offset 4, and Replace All
			// changes both occurrences.
			text.Select(4, 4);
			Click(app, "Edit", " Replace ");
			frm.Controls.Find("txtReplaceWith", true)[0].Text = "Light";
			((Button)frm.Controls.Find("btnReplaceAll", true)[0]).PerformClick();
			Assert.Equal("the Light and the Light", text.Text);
			// The document is changed, so No is queued for the save prompt raised when the main
			// window closes.
			TestProgram.Answer(DialogResult.No);
			app.mainWindow.Close();
		}

		[Fact]
		public void LaunchDocumentForPrintingSavesAndStartsTheEditor()
		{
			CApplication app = TestProgram.Start();
			// The program runs textedit.sh from its own folder; the test expects it to leave the
			// path it was given in textedit.log.
			string editor = Path.Combine(Application.StartupPath, "textedit.sh");
			if (!File.Exists(editor))
				File.Copy(Path.Combine(TestProgram.DataDir, "textedit.sh"), editor);
			string log = Path.Combine(Application.StartupPath, "textedit.log");
			// The old log is deleted so the wait below ends only on a log written by this launch.
			File.Delete(log);
			string psalm = Path.GetFullPath("docs/psalm.txt");
			frmTextFile frm = NewTextFile(app);
			frm.getDisplayText.SelectedText = "The Lord is my shepherd";

			TestProgram.AnswerFile(psalm);
			Click(app, "File", "Launch Document for Printing");
			Assert.Equal("The Lord is my shepherd", File.ReadAllText(psalm).TrimEnd());
			// The editor runs as a separate process, so the test polls for the log for up to five
			// seconds (50 × 100 ms).
			for (int i = 0; i < 50 && !File.Exists(log); i++) Thread.Sleep(100);
			Assert.Equal(psalm, File.ReadAllText(log).Trim());
			app.mainWindow.Close();
		}

		[Fact]
		public void CopyToDocumentPutsTheSelectedVerseTextInATextWindow()
		{
			CApplication app = TestProgram.Start();
			frmScripture bible = (frmScripture)app.mainWindow.loadScript(0);
			SelectVerseText(bible, "God created the heaven");
			// Copy to Document opens a text window holding only the selected words, and it becomes
			// the active child.
			Click(app, "Edit", "Copy to Document");
			frmTextFile doc = (frmTextFile)app.mainWindow.ActiveMdiChild;
			Assert.Equal("God created the heaven", doc.getDisplayText.Text);
			// No is queued for the save prompt the new document may raise when the main window
			// closes.
			TestProgram.Answer(DialogResult.No);
			app.mainWindow.Close();
		}
	}
}
