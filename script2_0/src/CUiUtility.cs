using System;
using System.Drawing;
using scriptLib;
using System.Collections;
using System.Data;
using System.IO;
using System.Windows.Forms;

/*
 *      This is a Form Utility class that contains subs and fuctions that could be used by 
 *      any or all of the UI Forms.  It reads the database of defined fonts
 *      and supplies that info to forms that need to display text according to the database 
 *      spec, and loads the application parameters.
 * 
 * */
namespace script2_0
{
	public class CUiUtility
	{
        private const string FILE_NAME = "load.ini";

        protected CApplication app;
        protected ArrayList fontDefs;
        protected CApplication m_app;
        public  objFont defaultFont;
        protected string defaultColor;
        public string APP_DOCS_PATH;
        public string SQL_CONN_INIT_CATALOG;
        public string SQL_CONN_PW;
        public string SQL_CONN_SERVER;
        public string SQL_CONN_UID;
        public int HISTORY_MAX;
        public string HTTP_START_URL;
        protected bool    url_default = true;
        public string HTTP_TOOLS_START = "";
        public string TEXT_EXTERN_EDIT = "";
        public Color SearchFindHighlight = Color.Red;
 
        /// <summary>
        /// The int argument is not used; the defaults set here are what getFont returns before
        /// loadFontDefs runs or when no match is found.
        /// </summary>
        public CUiUtility(CApplication pApp, int x)
        {
            m_app = pApp;
            fontDefs = new ArrayList();
            defaultFont.font = new Font("Times New Roman", 12);
            defaultFont.IDX = 0;
            defaultFont.bind_obj_ID = 0;
        }
        /// <summary>
        /// this is currently just for debug, needs to handle exceptions
        /// </summary>
        /// <returns></returns>
        public string readInitFile()
        {
            if(!File.Exists(FILE_NAME))
            {
                return "ERR _ Fail to open";
            }
            StreamReader sr = File.OpenText(FILE_NAME);
            string data = sr.ReadLine();
            sr.Close();
            return data;
        }
        public void  loadFontDefs()
        {
            // start by resetting the array list
            fontDefs = new ArrayList();

             // Load font form the DB
           DataSet  ds = m_app.getLocalData.getDataSet("Select * from ObjectFonts");
            
            // Each row of ObjectFonts becomes one objFont; an empty table leaves the list empty so
            // every lookup falls back to defaultFont.
            for(int i=0; i<ds.Tables[0].Rows.Count; i++)
            {
                defaultColor = "Black";
                DataRow dsRow = ds.Tables[0].Rows[i];
                objFont tmpObj = new objFont();

                FontStyle fs = FontStyle.Regular;

                // Bold is the only style read from the table; italic and underline are never set
                // from stored data.
                if((bool)dsRow["Bold"])
                {
                    fs = FontStyle.Bold;
                }
                // The size column is cast directly to int, so a non-integer column type throws an
                // invalid cast here.
                tmpObj.font = new Font(dsRow["Face"].ToString(), (int)dsRow["size"], fs);
                tmpObj.bind_obj_ID = (int)dsRow["OBJECT_KEY"];
                tmpObj.nameOf = dsRow["Name"].ToString();
                tmpObj.displayName = dsRow["Descriptor"].ToString();
                tmpObj.isBold = (bool)dsRow["Bold"];
                tmpObj.color = dsRow["forecolor"].ToString();
                // IDX is the index value of the place in the array list - We want to make sure
                // order of the database load doesn't matter here so in the loop the array idx
                // is the i count but each object in there has the database oject value in it
                // for lookups and references
                tmpObj.IDX = i;
                fontDefs.Add(tmpObj);
            }
        }
        /// <summary>
        /// The bool argument only selects this overload, which matches by OBJECT_KEY; the other
        /// overload matches by list position (IDX).
        /// </summary>
        public objFont getFont(int objRequesting, bool no)
        {
            objFont tmp = defaultFont;
            
            for(int i=0; i<fontDefs.Count; i++)
            {
                if(((objFont)fontDefs[i]).bind_obj_ID == objRequesting)
                {
                    return (objFont)fontDefs[i];
                }
            }
            return tmp;
        }
        public objFont getFont(int objRequesting)
        {
            objFont tmp = defaultFont;
            for(int i=0; i<fontDefs.Count; i++)
            {
                if(((objFont)fontDefs[i]).IDX == objRequesting)
                {
                    return (objFont)fontDefs[i];
                }
            }
            return tmp;
        }
        /// <summary>
        /// Out-of-range indexes are reported by returning false instead of throwing.
        /// </summary>
        public bool setObj(objFont obj, int idx)
        {
            try
            {
                fontDefs[idx] = obj;
                return true;
            }
            catch
            {
                return false;
            }
        }
        private static string sqlSafe(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        /// <summary>
        /// The number the box shows, taken as its Value: on Mono a box that has just taken typed text
        /// takes its next one-key change as its own update and leaves it out of the Value.
        /// </summary>
        public static int numberShown(NumericUpDown box)
        {
            decimal shown;
            if (decimal.TryParse(box.Text, out shown))
                box.Value = Math.Max(box.Minimum, Math.Min(box.Maximum, shown));
            return (int)box.Value;
        }
        /// <summary>
        /// Fonts are written to DefinedFonts but loadFontDefs reads ObjectFonts, and matching uses
        /// OBJECT_KEY, so a changed bind_obj_ID updates nothing.
        /// </summary>
        public void saveFontDefs()
        {
            
            // This update requires that the OBJECT_KEY stay constant for updates
            objFont obj = defaultFont;
            string sqlStr;
            for(int i=0; i<fontDefs.Count; i++)
            {
                obj = (objFont)fontDefs[i];
                sqlStr = "update DefinedFonts set forecolor ='" + sqlSafe(obj.color) + "' ," +
                    "Face='" + sqlSafe(obj.font.Name) + "'," +
                    "Bold=" + obj.isBold.ToString() + "," +
                    "[size]= " + Math.Round(obj.font.Size) + "  " +
                     "WHERE OBJECT_KEY = " + obj.bind_obj_ID;
                m_app.getLocalData.exeCommand(sqlStr);
            }
            // Reloads from the database so the in-memory list reflects stored values, which also
            // resets IDX to row order.
            this.loadFontDefs();
        }
        public int getFontDefCount
        {
            get
            {
                return this.fontDefs.Count;
            }
        }
        public void loadAppParameters()
        {
            // Load the app parameters from the DB
            DataSet  ds = m_app.getLocalData.getDataSet("Select * from APP_PARAMS");
            
            for(int i=0; i<ds.Tables[0].Rows.Count; i++)
            {
                DataRow dsRow = ds.Tables[0].Rows[i];
                // The first column is the parameter name and the second its value; unknown names
                // are skipped.
                switch(dsRow[0].ToString())
                {
                    case "APP_DOCS_PATH":
                        APP_DOCS_PATH = dsRow[1].ToString();
                        break;
                    case "SQL_CONN_INIT_CATALOG":
                        SQL_CONN_INIT_CATALOG = dsRow[1].ToString();
                        break;
                    case "SQL_CONN_PW":
                        SQL_CONN_PW = dsRow[1].ToString();
                        break;
                    case "SQL_CONN_SERVER":
                        SQL_CONN_SERVER = dsRow[1].ToString();
                        break;
                    case "SQL_CONN_UID":
                        SQL_CONN_UID = dsRow[1].ToString();
                        break;
                    case "HISTORY_MAX":
                        // A non-numeric HISTORY_MAX value throws here and stops loading the rows
                        // that follow.
                        HISTORY_MAX = Convert.ToInt32(dsRow[1].ToString());
                        break;
                    case "HTTP_TOOLS_START":
                         HTTP_TOOLS_START = dsRow[1].ToString();
                        break;
                    case "TEXT_EXTERN_EDIT":
                        TEXT_EXTERN_EDIT = dsRow[1].ToString();
                        break;
                    case "HTTP_START_URL":
                        // "DEFAULT" maps to base.htm beside the executable and keeps url_default
                        // true; any other value clears it.
                        if (dsRow[1].ToString().Equals("DEFAULT"))
                        {
                            HTTP_START_URL = System.Windows.Forms.Application.StartupPath + "\\base.htm";
                        }
                        else
                        {
                            HTTP_START_URL = dsRow[1].ToString();
                            url_default = false;
                        } 
                        break;
                }
            }
            // A missing tools URL or external editor is filled with a default and also inserted
            // into APP_PARAMS, so the next load finds a row and skips the insert.
            if(HTTP_TOOLS_START.Length == 0)
            {
                HTTP_TOOLS_START = "http://www.tools-home.example";
                string sqlTools = "insert into APP_PARAMS values('HTTP_TOOLS_START','" +
                                   "http://www.tools-home.example','S','Tools Home page') ";
                m_app.getLocalData.exeCommand(sqlTools);
             }
            if(TEXT_EXTERN_EDIT.Length == 0)
            {
                TEXT_EXTERN_EDIT = "C:\\Program Files\\Windows NT\\Accessories\\wordpad.exe";
                string sqlTextEdt = "insert into APP_PARAMS values('TEXT_EXTERN_EDIT','C:\\Program Files\\Windows NT\\Accessories\\wordpad.exe','S','External Text Editor') ";
                m_app.getLocalData.exeCommand(sqlTextEdt);
            
            }
        }
        public bool urlIsDefault
        {
            get {return url_default;}
        }
    }
}
