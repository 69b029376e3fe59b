using System;

namespace iYakGui
{
	/// <summary>
	/// A document to be read aloud: where it comes from, its name and its text.
	/// </summary>
	[Serializable()]
	public class docBase
	{
		public string url = "";
		public string docName = "";
		public string text = "";
		public string rawText = "";

		public docBase()
		{
		}
		public virtual void LoadText()
		{
		}
		public virtual void ApplyFilter()
		{
		}
	}
}
