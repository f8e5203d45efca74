/*
 * Wraps a list of CAN bus dongles in a user control: the dongle combo box picks the active
 * CanBusDongle, the speed combo box sets the bit rate that open uses, and the Start and Stop
 * buttons open and stop that dongle. Selecting an entry in the dongle combo box is the only shown
 * place that sets the active dongle, so Init and the constructor fill the list and set its text,
 * and the selection handler does the lookup. Received frames from the active dongle are passed on
 * through Messagereceived, and each state change is reported through the events.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace CanBus
{
    public partial class CanDongleComponent : UserControl
    {
        private string selDongle = "";
        private string _setting = "";
        private string logLocation = "";
        private string tittle = "Dongle";

        // Eigen
        private CanBusDongleList canBusLcList;
        private bool lawicel;
        private bool useFirstDongle;

        /// <summary>
        /// The DefaultValue attribute on DefaultSpeed does not set this field; it holds the enum's
        /// zero value until the property or the speed combo box assigns it.
        /// </summary>
        private ECBps defaultSpeed;
        /// <summary>
        /// Set only by the dongle selection handler; null means nothing is selected or "None" was
        /// chosen.
        /// </summary>
        private CanBusDongle _activeCanBusDongle;
        private bool _logging;

        #region events
        /// <summary>
        /// StatusChange passes the status text as the sender, not this control.
        /// </summary>
        public event EventHandler StatusChange;
        public event EventHandler DongleOpen;
        public event EventHandler Messagereceived;
        public event EventHandler Messagesend;
        public event EventHandler DongleClose;
        public event EventHandler DeviceSettingChange;
        public event EventHandler DeviceError;
        #endregion events

        #region methods
        /// <param name="rs232Baudrate"></param>
        public void open(uint rs232Baudrate = 1000000)
        {

            // With no active dongle the call does nothing and raises no event.
            if (_activeCanBusDongle != null)
            {
                if (!_activeCanBusDongle.active)
                {
                    // One first attempt plus up to ten retries, so Open is tried at most eleven
                    // times.
                    int i = 0;
                    bool startstat1 = _activeCanBusDongle.Open(defaultSpeed, rs232Baudrate);
                    while ((!startstat1) && (i < 10))
                    {
                        startstat1 = _activeCanBusDongle.Open(defaultSpeed, rs232Baudrate);
                        i++;
                    }
                    // Success is judged by the result of the attempts above.
                    if (startstat1)
                    {
                        StatusChange?.Invoke("Connection Open!", new EventArgs());
                        // Start is called before the handler check, so the dongle is started even
                        // when DongleOpen has no subscribers; in that case the "not OK1" status is
                        // still reported.
                        if (_activeCanBusDongle.Start() && DongleOpen != null)
                        {
                            StatusChange?.Invoke("Connection Started!", new EventArgs());
                            DongleOpen.Invoke(_activeCanBusDongle, new EventArgs());
                        }
                        else
                        {
                            StatusChange?.Invoke("Connection not OK1!", new EventArgs());
                        }

                    }
                    else
                    {
                        StatusChange?.Invoke("Connection not OK2!", new EventArgs());
                    }
                }
                else
                {
                    // An already active dongle is not reopened, so a changed speed takes effect
                    // only after Stop and open.
                    StatusChange?.Invoke("Connection OK!", new EventArgs());

                }
            } 
        }

        private void _activeCanBusDongle_MessageReceived(object sender, EventArgs e)
        {
            Messagereceived?.Invoke(sender, e);
        }

        /// <summary>
        /// The speed list is distinct enum values, so names that share one value appear once; the
        /// given speed is then selected.
        /// </summary>
        private void FillBoxWithSpeed(Control Box, ECBps DefaultSpeed = ECBps.CAN_SPEED_250K)
        {
            if (Box is ListBox)
            {
                (Box as ListBox).DataSource = Enum.GetValues(typeof(ECBps)).Cast<ECBps>().Distinct().ToList();
                (Box as ListBox).SelectedItem = DefaultSpeed;
            }
            if (Box is ComboBox)
            {
                (Box as ComboBox).DataSource = Enum.GetValues(typeof(ECBps)).Cast<ECBps>().Distinct().ToList();
                (Box as ComboBox).SelectedItem = DefaultSpeed;
            }
        }
        #endregion methods

        #region properties
        [Category("Custom"), DefaultValue(""), Description("lawicel dongle")]
        public bool Lawicel
        {
            get { return this.lawicel; }
            set
            {
                lawicel = value;
                // The check box is shown only at run time; in the designer it stays visible.
                if (!this.DesignMode)
                {
                    chckBxLawicel.Visible = lawicel;
                   
                }
            }
        }

        [Category("Custom"), DefaultValue(""), Description("LogLocation")]
        public string LogLocation
        {
            get { return this.logLocation; }
            set
            {
                logLocation = value;
            }
        }

        [Category("Custom"), DefaultValue(ECBps.CAN_SPEED_500K), Description("DefaultSpeed")]
        public ECBps DefaultSpeed
        {
            get { return this.defaultSpeed; }
            set
            {
                defaultSpeed = value;
                // Selecting the item raises the speed combo box handler, which writes the same
                // value back to defaultSpeed.
                this.cmbBxCanBusSpeed1.SelectedItem = defaultSpeed;
                this.Invalidate();
            }
        }

        [Category("Custom"), DefaultValue(""), Description("Setting")]
        public string Setting
        {
            get
            {
                // Reads the current combo box text each time, so the getter reflects user changes
                // and not just the last value set.
                _setting = this.cmbBxCanBusDongle.Text;

                return _setting;
            }
            set
            {
                cmbBxCanBusDongle.Text = value;
                this._setting = value;
                this.Invalidate();
            }
        }

        [Category("Custom"), DefaultValue("Dongle"), Description("Tittle")]
        public string Tittle
        {
            get { return this.tittle; }
            set
            {
                this.tittle = value;
                this.groupBox1.Text = tittle;
                this.Invalidate();
            }
        }

        public CanBusDongle ActiveDongle
        {
            get { return _activeCanBusDongle; }
        }

        #endregion properties

        public CanDongleComponent()
        {
            InitializeComponent();
            if (!this.DesignMode)
            {
                this.cmbBxCanBusDongle.DataSource = null;
                // At construction lawicel and useFirstDongle still hold false, so the FTDIport
                // list is built and the first-dongle branch is skipped; set Lawicel and call Init
                // to list Lawicel devices.
                if (lawicel == true)
                {
                    canBusLcList = new CanBusDongleList(typeof(LawicelDriver.LawicelCan));
                }
                else
                {
                    canBusLcList = new CanBusDongleList(typeof(FTDIport.CanUsbOs));

                }

                if ((useFirstDongle) && (string.IsNullOrEmpty(selDongle)) && (canBusLcList.CanBusLcItemList.Count > 0))
                {
                    CanBusDongle can = canBusLcList.CanBusLcItemList[0];
                    selDongle = can.SerialNumber;
                }

                cmbBxCanBusDongle.Items.Clear();
                // A "None" entry comes first so the selection handler can clear the active dongle.
                cmbBxCanBusDongle.Items.Add("None");
                foreach (CanBusDongle cb in canBusLcList.CanBusLcItemList)
                {
                    cmbBxCanBusDongle.Items.Add(cb.SerialNumber);
                }

                if (selDongle != "")
                {
                    this.cmbBxCanBusDongle.Text = selDongle;
                }
                else
                {
                    this.cmbBxCanBusDongle.Text = "None";
                }
                FillBoxWithSpeed(this.cmbBxCanBusSpeed1, defaultSpeed);
            }
        }

        /// <param name="selDongle"></param>
        /// <param name="useFirstDongle"></param>
        public void Init(string selDongle = "", bool useFirstDongle = false)
        {
            // The parameter selDongle hides the field of the same name, so the field is never
            // changed here.
            this.cmbBxCanBusDongle.DataSource = null;
            if (lawicel == true)
            {
                canBusLcList = new CanBusDongleList(typeof(LawicelDriver.LawicelCan));
            }
            else
            {
                canBusLcList = new CanBusDongleList(typeof(FTDIport.CanUsbOs));

            }

            if ((useFirstDongle) && (string.IsNullOrEmpty(selDongle)) && (canBusLcList.CanBusLcItemList.Count > 0))
            {
                CanBusDongle can = canBusLcList.CanBusLcItemList[0];
                selDongle = can.SerialNumber;
            }
            cmbBxCanBusDongle.Items.Clear();
            foreach (CanBusDongle can in canBusLcList.CanBusLcItemList)
            {
                // Only serial numbers containing "LWAC" are listed, and unlike the constructor no
                // "None" entry is added.
                if (can.SerialNumber.Contains("LWAC"))
                {
                    cmbBxCanBusDongle.Items.Add(can.SerialNumber);
                }
            }

            //Select first one
            if ((selDongle == "") && (cmbBxCanBusDongle.Items.Count > 0))
            {
                // With no name given, the first listed serial is chosen; for an empty list the
                // text is left unchanged.
                selDongle = (string)cmbBxCanBusDongle.Items[0];
            }

            if (selDongle != "")
            {
                this.cmbBxCanBusDongle.Text = selDongle;
            }
            FillBoxWithSpeed(this.cmbBxCanBusSpeed1, defaultSpeed);
        }

        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDongle_Click(object sender, EventArgs e)
        {
            this.open(1000000);
        }

        /// <param name="requestMessage"></param>
        /// <returns></returns>
        public bool SendMessage(Diagnose.CanMess requestMessage)
        {
            // Init is run only to let the combo box selection set _activeCanBusDongle; if it is
            // still null, DeviceError is raised with the message as sender.
            if (_activeCanBusDongle == null)
            {
                Init();
                if (_activeCanBusDongle == null)
                {
                    // fail
                    DeviceError?.Invoke(requestMessage, new EventArgs());
                    return false;
                }
                // If not already opened try to open
                open();
            }

            // Messagesend is raised before sending, so it fires even if SendMsg then fails; the
            // result of open is not checked.
            Messagesend?.Invoke(requestMessage, new EventArgs());

            return _activeCanBusDongle.SendMsg(requestMessage);
        }

        /// <summary>
        /// Returns true only when a dongle is selected, active, and its own Stop reports success.
        /// </summary>
        public bool Stop()
        {
            if (_activeCanBusDongle != null)
            {
                if (_activeCanBusDongle.active)
                {
                    if (_activeCanBusDongle.Stop())
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public void close()
        {
            if (_activeCanBusDongle != null)
            {
                // DongleClose is raised before stopping; the Stop result is ignored and the dongle
                // stays selected, so open can start it again.
                DongleClose?.Invoke(_activeCanBusDongle, new EventArgs());
                _activeCanBusDongle.Stop();
            }
        }

        #region ui events
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCloseD1_Click(object sender, EventArgs e)
        {
            close();
        }

        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbBxCanBusDongle_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The previous dongle is stopped before the selection changes, so switching never
            // leaves two dongles running.
            close();
            this._setting = (string)(sender as ComboBox).SelectedItem;
            if (_setting == "None")
            {
                _activeCanBusDongle = null;
            }

            // An empty selection keeps the previous dongle, while any other name is looked up in
            // the current list.
            if ((_setting != "") && (_setting != "None") && (canBusLcList != null))
            {
                _activeCanBusDongle = canBusLcList.FindCanBusDongle(_setting);
            }
            if (_activeCanBusDongle != null)
            {
                _activeCanBusDongle.logging = _logging;
                DeviceSettingChange?.Invoke(_activeCanBusDongle, e);
                // Removing then adding the handler keeps exactly one subscription when the same
                // dongle is selected again.
                _activeCanBusDongle.MessageReceived -= new EventHandler(_activeCanBusDongle_MessageReceived);
                _activeCanBusDongle.MessageReceived += new EventHandler(_activeCanBusDongle_MessageReceived);
               
            }

        }

        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbBxCanBusSpeed1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keeps the chosen speed for the next open call; an open dongle keeps its old speed.
            defaultSpeed = (ECBps)(sender as ComboBox).SelectedItem;
        }
        #endregion ui events
    }
}
