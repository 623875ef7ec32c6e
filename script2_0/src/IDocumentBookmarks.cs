namespace script2_0
{
	/// <summary>
	/// Bookmark operations of the document classes.
	/// </summary>
	interface IDocumentBookmarks
	{
		 void deleteBookMark();
		 /// <summary>
		 /// Bookmark actions the document classes must each provide.
		 /// </summary>
		 void BookMark();
		 void BkMarkOp(int op);

	}
}
