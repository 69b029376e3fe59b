/*
 * Saves documents, settings and temporary audio files to disk and reads them back through Utility.
 * Each test gets its own temp folder from the constructor, and Dispose deletes it with everything
 * inside, so no files carry over between tests.
 */
using System;
using System.IO;
using iYakGui;
using iYakGui.Utils;
using Xunit;

public class FileTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for each test, so each test gets a new GUID folder.
	/// </summary>
	private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

	public FileTests()
	{
		Directory.CreateDirectory(folder);
	}

	public void Dispose()
	{
		Directory.Delete(folder, true);
	}

	[Fact]
	public void SavedSessionReadsBackInOrder()
	{
		string textFile = Path.Combine(folder, "a.txt");
		File.WriteAllText(textFile, "File text.");
		docHTML page = new docHTML();
		page.rawText = "<html><title>Page</title><body>Page text.</body></html>";
		page.LoadTextFromHTML();
		// Order matters here: a docText and then a docHTML, compared by position after reading
		// back.
		docBaseCollection session = new docBaseCollection();
		session.Add(new docText(textFile));
		session.Add(page);
		string saved = Path.Combine(folder, "session.bin");
		Utility.SaveObject(session, saved);

		docBaseCollection read;
		Utility.GetTrackList(saved, out read);
		Assert.Equal(2, read.Count);
		for (int i = 0; i < 2; i++)
		{
			Assert.IsType(session[i].GetType(), read[i]);
			Assert.Equal(session[i].docName, read[i].docName);
			Assert.Equal(session[i].text, read[i].text);
		}
		// GetObject gives null both for a file holding no saved object and for one holding an
		// object of another type.
		Assert.Null(Utility.GetObject(textFile));
		string foreign = Path.Combine(folder, "foreign.bin");
		Utility.SaveObject(new Version(1, 2), foreign);
		Assert.Null(Utility.GetObject(foreign));
	}

	[Fact]
	public void SettingsDefaultThenReadBackAsSaved()
	{
		string file = Path.Combine(folder, "settings.bin");
		// The file does not exist yet, so these asserted values are the defaults GetAppSettings
		// supplies.
		AppSettings settings = Utility.GetAppSettings(file);
		Assert.Equal(1, settings.CDBurnerNum);
		Assert.Equal(2, settings.CDWriteSpeed);
		Assert.Equal(-99, settings.TTSRate);
		Assert.False(settings.UseWMEncoder);

		settings.CDBurnerNum = 2;
		settings.TTSVoice = "English";
		settings.TTSRate = 3;
		settings.WmaDir = folder;
		settings.UseWMEncoder = true;
		Utility.SaveAppSettings(settings, file);
		AppSettings read = Utility.GetAppSettings(file);
		Assert.Equal(2, read.CDBurnerNum);
		Assert.Equal("English", read.TTSVoice);
		Assert.Equal(3, read.TTSRate);
		Assert.Equal(folder, read.WmaDir);
		Assert.True(read.UseWMEncoder);
	}

	[Fact]
	public void TempWavFilesAreRemoved()
	{
		string wav = Path.Combine(folder, "a.wav"), other = Path.Combine(folder, "b.txt");
		File.WriteAllText(wav, "");
		File.WriteAllText(other, "");
		// Only the .wav file goes; the .txt file must survive.
		Utility.DeleteAllTempFiles(folder);
		Assert.False(File.Exists(wav));
		Assert.True(File.Exists(other));

		// The heap holds a real file, a missing .wav and null. Each named entry becomes "" whether
		// or not its file exists, null stays null, and the .txt file is deleted too.
		string[] heap = { other, Path.Combine(folder, "gone.wav"), null };
		Utility.ClearWavHeap(heap);
		Assert.Equal(new[] { "", "", null }, heap);
		Assert.False(File.Exists(other));
	}
}
