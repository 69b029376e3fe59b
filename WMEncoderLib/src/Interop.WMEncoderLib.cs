/*
 * Declares late-bound COM interface wrappers that managed code uses to read encoder input names,
 * network client statistics, output statistics and plug-in descriptions, and to manage a
 * collection of data views. No member has a body. Each is marked InternalCall with runtime code
 * type, so the CLR forwards every call to the COM object the interface was cast from. Every
 * interface is dispatchable, so a call can bind either through its vtable slot or through the
 * DispId shown. IWMEncNetConnectionStats2 and IWMEncOutputStats2 redeclare each inherited member
 * with new, in the base's order, because a COM interface's vtable repeats its parent's slots and
 * .NET interface inheritance does not lay them out.
 */
namespace WMEncoderLib
{
	using System;
	using System.Collections;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	/// <summary>
	/// A collection of strings read by position. Item carries DispId 0 and is named by
	/// DefaultMember("Item"), which makes it the default member, so late-bound callers can index
	/// the object directly.
	/// </summary>
	[ComImport, DefaultMember("Item"), Guid("AAFDE109-EB40-47BC-96C3-B4FBF52A568D"), TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	public interface IWMEncInputCollection : IEnumerable
	{
		/// <summary>
		/// Returns the entry at lIndex as a BStr, which the marshaler converts to a managed string.
		/// </summary>
		[DispId(0)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		string Item([In] int lIndex);

		/// <summary>
		/// length (DispId 9) and Count (DispId 10) are separate vtable slots. Both must stay
		/// declared, in this order, so that GetEnumerator keeps its position after them.
		/// </summary>
		[DispId(9)]
		int length
		{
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
		/// DispId -4 is the standard new-enum member. The custom marshaler wraps the returned
		/// IEnumVARIANT as an IEnumerator, and that is what lets foreach walk the collection.
		/// FRestricted hides the member from languages that honour that flag.
		/// </summary>
		[DispId(-4)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		new IEnumerator GetEnumerator();
	}

	/// <summary>
	/// Client statistics. ClientCount says how many clients there are, and get_ClientInfo reads one
	/// of them by index.
	/// </summary>
	[ComImport, Guid("632B6083-BBC6-11D2-A329-006097C4E476"), TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	public interface IWMEncNetConnectionStats
	{
		[DispId(1260)]
		int ClientCount
		{
			[DispId(1260)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
		}

		/// <summary>
		/// Declared as a method rather than a property because it yields two results: the BStr
		/// return value, and a WMENC_BROADCAST_PROTOCOL value written through pProtocol.
		/// </summary>
		[DispId(1261)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		string get_ClientInfo([In] int lIndex, out WMENC_BROADCAST_PROTOCOL pProtocol);
	}

	/// <summary>
	/// Extends the base interface by adding HostURL. The two inherited members are repeated first
	/// so that the new getter lands in the slot after them.
	/// </summary>
	[ComImport, Guid("52350A39-5581-4B7B-A65A-F37848F2C0F6"), TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	public interface IWMEncNetConnectionStats2 : IWMEncNetConnectionStats
	{
		[DispId(1260)]
		new int ClientCount
		{
			[DispId(1260)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
		}

		/// <summary>
		/// Uses the same DispIds as the base (1260 and 1261), so late-bound callers reach the same
		/// member through either interface.
		/// </summary>
		[DispId(1261)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		new string get_ClientInfo([In] int lIndex, out WMENC_BROADCAST_PROTOCOL pProtocol);

		/// <summary>
		/// The only addition in this version, at DispId 1262, returning a BStr.
		/// </summary>
		[DispId(1262)]
		string HostURL
		{
			[DispId(1262)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
		}
	}

	/// <summary>
	/// Read-only encoding statistics: four 64-bit counters surfaced as decimal, followed by six int
	/// rates.
	/// </summary>
	[ComImport, Guid("2BE53BA6-B726-11D2-A8EB-006097C4E476"), TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	public interface IWMEncOutputStats
	{
		/// <summary>
		/// WMENC_LONGLONG values are marshaled as a COM CURRENCY, which is a 64-bit integer read as
		/// fixed point with four decimal places. The decimal carries that scaling, so a stored
		/// 1230000 comes out as 123.
		/// </summary>
		[DispId(1270)]
		[ComAliasName("WMEncoderLib.WMENC_LONGLONG")]
		decimal SampleCount
		{
			[DispId(1270)]
			[return: MarshalAs(UnmanagedType.Currency), ComAliasName("WMEncoderLib.WMENC_LONGLONG")]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
		}

		[DispId(1271)]
		[ComAliasName("WMEncoderLib.WMENC_LONGLONG")]
		decimal ByteCount
		{
			[DispId(1271)]
			[return: MarshalAs(UnmanagedType.Currency), ComAliasName("WMEncoderLib.WMENC_LONGLONG")]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
		}

		[ComAliasName("WMEncoderLib.WMENC_LONGLONG"), DispId(1272)]
		decimal DroppedSampleCount
		{
			[DispId(1272)]
			[return: MarshalAs(UnmanagedType.Currency), ComAliasName("WMEncoderLib.WMENC_LONGLONG")]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
		}

		[ComAliasName("WMEncoderLib.WMENC_LONGLONG"), DispId(1273)]
		decimal DroppedByteCount
		{
			[DispId(1273)]
			[return: MarshalAs(UnmanagedType.Currency), ComAliasName("WMEncoderLib.WMENC_LONGLONG")]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
		}

		/// <summary>
		/// The Current, Average and Expected values for bitrate, then for sample rate, take DispIds
		/// 1274 to 1279 in that order. Keep the declaration order, because it fixes the vtable
		/// slots independently of the DispIds.
		/// </summary>
		[DispId(1274)]
		int CurrentBitrate
		{
			[DispId(1274)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
		}

		[DispId(1275)]
		int AverageBitrate
		{
			[DispId(1275)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
		}

		[DispId(1276)]
		int ExpectedBitrate
		{
			[DispId(1276)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
		}

		[DispId(1277)]
		int CurrentSampleRate
		{
			[DispId(1277)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
		}

		[DispId(1278)]
		int AverageSampleRate
		{
			[DispId(1278)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
		}

		[DispId(1279)]
		int ExpectedSampleRate
		{
			[DispId(1279)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
		}
	}

	/// <summary>
	/// Repeats all ten IWMEncOutputStats members (DispIds 1270 to 1279) before adding the Property
	/// indexer, which must stay last so that it occupies the new slot.
	/// </summary>
	[ComImport, Guid("18DB3000-FFEA-4363-80C5-818AF417BC84"), TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	public interface IWMEncOutputStats2 : IWMEncOutputStats
	{
		[DispId(1270)]
		[ComAliasName("WMEncoderLib.WMENC_LONGLONG")]
		new decimal SampleCount
		{
			// The attribute order here differs from the base but has no effect. What must match is
			// the DispId and the Currency marshaling.
			[return: ComAliasName("WMEncoderLib.WMENC_LONGLONG"), MarshalAs(UnmanagedType.Currency)]
			[DispId(1270)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
		}

		[DispId(1271)]
		[ComAliasName("WMEncoderLib.WMENC_LONGLONG")]
		new decimal ByteCount
		{
			[return: MarshalAs(UnmanagedType.Currency), ComAliasName("WMEncoderLib.WMENC_LONGLONG")]
			[DispId(1271)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
		}

		[DispId(1272)]
		[ComAliasName("WMEncoderLib.WMENC_LONGLONG")]
		new decimal DroppedSampleCount
		{
			[return: ComAliasName("WMEncoderLib.WMENC_LONGLONG"), MarshalAs(UnmanagedType.Currency)]
			[DispId(1272)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
		}

		[ComAliasName("WMEncoderLib.WMENC_LONGLONG"), DispId(1273)]
		new decimal DroppedByteCount
		{
			[DispId(1273)]
			[return: MarshalAs(UnmanagedType.Currency), ComAliasName("WMEncoderLib.WMENC_LONGLONG")]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
		}

		[DispId(1274)]
		new int CurrentBitrate
		{
			[DispId(1274)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
		}

		[DispId(1275)]
		new int AverageBitrate
		{
			[DispId(1275)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
		}

		[DispId(1276)]
		new int ExpectedBitrate
		{
			[DispId(1276)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
		}

		[DispId(1277)]
		new int CurrentSampleRate
		{
			[DispId(1277)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
		}

		[DispId(1278)]
		new int AverageSampleRate
		{
			[DispId(1278)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
		}

		[DispId(1279)]
		new int ExpectedSampleRate
		{
			[DispId(1279)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
		}

		/// <summary>
		/// A named indexer exposed to COM as Property. The string key goes out as a BStr, and the
		/// result comes back as a VARIANT (UnmanagedType.Struct on object), so callers receive a
		/// boxed value and must cast it.
		/// </summary>
		[DispId(1283)]
		[IndexerName("Property")]
		object this[[In, MarshalAs(UnmanagedType.BStr)] string bstrProperty]
		{
			[DispId(1283)]
			[return: MarshalAs(UnmanagedType.Struct)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		    get;
		}
	}

	/// <summary>
	/// Read-only description of one plug-in, plus an indexed list of strings read through Count and
	/// the default member Item.
	/// </summary>
	[ComImport, Guid("5AE18C53-DB2E-11D2-A34A-006097C4E476"), TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), DefaultMember("Item")]
	public interface IWMEncPluginInfo
	{
		[DispId(700)]
		string SchemeType
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(700)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
		}

		[DispId(701)]
		string CLSID
		{
			[DispId(701)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
		}

		[DispId(702)]
		string Name
		{
			[DispId(702)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
		}

		[DispId(703)]
		WMENC_SOURCE_TYPE MediaType
		{
			[DispId(703)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
		}

		[DispId(704)]
		WMENC_PLUGIN_TYPE PluginType
		{
			[DispId(704)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
		}

		[DispId(705)]
		string Copyright
		{
			[DispId(705)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(706)]
		string InfoURL
		{
			[DispId(706)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
		}

		[DispId(707)]
		bool Resources
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(707)]
			get;
		}

		/// <summary>
		/// DispIds here are not in declaration order (712 before 708, and 714 before 713). The
		/// vtable follows declaration order, so reordering these members to sort them by DispId
		/// would send early-bound calls to the wrong slots.
		/// </summary>
		[DispId(712)]
		bool Exclusive
		{
			[DispId(712)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
		}

		[DispId(708)]
		bool PropertyPage
		{
			[DispId(708)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
		}

		/// <summary>
		/// Marshaled as a 16-bit short, unlike the bool and enum properties around it.
		/// </summary>
		[DispId(714)]
		short TransformFlags
		{
			[DispId(714)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
		}

		[DispId(713)]
		bool Hidden
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(713)]
			get;
		}

		/// <summary>
		/// Count and Item together index a list of strings. Item, at DispId 0, is the default
		/// member named by DefaultMember("Item").
		/// </summary>
		[DispId(10)]
		int Count
		{
			[DispId(10)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
		}

		[DispId(0)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string Item([In] int lIndex);
	}

	/// <summary>
	/// A collection of data-view objects passed as raw IUnknown. It derives from
	/// IWMEncDataViewCollection and redeclares the members it shares with that interface using new.
	/// </summary>
	[ComImport, Guid("2B712593-B68C-40DC-80C3-4124BEA9216A"), DefaultMember("Item"), TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	public interface IWMEncPostViewCollection : IWMEncDataViewCollection
	{
		[DispId(9)]
		new int length
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(9)]
			get;
		}

		[DispId(10)]
		new int Count
		{
			[DispId(10)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
		}

		/// <summary>
		/// Unlike the string collections, Item returns an int and hands the view back through an
		/// out parameter marshaled as IUnknown. Callers therefore receive an untyped object and
		/// must cast it to whichever view interface they need.
		/// </summary>
		[DispId(0)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		int Item([In] int Index, [MarshalAs(UnmanagedType.IUnknown)] out object ppDataView);

		/// <summary>
		/// Adds a view passed as IUnknown and returns an int.
		/// </summary>
		[DispId(170)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		new int Add([In, MarshalAs(UnmanagedType.IUnknown)] object pDataView);

		/// <summary>
		/// Removes one entry identified by lStreamCookie. RemoveAll, below, clears every entry.
		/// </summary>
		[DispId(171)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		new void Remove([In] int lStreamCookie);

		[DispId(172)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		new void RemoveAll();

		/// <summary>
		/// The only writable property in this file. Its getter and setter occupy two consecutive
		/// slots, getter first, and the setter passes its value in by value ([param: In]).
		/// </summary>
		[DispId(173)]
		new int ViewBandwidth
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(173)]
			get;
			[param: In]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(173)]
			set;
		}
	}
}
