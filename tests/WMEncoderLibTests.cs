/*
 * Checks that the encoder interop keeps dispatch ids on redeclared interface members, and that
 * AudioUtils.OnStateChange sets its private static bDone flag, read here by reflection.
 */
using System.Reflection;
using System.Runtime.InteropServices;
using iYakGui.Utils;
using WMEncoderLib;
using Xunit;

public class WMEncoderLibTests
{
	[Fact]
	public void RedeclaredMembersKeepTheirBaseDispIds()
	{
		foreach (MemberInfo member in typeof(IWMEncDataViewCollection).GetMembers())
		{
			// GetMember takes the first match by name, so each base member needs a same-named
			// member on the derived interface.
			MemberInfo redeclared = typeof(IWMEncPostViewCollection).GetMember(member.Name)[0];
			Assert.Equal(member.GetCustomAttribute<DispIdAttribute>().Value, redeclared.GetCustomAttribute<DispIdAttribute>().Value);
		}
	}

	[Fact]
	public void OnStateChangeEndsTheIdleLoopWhenTheEncoderStops()
	{
		FieldInfo done = typeof(AudioUtils).GetField("bDone", BindingFlags.NonPublic | BindingFlags.Static);
		// The stopped state sets the flag, the running state leaves it set, and state 0 clears it.
		AudioUtils.OnStateChange(WMENC_ENCODER_STATE.WMENC_ENCODER_STOPPED);
		Assert.True((bool)done.GetValue(null));
		AudioUtils.OnStateChange(WMENC_ENCODER_STATE.WMENC_ENCODER_RUNNING);
		Assert.True((bool)done.GetValue(null));
		AudioUtils.OnStateChange((WMENC_ENCODER_STATE)0);
		Assert.False((bool)done.GetValue(null));
	}
}
