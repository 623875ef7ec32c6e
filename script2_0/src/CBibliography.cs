/*
 * Holds one bibliography entry in memory and moves it to and from the local Bibliography table.
 * load fills the fields from one row. saveRec either inserts a new row and reads back the largest
 * BibliographyEntryID as its id, or updates the row matching the current id. Authors and
 * BiblioCatagorys are in-memory lists edited through the add, get and delete overloads.
 * bldCatagoryList flattens the category codes into the catagories string that saveRec writes to
 * the SecondaryCatagories column. SQL is built by concatenation, with text values passed through
 * sqlText.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Data;
using scriptLib;

namespace script2_0
{
	public class CBibliography : CObjBase
	{
		public int BibliographyEntryID;
		public string Publisher;
		public string Location;
		public int Format;
		public int Catagory;
		public ArrayList BiblioCatagorys;
		public ArrayList Authors;
		public string FormatNotes;
		public string Notes;
		public string catagories;

		/// <summary>
		/// Fields start empty, with Format and Catagory at -1 until set or loaded; catagories gets
		/// no starting value.
		/// </summary>
		public CBibliography(CApplication pApp, int id)  
			: base(pApp, null)
		{
			m_app = pApp;
			BibliographyEntryID = id;
			Title = "";
			Publisher = "";
			Location = "";
			Format = -1;
			Catagory = -1;
			BiblioCatagorys = new ArrayList();
			Authors = new ArrayList();
			// Placeholder text until load() reads the stored FormatNotes column.
			FormatNotes = "NA";
			Notes = "";
			documentType = bookType.BIBLIOGRAPHY;
		}
		public int addAuthor(Author pAuth)
		{
			// Contains and IndexOf use Equals, so an author already present returns its existing
			// index instead of being added twice. Otherwise the index returned by Add is returned.
			if (Authors.Contains(pAuth)) return Authors.IndexOf(pAuth);

			return Authors.Add(pAuth);
		}
		public Author getAuthor(int id)
		{
			for (int i=0; i<Authors.Count; i++)
			{
				Author auth = (Author) Authors[i];
				if (auth.AuthorID == id) return auth;
			}
			// Never returns null: a miss yields a fresh Author, so callers must check its fields
			// to detect not-found. The string overload below behaves the same.
			return new Author();
		}
		public Author getAuthor(string author)
		{
			for (int i=0; i<Authors.Count; i++)
			{
				Author auth = (Author) Authors[i];
				if (auth.AuthorName.Equals(author)) return auth;
			}
			return new Author();
		}
		public void deleteAuthor(int id)
		{
			for (int i=0; i<Authors.Count; i++)
			{
				Author auth = (Author) Authors[i];
				// Only the first author with that id is removed.
				if (auth.AuthorID == id) { Authors.Remove(auth); return;}
			}
		}
		public void saveRec(bool isNew)
		{

		}
		public bool delete(int id)
		{
			string sql = "delete from Bibliography " +
				" where BibliographyEntryID=" + id;

			// Returns false when exeCommand returns 0 for this delete.
			if( m_app.getLocalData.exeCommand(sql)==0)
				return false;
			
			return true;
		}
		private static string sqlText(string value)
		{
			// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g.
			// it's becomes it''s. A null comes back as null.
			if (value == null) return value;
			return value.Replace("'", "''");
		}
		/// <summary>
		/// Trim is called on the string fields, so they must not be null. catagories has no
		/// default, so call bldCatagoryList or load before saving.
		/// </summary>
		public void saveRec(bool isNew, int localSource)
		{
			int id=-1;
			if(!isNew) id = this.BibliographyEntryID;
			string sql = "Select * from Bibliography " +
				" where BibliographyEntryID=" + id;
			if(isNew) 
			{
				sql = "insert into bibliography ";
				sql += "([Title],[Publisher], [Location],[Format], [Catagory],"
					+ "[SecondaryCatagories],[FormatNotes],	[Notes])";
				sql += " values('" + sqlText(Title.Trim()) + "','" +
					sqlText(Publisher.Trim()) + "','" + sqlText(Location.Trim()) + "', "
					+ Format +" , " + Catagory +" , '" + sqlText(catagories.Trim()) + "','" + sqlText(FormatNotes.Trim()) + "','"
					+ sqlText(Notes.Trim()) + "') ";

				m_app.getLocalData.exeCommand(sql);

				//get id of the new row added

				DataSet ds = m_app.getLocalData.getDataSet("Select Max(BibliographyEntryID) as newId from Bibliography");

				this.BibliographyEntryID = (int) ds.Tables[0].Rows[0][0];

				return;
			}
			// Update path: id is this.BibliographyEntryID, so the record must already hold its
			// stored id.
			sql = "Update bibliography set [Title]='" 
				+ sqlText(Title.Trim()) + "',"
				+ "[Publisher]='" + sqlText(Publisher.Trim()) + "',";
			

            sql = sql + "[Location]='"+ sqlText(Location)
				+ "',"  + "[Format]= " + Format.ToString().Trim()
				+ ","  + "[Catagory]= " + Catagory.ToString().Trim()
				+ "," ;
            
            sql = sql + "	[SecondaryCatagories]='" + sqlText(catagories.Trim())
				+ "',"  + "[FormatNotes]='" + sqlText(FormatNotes.Trim()) + "', "
				+ "[Notes]='" + sqlText(Notes.Trim())
				+ "'  where BibliographyEntryID=" + id;

			m_app.getLocalData.exeCommand(sql);
			
		}
		/// <summary>
		/// Returns true whenever no exception occurs, including when zero or several rows match, in
		/// which case the fields are left unchanged. A failing query, or a null in Format, Catagory
		/// or BibliographyEntryID, makes it return false.
		/// </summary>
		public bool load(int id)
		{
			try 
			{
				string sql = "Select * from Bibliography " +
					" where BibliographyEntryID=" + id;

				DataSet ds = m_app.getLocalData.getDataSet(sql);
				if(ds.Tables[0].Rows.Count==1) 
				{
					
					DataRow row = ds.Tables[0].Rows[0];

					this.Title = row["Title"].ToString();
					this.Publisher = row["Publisher"].ToString();
					this.Location = row["Location"].ToString();
					this.Format =(int) row["Format"];
					this.Catagory =(int) row["Catagory"];
					this.catagories = row["SecondaryCatagories"].ToString();
					this.FormatNotes = row["FormatNotes"].ToString();
					this.Notes = row["Notes"].ToString();
					this.BibliographyEntryID =(int) row["BibliographyEntryID"];

				}
			}
			catch{return false;}
			return true;
		}
        
		public void deleteAuthor(Author author)
		{
			for (int i=0; i<Authors.Count; i++)
			{
				Author auth = (Author) Authors[i];
				if (auth.Equals(author)) { Authors.Remove(auth); return;}
			}
		}
		public void deleteAuthor(string author)
		{
			for (int i=0; i<Authors.Count; i++)
			{
				Author auth = (Author) Authors[i];
				if (auth.AuthorName.Equals(author)) { Authors.Remove(auth); return;}
			}
		}
		
		/// <summary>
		/// Appends each category code followed by a comma, so codes A and B give "A,B," and an
		/// empty list gives an empty string. The result is also stored in catagories.
		/// </summary>
		public string bldCatagoryList()
		{
			string rtnStr="";
			string delim =",";
			
			for(int i=0;i<this.BiblioCatagorys.Count;i++)
			{
				rtnStr += getBiblioCatagory(i, false).CatagoryCode + delim;
			}
             catagories = rtnStr;
			return rtnStr;
		}

		public int addBiblioCatagory(BiblioCatagory pCatagory)
		{
			if (BiblioCatagorys.Contains(pCatagory)) return BiblioCatagorys.IndexOf(pCatagory);

			return BiblioCatagorys.Add(pCatagory);
		}
		public BiblioCatagory getBiblioCatagory(int id)
		{
			for (int i=0; i<BiblioCatagorys.Count; i++)
			{
				BiblioCatagory cat = (BiblioCatagory) BiblioCatagorys[i];
				if (cat.CatID == id) return cat;
			}
			return new BiblioCatagory();
		}
		/// <summary>
		/// Selects by list position, not CatID. The bool is not read and only separates this
		/// overload from getBiblioCatagory(int). An index outside the list throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public BiblioCatagory getBiblioCatagory(int idx, bool newId)
		{
			return (BiblioCatagory)BiblioCatagorys[idx];
		}
		/// <summary>
		/// Matches on the Catagory name, while the single-string overload matches CatagoryCode. The
		/// bool is not read, and a miss returns a fresh BiblioCatagory.
		/// </summary>
		public BiblioCatagory getBiblioCatagory(string catagory, bool wholeCat)
		{
			for (int i=0; i<BiblioCatagorys.Count; i++)
			{
				BiblioCatagory cat = (BiblioCatagory) BiblioCatagorys[i];
				if (cat.Catagory.Equals(catagory)) return cat;
			}
			return new BiblioCatagory();
		}
		public BiblioCatagory getBiblioCatagory(string catagory)
		{
			for (int i=0; i<BiblioCatagorys.Count; i++)
			{
				BiblioCatagory cat = (BiblioCatagory) BiblioCatagorys[i];
				if (cat.CatagoryCode.Equals(catagory)) return cat;
			}
			return new BiblioCatagory();
		}
		public void deleteBiblioCatagory(int id)
		{
			for (int i=0; i<BiblioCatagorys.Count; i++)
			{
				BiblioCatagory cat = (BiblioCatagory) BiblioCatagorys[i];
				if (cat.CatID == id) { BiblioCatagorys.Remove(cat); return;}
			}
		}
		public void deleteBiblioCatagory(BiblioCatagory catagory)
		{
			for (int i=0; i<BiblioCatagorys.Count; i++)
			{
				BiblioCatagory cat = (BiblioCatagory) BiblioCatagorys[i];
				if (cat.Equals(catagory)) { BiblioCatagorys.Remove(cat); return;}
			}
		}
		/// <summary>
		/// Matches the Catagory name, not the code, and removes only the first match.
		/// </summary>
		public void deleteBiblioCatagory(string catagory)
		{
			for (int i=0; i<BiblioCatagorys.Count; i++)
			{
				BiblioCatagory cat = (BiblioCatagory) BiblioCatagorys[i];
				if (cat.Catagory.Equals(catagory)) { BiblioCatagorys.Remove(cat); return;}
			}
		}
	}
}
