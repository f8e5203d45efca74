/*
 * Provides a user control that opens a CAN adapter, sends and receives messages, shows them in two
 * list boxes and can record them to text logs or to a database. Init builds the adapter list and
 * binds the lists, selecting an adapter in the combo box sets the active dongle, and open then
 * subscribes to its MessageReceived event before starting it. Outgoing traffic goes through
 * SendMessage and incoming traffic through activeCanBusDongle_MessageReceived; both share the
 * display flags, the recording state and messageChangeList. Recording is started and stopped
 * through the radio buttons or the public methods, and its mode depends on whether LogLocation
 * names an existing directory. A background worker can flood the bus with rising CAN ids until a
 * message comes back.
 */
using System;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Base;
using Diagnose;
using Logging;
using FTDIport;
using LawicelDriver;
using InitDatabase;
using ParameterControls;

namespace CanBus
{
    public partial class CanDongleComponent1 : UserControl
    {
        /// <summary>
        /// Runs the test send loop started by the Send check box; it is built in the constructor
        /// with cancellation enabled so that unchecking the box can stop it.
        /// </summary>
        BackgroundWorker parserTask;
        #region fields
        /// <summary>
        /// When true, the list boxes are bound through the bs and bsOut BindingSources; when false,
        /// they bind straight to the lists and are refreshed through the two CurrencyManagers.
        /// </summary>
        private bool binding = false;
        private bool _logging = false;
        Log log = new Log("", false);
        private bool recordMessages = false;
        /// <summary>
        /// Set by every received message and cleared when the test send loop starts; the loop ends
        /// once it becomes true.
        /// </summary>
        private bool received = false;

        /// <summary>
        /// Holds one row per distinct received message key; a repeated key updates the existing row
        /// instead of adding a new one.
        /// </summary>
        private List<CanMess> messageInList = new List<CanMess>();
        /// <summary>
        /// Holds one row per distinct sent message key, matched the same way as the received list.
        /// </summary>
        private List<CanMess> messageOutList = new List<CanMess>();
        /// <summary>
        /// loggerIn, loggerOut and logger exist only while text recording runs: incoming records,
        /// outgoing records and interval overflow warnings.
        /// </summary>
        private Log loggerIn;
        private Log loggerOut;
        private Log logger;
        /// <summary>
        /// While true, the list boxes are refreshed after each sent or received message; the owner
        /// sets it false through NotClosing to stop those refreshes.
        /// </summary>
        private bool _notClosing = true;
        private string _setting = "";
        private CanBusDongle _activeCanBusDongle;
        private CanBusDongleList canBusLcList;
        private ECBps defaultSpeed;
        private ExtendDataByte defaultExtendByte = ExtendDataByte.None;
        private DataBaseControl dataBaseControl = null;
        private InitData SelectedDatabase = null;

        private BindingSource bs = new BindingSource();
        private BindingSource bsOut = new BindingSource();
        private bool lawicel = false;
        private ParameterDisplay activeParameterDisplay = null;
        private bool InitParameters = false;
        private bool showMessages = false;
        private bool J1939only = false;
        private CanMess SendMess = new CanMess();
        private String tittle = "CAN messages";

        /// <summary>
        /// Only assigned when binding is off; ClearLists, SendMessage and the receive handler
        /// refresh through them in that mode.
        /// </summary>
        CurrencyManager CanCurrencyManager;
        CurrencyManager CanOutCurrencyManager;

        /// <summary>
        /// Keeps the last content seen per CAN id for both directions, so text logs only get an
        /// entry when a message's content changes; it also holds the last receive time per id for
        /// the interval check.
        /// </summary>
        private List<CanMess> messageChangeList = new List<CanMess>();
        /// <summary>
        /// Largest allowed gap in milliseconds between two receptions of the same id before an
        /// overflow line is written to the general log.
        /// </summary>
        int messageInterval = 100;
        /// <summary>
        /// True only while recording goes to text files; false means recording goes to the database
        /// record list.
        /// </summary>
        private bool dmIsText = false;
        private bool recording = false;
        private string logLocation = "";
        #endregion

        public CanDongleComponent1()
        {
            // The designer controls must exist before cmbBxData can get its data source below.
            InitializeComponent();
            // create a new BackgroundWorker
            this.parserTask = new BackgroundWorker();
            // ProgressChanged has an empty handler, so progress reporting has no visible effect.
            this.parserTask.WorkerReportsProgress = true;
            this.parserTask.WorkerSupportsCancellation = true;
            this.parserTask.DoWork += new DoWorkEventHandler(parserTask_DoWork);
            this.parserTask.ProgressChanged += new ProgressChangedEventHandler(this.parserTask_ProgressChanged);
            // The combo box lists enum names in value order; cmbBxData_SelectedIndexChanged turns
            // the selected index back into the enum.
            cmbBxData.DataSource = Enum.GetNames(typeof(ExtendDataByte));
        }

        private void parserTask_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// Runs on the worker thread and sends SendMess again and again with its CanId raised by
        /// one before each send, so the first id sent is one more than the value set in
        /// chckBxSend_CheckedChanged.
        /// </summary>
        private void parserTask_DoWork(object sender, DoWorkEventArgs e)
        {
            while (true)
            {
                SendMess.CanId++;
                // SendMessage reads and updates controls, so it is marshalled to the UI thread and
                // this call waits until it has run.
                this.Invoke((MethodInvoker)delegate { SendMessage(SendMess); });
                // The check follows the send, so at least one message goes out even when
                // cancellation is already pending.
                if (parserTask.CancellationPending || received)
                {
                    e.Cancel = true;
                    break;
                }
                // Each pass builds a Logging.Delay with 10 before the next send.
                Logging.Delay delay = new Logging.Delay(10);
            }
        }

        #region Properties
        /// <summary>
        /// Gates the list box refreshes in SendMessage and the receive handler.
        /// </summary>
        public bool NotClosing
        { get { return _notClosing; } set { _notClosing = value; } }

        /// <summary>
        /// Starts recording
        /// </summary>
        public void StartRecording()
        {
            startRecording();
        }

        /// <summary>
        /// Stops recording
        /// </summary>
        public void StopRecording()
        {
            stopRecording();
        }

        /// <summary>
        /// Tittle
        /// </summary>
        /// 
        [Category("Custom"), DefaultValue(""),
        Description("Tittle")]
        public string Tittle
        {
            // The setter also writes the value into the group box caption.
            get { return tittle; }
            set
            {
                tittle = value;
                grpBxFirstDongle.Text = tittle;
                this.Invalidate();
            }
        }
        /// <summary>
        /// LogLocation
        /// </summary>
        /// 
        [Category("Custom"), DefaultValue(""),
        Description("LogLocation")]
        public string LogLocation
        {
            get { return logLocation; }
            set
            {
                logLocation = value;
            }
        }

        /// <summary>
        /// Max Message Interval
        /// </summary>
        /// 
        [Category("Custom"), DefaultValue(20),
        Description("Maximum message interval")]
        public int MaxMessageInterval
        {
            // Read on every repeated reception while text recording runs.
            get { return messageInterval; }
            set
            {
                messageInterval = value;
            }
        }

        [Category("Custom"), DefaultValue("None"),
        Description("Parameter display control")]
        public ParameterDisplay ActiveParameterDisplay
        {
            get { return activeParameterDisplay; }
            set
            {
                activeParameterDisplay = value;
            }
        }

        /// <summary>
        /// Records logging data
        /// </summary>
        [Category("Custom"), DefaultValue(false),
        Description("Set logging")]
        public bool logging
        {
            get { return _logging; }
            set
            {
                // Pushed to the current dongle at once; cmbBxCanBusDongle_SelectedIndexChanged
                // applies the same value to a dongle chosen later.
                _logging = value;
                if (_activeCanBusDongle != null)
                { _activeCanBusDongle.logging = _logging; }
                this.Invalidate();
            }
        }

        /// <summary>
        /// Uses binding sources for the message lists
        /// </summary>
        [Category("Custom"), DefaultValue(false),
        Description("Set binding")]
        public bool Binding
        {
            get { return binding; }
            set
            {
                // Only takes effect at the next Init, which is where the list boxes are bound.
                binding = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Shows the record controls
        /// </summary>
        [Category("Custom"), DefaultValue(false),
        Description("Set record")]
        public bool RecordMessages
        {
            get { return recordMessages; }
            set
            {
                recordMessages = value;
                grpBxRecord.Visible = recordMessages;
                this.Invalidate();
            }
        }

        ///<summary>
        /// State J1939 messages only
        ///</summary>
        [Category("Custom"), DefaultValue(false),
        Description("J1939 messages only")]
        public bool J1939Only
        {
            // The setter only changes the check box; its CheckedChanged handler updates J1939only,
            // and only when the checked state really changes.
            get { return J1939only; }
            set
            {
                chckBxJ1939.Checked = value;
                this.Invalidate();
            }
        }
        
        ///<summary>
        /// Use Lawicel driver
        ///</summary>
        [Category("Custom"), DefaultValue(false),
        Description("Use Lawicel driver")]
        public bool Lawicel
        {
            // Like J1939Only, the field follows the check box through its handler; the driver type
            // is used only at the next Init.
            get { return lawicel; }
            set
            {
                chckBxLawicel.Checked = value;
                this.Invalidate();
            }
        }

        ///<summary>
        /// State Show messages
        ///</summary>
        [Category("Custom"), DefaultValue(false),
        Description("Show messages")]
        public bool ShowMessages
        {
            get { return showMessages; }
            set
            {
                chckBxShowMess.Checked = value;
                this.Invalidate();
            }
        }

        ///<summary>
        /// Active CAN adapter
        ///</summary>
        public CanBusDongle activeCanBusDongle
        {
            get { return _activeCanBusDongle; }
        }

        ///<summary>
        /// Get or sets DataBaseControl 
        ///</summary>
        [Category("Custom"), DefaultValue("None"),
        Description("Database control")]
        public DataBaseControl DataBaseControl
        {
            // Each assignment of a non-null control subscribes to its DataControlChange event so
            // that SelectedDatabase follows the chosen database.
            get { return dataBaseControl; }
            set
            {
                dataBaseControl = value;
                if (dataBaseControl != null)
                { dataBaseControl.DataControlChange += dataBaseControl_DataControlChange; }
            }
        }
        /// <summary>
        /// Only an InitData sender replaces SelectedDatabase; any other sender leaves it unchanged.
        /// </summary>
        private void dataBaseControl_DataControlChange(object sender, EventArgs e)
        {
            if (sender is InitData)
            { SelectedDatabase = sender as InitData; }
        }
        /// <summary>
        /// Gets or sets default speed
        /// </summary>
        /// 
        [Category("Preset"), DefaultValue(ECBps.S6),
        Description("DefaultSpeed")]
        public ECBps DefaultSpeed
        {
            // The setter selects the value in the speed combo box, whose handler writes
            // defaultSpeed again; open uses this speed.
            get { return defaultSpeed; }
            set
            {
                defaultSpeed = value;
                cmbBxCanBusSpeed1.SelectedItem = defaultSpeed;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets setting
        /// </summary>
        /// 
        [Category("Preset"), DefaultValue(""),
        Description("Setting")]
        public string Setting
        {
            // Reads the combo box text each time, so it returns what is shown rather than the last
            // value set.
            get { _setting = cmbBxCanBusDongle.Text; return _setting; }
            set
            {
                // Setting the text to an existing item selects it, which raises
                // SelectedIndexChanged and switches the active dongle.
                cmbBxCanBusDongle.Text = value;
                _setting = value;
                this.Invalidate();
            }
        }

        ///<summary>
        /// Gets or sets default extend byte
        ///</summary>
        [Category("Preset"), DefaultValue(ExtendDataByte.None),
        Description("DefaultExtendByte")]
        public ExtendDataByte DefaultExtendByte
        {
            get { return defaultExtendByte; }
            set
            {
                defaultExtendByte = value;
                // The Extend check box only makes sense when a data byte is picked for matching,
                // so it is hidden for None.
                ChckBxExtMsg.Visible = !(defaultExtendByte == ExtendDataByte.None);
                this.Invalidate();
            }
        }
        #endregion
        /// <summary>
        /// Fills a ListBox or ComboBox with all ECBps values and preselects the given speed; any
        /// other control is left untouched.
        /// </summary>
        private void FillBoxWithSpeed(Control Box, ECBps DefaultSpeed = ECBps.S5)
        {
            // Distinct drops repeated enum values, so members that share a number appear once.
            if (Box as ListBox != null)
            {
                (Box as ListBox).DataSource = Enum.GetValues(typeof(ECBps)).Cast<ECBps>().Distinct().ToList();
                (Box as ListBox).SelectedItem = DefaultSpeed;
            }
            if (Box as ComboBox != null)
            {
                (Box as ComboBox).DataSource = Enum.GetValues(typeof(ECBps)).Cast<ECBps>().Distinct().ToList();
                (Box as ComboBox).SelectedItem = DefaultSpeed;

            }
        }

        /// <summary>
        /// Rebuilds the adapter list and the list bindings; it must run before open and before
        /// messages arrive, since the receive and send paths rely on the bindings or currency
        /// managers made here.
        /// </summary>
        public void Init(string selDongle = "", bool parameters = false, bool useFirstDongle = false)
        {
            // Data sources are cleared first so the list boxes and the dongle combo box can be
            // rebound and refilled.
            lstBxSend.DataSource = null;
            lstBxCanbus.DataSource = null;

            cmbBxCanBusDongle.DataSource = null;
            // The Lawicel flag chooses the driver type for the adapter list built here.
            if (lawicel)
            { canBusLcList = new CanBusDongleList(typeof(LawicelCan)); }
            else
            {
                canBusLcList = new CanBusDongleList(typeof(CanUsbOs));
            }
            // With useFirstDongle and no name given, the first found adapter's serial number is
            // used; with no adapters found, "None" is selected.
            if (useFirstDongle && String.IsNullOrEmpty(selDongle) && canBusLcList.CanBusLcItemList.Count > 0)
            {
                selDongle = canBusLcList.CanBusLcItemList[0].SerialNumber;
            }
            cmbBxCanBusDongle.Items.Clear();
            cmbBxCanBusDongle.Items.Add("None");
            foreach (CanBusDongle item in canBusLcList.CanBusLcItemList)
            {
                cmbBxCanBusDongle.Items.Add(item.SerialNumber);
            }
            // canBusLcList is already built here, so the selection handler this may raise can look
            // the dongle up.
            if (selDongle != "")
            {
                cmbBxCanBusDongle.Text = selDongle;
            }
            else
            {
                cmbBxCanBusDongle.Text = "None";
            }
            // Fills the speed box after the dongle choice; its selection handler then sets
            // defaultSpeed from the preset.
            FillBoxWithSpeed(cmbBxCanBusSpeed1, defaultSpeed);
            if (binding)
            {
                bs.DataSource = messageInList;
                lstBxCanbus.DataSource = bs;
            }
            else
            {
                lstBxCanbus.DataSource = messageInList;
                CanCurrencyManager = lstBxCanbus.BindingContext[messageInList] as CurrencyManager;
            }
            if (binding)
            {
                bsOut.DataSource = messageOutList;
                lstBxSend.DataSource = bsOut;
            }
            else
            {
                lstBxSend.DataSource = messageOutList;
                CanOutCurrencyManager = lstBxSend.BindingContext[messageOutList] as CurrencyManager;
            }
            // Both lists show each message's Info text and use CanId as value.
            lstBxSend.DisplayMember = ("Info");
            lstBxSend.ValueMember = ("CanId");
            lstBxCanbus.DisplayMember = ("Info");
            lstBxCanbus.ValueMember = ("CanId");
            grpBxRecord.Visible = recordMessages;
            ChckBxExtMsg.Visible = !(defaultExtendByte == ExtendDataByte.None);
            InitParameters = parameters;
            // With parameters requested and both a database and a parameter display set, every
            // coupled parameter marked IsCanLibRec is handed to the display.
            if (InitParameters && SelectedDatabase != null && activeParameterDisplay != null)
            {
                foreach (Parameter item in SelectedDatabase.CoupledParameterList.FindAll(pm => {
                    return ((Parameter)pm).IsCanLibRec; }))
                {
                    activeParameterDisplay.UpdateParameterList(item);
                }
            }
        }

        #region Public Funcs
        /// <summary>
        /// Sends message to activeCanBusDongle
        /// add to CanMesslist, update database and file
        /// </summary>
        /// <param name="requestMessage">contains info about CAN-BUS telegram</param>
        /// <returns>telegram send succesful</returns>
        public bool SendMessage(CanMess requestMessage)
        {
            // Returns false without doing anything when no dongle is chosen or it is not active.
            if (activeCanBusDongle != null && activeCanBusDongle.active)
            {
                if (showMessages)
                {
                    // Finds the existing row for this message; with Extend checked the key is
                    // CanId, DataLength and the AlterData byte at the index given by
                    // defaultExtendByte, otherwise CanId alone.
                    CanMess Found = messageOutList.Find(
                    delegate(CanMess CM)
                    {
                        if (ChckBxExtMsg.Checked)
                        {
                            // For example with this index 2, two messages with id 0x100 and length
                            // 8 whose AlterData[2] are 5 and 6 get separate rows.
                            int extPos = (int)defaultExtendByte;
                            return CM.CanId == requestMessage.CanId && CM.DataLength == requestMessage.DataLength
                                && CM.AlterData[extPos] == requestMessage.AlterData[extPos];
                        }
                        else
                        {
                            return CM.CanId == requestMessage.CanId;
                        }
                    });
                    requestMessage.MakeOrgData();
                    requestMessage.makeInfo(); // precalculates info string
                    // Outgoing messages reach the database record list only inside this
                    // showMessages block.
                    if (recording && SelectedDatabase != null)
                    {
                        if (SelectedDatabase.GetCanMsgReclijst() != null)
                        {
                            SelectedDatabase.GetCanMsgReclijst().Add(requestMessage);
                        }
                    }
                    // A new key adds a row; a known key only updates the existing row's info text
                    // and, when Count is checked, its counter.
                    if (Found == null)
                    {
                        if (binding)
                        {
                            bsOut.Add(requestMessage);
                        }
                        else
                        {
                            messageOutList.Add(requestMessage);
                        }
                    }
                    else
                    {
                        Found.info = requestMessage.info;
                        if (chckBxCount.Checked) { Found.Count++; }
                    }
                    if (messageOutList != null && _notClosing)
                    {
                        if (binding)
                        {
                            lstBxSend.ResetBindings();
                        }
                        else
                        {
                            CanOutCurrencyManager.Refresh();
                        }
                    }
                }
                // Text logging of outgoing messages depends on dmIsText, which only startRecording
                // sets and stopRecording clears.
                if (dmIsText && loggerOut != null && SelectedDatabase != null
                    && SelectedDatabase.CanMsgld != null)
                {
                    requestMessage.MakeOrgData();
                    bool LogOut = true;
                    // The change list is shared with received messages, so a sent and a received
                    // message with the same id compare against the same stored entry.
                    CanMess Found2 = messageChangeList.Find(
                    delegate(CanMess CM)
                    {
                        return CM.CanId == requestMessage.CanId;
                    });
                    if (Found2 == null)
                    {
                        messageChangeList.Add(requestMessage);
                    }
                    else
                    {
                        // A message whose id is seen for the first time is always logged; later
                        // ones are logged only when CmpAndCopy returns false.
                        LogOut = !Found2.CmpAndCopy(requestMessage); // log only new messages
                    }
                    // Messages with CanId 0 are never written to the text log.
                    if (LogOut && requestMessage.CanId != 0)
                    {
                        requestMessage.timestamp = DateTime.Now;
                        // The text record comes from CanMsgld2, while the incoming log uses
                        // CanMsgld.
                        loggerOut.logEntry(SelectedDatabase.CanMsgld2.GetTextRecord(requestMessage));
                    }
                }
                // The message is handed to the dongle after all display and logging steps, and its
                // result becomes the return value.
                return activeCanBusDongle.SendMsg(requestMessage);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Send stop signal to activeCanBusDongle
        /// </summary>
        /// <returns>stop signal send succesful</returns>
        public bool Stop()
        {
            // Returns false when no dongle is chosen or it is not active.
            if (activeCanBusDongle != null && activeCanBusDongle.active)
            { return activeCanBusDongle.Stop(); }
            else
            { return false; }
        }

        /// <summary>
        /// Send start signal to activeCanBusDongle
        /// </summary>
        public void open(uint rs232Baudrate = 1000000)
        {
            // Does nothing when no dongle is chosen; an active dongle only raises a status
            // message.
            if (_activeCanBusDongle != null)
            {
                if (_activeCanBusDongle.active == false)
                {
                    // Removing the handler before adding it keeps exactly one subscription however
                    // often the dongle is opened.
                    _activeCanBusDongle.MessageReceived -= new EventHandler(activeCanBusDongle_MessageReceived);
                    _activeCanBusDongle.MessageReceived += new EventHandler(activeCanBusDongle_MessageReceived);
                    // DongleOpen is raised and the dongle started only when Open succeeds with the
                    // current speed; on failure nothing else happens.
                    if (_activeCanBusDongle.Open(defaultSpeed, rs232Baudrate))
                    {
                        OnDongleOpen(EventArgs.Empty);
                        _activeCanBusDongle.Start();
                    }
                }
                else
                {
                    OnStatusChange("Dongle already open!", EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Closes adapter
        /// </summary>
        public void close()
        {
            if (activeCanBusDongle != null)
            {
                // DongleClose is raised before the dongle is stopped, so listeners still see it in
                // its open state.
                OnDongleClose(EventArgs.Empty);
                activeCanBusDongle.Stop();
                // Both message lists are emptied whenever a dongle exists, even if it was not
                // active.
                ClearLists();
            }
        }

        #region Events

        public event EventHandler DeviceSettingChange;

        public event EventHandler Messagereceived;
        public event EventHandler DongleReopen;
        public event EventHandler DongleOpen;
        public event EventHandler DongleClose;
        public event EventHandler StatusChange;
        public event EventHandler StartStopRecordData;
        public event EventHandler TransferData;
        /// <summary>
        /// The setting object, not this control, is passed as sender to listeners.
        /// </summary>
        protected void OnDeviceSettingChange(object setting, EventArgs e)
        {
            if (DeviceSettingChange != null)
            { DeviceSettingChange.Invoke(setting, e); }
        }

        /// <summary>
        /// The received message is passed as sender, and may be null when the dongle raised the
        /// event with something other than a CanMess.
        /// </summary>
        protected void OnMessagereceived(CanMess Message, EventArgs e)
        {
            if (Messagereceived != null)
            {
                Messagereceived.Invoke(Message, e);
            }
        }
        
        protected void OnDongleReopen(EventArgs e)
        {
            if (DongleReopen != null)
            { DongleReopen.Invoke(_activeCanBusDongle, e); }
        }

        protected void OnDongleOpen(EventArgs e)
        {
            if (DongleOpen != null)
            { DongleOpen.Invoke(_activeCanBusDongle, e); }
        }

        protected void OnDongleClose(EventArgs e)
        {
            if (DongleClose != null)
            { DongleClose.Invoke(_activeCanBusDongle, e); }
        }

        private void btnDongle_Click(object sender, EventArgs e)
        {
            // The button always opens at 1000000, the same value as open's default.
            open(1000000);
        }

        protected void OnStatusChange(object status, EventArgs e)
        {
            if (StatusChange != null)
            { StatusChange.Invoke(status, e); }
        }



        /// <summary>
        /// Eventhandler called when receiving can message
        /// </summary>
        /// <param name="sender">the received message as CanMess</param>
        /// <param name="e"></param>
        private void activeCanBusDongle_MessageReceived(object sender, EventArgs e)
        {
            // Every event, even one whose sender is not a CanMess, sets received and is forwarded
            // to listeners before the null check.
            CanMess readMess = sender as CanMess;
            received = true;
            OnMessagereceived(readMess, e);
            if (readMess != null)
            {
                // The stamp set here is what the interval check compares.
                readMess.timestamp = DateTime.Now;
                if (SelectedDatabase != null)
                {
                    if (recording)
                    {
                        // Text recording writes changed messages to the incoming log; database
                        // recording adds every received message to the record list.
                        if (dmIsText)
                        {
                            if (loggerIn != null && SelectedDatabase != null
                                && SelectedDatabase.CanMsgld != null)
                            {
                                bool LogIn = true;
                                CanMess Found2 = messageChangeList.Find(
                                delegate(CanMess CM)
                                {
                                    return CM.CanId == readMess.CanId;
                                });
                            
                                if (Found2 == null)
                                {
                                    messageChangeList.Add(readMess);
                                }
                                else
                                {
                                    // For example, if this id was last seen at 10.000 s and
                                    // arrives now at 10.150 s, ms is 150, and with an interval of
                                    // 100 an overflow line goes to the general log.
                                    TimeSpan timediff = readMess.timestamp - Found2.timestamp;
                                    int ms = (int)timediff.TotalMilliseconds;
                                    if (ms > messageInterval && logger != null)
                                    {
                                        logger.logEntry("Interval overflow: (" + ms.ToString() + " ms) " + SelectedDatabase.CanMsgld.GetTextRecord(readMess));
                                    }
                                    // The stored entry's time is renewed on each reception, so the
                                    // next gap is measured from this one.
                                    LogIn = !Found2.CmpAndCopy(readMess);  // log only new messages
                                    Found2.timestamp = DateTime.Now;
                                }
                                if (LogIn && readMess.CanId != 0)
                                {
                                    loggerIn.logEntry(SelectedDatabase.CanMsgld.GetTextRecord(readMess));
                                }
                            }
                        }
                        else if (SelectedDatabase.GetCanMsgReclijst() != null)
                        {
                            SelectedDatabase.GetCanMsgReclijst().Add(readMess);
                        }
                    }
                    // With J1939 only checked, library items are not updated, though recording
                    // still runs.
                    if (!J1939only)
                    {
                        List<PDBase> lijst = SelectedDatabase.UpdateAlloutputLibraryItemsAssociatedWith(readMess);
                        if (lijst != null)
                        {
                            if (lijst.Count > 0)
                            {
                                // Each element is cast to CanLibRec in the foreach.
                                foreach (CanLibRec item in lijst)
                                {
                                    if (item.parameter != null)
                                    {
                                        if (item.parameter.Visual)
                                        {
                                            // A binding refresh is triggered only for visual
                                            // parameters whose value changed, which limits UI
                                            // updates for busy ids.
                                            if (item.parameter.OldValue != item.parameter.CurrentValue)
                                            {
                                                item.parameter.TriggerThreadsaveBinding();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                if (showMessages)
                {
                    // Same keying as the outgoing list, except that the extension byte is taken
                    // from Data rather than AlterData.
                    CanMess Found = messageInList.Find(
                        delegate(CanMess CM)
                        {
                            if (!ChckBxExtMsg.Checked)
                            {
                                return CM.CanId == readMess.CanId;
                            }
                            return CM.CanId == readMess.CanId
                                && CM.DataLength == readMess.DataLength
                                && CM.Data[(int)defaultExtendByte] == readMess.Data[(int)defaultExtendByte];
                        });
                    if (Found == null)
                    {
                        if (binding)
                        {
                            bs.Add(readMess);
                        }
                        else
                        {
                            messageInList.Add(readMess);
                        }
                    }
                    else
                    {
                        Found.info = readMess.info;
                        if (chckBxCount.Checked) { Found.Count++; }
                    }
                    if (messageInList != null && _notClosing)
                    {
                        if (binding)
                        {
                            lstBxCanbus.ResetBindings();
                        }
                        else
                        {
                            CanCurrencyManager.Refresh();
                        }
                    }
                }
            }
        }
        #endregion
        #endregion

        #region inner-handling
        private void btnFlushD1_Click(object sender, EventArgs e)
        {
            // Reopens only a chosen dongle that is not active, then raises DongleReopen and
            // restarts it.
            if ((activeCanBusDongle != null) && (!activeCanBusDongle.active))
            {
                if (activeCanBusDongle.ReOpen())
                {
                    OnDongleReopen(e);
                    activeCanBusDongle.Start();
                }
            }
        }

        private void btnCloseD1_Click(object sender, EventArgs e)
        {
            close();
        }

        /// <summary>
        /// Empties both lists; in unbound mode the currency managers are refreshed so the list
        /// boxes show the empty lists.
        /// </summary>
        private void ClearLists()
        {
            messageInList.Clear();
            if (!binding)
                CanCurrencyManager.Refresh();
            messageOutList.Clear();
            if (!binding)
                CanOutCurrencyManager.Refresh();
        }

        private void btnClearD1_Click(object sender, EventArgs e)
        {
            ClearLists();
            // After clearing, the status fields are read again from the dongle.
            GetDongleStatus();
        }

        private void rbStop2_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged also fires on the radio button that is being unchecked, so only the
            // newly checked one acts.
            if ((sender as RadioButton).Checked)
            {
                stopRecording();
            }
        }

        private void startRecording()
        {
            // A usable LogLocation chooses text recording; otherwise recording goes to the
            // database record list.
            if (!string.IsNullOrEmpty(logLocation) && Directory.Exists(logLocation))
            {
                logger = new Log("LOG", false, logLocation, true);
                loggerIn = new Log("LOGIn", false, logLocation, true);
                // Puts the incoming log's file name into the name box, which stopRecording needs
                // to be non-empty.
                txtBxLastname.Text = loggerIn.FileName;
                loggerOut = new Log("LOGOut", false, logLocation, true);
                dmIsText = true;
                recording = true;
                if (StartStopRecordData != null)
                {
                    // Listeners get the recording mode as sender: true for text files, false for
                    // the database.
                    StartStopRecordData(dmIsText, EventArgs.Empty);
                }
            }
            else
            {
                dmIsText = false;
                recording = true;
                if (StartStopRecordData != null)
                {
                    StartStopRecordData(dmIsText, EventArgs.Empty);
                }
            }
        }
  
        private void stopRecording()
        {
            // Nothing is stopped unless the name box is filled, a database is selected and its
            // record list exists; recording is cleared only when a database is selected.
            if (txtBxLastname.Text != "") 
                if (SelectedDatabase != null)
                {
                    if (SelectedDatabase.GetCanMsgReclijst() != null)
                    {
                        if (dmIsText)
                        {
                            if (loggerIn != null)
                            {
                                loggerIn.Close();
                                if (TransferData != null) 
                                { 
                                    CanArgs args = new CanArgs();
                                    args.MainFile = true;
                                    // Each log is closed before TransferData gets its file name;
                                    // the incoming file is flagged as the main file, the outgoing
                                    // one not.
                                    TransferData(loggerIn.FileName, args);
                                }
                            }
                            if (loggerOut != null)
                            {
                                loggerOut.Close();
                                if (TransferData != null) 
                                { 
                                    CanArgs args = new CanArgs();
                                    args.MainFile = false;
                                    TransferData(loggerOut.FileName, args); 
                                }
                            }
                            if (logger != null)
                            {
                                logger.Close();
                            }
                            dmIsText = false;
                            if (StartStopRecordData != null)
                            {
                                StartStopRecordData(dmIsText, EventArgs.Empty);
                            }
                        }
                        else if (SelectedDatabase.GetCanMsgReclijst().Count > 0)
                        {
                            // The run is saved first so its id exists before each message refers
                            // to it.
                            DiagnoseRun diagRun = SelectedDatabase.NewDiagnoseRun();
                            diagRun.Name = txtBxLastname.Text;
                            diagRun.Save();
                            int number = 0;
                            // Messages are numbered in list order from 1, so three recorded
                            // messages get Ordernumber 1, 2 and 3.
                            foreach (CanMess item in SelectedDatabase.GetCanMsgReclijst())
                            {
                                number++;
                                item.Ordernumber = number;
                                item.DiagnoseRunId = diagRun.Id.strId;
                                SelectedDatabase.CanmessSetDmObject(item);
                                item.Save();
                            } 
                            // The record list is emptied only after all messages are saved, and
                            // the new run is then added to the run list before the runs are
                            // reloaded.
                            SelectedDatabase.GetCanMsgReclijst().Clear();
                            SelectedDatabase.GetDiaglijst().Add(diagRun);
                            SelectedDatabase.FillDiagRuns();
                        }
                    }
                    recording = false;
                }
        }

        private void RBRec2_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender as RadioButton).Checked)
            {
                startRecording();
            }
        }


        /// <summary>
        /// Shows a modal prompt for a run name prefilled with filenm; OK copies the text into the
        /// name box and returns true, while Cancel or closing returns false and leaves it
        /// unchanged.
        /// </summary>
        public bool CreateDialog(string filenm = "")
        {
            Form prompt = new Form();
            Button confirmation = new Button();
            Button cancel = new Button();
            TextBox textBox = new TextBox();
            textBox.Width = 250;
            textBox.Location = new Point(10, 10);
            textBox.Text = filenm;
            confirmation.Text = "OK";
            confirmation.Location = new Point(textBox.Left, textBox.Height + textBox.Top + 10);
            cancel.Text = "Cancel";
            cancel.Location = new Point(confirmation.Left, confirmation.Height + confirmation.Top + 10);
            confirmation.DialogResult = DialogResult.OK;
            cancel.DialogResult = DialogResult.Cancel;
            prompt.Text = "Enter run name";
            prompt.FormBorderStyle = FormBorderStyle.FixedDialog;
            // Enter and Escape act as OK and Cancel through these accept and cancel buttons.
            prompt.AcceptButton = confirmation;
            prompt.CancelButton = cancel;
            prompt.StartPosition = FormStartPosition.CenterScreen;
            prompt.Controls.Add(confirmation);
            prompt.Controls.Add(cancel);
            prompt.Controls.Add(textBox);
            prompt.ShowDialog();
            if (prompt.DialogResult == DialogResult.OK)
            {
                txtBxLastname.Text = textBox.Text;
                prompt.Dispose(); 
                return true;
            }
            prompt.Dispose();
            return false;
        }
        /// <summary>
        /// Only empties the dongle combo box; the active dongle and message lists are left as they
        /// are.
        /// </summary>
        internal void Clear()
        {
            cmbBxCanBusDongle.Items.Clear();
        }

        private void cmbBxCanBusSpeed1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The chosen speed is used at the next open, not applied to a dongle that is already
            // open.
            defaultSpeed = (ECBps)(sender as ComboBox).SelectedItem;
        }

        private void cmbBxCanBusDongle_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The current dongle is closed before switching, so a changed choice never leaves the
            // previous one running.
            close();
            _setting = (string)(sender as ComboBox).SelectedItem;
            if (_setting == "None")
            {
                _activeCanBusDongle = null;
            }
            // An empty selection keeps the previous dongle reference, and a serial number the list
            // cannot find leaves whatever FindCanBusDongle returns.
            if ((_setting != "") && (_setting != "None"))
            {
                if (canBusLcList != null)
                {
                    _activeCanBusDongle = canBusLcList.FindCanBusDongle(_setting);
                }
            }
            // The new dongle takes over the control's logging setting, and listeners are told
            // about the change.
            if (_activeCanBusDongle != null)
            {
                _activeCanBusDongle.logging = _logging;
                OnDeviceSettingChange(_activeCanBusDongle, e);
            }
        }

        private void chckBxLawicel_CheckedChanged(object sender, EventArgs e)
        {
            // Only stores the flag; the driver type changes at the next Init.
            lawicel = chckBxLawicel.Checked;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // F1 and F2 open keyword pages in two help files and return true so the key goes no
            // further; other keys take the normal path.
            if (keyData == (Keys.F1))
            {
                HelpNavigator helpKind = HelpNavigator.KeywordIndex;
                Help.ShowHelp(this, "Transvision.chm", helpKind, "Candongle instellen");
                return true;
            }
            else if (keyData == (Keys.F2))
            {
                HelpNavigator helpKind = HelpNavigator.KeywordIndex;
                Help.ShowHelp(this, "AlrevexComponents.chm", helpKind, "CanDongleComponent");
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        private void chckBxShowMess_CheckedChanged(object sender, EventArgs e)
        {
            // Takes effect at the next sent or received message; rows already shown stay.
            showMessages = (sender as CheckBox).Checked;
        }

        private void chckBxJ1939_CheckedChanged(object sender, EventArgs e)
        {
            J1939only = (sender as CheckBox).Checked;
        }

        private void chckBxSend_CheckedChanged(object sender, EventArgs e)
        {
            // Checking prepares an 8-byte message with id 0 and starts the worker if idle,
            // clearing received so the loop does not stop at once; unchecking asks a running
            // worker to cancel.
            if ((sender as CheckBox).Checked)
            {
                SendMess.DataLength = 8;
                SendMess.Extended = "11";
                SendMess.timestamp = DateTime.Now;
                SendMess.CanId = 0;
                if (!parserTask.IsBusy)
                {
                    received = false;
                    parserTask.RunWorkerAsync();
                }
            }
            else
            {
                if (parserTask.IsBusy)
                {
                    parserTask.CancelAsync();
                }
            }

        }

        private void cmbBxData_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Converts the list position to the enum, which matches only when the enum values run
            // from 0 upward without gaps.
            defaultExtendByte = (ExtendDataByte)(sender as ComboBox).SelectedIndex;
        }

        /// <summary>
        /// Reads the dongle's status byte and extended status bytes into the Status group; with no
        /// active dongle the fields keep their old values.
        /// </summary>
        private void GetDongleStatus()
        {
            if (_activeCanBusDongle != null && _activeCanBusDongle.active)
            {
                byte canstatus = _activeCanBusDongle.GetStatusInfo();
                // Bits 0x01, 0x02, 0x04, 0x08, 0x20, 0x40 and 0x80 map to RxFifo, TxFifo, EI, DOI,
                // EPI, ALI and BEI; bit 0x10 is shown nowhere, so for example status 0x21 checks
                // RxFifo and EPI only.
                chckBxRXFifo.Checked = ((canstatus & (byte)0x01) == (byte)0x01);
                chckBxTXFifo.Checked = ((canstatus & (byte)0x02) == (byte)0x02);
                chckBxEI.Checked = ((canstatus & (byte)0x04) == (byte)0x04);
                chckBxDOI.Checked = ((canstatus & (byte)0x08) == (byte)0x08);
                chckBxEPI.Checked = ((canstatus & (byte)0x20) == (byte)0x20);
                chckBxALI.Checked = ((canstatus & (byte)0x40) == (byte)0x40);
                chckBxBEI.Checked = ((canstatus & (byte)0x80) == (byte)0x80);
                // Extended bytes 0 and 1 are shown as decimal numbers.
                canstatus = _activeCanBusDongle.GetExtStatusInfo(0);
                txtBxStat1.Text = canstatus.ToString();
                canstatus = _activeCanBusDongle.GetExtStatusInfo(1);
                txtBxStat2.Text = canstatus.ToString();
                // In extended byte 2, bit 0x01 sets Init and bit 0x02 sets Ovr.
                canstatus = _activeCanBusDongle.GetExtStatusInfo(2);
                chckBxInit.Checked = ((canstatus & (byte)0x01) == (byte)0x01);
                chckBxOvr.Checked = ((canstatus & (byte)0x02) == 2);
            }
        }

        private void btnStatus_Click(object sender, EventArgs e)
        {
            // Same refresh as the Clear button, but the message lists are left as they are.
            GetDongleStatus();
        }
    }
}
