using System;
using System.Collections.Generic;

using System.Xml;
using System.IO;         // Needed for FileNotFoundException

namespace ADDTimer
{
    /// <summary>
    /// Holds one timer's settings and reads or writes them as XML. Read and write failures are
    /// caught and recorded in errorExists and errorString rather than thrown.
    /// </summary>
    class ADDTimerSettings
    {
        // members
        #region Members
        string mMessage;
        int mDuration;
        string mFile;
        bool mAutoStart;
        bool mErrorExists;
        string mErrorString;
        bool mSpeak;
        #endregion

        /// <summary>
        /// These defaults remain for any field readFile does not reach, for example when the file
        /// is missing.
        /// </summary>
        public ADDTimerSettings()
        {
            mMessage = "Times Up!";
            mDuration = 60;
            mAutoStart = false;
            mErrorExists = false;
            mErrorString = String.Empty;
            mSpeak = false;
        }


        /// <summary>
        /// Gets and Sets the message to show when the timer has elapsed.
        /// </summary>
        public String message
        {
            get { return mMessage;}
            set
            {
                // Lengths of 1 to 255 characters are kept as given; longer text is cut to its
                // first 255 characters, so 256 and 300 both become 255.
                if (value.Length <= 0)
                    mMessage = "Times up.";
                else if (value.Length > 255)
                    mMessage = value.Remove(255);
                else
                    mMessage = value;
            }
        }

        /// <summary>
        /// Gets and Sets the duration of the timer in seconds.
        /// </summary>
        public int duration
        {
            get { return mDuration;}
            // Stores the magnitude, so -90 becomes 90. Math.Abs throws OverflowException for
            // int.MinValue.
            set { mDuration = Math.Abs(value);}
        }

        /// <summary>
        /// Gets and Sets if to autostart the timer.
        /// </summary>
        public bool autostart
        {
            get { return mAutoStart;}
            set { mAutoStart = value;}
        }

        /// <summary>
        /// Gets and Sets the name of the settings file for the timer.
        /// </summary>
        public string settingsFile
        {
            get { return mFile; }
            set { mFile = value; }
        }

        /// <summary>
        /// Returns if an error occurred when reading/writing the settings file.
        /// </summary>
        public bool errorExists
        {
            // Once set by a failed read or write it stays true; nothing in this class clears it.
            get { return mErrorExists; }
        }

        /// <summary>
        /// Gets the string in the error file when an error occurredin read/write.
        /// </summary>
        public String errorString
        {
            get { return mErrorString;}
        }

        /// <summary>
        /// Fixed UI captions, not stored in the settings file.
        /// </summary>
        public String doneText
        {
            get { return "Done";}
        }

        public String resetText
        {
            get { return "R";}
        }

        public String startText
        {
            get { return "Start"; }
        }

        public String stopText
        {
            get { return "Stop"; }
        }

        public String title
        {
            get { return "Timer: "; }
        }


        /// <summary>
        /// Gets or sets if speech is enabled or not when timer times out.
        /// </summary>
        public bool speechEnabled
        {
            get { return mSpeak; }
            set { mSpeak = value; }
        }


        /// <summary>
        /// Read the settings file scpecified in mFile.
        /// </summary>
        public void readFile()
        {
            // check for exceptions errors
            XmlReaderSettings settings = new XmlReaderSettings();
            // Characters not allowed in XML cause an XmlException, which is recorded below.
            settings.CheckCharacters = true;
            settings.CloseInput = true;

            try
            {
                using (XmlReader reader = XmlReader.Create(mFile, settings))
                {
                    reader.Read();

                    // Elements must appear in exactly this order and under these names, the order
                    // writeFile produces; a different name throws XmlException.
                    reader.ReadStartElement("ADDtimerSettings");

                    reader.ReadStartElement("message");
                    // File values go straight into the fields, so the setters' message length
                    // rules and duration sign handling do not apply to them.
                    mMessage = reader.ReadString();
                    reader.ReadEndElement();

                    reader.ReadStartElement("duration");
                    mDuration = XmlConvert.ToInt32(reader.ReadString());
                    reader.ReadEndElement();

                    reader.ReadStartElement("autostart");
                    // XmlConvert accepts only "true", "false", "1" or "0" here.
                    mAutoStart = XmlConvert.ToBoolean(reader.ReadString());
                    reader.ReadEndElement();

                    reader.ReadStartElement("speak");
                    mSpeak = XmlConvert.ToBoolean(reader.ReadString());
                    reader.ReadEndElement();
                }
            }

            catch (XmlException ex)
            {
                mErrorExists = true;
                mErrorString = ex.Message;
            }

            catch (UnauthorizedAccessException ex)
            {
                mErrorExists = true;
                mErrorString = ex.Message;
            }

            catch (InvalidOperationException ex)
            {
                mErrorExists = true;
                mErrorString = ex.Message;
            }

            catch (FileNotFoundException ex)
            {
                mErrorExists = true;
                mErrorString = ex.Message;
            }

            catch (FormatException ex)
            {
                mErrorExists = true;
                mErrorString = ex.Message;
            }
        }


        public void writeFile()
        {

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.IndentChars = "  ";
            // Disposing the writer then also closes the file.
            settings.CloseOutput = true;

            try
            {
                using (XmlWriter writer = XmlWriter.Create(mFile, settings))
                {
                    // Written in the order readFile expects; change both together.
                    writer.WriteStartElement("ADDtimerSettings");

                    // message
                    writer.WriteElementString("message", mMessage);
                    // duration
                    writer.WriteElementString("duration", XmlConvert.ToString(mDuration));
                    // auto start
                    writer.WriteElementString("autostart", XmlConvert.ToString(mAutoStart));
                    // speak
                    writer.WriteElementString("speak", XmlConvert.ToString(mSpeak));

                    writer.WriteEndElement();

                    writer.Flush();                
                }
            }
            catch (XmlException ex)
            {
                mErrorExists = true;
                mErrorString = ex.Message;
            }

            catch (UnauthorizedAccessException ex)
            {
                mErrorExists = true;
                mErrorString = ex.Message;
            }

            catch (InvalidOperationException ex)
            {
                mErrorExists = true;
                mErrorString = ex.Message;
            }

            catch (ArgumentException ex)
            {
                mErrorExists = true;
                mErrorString = ex.Message;
            }

            catch (FileNotFoundException ex)
            {
                mErrorExists = true;
                mErrorString = ex.Message;
            }

        }

    }
}
