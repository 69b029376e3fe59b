// Stand-in for NCTAUDIOCDWRITER2Lib, the interop library of an ActiveX audio CD burner that drives
// a CD drive: a device, which can't be had here. It holds only the members that iYakGui's CDWriter
// calls. Its drives, and the disc in each, are its own static settings (Drives), set only by a test
// or a try; a write reads the tracks and changes the stand-in disc, nothing more.
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace NCTAUDIOCDWRITER2Lib
{
	public delegate void AudioCDWriter2ErrorExEventHandler(int errCode, string errDescr);
	public delegate void AudioCDWriter2OperationProgressEventHandler(short progress);
	public delegate void AudioCDWriter2MediaChangeEventHandler();

	/// <summary>
	/// A stand-in drive. MediaType: 0 CD-ROM, 1 CD-R, 2 CD-RW, 3 DVD-RAM. Status: 0 blank,
	/// 1 partly written, 2 not writable.
	/// </summary>
	public class StandInDrive
	{
		public string Letter = "D:";
		public string Vendor = "Stand-in";
		public string Model = "Audio CD Writer";
		public short MaxWriteSpeed = 8;
		public int MediaType = 1;
		public int Status = 0;
		public bool TrayLocked = false;
	}

	public class AudioCDWriter2Class
	{
		/// <summary>
		/// Drive number n is Drives[n - 1]; at start, one drive holding a blank CD-R.
		/// </summary>
		public static ArrayList Drives = new ArrayList(new object[] { new StandInDrive() });

		public event AudioCDWriter2ErrorExEventHandler ErrorEx;
		public event AudioCDWriter2OperationProgressEventHandler OperationProgress;
		public event AudioCDWriter2MediaChangeEventHandler MediaChange;

		public short writeSpeed;
		public bool writeSimulate;
		public int driveWriteMethod;
		public bool writeFinalizeCD;
		public string driveLetter;
		public string driveVendor;
		public string driveModel;
		public int discMediaType;
		public int cdStatus;
		public int writePhase;
		public int driveOperation;

		private short selectedDrive = 1;
		private ArrayList audioItems = new ArrayList();
		private bool stopRequested;

		public int driveCount
		{
			get { return Drives.Count; }
		}

		/// <summary>
		/// Selecting a drive drops the write speed chosen for the last one.
		/// </summary>
		public short driveNum
		{
			get { return selectedDrive; }
			set
			{
				selectedDrive = value;
				writeSpeed = 0;
			}
		}

		public int audioItemCount
		{
			get { return audioItems.Count; }
		}

		private StandInDrive drive
		{
			get { return (StandInDrive)Drives[selectedDrive - 1]; }
		}

		/// <summary>
		/// Reads the selected drive and its disc; the write speed is kept within the drive's maximum.
		/// </summary>
		public void Refresh()
		{
			StandInDrive d = drive;
			driveLetter = d.Letter;
			driveVendor = d.Vendor;
			driveModel = d.Model;
			discMediaType = d.MediaType;
			cdStatus = d.Status;
			if (writeSpeed <= 0 || writeSpeed > d.MaxWriteSpeed) writeSpeed = d.MaxWriteSpeed;
		}

		public void TrayLock()
		{
			drive.TrayLocked = true;
		}

		public void TrayUnlock()
		{
			drive.TrayLocked = false;
		}

		public void AudioAddItem(string path)
		{
			audioItems.Add(path);
		}

		public void StopWrite()
		{
			stopRequested = true;
		}

		public void DriverClose()
		{
			audioItems.Clear();
		}

		/// <summary>
		/// Writes the added tracks (driveOperation 11), then finalizes (12), raising OperationProgress
		/// up to 100 in each; StopWrite from a handler ends it. A track that is no 44.1 kHz 16-bit
		/// stereo PCM WAV is reported through ErrorEx and nothing is written.
		/// </summary>
		public void StartWrite()
		{
			stopRequested = false;
			try
			{
				long[] trackBytes = new long[audioItems.Count];
				long total = 0;
				for (int i = 0; i < audioItems.Count; i++)
				{
					string error = readTrack((string)audioItems[i], out trackBytes[i]);
					if (error != null)
					{
						if (ErrorEx != null) ErrorEx(1, error);
						return;
					}
					total += trackBytes[i];
				}
				driveOperation = 11;
				long written = 0;
				for (int i = 0; i < trackBytes.Length; i++)
				{
					writePhase = i + 1;
					written += trackBytes[i];
					if (!progress(total == 0 ? (short)100 : (short)(written * 100 / total))) return;
				}
				if (writeFinalizeCD)
				{
					driveOperation = 12;
					for (short p = 25; p <= 100; p += 25)
					{
						if (!progress(p)) return;
					}
				}
				if (!writeSimulate) drive.Status = writeFinalizeCD ? 2 : 1;
			}
			finally
			{
				audioItems.Clear();
				driveOperation = 0;
				writePhase = 0;
			}
		}

		private bool progress(short argProgress)
		{
			if (OperationProgress != null) OperationProgress(argProgress);
			return !stopRequested;
		}

		/// <summary>
		/// Reads a WAV track's chunks: null and the size of its sound data if it is CD audio, else what is wrong.
		/// </summary>
		private static string readTrack(string argPath, out long argDataBytes)
		{
			argDataBytes = 0;
			bool cdAudio = false;
			try
			{
				using (BinaryReader reader = new BinaryReader(File.OpenRead(argPath)))
				{
					string riff = Encoding.ASCII.GetString(reader.ReadBytes(4));
					reader.ReadInt32();
					if (riff != "RIFF" || Encoding.ASCII.GetString(reader.ReadBytes(4)) != "WAVE")
						return "Track is not a WAV file: " + argPath;
					while (true)
					{
						string chunk = Encoding.ASCII.GetString(reader.ReadBytes(4));
						long size = reader.ReadUInt32();
						if (chunk == "data")
						{
							if (!cdAudio) break;
							argDataBytes = Math.Min(size, reader.BaseStream.Length - reader.BaseStream.Position);
							return null;
						}
						long next = reader.BaseStream.Position + size + (size & 1);
						if (chunk == "fmt ")
						{
							short formatTag = reader.ReadInt16();
							short channels = reader.ReadInt16();
							int samplesPerSec = reader.ReadInt32();
							reader.ReadInt32();
							reader.ReadInt16();
							short bitsPerSample = reader.ReadInt16();
							cdAudio = formatTag == 1 && channels == 2 && samplesPerSec == 44100 && bitsPerSample == 16;
						}
						reader.BaseStream.Position = next;
					}
				}
			}
			catch (Exception e)
			{
				return "Track is unreadable: " + argPath + ": " + e.Message;
			}
			return "Track is not 44.1 kHz 16-bit stereo PCM: " + argPath;
		}
	}
}
