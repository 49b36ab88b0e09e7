/*
 * Stand-in for the Windows-only System.Speech assembly, which Mono lacks. Only the members that
 * RoboVoicer calls: espeak-ng speaks the text into a temporary wave file, then sox converts it to
 * the chosen wave file or plays it on the default audio device. A failing tool's error text is thrown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Speech.AudioFormat;

namespace System.Speech.AudioFormat
{
    public enum AudioBitsPerSample { Eight = 8, Sixteen = 16 }
    public enum AudioChannel { Mono = 1, Stereo = 2 }

    public class SpeechAudioFormatInfo
    {
        internal readonly string SoxOptions;
        public SpeechAudioFormatInfo(int aSamplesPerSecond, AudioBitsPerSample aBitsPerSample, AudioChannel aChannel)
        {
            SoxOptions = "-t wav -r " + aSamplesPerSecond + " -b " + (int)aBitsPerSample + " -c " + (int)aChannel;
        }
    }
}

namespace System.Speech.Synthesis
{
    public class SpeechSynthesizer : IDisposable
    {
        private string SoxOutput = "-d";
        public void SetOutputToWaveFile(string aPath, SpeechAudioFormatInfo aFormat)
        {
            SoxOutput = aFormat.SoxOptions + " \"" + aPath + "\"";
        }
        public void Speak(string aText)
        {
            string theSpoken = Path.GetTempFileName();
            try
            {
                Run("espeak-ng", "--stdin -w \"" + theSpoken + "\"", aText);
                Run("sox", "-q \"" + theSpoken + "\" " + SoxOutput, "");
            }
            finally
            {
                File.Delete(theSpoken);
            }
        }
        // Speak leaves nothing open, so there is nothing to release.
        public void Dispose()
        {
        }
        private static void Run(string aTool, string aArguments, string aInput)
        {
            ProcessStartInfo theInfo = new ProcessStartInfo(aTool, aArguments) { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardError = true };
            using (Process theProcess = Process.Start(theInfo))
            {
                theProcess.StandardInput.Write(aInput);
                theProcess.StandardInput.Close();
                string theError = theProcess.StandardError.ReadToEnd();
                theProcess.WaitForExit();
                if (theProcess.ExitCode != 0)
                    throw new InvalidOperationException(aTool + " failed: " + theError);
            }
        }
    }
}
