using System;
using System.Text.RegularExpressions;

namespace iYakGui
{
	[Serializable()]
	public class docHTML : docBase
	{
		public docHTML()
		{
		}
		public override void LoadText()
		{
		}
		public void LoadTextFromHTML()
		{
			if(rawText.Length > 10)
			{
				this.docName = this.getDocTitle(this.rawText);
				base.text = this.StripHTML(rawText);
			}
		}
		public override void ApplyFilter()
		{
		}
		private string getDocTitle(string inString)
		{
			string title;
			string pattern = "<\\s*[T|t][I|i][T|t][L|l][e|E]\\s*>(.*)<\\s*/[T|t][I|i][T|t][L|l][e|E]\\s*>";
			Regex re= new Regex(pattern);
			Match m = re.Match(inString);
			title = (m.Groups[1]).ToString();
			return title;
		}		
		private string StripHTML(string inString)
		{
			//first, get rid of line breaks
			string r = this.ApplyRegex(inString, "\\r\\f", "~nl~");
			r = this.ApplyRegex(r, "\\n", "~nl~");

			//remove scripts - no sense reading that
			r = this.ApplyRegex(r, "(?i)<script[^>]*>.*?</script>");

			//remove head
			r = this.ApplyRegex(r, "(?si)<HEAD>.*</HEAD>");
			
			//turn tables into line breaks...
			r = this.ApplyRegex(r, "(?i)<\\s*table\\s*[^>]*>", "~Table~");

			//remove all remaining tags
			r = this.ApplyRegex(r, "(?s)<(.|\n)*?>");
			r = this.ApplyRegex(r, "(?i)&nbsp;|&#160;", " ");
			r = this.ApplyRegex(r, "&#?\\w{2,};");
			//bunch whitespace together...
			r = this.ApplyRegex(r, "(?s)\\s{2,}", " ");
			//put table breaks back into text
			r = this.ApplyRegex(r, "~Table~", "\n");
			//and normalize line breaks
			r = this.ApplyRegex(r, "(~nl~\\s*)+", "\n");

			return r;
		}

		public string ApplyRegex(string inString, string regex)
		{
			Regex r = new Regex( regex );
			return r.Replace( inString, "" );
		}

		public string ApplyRegex(string inString, string regex, string replacementString)
		{
			Regex r = new Regex( regex );
			return r.Replace( inString, replacementString );
		}
	}
}
