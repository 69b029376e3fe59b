/*
 * Checks the ActiveX wrapper's behaviour without a live control.
 */
using System;
using System.Windows.Forms;
using AxWENC2Lib;
using WENC2Lib;
using Xunit;

[Collection("WinForms")]
public class AxWENC2LibTests
{
	[Fact]
	public void MembersThrowUntilTheControlExists()
	{
		AxWEnc2 control = new AxWEnc2();
		// No ActiveX instance has been created yet, so gets, sets and method calls all throw.
		Assert.Throws<AxHost.InvalidActiveXStateException>(() => control.Bitrate);
		Assert.Throws<AxHost.InvalidActiveXStateException>(() => control.Infile = "in.wav");
		Assert.Throws<AxHost.InvalidActiveXStateException>(() => control.Encode());
	}

	[Fact]
	public void PercentDoneReachesTheControlsHandlers()
	{
		AxWEnc2 control = new AxWEnc2();
		object sender = null;
		double percent = 0;
		control.PercentDone += (o, e) => { sender = o; percent = e.nPercent; };
		// The multicaster raises the control's PercentDone with the control as sender and the
		// value in nPercent.
		new AxWEnc2EventMulticaster(control).PercentDone(37.5);
		Assert.Same(control, sender);
		Assert.Equal(37.5, percent);
	}
}
