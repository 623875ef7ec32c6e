/*
 * Base form for the application's windows. It keeps the CApplication, the window type, the
 * document object and display settings, and a session id drawn from the application's text seed. A
 * window given a type is attached as an MDI child of the main window at construction. Subclasses
 * override the virtual members such as putTextInDoc, formOps, statusBarText and
 * flagDocumentStateChange, whose defaults here do nothing or return empty or false values. The
 * Closing handler sets isClosing, which FormIsClosing exposes.
 */
using System;
using scriptLib;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;



namespace script2_0
{
	public class frmBase : Form
	{
		private System.ComponentModel.Container components;
		public WindowType wt = WindowType.WINTYPE_NULL;
		
		protected CApplication m_app;
		protected CObjBase	   m_docBase;
        
		protected Display m_display;
        
		protected bool supressPaint=false;

		protected bool isClosing = false;

		protected bool m_searchDisplayed = false;
		protected bool m_isSingleton = false;

		/// <summary>
		/// Captures the typing in a document.
		/// Written to document to persist edits between sessions
		/// </summary>
		protected CTextOp m_textOp;
		
		/// <summary>
		/// Used to keep track of mdichild actual events
		/// </summary>
		protected int m_session_id;
		/// <summary>
		/// Properties in use by a UI 
		/// </summary>
		protected Display m_displayValues;
		protected fProperties propWin;
		protected frmMainWin m_parent;
		protected String m_RefString="";

		protected bool MAXIMIZE_ON_OPEN = false;

		/// <summary>
		/// Sets no application, window type or session id, so m_app stays null.
		/// </summary>
		public frmBase()
		{
			InitializeComponent();
		}

        public frmBase(CApplication papp, WindowType pType)
		{
			InitializeComponent();
			wt = pType;
			if(wt != WindowType.WINTYPE_NULL)
			{
				// Every window type other than WINTYPE_NULL opens as an MDI child of the main window, so
				// mainWindow must already be set.
				this.MdiParent = papp.mainWindow;
			}
			isClosing = false;

			m_app = papp;

			// Each form takes the next text seed value, so forms built in turn get 1000, 1001 and
			// so on, unless other code also reads getTextSeed.
			m_session_id = m_app.getTextSeed;
			
		}

		protected override void Dispose( bool disposing )
		{
			// Drops the references to the application, document and text-capture objects before
			// the base disposal runs.
			m_app = null;
			m_docBase = null;
			m_textOp = null;
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		
		/// <summary>
		/// Besides layout and size, wires the Closing, Load and TextChanged handlers below.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// frmBase
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(769, 600);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Name = "frmBase";
			this.Text = "frmBase";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmBase_Closing);
			this.Load += new System.EventHandler(this.frmBase_Load);
			this.TextChanged += new System.EventHandler(this.frmBase_TextChanged);
			this.ResumeLayout(false);

		}

		public virtual void putTextInDoc()
		{}
		public virtual void sendTextHyperTextEdit()
		{}
		public virtual void formOps(int rq)
		{}
		#endregion

		private void frmBase_Load(object sender, System.EventArgs e)
		{
		
}

		private void frmBase_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		private void frmBase_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
		
			// then this form is closing
			isClosing = true;
		}
		

		public virtual string statusLabelText
		{
			get{return "";}
			set{}
		}
		
		public virtual string statusBarText
		{
			get{return "";}
			set{}
		}
		
		public virtual bool flagDocumentStateChange(bool allowCancel)
		{
			return false;
		}

		public virtual bool TextChangedFlag
		{
			get{return false;}
			set{}
		}




		public CObjBase documentBase
		{
			get
			{
				return m_docBase;
			}
			set
			{
				// Only the first non-null document is kept; later assignments are ignored while
				// one is held.
				if(m_docBase == null)
					m_docBase = value;
			}
		}
		public Display getDisplay
		{
			get
			{
				return m_display;
			}
		}



		public bool isSearchDisplay
		{
			get{return m_searchDisplayed;}
			set{m_searchDisplayed = value;}
		}

		//Used to retrieve the string identifying the current Document
		// example Romans 5:3
		public string getDocRefDescription
		{
			get
			{
                // Falls back to a fixed message while m_RefString is empty.
                if(m_RefString.Length > 0)
					return m_RefString;
				else
					return "No Reference information available.";
			}
		}
		
		public bool FormIsClosing
		{
			set{isClosing = value;}
			get{return isClosing;}
		}
		
		public int sessionId
		{
			set{m_session_id = value;}
			get{return m_session_id;}
		}

		public Display displayValues
		{
			set{m_displayValues = value;}
			get{return m_displayValues;}
		}

		public bool rtbSetPaint
		{
			set{supressPaint=value;}
			get{return supressPaint;}
		}



	}
}
