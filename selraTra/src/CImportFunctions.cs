/*
 * Imports a plain text file into a page table named in the form's textBox2, one row per page, with
 * the page's text and a label. Lines are gathered into a buffer, and a page-marker line ends the
 * current page. A segment whose first line starts with the textBox4 character can be held back as
 * notes, which are stored as one final row. Afterwards the form's cntPages is called. showPage and
 * openFileDialog load a stored page or a file into the form's richTextBox1.
 */
using System;
using System.Data;
using System.Windows.Forms;
using scriptLib;
using System.IO;

namespace selraTra {
public class CImportFunctions 
// this moves particular import-type "book" - a messy
// compiled text into a form that can be read by the software
// this processes TXT formats only at this point.
{
		protected frmBookBuilder BookForm;

		/// <summary>
		/// Set only by buildBook(int, string) to ptr. Tracing "A, marker, B, marker, C" gives 3,
		/// but a file that ends on a marker gives one more than the number of pages.
		/// </summary>
		public int pagesCurr = 0;

		public CImportFunctions(frmBookBuilder f)
		{
			BookForm = f;
		}

		public void  buildBook(int vol, string fileName)
		{
		 	string notes = "";
			long ptr = 1;
			// Set when checkBox1 is checked and a segment's first non-empty line starts with the
			// textBox4 character. That segment is then not stored as a page; it goes into notes
			// only if checkBox2 is enabled and checked, and otherwise it is dropped.
			bool nextCharNotPartOfSegment = false;

			CData thisData = BookForm.controller.data;

			// When chkDontDrop is checked, the table is kept and the new pages are appended to its
			// existing rows.
			if (!BookForm.chkDontDrop.Checked)
			{
				string sSQL="";
				try
				{
					sSQL = "DROP TABLE "+BookForm.textBox2.Text.Trim();
				}
				catch{}
				// COUNTER numbers the rows automatically, and showPage looks pages up by that num.
				string sSQL1 = " CREATE TABLE " + BookForm.textBox2.Text.Trim() + " ( num COUNTER  not null, page  text (100) ,[text] memo ) ";

				thisData.exeCommand(sSQL);
				thisData.exeCommand(sSQL1);
			}

			// ptr advances only when a page is inserted, so held-back segments don't use up page
			// numbers in the labels.
			string p = BookForm.tPageName.Text+": Page "+ptr.ToString();
			using(StreamReader sr =  File.OpenText(fileName))
			{
				BookForm.Text = fileName;
				
				string line;
				string buffer = "";
				while((line=sr.ReadLine()) != null)
				{
					try
					{
						// The trimmed line must equal the whole trimmed marker; a line that only
						// starts with the marker is treated as text.
						if (line.Trim().Equals(BookForm.tPageMarker.Text.Trim()))
						{
							if (buffer.Length>0 && nextCharNotPartOfSegment == false)
							{
								string sSQL = "insert into "+BookForm.textBox2.Text.Trim()+"(page,[text]) values(?, ?)";
								thisData.exeCommand(sSQL, p, buffer);
								ptr ++;
							}
							else if (buffer.Length >0 && BookForm.checkBox2.Enabled == true && BookForm.checkBox2.Checked)
							{
								notes = notes+buffer+ "\r";
							}

							p = BookForm.tPageName.Text+": Page "+ptr.ToString();
							nextCharNotPartOfSegment = false;
							buffer = "";
						}
						else if (line.Trim().Length>0)
						{
							// The check is made only when the buffer is empty, so only the
							// segment's first non-empty line decides it. That line is non-empty,
							// so Substring(0,1) has a character to take.
							if (buffer.Length == 0 && BookForm.checkBox1.Checked 
								&& line.Trim().Substring(0,1).Equals(BookForm.textBox4.Text.Trim()))
								nextCharNotPartOfSegment = true;

							// Apostrophes are changed to backticks, and each kept line ends with
							// "\r"; blank lines are dropped.
							buffer = buffer+line.Replace("'","`")+"\r";
						}
					}
					catch
					{
						// If classifying a line throws, the non-empty line is still kept in the
						// buffer, so its text isn't lost.
						if (line.Trim().Length>0)
							buffer = buffer+line.Replace("'","`")+"\r";
					}
				}
				
				// Text after the last marker is stored without needing a closing marker, and ptr
				// is not advanced for it.
				if (buffer.Length > 0 && nextCharNotPartOfSegment == false)
				{
					string sSQL = "insert into "+BookForm.textBox2.Text.Trim()+" (page,[text]) values(?, ?)";
					thisData.exeCommand(sSQL, p, buffer);
				}
				else if (buffer.Length >0 && BookForm.checkBox2.Enabled == true && BookForm.checkBox2.Checked)
					notes = notes+buffer+ "\r";

				p = line;
				buffer = "";
			}

			// All held-back segments are stored together in one row labelled 'Appended Text:
			// Notes'.
			if (notes.Length> 0  && BookForm.checkBox2.Enabled == true && BookForm.checkBox2.Checked)
			{
				string sSQL = "insert into "+BookForm.textBox2.Text.Trim()+" (page,[text]) values('Appended Text: Notes', ?)";
				thisData.exeCommand(sSQL, notes);
			}
			BookForm.cntPages();
			pagesCurr = (int)ptr;
		}


		/// <summary>
		/// Same import, but the file comes from a dialog, and a line counts as a marker when it
		/// starts with the marker text. For example, with marker "PAGE", the line "PAGE 12" ends a
		/// page.
		/// </summary>
		public void  buildBook(int vol, int x)
		{
			OpenFileDialog theDialog = new OpenFileDialog();
			theDialog.Filter = "Rich Text files (*.rtf)|*.rtf|txt files (*.txt)|*.txt|All files (*.*)|*.*";
			string notes = "";
			// Index 3 selects "All files".
			theDialog.FilterIndex = 3;
			long ptr = 1;

			if (theDialog.ShowDialog() == DialogResult.OK)
			{
				CData thisData = BookForm.controller.data;
			
				if (!BookForm.chkDontDrop.Checked)
				{
					string sSQL="";
					try
					{
						sSQL = "DROP TABLE "+BookForm.textBox2.Text.Trim();
					}
					catch{
						thisData.exeCommand("");
					}

					string sSQL1  = "CREATE TABLE  " + BookForm.textBox2.Text.Trim() + " (";
					// The database generates num as an identity value, and showPage looks pages up
					// by it.
					sSQL1 += " num int identity NOT NULL ,";
					sSQL1 += " page  TEXT (100) ,";
					sSQL1 += "[text] memo ) ";

					thisData.exeCommand(sSQL);
					thisData.exeCommand(sSQL1);
				}
				string p = BookForm.tPageName.Text+": Page "+ptr.ToString();
				using( StreamReader sr =  File.OpenText(theDialog.FileName) )
				{
					BookForm.Text = theDialog.FileName;
				
					bool nextCharNotPartOfSegment = false;

					string line;
					string buffer = "";
					while( (line=sr.ReadLine()) != null)
					{
						try
						{
							bool isPage = false;
							int pageMarkerSize = BookForm.tPageMarker.Text.Trim().Length;
							// The length test comes first, so a line shorter than the marker is
							// treated as text instead of making Substring throw.
							if (line.Trim().Length>=pageMarkerSize && line.Trim().Substring(0,pageMarkerSize).Equals(BookForm.tPageMarker.Text.Trim()))
							{
								isPage = true;
							}
							if (isPage)
							{
								try
								{
									if (buffer.Length>0 && nextCharNotPartOfSegment == false)
									{
										string sSQL =  "insert into "+BookForm.textBox2.Text.Trim()+" (page,[text])";
										sSQL += " values(?, ?)";
										thisData.exeCommand(sSQL, p, buffer.Replace("'","`"));
										ptr ++;
									}
									else if (buffer.Length >0 && BookForm.checkBox2.Enabled == true && BookForm.checkBox2.Checked)
									{
										notes = notes+buffer+ "\r";
									}
								}
								catch(Exception e){ string Xx = e.Message;
								}
								p = BookForm.tPageName.Text+": Page "+ptr.ToString();
								
								nextCharNotPartOfSegment = false;
								buffer = "";
							}
							else
							{
								try
								{
									if (line.Trim().Length>0)
									{
										if (buffer.Length == 0 && BookForm.checkBox1.Checked 
											&& line.Trim().Substring(0,1).Equals(BookForm.textBox4.Text.Trim()))
											nextCharNotPartOfSegment = true;

										buffer = buffer+line.Replace("'","`")+"\r";
									}
								}
								catch(Exception e){ string Xx = e.Message;
								}
							}
						}
						catch(Exception e)
						{
							string Xx = e.Message;
							if (line.Trim().Length>0)
								buffer = buffer+line.Replace("'","`")+"\r";
						}
					}
					
					if (buffer.Length > 0 && nextCharNotPartOfSegment == false)
					{
						string sSQL = "insert into "+BookForm.textBox2.Text.Trim()+" (page,[text]) values(?, ?)";
						thisData.exeCommand(sSQL, p, buffer);
					}
					else if (buffer.Length >0 && BookForm.checkBox2.Enabled == true && BookForm.checkBox2.Checked)
						notes = notes+buffer+ "\r";

					p = line;
					buffer = "";
				}
				if (notes.Length> 0  && BookForm.checkBox2.Enabled == true && BookForm.checkBox2.Checked)
				{
					string sSQL = "insert into "+BookForm.textBox2.Text.Trim()+" (page,[text]) values('Appended Text: Notes', ?)";
					thisData.exeCommand(sSQL, notes);
				}
			}
			// This runs even when the dialog is cancelled.
			BookForm.cntPages();
		}

        /// <summary>
        /// If no row has that num, Rows[0] throws. The title shows BookForm.pageId, not the page
        /// parameter.
        /// </summary>
        public void showPage(int page)
        {
            string sTable = BookForm.textBox2.Text.Trim();
            CData thisData = BookForm.controller.data;
            DataSet book = thisData.getDataSet("select * from " + sTable + " where num =" + page.ToString());

            BookForm.richTextBox1.Text = book.Tables[0].Rows[0]["text"].ToString();
            BookForm.Text = "Page " + BookForm.pageId.ToString();
        }

        public void showPage(int page, int a)
		{
			string sTable = "";
			CData thisData = BookForm.controller.data;
			DataSet book = thisData.getDataSet("select * from "+sTable+" where num ="+page.ToString());

			BookForm.Text  = "Page "+BookForm.pageId.ToString();
		}

        /// <summary>
        /// Reuses the form's dialog. The load type comes from the file name's last three
        /// characters: "notes.rtf" gives "rtf" and loads as RichText, and any other ending loads as
        /// PlainText. It returns an empty string in every case.
        /// </summary>
        public string openFileDialog()
		{
			OpenFileDialog dlg = BookForm.openFileDialog1;
			dlg.Filter =  "txt files (*.txt)|*.txt|All files (*.*)|*.*";
			dlg.FilterIndex = 2;

			if (dlg.ShowDialog() == DialogResult.OK)
			{
				RichTextBox rtxtBox = BookForm.richTextBox1;
				FileInfo info = new System.IO.FileInfo(dlg.FileName);
				string ext = dlg.FileName.Substring(dlg.FileName.Length-3,3);
				RichTextBoxStreamType t = RichTextBoxStreamType.PlainText;
				if (ext.Equals("rtf") || ext.Equals("srt"))
					t = RichTextBoxStreamType.RichText;

				try
				{
					rtxtBox.LoadFile(dlg.FileName, t);
				}
				catch(Exception e)
				{
					string save = e.Message;
					MessageBox.Show("This document could not be loaded. Check that the file exists and you have permission to open it.","OPen File",MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
			}
			return "";
		}
    }
}
