/*
 * Fills a checked list box from the main form's books and mirrors each book's active flag as its
 * check state, using a CData connection that rebind can swap.
 */
using System.Data.SqlClient; 

namespace selraTra
{
    public class CDatabase
    {
        protected CData data;
        private string[] lstBookNames;

        protected frmBookBuilder m_mainForm;
       
        public CDatabase(frmBookBuilder pbook)
        {
            m_mainForm = pbook;
            data = new CData(m_mainForm.connString);
        }

        public void rebind(string pConnStr)
        {
            // Closes the old connection before replacing it, so it isn't left open.
            data.conn.Close();
            data = new CData(pConnStr);
        }


        public string[] getBookList(System.Windows.Forms.CheckedListBox pList)
        {
            pList.Items.Clear();

            int iCount = m_mainForm.getBookOp.getBookArray().Count;
            string[] sNames = new string[iCount];

            for (int i = 0; i < iCount; i++)
            {
                scriptLib.DigitalBook b = m_mainForm.getBookOp.findBook(i, false);
                sNames[i] = b.name;
                // The list was just cleared, so id equals i and the returned names line up with
                // the items.
                int id = pList.Items.Add(b.name);
                pList.SetItemChecked(id, b.active);
            }


            // Setting index 0 on an empty list would throw.
            if (pList.Items.Count > 0)
                pList.SelectedIndex = 0;
            return sNames;
        }

    }
}
