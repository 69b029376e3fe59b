using System;

using SpeechLib;

namespace iYakGui.Utils
{
	public partial class TTSEngine
	{
		/// <summary>
		/// Creates the voice with the default voice and rate, and hooks its end of stream.
		/// </summary>
		private void openVoice()
		{
			Voice = new SpVoice();
			if(defaultVoice.Length > 0)
			{
				foreach(ISpeechObjectToken spToken in Voice.GetVoices("",""))
				{
					if(spToken.GetDescription(0).Equals(defaultVoice))
					{
						Voice.Voice = spToken;
						break;
					}
				}
			}
			if(defaultRate >= -10 && defaultRate <= 10) Voice.Rate = defaultRate;
			Voice.EndStream += handleVoiceEnd;
		}
	}
}
