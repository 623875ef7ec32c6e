using scriptLib;

namespace script2_0
{
	/// <summary>The bibliography window (its issue fills it).</summary>
	public class frmBibliography : frmBase
	{
		public frmBibliography(CApplication pApp) : base(pApp, WindowType.WINTYPE_BIBLIOGRAPHY)
		{
		}
	}
}
