using System.Windows.Forms;

namespace script2_0
{
	/// <summary>
	/// Methods that are common to Child docs.
	/// they are used to record and load state
	/// information like window height.
	/// </summary>
	interface IDocumentPersistState
	{
		/// <summary>
		/// The state ID picks which saved state record is loaded or saved.
		/// </summary>
		bool loadPersistState(int StateID);
		void savePersistState(int stateID, Form form);
	}
}
