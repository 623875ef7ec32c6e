/*
 * Record for one index word: its id, word text, list, book and integer start, length and location
 * offsets.
 */
namespace script2_0
{
	/// <summary>
	/// Description of IndexEntry.
	/// </summary>
    public struct IndexEntry
    {
        public int id;
        public int start;
        public int len;
        public string Word;
        public string List;
        public int Book;
        public int indexWordLocStart;
        public int indexPagesLocStart;
    };
}
