// Runs the built RoboVoicer.exe under mono, the way a user does.
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

/// <summary>
/// Runs the built program under mono with -q plus each case's arguments, then checks its exit code
/// and output. Sox's default audio device is routed into one raw file, so speech played aloud can
/// be checked by that file's length.
/// </summary>
public class ProgramTests
{
    /// <summary>
    /// Created once per test run; all output files land here.
    /// </summary>
    private static readonly string TheDirectory = Directory.CreateTempSubdirectory().FullName;

    private static readonly string TheSpeakers = Path.Combine(TheDirectory, "spoken.raw");

    private static int Run(params string[] aArgs)
    {
        ProcessStartInfo theInfo = new ProcessStartInfo("mono") { ArgumentList = { Path.Combine(AppContext.BaseDirectory, "../../../../src/bin/Debug/net48/RoboVoicer.exe"), "-q" } };
        foreach (string theArg in aArgs)
            theInfo.ArgumentList.Add(theArg);
        // Sends sox's default device through the ALSA file plugin, which writes the played samples
        // raw into TheSpeakers.
        theInfo.Environment["AUDIODRIVER"] = "alsa";
        theInfo.Environment["AUDIODEV"] = "file:'" + TheSpeakers + "',raw";
        using (Process theProcess = Process.Start(theInfo))
        {
            theProcess.WaitForExit();
            return theProcess.ExitCode;
        }
    }

    [Fact]
    public void SpeaksToTheDefaultAudioOutput()
    {
        Assert.Equal(0, Run("-t", "Hello"));
        Assert.True(new FileInfo(TheSpeakers).Length > 0);
    }

    [Theory]
    [InlineData(22050, "-r", "22050")]
    [InlineData(32000)]
    public void WritesSixteenBitMonoWaveFileInNewFolder(int aRate, params string[] aRateArgs)
    {
        string theFile = Path.Combine(TheDirectory, "new" + aRate, "out.wav");
        // The 32000 case passes no -r, so it expects that rate as the program's default.
        Assert.Equal(0, Run(["-t", "Hello", "-o", theFile, .. aRateArgs]));
        byte[] theWave = File.ReadAllBytes(theFile);
        // Canonical wave header offsets: 22 holds channels, 24 the sample rate, 34 bits per
        // sample; a file over 44 bytes holds samples.
        Assert.Equal(1, BitConverter.ToInt16(theWave, 22));
        Assert.Equal(aRate, BitConverter.ToInt32(theWave, 24));
        Assert.Equal(16, BitConverter.ToInt16(theWave, 34));
        Assert.True(theWave.Length > 44);
    }

    [Theory]
    [InlineData(1, "-t")]
    [InlineData(2, "-t", "Hello", "-o")]
    [InlineData(3, "-t", "Hello", "-r")]
    [InlineData(3, "-t", "Hello", "-r", "fast")]
    [InlineData(3, "-t", "")]
    [InlineData(2, "-t", "Hello", "-o", "/dev/null/out.wav")]
    public void FailuresExitWithTheirCode(int aCode, params string[] aArgs)
    {
        Assert.Equal(aCode, Run(aArgs));
    }
}
