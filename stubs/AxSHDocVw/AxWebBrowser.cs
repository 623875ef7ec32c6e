// Stand-in for AxSHDocVw.AxWebBrowser, the Internet Explorer control of the browser window, whose
// renderer is not rebuilt here. It loads file: and loopback http: documents and plain local paths,
// shows their text with the tags stripped, keeps back and forward history, and says plainly when it
// cannot load an address. Only the members the browser window calls are here.
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace AxSHDocVw
{
	public class AxWebBrowser : UserControl
	{
		private TextBox m_view;
		private ArrayList m_travel = new ArrayList();
		private int m_pos = -1;
		private string m_title = "";

		/// <summary>Raised when a page has loaded, by Navigate, GoBack, GoForward and Refresh.</summary>
		public event EventHandler NavigateComplete2;

		public AxWebBrowser()
		{
			m_view = new TextBox();
			m_view.Multiline = true;
			m_view.ReadOnly = true;
			m_view.ScrollBars = ScrollBars.Vertical;
			m_view.Dock = DockStyle.Fill;
			this.Controls.Add(m_view);
		}

		/// <summary>Goes to an address; the pages after the current one leave the history.</summary>
		public void Navigate(string URL)
		{
			if (m_pos + 1 < m_travel.Count)
				m_travel.RemoveRange(m_pos + 1, m_travel.Count - m_pos - 1);
			Uri page;
			if (!Uri.TryCreate(URL, UriKind.Absolute, out page) && URL.Trim().Length > 0)
				Uri.TryCreate(Environment.CurrentDirectory + Path.DirectorySeparatorChar + URL, UriKind.Absolute, out page);
			m_travel.Add(page == null ? URL : page.AbsoluteUri);
			m_pos = m_travel.Count - 1;
			Refresh();
		}

		/// <summary>The previous page of the history; nothing at its start.</summary>
		public void GoBack()
		{
			if (m_pos > 0) { m_pos--; Refresh(); }
		}

		public void GoForward()
		{
			if (m_pos + 1 < m_travel.Count) { m_pos++; Refresh(); }
		}

		/// <summary>Loads the current address again.</summary>
		public new void Refresh()
		{
			if (m_pos < 0) return;
			string page;
			try
			{
				Uri address = new Uri(LocationURL);
				if (address.IsFile)
					page = File.ReadAllText(address.LocalPath);
				else if (address.IsLoopback && (address.Scheme == Uri.UriSchemeHttp))
					page = new WebClient().DownloadString(address);
				else
					throw new WebException("Only local files and this machine's own http pages can be loaded here.");
			}
			catch (Exception e)
			{
				m_title = "Cannot load the page";
				m_view.Text = "This address cannot be loaded: " + LocationURL + "\r\n\r\n" + e.Message;
				return;
			}
			Match title = Regex.Match(page, "<title[^>]*>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
			m_title = title.Success ? WebUtility.HtmlDecode(title.Groups[1].Value).Trim() : LocationURL;
			if (Regex.IsMatch(page, "<(html|body)", RegexOptions.IgnoreCase))
			{
				page = Regex.Replace(page, "<(head|script|style)[^>]*>.*?</\\1>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
				page = Regex.Replace(page, "\\s+", " ");
				page = Regex.Replace(page, "<(br|/p|/h[1-6]|/li|/div|/tr)[^>]*>", "\r\n", RegexOptions.IgnoreCase);
				page = Regex.Replace(page, "<[^>]*>", "");
				page = Regex.Replace(WebUtility.HtmlDecode(page), " *\r\n *", "\r\n").Trim();
			}
			m_view.Text = page;
			if (NavigateComplete2 != null) NavigateComplete2(this, EventArgs.Empty);
		}

		/// <summary>The current address, as a file: or http: address.</summary>
		public string LocationURL
		{
			get { return m_pos < 0 ? "" : (string)m_travel[m_pos]; }
		}

		/// <summary>The page's title, or its address when it has none.</summary>
		public string LocationName
		{
			get { return m_title; }
		}

		/// <summary>The text the page shows.</summary>
		public string innerText
		{
			get { return m_view.Text; }
		}
	}
}
