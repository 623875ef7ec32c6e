/*
 * Drives the Bibliography window through the main window's menus, as a user would, and checks its
 * fields, its status bar and the stored table. The helpers reach controls by position: item 5 of
 * the first top-level menu opens the window, the window's own menu sits at index 1, and the fields
 * are the non-label children of the window's first control, in collection order. Each test starts
 * the program, and two restart it to show that saves and deletes were stored.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using script2_0;
using Xunit;

namespace Scriptorium.Tests
{
	public class BibliographyTests
	{
		/// <summary>
		/// Positions of the items in the window's Bibliography menu, as Click takes them; if the
		/// menu's order changes, these must change with it.
		/// </summary>
		const int NEW = 3, SAVE = 4, DELETE = 5, CANCEL = 6, FIRST = 8, PREVIOUS = 9, NEXT = 10, LAST = 11;
		const string PILGRIM = "The Pilgrim's Progress", IMITATION = "The Imitation of Christ";

		/// <summary>Program > Bibliography, as the menu opens it.</summary>
		static frmBibliography Open(CApplication app)
		{
			// DoEvents handles the messages the click posted before ActiveMdiChild is read, so the
			// cast meets the newly opened window.
			app.mainWindow.Menu.MenuItems[0].MenuItems[5].PerformClick();
			Application.DoEvents();
			return (frmBibliography)app.mainWindow.ActiveMdiChild;
		}

		/// <summary>Clicks the item at this position of the window's Bibliography menu.</summary>
		static void Click(CApplication app, int item)
		{
			MenuItem menu = app.mainWindow.Menu.MenuItems[1];
			// Fails at once if index 1 is not the Bibliography menu, rather than clicking an item
			// of some other menu.
			Assert.Equal("Bibliography", menu.Text);
			menu.MenuItems[item].PerformClick();
		}

		/// <summary>The window's fields: Title, Publisher, Location, Format, Category, codes, Notes.</summary>
		static List<Control> Fields(frmBibliography frm)
		{
			List<Control> fields = new List<Control>();
			// Texts and Type both rely on this order matching Title, Publisher, Location, Format,
			// Category, codes, Notes.
			foreach (Control c in frm.Controls[0].Controls)
				if (!(c is Label)) fields.Add(c);
			return fields;
		}

		static string[] Texts(frmBibliography frm)
		{
			return Fields(frm).ConvertAll(delegate(Control c) { return c.Text; }).ToArray();
		}

		/// <summary>Types the values into the fields in order; a number goes into its box's text, as typed.</summary>
		static void Type(frmBibliography frm, params string[] values)
		{
			List<Control> fields = Fields(frm);
			// Only as many fields as values are set and the rest keep their text, which lets the
			// edit tests retype just the first two or four.
			for (int i = 0; i < values.Length; i++)
			{
				Control box = fields[i];
				// When a field holds a TextBox, the text goes into that inner box; if it holds
				// several, the last one found wins.
				foreach (Control c in fields[i].Controls)
					if (c is TextBox) box = c;
				box.Text = values[i];
			}
		}

		/// <summary>The stored format notes of the entry, which the window does not show.</summary>
		static object FormatNotes(CApplication app, int id)
		{
			// Rows[0] throws if no entry has this id.
			return app.getLocalData.getDataSet("select FormatNotes from Bibliography where BibliographyEntryID=" + id).Tables[0].Rows[0][0];
		}

		[Fact]
		public void MovesStepThroughTheShippedEntriesStoppingAtTheEnds()
		{
			CApplication app = TestProgram.Start();
			frmBibliography frm = Open(app);
			// The first shipped entry, with Format and Category read back as text.
			Assert.Equal(new[] { PILGRIM, "Nathaniel Ponder", "London", "1", "1", "ALL,HIS", "First part published 1678." }, Texts(frm));
			// At the first entry, the first two Bibliography menu items are disabled.
			Assert.False(app.mainWindow.Menu.MenuItems[1].MenuItems[0].Enabled);
			Assert.False(app.mainWindow.Menu.MenuItems[1].MenuItems[1].Enabled);

			Click(app, NEXT);
			Assert.Equal(IMITATION, Texts(frm)[0]);
			Assert.Equal("DEV", Texts(frm)[5]);
			// Next at the last entry stays on it, and Previous at the first stays there too.
			Click(app, NEXT);
			Assert.Equal(IMITATION, Texts(frm)[0]);
			Click(app, PREVIOUS);
			Assert.Equal(PILGRIM, Texts(frm)[0]);
			Click(app, PREVIOUS);
			Assert.Equal(PILGRIM, Texts(frm)[0]);
			Click(app, LAST);
			Assert.Equal(IMITATION, Texts(frm)[0]);
			Click(app, FIRST);
			Assert.Equal(PILGRIM, Texts(frm)[0]);
			app.mainWindow.Close();
		}

		[Fact]
		public void NewEntryWithQuotesAndTwoCodesIsFoundAfterRestartAndEdited()
		{
			CApplication app = TestProgram.Start();
			frmBibliography frm = Open(app);
			Click(app, NEW);
			// A new entry shows empty text fields and -1 in both number fields.
			Assert.Equal(new[] { "", "", "", "-1", "-1", "", "" }, Texts(frm));
			string[] entry = { "Calvin's Institutes", "O'Neil", "St 'Andrews'", "2", "3", "THE,HIS", "Book \"one\" isn't short" };
			Type(frm, entry);
			Click(app, SAVE);
			// Two shipped entries plus the new one give "3 of 3", and the saved entry is read by
			// id 3 with "NA" as its format notes.
			Assert.Equal("Bibliography entry 3 of 3", app.mainWindow.statusBarText);
			Assert.Equal("NA", FormatNotes(app, 3));
			entry[3] = "7";
			Type(frm, entry[0], entry[1], entry[2], entry[3]);
			Click(app, SAVE);
			app.mainWindow.Close();

			// Saving an edit keeps the stored format notes.
			app = TestProgram.Restart();
			// Set directly in the table after the restart, so the save below must keep a value the
			// window never shows.
			app.getLocalData.exeCommand("update Bibliography set FormatNotes='Octavo' where BibliographyEntryID=3");
			frm = Open(app);
			Click(app, LAST);
			Assert.Equal(entry, Texts(frm));
			Type(frm, "Calvin's Institutes, 2nd ed.", "Clarke's");
			Click(app, SAVE);
			Assert.Equal("Octavo", FormatNotes(app, 3));
			// Moving away and back makes the fields show the entry again rather than the text just
			// typed.
			Click(app, FIRST);
			Click(app, LAST);
			entry[0] = "Calvin's Institutes, 2nd ed.";
			entry[1] = "Clarke's";
			Assert.Equal(entry, Texts(frm));
			Assert.Equal("Bibliography entry 3 of 3", app.mainWindow.statusBarText);
			app.mainWindow.Close();
		}

		[Fact]
		public void CancelPutsBackTheStoredEntryAndDeleteAsksFirst()
		{
			CApplication app = TestProgram.Start();
			frmBibliography frm = Open(app);
			string[] stored = Texts(frm);
			Type(frm, "Changed", "Someone", "Paris", "5", "6", "X,Y", "Gone");
			Click(app, CANCEL);
			Assert.Equal(stored, Texts(frm));
			Click(app, NEW);
			Type(frm, "Never saved");
			Click(app, CANCEL);
			Assert.Equal(stored, Texts(frm));

			// With No answered, Delete keeps the entry and the count stays at 2.
			TestProgram.Answer(DialogResult.No);
			Click(app, DELETE);
			Assert.Equal(stored, Texts(frm));
			Assert.Equal("Bibliography entry 1 of 2", app.mainWindow.statusBarText);

			TestProgram.Answer(DialogResult.Yes);
			Click(app, DELETE);
			Assert.Equal(IMITATION, Texts(frm)[0]);
			Assert.Equal("Bibliography entry 1 of 1", app.mainWindow.statusBarText);
			app.mainWindow.Close();

			// After the restart the deleted entry is still gone: Next at the only entry stays on
			// it.
			app = TestProgram.Restart();
			frm = Open(app);
			Click(app, NEXT);
			Assert.Equal(IMITATION, Texts(frm)[0]);
			Assert.Equal("Bibliography entry 1 of 1", app.mainWindow.statusBarText);
			app.mainWindow.Close();
		}
	}
}
