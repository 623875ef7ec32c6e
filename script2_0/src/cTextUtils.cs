/*
 * Loads script modules from the .smd database files in the application root and manages text
 * documents bound to editor forms. CModules opens each module over OLE DB and reads its header row
 * and up to three rows of texts. It records a module entry for each file and appends the volumes
 * the header selects to a list the caller passes in. CTextFile ties a document's file data to a
 * rich text control and its form: it opens and saves through CFileIO, shows the outcome on the
 * form and in the history, and prints by writing a temporary text file that the PrintPage callback
 * reads one page at a time. CHtmlEdit adds link and include helpers for the HTML edit form, and
 * HTML conversion is handed to a CHtmlConvert instance.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using FileDataLib;
using System.Drawing;
using System.IO;
using System.Data;
using System.Data.OleDb;
using scriptLib;

namespace script2_0
{
    //loaded module class.
    public class CModules
    {
        public const int MODULE_LOADED = 1;
        public const int MODULE_NOT_LOADED = 2;
        public const int MODULES_MAX = 2;
        /// <summary>
        /// The LOADMODULE codes come from a module's module_load_set column and pick which of its
        /// first three text rows become volumes; verifyLoader turns a code into three flags.
        /// </summary>
        public const int LOADMODULE_NONE = -1;
        public const int LOADMODULE_1 = 0;
        public const int LOADMODULE_2 = 1;
        public const int LOADMODULE_3 = 2;
        public const int LOADMODULE_1AND2 = 3;
        public const int LOADMODULE_1AND3 = 4;
        public const int LOADMODULE_2AND3 = 5;
        public const int LOADMODULE_ALL = 6;

        //accessable from any plugin to retrieve loaded modules.
        public ArrayList m_loadedModules;
        /// <summary>
        /// Supplies the root path that both the file scan and every connection string are built
        /// from.
        /// </summary>
        protected CApplication m_app;

        //constructor.
        public CModules(CApplication pApp)
        {
            m_app = pApp;
            m_loadedModules = new ArrayList();
        }

        //load all modules in application dir public & accessable from any plugin inherited from CPlugin
        public int loadModules(ref ArrayList pTextList)
        {
            // Only the top level of the root directory is searched; subfolders are not scanned.
            DirectoryInfo itsEntries = new DirectoryInfo(m_app.getRootPath);
            FileInfo[] itsDatabases = itsEntries.GetFiles("*.smd");

            DataSet dsEntries = new DataSet();
            // One instance is reused across files and replaced after each successful header read,
            // so a skipped file never adds an entry.
            module loaded = new module();

            foreach (FileInfo fileName in itsDatabases)
            {
                DataSet rst = new DataSet();
                try
                {
                    string cmd = "Select * from moduleData";
                    // Each query asks getConn for a new connection built from the same file name,
                    // so the header and the texts are read through separate connections.
                    OleDbCommand mCmd = new OleDbCommand(cmd, getConn(fileName.Name));
                    OleDbDataAdapter da = new OleDbDataAdapter(mCmd);
                    da.Fill(rst);

                    // Only the first row of moduleData counts. If that table is empty, Rows[0]
                    // throws IndexOutOfRangeException, which the catch below does not handle.
                    DataRow dr = rst.Tables[0].Rows[0];
                    loaded = new module();
                    loaded.FileName = fileName.Name;
                    // These casts unbox, so the columns must hold Int32 values. Any other type
                    // throws InvalidCastException, which is not caught either.
                    loaded.moduleId = (int)dr["module_id"];
                    loaded.ModuleTitle = dr["module_title"].ToString();
                    loaded.moduleLoadedState = (int)dr["module_load_set"];
                }
                catch (OleDbException er)
                {
                    string str = er.Message;
                    // A file whose header query raises an OleDbException is skipped, and the scan
                    // goes on with the next file.
                    continue;
                }

                // A module with no load selection is recorded without reading its Texts table, so
                // it adds nothing to pTextList and its nodeIDs and BookNames stay null.
                if (loaded.moduleLoadedState == CModules.LOADMODULE_NONE )
                {
                    m_loadedModules.Add(loaded); //loading all modules now.
                }
                else
                {
                    bool loadbook1 = false;
                    bool loadbook2 = false;
                    bool loadbook3 = false;

                    // The flags start false and are only set by a known code, so an unknown state
                    // value loads no volumes but still records the module.
                    verifyLoader(loaded.moduleLoadedState, ref loadbook1, ref loadbook2, ref loadbook3);

                    string cmdStr = "select * from Texts order by id";
                    try
                    {
                        OleDbCommand tCmd = new OleDbCommand(cmdStr, getConn(fileName.Name));
                        OleDbDataAdapter dt = new OleDbDataAdapter(tCmd);
                        dsEntries = new DataSet();
                        dt.Fill(dsEntries);
                    }
                    catch (OleDbException error)
                    {
                        string errStr = error.Message;
                        // This leaves the whole scan at once. Modules already recorded and volumes
                        // already added to pTextList remain, and the current module is not
                        // recorded.
                        return -1;
                    }
                    //we expect 2 or three results here.
                    string chapterTable = "ChapterHeader";
                    bool load_doc = false;
                    // Both arrays are sized to every row in Texts, but only indexes 0 to 2 are
                    // filled. With five rows, for example, slots 3 and 4 keep 0 and null.
                    loaded.nodeIDs = new int[dsEntries.Tables[0].Rows.Count];
                    loaded.BookNames = new string[dsEntries.Tables[0].Rows.Count];
                    // Set before any Add, so it is the index the module's first loaded volume takes
                    // in pTextList. Example: with 10 texts already listed, bookId becomes 10.
                    loaded.bookId = pTextList.Count;
                    for (int i = 0; i < dsEntries.Tables[0].Rows.Count; i++)
                    {
                        // Rows are read in id order, so the flags map to the three lowest ids.
                        // Rows past the third are ignored.
                        if (i <= 2)
                        {
                            load_doc = false; //set the loader flag.
                            switch (i)
                            {
                                case 0:
                                    load_doc = loadbook1;
                                    break;
                                case 1:
                                    load_doc = loadbook2;
                                    break;
                                case 2:
                                    load_doc = loadbook3;
                                    break;
                            }
                            // Every one of the first three rows gets a Volume and an entry in
                            // nodeIDs and BookNames, whether or not its flag asks for it to be
                            // loaded.
                            DataRow dr = dsEntries.Tables[0].Rows[i];
                            scriptLib.Volume txtOb1 = new scriptLib.Volume((int)dr["id"]);
                            loaded.nodeIDs[i] = txtOb1.getId();
                            loaded.BookNames[i] = txtOb1.Book;

                            // Only flagged rows are filled in from their columns and appended to
                            // pTextList, so the list holds just the selected volumes, in row
                            // order.
                            if (load_doc)
                            {
                                txtOb1.BookTable = dr["BookTable"].ToString();
                                txtOb1.NameTable = dr["NameTable"].ToString();
                                txtOb1.Book = dr["BookName"].ToString();
                                txtOb1.startChapter = (int)dr["book_id_start"];
                                txtOb1.endChapter = (int)dr["book_id_end"];

                                int type = (int)dr["type"];
                                bool v = (bool)dr["useView"];
                                // A chapter list table is set only for a Bible row with useView
                                // true. Other rows leave ListTable as the Volume constructor set
                                // it.
                                if (v == true && type == 1)
                                {
                                    txtOb1.ListTable = chapterTable;
                                }
                                txtOb1.isModule = true;
                                txtOb1.ModuleFile = fileName.Name;
                                // Type 1 means a Bible. Every other type is treated as an
                                // book, which is single-chapter exactly when useView is false.
                                if (type == 1)
                                {
                                    txtOb1.BookType = bookType.BIBLE;
                                }
                                else
                                {
                                    txtOb1.BookType = bookType.BOOK;
                                    txtOb1.isSingleChapter = !v;
                                }
                                pTextList.Add(txtOb1);
                            }
                        }

                    }
                    // This is reached only after the Texts query succeeds, and it records the
                    // module even if no flag selected any row.
                    m_loadedModules.Add(loaded);
                }
            }

            // This is the highest index in the file array, not a count of loaded modules. For
            // example, three .smd files give 2 and no files give -1, the same value the Texts
            // failure path returns.
            return itsDatabases.GetUpperBound(0);
        }

        /// <summary>
        /// Turns a load state into three flags, each saying whether that text row is loaded. For
        /// example, 4 (LOADMODULE_1AND3) sets pOne and pThree and clears pTwo. NONE and any
        /// unlisted value leave all three unchanged.
        /// </summary>
        private void verifyLoader(int loadState, ref bool pOne, ref bool pTwo, ref bool pThree)
        {
            switch (loadState)
            {
                case CModules.LOADMODULE_NONE:
                    break;
                case CModules.LOADMODULE_1:
                    pOne = true;
                    pTwo = false;
                    pThree = false;
                    break;
                case CModules.LOADMODULE_2:
                    pOne = false;
                    pTwo = true;
                    pThree = false;
                    break;
                case CModules.LOADMODULE_3:
                    pOne = false;
                    pTwo = false;
                    pThree = true;
                    break;
                case CModules.LOADMODULE_1AND2:
                    pOne = true;
                    pTwo = true;
                    pThree = false;
                    break;
                case CModules.LOADMODULE_1AND3:
                    pOne = true;
                    pTwo = false;
                    pThree = true;
                    break;
                case CModules.LOADMODULE_2AND3:
                    pOne = false;
                    pTwo = true;
                    pThree = true;
                    break;
                case CModules.LOADMODULE_ALL:
                    pOne = true;
                    pTwo = true;
                    pThree = true;
                    break;

            }
        }

        /// <summary>
        /// The Jet 4.0 connection string for a file name relative to the root path, which the two
        /// helpers below open too.
        /// </summary>
        public string getModuleConnStr(string modFile)
        {
            // The file name is joined to the root with a backslash. For example, root R and file
            // "a.smd" give a Data Source of R\a.smd. The user ID is empty.
            return "Provider=Microsoft.Jet.OLEDB.4.0;User ID=;Data Source=" + m_app.getRootPath + @"\" + modFile + ";";
        }
        //this function returns modules database classes.
        public CData getModuleDB(string modFile)
        {
            // Builds a CData over the module's connection string for callers that work on a module
            // file by name.
            return new CData(getModuleConnStr(modFile));
        }

        public OleDbConnection getConn(string fileName)
        {
            // Builds a CConn from the module's connection string and returns its connection.
            // loadModules passes this straight to its commands and adapters.
            return new CConn(getModuleConnStr(fileName)).conn();
        }

    }

    /// <summary>
    /// Class to prepare any textfile for open or save. 
    /// The CTextFile object is in charge of rendering the text from plain or rtf into required format.
    /// </summary>
    public class CTextFile:script2_0.CObjBase ,IPrintable,IRichTextToHTML
    {
        /// <summary>
        /// m_docID is never assigned in the code shown, so it stays 0.
        /// </summary>
        protected int m_docID;
        protected fileDat m_fileData;
        protected CFileIO m_fileIO;
        protected int m_index;
        protected bool m_richText;
        protected bool m_isFileLoading;
        protected bool m_TextChanged;
        /// <summary>
        /// Tells flagDocumentStateChange which save path to take. A successful open clears it, but
        /// the saves here do not.
        /// </summary>
        protected bool m_newdoc = true;
        /// <summary>
        /// When this is false, opens and saves leave the form's caption and status texts, and
        /// taskBarHist, unchanged.
        /// </summary>
        public bool m_setFormText = true;
        public Font startFont;
        public Color startColor;
        protected SaveFileDialog savDialog;
        protected fileDat temp;
        public scriptRTB m_boundText;
        protected System.Drawing.Printing.PrintDocument m_PrintDocument;
        /// <summary>
        /// This field holds the print reader between PrintPage calls, so each page goes on from
        /// where the last one stopped reading.
        /// </summary>
        protected StreamReader fileToPrint;
        protected CHtmlConvert m_htmlOp;

        /// <summary>
        /// Builds a plain document for the text form: it starts as a new file named "New File.rtf",
        /// takes the form's display control, and hooks PrintPage to the print document.
        /// </summary>
        public CTextFile( CApplication pApp,frmTextFile pForm):base(pApp,pForm)
        {
            m_newdoc = true;
            m_setFormText = true;
            m_fileIO  = new CFileIO();
            m_fileData = new fileDat();
            m_htmlOp = new CHtmlConvert(m_app);
            m_fileData.name = "New File.rtf";
            m_bindToForm = pForm;
            ptrSearch = -1;
            documentType = scriptLib.bookType.DOCUMENT;
            m_PrintDocument = new System.Drawing.Printing.PrintDocument();
            startFont = m_app.getUi.getFont(scriptLib.fontType.MAIN_DOC).font;
            m_boundText = pForm.getDisplayText;
            m_PrintDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(PrintPage);
        }

        /// <summary>
        /// Builds a hypertext document for the HTML form. Because m_docID is still 0 here, the name
        /// always comes out as "New File : 0".
        /// </summary>
        public CTextFile( CApplication pApp,frmHtmlEdit pForm):base(pApp,pForm)
        {
            m_fileIO  = new CFileIO();
            m_boundText = pForm.getDisplayText;
            m_fileData = new fileDat();
            m_htmlOp = new CHtmlConvert(m_app);
            m_fileData.name = "New File : "+m_docID.ToString();
            ptrSearch = -1;
            m_PrintDocument = new System.Drawing.Printing.PrintDocument();
            startFont = m_app.getUi.getFont(scriptLib.fontType.MAIN_DOC).font;
            documentType = scriptLib.bookType.HYPERTEXT;
            startFont = m_app.getUi.getFont(scriptLib.fontType.MAIN_DOC).font;
            m_PrintDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(PrintPage);
        }

        #region "Methods"

        /// <summary>
        /// Reads a file that CFileIO chooses into the bound control. If readFile returns a name of
        /// "Failed", the form is closed and none of this object's state is changed.
        /// </summary>
        public void openFile()
        {
            int state = 0;


            fileDat t_file = m_fileIO.readFile(m_boundText, ref m_richText, ref state);
            if (t_file.name.Equals("Failed"))
            {
                m_bindToForm.Close();
                return;
            }
            this.state = state;
            this.m_fileData = t_file;
            m_docName = t_file.name;
            m_docShortDescription = t_file.name;
            Name = t_file.name;
            // The rich text flag that readFile set is cleared again here, after the read.
            m_richText = false;
            LongDescription = t_file.path;
            m_newdoc = false;
            if (m_setFormText)
            {
                taskBarHist = "Opened File:: " + t_file.name;
                m_bindToForm.statusBarText = taskBarHist;
                m_bindToForm.Text = " Text File:" + m_fileData.name;
                m_bindToForm.statusLabelText = m_bindToForm.Text;
            }
            // History gets the path CFileIO returned. The overload below records the path the
            // caller passed instead, and its last two calls run in reverse order.
            m_app.getHistoryMgr.addToHistory(scriptLib.historyType.DOCUMENT_OPEN, t_file.path);
            m_app.mainWindow.setMainMenu();
        }

        /// <summary>
        /// Does the same as openFile(), but reads the given file path.
        /// </summary>
        public void openFile(string file)
        {
            int state = 0;
            fileDat t_file = m_fileIO.readFile(m_boundText, ref m_richText, ref state, file);
            if (t_file.name.Equals("Failed"))
            {
                m_bindToForm.Close();
                return;
            }
            this.state = state;
            this.m_fileData = t_file;
            m_docName = t_file.name;
            m_docShortDescription = t_file.name;
            Name = t_file.name;
            m_fileData =t_file; 
            m_richText = false;
            LongDescription = t_file.path;
            m_newdoc = false;
            if (m_setFormText)
            {
                taskBarHist = "Opened File:: " + t_file.name;
                m_bindToForm.statusBarText = taskBarHist;
                m_bindToForm.Text = " Text File:" + m_fileData.name;
                m_bindToForm.statusLabelText = m_bindToForm.Text;
            }

            m_app.mainWindow.setMainMenu();
            m_app.getHistoryMgr.addToHistory(scriptLib.historyType.DOCUMENT_OPEN, file);
        }

        /// <summary>
        /// Saves the control as RTF under the current name and keeps the returned file data. On
        /// "Failed", the name, path and form texts stay as they were.
        /// </summary>
        public void saveFile()
        {
            fileDat t_file;
            t_file = m_fileIO.saveRtf(m_boundText, m_fileData.name);

            if (t_file.name.Equals("Failed"))
            {
                return;
            }
           
            m_fileData = t_file;

            LongDescription = m_fileData.path;
            Name = m_fileData.name;

            if (m_setFormText)
            {
                // On the Yes path of flagDocumentStateChange, a non-empty taskBarHist is what
                // marks the save as successful. Here it is set only inside this m_setFormText
                // branch.
                taskBarHist = "Saved File:: " + t_file.name;
                m_bindToForm.statusBarText = taskBarHist;
                m_bindToForm.Text = " Text File:" + m_fileData.name;
                m_bindToForm.statusLabelText = m_bindToForm.Text;
            }
            m_app.getHistoryMgr.addToHistory(scriptLib.historyType.DOCUMENT_OPEN, t_file.path);
            m_app.mainWindow.setMainMenu();
        }

        /// <summary>
        /// Saves the control as HTML to the current path. On success it adopts the returned name
        /// and path and labels the form as an Html file.
        /// </summary>
        public void saveHtml()
        {
            fileDat t_file;
            t_file = m_fileIO.saveHtml(m_boundText, m_fileData.path);
                      
            if (t_file.name.Equals("Failed"))
            {               
                return;
            }
            
            m_fileData = t_file;

            LongDescription = m_fileData.path;
            Name = m_fileData.name;
            if (m_setFormText)
            {
                taskBarHist = "Saved :: " + t_file.name;
                m_bindToForm.statusBarText = taskBarHist;
                m_bindToForm.Text = " Html File:" + m_fileData.name;
                m_bindToForm.statusLabelText = m_bindToForm.Text;
            }
            m_app.getHistoryMgr.addToHistory(scriptLib.historyType.DOCUMENT_OPEN, t_file.path);
            m_app.mainWindow.setMainMenu();
        }
        /// <summary>
        /// Saves through the saveRtf overload that takes the current m_fileData. Unlike saveFile(),
        /// it adds no history entry.
        /// </summary>
        public void saveFile(fileDat fileData)
        {
           
            fileData = m_fileIO.saveRtf(m_boundText, m_fileData);

            if (fileData.name.Equals("Failed"))
            {                
                return;
            }
            
            m_fileData = fileData;
            LongDescription = m_fileData.path;
            Name = m_fileData.name;
            if (m_setFormText)
            {
                taskBarHist = "Saved File:: " + fileData.name;
                m_bindToForm.statusBarText = taskBarHist;
                m_bindToForm.Text = " Text File:" + m_fileData.name;
                m_bindToForm.statusLabelText = m_bindToForm.Text;
            }
            m_app.mainWindow.setMainMenu();
        }

        //this method populates installed fonts.
        public void getInstalledFonts(ToolStripComboBox pDropDown)
        {
            FontFamily[] fonts = FontFamily.Families;

            pDropDown.Items.Clear();
            // GetUpperBound gives the last index, so the bound is inclusive. The list ends up with
            // one entry for each installed family, in FontFamily.Families order.
            for (int i = 0; i <= fonts.GetUpperBound(0); i++)
            {
                pDropDown.Items.Add(fonts[i].Name);
            }
        }

        /// <summary>
        /// Returns true when the user picks Cancel, or Yes and the save fails, meaning the caller
        /// should stop its close or replace step. Without allowCancel only Yes/No is offered, so the
        /// result is always false.
        /// </summary>
        public bool flagDocumentStateChange(bool allowCancel)
        {
            if (m_bindToForm.TextChangedFlag)
            {
                DialogResult result = DialogResult.No;
                if (allowCancel)
                {
                    result = MessageBox.Show("The document " + LongDescription + " has unsaved changes.\n Do you want to save it now?", "Save?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                }
                else
                {
                    result = MessageBox.Show("The document " + LongDescription + " has unsaved changes.\n Do you want to save it now?", "Save?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                }

                switch (result)
                {
                    case DialogResult.Yes:
                        // An already saved or opened document is written back to its own file
                        // data. A new one goes through the name-based save. A save that fails or
                        // is cancelled sets no taskBarHist, and the caller stops where it may.
                        taskBarHist = "";
                        if (!docIsNew)
                        {
                            saveFile(docLoaded);
                        }
                        else
                        {
                            saveFile();
                        }
                        return allowCancel && taskBarHist.Length == 0;
                    case DialogResult.No:
                        return false;
                    case DialogResult.Cancel:
                        return true;

                }

            }

            return false;
        }

        public StreamReader savePrintDocToTemp (string ext)
        {
            temp = new fileDat();
            // The file name is the current tick count. For example, ext "txt" gives
            // APP_DOCS_PATH\<ticks>.txt with isRichText false, and only "rtf" marks the file as
            // rich text.
            temp.path = m_app.getUi.APP_DOCS_PATH+@"\" + DateTime.Now.Ticks.ToString() + "."+ext;
            temp.isRichText = ext.Equals("rtf");
            temp.ext = ext;
            temp.name = temp.path;


            // saveRtf returns the file data it wrote. The reader below opens that returned path,
            // so the caller gets the saved copy and not the live control.
            temp = m_fileIO.saveRtf(m_boundText, temp);


            if (temp.name.Equals("Failed"))
            {
                return null;
            }
            taskBarHist = "printing... " + temp.name;

            // The caller owns this reader and must close it. PrintDocument does so once Print
            // returns.
            return new System.IO.StreamReader(temp.path);

        }
        //print call back method.
        public void PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            float yPos = 0;
            int count = 0;
            float leftMargin = e.MarginBounds.Left;
            float topMargin = e.MarginBounds.Top;
            string line = null;


            // Calculate the number of lines per page. 
            float linesPerPage = e.MarginBounds.Height / m_boundText.Font.GetHeight(e.Graphics);

            // Print each line of the file. 
            while (count < linesPerPage)
            {
               line = fileToPrint.ReadLine();
                if (line == null)
                    break;


                yPos = topMargin + (count * m_boundText.Font.GetHeight(e.Graphics));

                e.Graphics.DrawString(line, m_boundText.Font, Brushes.Black, leftMargin, yPos, new StringFormat());
                count++;
            }

            // If more lines exist, print another page. 
            if (line != null)
                e.HasMorePages = true;
        }
        //to be executed when printing.
        public void PrintDocument()
        {

            // The text is copied to a temporary .txt file so PrintPage can read it line by line.
            // If that save fails, nothing is printed.
            fileToPrint = savePrintDocToTemp("txt");
            if (fileToPrint == null)
                return;
            // Print runs its pages before returning here, so the reader is closed only after the
            // last page has been read, or after Print fails.
            try
            {
                m_PrintDocument.Print();
            }
            finally
            {
                fileToPrint.Close();
            }
        }
        //payback to the print dialog.
        public void showPrintDialog()
        {
            PrintDialog dialog = new PrintDialog();
            dialog.Document = m_PrintDocument;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                string str = dialog.PrinterSettings.PrinterName;
                // The dialog's document replaces the stored one before printing, so the settings
                // chosen in the dialog apply to this print.
                m_PrintDocument = dialog.Document;
                PrintDocument();
            }
        }


        #endregion

        #region "Properties"
        public string baseCaption
        {
            get
            {
                // fBarText is not set in this class; the caption comes from whatever the base
                // class keeps there.
                return fBarText;
            }
        }

        public bool isFileLoading
        {
            get
            {
                return m_isFileLoading;
            }
            set
            {
                m_isFileLoading = value;
            }
        }

        public int records
        {
            get
            {
                // This is always 0; a text file reports no records.
                return 0;
            }
        }

        public bool docIsNew
        {
            get
            {
                return m_newdoc;
            }
            set
            {
                m_newdoc = value;
            }
        }
        public int bookID
        {
            get
            {
                // This passes through the base class's loaded_book_id. Nothing in this class sets
                // it.
                return loaded_book_id;
            }
        }

        /// <summary>
        /// Returns the current file data object itself, so the saveFile(docLoaded) call in
        /// flagDocumentStateChange passes m_fileData back in.
        /// </summary>
        public fileDat docLoaded
        {
            get
            {
                return m_fileData;
            }
        }

        public int docID
        {
            get
            {
                return m_docID;
            }
        }

        public RichTextBox htmlSRC
        {
            get
            {
                // Both HTML controls belong to the converter created in the constructor, not to
                // the bound form.
                return m_htmlOp.getSRCText;
            }


        }

        public RichTextBox htmlTarget
        {
            get
            {
                return m_htmlOp.getTargetText;
            }

        }

        public string getConvertedHtml
        {
            get
            {
                return m_htmlOp.HTMLRenderedText;
            }

        }

        public scriptRTB boundText
        {
            get { return m_boundText; }
            set { m_boundText = value; }
        }

        #endregion

        #region "IRichTextToHTML Members"

        public void convertToHTML(RichTextBox ptrRTB, RichTextBox ptrTarget, bool deleteBreaks, int minFontSize, bool isPlus)
        {
            // Each IRichTextToHTML member hands its arguments unchanged to the CHtmlConvert
            // instance and returns its result.
            m_htmlOp.convertToHTML(ptrRTB, ptrTarget, deleteBreaks, minFontSize, isPlus);
        }

        public string prepText(string textIn, string replVal, string replWithVal)
        {
            return m_htmlOp.prepText(textIn, replVal, replWithVal);
        }

        public string setFontValues(RichTextBox rtb)
        {
            return m_htmlOp.setFontValues(rtb);
        }

        public string getFontTag(Font font, Color sColor, bool closeTag)
        {
            return m_htmlOp.getFontTag(font, sColor, closeTag);
        }
        #endregion
    }

    /// <summary>
    /// Document type for the HTML edit form. It keeps the form with its concrete type and gives the
    /// hyperlink and include helpers a reference to this document.
    /// </summary>
    public class CHtmlEdit : CTextFile{
        private frmHtmlEdit m_bindForm;
        protected CHyperLinks m_Links;
        protected CInclude m_Include;

        public CHtmlEdit(CApplication pApp, frmHtmlEdit pForm)
            : base(pApp, pForm)
        {
            m_bindForm = pForm;
            m_Links = new CHyperLinks(m_app, this);
            m_Include = new CInclude(m_app, this);
        }

        /// <summary>
        /// This hides the base method rather than overriding it and reads the change flag from the
        /// HTML form. A call through a CTextFile reference runs the base version. As there, it returns
        /// true on Cancel, or on Yes when the save fails or is cancelled.
        /// </summary>
        public bool flagDocumentStateChange(bool allowCancel)
        {
            if (m_bindForm.TextChangedFlag)
            {
                DialogResult result = DialogResult.No;
                if (allowCancel)
                {
                    result = MessageBox.Show("The document " + LongDescription + " has unsaved changes.\n Do you want to save it now?", "Save?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                }
                else
                {
                    result = MessageBox.Show("The document " + LongDescription + " has unsaved changes.\n Do you want to save it now?", "Save?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                }

                switch (result)
                {
                    case DialogResult.Yes:
                        // A save that fails or is cancelled sets no taskBarHist.
                        taskBarHist = "";
                        if (!docIsNew)
                        {
                            // Both branches save through the RTF saves of the base class, not
                            // through saveHtml.
                            saveFile(docLoaded);
                        }
                        else
                        {
                            saveFile();
                        }
                        return allowCancel && taskBarHist.Length == 0;
                    case DialogResult.No:
                        return false;
                    case DialogResult.Cancel:
                        return true;

                }

            }

            return false;
        }

        public CHtmlConvert getConverter
        {
            get
            {
                // Exposes the same converter the IRichTextToHTML members use, so callers can reach
                // its rendered output and controls directly.
                return m_htmlOp;
            }
        }
    }
    
    
}
