/*
 * Keeps an editor's list of include entries, which can be looked up by tag text, by id or by
 * position. A lookup that finds nothing returns a new entry with id -1 instead of null.
 * showHideTags recolours each tag found in a rich text box, and bindList copies the tags into a
 * list box. getNextId hands out increasing ids from its own counter, so it does not depend on what
 * the list holds.
 */
using System;
using scriptLib;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;

namespace script2_0
{
	public class CInclude : System.Collections.CollectionBase 
	{
		protected CApplication m_App;
		protected CHtmlEdit m_Edit;
		protected int m_idCounter;

		public CInclude(CApplication pApp,CHtmlEdit pEdit)
		{
			m_App = pApp;
			m_Edit = pEdit;
			m_idCounter = 1000;
		}

		public int add(HypertextInclude include)
		{
			return this.List.Add(include);
		}

		public void showHideTags(bool show,scriptRTB txt) 
		{
			// Tags are drawn in white when hidden and in navy when shown.
			Color includecolor = Color.White;
			if (show)
				includecolor = Color.Navy;

			for(int i=0;i<List.Count;i++) 
			{
				HypertextInclude incl = (HypertextInclude)List[i];
				// does this text exist in the editor
				if (txt.Find(incl.tag) >= 0)
				{
					// Protection is lifted only for the colour change and then restored, so the
					// tag text stays protected.
					txt.SelectionProtected = false;
					txt.SelectionColor = includecolor;
					txt.SelectionProtected = true;
				}
			}		
		}
	
		public HypertextInclude getInclude(string includeText)
		{
			foreach(HypertextInclude inc in this.List)
			{
				if (inc.tag.Equals(includeText))
					return inc;
			}			
			HypertextInclude noHl = new HypertextInclude();
			noHl.id = -1;
			return noHl;
		}

		/// <summary>
		/// useIDX is never read; it only separates this overload from getInclude(int indexPos).
		/// </summary>
		public HypertextInclude getInclude(int includeId,bool useIDX)
		{
			foreach(HypertextInclude inc in this.List)
			{
				if (inc.id == includeId)
					return inc;
			}			

			HypertextInclude noHl = new HypertextInclude();
			noHl.id = -1;
			return noHl;
		}

		/// <summary>
		/// A negative or too-large position yields the id -1 entry instead of throwing.
		/// </summary>
		public HypertextInclude getInclude(int indexPos)
		{
			HypertextInclude h = new HypertextInclude();
			h.id = -1;
			if (indexPos >= 0 && indexPos < List.Count) 
			{
				h = (HypertextInclude)List[indexPos];
			}
			return h;
		}
		public void delete(HypertextInclude include)
		{
			if(this.List.Contains(include))
			{
				this.List.Remove(include);
			}
		}
		
		public void bindList(ListBox pListBox)
		{
			pListBox.Items.Clear();

			foreach(HypertextInclude h in this.List)
			{
				pListBox.Items.Add(h.tag);
			}
		}

		public int countOf
		{
			get 
			{
				return this.List.Count;
			}
		}

		public int indexOf(HypertextInclude pHl)
		{
			for(int i=0;i<this.List.Count;i++)
			{
				HypertextInclude h = (HypertextInclude)List[i];
				if (h.Equals(pHl))
					return i;
			}
			return -1;
		}

		/// <summary>
		/// An out-of-range idx, or an item that is not an entry, is swallowed by the empty catch
		/// and leaves the list unchanged.
		/// </summary>
		public void setTarget(int idx,string target)
		{
			try 
			{
				HypertextInclude h = (HypertextInclude)List[idx];
				h.tag = target;
				List[idx] = h;
			}
			catch
			{
			}
		}

		public int getNextId
		{
			get 
			{
				// Post-increment: the first call returns 1000 and the next returns 1001.
				return m_idCounter++;
			}
		}

		/// <summary>
		/// Only the entries are removed; the id counter keeps counting from its current value.
		/// </summary>
		public void clearIncludes()
		{
			List.Clear();
		}

	}
}
