/*
 * Event-argument classes for fetching text, converting tracks and burning a CD. All data is in
 * public fields. The Cancel flags let a handler pass a request back to the code that raised the
 * event.
 */
using System;


namespace iYakGui.Utils
{
	#region GetTextEventArgs
public class GetTextEventArgs:System.EventArgs
{
	#region GetTextEventArgs enums
	/// <summary>
	/// Explicit numeric values fix each state's integer code.
	/// </summary>
	public enum EventType:int{done = 0,progress = 1,cancel = 2, cancelled = 3,error = 4};
	#endregion


	public bool cancel;
	public string text;
	public string errorText;
	public GetTextEventArgs.EventType type;
	/// <summary>
	/// None of the constructors set sender.
	/// </summary>
	public object sender;

	#region GetTextEventArgs constructors
	public GetTextEventArgs(GetTextEventArgs.EventType argType)
	{
		type = argType;
		cancel = false;
		text = "";
		errorText = "";
	}
	public GetTextEventArgs(GetTextEventArgs.EventType argType, string argErrorMessage)
	{
		type = argType;
		cancel = false;
		text = "";
		errorText = argErrorMessage;
	}

	/// <summary>
	/// Supplying text alone marks the result as done.
	/// </summary>
	public GetTextEventArgs(string argText)
	{
		type = GetTextEventArgs.EventType.done;
		cancel = false;
		text = argText;
		errorText = "";
	}
	#endregion GetTextEventArgs constructors
}
#endregion GetTextEventArgs


#region ConversionProgressArgs
public class ConversionProgressArgs:System.EventArgs
{
	public enum ConvProgType:int{progress = 0, error, done};
	public bool Cancel = false;

	public int trackNo;
	public int mbSoFar;
	public int mbTotal;
	public ConversionProgressArgs.ConvProgType type;
	public string msg;
	public object sender;

	/// <summary>
	/// Always starts as a progress event with an empty message.
	/// </summary>
	public ConversionProgressArgs(object argSender,int argTrackNo,int argMbSoFar,int argMbTotal)
	{
		trackNo = argTrackNo;
		sender = argSender;
		mbSoFar = argMbSoFar;
		mbTotal = argMbTotal;
		type = ConversionProgressArgs.ConvProgType.progress;
		msg = "";
	}
}
#endregion ConversionProgressArgs

#region BurnProgressArgs
public class BurnProgressArgs:System.EventArgs
{
	public enum ProgressType:int{progress = 0, error, done};
	public enum BurnPhase:int{Write = 0, Finalize};

	public int soFar;
	public int max;
	public BurnProgressArgs.BurnPhase phase;
	public BurnProgressArgs.ProgressType type;
	public string msg;
	public object sender;

	/// <summary>
	/// CDWriter reads this after raising progress and stops writing when it is true.
	/// </summary>
	public bool Cancel = false;

	public BurnProgressArgs(BurnProgressArgs.ProgressType argType, object argSender, int argSoFar,int argMax)
	{
		sender = argSender;
		soFar = argSoFar;
		max = argMax;
		type = argType;
		msg = "";
	}
	
	/// <summary>
	/// Sets max to 100; msg stays null, and phase defaults to Write because Write is 0.
	/// </summary>
	public BurnProgressArgs()
	{
		this.type = BurnProgressArgs.ProgressType.progress;
		max = 100;
	}
}
#endregion BurnProgressArgs
}
