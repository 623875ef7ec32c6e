namespace script2_0
{
	/// <summary>
	/// Description of UIParameter.
	/// </summary>
	public struct UIParameter
	{
		/// <summary>
		/// One named setting with its value stored as text.
		/// </summary>
		public int id;
		public string name;
		public string value;

	};
}
