/*
 * Routes context-menu commands for a rich text display to clipboard operations, font toggling and
 * the form that owns the display. A constructor binds the display, the application and at most one
 * form, and sets m_typeOf. The menu builders then wire each MenuItem's Click event to a handler on
 * the same instance, so every handler acts on the display and form that instance was given.
 * Handlers that may run for any form try each form field in turn and swallow the exceptions that
 * null fields raise, while other handlers call one form directly and need the matching
 * constructor. getContextMenuItems picks its extra items from its type argument, which is separate
 * from m_typeOf, the value copyRef and the Copy with Reference switch read.
 */
namespace script2_0 {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Data;
    using System.Windows.Forms;
    using scriptLib;

    public class CTextOp {
        /// <summary>
        /// The rich text box that every text, selection and font handler works on. It is null after
        /// the CApplication-only constructor, so those handlers then throw NullReferenceException.
        /// </summary>
        protected scriptRTB displayText;
        /// <summary>
        /// Holds the DataObject most recently built by saveTextToClipBrd or copyRef. Each call
        /// replaces it with a new one.
        /// </summary>
        protected DataObject dObj ;
        /// <summary>
        /// Each constructor sets at most one of these four form fields and leaves the rest null.
        /// Calls on a null field throw, and the try/catch chains in the dispatch handlers catch
        /// that and move on to the next form.
        /// </summary>
        protected frmHtmlEdit bndHtmlForm = null;
        protected frmTextFile bndTextForm = null;
        protected frmScripture bndScriptForm = null;
        /// <summary>
        /// Unlike the other three, this field is public, so code outside the class can read or set
        /// the bound book form.
        /// </summary>
        public  frmBook bndDigitalForm = null;
        /// <summary>
        /// Decides which reference source copyRef uses and whether "Copy with Reference" is
        /// enabled. It stays WWW when a constructor without a form is used.
        /// </summary>
        protected scriptLib.bookType m_typeOf = scriptLib.bookType.WWW;
        /// <summary>
        /// Gives browserGo and GoogleMe access to mainWindow.
        /// </summary>
        private CApplication m_app;

        /// <summary>
        /// Binds a text file form. The DOCUMENT type lets copyRef take its reference from
        /// bndTextForm and lets replace() reach a form.
        /// </summary>
        public CTextOp(scriptRTB pDisplayText, frmTextFile pForm, CApplication pApp) {
            m_app = pApp;
           m_typeOf = bookType.DOCUMENT;
            bndTextForm = pForm;
            displayText = pDisplayText;
        }

        public CTextOp(scriptRTB pDisplayText, frmScripture pForm, CApplication pApp)
        {
            m_app = pApp;
            bndScriptForm = pForm;
            displayText = pDisplayText;
            // Scripture views take their type from the loaded document rather than a fixed value.
            // The type can therefore be BIBLE or another type, depending on the scripture shown.
            m_typeOf = pForm.getScripture.documentType;           
        }

        /// <summary>
        /// Binds a book form. With DIGITAL, copyRef reads bndDigitalForm's reference description.
        /// </summary>
        public CTextOp(scriptRTB pDisplayText, frmBook pForm, CApplication pApp)
        {
            m_app = pApp;
            bndDigitalForm = pForm;
            displayText = pDisplayText;
            m_typeOf = bookType.DIGITAL;
        }

        /// <summary>
        /// Binds the hypertext editor form. copyRef has no branch for HYPERTEXT, so calling it here
        /// puts a DataObject with no data set on the clipboard.
        /// </summary>
        public CTextOp(scriptRTB pDisplayText, frmHtmlEdit pForm, CApplication pApp) {
            m_app = pApp;
            bndHtmlForm = pForm;
            displayText = pDisplayText;
            m_typeOf = bookType.HYPERTEXT;
        }
        
        /// <summary>
        /// No form is bound. Handlers that call a form directly, such as replace or bookMark, throw
        /// NullReferenceException, while the try/catch chains do nothing.
        /// </summary>
        public CTextOp(scriptRTB pDisplay, CApplication pApp) {
            m_app = pApp;
            displayText = pDisplay;
        }
        /// <summary>
        /// Only the application is set and displayText stays null. Menu building for non-BIBLE
        /// types and the clipboard helpers can still run.
        /// </summary>
        public CTextOp(CApplication pApp){ m_app = pApp; }
        
		/// <summary>
		/// Copies the plain selection with no reference appended; copyRef produces the referenced
		/// form.
		/// </summary>
		public void copy(object sender, System.EventArgs e) {
			saveTextToClipBrd(displayText.SelectedText);
		}


		/// <summary>
		/// Calls bndTextForm with no null check, so it needs the frmTextFile constructor. The
		/// context menu offers Replace only for the DOCUMENT type.
		/// </summary>
		public void replace(object sender, System.EventArgs e) {
            bndTextForm.replace();
	    }

	    /// <summary>
	    /// Tries all four forms in order. A null field throws, the empty catch moves on, and so
	    /// usually only the bound form acts. Text and hypertext forms handle search through
	    /// replace(), and scripture and book forms through searchSelected(). An exception raised
	    /// inside the bound form's own method is swallowed as well.
	    /// </summary>
	    public void searchTextFromMenu(object sender, System.EventArgs e) {
            try {
                bndTextForm.replace();
            }
            catch { }

            try {
                bndScriptForm.searchSelected();
            }
            catch { }

            try {
                bndDigitalForm.searchSelected();
            }
            catch { }

            try {
                bndHtmlForm.replace();
            }
            catch { }
        }

	    public void boldText(object sender, System.EventArgs e) {
		    // A null SelectionFont leaves the text unchanged.
		    Font F= displayText.SelectionFont;
		    if (F == null) { return; }
		    // Keeps italic and underline from the current font and flips bold; no other style is
		    // carried over. Regular is zero, so a part left at Regular adds nothing to the OR.
		    // Example: Bold|Underline gives reg=Regular and underline=Underline, and because Bold
		    // is set the new style is Underline alone.
		    FontStyle reg= FontStyle.Regular;
		    FontStyle underline=FontStyle.Regular;
		    if (F.Italic) { reg=FontStyle.Italic; }
		    if (F.Underline) { underline= FontStyle.Underline; }
		    if (displayText.SelectionFont.Bold) {
		        displayText.SelectionFont= new Font(displayText.SelectionFont.Name, displayText.SelectionFont.Size, (reg | underline )  );
		    } else {displayText.SelectionFont= new Font(displayText.SelectionFont.Name, displayText.SelectionFont.Size, (reg | underline | FontStyle.Bold) );
		    }
	    }

        public void underLineText(object sender, System.EventArgs e) {
		    Font F= displayText.SelectionFont;
		    if (F == null) { return; }
		    // Follows the boldText pattern: bold and italic carry over and underline flips.
		    // Example: Italic alone becomes Italic|Underline.
		    FontStyle regbold= FontStyle.Regular;
		    FontStyle italic=FontStyle.Regular;
		    if (F.Bold) { regbold= FontStyle.Bold; }
		    if (F.Italic) { italic= FontStyle.Italic; }
		    if (displayText.SelectionFont.Underline) { 
		        displayText.SelectionFont= new Font(displayText.SelectionFont.Name, displayText.SelectionFont.Size, 
		        (regbold | italic) );
		    } else {displayText.SelectionFont= new Font(displayText.SelectionFont.Name, 
		    displayText.SelectionFont.Size, (regbold | italic | FontStyle.Underline) );
		    }
	    }
	    
	    public void italicText(object sender, System.EventArgs e) {
		    Font F= displayText.SelectionFont;
		    if (F == null) { return; }
		    // Carries bold and underline over and flips italic. Example: Bold|Italic becomes Bold.
		    FontStyle regbold= FontStyle.Regular;
		    FontStyle underline=FontStyle.Regular;
		    if (F.Bold) { regbold= FontStyle.Bold; }
		    if (F.Underline) { underline= FontStyle.Underline; }
		    if (displayText.SelectionFont.Italic) { 
		        displayText.SelectionFont= new Font(displayText.SelectionFont.Name, displayText.SelectionFont.Size, 
		        regbold | underline);
		    } else {displayText.SelectionFont= new Font(displayText.SelectionFont.Name, displayText.SelectionFont.Size,
		     (regbold | underline| FontStyle.Italic)); }
	    }

        public void sendTextHyperTextEdit(object sender, System.EventArgs e)
        {
		    // Tries the text, scripture and book forms in turn. Unlike sendTextToDoc, this handler
		    // makes no call on bndHtmlForm. A null form throws and is skipped.
		    try {
                bndTextForm.sendTextHyperTextEdit(); 
		    }
		    catch {}

            try {
                bndScriptForm.sendTextHyperTextEdit();
		    }
		    catch {}

            try {
                bndDigitalForm.sendTextHyperTextEdit();
            }
            catch { }

        }

		public void sendTextToDoc(object sender, System.EventArgs e) {
		    // Each of the four forms gets a putTextInDoc call in turn. Null fields throw and are
		    // skipped, and so is any exception raised by the bound form.
		    try { 
                bndTextForm.putTextInDoc(); 
		    }
		    catch {}

            try { 
                bndScriptForm.putTextInDoc(); 
		    }
		    catch {}

            try { 
                bndDigitalForm.putTextInDoc(); 
            }
            catch { }

            try { 
                bndHtmlForm.putTextInDoc(); 
            }
            catch { }
        }
		

		public void paste(object sender, System.EventArgs e) {
		    displayText.Paste();
	    }

        public void insertText(object sender, System.EventArgs e) {
            // Reads the clipboard's text format. Convert.ToString turns a null result into an
            // empty string, so a clipboard without text leaves the selection alone.
            IDataObject iData =  Clipboard.GetDataObject();
            string htmlText = Convert.ToString(iData.GetData(DataFormats.Text));
            if (htmlText.Length > 0) {
                // Replaces the selection with the clipboard text framed by two carriage returns on
                // each side. For clipboard text "abc" the display gets "\r\rabc\r\r".
                displayText.SelectedText = "\r\r" + htmlText + "\r\r";
            }
        }
        /// save text state
        public void saveBkMk(object sender, System.EventArgs e) {
		    // Tries the book form first. If that call throws, for example because bndDigitalForm
		    // is null, the scripture form is tried, and a failure there is ignored.
		    try { 
                bndDigitalForm.saveAnnote(); 
		    }
		    catch { 
                try { bndScriptForm.saveAnnote(); } 
                catch { } 
            }
	    }

	    public void seleAll(object sender, System.EventArgs e) {
		    // Starts the selection at position 0 and runs it for the full text length, so the
		    // whole content is selected.
		    displayText.SelectionStart=0;
		    displayText.SelectionLength = displayText.Text.Length;
	    }

        public void switch_select(object sender, System.EventArgs e) {
            // Calls bndScriptForm directly, so it needs the scripture constructor. The matching
            // menu item is enabled only for BIBLE documents.
            bndScriptForm.formOps(2);
        }

        public void browserGo(object sender, System.EventArgs e) {
            // Passes the selected text unchanged to mainWindow.launchURL.
            m_app.mainWindow.launchURL(displayText.SelectedText);
        }

        public void GoogleMe(object sender, System.EventArgs e) {
            // Passes the selected text unchanged to mainWindow.launchSearch.
            m_app.mainWindow.launchSearch(displayText.SelectedText);
        }


        public void cut(object sender, System.EventArgs e) { displayText.Cut(); }

        public void undo(object sender, System.EventArgs e) { displayText.Undo(); }

        /// <summary>
        /// Needs a bound scripture form, just as bookMark needs a book form. Each handler is added
        /// to the context menu only for its own type.
        /// </summary>
        public void bookMarkScript(object sender, System.EventArgs e) { bndScriptForm.BookMark(); }

        public void deletebookmark(object sender, System.EventArgs e) {
            // Unlike the try/catch chains, this checks each form for null, so both forms get the
            // call when both are set.
            if (bndDigitalForm != null) { bndDigitalForm.deleteBookMark(); }
            if (bndScriptForm !=null) { bndScriptForm.deleteBookMark(); }
        }

        public void bookMark(object sender, System.EventArgs e) { bndDigitalForm.BookMark(); }

        public void popDictionary(object sender, System.EventArgs e) {
            // An empty selection does nothing. The Dictionary item is also disabled unless the
            // scripture form reports pluginLoaded.
            if (displayText.SelectedText.Length > 0) {
                bndScriptForm.setDictionary();
            }
        }
        
		public void openFile(object sender, System.EventArgs e ) {
		}

        /// put the selected passage into the clip board
        public void saveTextToClipBrd(string text) {
            // A null text returns before the clipboard is touched, so the current clipboard
            // content stays.
            if (text == null) { return; }
            dObj = new DataObject();
            dObj.SetData(text);
            // This overload places data that the clipboard does not keep after the application
            // exits.
            Clipboard.SetDataObject(dObj);
        }

        /// <summary>
        /// Appends a carriage return and the bound form's reference description to the selected
        /// text. Only the BIBLE, DIGITAL and DOCUMENT types take a reference, each from its own form
        /// field.
        /// </summary>
        public void copyRef(object sender, System.EventArgs e) {
		    // Builds a new DataObject on each call. For a type with no branch below, it reaches
		    // the clipboard with no data set.
		    dObj = new DataObject();
		    
		    if (m_typeOf == bookType.BIBLE) {
                // Joins the selection and the reference with one carriage return. Selection "abc"
                // and reference "Ref" give "abc\rRef".
                dObj.SetData(displayText.SelectedText + "\r" + bndScriptForm.getDocRefDescription);
		    }

            if (m_typeOf == bookType.DIGITAL) {
                  dObj.SetData(displayText.SelectedText + "\r" + bndDigitalForm.getDocRefDescription);
            }

            if (m_typeOf == bookType.DOCUMENT) {
                dObj.SetData(displayText.SelectedText + "\r" + bndTextForm.getDocRefDescription);
            }
		    
            Clipboard.SetDataObject(dObj);
	    }



        public string getTextFromClipBrd() {
            IDataObject iData =  Clipboard.GetDataObject();
            // Precondition: the clipboard must hold text. Otherwise GetData returns null and
            // ToString throws NullReferenceException, since there is no guard like the one in
            // insertText.
            return iData.GetData(DataFormats.Text).ToString();
        }

        public void context(object sender, System.EventArgs e) {
            try {
                // Loads context only while the scripture form shows search results. A null
                // bndScriptForm throws, and the catch ends the call quietly.
                if (bndScriptForm.isSearchDisplay) {
                    bndScriptForm.loadContext();
                }
            } catch { }
        }
        

        public MenuItem creatmenu(ref MenuItem[] btnList) {
            MenuItem btnMenu = new MenuItem("Documents");
            return btnMenu;
        }

	    public ContextMenu getContextMenuItems(scriptLib.bookType type){
            // Builds the popup in three parts: eleven fixed items, five common items, then extras
            // chosen by the type argument. The type argument picks the extras, while m_typeOf
            // decides whether Copy with Reference is enabled, so the two can differ.
            ContextMenu mnu = new ContextMenu();
            MenuItem workerItem = new MenuItem();
            MenuItem[] menu_btns;
            // Both branches build the same eleven items. workerItem takes position 4 as the first
            // separator, and the name is later reused for each appended item.
            if (type == bookType.BIBLE ) {
                menu_btns  = new MenuItem[] {new  MenuItem(), new MenuItem(),new  MenuItem(),new  MenuItem(),workerItem,new  MenuItem(),new MenuItem(),
                 new MenuItem(),new  MenuItem(),new  MenuItem(),new  MenuItem() };
            } else {
                 menu_btns  = new MenuItem[] {new  MenuItem(), new MenuItem(),new  MenuItem(),new  MenuItem(),workerItem,new  MenuItem(),new MenuItem(),
                 new MenuItem(),new  MenuItem(),new  MenuItem(),new  MenuItem() };
            }
			//  builds the contents of the popup
		    menu_btns[0].Index = 0;
		    menu_btns[0].Text = "&Copy";
		    menu_btns[0].Click += new System.EventHandler(copy);

            menu_btns[1].Index = 1;
		    menu_btns[1].Text = "&Copy with Reference";
		    menu_btns[1].Click += new System.EventHandler(copyRef);
            // A reference is available only when the view knows the source of its text. Here the
            // option is turned off for the views copyRef has no reference for: browser and
            // hypertext editor views.
            if (m_typeOf == bookType.WWW || m_typeOf == bookType.HYPERTEXT) { menu_btns[1].Enabled = false; }

		    menu_btns[2].Index = 2;
		    menu_btns[2].Text = "&Paste";
		    menu_btns[2].Click += new System.EventHandler(paste);
            
            menu_btns[3].Index = 3;
            menu_btns[3].Text = "&Insert";
		    menu_btns[3].Click += new System.EventHandler(insertText);

		    menu_btns[4].Index = 4;
		    // Windows Forms shows a MenuItem whose text is "-" as a separator line.
		    menu_btns[4].Text = "-";

		    menu_btns[5].Index = 5;
		    menu_btns[5].Text = "Cut";
		    menu_btns[5].Click += new System.EventHandler(cut);

		    menu_btns[6].Index = 6;
		    menu_btns[6].Text = "Undo";
		    menu_btns[6].Click += new System.EventHandler(undo);

		    menu_btns[7].Index = 7;
		    menu_btns[7].Text = "-";

		    menu_btns[8].Index =8;
		    menu_btns[8].Text = "Select All";
		    menu_btns[8].Click += new System.EventHandler(seleAll);

            menu_btns[9].Index = 9;
		    menu_btns[9].Text = "-";

            menu_btns[10].Index = 10;
            menu_btns[10].Text = "Search";
            menu_btns[10].Click += new System.EventHandler(searchTextFromMenu); 
		    try {
		        // Adds the eleven items in array order. If this throws, the message is stored in a
		        // local and building carries on with the items that follow.
		        mnu.MenuItems.AddRange(menu_btns);
            } catch (Exception ex)     {        string a = ex.Message;     }
            
            // Each later item is a new MenuItem appended at the end, so its position equals the
            // item count before it. Google Search takes 11, Open in browser 12, the separator 13,
            // Copy to Document 14 and Copy to HyperText Editor 15, and each Index assignment
            // repeats that position.
            workerItem = new MenuItem(); mnu.MenuItems.AddRange( new MenuItem[] { workerItem });
            workerItem.Index = 11;
            workerItem.Text = "Google Search";
            workerItem.Click += new System.EventHandler(GoogleMe); 

            workerItem = new MenuItem(); mnu.MenuItems.AddRange(new MenuItem[] { workerItem });
            workerItem.Index = 12;
            workerItem.Text = "Open in browser";
            workerItem.Click += new System.EventHandler(browserGo);

            // place at to bottom of menu
            workerItem = new MenuItem(); mnu.MenuItems.AddRange(new MenuItem[] { workerItem });
            workerItem.Index = 13;
            workerItem.Text = "-";


            workerItem = new MenuItem(); mnu.MenuItems.AddRange(new MenuItem[] { workerItem });
            workerItem.Index = 14;
            workerItem.Text = "Copy to Document";
            workerItem.Click += new System.EventHandler(sendTextToDoc); 

            workerItem = new MenuItem(); mnu.MenuItems.AddRange(new MenuItem[] { workerItem });
            workerItem.Index = 15;
            workerItem.Text = "Copy to HyperText Editor";
            workerItem.Click += new System.EventHandler(sendTextHyperTextEdit); 



            
			// Extras start at position 16. HYPERTEXT adds a separator and three font toggles at
			// positions 16 to 19.
			if(type == bookType.HYPERTEXT) {
            
                workerItem = new MenuItem(); mnu.MenuItems.AddRange(new MenuItem[] { workerItem });
                workerItem.Index = 16;
                workerItem.Text = "-";

                workerItem = new MenuItem(); mnu.MenuItems.AddRange(new MenuItem[] { workerItem });
                workerItem.Index = 17;
                workerItem.Text = "Bold";
                workerItem.Click += new System.EventHandler(boldText); 

                workerItem = new MenuItem(); mnu.MenuItems.AddRange(new MenuItem[] { workerItem });
                workerItem.Index = 18;
                workerItem.Text = "Underline";
                workerItem.Click += new System.EventHandler(underLineText); 

                workerItem = new MenuItem(); mnu.MenuItems.AddRange(new MenuItem[] { workerItem });
                workerItem.Index = 19;
                workerItem.Text = "Italic";			
                workerItem.Click += new System.EventHandler(italicText); 
            }

            // Book menus add only a separator and the bookmark item at 16 and 17, and bookMark
            // calls bndDigitalForm directly.
            if (type == bookType.DIGITAL) {
                workerItem = new MenuItem(); mnu.MenuItems.AddRange(new MenuItem[] { workerItem });
                workerItem.Index = 16;
                workerItem.Text = "-";

                workerItem = new MenuItem(); mnu.MenuItems.AddRange(new MenuItem[] { workerItem });
                workerItem.Index = 17;
                workerItem.Text = "Bookmark this Item";
                workerItem.Click += new System.EventHandler(bookMark); 
            }

            // DOCUMENT menus add Replace and a second separator ahead of the same three font
            // toggles as HYPERTEXT, so the toggles sit two positions lower, at 19 to 21.
            if (type == bookType.DOCUMENT) {
                // place at to bottom of menu
                workerItem = new MenuItem(); mnu.MenuItems.AddRange(new MenuItem[] { workerItem });
                workerItem.Index = 16;
                workerItem.Text = "-";

                workerItem = new MenuItem(); mnu.MenuItems.AddRange(new MenuItem[] { workerItem });
                workerItem.Index = 17;
                workerItem.Text = " Replace ";
                workerItem.Click += new System.EventHandler(replace); 

                workerItem = new MenuItem(); mnu.MenuItems.AddRange(new MenuItem[] { workerItem });
                workerItem.Index = 18;
                workerItem.Text = "-";

                workerItem = new MenuItem(); mnu.MenuItems.AddRange(new MenuItem[] { workerItem });
                workerItem.Index = 19;
                workerItem.Text = "Bold";
                workerItem.Click += new System.EventHandler(boldText); 

                workerItem = new MenuItem(); mnu.MenuItems.AddRange(new MenuItem[] { workerItem });
                workerItem.Index = 20;
                workerItem.Text = "Underline";
                workerItem.Click += new System.EventHandler(underLineText); 

                workerItem = new MenuItem(); mnu.MenuItems.AddRange(new MenuItem[] { workerItem });
                workerItem.Index = 21;
                workerItem.Text = "Italic";			
                workerItem.Click += new System.EventHandler(italicText); 

            }

            // Precondition: a BIBLE menu reads getScripture, isSearchDisplay and pluginLoaded from
            // bndScriptForm while it is being built. The instance must have been built with a
            // scripture form, or this throws NullReferenceException.
            if (type == bookType.BIBLE) {
                workerItem = new MenuItem(); mnu.MenuItems.AddRange(new MenuItem[] { workerItem });
                workerItem.Index = 16;
                workerItem.Text = "-";

                workerItem = new MenuItem(); mnu.MenuItems.AddRange(new MenuItem[] { workerItem });
                workerItem.Index = 17;
                workerItem.Text = "Bookmark this Page";
                workerItem.Click += new System.EventHandler(bookMarkScript);

                workerItem = new MenuItem(); mnu.MenuItems.AddRange(new MenuItem[] { workerItem });
                workerItem.Index = 18;
                workerItem.Text = "Switch Selection Mode";
                // Selection mode can be switched only when the loaded document itself is BIBLE.
                // The menu type alone is not enough.
                workerItem.Enabled = bndScriptForm.getScripture.documentType == bookType.BIBLE;
                workerItem.Click += new System.EventHandler(switch_select);

                workerItem = new MenuItem(); mnu.MenuItems.AddRange(new MenuItem[] { workerItem });
                workerItem.Index = 19;
                workerItem.Text = "-";

                workerItem = new MenuItem(); mnu.MenuItems.AddRange(new MenuItem[] { workerItem });
                workerItem.Index = 20;
                workerItem.Text = "Show Verse Context";
                workerItem.Enabled = bndScriptForm.getScripture.documentType == bookType.BIBLE;
                // Verse context needs both a BIBLE document and a search results display. This
                // matches the check in context().
                if (!bndScriptForm.isSearchDisplay) { workerItem.Enabled = false; }
                workerItem.Click += new System.EventHandler(context);
            }

            // A second BIBLE block runs straight after the first and continues at position 21 with
            // a separator and Dictionary, so BIBLE extras fill positions 16 to 22.
            if (type == bookType.BIBLE) {
                workerItem = new MenuItem(); mnu.MenuItems.AddRange(new MenuItem[] { workerItem });
                workerItem.Index = 21;
                workerItem.Text = "-";

                workerItem = new MenuItem(); mnu.MenuItems.AddRange(new MenuItem[] { workerItem });
                workerItem.Index = 22;
                workerItem.Text = "Dictionary";
                // Disabled unless the scripture form reports a loaded plugin.
                if (!bndScriptForm.pluginLoaded) { workerItem.Enabled = false; }
                workerItem.Click += new System.EventHandler(popDictionary);
                
            }

            return mnu;
	    }

        public ContextMenu getUtilityMenu(int isBookmark) {
            // Builds a shorter six-item edit menu. When isBookmark equals 1 it appends a separator
            // and three bookmark items at positions 6 to 9; any other value leaves only the six.
            ContextMenu mnu = new ContextMenu();
            MenuItem[] menu_btns;
            MenuItem workerItem = new MenuItem();
            
            menu_btns = new MenuItem[] {new  MenuItem(), new MenuItem(),new  MenuItem(),new  MenuItem(),new MenuItem(),new  MenuItem()  };
			//  builds the contents of the popup
		    menu_btns[0].Index = 0;
		    menu_btns[0].Text = "&Copy";
		    menu_btns[0].Click += new System.EventHandler(copy);

		    menu_btns[1].Index = 1;
		    menu_btns[1].Text = "&Paste";
		    menu_btns[1].Click += new System.EventHandler(paste);
            
		    menu_btns[2].Index = 2;
		    menu_btns[2].Text = "Select All";
		    menu_btns[2].Click += new System.EventHandler(seleAll);
        
		    menu_btns[3].Index = 3;
		    menu_btns[3].Text = "-";

		    menu_btns[4].Index = 4;
		    menu_btns[4].Text = "Cut";
		    menu_btns[4].Click += new System.EventHandler(cut);

		    menu_btns[5].Index = 5;
		    menu_btns[5].Text = "Undo";
		    menu_btns[5].Click += new System.EventHandler(undo);
		    try {
		        mnu.MenuItems.AddRange(menu_btns);
            } catch (Exception ex)     {        string a = ex.Message;     }
            if (isBookmark == 1) {
                workerItem = new MenuItem(); mnu.MenuItems.AddRange(new MenuItem[] { workerItem });
                workerItem.Index = 6;
                workerItem.Text = "-" ;

                workerItem = new MenuItem(); mnu.MenuItems.AddRange(new MenuItem[] { workerItem });
                workerItem.Index = 7;
                workerItem.Text = "Save Bookmark";
                // saveBkMk tries the book form first and falls back to the scripture form.
                workerItem.Click += new System.EventHandler(saveBkMk);

                workerItem = new MenuItem(); mnu.MenuItems.AddRange(new MenuItem[] { workerItem });
                workerItem.Index = 8;
                workerItem.Text = "Delete Bookmark";
                // deletebookmark calls every form of the two that is set, not just the first.
                workerItem.Click += new System.EventHandler(deletebookmark);

                workerItem = new MenuItem(); mnu.MenuItems.AddRange(new MenuItem[] { workerItem });
                workerItem.Index = 9;
                workerItem.Text = "Create Bookmark";
                workerItem.Enabled = false;

            }
            return mnu;
	    }

        public ContextMenu getHistMenu() {
            ContextMenu mnu = new ContextMenu();
            return mnu;
        }
    
    }
}
