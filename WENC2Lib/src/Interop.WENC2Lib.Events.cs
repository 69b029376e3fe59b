namespace WENC2Lib
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The control's dispatch interface. The type library is not at hand, so this IID is a placeholder
	/// of this project; the DispIds of the four properties are the ones AxWEnc2 declares.
	/// </summary>
	[ComImport, Guid("155D66A2-F906-470F-A534-3DBBEBA192C7"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
	public interface _DWEnc2
	{
		[DispId(1)]
		int Bitrate { [DispId(1)] get; [DispId(1)] set; }

		[DispId(2)]
		string Infile { [DispId(2)] get; [DispId(2)] set; }

		[DispId(3)]
		string Outfile { [DispId(3)] get; [DispId(3)] set; }

		[DispId(4)]
		string Key { [DispId(4)] get; [DispId(4)] set; }

		[DispId(5)]
		void Encode();

		[DispId(6)]
		void Stop();

		[DispId(-552)]
		void AboutBox();
	}

	/// <summary>
	/// The control's event interface; its IID is the one the event provider's Init looks up.
	/// </summary>
	[ComImport, Guid("8FA0E64D-3E1F-41F1-9444-24FF7660B67F"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
	public interface _DWEnc2Events
	{
		[DispId(1)]
		void PercentDone(double nPercent);
	}

	public delegate void _DWEnc2Events_PercentDoneEventHandler(double nPercent);

	/// <summary>
	/// The runtime creates _DWEnc2Events_EventProvider when a handler is added through this interface.
	/// </summary>
	[ComEventInterface(typeof(_DWEnc2Events), typeof(_DWEnc2Events_EventProvider)), ComVisible(false)]
	public interface _DWEnc2Events_Event
	{
		event _DWEnc2Events_PercentDoneEventHandler PercentDone;
	}

	/// <summary>
	/// One sink per handler: the connection point calls PercentDone, which calls the handler.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	internal sealed class _DWEnc2Events_SinkHelper : _DWEnc2Events
	{
		public int m_dwCookie = 0;

		public _DWEnc2Events_PercentDoneEventHandler m_PercentDoneDelegate = null;

		public void PercentDone(double nPercent)
		{
			if (this.m_PercentDoneDelegate != null)
			{
				this.m_PercentDoneDelegate(nPercent);
			}
		}
	}

	internal sealed partial class _DWEnc2Events_EventProvider
	{
		/// <summary>
		/// Unadvises every sink still held and releases the connection point; called by Dispose.
		/// </summary>
		public void Finalize()
		{
			lock (this)
			{
				try
				{
					if (this.m_ConnectionPoint != null)
					{
						foreach (_DWEnc2Events_SinkHelper sinkHelper in this.m_aEventSinkHelpers)
						{
							this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
						}
						Marshal.ReleaseComObject(this.m_ConnectionPoint);
						this.m_ConnectionPoint = null;
						this.m_aEventSinkHelpers = null;
					}
				}
				catch (Exception)
				{
				}
			}
		}
	}
}
