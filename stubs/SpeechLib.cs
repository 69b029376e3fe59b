// Stand-in for SpeechLib, the interop library of the Windows speech API, which can't be had here.
// It holds only the members that iYakGui's TTSEngine calls, and does the real work with the
// Debian packages espeak-ng (the speech, and the sound device) and sox (the stream's format).
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace SpeechLib
{
	public enum SpeechVoiceSpeakFlags
	{
		SVSFlagsAsync = 1
	}

	/// <summary>
	/// PCM formats run from 8 kHz 8-bit mono (4) upwards, four to a sample rate: 8-bit mono,
	/// 8-bit stereo, 16-bit mono, 16-bit stereo.
	/// </summary>
	public enum SpeechAudioFormatType
	{
		SAFT22kHz16BitMono = 22,
		SAFT44kHz16BitStereo = 35
	}

	public enum SpeechStreamFileMode
	{
		SSFMCreateForWrite = 3
	}

	public delegate void SpeechVoiceEndStreamEventHandler(int StreamNumber, object StreamPosition);

	public interface ISpeechObjectToken
	{
		string GetDescription(int Locale);
	}

	/// <summary>
	/// An installed espeak-ng voice: its name is the description, its language selects it.
	/// </summary>
	internal class EspeakVoiceToken : ISpeechObjectToken
	{
		internal string name;
		internal string language;

		public string GetDescription(int Locale)
		{
			return name;
		}
	}

	public class SpeechObjectTokens : IEnumerable
	{
		internal ArrayList tokens = new ArrayList();

		public int Count
		{
			get { return tokens.Count; }
		}

		public ISpeechObjectToken Item(int Index)
		{
			return (ISpeechObjectToken)tokens[Index];
		}

		public IEnumerator GetEnumerator()
		{
			return tokens.GetEnumerator();
		}
	}

	public class SpWaveFormatEx
	{
		public int AvgBytesPerSec;
		public int BitsPerSample;
		public int BlockAlign;
		public int Channels;
		public int FormatTag;
		public int SamplesPerSec;
	}

	public class SpAudioFormat
	{
		private static readonly int[] sampleRates = { 8000, 11025, 12000, 16000, 22050, 24000, 32000, 44100, 48000 };

		public SpeechAudioFormatType Type = SpeechAudioFormatType.SAFT22kHz16BitMono;

		public SpWaveFormatEx GetWaveFormatEx()
		{
			int code = (int)Type - 4;
			SpWaveFormatEx format = new SpWaveFormatEx();
			format.FormatTag = 1;
			format.SamplesPerSec = sampleRates[code / 4];
			format.BitsPerSample = (code & 2) != 0 ? 16 : 8;
			format.Channels = (code & 1) + 1;
			format.BlockAlign = format.Channels * format.BitsPerSample / 8;
			format.AvgBytesPerSec = format.SamplesPerSec * format.BlockAlign;
			return format;
		}
	}

	public class SpFileStream
	{
		internal string path;

		public SpAudioFormat Format = new SpAudioFormat();

		public void Open(string FileName, SpeechStreamFileMode FileMode, bool DoEvents)
		{
			File.Create(FileName).Close();
			path = FileName;
		}

		public void Close()
		{
			path = null;
		}
	}

	public class SpFileStreamClass : SpFileStream
	{
	}

	public class SpVoice
	{
		private static SpeechObjectTokens installedVoices;

		public event SpeechVoiceEndStreamEventHandler EndStream;

		public ISpeechObjectToken Voice;
		public int Rate = 0;
		public bool AllowAudioOutputFormatChangesOnNextSet;
		public SpFileStream AudioOutputStream;

		private readonly object sync = new object();
		private Process speaker;
		private int streamNumber;
		private bool speaking;
		private bool paused;
		private bool waiting;
		private bool endOwed;
		private long endPosition;
		private Exception failure;

		/// <summary>
		/// The voices that espeak-ng lists, read once; the attributes are not used.
		/// </summary>
		public SpeechObjectTokens GetVoices(string RequiredAttributes, string OptionalAttributes)
		{
			lock (typeof(SpVoice))
			{
				if (installedVoices == null)
				{
					SpeechObjectTokens voices = new SpeechObjectTokens();
					foreach (string line in finish(start("espeak-ng", "--voices", null)).Split('\n'))
					{
						string[] columns = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
						if (columns.Length < 5 || columns[0] == "Pty") continue;
						EspeakVoiceToken token = new EspeakVoiceToken();
						token.language = columns[1];
						token.name = columns[3].Replace('_', ' ').Trim();
						voices.tokens.Add(token);
					}
					installedVoices = voices;
				}
				return installedVoices;
			}
		}

		/// <summary>
		/// Speaks into AudioOutputStream's file in its format, or without one to the sound device.
		/// espeak-ng starts here; a worker waits for it, converts the stream and raises EndStream.
		/// </summary>
		public int Speak(string Text, SpeechVoiceSpeakFlags Flags)
		{
			SpFileStream stream = AudioOutputStream;
			string wav = stream == null ? null : Path.GetTempFileName();
			int speed = Math.Max(80, Math.Min(450, (int)Math.Round(175 * Math.Pow(3, Rate / 10.0))));
			string arguments = "--stdin -s " + speed;
			if (Voice is EspeakVoiceToken) arguments += " -v " + ((EspeakVoiceToken)Voice).language;
			if (wav != null) arguments += " -w \"" + wav + "\"";
			int number;
			Process process;
			lock (sync)
			{
				process = speaker = start("espeak-ng", arguments, Text);
				number = ++streamNumber;
				speaking = true;
				paused = false;
				failure = null;
			}
			Thread worker = new Thread(delegate() { speakToEnd(number, process, stream, wav); });
			worker.IsBackground = true;
			worker.Start();
			if ((Flags & SpeechVoiceSpeakFlags.SVSFlagsAsync) == 0) WaitUntilDone(Timeout.Infinite);
			return number;
		}

		private void speakToEnd(int argNumber, Process argSpeaker, SpFileStream argStream, string argWav)
		{
			Exception error = null;
			long position = 0;
			try
			{
				finish(argSpeaker);
				if (argWav != null && !paused)
				{
					SpWaveFormatEx format = argStream.Format.GetWaveFormatEx();
					// For an empty text espeak-ng writes nothing: the stream gets a WAV without samples.
					bool spoken = new FileInfo(argWav).Length > 0;
					finish(start("sox", String.Format("-R {0} -r {1} -c {2} -b {3} -t wav \"{4}\"{5}",
						spoken ? "-t wav \"" + argWav + "\"" : "-n", format.SamplesPerSec, format.Channels,
						format.BitsPerSample, argStream.path, spoken ? "" : " trim 0 0"), null));
					position = new FileInfo(argStream.path).Length;
				}
			}
			catch (Exception e)
			{
				error = e;
			}
			finally
			{
				if (argWav != null) File.Delete(argWav);
			}
			bool raise;
			lock (sync)
			{
				speaking = false;
				endPosition = position;
				failure = paused ? null : error;
				raise = !paused && error == null && !waiting;
				endOwed = !paused && error == null && waiting;
				Monitor.PulseAll(sync);
			}
			if (raise) raiseEndStream(argNumber, position);
		}

		/// <summary>
		/// Waits for the speech to end and raises EndStream here; throws what made the speech fail.
		/// </summary>
		public bool WaitUntilDone(int msTimeout)
		{
			bool raise;
			Exception error;
			lock (sync)
			{
				waiting = true;
				while (speaking)
				{
					if (!Monitor.Wait(sync, msTimeout))
					{
						waiting = false;
						return false;
					}
				}
				waiting = false;
				raise = endOwed;
				endOwed = false;
				error = failure;
				failure = null;
			}
			if (error != null) throw error;
			if (raise) raiseEndStream(streamNumber, endPosition);
			return true;
		}

		/// <summary>
		/// Stops what is speaking; no EndStream follows.
		/// </summary>
		public void Pause()
		{
			lock (sync)
			{
				paused = true;
				if (speaking && !speaker.HasExited) speaker.Kill();
			}
		}

		private void raiseEndStream(int argNumber, long argPosition)
		{
			SpeechVoiceEndStreamEventHandler handler = EndStream;
			if (handler == null) return;
			try
			{
				handler(argNumber, argPosition);
			}
			catch (Exception e)
			{
				// As with a COM event source, a failing handler does not stop the voice.
				Debug.WriteLine("SpVoice: EndStream handler failed: " + e);
			}
		}

		private static Process start(string argProgram, string argArguments, string argInput)
		{
			ProcessStartInfo info = new ProcessStartInfo(argProgram, argArguments);
			info.UseShellExecute = false;
			info.RedirectStandardInput = true;
			info.RedirectStandardOutput = true;
			info.RedirectStandardError = true;
			Process process = Process.Start(info);
			if (argInput != null)
			{
				byte[] input = new UTF8Encoding(false).GetBytes(argInput);
				process.StandardInput.BaseStream.Write(input, 0, input.Length);
			}
			process.StandardInput.Close();
			return process;
		}

		private static string finish(Process argProcess)
		{
			string output = argProcess.StandardOutput.ReadToEnd();
			string errors = argProcess.StandardError.ReadToEnd();
			argProcess.WaitForExit();
			if (argProcess.ExitCode != 0)
				throw new InvalidOperationException(argProcess.StartInfo.FileName + " failed: " + errors);
			return output;
		}
	}
}
