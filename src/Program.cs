using System;
using System.Windows.Forms;

namespace ADDTimer
{
    /// <summary>
    /// Any argument at all selects the timer form, which reads the first argument as its settings
    /// file path.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            if (checkForNoArgs())
            {
                Application.Run(new frmConfig());
            }
            else
            {
                Application.Run(new frmMain());
            }
        }

        /// <summary>
        /// determine if we were called with no args, which means we are starting the form
        /// to create a timer file or if there is already an args which is the filename.
        /// </summary>
        /// <returns>bool - true if no args were passed, if file was passed we return false</returns>
        private static bool checkForNoArgs()
        {
            // Element 0 is the program itself, so a length of one means nothing was passed.
            string[] commandLineArgs = System.Environment.GetCommandLineArgs();

            // if only one, than we should display the config form so the user can create a file
            if (commandLineArgs.Length <= 1)
            {
                return true;
            }
            else
            {
                // got a file name in args so return false to start up timer main form
                return false;
            }

        }
    }
}
