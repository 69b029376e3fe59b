/*
 * Static helpers that delete temporary wav files, save and load objects with BinaryFormatter, and
 * keep a license string and a start day in the local-machine registry, along with the serializable
 * AppSettings that holds user choices. Loading goes through GetObject or GetTrackList, which give
 * the formatter a SavedTypeBinder so only the listed types can be read, and which turn any
 * deserialization failure into a null result. AppSettings setters raise an isDirty flag, and
 * SaveAppSettings writes the file only while it is set. License and day-count reads go through
 * GetKey, which creates missing keys under HKLM\SOFTWARE, so callers need write access there.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Collections;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.Win32;

using iYakGui.Auxillary;

namespace iYakGui.Utils
{
	public class Utility
	{
		/// <summary>
		/// Registry path pieces: GetKey joins R_ROOT, a tree and a key into SOFTWARE\tree\key under
		/// HKEY_LOCAL_MACHINE.
		/// </summary>
		private const string R_ROOT = @"SOFTWARE\";
		private const string R_TREE = "EvvevioSoftwareLLC";
		private const string R_KEY = "iYak1.0";
		private const string R_SUBKEY_LIC = "licenseString";
		private const string R_DT_TREE = "WinCll";
		private const string R_DT_KEY = "SystemClass";
		private const string R_DT_SUBKEY = "Device0";
		private const string R_WMENC = @"SOFTWARE\Microsoft\Windows Media\Encoder";

		public Utility()
		{
		}
		
		/// <summary>
		/// Throws iYakException if the delete fails; a missing file is not an error.
		/// </summary>
		public static void RemoveFile(string argFileName)
		{
			try
			{
				if(File.Exists(argFileName)) //remove wav file if it exists
					File.Delete(argFileName);
			}
			catch(System.Exception Ex)
			{
				Debug.WriteLine( "Error removing file: " + argFileName + " : " + Ex.Message);
				throw new iYakException(	"Utility.RemoveFile", Ex, "Could not delete file: " + argFileName);
			}
		}
		/// <summary>
		/// Same as RemoveFile, but a failure is only written to debug output, so callers must check
		/// File.Exists themselves to learn whether the delete worked.
		/// </summary>
		public static void RemoveFileSilently(string argFileName)
		{
			try
			{
				if(File.Exists(argFileName)) //remove wav file if it exists
					File.Delete(argFileName);
			}
			catch(System.Exception Ex)
			{
				Debug.WriteLine( "Error removing file: " + argFileName + " : " + Ex.Message);
			}
		}

		/// <summary>
		/// Only *.wav files directly in argWavDir are removed. The first failure stops the loop,
		/// and file still holds that path for the error message.
		/// </summary>
		public static void DeleteAllTempFiles(string argWavDir)
		{
			string file = "";
			try
			{
				string[]  wavArray = Directory.GetFiles(argWavDir, "*.wav");
				int cntr = wavArray.Length;
				if(cntr > 0)
				{
					for(int i=0;i<cntr;i++)
					{
						file = wavArray[i];
						RemoveFile(file);
					}
				}
			}
			catch(System.Exception Ex)
			{
				throw new iYakException(	"Utility.DeleteAllTempFiles: " + Ex.Message, Ex, "Could not remove temp file: " + file);
			}
		}

		/// <summary>
		/// Entries are blanked only once their file is gone, so a path whose delete failed stays in
		/// the array and a later call retries it. Null and empty entries are skipped.
		/// </summary>
		public static void ClearWavHeap(string[] argWavHeap)
		{
			try
			{
				for(int i=0;i<argWavHeap.Length;i++)
				{
					if(argWavHeap[i] != null && argWavHeap[i].Length > 0)
					{
						string WavName = argWavHeap[i];
						if(File.Exists(WavName))
						{
							// The silent variant is used so one locked file does not abort the
							// rest of the loop.
							RemoveFileSilently(argWavHeap[i]);
							if(!File.Exists(WavName))
								argWavHeap[i] = "";
						}
						else
							argWavHeap[i] = "";
					}
				}
			}
			catch(System.Exception Ex)
			{
				throw new iYakException(	"Utility.ClearWavHeap: " + Ex.Message, Ex, "Error removing temp wav files.");
			}
		}

		/// <summary>
		/// Any existing file at argPath is deleted first, so a failed write leaves no old copy
		/// behind.
		/// </summary>
		public static void SaveObject( object argO, string argPath)
		{
			Stream SaveFileStream = null;
			BinaryFormatter binarySerializer = null;
			try
			{
				if (File.Exists(argPath)) File.Delete(argPath);
				SaveFileStream  = File.Create(argPath);
				binarySerializer = new BinaryFormatter();
				binarySerializer.Serialize(SaveFileStream, argO);
				SaveFileStream.Close();
			}
			catch(System.Exception Ex)
			{
				throw new iYakException(	"Utility.SaveObject: " + Ex.Message, Ex, "Could not save session temp file.");
			}
			finally
			{
				SaveFileStream = null;
				binarySerializer = null;
			}
		}
		/// <summary>
		/// The result is both returned and written to tList. A file that cannot be opened throws
		/// iYakException, but a file whose content will not deserialize or cast yields null.
		/// </summary>
		public static docBaseCollection GetTrackList(string argFileName, out docBaseCollection tList)
		{
			Stream trackStream = null;
			BinaryFormatter deserializer = null;
			try
			{
				trackStream = File.OpenRead(argFileName);
				deserializer = new BinaryFormatter();
				// SavedTypeBinder rejects any type not in its list, and that
				// SerializationException lands in the inner catch below as a null result.
				deserializer.Binder = new SavedTypeBinder();
				try
				{
					tList = (docBaseCollection)deserializer.Deserialize(trackStream);
				}
				catch(Exception)
				{
					Debug.WriteLine("xml file bad");
					tList = null;
				}
				trackStream.Close();
				return tList;
			}
			catch(System.Exception Ex)
			{
				throw new iYakException(	"Utility.GetTrackList: " + Ex.Message, Ex, "Could not get retrieve saved session.");
			}
			finally
			{
				trackStream = null;
				deserializer = null;
			}
		}

		/// <summary>
		/// Same pattern as GetTrackList without a cast: open errors throw, bad or disallowed
		/// content returns null.
		/// </summary>
		public static object GetObject(string argFileName)
		{
			Stream bStream = null;
			BinaryFormatter deserializer = null;
			try
			{

				bStream = File.OpenRead(argFileName);
				deserializer = new BinaryFormatter();
				deserializer.Binder = new SavedTypeBinder();
				object o;
				try
				{
					o = deserializer.Deserialize(bStream);
				}
				catch(Exception)
				{
					Debug.WriteLine("xml file bad");
					o = null;
				}
				bStream.Close();
				return o;
			}
			catch(System.Exception Ex)
			{
				throw new iYakException(	"Utility.GetObject: " + Ex.Message, Ex, "Could not read binary file.");
			}
			finally
			{
				bStream = null;
				deserializer = null;
			}
		}
		/// <summary>
		/// Never returns null: a missing file or unreadable content gives a fresh AppSettings with
		/// its defaults, whose isDirty starts true so it will be saved.
		/// </summary>
		public static AppSettings GetAppSettings(string argSettingsFile)
		{
			//app settings ...
			AppSettings s = null;
			if(File.Exists(argSettingsFile))
			s = (AppSettings) GetObject(argSettingsFile);
			if(s == null)
				s = new AppSettings();
			return s;
		}

		public static void SaveAppSettings(AppSettings settings, string argFilePath)
		{
			try
			{
				// isDirty is a serialized field, so an object loaded from disk keeps the value it
				// had when saved.
				if(settings.IsDirty)
					Utility.SaveObject( settings, argFilePath);
			}
			catch(System.Exception Ex)
			{
				throw new iYakException(	"Utility.SaveAppSettings: " + Ex.Message, Ex, "Could not save app settings to disk.");
			}
		}

		/// <summary>
		/// Reads the stored license string and validates it. A missing registry value reads as
		/// null, which CheckKeyLegit rejects with false.
		/// </summary>
		public bool CheckLegit()
		{
			try
			{
				RegistryKey kl;
				kl = GetKey(R_TREE, R_KEY);	
				string l;
				l = (string)kl.GetValue(R_SUBKEY_LIC);
				return CheckKeyLegit(l);
			}
			catch(iYakException Ex)
			{
				throw Ex;
			}
			catch(System.Exception Ex)
			{
				throw new iYakException("Error setting registry licenseString value", Ex, "Error getting license string.");
			}
		}

		/// <summary>
		/// The key is written to the registry only after it validates, so an invalid key leaves any
		/// stored value untouched and returns false.
		/// </summary>
		public bool RegMe(string argLicenseKey)
		{
			try
			{
				if(CheckKeyLegit(argLicenseKey))
				{
					RegistryKey k;
					k = GetKey(R_TREE, R_KEY);
					k.SetValue(R_SUBKEY_LIC, argLicenseKey);
					return true;
				}
				return false;
			}
			catch(iYakException Ex)
			{
				throw Ex;
			}
			catch(System.Exception Ex)
			{
				throw new iYakException("Error setting registry licenseString value", Ex, "Error saving license string.");
			}
		}
		public bool CheckKeyLegit(string argLic)
		{
			LicTool myLic;
			try
			{
				myLic = new LicTool();
				// Strings of 15 characters or fewer are rejected without calling LicTool.
				if(argLic != null && argLic.Length > 15)
					return myLic.IsKeyLegit( argLic );
				return false;
			}
			catch(iYakException Ex)
			{
				throw Ex;
			}
			catch(System.Exception Ex)
			{
				throw new iYakException(	"Utility.CheckKeyLegit : " + Ex.Message, Ex, "License key integrity check failed." );
			}
			finally
			{
				myLic = null;
			}
		}

		/// <summary>
		/// Opens or creates HKLM\SOFTWARE\baseKey, then opens or creates baseKey\subKey below it;
		/// CreateSubKey returns an existing key writable, so the returned key can be written with
		/// SetValue.
		/// </summary>
		public static RegistryKey GetKey(string baseKey, string subKey)
		{
			RegistryKey myKey;
			try
			{
				myKey = Registry.LocalMachine.OpenSubKey(R_ROOT+ baseKey, true);
				if(myKey == null)
					myKey = Registry.LocalMachine.CreateSubKey(R_ROOT+ baseKey);
			}
			catch(System.Exception Ex)
			{
				throw new iYakException("Error Saving applicaiton registry data.", Ex, "Error saving application data.");
			}
			//create subkey folder
			try
			{
				myKey = Registry.LocalMachine.CreateSubKey(R_ROOT + baseKey + "\\" + subKey);
				if(myKey == null)
					throw new iYakException("Error Creating registry subkey.", null, "Error saving application data.");
			}
			catch(System.Exception Ex)
			{
				throw new iYakException("Error Saving applicaiton registry subkey data.", Ex, "Error saving application data.");
			}
			return myKey;
		}
		
		/// <summary>
		/// Returns -1 when no start day is stored, otherwise 30 minus the days elapsed, or 0 if the
		/// stored day lies in the future.
		/// </summary>
		public static int GetDaysLeft()
		{
			try
			{
				RegistryKey k;
				k = GetKey(R_DT_TREE, R_DT_KEY);	
				object st;
				int numDays;
				st = k.GetValue(R_DT_SUBKEY);
				if(st==null) 
					return -1;
				// The stored value is read as a whole day count on the same scale as dyNow below.
				Int64 dyStart = System.Convert.ToInt64(st);
				DateTime n =System.DateTime.Now;
				// ToFileTime counts 100-nanosecond ticks since 1601; dividing by 10,000,000 gives
				// seconds and by 86,400 gives whole days.
				Int64 Now = n.ToFileTime();
				Now /= 10000000;
				Int64 dyNow = Now/86400;
				numDays = System.Convert.ToInt32(dyNow-dyStart);
				System.Diagnostics.Debug.WriteLine("Now: " + Now.ToString());
				System.Diagnostics.Debug.WriteLine("dyNow: " + dyNow.ToString());
				System.Diagnostics.Debug.WriteLine("dyStart: " + dyStart.ToString());
				System.Diagnostics.Debug.WriteLine("numDays: " + numDays.ToString());
				// Example: a start day 5 days before today gives numDays 5 and returns 25; 40 days
				// gives -10, which is returned as is.
				if(numDays >= 0) return 30-numDays;
				return 0;
			}
			catch(iYakException Ex)
			{
				throw Ex;
			}
			catch(System.Exception Ex)
			{
				throw new iYakException("Error checking install date.", Ex, "Error checking install date.");
			}
		}
		
		public static bool HasWMEncoder()
		{
			RegistryKey k;
			string enVer;
			bool hasWME = false;
			// Opened read-only and never created; an absent key means false.
			k = Registry.LocalMachine.OpenSubKey(R_WMENC, false);
			if(k != null)
			{
				enVer = (string)k.GetValue("Version");
				// Only a version string whose first character is 9 counts.
				if(enVer.Length > 0 && enVer.Substring(0,1).Equals("9"))
					hasWME = true;
			}
			return hasWME;
		}

		/// <summary>
		/// Lets a session or settings file name only the types that the program saves there.
		/// </summary>
		private class SavedTypeBinder : SerializationBinder
		{
			/// <summary>
			/// Each entry is matched by full type name and simple assembly name, so a saved file
			/// may still bind across assembly versions.
			/// </summary>
			private static readonly Type[] savedTypes = { typeof(docBaseCollection), typeof(ArrayList), typeof(docBase), typeof(docText), typeof(docHTML), typeof(docRSS), typeof(AppSettings) };

			public override Type BindToType(string argAssemblyName, string argTypeName)
			{
				foreach(Type t in savedTypes)
				{
					if(t.FullName == argTypeName && t.Assembly.GetName().Name == new AssemblyName(argAssemblyName).Name)
						return t;
				}
				throw new SerializationException("Type not allowed in a saved file: " + argTypeName);
			}
		}
	}
	/// <summary>
	/// The global app settings!!!
	/// </summary>
	[Serializable()]
	public class AppSettings
	{
		#region getters and setters
		public int CDBurnerNum
		{	
			get{return this.cdBurnerNum;}
			set
			{
				// Each setter raises isDirty only on a real change, so assigning the current value
				// does not cause a save.
				if(this.cdBurnerNum != value)
				{
					this.cdBurnerNum = value;
					this.isDirty = true;
				}
			}
		}
		public int CDWriteSpeed
		{	
			get{return this.cdWriteSpeed;}
			set
			{
				if(this.cdWriteSpeed != value)
				{
					this.cdWriteSpeed = value;
					this.isDirty = true;
				}
			}
		}
		public string TTSVoice
		{
			get{return this.ttsVoice;}
			set
			{
				// An empty voice name is ignored and keeps the previous one.
				if(!this.ttsVoice.Equals(value) && value.Length > 0)
				{
					this.ttsVoice = value;
					this.isDirty = true;
				}
			}
		}
		public int TTSRate
		{
			get{return this.ttsRate;}
			set
			{
				if(this.ttsRate != value)
				{
					this.ttsRate = value;
					this.isDirty = true;
				}
			}
		}
		public string WmaDir
		{
			get{return this.wmaDir;}
			set
			{
				if(!this.wmaDir.Equals(value))
				{
					this.wmaDir = value;
					this.isDirty = true;
				}
			}
		}
		public bool UseWMEncoder
		{
			get{return this.useWMEncoder;}
			set
			{
				if(this.useWMEncoder != value)
				{
					this.useWMEncoder = value;
					this.isDirty = true;
				}
			}
		}
		public bool IsDirty
		{get{return this.isDirty;}}
		#endregion

		#region private vars

		//defaults:
		private int cdBurnerNum = 1;
		private int cdWriteSpeed = 2;
		private string ttsVoice = "";
		private int ttsRate = -99;
		private bool isDirty = true;
		private string wmaDir = "";
		private bool useWMEncoder = false;
		#endregion
	}
}
