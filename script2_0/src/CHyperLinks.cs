/*
 * Keeps an ordered list of HyperLink objects on top of CollectionBase and finds them by display
 * text, by id or by position. When a lookup finds nothing, it returns a new HyperLink with id -1
 * instead of null, so callers check the id. getNextId hands out ids counting up from 1000, and
 * bindList copies the display texts into a ListBox.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using scriptLib;

namespace script2_0
{
    public class CHyperLinks : CollectionBase
    {
        protected CApplication m_App;
        protected CHtmlEdit    m_Edit;
        protected int      m_idCounter;
        public bool        m_jscript;

        public CHyperLinks(CApplication pApp,
                           CHtmlEdit   pEdit)
        {
            m_App    = pApp;
            m_Edit   = pEdit;

            // The first id handed out is 1000, the next 1001, and so on.
            m_idCounter = 1000;
        }

        public int add(HyperLink link)
        {
            // Returns zero-based index
            return List.Add(link);
        }

        public HyperLink getLink(string linkText)
        {
            foreach(HyperLink pHl in List)
            {
                // The first link in list order with this exact, case-sensitive text wins.
                if (pHl.displayText.Equals(linkText))
                    return pHl;
            }
            HyperLink pHyperLink = new HyperLink();
            pHyperLink.id = -1;
            return pHyperLink;
        }

        public HyperLink getLink(int linkId, bool useIDX)
        {
            foreach(HyperLink pHl in List)
            {
                // The first link in list order whose id matches is returned.
                if (pHl.id == linkId)
                    return pHl;
            }
            HyperLink pHyperLink = new HyperLink();
            pHyperLink.id = -1;
            return pHyperLink;
        }

        public HyperLink getLink(int indexPos)
        {
            HyperLink pHl = new HyperLink();
            pHl.id = -1;
            // Any position outside the list, negative included, returns the id -1 placeholder
            // instead of throwing.
            if (indexPos >= 0 && indexPos < List.Count)
                pHl = (HyperLink) List[indexPos];
            return pHl;
        }

        public void delete(HyperLink link)
        {
            if (List.Contains(link))
            {
                List.Remove(link);
            }
        }

        public void bindList(ListBox pListBox)
        {
            // Clearing first means box entry n is list position n, so a selected index can be
            // passed to getLink(int).
            pListBox.Items.Clear();
            foreach(HyperLink pHl in List)
            {
                pListBox.Items.Add(pHl.displayText);
            }
        }

        public int countOf
        {
            get
            {
                return List.Count;
            }
        }

        public int indexOf(HyperLink pHl)
        {
            for(int iCount = 0; iCount < this.List.Count; iCount++)
            {
                HyperLink pCheck = (HyperLink) List[iCount];
                // Returns the first position whose element equals pHl by HyperLink's Equals, or
                // -1.
                if (pCheck.Equals(pHl))
                    return iCount;
            }
            return -1;
        }

        public void setTarget(int idx, string target)
        {
            // A bad index throws inside the try and is swallowed, leaving the list unchanged.
            try {
                HyperLink pLink = (HyperLink) List[idx];
                pLink.targetURL = target;
                this.List[idx] = pLink;
            } catch {;}
        }

        public void clearLinks()
        {
            List.Clear();
        }

        // -----------------
        // helper procedures
        // -----------------
        public int getNextId
        {
            get
            {
                // Post-increment returns the current value and then advances, so every read uses
                // up one id.
                return m_idCounter++;
            }
        }
  }
}
