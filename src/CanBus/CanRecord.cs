/*
 * Records CAN traffic from a CanDongleComponent into log files, driven by the Rec and Stop radio
 * buttons. Choosing Rec opens three logs in LogLocation, one each for received frames, sent frames
 * and interval overflows, and raises StartStopRecordData. Choosing Stop closes them and publishes
 * the file name of each traffic log through TransferData. Both dongle handlers share
 * messageChangeList, which keeps one entry per CanId. A frame is logged only when its CanId is new
 * or CmpAndCopy returns false, and never when its CanId is 0.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using Diagnose;
using Base;

namespace CanBus
{

    /// <summary>
    /// dispose of recording options
    /// to use the record component make sure documents and setting are set to autostoring settings
    /// </summary>

    public partial class CanRecord : UserControl
    {

        #region members
        private Logging.Log log = new Logging.Log("", false,null,false);
        /// <summary>
        /// Created together in startRecording; until then they are null and both handlers ignore
        /// traffic.
        /// </summary>
        private Logging.Log loggerIn;
        private Logging.Log loggerOut;
        /// <summary>
        /// Receives only the interval-overflow lines written by the receive handler.
        /// </summary>
        private Logging.Log logger;
        private string logLocation = "";
        /// <summary>
        /// In milliseconds. A received frame whose gap to the stored entry with the same CanId
        /// exceeds this is reported to logger.
        /// </summary>
        private int messageInterval = 100;
        /// <summary>
        /// Shared by both handlers and keyed only by CanId, so a sent frame and a received frame
        /// with the same id compare against the same stored entry.
        /// </summary>
        private List<CanMess> messageChangeList = new List<CanMess>();
        private CanDongleComponent dongleList;
        /// <summary>
        /// Passed as the sender of StartStopRecordData; stopRecording resets it to false before
        /// raising the event.
        /// </summary>
        private bool dmIsText;
        private string tittle = "Record";

        #endregion

        #region public events
        /// <summary>
        /// StartStopRecordData is triggered as soon recording is started or stopped
        /// </summary>
        public event EventHandler StartStopRecordData;
        /// <summary>
        /// TransferData has changed event. Path to recorded file is published.
        /// </summary>
        public event EventHandler TransferData; 
        #endregion

        #region public pproperties

        /// <summary>
        /// initializes component
        /// </summary>
        public CanRecord()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Title of the groupbox
        /// </summary>
        /// 
        [Category("Custom")]
        [DefaultValue("Record")]
        [Description("Tittle")]
        public string Tittle
        {
            get
            {
                return this.tittle;
            }
            set
            {
                this.tittle = value;
                this.grpBxRecord.Text = this.tittle;
                this.Invalidate();
            }
        }

        /// <summary>
        /// attached component containing dongle information
        /// </summary>
        [Category("Custom")]
        [DefaultValue("None")]
        [Description("Candongle list")]
        public CanDongleComponent DongleList
        {
            get
            {
                return this.dongleList;
            }
            set
            {
                this.dongleList = value;
                if (null != this.dongleList)
                {
                    if (!this.DesignMode)
                    {
                        this.dongleList.Messagereceived += this.DongleList_Messagereceived;
                        this.dongleList.Messagesend += this.DongleList_Messagesend;
                    }
                }
            }
        }

        /// <summary>
        /// Location where to store recorded files.
        /// </summary>
        [Category("Custom")]
        [DefaultValue("")]
        [Description("LogLocation")]
        public string LogLocation
        {
            get
            {
                return this.logLocation;
            }
            set
            {
                this.logLocation = value;
            }
        }

        /// <summary>
        /// Maximum time between recorded messages.
        /// is set for the logging of delays in incomming messages.
        /// </summary>
        [Category("Custom")]
        [DefaultValue(20)]
        [Description("Maximum message interval")]
        public int MaxMessageInterval
        {
            get
            {
                return this.messageInterval;
            }
            set
            {
                this.messageInterval = value;
            }
        }
        
        #endregion

        #region Canbus dongle Events

        private void DongleList_Messagesend(object sender, EventArgs e)
        {
            // make sure logging is only called when recording is started
            CanMess messageToAdd = sender as CanMess;
            if (null != this.loggerOut)
            {
                //Fill original data bytes to check for change in messages
                messageToAdd.MakeOrgData();
                bool cmpRes = true;
                // A first frame for a CanId is stored as is and logged, since cmpRes stays true.
                // Later frames are logged only when CmpAndCopy returns false, because its result
                // is negated.
                CanMess lMess = this.messageChangeList.Find(delegate(CanMess CM) { return CM.CanId == messageToAdd.CanId; });
                if (null == lMess)
                {
                    this.messageChangeList.Add(messageToAdd);
                }
                else
                {
                    // in case of new message remove the old message and save a copy of the new
                    // in case of no change compare covers everything
                    cmpRes = !lMess.CmpAndCopy(messageToAdd);
                }
                // Each logged sent frame is stamped with the current time before its info is
                // built.
                if ((cmpRes) && (messageToAdd.CanId != 0))
                {
                    messageToAdd.timestamp = DateTime.Now;
                    messageToAdd.makeInfo();
                    loggerOut.logEntry(messageToAdd.info);
                }
            }
        }

        private void DongleList_Messagereceived(object sender, EventArgs e)
        {
            CanMess messageToAdd = sender as CanMess;
            if (null != this.loggerIn) {
                bool cmpRes = true;
                CanMess lMess = this.messageChangeList.Find(delegate(CanMess CM) { return CM.CanId == messageToAdd.CanId; });
                if (null == lMess)
                {
                    this.messageChangeList.Add(messageToAdd);
                }
                else
                {
                    // Gap in whole milliseconds between this frame's timestamp and the stored
                    // entry's, truncated by the int cast. A 150.7 ms gap gives 150, which exceeds
                    // the default 100 and writes "Interval overflow: (150 ms) " followed by the
                    // frame info.
                    int i = (int)(messageToAdd.timestamp - lMess.timestamp).TotalMilliseconds;
                    if ((i > this.messageInterval) && (null != this.logger))
                    {
                        messageToAdd.makeInfo();
                        logger.logEntry("Interval overflow: (" + i.ToString() + " ms) " + messageToAdd.info);
                    }
                    // in case of new message remove the old message and save a copy of the new
                    // in case of no change compare covers everything
                    cmpRes = !lMess.CmpAndCopy(messageToAdd);
                    // The stored entry is re-stamped with the local clock, so the next gap is
                    // measured from when this frame was handled, not from its own timestamp.
                    lMess.timestamp = DateTime.Now;
                }
                // Same rule as for sent frames, but the frame keeps its own timestamp.
                if ((cmpRes) && (messageToAdd.CanId != 0))
                {
                    messageToAdd.makeInfo();
                    loggerIn.logEntry(messageToAdd.info);
                }
            }
        }

        #endregion

        #region user Events

        private void startRecording()
        {
            // Does nothing unless LogLocation names an existing directory, and recording then
            // stays off without notice.
            if (!string.IsNullOrEmpty(logLocation))
            {
                if (Directory.Exists(this.logLocation))
                {
                    this.logger = new Logging.Log("LOG", false, this.logLocation, true);
                    this.loggerIn = new Logging.Log("LOGIn", false, this.logLocation, true);
                    // Shows the file name of the received-frame log.
                    this.txtBxLastname.Text = this.loggerIn.FileName;
                    this.loggerOut = new Logging.Log("LOGOut", false, this.logLocation, true);
                    // Raised only after all three logs exist.
                    if(this.StartStopRecordData != null) { this.StartStopRecordData.Invoke(this.dmIsText, EventArgs.Empty);}
                }
            }

        }

        /// <summary>
        /// Closes each log that was created. The two traffic logs are announced through
        /// TransferData with the file name as sender, with CanArgs.MainFile true for the received
        /// log and false for the sent log. The overflow log is closed without being announced.
        /// </summary>
        private void stopRecording()
        {
            if (null != this.loggerIn)
            {
                loggerIn.Close();
                if(null != this.TransferData)
                {
                    CanArgs ROC = new CanArgs();
                    ROC.MainFile = true;
                    this.TransferData.Invoke(this.loggerIn.FileName,ROC);
                }
            }
            if (null != this.loggerOut)
            {
                loggerOut.Close();
                if (null != this.TransferData)
                {
                    CanArgs ROC = new CanArgs();
                    ROC.MainFile = false;
                    this.TransferData.Invoke(this.loggerOut.FileName, ROC);
                }
            }
            if (null != this.logger)
            {
                logger.Close();
            }
            this.dmIsText = false;
            if (this.StartStopRecordData != null) { this.StartStopRecordData.Invoke(this.dmIsText, EventArgs.Empty); }
        }

        private void RBRec2_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires both for the button being selected and for the one being
            // cleared; the Checked test lets only the newly selected button act.
            if ((sender as RadioButton).Checked)
            {
                this.startRecording();
            }
        }

        private void rbStop2_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender as RadioButton).Checked)
            {
                this.stopRecording();
            }
        }

        #endregion
    }
}
