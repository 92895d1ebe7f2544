using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Speech.Synthesis;

namespace ADDTimer
{
    public partial class frmMain : Form
    {
        // members
        #region Members
            System.Windows.Forms.Timer tmrMain;
            System.Windows.Forms.Timer tmrPaint;
            Label timeLeft;
            Button startStop;
            Button resetTimer;
            Font labelFont;
            Font startStopButtonFont;
            int timerDuration;
            int startingDuration;
            string timerDoneText;
            bool waitingForReset;
            ADDTimerSettings settings;
            bool canSpeak;
            SpeechSynthesizer timerVoice;
        #endregion

        public frmMain()
        {
            // setup all the defaults.
            this.Size = new Size(300, 200);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.AllowDrop = false;
            this.AllowTransparency = true;
            this.MaximizeBox = false;

            // InitializeComponent sets ClientSize to 294 by 117, replacing the 300 by 200 size set
            // above; layOutForm later works from the resulting Width.
            InitializeComponent();

            // create out settings and read in the file
            settings = new ADDTimerSettings();
            settings.settingsFile = getSettingsFileArg();
            // Read failures are only recorded in settings; the form still opens with the defaults,
            // or with whatever was read before the failure.
            settings.readFile();
            timerDuration = settings.duration;
            timerDoneText = settings.message;
            // startingDuration keeps the starting value so timesUp and reset can restore
            // timerDuration, the count that goes down.
            startingDuration = timerDuration;
            canSpeak = settings.speechEnabled;


            // create our fonts.
            labelFont = new Font(FontFamily.GenericSansSerif, 40.0F);
            startStopButtonFont = new Font(FontFamily.GenericSansSerif, 20.0f);

            // create our controls.
            timeLeft = new Label();
            startStop = new Button();
            resetTimer = new Button();

            timeLeft.Font = labelFont;
            startStop.Font = startStopButtonFont;
            resetTimer.Font = startStopButtonFont;

            // add the controls to the form
            this.Controls.Add(timeLeft);
            this.Controls.Add(startStop);
            this.Controls.Add(resetTimer);

            // setup and init the main and paint timers
            tmrMain = new System.Windows.Forms.Timer();
            tmrPaint = new System.Windows.Forms.Timer();

            tmrMain.Interval = 1000;    // set to 1 second
            // About seven refreshes per second, so a change to timerDuration shows within 150 ms.
            tmrPaint.Interval = 150;    // drives the update of the time display

            tmrMain.Stop();              // start with this off, might auto start later.

            // Setup speech.
            timerVoice = new SpeechSynthesizer();

            // setup the title
            this.Text = settings.title + timerDoneText;
            waitingForReset = false;
            layOutForm();
        }

        /// <summary>
        /// Executed when the main form loads. Set up the form layout and controls.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            // set events for the frmMain
            tmrMain.Tick +=new EventHandler(tmrMain_Tick);
            tmrPaint.Tick +=new EventHandler(tmrPaint_Tick);
            startStop.Click +=new EventHandler(startStop_Click);
            resetTimer.Click +=new EventHandler(resetTimer_Click);

            timeLeft.TextAlign = ContentAlignment.MiddleCenter;
            

            startStop.Text = settings.startText;
            resetTimer.Text = settings.resetText;
            timeLeft.Text = timeLeftString();

            // This timer is only used to update the time display, it does not
            // decrement the main timer.
            tmrPaint.Enabled = true;

            // now check if we should auto start and set the UI appropriately;
            if (settings.autostart)
            {
                tmrMain.Enabled = true;
                startStop.Text = settings.stopText;
            }
            else
            {
                tmrMain.Enabled = false;
                startStop.Text = settings.startText;
            }
            startStop.Focus();

        }
        /// <summary>
        /// The Paint timer just updates the UI and doesn't count anything down.
        /// </summary>
        private void tmrPaint_Tick(object sender, EventArgs e)
        {
            // After time runs out timerDuration is already restored, so the label stays on the
            // done text until reset clears waitingForReset.
            if (waitingForReset)
            {
                timeLeft.Text = settings.doneText;
            }
            else
            {
                timeLeft.Text = timeLeftString();
            }
        }

        /// <summary>
        /// The main timer is what actually counts down to zero from the duration of the timer.
        /// </summary>
        private void tmrMain_Tick(object sender, EventArgs e)
        {
            // The tick that finds zero ends the round, so a 3-second timer shows 00:00:00 after
            // three ticks and calls timesUp on the fourth. A zero or negative duration ends on the
            // first tick.
            if (timerDuration <= 0)
            {
                timesUp();
            }
            else
            {
                timerDuration--;
            }
        }

        private void resetTimer_Click(object sender, EventArgs e)
        {
            resetMainTimer();
        }

        private void startStop_Click(object sender, EventArgs e)
        {
            // With nothing left to count the button only stops the timer; the next paint tick
            // replaces the zeros written below.
            if (timerDuration > 0)
            {
                tmrMain.Enabled = !tmrMain.Enabled;
                if (tmrMain.Enabled)
                    startStop.Text = settings.stopText;
                else
                    startStop.Text = settings.startText;
            }
            else
            {
                tmrMain.Enabled = false;
                timeLeft.Text = "00:00:00";
            }
        }

        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            tmrPaint.Enabled = false;
            tmrMain.Enabled = false;
            settings = null;
        }

        /// <summary>
        /// Executed when the timer has expired. Resets itself so as to be ready
        /// for the next round, speaks the message if enabled and pops up a message box.
        /// </summary>
        private void timesUp()
        {
            // Stopped first because Speak and MessageBox.Show block here while the dialog's
            // message loop still delivers ticks; the paint timer keeps running and shows the done
            // text.
            tmrMain.Enabled = false;
            waitingForReset = true;
            startStop.Text = settings.startText;
            timerDuration = startingDuration;
            timeLeft.Text = settings.doneText;
            
            if(canSpeak)
            {
                // Speak is synchronous, so the dialog appears only after the message has been
                // spoken.
                timerVoice.Speak(timerDoneText);
            }

            System.Windows.Forms.MessageBox.Show(timerDoneText, "Timer", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }


        /// <summary>
        /// Lays out the main form of the app.
        /// </summary>
        private void layOutForm()
        {
            timeLeft.Size = new Size(275, 64);
            timeLeft.Location = new Point(10, 5);

            // With Width 300 the start button is 180 wide, and the reset button is 300 - 180 - 20
            // = 100 wide at x = 190.
            startStop.Size = new Size((System.Convert.ToInt16(this.Width * 0.6)), 45);
            startStop.Location = new Point(5, 70);

            resetTimer.Size = new Size(this.Width - startStop.Width - 20, 45);
            resetTimer.Location = new Point(startStop.Left + startStop.Width + 5, startStop.Top);
        }

        /// <summary>
        /// There is a command line passed to the application, which will be the tiemr interval.
        /// We valididate that here and return the value for setting the timer.
        /// If there was nor interval passed, the return is 0.
        /// </summary>
        /// <returns></returns>
        private int getIntervalArg()
        {
            int timerInterval = 0;

            // retrieve the arguments from the command line
            // the arg at 0 is the program path and filename
            string[] args = System.Environment.GetCommandLineArgs();
            if(args.Length < 2)
            {
                timerInterval = 0;
            }
            else
            {
                // convert the string to a valid integer
                try
                {
                    timerInterval = System.Convert.ToInt16(args[1]);
                    // Zero, negative and unparsable input all end as 0, the same as no argument.
                    if (timerInterval <= 0)
                        timerInterval = 0;
                }
                catch (FormatException)
                {
                    MessageBox.Show("The commandline argument must be a whole number.");
                    timerInterval = 0;
                }
            }
            return timerInterval;
        }

        /// <summary>
        /// Creates the counter seconds count down from the initial value
        /// </summary>
        /// <returns>string - 00:00:00 for the time remaing in seconds.</returns>
        private string timeLeftString()
        {
            // Seconds are normalised into larger units: 3725 shows as 01:02:05, 90000 as
            // 1.01:00:00, and -5 as -00:00:05.
            return new TimeSpan(0, 0, this.timerDuration).ToString();
        }

        /// <summary>
        /// Returns the name of the XML file from the command line args.
        /// </summary>
        /// <returns>string - name of the xml file</returns>
        private string getSettingsFileArg()
        {
            // Stays empty when there is no argument; Program only creates this form when one is
            // given.
            string filename = string.Empty;

            string[] args = System.Environment.GetCommandLineArgs();
            if(args.Length > 1)
            {
                filename = args[1];
            }

            return filename;
        }

        private void resetMainTimer()
        {
            // stop the timer
            if(tmrMain.Enabled)
            {
                tmrMain.Enabled = false;    // stop the timer
            }

            // reset the internal duration
            timerDuration = startingDuration;

            // update the start/stop button
            startStop.Text = settings.startText;

            // Clearing this lets the paint timer show the restored full duration again.
            waitingForReset = false;
        }




    }

}
