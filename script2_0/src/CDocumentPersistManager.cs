/*
 * Loads UI parameter records from a comma-separated text file beside the executable into an
 * in-memory list, creating that file with four default entries when it is absent. The constructor
 * reads the file at once, so getItem can return records by position straight away. saveUIDefs
 * overwrites the file with the given lines, but the in-memory list only changes when
 * readUiParamsFile runs again.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using scriptLib;

namespace script2_0
{
	public class CDocumentPersistManager : CObjBase
	{
		protected ArrayList paramList;
		protected string FILE_NAME = Application.StartupPath + "\\UIParam.txt";

		public CDocumentPersistManager(CApplication pApp, frmBase pForm)
			: base(pApp,pForm)
		{
			paramList = new ArrayList();
			this.readUiParamsFile();			
		}


		public void readUiParamsFile()
		{
			paramList = new ArrayList();

			// does this file exist
			// if not create and write some default values
			if (!File.Exists(FILE_NAME)) 
			{
				StreamWriter outFile = new StreamWriter(this.FILE_NAME);
				outFile.WriteLine("1,Show Agent Toolbar,0");
				outFile.WriteLine("2,Auto Chain,0");
				outFile.WriteLine("3,Link Type,0");
				outFile.WriteLine("4,Chain Search,0");
				outFile.Close();
			}

			StreamReader inFile = File.OpenText(FILE_NAME);
			string inLine;		
			while ((inLine = inFile.ReadLine())!=null) 
			{
				try 
				{
					if (inLine.Length > 0) 
					{
						// Each line is "id,name,value", e.g. "2,Auto Chain,0" gives id 2, name
						// "Auto Chain", value "0"; a line with fewer than three fields or a
						// non-numeric id throws and is skipped, and extra fields are ignored.
						string[] vals = inLine.Split(Convert.ToChar(","));
						UIParameter uiParam = new UIParameter(); 
						uiParam.id = int.Parse(vals[0]);
						uiParam.name = vals[1];
						uiParam.value = vals[2];
						paramList.Add(uiParam);
					}
				}
				catch(Exception xObj)
				{
					xObj.ToString();
				}
			}
			inFile.Close();
		}

		/// <summary>
		/// Replaces the whole file, one element per line; lines not in id,name,value form are
		/// dropped on the next read.
		/// </summary>
		public void saveUIDefs(string[] inVals) 
		{
			StreamWriter outFile = new StreamWriter(FILE_NAME);
			for(int i=0;i<=inVals.GetUpperBound(0);i++) 
			{
				outFile.WriteLine(inVals[i]);
			}
			outFile.Close();
		}

		/// <summary>
		/// idx is a position in load order, not the id field.
		/// </summary>
		public UIParameter getItem(int idx)
		{
			return (UIParameter)paramList[idx];
		}
	}
}
