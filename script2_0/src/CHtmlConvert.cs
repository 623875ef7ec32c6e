using System;
using System.Text.RegularExpressions;
using FileDataLib;
using System.Windows.Forms;
using System.Drawing;

/*
 *      This class converts rich text to allowable HTML text:  I implemented IRichTextToHTML to contain.
 *      this code the convert originally came from code stored in a msForm Extra and converted
 *      Changed this a lot to embed as a utility class.
 * 
 * 
 * */
namespace script2_0
{
    public class CHtmlConvert : IRichTextToHTML
    {
        protected const int FONT_SIZE = 12;
        protected string m_RawText;
	    protected string m_FormatedText;
	    protected string m_HTMLRenderedText;
	    protected RichTextBox m_Text;
	    protected RichTextBox ptrTargetText;
	    protected CFileIO io;
	    protected int m_fontSz;
	    protected bool isBold;
	    protected bool isDiv;
	    protected bool isItalic;
	    protected bool isULine;
	    protected bool isDivCenter;
	    protected bool m_replaceNewLine;
        protected bool m_Href;
        protected bool m_isPlus;
        protected string m_TableSize = "100% ";
        private string m_DocTitle = "Scriptorium HyperText";
        protected bool m_replaceCrReturn;
        protected bool m_headerBody;
        protected CHyperLinks m_Links;
        protected HorizontalAlignment m_lastHorizAlign;

        public CHtmlConvert(CApplication pApp, CHyperLinks pLinks)
        {
            m_Text = new RichTextBox();
            ptrTargetText = new RichTextBox();
            m_Links = pLinks;
        }
        public CHtmlConvert(CApplication pApp)
        {
            m_Text = new RichTextBox();
            ptrTargetText = new RichTextBox();
        }
        public string RawText
        {
            set{m_RawText = value;}
            get{return m_RawText;}
        }
        public string FormattedText
        {
            set {m_Text.Text = value;}
            get{return m_Text.Text;}
        }
        public string HTMLRenderedText
        {
            set{m_HTMLRenderedText = value;}
            get{return m_HTMLRenderedText;}
        }
 
        // *****************************************************
        // This is the main method of this class. It takes a RichTextBox and
        //  converts the contents into an acceptable HTML formatted block of
        //  text.  Carriage returns and line feeds are converted to <BR> tags
        //  or to spaces depending on the options set, and tabs start a new
        //  indented paragraph
        // ******************************************************
        public void convertToHTML(RichTextBox ptrRTB, RichTextBox ptrTarg, bool deleteLineBreaks, int minFont, bool isPlus)
        {
            ptrTargetText = ptrTarg;
            string tmpSpace = " ";
            m_isPlus = isPlus;
            m_fontSz = minFont;
            string mProc = setFontValues(ptrRTB);
           
            // clean up any returns or new lines or other HTML ready and HTML displables
            //  so we can easily convert and display our text using HTML
            if(replaceCarriageReturn)
            {
                // Carriage returns are handled before newlines, so a "\r\n" pair with both options
                // on yields two BR tags.
                mProc = prepText(mProc, "\r", "<BR>");
            }
            else
            {
                mProc = prepText(mProc, "\r", tmpSpace);
            }
            mProc = prepText(mProc, @"""", "&quot;");
            if(replaceNewLines)
            {
   			    mProc = prepText(mProc, "\n", "<BR>");
            }
            else
            {
                mProc = prepText(mProc, "\n", tmpSpace);
            }
            // Every tab closes the current paragraph and opens an indented one.
            mProc = prepText(mProc, "\t", "</P>\r\r<P>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;");

            if(m_headerBody)
            {
                ptrTargetText.Text = "<html>\r\r<head>\r\r<title>" + 
                    m_DocTitle + "\r\r</title>\r\r</head>\r\r<body>\r\r<TABLE width=";  // Prepare HTML for insertion into the Browser Control

                ptrTargetText.Text +=  m_TableSize + ">\r\r<TR>\r\r<TD>\r\r";
                ptrTargetText.Text += mProc + "</TD>\r\r</TR>\r\r</TABLE>\r\r</Body>";
            }
            else
            {
                ptrTargetText.Text = "\r<TABLE width=" + m_TableSize + ">\r\r<TR>\r\r<TD>\r\r";
                ptrTargetText.Text += mProc + "</TD>\r\r</TR>\r\r</TABLE>";
            }
        }
 
        // ********************************************************
        //  A method that replaces 1 string/char with another doing a replace
        //  all instance at a time
        // ********************************************************
        public string prepText(string textIn, string pReplace, string pReplWith)
        {
            // The search text is treated as a regular expression, so callers passing characters
            // like "." or "(" get pattern matching rather than a literal replace.
            return new Regex(pReplace).Replace(textIn, pReplWith);
        }

        // ***********************************************************
        //  This method builds the font tags that will allow HTML to display the
        //  formatting correctly.
        // ***********************************************************
        // have to loop though all of the text of the rich text box 1 char at a time
        // we check each char and see what our size, color, bold, ital etc. is and 
        // then set the tags for adapting the text for it.  If our font is different
        // than what we had then we set a end font tag and restart 
        public string setFontValues(RichTextBox rtb)
        {
            bool isFontChanged = false;
            // The text box selection is moved while scanning, so the caller's selection is lost
            // after this runs.
            rtb.SelectionStart = 0;
            rtb.SelectionLength = 0;
            Color tmpColor = Color.Black;
            // Each conversion starts left aligned with no bold, italic or underline open.
            isBold = isItalic = isULine = false;
            m_lastHorizAlign = HorizontalAlignment.Left;

            Font tmpFont = rtb.Font;
            string formattedText = getFontTag(tmpFont, tmpColor, isFontChanged);

            // loop over the text one character at a time
            //  making font changes
            for(int i=0; i<rtb.Text.Length; i++)
            {
                rtb.SelectionStart = i;
                rtb.SelectionLength = 1;
                Font sFont = rtb.SelectionFont;
                Color sColor = rtb.SelectionColor;

                // change font?
                //  change the HTML if required by buiding a tag sting and replacing
                //  the text in the HTML string with the new one.
                try
                {
                    // A new FONT tag is emitted only when some font property or the colour differs
                    // from the previous character, so a run of identical formatting shares one
                    // tag.
                    if(!sFont.Name.Equals(tmpFont.Name) || sFont.Size != tmpFont.Size || sFont.Bold != 
                        tmpFont.Bold || sFont.Italic != tmpFont.Italic || sFont.Underline != tmpFont.Underline
                        || !sColor.Name.Equals(tmpColor.Name))
                    {
                        tmpColor = sColor;
                        tmpFont = sFont;
                        formattedText += getFontTag(sFont, sColor, isFontChanged);
                        isFontChanged = true;
                    }

                    // check our horizonatal placement of the text and see if we need a div
                    // to re-align the text
                    if(rtb.SelectionAlignment != m_lastHorizAlign)
                    {
                        formattedText += getDiv();
                        m_lastHorizAlign = rtb.SelectionAlignment;
                    }
                    // add the char to the string, its markup characters escaped, and go again
                    formattedText += rtb.SelectedText.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
                }
                catch
                {
                    // bad reads of a single character are skipped
                }
            }

            // a centered div still open is closed, then the terminaten tag since we have to have one
            if(m_lastHorizAlign != HorizontalAlignment.Left)
            {
                formattedText += getDiv();
            }
            formattedText += "</FONT>";
            return formattedText;
        }
        // method returns the divider tags for putting the text in the right place
        // Little Lexical page is based on flush to the left hand side.. we are only
        // interested in centered text
        public string getDiv()
        {
            // Moving away from left alignment opens a centered div and any other change closes it,
            // so only centered text is wrapped.
            if(m_lastHorizAlign == HorizontalAlignment.Left)
            {
                    return "<div align=Center>";
            }
            return "</div>";
        }

        // This method gets a tag and checks for bold, ital and underline and closes then reopens them 
        // again this was my kludge to get bold and underline to work correctly
        // get the font tag for html
        // the font tag is modified by the formatting we do on the rich text boxes
        public string getFontTag(Font font, Color sColor, bool closeTag)
        {
            // we had this font set now we have to reset with correct values
            string fontTag = "";

            if(closeTag)  // need to close the existing tag when reformating font
            {
                fontTag = "</FONT>";
            }
            fontTag += "<FONT ";
            fontTag += "name='" + font.Name + "' color='" + sColor.Name + "' ";

            // Set the font size in HTML terms, which is pretty arbitary starting from 1 up
            // so we need to normalize against the base font size value
            int tmpFsize = Convert.ToInt32(font.Size - 8);
            if(tmpFsize <= 0)
            {
                tmpFsize = 1;
            }
            string tmp2 = "";
            if (m_isPlus)
            {
                tmp2 = "+";   // bug in HTML need a plus or it wont take the tag font size
            }
            fontTag +=  " size='" + tmp2 + (tmpFsize + m_fontSz).ToString() + "'";
            fontTag += ">";
            // check our bold, ital and underline status
            if(!font.Bold && isBold)
            {
                fontTag += "</B>";
                isBold = false;
            }
            if(!font.Italic && isItalic)
            {
                fontTag += "</i>";
                isItalic = false;
            }
            if(!font.Underline && isULine)
            {
                fontTag += "</u>";
                isULine = false;
            }
            // now open them all again just incase
  
            if(font.Underline & !isULine)
            {
                fontTag += "<u>";
                isULine = true;
            }
            if(font.Italic & !isItalic)
            {
                fontTag += "<i>";
                isItalic = true;
            }
            if(font.Bold & !isBold)
            {
                fontTag += "<B>";
                isBold = true;
            }
            return fontTag;
        }
        public RichTextBox getSRCText
        {
            get {return m_Text;}
        }

        public RichTextBox getTargetText
        {
            get {return ptrTargetText;}
        }
        public bool replaceNewLines
        {
            set {m_replaceNewLine = value;}
            get {return m_replaceNewLine;}
        }
        public string tableSize
        {
            set {m_TableSize = value;}
            get {return m_TableSize;}
        }
        public string documentTitle
        {
            set {m_DocTitle = value;}
            get {return m_DocTitle;}
        }
        public bool addTitleAndBody
        {
            set {m_headerBody = value;}
            get {return m_headerBody;}
        }
        public CHyperLinks link
        {
            set{m_Links = value;}
            get{return m_Links;}
        }
        public CHyperLinks setLinkRef
        {
            set{m_Links = value;}
        }
        public bool replaceCarriageReturn
        {
            set{ m_replaceCrReturn = value;}
            get{return m_replaceCrReturn;}
        }
    }
}
