/*
 * Reads a text file, or a web page, aloud into a WAV file and burns that file as the only track of
 * a CD. It then shows the About box over an empty form. The exit code is 2 for a wrong argument
 * count and 1 when an iYakException is caught. Exceptions of any other type are not caught here.
 */
using System;
using System.IO;
using System.Windows.Forms;

using iYakGui;
using iYakGui.Auxillary;
using iYakGui.Utils;
using iYakGui.Utils.DataSet;

/// <summary>
/// The example: reads a text file or a web page aloud into a WAV file, burns that on a CD, then
/// shows the About box and ends when it is closed.
/// </summary>
class Program
{
	/// <summary>
	/// Windows Forms and ActiveX controls need a single-threaded apartment on the main thread.
	/// </summary>
	[STAThread]
	static int Main(string[] args)
	{
		if(args.Length != 2)
		{
			Console.Error.WriteLine("usage: Example.exe <text file or web address> <wav file to write>");
			return 2;
		}
		try
		{
			docBase doc;
			// Any first argument that is not an existing file is taken as a web address.
			if(File.Exists(args[0]))
				doc = new docText(args[0]);
			else
			{
				docHTML page = new docHTML();
				string error = null;
				iYakWebClient client = new iYakWebClient();
				// The handler fills page or error, and error is checked right after GetHTML
				// returns, so only an error reported before then stops the run.
				client.OnGetText += (o, e) =>
				{
					if(e.type == GetTextEventArgs.EventType.done) page.rawText = e.text;
					else error = e.errorText;
				};
				client.GetHTML(args[0]);
				if(error != null) throw new iYakException(error, null, "Could not get the page: " + error);
				page.LoadTextFromHTML();
				doc = page;
			}
			Console.WriteLine("Document: " + doc.docName);

			new TTSEngine().ConvertToWav(args[1], doc.text);
			Console.WriteLine("Wrote " + args[1]);

			CDWriter writer = new CDWriter();
			try
			{
				foreach(tdsBurners.BurnerRow burner in writer.GetBurnerList().Burner.Rows)
					Console.WriteLine("Burner " + burner.BurnerIndex + ": " + burner.PickListDescription);
				writer.SetDefaults(1, 0, false);
				writer.OnBurnProgress += (o, e) => Console.WriteLine("Burn: " + e.phase + " " + e.type + " " + e.soFar + "% " + e.msg);
				writer.BurnTrackList(new string[] { args[1] });
			}
			finally
			{
				// The writer is disposed even when burning throws.
				writer.Dispose();
			}
		}
		catch(iYakException e)
		{
			Console.Error.WriteLine(e.UserMessage);
			return 1;
		}

		// The form is reached only after a successful burn. Closing it from its Shown handler,
		// once the modal About box returns, ends Application.Run.
		Form owner = new Form();
		owner.Text = "iYak example";
		owner.Shown += (o, e) =>
		{
			new frmAbout().ShowDialog(owner);
			owner.Close();
		};
		Application.Run(owner);
		return 0;
	}
}
