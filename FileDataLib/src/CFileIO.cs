/*
 * Loads a file into a RichTextBox and saves the box back, either through open and save dialogs or
 * through a path the caller already holds. Except in the HTML save, which always writes plain
 * text, the lower-cased extension picks rich text for rtf or srt and plain text otherwise. The
 * methods return a fileDat copy that describes the file. The name 'Failed' marks a cancelled
 * dialog or a failed save, and loads also report 1 or -1 through state. Errors loading or saving
 * the box are shown to the user in a message box.
 */
using System;
using System.Windows.Forms;
using System.IO;


namespace FileDataLib
{
	
	/// <summary>
	/// This is a value type: methods that change a fileDat change their own copy, so callers must
	/// keep the one returned.
	/// </summary>
	public struct fileDat
	{
		public string	name;
		public string	path;
		public string   ext;
		public int		sessionId;
		public int		index;
		public bool		isRichText;
	}

	public class CFileIO
	{
		public CFileIO(){}

		public fileDat readFile(RichTextBox rtb,ref bool bRichText, ref int state)
		{
			fileDat fData = openFileDialog();
			
			// openFileDialog leaves path null on a cancel. Its name 'CANCEL' is replaced by
			// 'Failed', and state is left untouched.
			if(fData.path == null)
			{
				fData.name = "Failed";
				return fData;//cancelled i/o op
			}
			
			string ext = extensionOf(fData.name);
			
			RichTextBoxStreamType t = RichTextBoxStreamType.PlainText;
			if (ext.Equals("rtf") || ext.Equals("srt"))
			{			
				t = RichTextBoxStreamType.RichText;
				// bRichText is only ever set to true, so a caller's earlier true survives loading
				// a plain text file and is copied into isRichText below.
				bRichText = true;
			}
			try
			{
				rtb.LoadFile(fData.path,t);
				state =1;
			}
			catch(Exception e)
			{
				string s = e.Message ;				
				MessageBox.Show ("This document could not be loaded.\rCheck that the file exists and you have permission to open it.\rMessage: " + e.Message, "Open File", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				// Here the name stays the chosen file's name; only the path overload sets 'Failed'
				// on a load error.
				state=-1;
			}

			fData.isRichText = bRichText;
			return fData;
		}


		public fileDat readFile(RichTextBox rtb,ref bool bRichText,ref int state,string file)
		{
			fileDat fData =new fileDat();
			fData.path =file;
			// Only a backslash is taken as a folder separator; with none, i is -1 and the whole
			// string becomes the name.
			int i = file.LastIndexOf("\\");
			string name = file.Substring(i+1);
			fData.name =name;

			// Takes everything after the last dot, so 'C:\docs\Notes.RTF' gives 'rtf'; a name
			// without a dot is taken whole.
			string ext = name.Substring(name.LastIndexOf(".")+1).ToLower();
			

			RichTextBoxStreamType t = RichTextBoxStreamType.PlainText;
			if (ext.Equals("rtf") || ext.Equals("srt"))
			{			
				t = RichTextBoxStreamType.RichText;
				bRichText = true;
			}
			try
			{				
				rtb.LoadFile(fData.path,t);
				state =1;
			}
			catch(Exception e)
			{
				string s=e.Message;
				MessageBox.Show("This document could not be loaded.\rCheck that the file exists and you have permission to open it.\rMessage: " + e.Message, "Open File", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				state=-1;
				fData.name="Failed";
			}
			fData.isRichText = bRichText;
			return fData;
		}
			

		
		public fileDat saveRtf(RichTextBox rtb,string pOldName)
		{			
			fileDat filedata = saveFileDialog(pOldName);
			// saveFileDialog puts the full chosen path into name, so the extension is read from
			// the end of the path.
			if (filedata.name.Equals("Failed"))
				return filedata;

			string ext = extensionOf(filedata.name);
			
			RichTextBoxStreamType t = RichTextBoxStreamType.PlainText;
			filedata.isRichText = false;

			if (ext.Equals("rtf") || ext.Equals("srt"))
			{			
				t = RichTextBoxStreamType.RichText;
				filedata.isRichText = true;
			}
			
			try
			{				
				saveBox(rtb, filedata.path, t);
			}
			catch (Exception e)
			{
				string s = e.Message;				
				tellSaveFailed(e);
				filedata.name = "Failed";
			}			
			return filedata;
		}


		public fileDat saveRtf(RichTextBox rtb,fileDat fileData)
		{//save a file using param details rather than asking user
			
			// A null path returns the fileDat unchanged, so its name is not set to 'Failed' on
			// this branch.
			if(fileData.path==null )
			{
				MessageBox.Show("Unable to save file. Use 'Save as' from the toolbar", "Save", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return fileData;
			}
			string ext = extensionOf(fileData.name);
			
			RichTextBoxStreamType t = RichTextBoxStreamType.PlainText;
			fileData.isRichText = false;
			if (ext.Equals("rtf") || ext.Equals("srt"))
			{			
				t = RichTextBoxStreamType.RichText;
				fileData.isRichText = true;
			}
			try
			{
				saveBox(rtb, fileData.path, t);
			}
			catch (Exception e)
			{
				string s=e.Message;				
				tellSaveFailed(e);
				fileData.name = "Failed";
			}
			return fileData;
		}
		public fileDat saveHtml(RichTextBox rtb,string fileName)
		{
			// This overload offers HTM, HTML, ASP and text filters and defaults to .htm.
			fileDat fd =saveFileDialog(fileName,true);
			if (!fd.name.Equals("Failed"))
			{
				string ext = fd.name.Substring(fd.name.Length -3,3);			
				RichTextBoxStreamType t = RichTextBoxStreamType.PlainText;
				fd.isRichText = false;
				// The HTML save writes the box's plain text, with no markup conversion, to
				// whatever path the dialog returned; a write that fails is told and named "Failed".
				try
				{
					saveBox(rtb, fd.path, t);
				}
				catch (Exception e)
				{
					tellSaveFailed(e);
					fd.name = "Failed";
				}
			}	
			return fd;
		}



		/// <summary>
		/// Takes the last three characters of the file name, in lower case, as the extension, so
		/// "notes.RTF" gives "rtf"; a name shorter than three characters is taken whole.
		/// </summary>
		private static string extensionOf(string name)
		{
			return name.Substring(Math.Max(0, name.Length -3)).ToLower();
		}

		/// <summary>Tells the user that a save failed, with the reason.</summary>
		private static void tellSaveFailed(Exception e)
		{
			MessageBox.Show("This document could not be saved.\rCheck that the folder exists and you have permission to write to it.\rMessage: " + e.Message, "Save", MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}

		/// <summary>
		/// Saves the box as rich text, or writes its text for plain text: the box's own plain text
		/// save (Mono's) breaks each line where it wraps on the screen.
		/// </summary>
		private static void saveBox(RichTextBox rtb, string path, RichTextBoxStreamType t)
		{
			if (t == RichTextBoxStreamType.PlainText)
				File.WriteAllText(path, rtb.Text);
			else
				rtb.SaveFile(path, t);
		}

		public fileDat openFileDialog( )
		{
			OpenFileDialog dlgOpen = new OpenFileDialog();
			dlgOpen.Filter = "Rich Text files (*.rtf)|*.rtf|txt files (*.txt)|*.txt|All files (*.*)|*.*";
			dlgOpen.FilterIndex = 1;

			// Every field is assigned because a struct local must be fully assigned before it is
			// returned.
			fileDat fData;
			fData.name= null;
			fData.path=null;
			fData.ext = null;
			fData.isRichText=false;
			fData.sessionId = 0;
			fData.index =0; //displayed index

			if (dlgOpen.ShowDialog() == DialogResult.OK)
			{
				// name gets only the file name from FileInfo, while path keeps the full path.
				System.IO.FileInfo f = new System.IO.FileInfo(dlgOpen.FileName);	
				fData.name = f.Name;
				fData.path = dlgOpen.FileName;
				return fData;
			}
			fData.name="CANCEL";
			return fData;
		}

		public fileDat saveFileDialog(string pOldName, bool html)
		{
			SaveFileDialog dlgSave = new SaveFileDialog();			
			
			dlgSave.Filter = "HTM files(*.htm)|*.htm|HTML files(*.html)|*.html|asp files(*.asp)|*.asp|text files(*.txt)|*.txt|All files (*.*)|*.*";
			dlgSave.FilterIndex = 1;
			dlgSave.DefaultExt = "htm";
			
			fileDat fData;
			// 'Failed' stays as the name unless the user confirms, which is how callers detect a
			// cancel.
			fData.name="Failed";
			fData.path=null;
			fData.ext = null;
			fData.isRichText=false;
			fData.sessionId = 0;
			fData.index =0; //displayed index
			
			try
			{
				dlgSave.FileName = pOldName;
				if(dlgSave.ShowDialog()==DialogResult.OK)
				{
					fData.path=dlgSave.FileName;
					fData.name=dlgSave.FileName;
					fData.ext = "rtf";
				}
				
			}
			catch(Exception e) 
			{
				// An exception from the dialog is swallowed, and the 'Failed' fileDat is returned.
				string sMsg = e.Message;
				sMsg = e.Message;
			}
			return fData;
		}

		public fileDat saveFileDialog(string pOldName)
		{
			SaveFileDialog dlgSave = new SaveFileDialog();

			dlgSave.Filter = "Rich Text files (*.rtf)|*.rtf|txt files (*.txt)|*.txt|All files (*.*)|*.*";
			dlgSave.FilterIndex = 1;
			dlgSave.DefaultExt = "rtf";
			try
			{
				dlgSave.FileName = pOldName;
			}
			catch(Exception se) 
			{
				string sm=se.Message;
				// A file name the dialog rejects is replaced by a default.
				dlgSave.FileName = "New File.rtf";
			}

			fileDat fData;
			fData.name="Failed";
			fData.path=null;
			fData.ext = null;
			fData.isRichText=false;
			fData.sessionId = 0;
			fData.index =0; //displayed index

			if(dlgSave.ShowDialog()==DialogResult.OK)
			{
				fData.path=dlgSave.FileName;
				// Here name holds the full path, unlike openFileDialog, which stores only the file
				// name.
				fData.name=dlgSave.FileName;
				fData.ext = "rtf";
			}
			
			
			return fData;
		}		
	}
}
