/*
 * Holds Windows Media Encoder objects and a static flag that a state-change callback raises once
 * the encoder reports it has stopped, so a waiting loop can end.
 */
using WMEncoderLib;
using System.Windows.Forms;

using iYakGui.Auxillary;

namespace iYakGui.Utils
{
	/// <summary>
	/// Summary description for AudioUtils.
	/// </summary>
	public class AudioUtils
	{
		private WMEncoder encoder;
		private IWMEncSourceGroupCollection sgCollection;
		private IWMEncSourceGroup sourceGroup;
		private IWMEncSource audioSource;
		private IWMEncFile outFile;
		private IWMEncProfileCollection proColl;
		private IWMEncDisplayInfo descr;

		/// <summary>
		/// Static, so it is shared by every instance; it becomes true only on the stopped state and
		/// false for any state not named in the switch.
		/// </summary>
		private static bool bDone = false;
		
		public AudioUtils()
		{
		}

		/// <summary>
		/// Static, so it can be hooked up without an instance; the named states other than stopped
		/// leave the flag as it was.
		/// </summary>
		public static void OnStateChange(WMENC_ENCODER_STATE enumState)
		{
			switch(enumState)
			{
				
				case WMENC_ENCODER_STATE.WMENC_ENCODER_RUNNING:
					break;
				case WMENC_ENCODER_STATE.WMENC_ENCODER_STOPPED:
					AudioUtils.bDone = true; // exit idle loop
					break;
				case WMENC_ENCODER_STATE.WMENC_ENCODER_STARTING:
					break;
				case WMENC_ENCODER_STATE.WMENC_ENCODER_PAUSING:
					break;
				case WMENC_ENCODER_STATE.WMENC_ENCODER_STOPPING:
					break;
				case WMENC_ENCODER_STATE.WMENC_ENCODER_PAUSED:
					break;
				case WMENC_ENCODER_STATE.WMENC_ENCODER_END_PREPROCESS:
					break;
				default:
					AudioUtils.bDone = false;
					break;
			}
		}

		/// <summary>
		/// Only drops the reference to the encoder; the other encoder fields keep theirs.
		/// </summary>
		public void Dispose()
		{
			encoder = null;
		}
	}
}
