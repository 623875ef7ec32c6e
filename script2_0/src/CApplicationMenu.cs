/*
 * Builds the WinForms main menus and context menus for an MDI application and routes their clicks
 * to the active child form or to the main window. getAppMenu puts together the "Program" menu, a
 * menu chosen by the form's document type, an Edit menu, the Windows list, History and an about
 * menu. createBaseMenu builds the same set without the document-specific menus. Many handlers read
 * the clicked item's Index, so the order of items in each builder fixes the number passed on to
 * formOps, createPanel, loadBook or loadScript. displayText is the editor the clipboard handlers
 * act on and is set by getAppMenu. winIds maps Windows menu positions to form session ids;
 * createmenu fills it and getWinId reads it.
 */
namespace script2_0
{
  using System;
  using System.Drawing;
  using System.Data;
  using System.Collections;
  using System.Windows.Forms;
  using System.ComponentModel;
  using scriptLib;
  using FileDataLib;

/* ###########################################################*/
/*                       CApplication Menu                    */
/* ###########################################################*/
  /// <summary>
  /// Summary description for CApplicationMenu.
  /// </summary>
  public class CApplicationMenu
  {
    //
    // Public Data Members
    //
    public scriptLib.WindowType activeType;
    /// <summary>
    /// The form this menu serves. Only the first constructor sets it. Handlers cast it to the
    /// concrete form class their builder was meant for, so a handler reached from another form type
    /// gets an InvalidCastException; the handlers wrapped in an empty catch discard that exception.
    /// </summary>
    public frmBase m_baseForm;
    
    //
    // Protected Data Members
    //
    protected scriptRTB displayText;
    /// <summary>
    /// Holds the DataObject most recently handed to the clipboard by saveTextToClipBrd; each copy
    /// replaces it with a new one.
    /// </summary>
    protected System.Windows.Forms.DataObject dObj;
    //
    // End Protected Data
    //

    //
    // Private Class Members
    //
    private CApplication m_app;
    //
    // End Private Class Members
    //

    protected ArrayList winIds;
    //
    // public methods
    //
    public CApplicationMenu(CApplication pApp,frmBase pBase)
    {
      // History watchers are registered for the DOCUMENT_OPEN and BROWSER_NAV lists. The combo boxes passed in
      // are not kept by this class.
      m_app = pApp;
      // Filled by createmenu so that Windows menu positions line up with form session ids.
      winIds = new ArrayList();
      m_baseForm = pBase;
      // Copied once, here; searchTextFromMenu and sendTextToDoc dispatch on this copy, so a later
      // change to the form's wt is not seen by this instance.
      activeType = this.m_baseForm.wt;
      // load the history box
      m_app.getHistoryMgr.addHistoryWatcher(historyType.DOCUMENT_OPEN,new ComboBox());
      m_app.getHistoryMgr.addHistoryWatcher(historyType.BROWSER_NAV,new ComboBox());
    }

    /// <summary>
    /// Leaves m_baseForm null and activeType at its default. Use this overload for createBaseMenu,
    /// which needs only m_app. getAppMenu and the form-bound handlers need the first constructor.
    /// </summary>
    public CApplicationMenu(CApplication pApp)
    {
      m_app = pApp;
      winIds = new ArrayList();
      // load the history box
      m_app.getHistoryMgr.addHistoryWatcher(historyType.DOCUMENT_OPEN,new ComboBox());
      m_app.getHistoryMgr.addHistoryWatcher(historyType.BROWSER_NAV,new ComboBox());
    }

    /// <summary>
    /// Sets no fields, so m_app, m_baseForm and winIds stay null and any builder or handler that
    /// reads them cannot run on this instance.
    /// </summary>
    public CApplicationMenu( )
    {

    }

    public void rebind() 
    {

    }

    /// <summary>
    /// Uses displayText, which getAppMenu sets for BIBLE, BOOK, DOCUMENT, HYPERTEXT and
    /// DIGITAL documents.
    /// </summary>
    public void copy(object sender, System.EventArgs e)
    {
      // Copies only the selected text, as a plain string, through saveTextToClipBrd; the call is
      // not wrapped in a try, so it needs displayText to have been set by getAppMenu.
      saveTextToClipBrd(displayText.SelectedText);
    }
    /// <summary>
    /// Wired only to the " Replace " item that getOpMenuItems adds for DOCUMENT forms, which is why
    /// the cast to frmTextFile holds there.
    /// </summary>
    public void replace(object sender, System.EventArgs e)
    {
      ((frmTextFile)m_baseForm).replace();
    }
    /// <summary>
    /// Search is dispatched on activeType, which the first constructor copies from the form.
    /// Bibliography and the unlisted types do nothing; failures in the Scripture and digital book
    /// searches are swallowed.
    /// </summary>
    public void searchTextFromMenu(object sender, System.EventArgs e)
    {
      switch(activeType) 
      {
        case WindowType.WINTYPE_BIBLIOGRAPHY:
          break;
        case WindowType.WINTYPE_SCRIPTURE:
          try
          {
            ((frmScripture)m_baseForm).searchSelected();
          }
          catch
          {
          }
          break;
        case WindowType.WINTYPE_DIGITALBOOK:
          try
          {
            ((frmBook)m_baseForm).searchSelected();
          }
          catch
          {
          }
          break;
        // A text form, and the HTML editor built on it, searches through its replace bar.
        case WindowType.WINTYPE_TEXT:
        case WindowType.WINTYPE_HYPERTEXT:
          ((frmTextFile)m_baseForm).replace();
          break;
        default:
          break;
      }
    }
    /// <summary>
    /// The handled types run the same call. Any other window type is ignored, and exceptions
    /// are swallowed.
    /// </summary>
    public void sendTextToDoc(object sender, System.EventArgs e)
    {
      switch(activeType) 
      {
        case WindowType.WINTYPE_BIBLIOGRAPHY:
          try
          {
          m_baseForm.putTextInDoc();
          }
          catch
          {
          }
          break;
        case WindowType.WINTYPE_SCRIPTURE:
          try
          {
          m_baseForm.putTextInDoc();
          }
          catch
          {
          }
          break;
        case WindowType.WINTYPE_TEXT:
        case WindowType.WINTYPE_HYPERTEXT:
        case WindowType.WINTYPE_DIGITALBOOK:
          try
          {
          m_baseForm.putTextInDoc();
          }
          catch
          {
          }
          break;
        default:
          break;
      }
    }
    /// <summary>
    /// RichTextBox.Paste inserts the clipboard contents at the caret, replacing any selection;
    /// every exception, including one from an unset displayText, is discarded.
    /// </summary>
    public void paste(object sender, System.EventArgs e)
    {
      try
      {
        displayText.Paste();
      }
      catch
      {
      }
    }
    /// <summary>
    /// Selects the whole text: for a 120-character text, SelectionStart becomes 0 and
    /// SelectionLength becomes 120. Nothing is caught here, so displayText must be set.
    /// </summary>
    public void seleAll(object sender, System.EventArgs e)
    {
      displayText.SelectionStart = 0;
      displayText.SelectionLength = displayText.Text.Length;
    }
    /// <summary>
    /// The conditional is a plain negation: true becomes false and false becomes true. It is wired
    /// only to the BIBLE Edit menu, whose form is a frmScripture.
    /// </summary>
    public void switch_select(object sender, System.EventArgs e)
    {
      ((frmScripture)m_baseForm).SelectMode = ((((frmScripture)m_baseForm).SelectMode==true)?false:true);
    }
    /// <summary>
    /// Cut moves the selection to the clipboard; like paste and undo, any exception is discarded.
    /// </summary>
    public void cut(object sender, System.EventArgs e)
    {
      try
      {
        displayText.Cut();
      }
      catch
      {
      }
    }
    /// <summary>
    /// Reverts the editor's last undoable operation; with nothing to undo, the RichTextBox does
    /// nothing.
    /// </summary>
    public void undo(object sender, System.EventArgs e)
    {
      try
      {
        displayText.Undo();
      }
      catch
      {
      }
    }
    /// <summary>
    /// Reached from "Bookmark this Page" in the BIBLE Edit menu.
    /// </summary>
    public void bookMarkScript(object sender, System.EventArgs e)
    {
      ((frmScripture)m_baseForm).BookMark();
    }
    /// <summary>
    /// Reached from "Bookmark this Item" in the DIGITAL Edit menu, whose form is a frmBook.
    /// </summary>
    public void bookMark(object sender, System.EventArgs e)
    {
        ((frmBook)m_baseForm).BookMark();
    }
    /// <summary>
    /// Every Edit menu built by getOpMenuItems carries "Copy to HyperText Editor", so this runs on
    /// the frmBase members only and casts to no concrete form class.
    /// </summary>
    public void sendTextHyperTextEdit(object sender, System.EventArgs e)
    {
      try
      {
        m_baseForm.sendTextHyperTextEdit();
      }
      catch
      {
      }
    }
    public void windowOps(object sender, System.EventArgs e)
    {
      // Index is the item's position among all its siblings, including the window entries and the
      // separator that createmenu adds in front of the layout items.
      int nId = ((MenuItem)sender).Index;

      // The position is counted from the end, because getWindowsItems always appends the four
      // layout items last; their meaning then does not depend on how many windows come first.
      // Example: three open windows give positions 0-2, a separator at 3 and layout items at 4-7,
      // so Count is 8. Clicking "Tile Horizontally" at position 5 gives 8-(5+1)=2.
      switch(((MenuItem)sender).Parent.MenuItems.Count - (nId+1)) 
      {
        case 3:
          m_app.mainWindow.LayoutMdi(MdiLayout.Cascade);
          break;
        case 2:
          m_app.mainWindow.LayoutMdi(MdiLayout.TileHorizontal);
          break;
        case 1:
          m_app.mainWindow.LayoutMdi(MdiLayout.TileVertical);
          break;
        case 0:
          m_app.mainWindow.LayoutMdi(MdiLayout.ArrangeIcons);
          break;
        default:
          break;
          }
    }
    /// <summary>
    /// nId is the item's position in the "Program" menu built by makeExegesisMenu. Positions 4, 6,
    /// 9 and 11 are separators, and 10 and 12 have their own handlers, so none of them reach it.
    /// Adding or moving items there shifts these cases.
    /// </summary>
    public void createPanel(object sender, System.EventArgs e)
    {
      // Index is the item's position in the Program menu, not an id, so the cases follow the order
      // of makeExegesisMenu.
      int nId = ((MenuItem)sender).Index;

      switch(nId) 
      {
        case 0:
          m_app.mainWindow.opFormFactory(bookType.BIBLE,-1);
          break;
        case 1:
          m_app.mainWindow.opFormFactory(bookType.DIGITAL,-1);
          break;
        case 2:
          // Open File passes 1 and New Text File passes 0 as the second argument; the other panels
          // pass -1.
          m_app.mainWindow.opFormFactory(bookType.DOCUMENT,1);
          break;
        case 3:
          m_app.mainWindow.opFormFactory(bookType.DOCUMENT,0);
          break;
        case 5:
          m_app.mainWindow.opFormFactory(bookType.BIBLIOGRAPHY,-1);
          break;
        case 7:
          m_app.mainWindow.opFormFactory(bookType.WWW,-1);
          break;
        case 8:
          m_app.mainWindow.opFormFactory(bookType.HYPERTEXT,-1);
          break;
        default:
          break;

      }
    }
    //
    // Routines reached from menu
    //
    public void openFile(object sender, System.EventArgs e)
    {
      // Each entry in the Recent Files history is a document text, and a click opens it in a new
      // DOCUMENT form. The cast expects opFormFactory to return a frmTextFile for DOCUMENT.
      frmTextFile frm = (frmTextFile)m_app.mainWindow.opFormFactory(bookType.DOCUMENT,0);
      // The new form is made an MDI child of the main window and shown before loadDocOnOpen
      // receives the clicked item's text.
      frm.MdiParent = m_app.mainWindow;
      frm.Show();
      frm.loadDocOnOpen(((MenuItem)sender).Text);
    }
    public void browserNavFavorite(object sender, System.EventArgs e)
    {
      // Uses a browser form located by the main window rather than m_baseForm, so a history entry
      // works from any menu.
      frmBrowser frm = m_app.mainWindow.findBrowser();
      // The item's position in the Browser History list goes to the bookmarks' geturi; the item's
      // text is then the address that gets navigated.
      frm.getBookmarks.geturi(((MenuItem)sender).Index);
      frm.navigateURL( ((MenuItem)sender).Text);
    }

    public void pushToTextDoc(object sender, System.EventArgs e)
    {
      // Any failure while copying the page to a text document is discarded without notice.
      try
      {
        ((frmBrowser)m_baseForm).putPageTextToDoc();
      }
      catch
      {
      }
    }
    public void pushDocText(object sender, System.EventArgs e)
    {
      // Unlike pushToTextDoc, a failure is reported to the user.
      try
      {
        ((frmBrowser)m_baseForm).saveInnerText();
      }
      catch (Exception ex)
      {
        // The "\r" puts the exception message on its own line in the dialog.
        MessageBox.Show("The page text could not be saved.\rMessage: " + ex.Message, "Save Page Text", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }
    public void browserOp(object sender, System.EventArgs e)
    {
      // The Browser menu has positions 0-12, with separators at 6, 8 and 10, and positions 11 and
      // 12 have their own handlers. formOps therefore receives 0-5, 7 or 9.
      int nId = ((MenuItem)sender).Index;
      m_baseForm.formOps(nId);
    }
    public void OpenAbout(object sender, System.EventArgs e)
    {
      // findDictionary is called before the dialog opens.
      m_app.mainWindow.findDictionary();
      frmAboutBox aboutBox = new frmAboutBox();
      // ShowDialog blocks until the box is closed. A form shown modally is not disposed on close,
      // so Dispose is called explicitly.
      aboutBox.ShowDialog();
      aboutBox.Dispose();
    }
     public void convertHtml(object sender, System.EventArgs e)
     {
       ((frmHtmlEdit)m_baseForm).startConversion();
    }
    public void openReference(object sender, System.EventArgs e)
    {
      // The Index is the item's position in the References submenu. makeScriptMenu adds one item
      // per entry of m_loadedPlugins in list order, so the position equals the plugin's position
      // in that list.
      int nId = ((MenuItem)sender).Index;
      ((frmScripture)m_baseForm).openPlugin(nId);
    }
    /// <summary>
    /// Enabled in the Scripture menu only when volume 0 of the form's controller is a BIBLE.
    /// </summary>
    public void RefOrientation(object sender, System.EventArgs e)
    {
      ((frmScripture)m_baseForm).switchOrientation();  
    }
    public void showRefPane(object sender, System.EventArgs e)
    {
      ((frmScripture)m_baseForm).toggleRefPane();
    }
    /// <summary>
    /// Wired only from the Hypertext menu, whose form is a frmHtmlEdit.
    /// </summary>
    public void previewHypertext(object sender, System.EventArgs e)
    {
      ((frmHtmlEdit)m_baseForm).previewBrowser();
    }
    public void textFileOp(object sender, System.EventArgs e)
    {
      // Used by both the File menu (makeTextMenu) and the Hypertext menu (makeHyperTextMenu). Both
      // share positions 0-10, so formOps gets 0-3, 5, 6, 8 or 9 from either; position 11 and
      // beyond have their own handlers.
      int nId = ((MenuItem)sender).Index;
      m_baseForm.formOps(nId);
    }
    public void bookOp(object sender, System.EventArgs e)
    {
      // From makeBookMenu, formOps receives 0-4, 6-9 or 11; positions 5 and 10 are separators.
      int nId = ((MenuItem)sender).Index;
      m_baseForm.formOps(nId);
    }
    public void bookLoad(object sender, System.EventArgs e)
    {
      // loadDigitalBooks sets each child's Index to its position in getDigitalBookList, so nId
      // selects that book.
      int nId = ((MenuItem)sender).Index;
      m_app.mainWindow.loadBook(nId);
    }
    public void scriptLoad(object sender, System.EventArgs e)
    {
      // loadScript sets each child's Index to its position in getScriptList, so nId selects that
      // volume.
      int nId = ((MenuItem)sender).Index;
      m_app.mainWindow.loadScript(nId);

    }
    public void scriptOp(object sender, System.EventArgs e)
    {
      // From makeScriptMenu, formOps receives 0-2, 4 or 6-9, or 13. Position 3 goes to
      // RefOrientation and 12 to showRefPane; 11 is the References submenu.
      int nId = ((MenuItem)sender).Index;
      m_baseForm.formOps(nId);
    }
    public void biblioOp(object sender, System.EventArgs e)
    {
      // From makeBiblioMenu, formOps receives positions 0, 1, 3-6 or 8-11, where 11 is "Move to
      // Last Entry".
      int nId = ((MenuItem)sender).Index;
      m_baseForm.formOps(nId);
    }

    /// <summary>
    /// Reached from "Launch Document for Printing", position 11 of the File menu.
    /// </summary>
    public void printDoc(object sender, System.EventArgs e)
    {
      ((frmTextFile)m_baseForm).launchEditor();
    }

    public void quitApp(object sender, System.EventArgs e)
    {
      // The main window is closed only after OK; Cancel leaves everything as it was.
      if (MessageBox.Show("Are you sure you want to quit?","Quit Scriptorium",
        MessageBoxButtons.OKCancel,
        MessageBoxIcon.Warning) == DialogResult.OK) {
          m_app.mainWindow.Close();
      }
    }
    public void showOptions(object sender, System.EventArgs e)
    {
      // Reached from "Options", position 10 of the Program menu.
      m_app.mainWindow.showOptionPanel();
    }
    //
    // Public Methods
    //
    public void saveTextToClipBrd(string text)
    {
      // A fresh DataObject is made for each copy. SetData(object) stores the string under the
      // format of its own type.
      dObj = new DataObject();
      dObj.SetData(text);
      // The one-argument SetDataObject does not keep the data on the clipboard after the
      // application exits.
      Clipboard.SetDataObject(dObj);
    }
    public string getTextFromClipBrd()
    {
      IDataObject iData = Clipboard.GetDataObject();
      // If the clipboard holds no text, GetData returns null and the ToString call throws, so
      // callers must expect an exception in that case.
      return iData.GetData(DataFormats.Text).ToString();
    }

    public void context(object sender, System.EventArgs e)
    {
      // The "Show Verse Context" item that reaches this is only enabled when the form was a search
      // display at the time the menu was built; any error is discarded.
      try
      {
        ((frmScripture)m_baseForm).loadContext();
      }
      catch
      {
      }
    }
    public MainMenu createBaseMenu()
    {
      // Gives an MDI window set that has no document form: Program, Windows, History and
      // Scriptorium, in that order.
      MainMenu mnuX = new MainMenu();
      // An exception stops the remaining menus from being added, but the menus added so far are
      // still returned.
      try
      {
        mnuX.MenuItems.Add(makeExegesisMenu());
        mnuX.MenuItems.Add(createmenu());
 
        MenuItem histmenu = new MenuItem();
        bldHistMenuMain(ref histmenu);
        mnuX.MenuItems.Add(histmenu);

        MenuItem aMenu = new MenuItem("Scriptorium");
        MenuItem stand = new MenuItem();

        aMenu.MenuItems.AddRange(new MenuItem[] {stand});
        // The item was already placed at position 0 by AddRange, so setting the Index moves
        // nothing.
        stand.Index = 0;
        stand.Text = "About Scriptorium";
        stand.Click += new System.EventHandler(this.OpenAbout);
        mnuX.MenuItems.Add(aMenu);
      }
      catch(Exception vx)
      {
        string v = vx.Message;
      }
      return mnuX;
    }

    public MainMenu getAppMenu()
    {
      // Gives, in order, Program, the document-type menu, Edit, Windows, History and Scriptorium.
      MainMenu mnuX = new MainMenu();
      MenuItem nuItem;
      try
      {
        mnuX.MenuItems.Add(makeExegesisMenu());
        nuItem = new MenuItem();
        // displayText is assigned only in this switch. The BIBLIOGRAPHY and WWW branches leave it
        // as it was, null on a new instance, so the clipboard handlers have no editor for those
        // forms.
        switch(m_baseForm.documentBase.documentType)
        {
          case bookType.BIBLE:
            displayText = ((frmScripture)m_baseForm).getDisplayText;
            mnuX.MenuItems.Add(makeScriptMenu());
            nuItem = new MenuItem();
            nuItem.Text = "Edit";
            mnuX.MenuItems.Add(getOpMenuItems(nuItem,bookType.BIBLE));
            break;
          // BOOK documents reuse the scripture menus and are cast to frmScripture.
          case bookType.BOOK:
            displayText = ((frmScripture)m_baseForm).getDisplayText;
            mnuX.MenuItems.Add(makeScriptMenu());
            nuItem = new MenuItem();
            nuItem.Text = "Edit";
            mnuX.MenuItems.Add(getOpMenuItems(nuItem,bookType.BIBLE));
            break;
          case bookType.BIBLIOGRAPHY:
            nuItem = new MenuItem();
            nuItem.Text = "Bibliography";
            mnuX.MenuItems.Add(makeBiblioMenu());
            break;
          case bookType.WWW:
            nuItem = new MenuItem();
            nuItem.Text = "Browser";
            mnuX.MenuItems.Add(makeBrowserMenu());
            break;
          case bookType.DOCUMENT:
            displayText = ((frmTextFile)m_baseForm).getDisplayText;
            mnuX.MenuItems.Add(makeTextMenu());
            nuItem = new MenuItem();
            nuItem.Text = "Edit";
            mnuX.MenuItems.Add(getOpMenuItems(nuItem,bookType.DOCUMENT));
            break;
          case bookType.HYPERTEXT:
            displayText = ((frmHtmlEdit)m_baseForm).getDisplayText;
            mnuX.MenuItems.Add(makeHyperTextMenu());
            nuItem = new MenuItem();
            nuItem.Text = "Edit";
            mnuX.MenuItems.Add(getOpMenuItems(nuItem,bookType.HYPERTEXT));
            break;
          case bookType.DIGITAL:
            // A DIGITAL form is a frmBook, and its display text backs the Edit menu's clipboard
            // items.
            displayText = ((frmBook)m_baseForm).getDisplayText;
            mnuX.MenuItems.Add(makeBookMenu());
            nuItem = new MenuItem();
            nuItem.Text = "Edit";
            mnuX.MenuItems.Add(getOpMenuItems(nuItem,bookType.DIGITAL));
            break;
        }
        // If anything in the try throws, including a null m_baseForm, the document menus stop
        // where they failed and the code below still appends the shared menus.
        nuItem = null;
      }

      catch(Exception vx)
      {
        string v = vx.Message;
      }

      // From here on the code runs outside the try, so these menus are added even when the
      // document-specific part failed.
      MenuItem histmenu = new MenuItem();
      MenuItem aMenu = new MenuItem();

      bldHistMenuMain(ref histmenu);

      mnuX.MenuItems.Add(createmenu());
      mnuX.MenuItems.Add(histmenu);
      aMenu = new MenuItem("Scriptorium");
      MenuItem stand = new MenuItem();

      stand = new MenuItem();
      // The about item is placed at position 0 of the Scriptorium menu and opens OpenAbout, as in
      // createBaseMenu.
      aMenu.MenuItems.AddRange(new MenuItem[] {stand});
      stand.Index = 0;
      stand.Text = "About Scriptorium";
      stand.Click += new System.EventHandler(this.OpenAbout);
      mnuX.MenuItems.Add(aMenu);

    aMenu = null;
    histmenu = null;
      return mnuX;
    }

    /// <summary>
    /// Only the MenuItem passed in is filled; the reference itself is never reassigned. The result
    /// is a Recent Files submenu, a separator and a Browser History submenu.
    /// </summary>
    public void bldHistMenuMain(ref MenuItem mHist)
    { 
      mHist.Text = "History";
      MenuItem deepMenu = new MenuItem();
      
      // Now add the History Menu 
      mHist.Text = "History";
      deepMenu.Text = "Recent Files"; 
      try 
      {
        // getHistMenu catches its own errors, and this try covers AddRange; on failure the Recent
        // Files submenu is still added below, empty.
        deepMenu.MenuItems.AddRange(getHistMenu(historyType.DOCUMENT_OPEN));
      }
      catch(Exception e)
      {
        string oops = e.Message;
      }

      // add separator
      MenuItem sy  = new MenuItem();

      // Added outside any try, so Recent Files is always present even when its list failed.
      mHist.MenuItems.Add(deepMenu);
      sy.Index = mHist.MenuItems.Count-1;
      sy.Text = "-";
      try
      {
        mHist.MenuItems.AddRange(new MenuItem[] {sy});
      }
      catch(Exception qw)
      {
        string eww = qw.Message;
      }
      deepMenu = new MenuItem();
      deepMenu.Text = "Browser History";
      try
      {
        // The add to mHist sits inside the same try, so if the browser list fails the Browser
        // History submenu is left out entirely.
        deepMenu.MenuItems.AddRange(getHistMenu(historyType.BROWSER_NAV));
        mHist.MenuItems.Add(deepMenu);
      }
      catch(Exception gh)
      {
        string eww = gh.Message;
      }
    }
    public MenuItem makeExegesisMenu()
    {
      // Positions 0-12 here are what createPanel switches on; keep its cases in step with any
      // change to this order.
      MenuItem fMenu = new MenuItem("Program");
      MenuItem mitem = new MenuItem();
      mitem = new MenuItem();
      // loadScript fills mitem with one child per volume before mitem is added, and it returns the
      // same item.
      fMenu.MenuItems.AddRange(new MenuItem[] {loadScript(mitem)});
      mitem.Index = 0;
      mitem.Text = " Scripture ";
      mitem.Click += new System.EventHandler(this.createPanel);

      mitem = new MenuItem();
      // Digital Books holds one child per entry of getDigitalBookList, each wired to bookLoad.
      fMenu.MenuItems.AddRange(new MenuItem[] {loadDigitalBooks(mitem)});
      mitem.Index = 1;
      mitem.Text = " Digital Books ";
      mitem.Click += new System.EventHandler(this.createPanel);

      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 2;
      mitem.Text = " Open File ";
      mitem.Click += new System.EventHandler(this.createPanel);

      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 3;
      mitem.Text = " New Text File ";
      mitem.Click += new System.EventHandler(this.createPanel);

      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 4;
      mitem.Text = "-";

      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 5;
      mitem.Text = " Bibliography ";
      mitem.Click += new System.EventHandler(this.createPanel);

      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 6;
      mitem.Text = "-";

      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 7;
      mitem.Text = " Browser ";
      mitem.Click += new System.EventHandler(this.createPanel);

      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 8;
      mitem.Text = " HTML Editor ";
      mitem.Click += new System.EventHandler(this.createPanel);

      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 9;
      mitem.Text = "-";

      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 10;
      mitem.Text = "Options";
      // Options and Exit use their own handlers, which is why createPanel has no cases for 10 and
      // 12.
      mitem.Click += new System.EventHandler(this.showOptions);

      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 11;
      mitem.Text = "-";

      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 12;
      mitem.Text = "Exit Scriptorium";
      mitem.Click += new System.EventHandler(this.quitApp);
      return fMenu;     
    }

    public MenuItem makeBiblioMenu()
    {
      // The Bibliography menu; biblioOp hands each click's position to formOps.
      MenuItem eMenu = new MenuItem("Bibliography");

      MenuItem mtmp = new MenuItem();
      mtmp = new MenuItem();
      eMenu.MenuItems.AddRange(new MenuItem[] {mtmp});
      mtmp.Index = 0;
      mtmp.Text = "Search";
      mtmp.Click += new System.EventHandler(this.biblioOp);
      // Search and Clear Filter start disabled; nothing in this class enables them.
      mtmp.Enabled = false;

      mtmp = new MenuItem();
      eMenu.MenuItems.AddRange(new MenuItem[] {mtmp});
      mtmp.Index = 1;
      mtmp.Text = "Clear Filter";
      mtmp.Enabled = false;
      mtmp.Click += new System.EventHandler(this.biblioOp);

      mtmp = new MenuItem();
      eMenu.MenuItems.AddRange(new MenuItem[] {mtmp});
      mtmp.Text = "-";
      mtmp.Index = 2;

      mtmp = new MenuItem();
      eMenu.MenuItems.AddRange(new MenuItem[] {mtmp});
      mtmp.Index = 3;
      mtmp.Text = "New";
      mtmp.Shortcut = Shortcut.CtrlShiftN;
      mtmp.Click += new System.EventHandler(this.biblioOp);

      mtmp = new MenuItem();
      eMenu.MenuItems.AddRange(new MenuItem[] {mtmp});
      mtmp.Index = 4;
      mtmp.Text = "Save";
      mtmp.Shortcut = Shortcut.CtrlS;
      mtmp.Click += new System.EventHandler(this.biblioOp);

      mtmp = new MenuItem();
      eMenu.MenuItems.AddRange(new MenuItem[] {mtmp});
      mtmp.Index = 5;
      mtmp.Text = "Delete";
      mtmp.Shortcut = Shortcut.CtrlD;
      mtmp.Click += new System.EventHandler(this.biblioOp);

      mtmp = new MenuItem();
      eMenu.MenuItems.AddRange(new MenuItem[] {mtmp});
      mtmp.Index = 6;
      mtmp.Text = "Cancel";
      mtmp.Click += new System.EventHandler(this.biblioOp);

      mtmp = new MenuItem();
      eMenu.MenuItems.AddRange(new MenuItem[] {mtmp});
      mtmp.Text = "-";
      mtmp.Index = 7;
      mtmp.Click += new System.EventHandler(this.biblioOp);

      mtmp = new MenuItem();
      eMenu.MenuItems.AddRange(new MenuItem[] {mtmp});
      mtmp.Text = "Move to First Entry ";
      mtmp.Shortcut = Shortcut.CtrlB;
      mtmp.Click += new System.EventHandler(this.biblioOp);
      mtmp.Index = 8;

      mtmp = new MenuItem();
      eMenu.MenuItems.AddRange(new MenuItem[] {mtmp});
      mtmp.Text = "Move to Previous Entry ";
      mtmp.Shortcut = Shortcut.CtrlP;
      mtmp.Click += new System.EventHandler(this.biblioOp);
      mtmp.Index = 9;

      mtmp = new MenuItem();
      eMenu.MenuItems.AddRange(new MenuItem[] {mtmp});
      mtmp.Text = "Move to Next Entry ";
      mtmp.Shortcut = Shortcut.CtrlN;
      mtmp.Click += new System.EventHandler(this.biblioOp);
      mtmp.Index = 10;

      // This item gets no explicit Index; being appended after the eleven items at 0-10, it lands
      // at position 11.
      mtmp = new MenuItem();
      eMenu.MenuItems.AddRange(new MenuItem[] {mtmp});
      mtmp.Text = "Move to Last Entry ";
      mtmp.Click += new System.EventHandler(this.biblioOp);

      mtmp = new MenuItem();
      mtmp.Index = 11;

      return eMenu;
    }
    public MenuItem makeTextMenu()
    {
      // The File menu for DOCUMENT forms. Its positions 0-10 are the indices textFileOp passes to
      // formOps.
      MenuItem fMenu = new MenuItem("File");
      MenuItem mitem = new MenuItem();
      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 0;
      mitem.Text = "Search";
      mitem.Shortcut = Shortcut.CtrlF;
      mitem.Click += new System.EventHandler(this.textFileOp);

      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 1;
      mitem.Shortcut = Shortcut.CtrlO;
      mitem.Text = "Load in this Window";
      mitem.Click += new System.EventHandler(this.textFileOp);


      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 2;
      mitem.Text = "&Save";
      mitem.Shortcut = Shortcut.CtrlS;
      mitem.Click += new System.EventHandler(this.textFileOp);

      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 3;
      mitem.Text = "Save As";
      mitem.Shortcut = Shortcut.CtrlShiftS;
      mitem.Click += new System.EventHandler(this.textFileOp);
      // separator

      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 4;
      mitem.Text = "-";

      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 5;
      mitem.Text = "Set Document Font";
      mitem.Click += new System.EventHandler(this.textFileOp);

      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 6;
      mitem.Text = "Set Document Forecolor";
      mitem.Click += new System.EventHandler(this.textFileOp);

      // separator
      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 7;
      mitem.Text = "-";

      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 8;
      mitem.Text = "Set Selected Font";
      mitem.Click += new System.EventHandler(this.textFileOp);

      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 9;
      mitem.Text = "Set Selected Forecolor";
      mitem.Click += new System.EventHandler(this.textFileOp);
      // separator
      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 10;
      mitem.Text = "-";

      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 11;
      mitem.Text = "Launch Document for Printing";
      mitem.Click += new System.EventHandler(this.printDoc);
      return fMenu;
      
    }

    public MenuItem makeHyperTextMenu()
    {
      // Has the same order as makeTextMenu at positions 0-10, so textFileOp passes the same
      // indices, but without keyboard shortcuts; positions 11 and 12 go to the
      // frmHtmlEdit-specific handlers.
      MenuItem fMenu = new MenuItem("Hypertext");
      MenuItem mitem = new MenuItem();
      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 0;
      mitem.Text = "Search";
      mitem.Click += new System.EventHandler(this.textFileOp);

      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 1;
      mitem.Text = "Load in this Window";
      mitem.Click += new System.EventHandler(this.textFileOp);


      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 2;
      mitem.Text = "Save";
      mitem.Click += new System.EventHandler(this.textFileOp);

      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 3;
      mitem.Text = "Save As";
      mitem.Click += new System.EventHandler(this.textFileOp);
      // separator

      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 4;
      mitem.Text = "-";

      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 5;
      mitem.Text = "Set Document Font";
      mitem.Click += new System.EventHandler(this.textFileOp);

      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 6;
      mitem.Text = "Set Document Forecolor";
      mitem.Click += new System.EventHandler(this.textFileOp);

      // separator
      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 7;
      mitem.Text = "-";

      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 8;
      mitem.Text = "Set Selected Font";
      mitem.Click += new System.EventHandler(this.textFileOp);

      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 9;
      mitem.Text = "Set Selected Forecolor";
      mitem.Click += new System.EventHandler(this.textFileOp);
      // separator
      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 10;
      mitem.Text = "-";
      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 11;
      mitem.Text = "Convert to Html";
      mitem.Click += new System.EventHandler(this.convertHtml);
      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 12;
      mitem.Text = "Preview in Browser";
      mitem.Click += new System.EventHandler(this.previewHypertext);
      return fMenu;
      
    }

    public MenuItem makeBookMenu()
    {
      // The Digital Book menu; every item except the separators goes through bookOp.
      MenuItem fMenu = new MenuItem("Digital Book");
      MenuItem mitem = new MenuItem();

      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 0;
      mitem.Text = "Search";
      mitem.Shortcut = Shortcut.CtrlF;
      mitem.Click += new System.EventHandler(this.bookOp);

      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 1;
      mitem.Text = "Book Marks";
      mitem.Click += new System.EventHandler(this.bookOp);

      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 2;
      mitem.Text = "Toggle Results Pane";
      mitem.Click += new System.EventHandler(this.bookOp);

      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 3;
      // Float Results is built disabled.
      mitem.Enabled = false;
      mitem.Enabled = false;
      mitem.Text = "Float Results";
      mitem.Click += new System.EventHandler(this.bookOp);

      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 4;
      mitem.Text = "Toggle Index Pane";
      mitem.Click += new System.EventHandler(this.bookOp);

      // separator
      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 5;
      mitem.Text = "-";

      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 6;
      mitem.Text = "First Page";
      mitem.Shortcut = Shortcut.CtrlShiftF;
      mitem.Click += new System.EventHandler(this.bookOp);

      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 7;
      mitem.Shortcut = Shortcut.CtrlP;
      mitem.Text = "Previous Page";
      mitem.Click += new System.EventHandler(this.bookOp);

      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 8;
      mitem.Text = "Next Page";
      mitem.Shortcut = Shortcut.CtrlN;
      mitem.Click += new System.EventHandler(this.bookOp);

      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 9;
      mitem.Text = "Last Page";
      mitem.Click += new System.EventHandler(this.bookOp);
      mitem.Shortcut = Shortcut.CtrlL;

      // separator
      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 10;
      mitem.Text = "-";

      mitem = new MenuItem();
      fMenu.MenuItems.AddRange(new MenuItem[] {mitem});
      mitem.Index = 11;
      mitem.Text = "Toggle Navigation Pane";
      mitem.Click += new System.EventHandler(this.bookOp);

      return fMenu;  
    }
    
    public MenuItem makeScriptMenu()
    {
      MenuItem eMenu = new MenuItem("Scripture");
      // True when the first volume of the form's controller is a BIBLE; it enables orientation
      // switching, Collapse Tree and chapter stepping. getAppMenu calls this builder only for
      // BIBLE and BOOK forms, both cast to frmScripture.
      bool bookavailable = ((frmScripture)m_baseForm).getController.getVolume(0).BookType==bookType.BIBLE;

      MenuItem mtmp = new MenuItem();
      mtmp = new MenuItem();
      eMenu.MenuItems.AddRange(new MenuItem[] {mtmp});
      mtmp.Index = 0;
      mtmp.Text = "Search";
      mtmp.Shortcut = Shortcut.CtrlF;
      mtmp.Click += new System.EventHandler(this.scriptOp);

      mtmp = new MenuItem();
      eMenu.MenuItems.AddRange(new MenuItem[] {mtmp});
      mtmp.Index = 1;
      mtmp.Text = "Book Marks";
      mtmp.Click += new System.EventHandler(this.scriptOp);

      mtmp = new MenuItem();
      eMenu.MenuItems.AddRange(new MenuItem[] {mtmp});
      mtmp.Index = 2;
      mtmp.Text = "Toggle Select Mode";
      // Select mode depends on the form's scripture document type, not on the volume check above.
      mtmp.Enabled = ((frmScripture)m_baseForm).getScripture.documentType == bookType.BIBLE;
      mtmp.Click += new System.EventHandler(this.scriptOp);

      mtmp = new MenuItem();
      eMenu.MenuItems.AddRange(new MenuItem[] {mtmp});
      mtmp.Index = 3;
      mtmp.Text = "Switch Reference Orientation";
      mtmp.Enabled = bookavailable;
      mtmp.Click += new System.EventHandler(this.RefOrientation);

      mtmp = new MenuItem();
      eMenu.MenuItems.AddRange(new MenuItem[] {mtmp});
      mtmp.Index = 4;
      mtmp.Text = "Collapse Tree";
      mtmp.Enabled = bookavailable;
      mtmp.Click += new System.EventHandler(this.scriptOp);

      // separator
      mtmp = new MenuItem();
      eMenu.MenuItems.AddRange(new MenuItem[] {mtmp});
      mtmp.Index = 5;
      mtmp.Text = "-";

      mtmp = new MenuItem();
      eMenu.MenuItems.AddRange(new MenuItem[] {mtmp});
      mtmp.Index = 6;
      mtmp.Text = "Previous Book";
      mtmp.Click += new System.EventHandler(this.scriptOp);
      mtmp.Shortcut = Shortcut.CtrlShiftP;

      mtmp = new MenuItem();
      eMenu.MenuItems.AddRange(new MenuItem[] {mtmp});
      mtmp.Index = 7;
      mtmp.Text = "Previous Chapter";
      mtmp.Shortcut = Shortcut.CtrlP;
      mtmp.Enabled = bookavailable;
      mtmp.Click += new System.EventHandler(this.scriptOp);

      mtmp = new MenuItem();
      eMenu.MenuItems.AddRange(new MenuItem[] {mtmp});
      mtmp.Index = 8;
      mtmp.Enabled = bookavailable;
      mtmp.Shortcut = Shortcut.CtrlN;
      mtmp.Text = "Next Chapter";
      mtmp.Click += new System.EventHandler(this.scriptOp);

      mtmp = new MenuItem();
      eMenu.MenuItems.AddRange(new MenuItem[] {mtmp});
      mtmp.Index = 9;
      mtmp.Text = "Next Book";
      mtmp.Shortcut = Shortcut.CtrlShiftN;
      mtmp.Click += new System.EventHandler(this.scriptOp);

      mtmp = new MenuItem();
      eMenu.MenuItems.AddRange(new MenuItem[] {mtmp});
      mtmp.Index = 10;
      mtmp.Text = "-";

      mtmp = new MenuItem();
      mtmp.Text = "References";
      // One References child is made per loaded plugin, titled by plugIn.plugInTitle and in list
      // order. The Add call gives each child its position as its Index, which openReference
      // forwards. With no plugins the submenu is empty.
      System.Collections.ArrayList active = m_app.getPlugin.m_loadedPlugins;
      for(int i =0; i < active.Count; i++)
      {
        scriptLib.plugIn ap = (scriptLib.plugIn)active[i];
        MenuItem tmpItm = new MenuItem(ap.plugInTitle);
        tmpItm.Click += new System.EventHandler(this.openReference);
        mtmp.MenuItems.Add(tmpItm);
      }
      eMenu.MenuItems.AddRange(new MenuItem[] {mtmp});
      // The References submenu sits at position 11; scriptOp never sees it, and Toggle References
      // Pane at 12 has its own handler.
      mtmp.Index = 11;
      mtmp = new MenuItem();
      eMenu.MenuItems.AddRange(new MenuItem[] {mtmp});
      mtmp.Index = 12;
      mtmp.Text = "Toggle References Pane";
      mtmp.Click += new System.EventHandler(this.showRefPane);
      
      mtmp = new MenuItem();
      eMenu.MenuItems.AddRange(new MenuItem[] {mtmp});
      mtmp.Index = 13;
      mtmp.Text = "Toggle Navigation Pane";
      mtmp.Click += new System.EventHandler(this.scriptOp);
    
      return eMenu;  
    }
    public MenuItem makeBrowserMenu()
    {
      // The Browser menu; its item order defines the formOps indices described at browserOp.
      MenuItem eMenu = new MenuItem("Browser");

      MenuItem mtmp = new MenuItem();
      mtmp = new MenuItem();
      eMenu.MenuItems.AddRange(new MenuItem[] {mtmp});
      mtmp.Index = 0;
      mtmp.Text = "Go";
      mtmp.Click += new System.EventHandler(this.browserOp);

      mtmp = new MenuItem();
      eMenu.MenuItems.AddRange(new MenuItem[] {mtmp});
      mtmp.Index = 1;
      mtmp.Text = "Open";
      mtmp.Click += new System.EventHandler(this.browserOp);

      mtmp = new MenuItem();
      eMenu.MenuItems.AddRange(new MenuItem[] {mtmp});
      mtmp.Index = 2;
      mtmp.Text = "Back";
      mtmp.Click += new System.EventHandler(this.browserOp);

      mtmp = new MenuItem();
      eMenu.MenuItems.AddRange(new MenuItem[] {mtmp});
      mtmp.Index = 3;
      mtmp.Text = "Forward";
      mtmp.Click += new System.EventHandler(this.browserOp);

      mtmp = new MenuItem();
      eMenu.MenuItems.AddRange(new MenuItem[] {mtmp});
      mtmp.Index = 4;
      mtmp.Text = "Refresh";
      mtmp.Click += new System.EventHandler(this.browserOp);

      mtmp = new MenuItem();
      eMenu.MenuItems.AddRange(new MenuItem[] {mtmp});
      mtmp.Index = 5;
      mtmp.Text = "Home";
      mtmp.Click += new System.EventHandler(this.browserOp);

      // separator
      mtmp = new MenuItem();
      eMenu.MenuItems.AddRange(new MenuItem[] {mtmp});
      mtmp.Index = 6;
      mtmp.Text = "-";

      mtmp = new MenuItem();
      eMenu.MenuItems.AddRange(new MenuItem[] {mtmp});
      mtmp.Index = 7;
      mtmp.Text = "Add Current to Bookmarks";
      mtmp.Click += new System.EventHandler(this.browserOp);

      // Separator
      mtmp = new MenuItem();
      eMenu.MenuItems.AddRange(new MenuItem[] {mtmp});
      mtmp.Index = 8;
      mtmp.Text = "-";
      mtmp = new MenuItem();
      eMenu.MenuItems.AddRange(new MenuItem[] {mtmp});
      mtmp.Index = 9;
      mtmp.Text = "Toggle Navigation Pane";
      mtmp.Click += new System.EventHandler(this.browserOp);

      mtmp = new MenuItem();
      eMenu.MenuItems.AddRange(new MenuItem[] {mtmp});
      mtmp.Index = 10;
      mtmp.Text = "-";

      mtmp = new MenuItem();
      eMenu.MenuItems.AddRange(new MenuItem[] {mtmp});
      // Save Page Text and Copy Page to Text Document use their own handlers, which cast the form
      // to frmBrowser.
      mtmp.Click += new System.EventHandler(this.pushDocText);
      mtmp.Index = 11;
      mtmp.Text = "Save Page Text";


      mtmp = new MenuItem();
      eMenu.MenuItems.AddRange(new MenuItem[] {mtmp});
      mtmp.Click += new System.EventHandler(this.pushToTextDoc);
      mtmp.Index = 12;
      mtmp.Text = "Copy Page to Text Document";
      return eMenu;
      
    }

    public MenuItem loadScript(MenuItem mnu)
    {
      try
      {
      // One child per volume. Index equals the list position, which scriptLoad forwards to
      // mainWindow.loadScript.
      for(int i=0;i<m_app.getScriptList.Count;i++) 
      {
        Volume vol = (Volume)m_app.getScriptList[i];
        MenuItem mitem = new MenuItem();

        mnu.MenuItems.AddRange(new MenuItem[] {mitem});
        mitem.Index = i;
        string addproposition = "";
        mitem.Text = ((Volume)m_app.getScriptList[i]).Book + addproposition;
        mitem.Click += new System.EventHandler(this.scriptLoad);
      }
    }
      catch(Exception vm)
      {
        // An exception ends the loop; the children added so far stay and mnu is still returned.
        string gf = vm.Message;
      }
      return mnu;
    }
    public MenuItem loadDigitalBooks(MenuItem mnu)
    {
      try
      {
      // Same pattern as loadScript: each child's Index is its position in getDigitalBookList and
      // its click goes to bookLoad.
      for(int i=0;i<m_app.getDigitalBookList.Count;i++) 
      {
        DigitalBook vol = (DigitalBook)m_app.getDigitalBookList[i];
        MenuItem mitem = new MenuItem();
        mnu.MenuItems.AddRange(new MenuItem[] {mitem});
        mitem.Index = i;
        mitem.Text = ((DigitalBook)m_app.getDigitalBookList[i]).name; 
        
        mitem.Click += new System.EventHandler(this.bookLoad);
      }
    }
      catch(Exception vm)
      {
        string gf = vm.Message;
      }
      return mnu;
    }
    public ContextMenuStrip loadDigitalBooks(bool isEnabled)
    {
      ToolStripMenuItem mnuItem = new ToolStripMenuItem("", null, null, "");
      ContextMenuStrip mnu = new ContextMenuStrip();
      for(int i=0;i<m_app.getDigitalBookList.Count;i++) 
      {
        // No click handler is attached here. Each item's Name is its list position as text, so the
        // third book is named "2" and its index can be read back from Name.
        mnuItem = new ToolStripMenuItem(((DigitalBook)m_app.getDigitalBookList[i]).name, null, null, i.ToString());
        mnu.Items.Add(mnuItem);
      }
      return mnu;
    }
    public ContextMenuStrip loadScript(bool isEnabled)
    {
      ToolStripMenuItem mnuItem = new ToolStripMenuItem("", null, null, "");
      ContextMenuStrip mnu = new ContextMenuStrip();
      for(int i=0;i<m_app.getScriptList.Count;i++) 
      {
        // Like the digital-book strip: text from Volume.Book, Name holding the list position, no
        // handler.
        mnuItem = new ToolStripMenuItem(((Volume)m_app.getScriptList[i]).Book, null, null, i.ToString());
        mnu.Items.Add(mnuItem);
      }
      return mnu;
    }

    public ContextMenu loadScript(bool isEnabled,int r)
    {
      // The classic ContextMenu counterpart of loadScript(MenuItem). Items carry their list
      // position as Index and route clicks to scriptLoad.
      ContextMenu mnu = new ContextMenu();
      for(int i=0;i<m_app.getScriptList.Count;i++) 
      {
        Volume vol = (Volume)m_app.getScriptList[i];
        MenuItem mitem = new MenuItem();

        mnu.MenuItems.AddRange(new MenuItem[] {mitem});
        mitem.Index = i;
        mitem.Text = ((Volume)m_app.getScriptList[i]).Book;
        mitem.Click += new System.EventHandler(this.scriptLoad);
      }
      return mnu;
    }
    
    public MenuItem createmenu()
    {

      MenuItem wind = new MenuItem("Windows");
      MenuItem item = new MenuItem("");

      // winIds is rebuilt from scratch on each call, so ids from an earlier menu are dropped.
      winIds.Clear();
      int k=0;
      // Every MDI child is cast to frmBase, so the window list assumes no other form type is an
      // MDI child.
      foreach( Form v in m_app.mainWindow.MdiChildren) 
      {
        frmBase form = (frmBase)v;
        // Forms that are closing get no entry, and k only advances for listed ones, so positions
        // stay contiguous. Example: children A, B (closing) and C give A at 0 and C at 1, and
        // winIds holds A's and C's session ids at the same positions.
        if(!form.FormIsClosing) 
        {
          item = new MenuItem();
          wind.MenuItems.AddRange(new MenuItem[] {item});
          item.Index = k;
          item.Text = form.Text.Trim();
          // The main window's activeWin handles the click; getWinId(position) gives the matching
          // session id.
          item.Click += new System.EventHandler(m_app.mainWindow.activeWin);
          winIds.Add(form.sessionId);
          k++;
        }
        else 
        {
          string ff = form.Text;
        }
      }
      // With no open window the menu is returned empty, with neither separator nor layout items.
      if(wind.MenuItems.Count==0) 
      {
			  return wind;
      }
      item = new MenuItem();
      wind.MenuItems.AddRange(new MenuItem[] {item});
      item.Index = wind.MenuItems.Count-1;
      item.Text = "-";
      getWindowsItems(wind,bookType.NULL);
      return wind;
      
    }
    public MenuItem getWindowsItems(MenuItem nItem,bookType type)
    {
      // Appends Cascade, Tile Horizontally, Tile Vertically and Arrange Icons as the last four
      // items. windowOps counts back from the end and relies on them staying last and in this
      // order.
      MenuItem item = new MenuItem();
      item = new MenuItem();
      nItem.MenuItems.AddRange(new MenuItem[] {item});
      item.Index = nItem.MenuItems.Count-1;
      item.Text = "Cascade Windows";
      item.Click += new System.EventHandler(windowOps);
      item = new MenuItem();
      nItem.MenuItems.AddRange(new MenuItem[] {item});
      item.Index = nItem.MenuItems.Count-1;
      item.Text = "Tile Horizontally";
      item.Click += new System.EventHandler(windowOps);
      item = new MenuItem();
      nItem.MenuItems.AddRange(new MenuItem[] {item});
      item.Index = nItem.MenuItems.Count-1;
      item.Text = "Tile Vertically";
      item.Click += new System.EventHandler(windowOps);
      item = new MenuItem();
      nItem.MenuItems.AddRange(new MenuItem[] {item});
      item.Index = nItem.MenuItems.Count-1;
      item.Text = "Arrange Icons";
      item.Click += new System.EventHandler(windowOps);
      return nItem;
    }
    /// <summary>
    /// Builds the Edit menu: eight shared items, "Copy to Document" and "Copy to HyperText Editor",
    /// then extras for the type. DIGITAL gets "Bookmark this Item", DOCUMENT gets "Replace", and
    /// BIBLE gets bookmark, selection mode and, if a form is set, verse context.
    /// </summary>
    public MenuItem getOpMenuItems(MenuItem top,bookType type)
    {
      // Operations for Scripture, Book, Document, Cross Reference
      MenuItem[] itemsY;
      if(type == bookType.BIBLE) 
      {
        itemsY = new MenuItem[8];
      }
      else 
      {
        itemsY = new MenuItem[8];
      }

      // Items 0-7 are shared by all types; items from 8 on are appended one by one, and their
      // Index values equal their positions.
      MenuItem misc = new MenuItem();
      itemsY[0] = new MenuItem();
      itemsY[0].Index = 0;
      itemsY[0].Text = "&Copy";
      itemsY[0].Click += new System.EventHandler(this.copy);

      itemsY[1] = new MenuItem();
      itemsY[1].Index = 1;
      itemsY[1].Text = "&Paste";
      itemsY[1].Click += new System.EventHandler(this.paste);

      itemsY[2] = new MenuItem();
      itemsY[2].Index = 2;
      itemsY[2].Text = "Cut";
      itemsY[2].Click += new System.EventHandler(this.cut);

      itemsY[3] = new MenuItem();
      itemsY[3].Index = 3;
      itemsY[3].Text = "Undo";
      itemsY[3].Click += new System.EventHandler(this.undo);

      itemsY[4] = new MenuItem();
      itemsY[4].Index = 4;
      itemsY[4].Text = "-";

      itemsY[5] = new MenuItem();
      itemsY[5].Index = 5;
      itemsY[5].Text = "Select All";
      itemsY[5].Click += new System.EventHandler(this.seleAll);

      itemsY[6] = new MenuItem();
      itemsY[6].Index = 6;
      itemsY[6].Text = "-";
      itemsY[7] = new MenuItem();
      itemsY[7].Index = 7;
      itemsY[7].Text = "Search";
      itemsY[7].Click += new System.EventHandler(this.searchTextFromMenu);

      try
      {
        // All eight shared items go in at once; an exception is discarded and the appends below
        // still run.
        top.MenuItems.AddRange(itemsY);
      }
      catch(Exception v)
      {
        string yy = v.Message;
      }
 
      misc = new MenuItem();
      top.MenuItems.AddRange(new MenuItem[] {misc});
      misc.Index = 8;
      misc.Text = "Copy to Document";
      // The click goes to sendTextToDoc, which dispatches on activeType rather than on the type
      // argument here.
      misc.Click += new System.EventHandler(this.sendTextToDoc);
      
      misc = new MenuItem();
      top.MenuItems.AddRange(new MenuItem[] {misc});
      misc.Index = 9;
      misc.Text = "Copy to HyperText Editor";
      misc.Click += new System.EventHandler(this.sendTextHyperTextEdit);
      
      if(type == bookType.DIGITAL) 
      {
        misc = new MenuItem();
        top.MenuItems.AddRange(new MenuItem[] {misc});
        misc.Index = 10;
        misc.Text = "-";
        misc = new MenuItem();
        top.MenuItems.AddRange(new MenuItem[] {misc});
        misc.Index = 11;
        misc.Text = "Bookmark this Item";
        misc.Click += new System.EventHandler(this.bookMark);
      }
      if(type == bookType.DOCUMENT) 
      {
        misc = new MenuItem();
        top.MenuItems.AddRange(new MenuItem[] {misc});
        misc.Index = 10;
        misc.Text = "-";
        misc = new MenuItem();
        top.MenuItems.AddRange(new MenuItem[] {misc});
        misc.Index = 11;
        misc.Text = " Replace ";
        misc.Click += new System.EventHandler(this.replace);


      }
      if(type == bookType.BIBLE) 
      {
        misc = new MenuItem();
        top.MenuItems.AddRange(new MenuItem[] {misc});
        misc.Index = 10;
        misc.Text = "-";
        misc = new MenuItem();
        top.MenuItems.AddRange(new MenuItem[] {misc});
        misc.Index = 11;
        misc.Text = "Bookmark this Page";
        misc.Click += new System.EventHandler(this.bookMarkScript);

        misc = new MenuItem();
        top.MenuItems.AddRange(new MenuItem[] {misc});
        misc.Index = 12;
        misc.Text = "Switch Selection Mode";
        misc.Click += new System.EventHandler(this.switch_select);
        if(m_baseForm!=null) 
        {
          misc = new MenuItem();
          top.MenuItems.AddRange(new MenuItem[] {misc});
          misc.Index = 13;
          misc.Text = "-";

          misc = new MenuItem();
          top.MenuItems.AddRange(new MenuItem[] {misc});
          misc.Index = 14;
          // Enabled is read once, when the menu is built; a later change to isSearchDisplay shows
          // only after the menu is rebuilt.
          misc.Enabled = this.m_baseForm.isSearchDisplay;
          misc.Text = "Show Verse Context";
          misc.Click += new System.EventHandler(this.context);
        }
      }
      return top;
      
    }

    public ContextMenu getContextUtilityMenu() 
    {
      // A six-item context menu that shares the Edit menu's handlers, and so its displayText
      // editor, but in a different order: Copy, Paste, Select All, separator, Cut, Undo.
      ContextMenu mnu = new ContextMenu();
      MenuItem[] itemsZ = new MenuItem[6];

      itemsZ[0] = new MenuItem();
      itemsZ[0].Index = 0;
      itemsZ[0].Text = "&Copy";
      itemsZ[0].Click += new System.EventHandler(this.copy);

      itemsZ[1] = new MenuItem();
      itemsZ[1].Index = 1;
      itemsZ[1].Text = "&Paste";
      itemsZ[1].Click += new System.EventHandler(this.paste);

      itemsZ[2] = new MenuItem();
      itemsZ[2].Index = 2;
      itemsZ[2].Text = "Select All";
      itemsZ[2].Click += new System.EventHandler(this.seleAll);

      itemsZ[3] = new MenuItem();
      itemsZ[3].Index = 3;
      itemsZ[3].Text = "-";

      itemsZ[4] = new MenuItem();
      itemsZ[4].Index = 4;
      itemsZ[4].Text = "Cut";
      itemsZ[4].Click += new System.EventHandler(this.cut);

      itemsZ[5] = new MenuItem();
      itemsZ[5].Index = 5;
      itemsZ[5].Text = "Undo";
      itemsZ[5].Click += new System.EventHandler(this.undo);

      try
      {
        // The items are added together; an exception is discarded and an empty menu is returned.
        mnu.MenuItems.AddRange(itemsZ);
      }
      catch(Exception ex)
      {
        string msg = ex.Message;
      }

      return mnu;
    }
    
    public MenuItem[] getHistMenu(historyType typeOf)
    {
      // If getHistoryList throws, this one-slot array comes back with its slot still null.
      MenuItem[] itemsZ=new MenuItem[1];
      
      try 
      {
        string[] hl = m_app.getHistoryMgr.getHistoryList(typeOf);
        // An upper bound of -1 means the list is empty; it is then replaced by one informational
        // entry so the submenu is never empty.
        if(hl.GetUpperBound(0)==-1)
        {
          hl = new string[] {"There are no items in History"};
        }
        // One item per entry, its Index equal to its position: three entries give items 0, 1 and
        // 2.
        itemsZ = new MenuItem[hl.Length];
        for(int i=0;i<hl.Length;i++) 
        {
          itemsZ[i] = new MenuItem();
          itemsZ[i].Index = i;
          itemsZ[i].Text = hl[i]; 
          // Browser entries navigate through browserNavFavorite; every other history type opens
          // the text as a document through openFile.
          if(typeOf==historyType.BROWSER_NAV)
          {
            itemsZ[i].Click += new System.EventHandler(this.browserNavFavorite);
          }
          else
          {
            itemsZ[i].Click += new System.EventHandler(this.openFile);
          }
        }
      }
      catch(Exception r)
      {
        string h = r.Message;
      }
      return itemsZ;
    }
    /// <summary>
    /// Builds a "Recent Files" menu from the DOCUMENT_OPEN history only. Every entry opens as a text file.
    /// </summary>
    public MenuItem getHistMenu()
    {
        MenuItem mnu = new MenuItem();
        try
        {
            MenuItem[] itemsZ;
            string[] hl = m_app.getHistoryMgr.getHistoryList(historyType.DOCUMENT_OPEN);
            // An empty list gets the same placeholder entry as the array-returning overload.
            if (hl.GetUpperBound(0) == -1)
            {
                hl = new string[] {"There are no items in History"};
            }
            itemsZ = new MenuItem[hl.Length];
            for (int i = 0; i < hl.Length; i++)
            {
                itemsZ[i] = new MenuItem();
                itemsZ[i].Index = i;
                itemsZ[i].Text = hl[i];
                itemsZ[i].Click += new System.EventHandler(this.openFile);
            }
            // On an exception before this line the returned item has no children.
            mnu.MenuItems.AddRange(itemsZ);
        }
        catch (Exception e)
        {
            string oops = e.Message;
        }
        return mnu;
    }

    //
    // public properties
    //
    public scriptLib.WindowType activeAppFunctions
    {
      // Returns the window type captured by the first constructor.
      get 
      {
        return activeType;
      }
    }
    public int getWinId(int idx)
    {
      // idx is a position in the Windows menu built by the last createmenu call. The stored value
      // is unboxed as an int, and an idx beyond the list raises ArgumentOutOfRangeException.
      return (int)winIds[idx];
    }
  }
}
