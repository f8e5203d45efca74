/*
 * Shows CAN traffic from a CanDongleComponent in two bound list boxes, one row per distinct
 * message: sent frames in lstBxSend and received frames in lstBxCanbus. The DongleList setter
 * hooks the dongle's send and receive events. Each handler looks for an existing row, matching by
 * CanId alone, or by CanId, length and one chosen data byte when ChckBxExtMsg is ticked. It then
 * either appends the frame or overwrites that row's info and can bump its Count. Received frames
 * are listed only once a DataBaseControl has reported a selected database, and they first push
 * changed values into that database's linked parameters.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using Diagnose;
using Base;


namespace CanBus
{

    /// <summary>
    /// provides a control that can display all messages of the given canbus.
    /// </summary>
    
    public partial class CanDongleInfo : UserControl
    {

        #region members

        /// <summary>
        /// Received frames, one entry per match key; bound to lstBxCanbus in the constructor, and
        /// existing entries are updated in place.
        /// </summary>
        private List<CanMess> messageInList = new List<CanMess>();
        private List<CanMess> messageOutList = new List<CanMess>();
        /// <summary>
        /// Fetched from the list boxes' BindingContext in the constructor. List&lt;T&gt; raises no
        /// change notifications, so these must be refreshed after each add, update or clear.
        /// </summary>
        private CurrencyManager CanCurrencyManager;
        private CurrencyManager CanOutCurrencyManager;
        private CanDongleComponent dongleList;
        /// <summary>
        /// Holds the combo box's SelectedIndex; cast to int, it is the index of the data byte
        /// compared when ChckBxExtMsg is ticked.
        /// </summary>
        private ExtendDataByte defaultExtendByte = ExtendDataByte.None;
        /// <summary>
        /// Set only by DataBaseControl_DataControlChange; while it is null, received frames are not
        /// listed and StatusChange is raised instead.
        /// </summary>
        private InitDatabase.InitData SelectedDatabase;
        private InitDatabase.DataBaseControl dataBaseControl;
        /// <summary>
        /// When false, the handlers still update both lists but skip the refresh, so the list boxes
        /// stop redrawing.
        /// </summary>
        private bool _notClosing = true;
        private string tittle = "Messages";

        #endregion

        #region public properties

        /// <summary>
        /// NotClosing defines if the message lists should still be refreshed.
        /// </summary>
        public bool NotClosing
        {
            get
            {
                return this._notClosing;
            }
            set
            {
                this._notClosing = value;
            }
        }

        /// <summary>
        /// Title of the groupbox
        /// </summary>
        [Category("Custom")]
        [DefaultValue("Messages")]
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
                this.groupBox1.Text = this.tittle;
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
                // Handlers are attached only at run time and only for a non-null component.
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
        /// Attached database control
        /// </summary>
        [Category("Custom")]
        [DefaultValue("None")]
        [Description("Database control")]
        public InitDatabase.DataBaseControl DataBaseControl
        {
            get
            {
                return dataBaseControl;
            }
            set
            {
                dataBaseControl = value;
                if (dataBaseControl != null)
                {
                    dataBaseControl.DataControlChange += DataBaseControl_DataControlChange;
                }
            }
        }

        #endregion

        #region public Events

        /// <summary>
        /// StatusChange event is triggered in case of changed can status information
        /// </summary>
        public event EventHandler StatusChange;

        #endregion Events


        /// <summary>
        /// Event Trigger, fires when the selected database changes
        /// </summary>

        private void DataBaseControl_DataControlChange(object sender, EventArgs e)
        {
            // The database arrives as the event sender; a sender of any other type leaves the
            // current selection unchanged.
            if (sender is InitDatabase.InitData)
            {
                SelectedDatabase = sender as InitDatabase.InitData;
            }
        }

        private void DongleList_Messagesend(object sender, EventArgs e)
        {
            CanMess messageToAdd = sender as CanMess;
            // With ChckBxExtMsg ticked, a row matches only if CanId, DataLength and AlterData at
            // the chosen index all agree, so two frames with the same id whose bytes at that index
            // hold 1 and 2 get two rows. Unticked, every frame with the same CanId collapses into
            // one row.
            CanMess mess = messageOutList.Find(delegate(CanMess CM)
            {
                if (ChckBxExtMsg.Checked)
                {
                    int i = (int)defaultExtendByte;
                    return ((CM.CanId == messageToAdd.CanId) && (CM.DataLength == messageToAdd.DataLength) && (CM.AlterData[i] == messageToAdd.AlterData[i]));
                }
                else
                {
                    return (CM.CanId == messageToAdd.CanId);
                }
            });
            // Runs before the lookup result is used, so the info stored or copied describes this
            // frame.
            messageToAdd.MakeOrgData();
            messageToAdd.makeInfo();
            if (mess == null)
            {
                // The incoming object itself becomes the row; later matching frames change only
                // its info and Count.
                messageOutList.Add(messageToAdd);
            }
            else
            {
                mess.info = messageToAdd.info;
                // Count grows only while chckBxCount is ticked; frames arriving while it is
                // unticked update info but are not counted.
                if (chckBxCount.Checked)
                {
                    mess.Count++;
                }
            }
            if ((null != messageOutList) && this._notClosing)
            {
                CanOutCurrencyManager.Refresh();
            }
        }

        private void DongleList_Messagereceived(object sender, EventArgs e)
        {
            CanMess messageToAdd = sender as CanMess;
            if (this.SelectedDatabase != null)
            {
                // Pushes the frame into the selected database's library items and gets back the
                // ones that changed.
                List<PDBase> changedLinkedLibraryRecordList = this.SelectedDatabase.UpdateAlloutputLibraryItemsAssociatedWith(messageToAdd);
                if (null != changedLinkedLibraryRecordList && changedLinkedLibraryRecordList.Count > 0)
                {
                    // Each item is cast to CanLibRec; only visible parameters whose current value
                    // differs from the old one trigger a binding update.
                    foreach (CanLibRec CLR in changedLinkedLibraryRecordList)
                    {
                        if (CLR.parameter != null)
                        {
                            if (CLR.parameter.Visual)
                            {
                                if (CLR.parameter.OldValue != CLR.parameter.CurrentValue)
                                {
                                    CLR.parameter.TriggerThreadsaveBinding();
                                }
                            }
                        }
                    }
                }

                // Same matching as for sent frames, but it compares Data rather than AlterData,
                // and it keeps the frame's info as received, without MakeOrgData or makeInfo.
                CanMess mess = messageInList.Find(delegate(CanMess CM)
                {
                    return ChckBxExtMsg.Checked ? ((CM.CanId == messageToAdd.CanId) && (CM.DataLength == messageToAdd.DataLength) && (CM.Data[(int)defaultExtendByte] == messageToAdd.Data[(int)defaultExtendByte])) : (CM.CanId == messageToAdd.CanId);
                });
                if (mess == null)
                {
                    messageInList.Add(messageToAdd);
                }
                else
                {
                    mess.info = messageToAdd.info;
                    if (chckBxCount.Checked)
                    {
                        mess.Count++;
                    }
                }
                if ((null != messageInList) && this._notClosing)
                {
                    CanCurrencyManager.Refresh();
                }
            }
            else
            {
                // The status text is passed as the event sender, together with the original event
                // args.
                if (StatusChange != null) { StatusChange.Invoke("No database component connected...", e); }
            }
        }


        /// <summary>
        /// initializes component
        /// </summary>

        public CanDongleInfo()
        {
            InitializeComponent();
            //initialization if not design mode
            if (!this.DesignMode)
            {
                // The handlers and ClearLists rely on the CurrencyManagers fetched here.
                this.lstBxCanbus.DataSource = this.messageInList;
                this.CanCurrencyManager = (CurrencyManager)this.lstBxCanbus.BindingContext[this.messageInList];
                this.lstBxSend.DataSource = this.messageOutList;
                this.CanOutCurrencyManager = (CurrencyManager)this.lstBxSend.BindingContext[this.messageOutList];
                this.lstBxSend.DisplayMember = "Info";
                this.lstBxSend.ValueMember = "CanId";
                this.lstBxCanbus.DisplayMember = "Info";
                this.lstBxCanbus.ValueMember = "CanId";
                // The combo lists the enum names in declaration order, and its SelectedIndex is
                // what cmbBxData_SelectedIndexChanged stores.
                this.cmbBxData.DataSource = Enum.GetNames(typeof(ExtendDataByte));
            }

        }

        /// <summary>
        /// Empties both lists and refreshes each list box; the Count values go with the rows.
        /// </summary>
        private void ClearLists()
        {
            this.messageInList.Clear();
            this.CanCurrencyManager.Refresh();
            this.messageOutList.Clear();
            this.CanOutCurrencyManager.Refresh();
        }

        #region user Events

        private void cmbBxData_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The position is stored as is, so picking the third name gives byte index 2.
            this.defaultExtendByte = (ExtendDataByte)(sender as ComboBox).SelectedIndex; 
        }

        private void btnClearD1_Click(object sender, EventArgs e)
        {
            this.ClearLists();
        }

        #endregion
    }
}
