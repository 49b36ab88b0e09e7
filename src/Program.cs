/*
 * Reads command-line options, then speaks the text through the default audio output or writes it
 * to a 16-bit mono wave file at the chosen sample rate. Main sets the shared QuietMode flag first,
 * then parses -t, -o and -r, each taking the next argument as its value. Failures go through
 * ErrorMessage and exit with codes 1 to 3; a failed wave file exits with 2, as -o does.
 */
using System;
using System.IO;
using System.Linq;
using System.Speech.AudioFormat;
using System.Speech.Synthesis;
using System.Windows;
using System.Windows.Forms;
using MessageBox = System.Windows.Forms.MessageBox;

namespace RoboVoicer
{
    class Program
    {
        /// <summary>
        /// Once true, failures show only through the exit code.
        /// </summary>
        private static bool QuietMode = false;
        private static void ErrorMessage(string aMessage)
        {
            if (!QuietMode)
            {
                System.Windows.Forms.MessageBox.Show(aMessage, "RoboVoicer Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }
        static void Main(string[] args)
        {
            string theText = "";
            string theFilename = "";
            int theSampleRate = 32000;
            // Checked before the loop so quiet mode also silences errors from options placed
            // before -q.
            if (args.Contains("-q"))
                QuietMode = true;
            // Unrecognised arguments, including -q, fall through the switch; a repeated option
            // keeps its last value.
            for (int i = 0; i < args.Length; ++i)
            {
                switch (args[i])
                {
                    case "-t":
                        try
                        {
                            // Pre-increment consumes the value so the loop skips it; if -t is
                            // last, the index runs past the array and the catch reports it.
                            theText = args[++i];
                        }
                        catch (IndexOutOfRangeException)
                        {
                            ErrorMessage("Value of -t argument missing.");
                            Environment.Exit(1);
                        }
                        break;
                    case "-o":
                        try
                        {
                            theFilename = args[++i];
                        }
                        catch (IndexOutOfRangeException)
                        {
                            ErrorMessage("Value of -o argument missing.");
                            Environment.Exit(2);
                        }
                        break;
                    case "-r":
                        try
                        {
                            // Any integer is accepted, e.g. "-r 22050" gives 22050 Hz; "-r fast"
                            // exits with 3.
                            if (!Int32.TryParse(args[++i], out theSampleRate))
                            {
                                ErrorMessage("Failed to parse -r argument.");
                                Environment.Exit(3);
                            }
                        }
                        catch (IndexOutOfRangeException)
                        {
                            ErrorMessage("Value of -r argument missing.");
                            Environment.Exit(3);
                        }
                        break;
                }
            }
            // An empty -t value counts the same as no -t.
            if (theText != "")
            {
                SpeechSynthesizer theSynth = new SpeechSynthesizer();
                if (theFilename != "")
                {
                    try
                    {
                        string theDirectory = Path.GetDirectoryName(theFilename);
                        // A bare name like "out.wav" has no directory part, so nothing is created.
                        if (!string.IsNullOrEmpty(theDirectory))
                            Directory.CreateDirectory(theDirectory);
                        SpeechAudioFormatInfo theFormat = new SpeechAudioFormatInfo(theSampleRate, AudioBitsPerSample.Sixteen, AudioChannel.Mono);
                        theSynth.SetOutputToWaveFile(theFilename, theFormat);
                        theSynth.Speak(theText);
                    }
                    catch (Exception e)
                    {
                        // Shows the exception's full text, including its stack trace.
                        ErrorMessage(e.ToString());
                        Environment.Exit(2);
                    }
                }
                else
                {
                    // Without -o the sample rate is not used.
                    theSynth.Speak(theText);
                }
                theSynth.Dispose();
            }
            else
            {
                ErrorMessage("You must pass some text to speak with the -t argument!");
                Environment.Exit(3);
            }
        }
    }
}
