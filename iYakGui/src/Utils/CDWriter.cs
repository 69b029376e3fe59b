/*
 * Wraps an audio CD writer COM component. The constructor creates it and subscribes to its error,
 * progress and media events. SetDefaults stores drive, speed and test mode and pushes them to the
 * component. BurnTrackList reapplies those settings, checks the disc, queues the existing files
 * and starts writing. Progress callbacks are turned into BurnProgressArgs on a 0–100 scale and
 * raised through OnBurnProgress, where a handler can set Cancel to stop the write. Dispose unlocks
 * the tray, closes the driver and releases the COM object.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Data;

using NCTAUDIOCDWRITER2Lib;
using iYakGui.Auxillary;

namespace iYakGui.Utils
{
	/// <summary>
	/// Summary description for cd_writer.
	/// </summary>
	public class CDWriter
	{
		/// <summary>
		/// Both event handlers invoke this directly, so subscribe before burning.
		/// </summary>
		public event BurnEvent OnBurnProgress;
		public delegate void BurnEvent(object o, BurnProgressArgs e);

		NCTAUDIOCDWRITER2Lib.AudioCDWriter2Class burner;

		/// <summary>
		/// Last percentage sent; it is repeated when the drive reports an operation other than
		/// write or finalize, so the reported value does not drop back.
		/// </summary>
		private int lastReportedProgress;

		private int intDefaultDrive;
		/// <summary>
		/// Stays 0 until a positive speed is given; while it is 0, applySettings leaves the
		/// component's own speed alone.
		/// </summary>
		private int intWriteSpeed;
		private bool testMode;
		
		public CDWriter()
		{
			burner = new AudioCDWriter2Class();
			burner.ErrorEx += AudioCDWriter2_ErrorEx;
			burner.OperationProgress += AudioCDWriter2_OperationProgress;
			burner.MediaChange += AudioCDWriter2_MediaChange;
		}


		/// <summary>
		/// Refreshes first so the disc properties are current. Only media codes 1 (CD-R) and 2
		/// (CD-RW) can pass, and only status 0 (blank) returns true. A partially written CD-RW
		/// yields "CD-RW - Partially written." and false.
		/// </summary>
		public bool IsBurnerReady(out string argMessage)
		{
			bool IsReady = false;
			bool HasValidMedia = false;
			
			burner.Refresh();
			
			switch(burner.discMediaType)
			{
				case 0: 
					argMessage = "CD-ROM";
					break;
				case 1:
					argMessage = "CD-R";
					HasValidMedia = true;
					break;
				case 2:
					argMessage = "CD-RW";
					HasValidMedia = true;
					break;				
				case 3:
					argMessage = "DVD-RAM: Invalid Media.";
					break;	
				default:
					HasValidMedia = false;
					argMessage = "Invalid Media";
					break;
			}
			
			// Returns before the status check, so the message then names only the media.
			if(!HasValidMedia) return false;

			switch(burner.cdStatus)
			{
				case 0:
					IsReady = true;
					argMessage += " - Blank.";
					break;
				case 1:
					argMessage += " - Partially written.";
					break;
				case 2:
					argMessage += " - Not Writable.";
					break;
				case 3:
					argMessage += " - Unknown.";
					break;	
				default:
					argMessage += " - Unknown.";
					break;	
				
			}
			return IsReady;
		}
		public int DriveCount()
		{
			return burner.driveCount;
		}

		public void SetDefaults(int argDefaultDrive, int argWriteSpeed, bool argTestMode)
		{
			try
			{
				intDefaultDrive = argDefaultDrive;			
				// A zero or negative speed keeps the previous value.
				if(argWriteSpeed > 0)intWriteSpeed = argWriteSpeed;		
				testMode = argTestMode;
				
				applySettings();
			}
			catch(Exception e)
			{
				throw new Auxillary.iYakException("CDWriter.SetDefaults error",e,"Could not apply cd burner settings.");
			}
		}

		/// <summary>
		/// Refresh after the writes makes later property reads reflect the chosen drive.
		/// </summary>
		private void applySettings()
		{
			burner.driveNum = (short) intDefaultDrive;
			burner.writeSimulate = testMode;
			if(intWriteSpeed > 0) burner.writeSpeed = (short) intWriteSpeed; 
			burner.Refresh();
		}

		public void LockTray(bool argLock)
		{
			if(argLock)burner.TrayLock();
			else burner.TrayUnlock();
		}

		/// <summary>
		/// Drive numbers are 1-based while BurnerIndex is 0-based: drive i+1 becomes row i. The
		/// component is left pointing at the last drive, and applySettings later restores
		/// intDefaultDrive.
		/// </summary>
		public DataSet.tdsBurners GetBurnerList()
		{
			
			int numBurners;
			DataSet.tdsBurners returnBurners = new iYakGui.Utils.DataSet.tdsBurners();

			

			try
			{
				numBurners = burner.driveCount;

				DataSet.tdsBurners.BurnerRow r;

				for(int i = 0; i < numBurners;i++)
				{
					burner.driveNum =(short) (i + 1);
					burner.Refresh();

					r = returnBurners.Burner.NewBurnerRow();
					r.BurnerIndex = i;
					r.DriveLetter = burner.driveLetter;
					r.Vendor = burner.driveVendor;
					r.Model = burner.driveModel;
					r.MaxWriteSpeed = burner.writeSpeed;
					r.PickListDescription = r.DriveLetter + " " + r.Vendor + " - " + r.Model;
					returnBurners.Burner.AddBurnerRow(r);
				}
			}
			catch(Exception e)
			{
				throw new Auxillary.iYakException("Error counting burners.",e,"Could not determine number of CD Burners this system has.");
			}

			return returnBurners;
		}

		/// <summary>
		/// Order matters: settings, write method and finalize flag are set before the readiness
		/// check, and tracks are queued only after it passes. Empty paths and missing files are
		/// skipped without notice.
		/// </summary>
		public void BurnTrackList(string[] argTracksList)
		{
			
			Debug.WriteLine("CDWriter: init drive.");
			
			try
			{
				

				applySettings();

				burner.driveWriteMethod = 0;
				burner.writeFinalizeCD = true;

				string message;
				if(!IsBurnerReady(out message)) throw new iYakException("cdWriter.BurnTrackList: Burner is not ready: " + message, null, "Burner is not ready: " + message);			
				
				Debug.WriteLine("CDWriter: Add audio tracks.");
				int track = 0;
				string currentTrack;
				for(int i = 0; i < argTracksList.Length; i++)
				{
					currentTrack = argTracksList[i];
					if(currentTrack.Length > 0)
					{
						if(File.Exists(currentTrack))
						{
							Debug.WriteLine("Inserting track " + track + " : " + currentTrack);
							burner.AudioAddItem(currentTrack);
							track ++;
						}
					}
				}			
			
				Debug.WriteLine("CDWriter: start Write process.  Num Tracks: " + burner.audioItemCount.ToString());

				// Counts what the component holds rather than the local counter; with nothing
				// queued it throws instead of starting.
				if(burner.audioItemCount > 0) burner.StartWrite();
				else throw new iYakException("CDWriter.BurnTrackList error: no tracks to added.", null, "No tracks added to CD.");
			}
			catch(iYakException ie)
			{
				throw ie;
			}
			catch(Exception e)
			{
				throw new Auxillary.iYakException("cdWriter.BurnTrackList error.",e,"Could not burn tracks to cd.");
			}
		
		}

		/// <summary>
		/// Failures while unlocking or closing are only logged; burner is nulled either way, so a
		/// second call does nothing.
		/// </summary>
		public void Dispose()
		{
			if(burner != null)
			{
				try{
					burner.TrayUnlock();
					burner.DriverClose();
					Marshal.ReleaseComObject(burner);
				}
				catch( Exception e)
				{
					Debug.WriteLine(e.ToString());
				}

				burner = null;
			}
		}

		#region Events

		/// <summary>
		/// Reports the error as an error-type argument with both soFar and max set to 0.
		/// </summary>
		public void AudioCDWriter2_ErrorEx(int errCode, string errDescr)
		{
			try
			{
				Debug.WriteLine("Error: " + errCode.ToString() + ": " + errDescr);

				BurnProgressArgs m = new BurnProgressArgs(BurnProgressArgs.ProgressType.error,this,0,0);
				m.msg = "Error: " + errDescr;

				OnBurnProgress(this,m);
			}
			catch(Exception e)
			{
				Debug.WriteLine("CDWriter.AudioCDWriter2_ErrorEX is Silently handling: " + e.ToString());
			}
		}

		
		/// <summary>
		/// Maps component progress onto one 0–100 bar: writing fills 0–75 and finalizing fills
		/// 75–100.
		/// </summary>
		private void AudioCDWriter2_OperationProgress(short progress)
		{
			
			String debugMessage = "CDWriter Progress Event: " + burner.writePhase.ToString();
			debugMessage += " Drive Operation: " + burner.driveOperation.ToString();
			debugMessage += " COM progress: " + progress.ToString();

			
			BurnProgressArgs a = new BurnProgressArgs();
			
			int soFar = 0;			

			switch(burner.driveOperation)
			{
				case 11: //Write
					a.phase = BurnProgressArgs.BurnPhase.Write;
					// Integer math: write progress 50 gives 150/4 = 37.
					soFar = (progress * 3) / 4;
					lastReportedProgress = soFar;
					break;

				case 12: //Finalize
					a.phase = BurnProgressArgs.BurnPhase.Finalize;
					// Finalize at 100 is sent as the done type with 100.
					if(progress == 100) 
					{
					// *** Done event is never being called i find it easier to do it here
						Debug.WriteLine("Sending Done event.");
						a.type = BurnProgressArgs.ProgressType.done;
						
						soFar = 100;
						lastReportedProgress = 100;
					}
					else
					{
						// Finalize 40 gives 75 + 10 = 85; 99 gives 75 + 24 = 99.
						soFar = (75 + progress/4);
						
						lastReportedProgress = soFar;
					}
					break; 
				
				default:
					soFar = lastReportedProgress;
					break;
			}

			Debug.WriteLine(debugMessage);

			a.soFar = soFar;
			OnBurnProgress(this, a);

			// A handler that set Cancel stops the write once the event returns.
			if(a.Cancel) burner.StopWrite();
		}

		private void AudioCDWriter2_MediaChange()
		{

		}
		#endregion Events

		
	}
}
