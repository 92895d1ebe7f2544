// Stand-in for System.Speech's SpeechSynthesizer, which Mono lacks: only the members frmMain
// calls. Speak hands the text to espeak-ng on its standard input and waits until it is spoken.
using System.Diagnostics;

namespace System.Speech.Synthesis
{
    public class SpeechSynthesizer
    {
        public void Speak(string textToSpeak)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo("espeak-ng", "--stdin");
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardInput = true;

            using (Process espeak = Process.Start(startInfo))
            {
                espeak.StandardInput.Write(textToSpeak);
                espeak.StandardInput.Close();
                espeak.WaitForExit();
            }
        }
    }
}
