/*
 * Tests CDWriter against a StandInDrive. Before each test, the static AudioCDWriter2Class.Drives
 * list is cleared and refilled with a fresh drive, a new temp folder is made, and every
 * BurnProgressArgs is recorded. Disposing the fixture disposes the writer and deletes the folder.
 * Tests change the drive's MediaType and Status fields to produce each disc state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using iYakGui.Auxillary;
using iYakGui.Utils;
using iYakGui.Utils.DataSet;
using NCTAUDIOCDWRITER2Lib;
using Xunit;

public class CDWriterTests : IDisposable
{
	private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
	private readonly StandInDrive drive = new StandInDrive();
	private readonly CDWriter writer;
	private readonly List<BurnProgressArgs> events = new List<BurnProgressArgs>();

	public CDWriterTests()
	{
		Directory.CreateDirectory(folder);
		// Drives is static and shared, so it is emptied first; the test's drive then becomes drive
		// number 1.
		AudioCDWriter2Class.Drives.Clear();
		AudioCDWriter2Class.Drives.Add(drive);
		writer = new CDWriter();
		writer.SetDefaults(1, 4, false);
		writer.OnBurnProgress += (o, e) => events.Add(e);
	}

	public void Dispose()
	{
		writer.Dispose();
		Directory.Delete(folder, true);
	}

	/// <summary>
	/// Writes a 44-byte-header PCM WAV holding a tenth of a second of silence. For example, 44100
	/// Hz stereo gives 44100 * 2 * 2 / 10 = 17640 data bytes and a RIFF size of 17676.
	/// </summary>
	private string Wav(string name, int samplesPerSec, short channels)
	{
		string path = Path.Combine(folder, name);
		using (BinaryWriter w = new BinaryWriter(File.Create(path)))
		{
			int data = samplesPerSec * channels * 2 / 10;
			// "WAVEfmt " supplies both the WAVE form id and the fmt chunk id; each ASCII char is
			// written as one byte.
			w.Write("RIFF".ToCharArray()); w.Write(36 + data); w.Write("WAVEfmt ".ToCharArray());
			w.Write(16); w.Write((short)1); w.Write(channels); w.Write(samplesPerSec);
			w.Write(samplesPerSec * channels * 2); w.Write((short)(channels * 2)); w.Write((short)16);
			w.Write("data".ToCharArray()); w.Write(data); w.Write(new byte[data]);
		}
		return path;
	}

	[Fact]
	public void BurnerListNamesEachDrive()
	{
		StandInDrive second = new StandInDrive();
		second.Letter = "E:"; second.Vendor = "Other"; second.Model = "Writer 2"; second.MaxWriteSpeed = 24;
		AudioCDWriter2Class.Drives.Add(second);
		tdsBurners burners = writer.GetBurnerList();
		Assert.Equal(2, writer.DriveCount());
		Assert.Equal(2, burners.Burner.Rows.Count);
		// BurnerIndex is zero-based, so row 1 is the second drive. Its description is "letter
		// vendor - model".
		tdsBurners.BurnerRow row = (tdsBurners.BurnerRow)burners.Burner.Rows[1];
		Assert.Equal(0, ((tdsBurners.BurnerRow)burners.Burner.Rows[0]).BurnerIndex);
		Assert.Equal(1, row.BurnerIndex);
		Assert.Equal(24, row.MaxWriteSpeed);
		Assert.Equal("E: Other - Writer 2", row.PickListDescription);
		Assert.Equal("D: Stand-in - Audio CD Writer", ((tdsBurners.BurnerRow)burners.Burner.Rows[0]).PickListDescription);
	}

	[Fact]
	public void BurnerIsReadyOnlyWithABlankWritableDisc()
	{
		string message;
		// The message is the media name, " - ", then the disc status with a full stop.
		Assert.True(writer.IsBurnerReady(out message));
		Assert.Equal("CD-R - Blank.", message);
		drive.MediaType = 0;
		Assert.False(writer.IsBurnerReady(out message));
		drive.MediaType = 2; drive.Status = 1;
		Assert.False(writer.IsBurnerReady(out message));
		Assert.Equal("CD-RW - Partially written.", message);
		drive.MediaType = 3; drive.Status = 0;
		Assert.False(writer.IsBurnerReady(out message));
	}

	[Fact]
	public void BurnWritesThenFinalizesToDone()
	{
		// The empty entry and the missing file are left out, and the two real tracks are burned.
		// soFar must rise over both phases, even though the writer's own progress restarts at 25
		// when finalizing.
		writer.BurnTrackList(new[] { Wav("1.wav", 44100, 2), "", Path.Combine(folder, "missing.wav"), Wav("2.wav", 44100, 2) });
		Assert.Equal(BurnProgressArgs.BurnPhase.Write, events[0].phase);
		for (int i = 1; i < events.Count; i++) Assert.True(events[i].soFar > events[i - 1].soFar);
		BurnProgressArgs last = events[events.Count - 1];
		Assert.Equal(BurnProgressArgs.BurnPhase.Finalize, last.phase);
		Assert.Equal(BurnProgressArgs.ProgressType.done, last.type);
		Assert.Equal(100, last.soFar);
		string message;
		Assert.False(writer.IsBurnerReady(out message));
		// Finalizing sets the disc status to 2, so the drive is no longer ready.
		Assert.Equal("CD-R - Not Writable.", message);
	}

	[Fact]
	public void CancelStopsTheBurn()
	{
		// This handler is added after the recording one, so the first event is recorded and then
		// cancelled, and the write stops there.
		writer.OnBurnProgress += (o, e) => e.Cancel = true;
		writer.BurnTrackList(new[] { Wav("1.wav", 44100, 2), Wav("2.wav", 44100, 2) });
		Assert.Single(events);
		Assert.Equal(BurnProgressArgs.ProgressType.progress, events[0].type);
	}

	[Fact]
	public void BurnRefusesMissingTracksAndDiscsNotReady()
	{
		// With only an empty and a missing entry, no track is left, and the call throws before
		// burning.
		iYakException e = Assert.Throws<iYakException>(() => writer.BurnTrackList(new[] { "", Path.Combine(folder, "missing.wav") }));
		Assert.Equal("No tracks added to CD.", e.UserMessage);
		drive.MediaType = 0;
		// MediaType 0 is a CD-ROM.
		e = Assert.Throws<iYakException>(() => writer.BurnTrackList(new[] { Wav("1.wav", 44100, 2) }));
		Assert.Equal("Burner is not ready: CD-ROM", e.UserMessage);
	}

	[Fact]
	public void TrackThatIsNoCdAudioIsReportedAsError()
	{
		// A 22050 Hz mono track fails the CD-audio check, so a single error event arrives, nothing
		// is written, and the disc stays blank and ready.
		string track = Wav("mono.wav", 22050, 1);
		writer.BurnTrackList(new[] { track });
		Assert.Single(events);
		Assert.Equal(BurnProgressArgs.ProgressType.error, events[0].type);
		Assert.StartsWith("Error: ", events[0].msg);
		Assert.Contains(track, events[0].msg);
		string message;
		Assert.True(writer.IsBurnerReady(out message));
	}

	[Fact]
	public void TestModeLeavesTheDiscBlank()
	{
		// With the third argument true, the burn still reaches done but the disc status stays 0.
		writer.SetDefaults(1, 2, true);
		writer.BurnTrackList(new[] { Wav("1.wav", 44100, 2) });
		Assert.Equal(BurnProgressArgs.ProgressType.done, events[events.Count - 1].type);
		Assert.Equal(0, drive.Status);
	}

	[Fact]
	public void TrayLocksUntilUnlockedOrDisposed()
	{
		writer.LockTray(true);
		Assert.True(drive.TrayLocked);
		writer.LockTray(false);
		Assert.False(drive.TrayLocked);
		writer.LockTray(true);
		// Disposing unlocks a tray left locked; the fixture's Dispose later disposes this writer a
		// second time.
		writer.Dispose();
		Assert.False(drive.TrayLocked);
	}
}
