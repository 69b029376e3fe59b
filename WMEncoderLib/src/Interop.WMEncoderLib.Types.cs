/*
 * Declares the encoder's state, broadcast-protocol, source-type and plugin-type enums, and a set
 * of COM dispatch interfaces for the encoder objects. Only IWMEncDataViewCollection has members.
 * Each of its members carries a DispId, and its accessors are marked as runtime-implemented, so
 * every call is routed through COM to the object behind the reference. The other interfaces can be
 * held, passed and cast, but nothing can be invoked through them.
 */
namespace WMEncoderLib
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The enums take their values from the encoder's type library. The type library is not at hand
	/// for the interfaces below: their IIDs are placeholders of this project, and those that nothing
	/// calls are declared without members.
	/// </summary>
	public enum WMENC_ENCODER_STATE
	{
		/// <summary>
		/// Numbering starts at 1, so default(WMENC_ENCODER_STATE), which is 0, matches no named
		/// state.
		/// </summary>
		WMENC_ENCODER_STARTING = 1,
		WMENC_ENCODER_RUNNING = 2,
		WMENC_ENCODER_PAUSED = 3,
		WMENC_ENCODER_STOPPING = 4,
		WMENC_ENCODER_STOPPED = 5,
		WMENC_ENCODER_END_PREPROCESS = 6,
		WMENC_ENCODER_PAUSING = 7
	}

	public enum WMENC_BROADCAST_PROTOCOL
	{
		WMENC_PROTOCOL_HTTP = 1,
		WMENC_PROTOCOL_PUSH_DISTRIBUTION = 2
	}

	public enum WMENC_SOURCE_TYPE
	{
		/// <summary>
		/// Each value is a separate bit, so a combination such as WMENC_AUDIO | WMENC_VIDEO (3)
		/// equals no single named member.
		/// </summary>
		WMENC_AUDIO = 1,
		WMENC_VIDEO = 2,
		WMENC_SCRIPT = 4,
		WMENC_FILETRANSFER = 8
	}

	public enum WMENC_PLUGIN_TYPE
	{
		WMENC_PLUGIN_SOURCE = 1,
		WMENC_PLUGIN_TRANSFORM = 2,
		WMENC_PLUGIN_DEVICECONTROL = 3
	}

	[ComImport, Guid("BE2B491A-B7E4-47C0-AB96-ACAB971BDB71"), TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	public interface IWMEncDataViewCollection
	{
		/// <summary>
		/// length and Count are separate read-only properties with their own DispIds (9 and 10), so
		/// each is a distinct dispatch call.
		/// </summary>
		[DispId(9)]
		int length
		{
			// InternalCall with MethodCodeType.Runtime gives the accessor no managed body; on this
			// ComImport interface the runtime's COM interop carries out the call.
			[DispId(9)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
		}

		[DispId(10)]
		int Count
		{
			[DispId(10)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
		}

		/// <summary>
		/// The argument is marshalled as an IUnknown pointer, so any COM object may be passed, and
		/// the int result comes back from the COM object.
		/// </summary>
		[DispId(170)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		int Add([In, MarshalAs(UnmanagedType.IUnknown)] object pDataView);

		[DispId(171)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void Remove([In] int lStreamCookie);

		[DispId(172)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void RemoveAll();

		[DispId(173)]
		int ViewBandwidth
		{
			[DispId(173)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
			// The In attribute applies to the setter's implicit value parameter, which is
			// marshalled only into the call.
			[param: In]
			[DispId(173)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			set;
		}
	}

	/// <summary>
	/// With no members declared, a reference of this type can only be stored, passed, compared or
	/// cast to another interface.
	/// </summary>
	[ComImport, Guid("18F29ED9-7C87-4F0C-9A4D-72C83E22D1C5"), TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	public interface WMEncoder
	{
	}

	[ComImport, Guid("2582637C-C88C-4708-AF47-956898FE3CBF"), TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	public interface IWMEncSourceGroupCollection
	{
	}

	[ComImport, Guid("4336B6D9-FAB9-4BFE-BBC6-35537EFC9FB8"), TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	public interface IWMEncSourceGroup
	{
	}

	[ComImport, Guid("540BAB07-62B4-4F7C-B5CA-F0DC4B5B61A2"), TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	public interface IWMEncSource
	{
	}

	[ComImport, Guid("DBFC842B-4654-48BD-8E72-765A5B861C85"), TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	public interface IWMEncFile
	{
	}

	[ComImport, Guid("F3C964FC-94BA-452A-9743-1BBFDADFDA04"), TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	public interface IWMEncProfileCollection
	{
	}

	[ComImport, Guid("A697EB6B-041B-48E2-B77D-7E884A13A7FA"), TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	public interface IWMEncDisplayInfo
	{
	}
}
