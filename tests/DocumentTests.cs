/*
 * Checks that local text files and HTML strings become documents with a name and readable text,
 * and that iYakWebClient.GetHTML reports each fetch through an OnGetText event. The fetch tests
 * run a loopback server on a background thread, call the blocking Fetch helper, then join the
 * thread and stop the listener. The HTTPS and no-listener cases expect an error event instead of a
 * page.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using iYakGui;
using iYakGui.Utils;
using Xunit;

public class DocumentTests
{
	/// <summary>
	/// The page mixes an upper-case HEAD, scripts in head and body, and a table, so the expected
	/// text "First words.\nCell" requires script bodies to be dropped and the cell to land on its
	/// own line.
	/// </summary>
	private const string Page = "<html><HEAD><title>A Page</title><script>var x = 1;</script></HEAD>\n<body><script type=\"text/javascript\">alert('no');</script><p>First words.</p><table border=\"1\"><tr><td>Cell</td></tr></table></body></html>";

	[Fact]
	public void TextFileBecomesADocument()
	{
		string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
		File.WriteAllText(path, "Some words to read.");
		docText doc = new docText(path);
		// The file is deleted before the asserts, so the document must have read its text in the
		// constructor.
		File.Delete(path);
		Assert.Equal("Local file: " + Path.GetFileName(path), doc.docName);
		Assert.Equal("Some words to read.", doc.text);
	}

	[Fact]
	public void HtmlGivesTitleAndReadableText()
	{
		docHTML doc = new docHTML();
		doc.rawText = Page;
		doc.LoadTextFromHTML();
		Assert.Equal("A Page", doc.docName);
		Assert.Equal("First words.\nCell", doc.text.Trim());
	}

	/// <summary>
	/// Port 0 lets the system pick an unused port; the probe is stopped again so the number can go
	/// to another server or be left with nothing listening.
	/// </summary>
	private static int FreePort()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	private static GetTextEventArgs Fetch(string url)
	{
		GetTextEventArgs result = null;
		iYakWebClient client = new iYakWebClient();
		// Fetch relies on GetHTML raising OnGetText before it returns; if no event came, result
		// stays null.
		client.OnGetText += (o, e) => result = e;
		client.GetHTML(url);
		return result;
	}

	[Fact]
	public void GetHtmlRaisesDoneWithThePage()
	{
		int port = FreePort();
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Thread server = new Thread(() =>
		{
			// Two requests are served, one for each URL in the loop below.
			for (int i = 0; i < 2; i++)
			{
				HttpListenerContext context = listener.GetContext();
				byte[] body = Encoding.UTF8.GetBytes(Page);
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		});
		server.Start();
		try
		{
			// The second address has no scheme, yet the test expects the same page back.
			foreach (string url in new[] { "http://127.0.0.1:" + port + "/page", "127.0.0.1:" + port + "/page" })
			{
				GetTextEventArgs e = Fetch(url);
				Assert.Equal(GetTextEventArgs.EventType.done, e.type);
				Assert.Equal(Page, e.text);
			}
		}
		finally
		{
			// Join waits at most five seconds, so a request that never arrives cannot hang the
			// test.
			server.Join(5000);
			listener.Close();
		}
	}

	[Fact]
	public void GetHtmlKeepsAnHttpsAddress()
	{
		TcpListener server = new TcpListener(IPAddress.Loopback, 0);
		server.Start();
		int firstByte = -1;
		// Reading the first byte shows which protocol the client spoke; a plain HTTP request would
		// start with 'G'.
		Thread accept = new Thread(() =>
		{
			// Stopping the listener while AcceptTcpClient still waits throws SocketException,
			// which is swallowed so the thread can end.
			try
			{
				using (TcpClient connection = server.AcceptTcpClient())
					firstByte = connection.GetStream().ReadByte();
			}
			catch (SocketException)
			{
			}
		});
		accept.Start();
		GetTextEventArgs e = Fetch("https://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port + "/");
		server.Stop();
		accept.Join(5000);
		Assert.Equal(0x16, firstByte); // the TLS handshake reached this machine
		// The server never answers the handshake, so the fetch must end in an error event.
		Assert.Equal(GetTextEventArgs.EventType.error, e.type);
	}

	[Fact]
	public void GetHtmlRaisesErrorWhereNothingListens()
	{
		// FreePort returns a port with nothing listening, so the connection is refused.
		GetTextEventArgs e = Fetch("http://127.0.0.1:" + FreePort() + "/");
		Assert.Equal(GetTextEventArgs.EventType.error, e.type);
		Assert.NotEqual("", e.errorText);
	}
}
