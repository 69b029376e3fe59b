/*
 * Wraps a COM ActiveX encoder control in a Windows Forms AxHost so .NET code can set its
 * properties, call its methods and receive its progress event. The AxHost base calls
 * AttachInterfaces to store the control's interface in ocx, and every property and method forwards
 * to it. CreateSink connects an event multicaster to the control's _DWEnc2Events connection point,
 * and DetachSink disconnects it. RaiseOnPercentDone fires PercentDone for subscribers. Exceptions
 * in these hooks are reported through Debug.Fail rather than thrown.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using WENC2Lib;

namespace AxWENC2Lib
{
	/// <summary>
	/// ActiveX Control Container for _DWEnc2 (C#)
	/// </summary>
	[
	DefaultEvent("PercentDone"),
	DesignTimeVisible(true),
	AxHost.Clsid("{31a9f6ee-1e47-452c-8e05-f7d5f125592e}")
	]
	public class AxWEnc2 : AxHost
	{
		/// <summary>
		/// Stays null until AttachInterfaces casts the control successfully, so each member checks
		/// it before forwarding.
		/// </summary>
		private _DWEnc2			ocx = null;
		private AxWEnc2EventMulticaster eventMulticaster;
		private ConnectionPointCookie	cookie;

		/// <summary>
		/// Contructor of class.
		/// </summary>
		public AxWEnc2() :
			base("31a9f6ee-1e47-452c-8e05-f7d5f125592e")
		{
			// Registers AboutBox with AxHost so the designer's About command can show the
			// control's own box.
			SetAboutBoxDelegate(new AboutBoxDelegate(AboutBox));
		}

		/// <summary>
		/// DispId matches the COM dispatch member, and Hidden keeps the value out of
		/// designer-generated form code.
		/// </summary>
		[DispId(1), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int Bitrate
		{
			get
			{
				// Throwing here gives callers a clear error instead of a NullReferenceException
				// when the control is not created yet.
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException(
						"Bitrate", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.Bitrate;
			}
			set
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException(
						"Bitrate", AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.Bitrate = value;
			}
		}

		[DispId(2), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string Infile
		{
			get
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException(
						"Infile", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.Infile;
			}
			set
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException(
						"Infile", AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.Infile = value;
			}
		}

		[DispId(3), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string Outfile
		{
			get
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException(
						"Outfile", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.Outfile;
			}
			set
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException(
						"Outfile", AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.Outfile = value;
			}
		}

		[DispId(4), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string Key
		{
			get
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException(
						"Key", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.Key;
			}
			set
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException(
						"Key", AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.Key = value;
			}
		}
  
		/// <summary>
		/// (PercentDone)
		/// </summary>
		public event _DWEnc2Events_PercentDoneEventHandler PercentDone;

		public virtual void AboutBox()
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException(
					"AboutBox", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.AboutBox();
		}

		public virtual void Encode()
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException(
					"Encode", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.Encode();
		}

		public virtual void Stop()
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException(
					"Stop", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.Stop();
		}

		
		
		/// <summary>
		/// Creates connection points
		/// </summary>
		protected override void CreateSink()
		{
			try 
			{
				// The multicaster receives this wrapper so that incoming COM events can be routed
				// back to it.
				eventMulticaster = new AxWEnc2EventMulticaster(this);
				// The cookie is kept so that DetachSink can later disconnect this same sink.
				cookie = new ConnectionPointCookie(ocx, 
					eventMulticaster, typeof(_DWEnc2Events));
			}
			catch (Exception e) 
			{
				// Debug.Fail reports only in debug builds, so in a release build a failed hookup
				// is silent and no events arrive.
				Debug.Fail(e.ToString());
			}
		}

		protected override void DetachSink()
		{
			try 
			{
				cookie.Disconnect();
			}
			catch (Exception e) 
			{
				Debug.Fail(e.ToString());
			}
		}

		protected override void AttachInterfaces()
		{
			try 
			{
				// If the object does not implement _DWEnc2, the cast throws, the exception is
				// caught, and ocx stays null.
				ocx = (_DWEnc2) GetOcx();
			}
			catch (Exception e) 
			{
				Debug.Fail(e.ToString());
			}
		}
		internal void RaiseOnPercentDone(object sender, _DWEnc2Events_PercentDoneEvent e)
		{
			// With no subscribers the event delegate is null, so this check skips the call.
			if (PercentDone != null)
				PercentDone(sender, e);
		}
	}
  
	/// <summary>
	/// _DWEnc2Events_PercentDoneEvent
	/// </summary>
	public class _DWEnc2Events_PercentDoneEvent
	{
		public double nPercent;

		public _DWEnc2Events_PercentDoneEvent(double nPercent)
		{
			this.nPercent = nPercent;
		}
	}

	public delegate void _DWEnc2Events_PercentDoneEventHandler(object sender, _DWEnc2Events_PercentDoneEvent e);
}
