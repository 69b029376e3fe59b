using System;
using System.Net;
using System.Text;
using System.Threading;
using System.Text.RegularExpressions;


namespace iYakGui.Utils
{
	/// <summary>
	/// Summary description for iYakWebClient.
	/// </summary>
	public class iYakWebClient
	{
		#region GetTextEvent delegate setup
		public delegate void GetTextEvent(object o, GetTextEventArgs e);
		public event GetTextEvent OnGetText;
		#endregion


		WebClient wc;

		public iYakWebClient(){}

		public void GetHTML(string argURL)
		{
			byte[]			result;
			string			retVal = "";
			Regex			regEx;
			Thread			callerThread = Thread.CurrentThread;
			GetTextEventArgs e = new GetTextEventArgs(GetTextEventArgs.EventType.progress);

			try
			{	
				// check to see if proper http:// or https:// is at front of url
				regEx = new Regex(@"^[h|H][t|T][t|T][p|P][s|S]?:\/\/.*$");
				if(!regEx.IsMatch(argURL)) { argURL = "http://" + argURL; }

				wc = new WebClient();
				result = wc.DownloadData(argURL);

				// to utf-8 strings
				UTF8Encoding utf8 = new UTF8Encoding();

				retVal = utf8.GetString(result);

				e.type = GetTextEventArgs.EventType.done;
				e.text = retVal;

				OnGetText(callerThread,e);
			}
			catch(Exception eUrl)
			{
				OnGetText(callerThread,new GetTextEventArgs(GetTextEventArgs.EventType.error, eUrl.Message));
			}

			
		}

		private string StripHtmlTags(string inString)
		{
			string RetVal;
			System.Text.RegularExpressions.Regex re;

			// remove head
			re = new Regex (@"<\s*[T|t][A|a][B|b][L|l][e|E] .*\s*.*>");
			RetVal = re.Replace(inString, "~Table~");

			re = new Regex (@".+<\s*[B|b][O|o][D|d][Y|y]\s*>");
			RetVal = re.Replace(RetVal, "");
				
			// remove html tags
			re = new Regex(@"<(.|\n)*?>");
			RetVal = re.Replace(RetVal, " ");

			// remove special escaped chars
			re = new Regex (@"&#{0,1}.{4};");
			RetVal = re.Replace(RetVal, " ");


			// remove excess spaces
			re = new Regex(@"\s{2,}");
			RetVal = re.Replace(RetVal," ");

			// replace tables with line breaks

			re = new Regex(@"~Table~");
			RetVal = re.Replace(RetVal, "\n\n");


			return RetVal;
		}
	}
}
