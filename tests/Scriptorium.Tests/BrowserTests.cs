/*
 * Drives the browser window through the main window's menus and checks what it shows, its current
 * address (getDocRefDescription), its browser history and its bookmarks. Page writes small HTML
 * files into the working folder, and addresses are compared as file URIs through Uri.AbsoluteUri.
 * The expected text is the page's heading, a line break, then its paragraph with the line break
 * and indent turned into one space and &amp; shown as &. Some tests save a bookmark, restart and
 * check that it was read back.
 */
using System;
using System.IO;
using System.Windows.Forms;
using script2_0;
using scriptLib;
using Xunit;
using static Scriptorium.Tests.TestProgram;

namespace Scriptorium.Tests
{
	public class BrowserTests
	{
		[Fact]
		public void OpenGoBackForwardRefreshAndHomeShowTheRightPage()
		{
			CApplication app = TestProgram.Start();
			frmBrowser frm = OpenBrowser(app);
			// A fresh browser opens on the home page.
			Assert.StartsWith("Scriptorium\r\nThe browser's home page.", Shown(frm));
			string a = Page("a.htm", "A"), b = Page("b.htm", "B");

			// The path given here is what the Open dialog returns.
			TestProgram.AnswerFile(a);
			Click(app, "Browser", "Open");
			Assert.Equal("A\r\nAlpha & text", Shown(frm));
			// The window's first TextBox child is the address box that Go reads.
			Controls<TextBox>(frm)[0].Text = b;
			Click(app, "Browser", "Go");
			Assert.Equal(new Uri(b).AbsoluteUri, frm.getDocRefDescription);
			Click(app, "Browser", "Back");
			Assert.Equal(new Uri(a).AbsoluteUri, frm.getDocRefDescription);
			Click(app, "Browser", "Forward");
			Assert.Equal("B\r\nAlpha & text", Shown(frm));
			// b.htm is rewritten while it is shown, so Refresh must read it from disk again to
			// show "B again".
			Page("b.htm", "B again");
			Click(app, "Browser", "Refresh");
			Assert.Equal("B again\r\nAlpha & text", Shown(frm));
			Click(app, "Browser", "Home");
			Assert.Equal(new Uri(app.getUi.HTTP_START_URL).AbsoluteUri, frm.getDocRefDescription);
			app.mainWindow.Close();
		}

		[Fact]
		public void AnAddressThatCannotBeLoadedIsSaidSoAndNotKept()
		{
			CApplication app = TestProgram.Start();
			frmBrowser frm = OpenBrowser(app);
			// The search reuses the open browser rather than opening another; its address is
			// WEB_SEARCH_URL followed by the word, which this test expects to fail to load.
			app.mainWindow.launchSearch("grace");
			Assert.Same(frm, app.mainWindow.findBrowser());
			Assert.StartsWith("This address cannot be loaded: " + frmMainWin.WEB_SEARCH_URL + "grace", Shown(frm));
			app.mainWindow.launchURL(Path.GetFullPath("missing.htm"));
			Assert.StartsWith("This address cannot be loaded: " + new Uri(Path.GetFullPath("missing.htm")).AbsoluteUri, Shown(frm));
			// History holds just one entry, so neither failed address was kept.
			Assert.Single(app.getHistoryMgr.getHistoryList(historyType.BROWSER_NAV));
			app.mainWindow.Close();
		}

		[Fact]
		public void ABookmarkIsListedAfterARestartAndGoesToItsPage()
		{
			CApplication app = TestProgram.Start();
			string a = Page("a.htm", "Page A");
			OpenBrowser(app).navigateURL(a);
			Click(app, "Browser", "Add Current to Bookmarks");
			app.mainWindow.Close();

			app = TestProgram.Restart();
			frmBrowser frm = OpenBrowser(app);
			ListBox pane = Controls<ListBox>(frm)[0];
			// After the restart, the bookmark is listed under its page title.
			Assert.Equal(new[] { "Page A" }, new[] { (string)pane.Items[0] });
			Assert.Equal(new Uri(a).AbsoluteUri, frm.getBookmarks.geturi(0).address);
			// Asking past the last bookmark gives an entry with id -1, which shows that only one
			// bookmark is stored.
			Assert.Equal(-1, frm.getBookmarks.geturi(1).id);
			Click(app, "Browser", "Toggle Navigation Pane");
			Assert.False(pane.Visible);
			Click(app, "Browser", "Toggle Navigation Pane");
			Assert.True(pane.Visible);
			// Selecting a bookmark in the pane navigates to its address.
			pane.SelectedIndex = 0;
			Assert.Equal(new Uri(a).AbsoluteUri, frm.getDocRefDescription);
			app.mainWindow.Close();
		}

		[Fact]
		public void BrowserHistoryListsThePagesVisitedAndGoesToOne()
		{
			CApplication app = TestProgram.Start();
			frmBrowser frm = OpenBrowser(app);
			string a = Page("a.htm", "Page A"), b = Page("b.htm", "Page B");
			frm.navigateURL(a);
			frm.navigateURL(b);
			Click(app, "Browser", "Refresh");
			string home = new Uri(app.getUi.HTTP_START_URL).AbsoluteUri;
			// Newest first, with the home page from startup last; Refresh adds no second entry for
			// b.
			Assert.Equal(new[] { new Uri(b).AbsoluteUri, new Uri(a).AbsoluteUri, home },
				app.getHistoryMgr.getHistoryList(historyType.BROWSER_NAV));
			// The third name is an item inside the Browser History submenu, labelled with its
			// address.
			Click(app, "History", "Browser History", new Uri(a).AbsoluteUri);
			Assert.Equal(new Uri(a).AbsoluteUri, frm.getDocRefDescription);
			app.mainWindow.Close();
		}

		[Fact]
		public void PageTextIsSavedCopiedToATextWindowAndOpenedFromOne()
		{
			CApplication app = TestProgram.Start();
			frmBrowser frm = OpenBrowser(app);
			frm.navigateURL(Page("a.htm", "Page A"));
			string saved = Path.GetFullPath("page.txt");
			TestProgram.AnswerFile(saved);
			Click(app, "Browser", "Save Page Text");
			// The saved file holds the same text the window shows.
			Assert.Equal("Page A\r\nAlpha & text", File.ReadAllText(saved));

			Click(app, "Browser", "Copy Page to Text Document");
			frmTextFile txt = (frmTextFile)app.mainWindow.ActiveMdiChild;
			Assert.Contains("Alpha & text", txt.getDisplayText.Text);

			// The text window now holds a path; with all of it selected, "Open in browser" loads
			// that path in the existing browser window frm.
			txt.getDisplayText.Text = Page("b.htm", "Page B");
			txt.getDisplayText.SelectAll();
			foreach (MenuItem item in txt.getDisplayText.ContextMenu.MenuItems)
				if (item.Text == "Open in browser") item.PerformClick();
			Assert.Equal("Page B\r\nAlpha & text", Shown(frm));
			// No answers the save prompt that the changed text window raises while the main window
			// closes.
			TestProgram.Answer(DialogResult.No);
			app.mainWindow.Close();
		}

		/// <summary>Program > Browser, as the menu opens it.</summary>
		static frmBrowser OpenBrowser(CApplication app)
		{
			// The menu text includes its surrounding spaces, so it must match exactly.
			Click(app, "Program", " Browser ");
			return (frmBrowser)app.mainWindow.ActiveMdiChild;
		}

		/// <summary>A page in the working folder with this title and heading; returns its path.</summary>
		static string Page(string name, string title)
		{
			// The title fills both the title and the h1, and the paragraph spans a line break and
			// holds an entity, to test how the shown text is produced.
			File.WriteAllText(name, "<html><head><title>" + title + "</title></head>\n<body><h1>" + title + "</h1>\n<p>Alpha &amp;\n text</p></body></html>");
			return Path.GetFullPath(name);
		}

		/// <summary>The text the browser window shows.</summary>
		static string Shown(frmBrowser frm)
		{
			// The text is read from the first child control of the first AxWebBrowser in the
			// window.
			return Controls<AxSHDocVw.AxWebBrowser>(frm)[0].Controls[0].Text;
		}

		static System.Collections.Generic.List<T> Controls<T>(Control parent) where T : Control
		{
			System.Collections.Generic.List<T> found = new System.Collections.Generic.List<T>();
			// Only direct children are searched, in collection order, so index 0 means the first
			// such child.
			foreach (Control c in parent.Controls)
				if (c is T) found.Add((T)c);
			return found;
		}
	}
}
