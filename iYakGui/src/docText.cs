/*
 * A docBase that reads a whole local text file into its text and names itself after the file.
 */
using System;
using System.IO;

using iYakGui.Auxillary;

namespace iYakGui
{
	[Serializable()]
	public class docText : docBase
	{
		public docText()
		{
		}
		/// <summary>
		/// The path is stored even when the file does not exist; text is then left unloaded.
		/// </summary>
		public docText(string argFilePath)
		{
			try
			{
				this.url = argFilePath;
				if(File.Exists(argFilePath))
					this.LoadText();
			}
			catch(iYakException Ex)
			{
				throw Ex;
			}
			catch(System.Exception Ex)
			{
				throw new iYakException("docText.constructor: error loading local file", Ex, "Error loading local file.");
			}
		}
		public override void ApplyFilter()
		{
		}
		/// <summary>
		/// Does nothing for a missing file; read errors are rethrown as iYakException.
		/// </summary>
		public override void LoadText()
		{
			if(File.Exists(this.url))
			{
				try
				{
					// The name is set before reading, so it stays changed even if the read fails.
					this.docName = "Local file: " + Path.GetFileName(this.url);
					StreamReader sr = new StreamReader(this.url);
					this.text = sr.ReadToEnd();
					sr.Close();
				}
				catch(System.Exception Ex)
				{
					throw new iYakException("docText.LoadText error: " + Ex.Message,Ex, "Error loading text from file.");
				}
			}
		}
	}
}
