using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using script2_0;
using Xunit;

// The program's windows share the working folder and the history file, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Scriptorium.Tests
{
	/// <summary>Starts the program as CApplication.Main does, on a fresh copy of the shipped data.</summary>
	public static class TestProgram
	{
		/// <summary>The folder the shipped data is built into beside the test assembly.</summary>
		public static string DataDir
		{
			get { return Path.GetDirectoryName(typeof(TestProgram).Assembly.Location); }
		}

		/// <summary>The shipped files the program reads from its own folder (Application.StartupPath).</summary>
		public static readonly string[] ProgramFiles = { "history.txt", "base.htm", "references.spi", "dictionary.spi", "prayers.smd" };

		/// <summary>
		/// A new working folder holding a fresh copy of exegesis.mdb and a docs folder. Under dotnet
		/// test the program's folder is the test host's, so fresh copies of the shipped files it
		/// reads from there are put beside the test host, and UIParam.txt starts from its defaults.
		/// </summary>
		public static string FreshFolder()
		{
			if (pending != null) pending.Stop();
			foreach (string file in ProgramFiles)
				File.Copy(Path.Combine(DataDir, file), Path.Combine(Application.StartupPath, file), true);
			File.Delete(Path.Combine(Application.StartupPath, "UIParam.txt"));
			string dir = Path.Combine(Path.GetTempPath(), "scriptorium-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(dir, "docs"));
			File.Copy(Path.Combine(DataDir, "exegesis.mdb"), Path.Combine(dir, "exegesis.mdb"));
			Environment.CurrentDirectory = dir;
			return dir;
		}

		public static CApplication Start()
		{
			FreshFolder();
			return Restart();
		}

		/// <summary>Starts again on the data of the current working folder, as a second run does.</summary>
		public static CApplication Restart()
		{
			CApplication app = new CApplication();
			frmMainWin win = new frmMainWin(app);
			app.mainWindow = win;
			win.Show();
			Application.DoEvents();
			return app;
		}

		/// <summary>The item of this menu with this text, or null.</summary>
		public static MenuItem Item(Menu menu, string text)
		{
			foreach (MenuItem item in menu.MenuItems)
				if (item.Text == text) return item;
			return null;
		}

		/// <summary>Clicks the item found by this path of texts in the main window's current menu, e.g. Click(app, "File", "Save As").</summary>
		public static void Click(CApplication app, params string[] path)
		{
			Click(app.mainWindow.Menu, path);
		}

		/// <summary>Clicks the item found by this path of texts in this menu.</summary>
		public static void Click(Menu menu, params string[] path)
		{
			foreach (string text in path)
			{
				menu = Item(menu, text);
				Assert.True(menu != null, string.Join(" > ", path) + " not found");
			}
			((MenuItem)menu).PerformClick();
			Application.DoEvents();
		}

		/// <summary>The control of this name on the form or control.</summary>
		public static T Named<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true)[0];
		}

		/// <summary>
		/// Answers the next modal dialog the program shows, such as a message box, with this button,
		/// and then the one it brings, if a button is given.
		/// </summary>
		public static void Answer(DialogResult answer, DialogResult? then = null)
		{
			OnNextDialog(delegate(Form dialog)
			{
				if (then != null) Answer(then.Value);
				dialog.DialogResult = answer;
			});
		}

		/// <summary>
		/// Answers the next file dialog the program shows with this path, as typed and confirmed (null
		/// confirms the name it offers), and then the message box it brings, if a button is given.
		/// </summary>
		public static void AnswerFile(string path, DialogResult? then = null)
		{
			OnNextDialog(delegate(Form dialog)
			{
				BindingFlags field = BindingFlags.NonPublic | BindingFlags.Instance;
				object fileDialog = dialog.GetType().GetField("owner", field).GetValue(dialog);
				if (path != null)
					((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", field).GetValue(fileDialog)).Text = path;
				if (then != null) Answer(then.Value);
				((Button)typeof(FileDialog).GetField("openSaveButton", field).GetValue(fileDialog)).PerformClick();
			});
		}

		/// <summary>The answer still waiting for its dialog; a new answer or a new start drops it.</summary>
		static Timer pending;

		/// <summary>The title of the dialog the last answer went to; null while the answer waits.</summary>
		public static string Answered;

		static void OnNextDialog(Action<Form> answer)
		{
			if (pending != null) pending.Stop();
			Answered = null;
			Timer timer = pending = new Timer();
			timer.Interval = 200;
			timer.Tick += delegate
			{
				// The newest modal form, such as a message box over a file dialog.
				Form modal = null;
				foreach (Form form in Application.OpenForms)
					if (form.Modal) modal = form;
				if (modal == null) return;
				timer.Stop();
				Answered = modal.Text;
				answer(modal);
			};
			timer.Start();
		}
	}
}
