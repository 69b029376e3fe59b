/*
 * Checks the event provider for the encoder control's COM events by handing it a fake connection
 * point container. Adding a handler must find the connection point and advise a sink. Removing a
 * handler or disposing the provider must unadvise by the cookie handed out at Advise.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using WENC2Lib;
using Xunit;

#pragma warning disable 618
/// <summary>
/// The UCOM interfaces are marked obsolete, so warning 618 is switched off for this class.
/// </summary>
public class WENC2LibTests
{
	/// <summary>
	/// The control's side: a connection point container with one connection point.
	/// </summary>
	private class ConnectionPoint : UCOMIConnectionPointContainer, UCOMIConnectionPoint
	{
		/// <summary>
		/// Records the interface id that was asked for, so the test can check the provider
		/// requested the events interface.
		/// </summary>
		public Guid Interface;
		public List<object> Sinks = new List<object>();
		public List<int> Unadvised = new List<int>();

		public void FindConnectionPoint(ref Guid riid, out UCOMIConnectionPoint ppCP) { Interface = riid; ppCP = this; }
		/// <summary>
		/// Cookies are 100 plus the sink count, so the first sink gets 101 and the second 102.
		/// </summary>
		public void Advise(object pUnkSink, out int pdwCookie) { Sinks.Add(pUnkSink); pdwCookie = 100 + Sinks.Count; }
		public void Unadvise(int dwCookie) { Unadvised.Add(dwCookie); }
		public void EnumConnectionPoints(out UCOMIEnumConnectionPoints ppEnum) { throw new NotSupportedException(); }
		public void GetConnectionInterface(out Guid pIID) { throw new NotSupportedException(); }
		public void GetConnectionPointContainer(out UCOMIConnectionPointContainer ppCPC) { throw new NotSupportedException(); }
		public void EnumConnections(out UCOMIEnumConnections ppEnum) { throw new NotSupportedException(); }
	}

	[Fact]
	public void EventProviderAdvisesOneSinkPerHandler()
	{
		ConnectionPoint control = new ConnectionPoint();
		// The provider type is read from the ComEventInterface attribute and built with the
		// container as its argument.
		Type providerType = typeof(_DWEnc2Events_Event).GetCustomAttribute<ComEventInterfaceAttribute>().EventProvider;
		_DWEnc2Events_Event provider = (_DWEnc2Events_Event)Activator.CreateInstance(providerType, control);
		double first = 0, second = 0;
		_DWEnc2Events_PercentDoneEventHandler firstHandler = p => first = p;
		provider.PercentDone += firstHandler;
		provider.PercentDone += p => second = p;

		Assert.Equal(typeof(_DWEnc2Events).GUID, control.Interface);
		// Two handlers give two separate sinks, not one shared sink.
		Assert.Equal(2, control.Sinks.Count);
		((_DWEnc2Events)control.Sinks[0]).PercentDone(12.5);
		// Calling only the first sink reaches only the first handler, leaving second at 0.
		Assert.Equal(12.5, first);
		Assert.Equal(0, second);

		// Removing the first handler unadvises cookie 101 alone; Dispose then unadvises the
		// remaining 102.
		provider.PercentDone -= firstHandler;
		Assert.Equal(new[] { 101 }, control.Unadvised);
		((IDisposable)provider).Dispose();
		Assert.Equal(new[] { 101, 102 }, control.Unadvised);
	}
}
