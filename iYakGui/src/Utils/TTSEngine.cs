/*
 * Drives a SAPI SpVoice for playback, saving speech to WAV files and listing or picking voices.
 * Each operation opens a voice with openVoice, and most release it through Dispose when they
 * finish. The chosen voice description and rate are kept in public fields, not on a live voice.
 */
using System;
using System.Diagnostics;
using System.Collections;
using System.Runtime.InteropServices;
using System.Threading;

using SpeechLib;
using iYakGui.Auxillary;

namespace iYakGui.Utils
{
	/// <summary>
	/// Summary description for TTSEngine.
	/// </summary>
	public partial class TTSEngine
	{
		public delegate void StreamEnded(object o, EventArgs e);
		public event StreamEnded OnStreamEnded;

		/// <summary>
		/// Asynchronous by default; ConvertToWav resets it to asynchronous each time.
		/// </summary>
		public SpeechVoiceSpeakFlags SpFlags;
		public SpVoice Voice;
		public string defaultVoice = "";
		public int defaultRate = 0;
		
		private SpAudioFormat F;
		private SpWaveFormatEx W;
		public TTSEngine()
		{
			 //defaults
			SpFlags = SpeechVoiceSpeakFlags.SVSFlagsAsync;
		}
		/// <summary>
		/// Speak returns at once with the async flag; on failure the voice is released before the
		/// exception is rethrown.
		/// </summary>
		public void PlayAudio(string argText)
		{
			try
			{
				openVoice();

				Voice.Speak(argText, SpFlags);
			}
			catch(Exception e)
			{
				Dispose();
				throw e;
			}
		}

		/// <summary>
		/// Does nothing when no voice is open; otherwise pauses and releases it.
		/// </summary>
		public void StopAudio()
		{	
			try
			{
				if(Voice != null)
				{
					Voice.Pause();
					Dispose();
				}
			}
			catch(Exception e)
			{
				throw new iYakException("Error pausing voice.",e,"Could not stop audio.");
			}
		}

		/// <summary>
		/// Writes speech to a 44 kHz 16-bit stereo file and deletes any existing file first.
		/// WaitUntilDone blocks even with the async flag, so the stream closes only after all audio
		/// is written. COM errors are rethrown as plain exceptions, and the voice is always
		/// released.
		/// </summary>
		public void ConvertToWav(string argPath, string argText)
		{
			// defaults
			SpFlags = SpeechVoiceSpeakFlags.SVSFlagsAsync;

			// open voice
			openVoice();

			// Lets the voice take on the file stream's format when AudioOutputStream is set.
			Voice.AllowAudioOutputFormatChangesOnNextSet = true;

			SpFileStream	fileStream;
			SpAudioFormat	audFormat;
			SpWaveFormatEx	WaveFormatEx;

			fileStream = new SpFileStreamClass();
			audFormat = fileStream.Format;
			WaveFormatEx = audFormat.GetWaveFormatEx();

			
			audFormat.Type =SpeechAudioFormatType.SAFT44kHz16BitStereo;

			fileStream.Format = audFormat;

			Debug.WriteLine("AvgBytesPerSec " + WaveFormatEx.AvgBytesPerSec.ToString());
			Debug.WriteLine("BitsPerSample  " + WaveFormatEx.BitsPerSample.ToString());
			Debug.WriteLine("BlockAlign     " + WaveFormatEx.BlockAlign.ToString());
			Debug.WriteLine("Channels       " + WaveFormatEx.Channels.ToString());
			Debug.WriteLine("FormatTag      " + WaveFormatEx.FormatTag.ToString());
			Debug.WriteLine("SamplesPerSec  " + WaveFormatEx.SamplesPerSec.ToString()); 

			SpeechStreamFileMode eMode;

			try
			{

				Debug.WriteLine("Creating: " + argPath);

				if(System.IO.File.Exists(argPath))System.IO.File.Delete(argPath);
				
				eMode = SpeechStreamFileMode.SSFMCreateForWrite;
				fileStream.Open(argPath, eMode, false);
				try
				{
					Voice.AudioOutputStream = fileStream;
					Voice.Speak(argText, SpFlags);
					Voice.WaitUntilDone(Timeout.Infinite); 
				}
				finally
				{
					fileStream.Close();
				}
				
			}
			catch(System.Runtime.InteropServices.COMException e)
			{
				Debug.WriteLine("COM Exception converting to wav: " + e.ToString());
				throw new Exception("COM Exception converting to wav: " + e.Message);
			}
			catch(Exception e)
			{
				throw e;
			}
			finally
			{
				Dispose();
			}
		}

		/// <summary>
		/// Maps each voice description to its position in the enumeration. Empty descriptions are
		/// skipped but still advance the index, keeping values aligned with the indexes
		/// SetVoice(int) uses. A repeated description keeps its first index: voices A, "", A, B
		/// give A:0 and B:3.
		/// </summary>
		public Hashtable GetVoices()
		{
			
			Hashtable voices = new Hashtable();

			string voiceDesc;
			int voiceIndex = 0;

			try
			{
				openVoice();
		
				foreach(ISpeechObjectToken spToken in Voice.GetVoices("",""))
				{
					voiceDesc = spToken.GetDescription(0);
					if(voiceDesc.Length > 0)
					{
						if(!voices.ContainsKey(voiceDesc))
						{
							voices.Add(spToken.GetDescription(0),voiceIndex);
						}
					}
					
					voiceIndex ++;
				}

				return voices;
			}
			catch(Exception e)
			{
				throw new Auxillary.iYakException("TTSEngine.GetVoices. Error getting list of voices.",e,"Could not get list of voices installed on this system.");
			}
			finally
			{
				Dispose();
			}
		}

		public string GetDefaultVoice()
		{
			try
			{
				return defaultVoice;
			}
			catch(Exception e)
			{
				throw new iYakException("Error getting default voice descr.",e,"Could not get default voice name from tts engine.");
			}
		}

		/// <summary>
		/// Applies the voice to the open voice and records its description, then releases the
		/// voice, so only defaultVoice persists. An empty description leaves defaultVoice
		/// unchanged, and a bad index raises a wrapped exception.
		/// </summary>
		public void SetVoice(int argVoiceIndex)
		{
			string voiceDesc = "";
			try
			{
				openVoice();
		
				voiceDesc = Voice.GetVoices("","").Item(argVoiceIndex).GetDescription(0);
				if(voiceDesc.Length > 0)
				{
					Voice.Voice = Voice.GetVoices("","").Item(argVoiceIndex);
					defaultVoice = voiceDesc;
				}
			}
			catch(Exception e)
			{
				throw new iYakException("TTSEngine.SetVoice. Error setting new voice.",e,"Could not set voice.");
			}
			finally
			{
				Dispose();
			}

			
		}
	
		/// <summary>
		/// Only stores the description, with no check that such a voice exists.
		/// </summary>
		public void SetVoice(string argVoiceDesc)
		{
			try
			{
				defaultVoice = argVoiceDesc;
			}
			catch(System.Runtime.InteropServices.COMException e)
			{
				Debug.WriteLine(e.ToString());
				throw new iYakException("TTSEngine.SetVoice. Error setting new voice.",e,"Could not set voice.");
			}
			catch(Exception e)
			{
				throw new iYakException("TTSEngine.SetVoice. Error setting new voice.",e,"Could not set voice.");
			}
	
		}

		public int GetDefaultRate()
		{
			return defaultRate;
		}

		public void SetRate(int argRate)
		{

			// Values outside -10 to 10 are ignored: 12 keeps the previous rate.
			if(argRate >= -10 && argRate <= 10)
			{
				defaultRate = argRate;
			}
		}
		
		#region Event Handlers

		/// <summary>
		/// Releases the voice before raising OnStreamEnded, which must have a subscriber.
		/// </summary>
		private void handleVoiceEnd(int i, object o)
		{
			Debug.WriteLine("Voice Ended event.");
			
			Dispose();
			OnStreamEnded(this,EventArgs.Empty);
		}
		#endregion end event handlers

		/// <summary>
		/// Releases the COM voice if there is one and always leaves Voice null, so repeat calls
		/// only log.
		/// </summary>
		public void Dispose()
		{
			Debug.WriteLine("disposing cd TTS Engine");
			if(Voice != null && Marshal.IsComObject(Voice)) Marshal.ReleaseComObject(Voice);

			Voice = null;
		}
	}

	
}
