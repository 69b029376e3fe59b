/*
 * Drives the speech engine for real: it writes WAV files to a per-test temp folder and compares
 * their headers, sizes and bytes, and it plays audio while waiting on OnStreamEnded. Voice and
 * rate settings are checked by their effect on the next file written, so each setter must act on
 * later ConvertToWav calls.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Threading;
using iYakGui.Utils;
using Xunit;

public class TTSEngineTests : IDisposable
{
	private const string Text = "The quick brown fox jumps over the lazy dog.";
	private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

	public TTSEngineTests()
	{
		Directory.CreateDirectory(folder);
	}

	public void Dispose()
	{
		Directory.Delete(folder, true);
	}

	/// <summary>
	/// Each name gives one file in the folder, and callers pass distinct names so earlier files
	/// stay available for comparison.
	/// </summary>
	private string Wav(TTSEngine engine, string name, string text)
	{
		string path = Path.Combine(folder, name + ".wav");
		engine.ConvertToWav(path, text);
		return path;
	}

	[Fact]
	public void ConvertToWavWritesCdQualityWav()
	{
		TTSEngine engine = new TTSEngine();
		byte[] wav = File.ReadAllBytes(Wav(engine, "short", Text));
		Assert.Equal("RIFF", System.Text.Encoding.ASCII.GetString(wav, 0, 4));
		// In a PCM WAV header, offset 22 holds the channel count, 24 the sample rate and 34 the
		// bits per sample, so this requires stereo, 44,100 Hz, 16-bit audio.
		Assert.Equal(2, BitConverter.ToInt16(wav, 22));
		Assert.Equal(44100, BitConverter.ToInt32(wav, 24));
		Assert.Equal(16, BitConverter.ToInt16(wav, 34));
		// Twice the text must give a bigger file, showing that file length follows the amount of
		// speech.
		Assert.True(new FileInfo(Wav(engine, "long", Text + " " + Text)).Length > wav.Length);
	}

	[Fact]
	public void SelectedVoiceSpeaksTheNextWav()
	{
		TTSEngine engine = new TTSEngine();
		Hashtable voices = engine.GetVoices();
		Assert.True(voices.Count > 1);
		// Sorting the names picks the same two voices on every run.
		string[] names = voices.Keys.Cast<string>().OrderBy(n => n).Take(2).ToArray();

		engine.SetVoice((int)voices[names[0]]);
		Assert.Equal(names[0], engine.GetDefaultVoice());
		byte[] first = File.ReadAllBytes(Wav(engine, "first", Text));
		engine.SetVoice((int)voices[names[1]]);
		Assert.Equal(names[1], engine.GetDefaultVoice());
		Assert.NotEqual(first, File.ReadAllBytes(Wav(engine, "second", Text)));

		// Choosing the first voice again, this time by name, must reproduce its earlier file byte
		// for byte.
		engine.SetVoice(names[0]);
		Assert.Equal(first, File.ReadAllBytes(Wav(engine, "again", Text)));
	}

	[Fact]
	public void RateInRangeIsKeptAndSlowsTheSpeech()
	{
		TTSEngine engine = new TTSEngine();
		// 11 lies outside -10..10, so it is ignored and the rate stays 10; the same holds for -11
		// below.
		engine.SetRate(10);
		engine.SetRate(11);
		Assert.Equal(10, engine.GetDefaultRate());
		long fast = new FileInfo(Wav(engine, "fast", Text)).Length;
		engine.SetRate(-10);
		engine.SetRate(-11);
		Assert.Equal(-10, engine.GetDefaultRate());
		// Slower speech takes more samples, so the file written at -10 is larger.
		Assert.True(new FileInfo(Wav(engine, "slow", Text)).Length > fast);
	}

	[Fact]
	public void PlayAudioRaisesStreamEnded()
	{
		TTSEngine engine = new TTSEngine();
		ManualResetEvent ended = new ManualResetEvent(false);
		engine.OnStreamEnded += (o, e) => ended.Set();
		engine.PlayAudio("Hello.");
		// The wait is capped at thirty seconds, so a missing event fails the test instead of
		// hanging it.
		Assert.True(ended.WaitOne(30000));
	}

	[Fact]
	public void StopAudioStopsWithoutStreamEnded()
	{
		TTSEngine engine = new TTSEngine();
		ManualResetEvent ended = new ManualResetEvent(false);
		engine.OnStreamEnded += (o, e) => ended.Set();
		// Two hundred copies of the sentence keep playback running long enough for StopAudio to
		// cut it off.
		engine.PlayAudio(string.Join(" ", Enumerable.Repeat(Text, 200)));
		engine.StopAudio();
		// StopAudio releases Voice, and no OnStreamEnded follows within two seconds.
		Assert.Null(engine.Voice);
		Assert.False(ended.WaitOne(2000));
	}
}
