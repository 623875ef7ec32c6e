using System.Windows.Forms;

namespace script2_0
{
	/// <summary>
	/// Description of ScriptureDef.
	/// </summary>
	public struct ScriptureDef
	{
		/// <summary>
		/// Start and end bound this definition's range in the named table.
		/// </summary>
		public int start;
		public int end;
		public string nameTable;
		public int DEF_ID;
		public string DEF_NAME;

	};
}
