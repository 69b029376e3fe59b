/*
 * Exercises the licence checks, the trial countdown and the encoder check against a private
 * registry store. Each test first deletes its key tree so it starts with no stored values.
 */
using System;
using System.IO;
using iYakGui.Auxillary;
using iYakGui.Utils;
using Microsoft.Win32;
using Xunit;

/// <summary>
/// Mono keeps Registry.LocalMachine in the folder MONO_REGISTRY_PATH names, read at its first use:
/// these tests point it at a temp folder, never at the machine's own store.
/// </summary>
public class RegistryTests
{
	/// <summary>
	/// A static constructor runs before any test in the class touches Registry, and the store path
	/// must be set before that first use.
	/// </summary>
	static RegistryTests()
	{
		string store = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
		Directory.CreateDirectory(store);
		Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", store);
	}

	[Fact]
	public void LicenceRefusesKeysThatAreNotReal()
	{
		Utility utility = new Utility();
		// Passing false means no exception when the tree is already absent.
		Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\EvvevioSoftwareLLC", false);
		Assert.False(utility.CheckKeyLegit("123456789012345"));
		Assert.False(utility.RegMe("123456789012345"));
		Assert.False(new LicTool().IsKeyLegit("12345678901234"));
		// These keys may be refused with false or rejected with an iYakException that carries a
		// message for the user; either counts as refusal.
		foreach (string key in new[] { "1234567ABCDEFGHabcdefgh0123=", "1234567not base64!!" })
		{
			try
			{
				Assert.False(utility.RegMe(key));
			}
			catch (iYakException e)
			{
				Assert.False(string.IsNullOrEmpty(e.UserMessage));
			}
		}
		// After the refusals nothing is stored: CheckLegit stays false and there is no
		// licenseString value.
		Assert.False(utility.CheckLegit());
		Assert.Null(Utility.GetKey("EvvevioSoftwareLLC", "iYak1.0").GetValue("licenseString"));
	}

	[Fact]
	public void TrialCountsThirtyDaysFromTheStoredInstallDay()
	{
		Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\WinCll", false);
		// With no stored day, -1 comes back.
		Assert.Equal(-1, Utility.GetDaysLeft());
		RegistryKey key = Utility.GetKey("WinCll", "SystemClass");
		// ToFileTime counts 100-ns ticks since 1601, so dividing by 10,000,000 and by 86,400 gives
		// a day number; a day ten days ago leaves 30 - 10 = 20.
		key.SetValue("Device0", DateTime.Now.AddDays(-10).ToFileTime() / 10000000 / 86400);
		Assert.Equal(20, Utility.GetDaysLeft());
		// Forty days ago gives 30 - 40 = -10, which is at most zero.
		key.SetValue("Device0", DateTime.Now.AddDays(-40).ToFileTime() / 10000000 / 86400);
		Assert.True(Utility.GetDaysLeft() <= 0);
	}

	[Fact]
	public void HasWMEncoderOnlyForVersionNine()
	{
		const string encoder = @"SOFTWARE\Microsoft\Windows Media\Encoder";
		Registry.LocalMachine.DeleteSubKeyTree(encoder, false);
		Assert.False(Utility.HasWMEncoder());
		// A version starting with 8 is refused, and one starting with 9 is accepted.
		Registry.LocalMachine.CreateSubKey(encoder).SetValue("Version", "8.0.0.4477");
		Assert.False(Utility.HasWMEncoder());
		Registry.LocalMachine.CreateSubKey(encoder).SetValue("Version", "9.00.00.2980");
		Assert.True(Utility.HasWMEncoder());
	}
}
