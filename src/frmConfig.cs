using System;
using System.Drawing;
using System.Windows.Forms;

using System.IO;

namespace ADDTimer
{
    public partial class frmConfig : Form
    {
        // Memebers
        #region Members
            TextBox txtMessage;
            TextBox txtDuration;
            CheckBox chkAutoStart;
            CheckBox chkSpeechEnabled;
            Label lblMessage;
            Label lblDuration;
            Button cmdSave;
            ADDTimerSettings settings;
        #endregion

        /// <summary>
        /// layOutForm reads every control, so all of them are created before it runs and before any
        /// Resize event.
        /// </summary>
        public frmConfig()
        {
            this.Load += new EventHandler(frmConfig_Load);

            lblMessage = new Label();
            lblMessage.Text = "Message";
            txtMessage = new TextBox();
            txtMessage.Text = "";
            
            lblDuration = new Label();
            lblDuration.Text = "Duration in Seconds";
            txtDuration = new TextBox();
            txtDuration.Text = "60";

            chkAutoStart = new CheckBox();
            // Auto Start begins checked, so saved files start counting when opened unless it is
            // cleared.
            chkAutoStart.Checked = true;
            chkSpeechEnabled = new CheckBox();
            chkSpeechEnabled.Checked = false;
            chkSpeechEnabled.Text = "Speak the Message";
            chkSpeechEnabled.Width = 120;

            chkAutoStart.Text = "Auto Start";

            cmdSave = new Button();
            cmdSave.Text = "Save";

            this.Controls.Add(lblMessage);
            this.Controls.Add(txtMessage);
            this.Controls.Add(lblDuration);
            this.Controls.Add(txtDuration);
            this.Controls.Add(chkAutoStart);
            this.Controls.Add(chkSpeechEnabled);
            this.Controls.Add(cmdSave);

            settings = new ADDTimerSettings();

            this.MinimumSize = new System.Drawing.Size(500, 200);
            this.MinimizeBox = false;
            this.MaximizeBox = false;
   
            layOutForm();

            InitializeComponent();
        }


        /// <summary>
        /// Write the contents of the textbox and checkbox to an xml file and use
        /// that file as the parameter when the main timer runs.
        /// </summary>
        private void cmdSave_Click(object sender, EventArgs e)
        {
            string fileName;

            // create the file dialog popup - basically a save as
            SaveFileDialog saveDialog = new SaveFileDialog();

            // get executable's path and set that to the starting dir for the dig.
            string[] args = System.Environment.GetCommandLineArgs();

            saveDialog.DefaultExt = "xml";
            saveDialog.InitialDirectory = Path.GetDirectoryName(args[0]); // folder of the exe
            saveDialog.Filter = "XML File(*.xml)|*.xml";

            // show it and let the user give us the file name.
            saveDialog.ShowDialog();

            // store the fully qualified filename in a string.
            fileName = saveDialog.FileName;
            if (fileName.Length > 3)
            {
                // set the exe file name and then set the
                // other settings and write the file out. A new object drops an earlier save's error.
                settings = new ADDTimerSettings();
                settings.settingsFile = fileName;
                // The setter turns an empty message into "Times up." and cuts long text.
                settings.message = txtMessage.Text;
                // The duration setter drops the sign, so -30 is saved as 30.
                int seconds;
                if (!int.TryParse(txtDuration.Text, out seconds))
                {
                    MessageBox.Show("Duration in Seconds must be a whole number.", this.Text);
                    return;
                }
                settings.duration = seconds;
                settings.autostart = chkAutoStart.Checked;
                settings.speechEnabled = chkSpeechEnabled.Checked;
                settings.writeFile();
                if (settings.errorExists)
                    MessageBox.Show(settings.errorString, this.Text);
            }

            
        }

        /// <summary>
        /// Executed when the configure form loads. Set up the form layout and controls.
        /// </summary>
        private void frmConfig_Load(object sender, EventArgs e)
        {
            // set events for the frmConfig
            cmdSave.Click +=new EventHandler(cmdSave_Click);            
            this.Text = "Create a Timer File";
            // Setting Size here raises Resize, which lays the controls out again for 500 by 200.
            this.Size = new Size(500, 200);
        }


        /// <summary>
        /// Layout the form controls and so on.
        /// </summary>
        private void layOutForm()
        {
            // Positions come from the current Width and Height, so this reruns on each resize.
            // With Height 200 and the default 23-pixel button height, Save sits at y = 200 - 23 -
            // 35 - 10 = 132.
            int HORZ_MARGIN = 5;
            int CTRL_VERT_MARGIN = 10;
            int leftMargin = 10;
            int topMargin = 10;

            lblMessage.Location = new Point(leftMargin, topMargin);
            lblMessage.AutoSize = true;
            txtMessage.Location = new Point(leftMargin, lblMessage.Top + lblMessage.Height + 2 );
            txtMessage.Size = new Size(this.Width - 100, 25);
            // Overrides the width just set: with Width 500 the box is 500 - 20 - 15 = 465 wide.
            txtMessage.Width = this.Width - (2 * leftMargin) - 15;

            lblDuration.Location = new Point(leftMargin, txtMessage.Top + txtMessage.Height + CTRL_VERT_MARGIN);
            lblDuration.AutoSize = true;
            txtDuration.Location = new Point(leftMargin, lblDuration.Top + lblDuration.Height + 2);
            txtDuration.Size = new Size(100, 25);

            // The checkboxes are right-aligned as a pair, Auto Start then Speak. The first call
            // uses their preset widths; AutoSize can change them, so later calls may place the
            // pair differently.
            this.chkAutoStart.Location = new Point(this.Width - leftMargin - 15 - chkAutoStart.Width - HORZ_MARGIN - chkSpeechEnabled.Width, txtDuration.Top);
            this.chkAutoStart.AutoSize = true;
            chkSpeechEnabled.Location = new Point(chkAutoStart.Left + chkAutoStart.Width + HORZ_MARGIN, chkAutoStart.Top);
            chkSpeechEnabled.AutoSize = true;

            cmdSave.Location = new Point(leftMargin, this.Height - cmdSave.Height - 35 - topMargin );
        }

        private void frmConfig_Resize(object sender, EventArgs e)
        {
            // layout the form after resize.
            layOutForm();
        }




    }

}
