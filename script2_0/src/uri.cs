namespace script2_0
{
	/// <summary>
	/// Description of uri.
	/// </summary>
	public struct uri
	{
		public int id;
		/// <summary>
		/// A stored web address with its display name and description.
		/// </summary>
		public string address;
		public string uriName;
		public string description;
	}
}
