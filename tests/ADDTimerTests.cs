/*
 * xUnit tests for the timer's settings and its two windows: a settings object is written to a
 * temporary file and read back, its setters' rules for empty, overlong and negative values are
 * checked, and bad files must set the error fields while keeping the defaults. The window tests
 * show real forms and click their buttons. WinForms timers watch Application.OpenForms to answer
 * the modal dialogs and message boxes that would otherwise stop a click or tick call from
 * returning. Pump runs the message loop so the window's own timer can fire.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ADDTimer
{
    public class ADDTimerTests
    {
        [Fact]
        public void SavedTimerFileReadsBackUnchanged()
        {
            // GetTempFileName creates an empty file, which is deleted once it has been read back,
            // before any assertion can fail.
            string file = Path.GetTempFileName();
            // The same assignments frmConfig.cmdSave_Click makes before writing.
            ADDTimerSettings saved = new ADDTimerSettings();
            saved.settingsFile = file;
            // The apostrophe, quotes and angle brackets show that text special to a file format
            // survives the write and read unchanged.
            saved.message = "Tea's \"ready\" <now>";
            // 3725 seconds is 1 hour, 2 minutes and 5 seconds.
            saved.duration = 3725;
            saved.autostart = false;
            saved.speechEnabled = true;
            saved.writeFile();

            ADDTimerSettings read = new ADDTimerSettings();
            read.settingsFile = file;
            read.readFile();
            File.Delete(file);

            Assert.False(saved.errorExists);
            Assert.False(read.errorExists);
            Assert.Equal("Tea's \"ready\" <now>", read.message);
            Assert.Equal(3725, read.duration);
            Assert.False(read.autostart);
            Assert.True(read.speechEnabled);

            // Through the window: a duration in letters is refused with a message box once a file
            // name is given, and nothing is saved.
            string refused = file + ".xml";
            // This stays null unless a form other than the save dialog appears, so the check on
            // the caption fails if no box is shown.
            string boxCaption = null;
            using (frmConfig form = new frmConfig())
            {
                form.Show();
                // The test treats the fourth control as the duration field and puts letters in it.
                form.Controls[3].Text = "ten";
                // A WinForms timer ticks on the UI thread, even inside the modal loops that the
                // click below starts.
                System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer();
                answer.Interval = 200;
                // Each tick handles the first open form other than the window. A "Save As" dialog
                // gets the file name and is confirmed, and any other form is taken as the message
                // box: its caption is recorded and it is closed.
                answer.Tick += delegate
                {
                    foreach (Form open in Application.OpenForms)
                    {
                        if (open == form)
                            continue;
                        if (open.Text != "Save As")
                        {
                            boxCaption = open.Text;
                            open.Close();
                            answer.Stop();
                            return;
                        }
                        // Mono's save dialog: type the name into the empty combo box, then Save.
                        foreach (Control control in open.Controls)
                            if (control.GetType() == typeof(ComboBox) && control.Text == "")
                                control.Text = refused;
                        foreach (Control control in open.Controls)
                            if (control.Text == "Save")
                                ((Button)control).PerformClick();
                        // Only one dialog is handled per tick, so a later tick finds the message
                        // box that follows the save dialog.
                        return;
                    }
                };
                // This starts before the click because the click does not return until every
                // dialog it opens has been closed.
                answer.Start();
                ((Button)form.Controls[6]).PerformClick();
            }
            Assert.Equal("Create a Timer File", boxCaption);
            Assert.False(File.Exists(refused));
        }

        [Fact]
        public void SaveRulesFixEmptyLongAndNegativeValues()
        {
            ADDTimerSettings settings = new ADDTimerSettings();

            // An empty message is replaced by "Times up.", which is not the constructor's default
            // "Times Up!".
            settings.message = "";
            Assert.Equal("Times up.", settings.message);

            // A 255-character message is kept whole. Setting a 256-character one leaves this
            // 255-character value in place.
            string longest = new string('a', 254) + "b";
            settings.message = longest;
            Assert.Equal(longest, settings.message);
            settings.message = longest + "c";
            Assert.Equal(longest, settings.message);

            // A negative duration is stored as its absolute value, so -30 becomes 30.
            settings.duration = -30;
            Assert.Equal(30, settings.duration);
        }

        [Fact]
        public void BadTimerFilesAreReportedAndLeaveTheDefaults()
        {
            // This file is well-formed XML, but its duration comes before its message. The test
            // expects it to fail just as a path that does not exist does.
            string outOfOrder = Path.GetTempFileName();
            File.WriteAllText(outOfOrder, "<ADDtimerSettings><duration>5</duration><message>Hi</message>"
                + "<autostart>true</autostart><speak>true</speak></ADDtimerSettings>");

            foreach (string file in new[] { outOfOrder + ".missing", outOfOrder })
            {
                ADDTimerSettings settings = new ADDTimerSettings();
                settings.settingsFile = file;
                settings.readFile();

                Assert.True(settings.errorExists, file);
                Assert.NotEmpty(settings.errorString);
                Assert.Equal("Times Up!", settings.message);
                Assert.Equal(60, settings.duration);
                Assert.False(settings.autostart);
            }
            File.Delete(outOfOrder);
        }

        [Fact]
        public void TimerWindowCountsDownResetsAndRunsOut()
        {
            // The test host's first argument is no settings file, so the window opens on the
            // defaults: 60 seconds, not started.
            using (frmMain form = new frmMain())
            {
                form.Show();
                Label timeLeft = (Label)form.Controls[0];
                Button startStop = (Button)form.Controls[1];
                Button reset = (Button)form.Controls[2];
                // The default 60 seconds is shown as hours, minutes and seconds.
                Assert.Equal("00:01:00", timeLeft.Text);

                startStop.PerformClick();
                Assert.Equal("Stop", startStop.Text);
                // After 2.5 seconds of pumping, two ticks are expected, so 60 goes down to 58.
                Pump(2500);
                Assert.Equal("00:00:58", timeLeft.Text);

                reset.PerformClick();
                Pump(300);
                Assert.Equal("Start", startStop.Text);
                Assert.Equal("00:01:00", timeLeft.Text);

                // Closes the message box that running out raises, which blocks until then.
                string boxCaption = null;
                System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer();
                closer.Interval = 200;
                // This handler closes the first form other than the window and records its
                // caption.
                closer.Tick += delegate
                {
                    foreach (Form open in Application.OpenForms)
                    {
                        if (open != form)
                        {
                            boxCaption = open.Text;
                            open.Close();
                            closer.Stop();
                            return;
                        }
                    }
                };
                closer.Start();

                startStop.PerformClick();
                // The private tick handler is called through reflection instead of waiting. Its 61
                // calls are one more than the 60 seconds, and the blocking message box shown at
                // the end is closed by the timer above.
                MethodInfo tick = typeof(frmMain).GetMethod("tmrMain_Tick", BindingFlags.NonPublic | BindingFlags.Instance);
                for (int second = 0; second <= 60; second++)
                    tick.Invoke(form, new object[] { null, EventArgs.Empty });

                Assert.Equal("Timer", boxCaption);
                Assert.Equal("Done", timeLeft.Text);
                Assert.Equal("Start", startStop.Text);
            }
        }

        /// <summary>
        /// Application.DoEvents delivers queued messages, including timer ticks, and the 10 ms
        /// sleep keeps the loop from busy-spinning for the whole period.
        /// </summary>
        static void Pump(int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }
}
