/*
 * A WinForms control that gathers J1939 CAN messages, received live from a dongle or replayed by a
 * player, into a list of parameter groups and shows them in a list box. Each incoming message
 * passes an address filter (none, source address, or PF byte against the chosen address). It is
 * then digested into PNGReceivelist against the selected lite database and analysed. Selecting a
 * group pushes its parameters to the attached parameter display and selects the matching SPN/PGN
 * record in that database. Nothing is collected until the database control has raised
 * DataControlChange with a J1939Lists sender whose database name is not "None".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Security.Cryptography;
using Diagnose;
using Base;
using InitDatabase;
using CanBus;
using Logging;

namespace J1939Protocol
{
    /// <summary>
    /// PGN messages are the messages with a 29 bit id
    /// </summary>
    public class PNGMessages : UserControl
    {
        #region members

        /// <summary>
        /// Chooses between refreshing through the BindingSource and refreshing the currency manager
        /// directly. The constructor reads it before any property setter can run, so there it
        /// always sees the initial false.
        /// </summary>
        bool binding = false;
        private ContextMenu contextMenu = new ContextMenu();
        private MenuItem mItmSelectPGNParam = new MenuItem("Select parameters");
        /// <summary>
        /// Shared by both list boxes' selection handlers and by the context menu item, so the last
        /// selection in either list decides what the menu acts on.
        /// </summary>
        ParameterGroupNr SelectedPGNr = null;
        ParameterControls.ParameterDisplay activeParameterDisplay = null;
        /// <summary>
        /// Set by the database control handler. Both message handlers require it, so no message is
        /// digested while it is null.
        /// </summary>
        InitDatabase.J1939Lists SelectedLiteDatabase = null;
        /// <summary>
        /// Full database; only its CAN message list is used, to derive the parameter Range.
        /// </summary>
        InitDatabase.InitData SelectedDatabase = null;
        InitDatabase.DataBaseControl dataBaseControl = null;
        CanBus.CanDongleComponent canDongle;
        LocalComponents.PlayCandata canPlayer;
        bool showMessages = false;
        private Diagnose.SourceAddresses selectedSourceAddresses = null;
        /// <summary>
        /// Index from cmbBxAddressType: 0 takes every message, 1 keeps those whose SA equals the
        /// selected address, 2 keeps those whose PF equals it. Any other value, such as -1 with no
        /// selection, digests nothing.
        /// </summary>
        private int AddressType = 0;

        /// <summary>
        /// Its List is the data source of lstBxPNGlist, and its TransportList feeds lstBxDTC.
        /// </summary>
        PngList PNGReceivelist = new PngList();
        private BindingSource bs = new BindingSource();
        /// <summary>
        /// A locally defined parameterlist
        /// </summary>
        List<Parameter> localParameterList = new List<Parameter>();
        /// <summary>
        /// Plain List objects raise no change notifications, so the list box only shows added or
        /// cleared groups after this manager's Refresh is called.
        /// </summary>
        CurrencyManager myCurrencyManager = null;

        #endregion

        #region constructor

        #endregion

        #region PNGMessages(J1939Protocol.PNGMessages+constructor

        /// <summary>
        /// Binds the group list box, sets its display and value members, and attaches the context
        /// menu used to toggle parameter selection.
        /// </summary>
        public PNGMessages()
        {
            InitializeComponent();
            if (binding)
            {
                bs.DataSource = PNGReceivelist.List;
                lstBxPNGlist.DataSource = bs;
            }
            else
            {
                lstBxPNGlist.DataSource = PNGReceivelist.List;
            }
            // Taken from the BindingContext for the same list object, so it must come after
            // DataSource has been assigned.
            myCurrencyManager = (CurrencyManager)lstBxPNGlist.BindingContext[PNGReceivelist.List];
            lstBxPNGlist.DisplayMember = "Name";
            lstBxPNGlist.ValueMember = "ORDERNR";
            // Only sets the shown text. AddressType stays 0 (no filter) until the user picks an
            // entry.
            cmbBxAddressType.Text = "None";
            contextMenu.MenuItems.Add(mItmSelectPGNParam);
            mItmSelectPGNParam.Click += new EventHandler(mItmSelectPGNParam_Click);
            lstBxPNGlist.ContextMenu = this.contextMenu;
        }

        /// <summary>
        /// Returns true when a parameter with the same strId and EnumIndex is already recorded.
        /// Otherwise it records this one and returns false, so the first call for a pair gives
        /// false and later calls give true. A null parameter returns false and is not recorded.
        /// </summary>
        private bool findLocalParameter(Parameter pm)
        {
            Parameter prFound = null;
            if (pm != null)
            {
                prFound = this.localParameterList.Find(delegate(Parameter pmr) { return pmr.Id.strId == pm.Id.strId && pmr.EnumIndex == pm.EnumIndex; });
                if (prFound == null)
                {
                    this.localParameterList.Add(pm);
                }
            }
            return (prFound != null);
        }

        /// <summary>
        /// Passes each parameter of the selected group to the display and then flips its Selected
        /// flag, so the display sees the parameter before the toggle. Does nothing without a
        /// selected group, lite database and display.
        /// </summary>
        void mItmSelectPGNParam_Click(object sender, EventArgs e)
        {
            if (SelectedPGNr != null && SelectedLiteDatabase != null)
            {
                if (SelectedLiteDatabase != null && activeParameterDisplay != null)
                {
                    foreach (Parameter prm in SelectedPGNr.ParameterList)
                    {
                        activeParameterDisplay.UpdateParameterList(prm, false);
                        prm.Selected = !prm.Selected;
                    }
                }
            }
        }

        #endregion

        #region PNGMessages(J1939Protocol.PNGMessages-properties

        /// <summary>
        /// Coupled player for generating event trigger
        /// </summary>
        [Category("Custom"),
        DefaultValue("None"),
        Description("Active Player component")]
        public LocalComponents.PlayCandata CanPlayer
        {
            get { return canPlayer; }
            // Attaching a player clears the dongle reference and hides the show-messages box. The
            // four handlers are added on every non-null assignment and are not removed here.
            set
            {
                canPlayer = value;
                if (canPlayer != null)
                {
                    canDongle = null;
                    chckBxShowMess.Visible = false;
                    canPlayer.MessagePlaying += new EventHandler(canPlayer_MessagePlaying);
                    canPlayer.StartPlaying += new EventHandler(canPlayer_StartPlaying);
                    canPlayer.StopPlaying += new EventHandler(canPlayer_StopPlaying);
                    canPlayer.MessageSelected += new EventHandler(canPlayer_MessageSelected);
                }
                this.Invalidate();
            }
        }

        [Category("Custom"),
        DefaultValue(false),
        Description("Set binding")]
        public bool Binding
        {
            get { return binding; }
            // Only stores the flag. The data source chosen in the constructor is not rebuilt.
            set 
            {
                binding = value;
                this.Invalidate(); 
            }
        }


        [Category("Custom"),
        DefaultValue("None"),
        Description("Active canbus component")]
        public CanBus.CanDongleComponent CanDongle
        {
            get { return canDongle; }
            // Mirrors CanPlayer: shows the checkbox, drops the player reference and subscribes to
            // received messages.
            set 
            {
                canDongle = value; 
                if (canDongle != null)
                {
                    chckBxShowMess.Visible = true;
                    canPlayer = null;
                    canDongle.Messagereceived += new EventHandler(canDongle_Messagereceived);
                }
                this.Invalidate();
            }
        }

        [Category("Custom"),
        DefaultValue("None"),
        Description("Parameter Display control")]
        public ParameterControls.ParameterDisplay ActiveParameterDisplay
        {
            get { return activeParameterDisplay; }
            set { activeParameterDisplay = value;
            }
        }

        /// <summary>
        /// Selected database
        /// </summary>
        [Category("Custom"),
        DefaultValue("None"),
        Description("Tittle")]
        public InitDatabase.DataBaseControl DataBaseControl
        {
            get { return dataBaseControl; }
            // The change handler tells the full database from the lite one by the sender's type.
            set { dataBaseControl = value;
                if (dataBaseControl != null)
                {
                    dataBaseControl.DataControlChange += new EventHandler(dataBaseControl_DataControlChange);
                }
            }
        }


        [Category("Custom"),
        DefaultValue(false),
        Description("Show messages")]
        public bool ShowMessages
        {
            get { return showMessages; }
            // Writing Checked raises CheckedChanged when the value changes. That handler re-reads
            // it into showMessages and, for false, rebinds the DTC list.
            set { showMessages = value;
                chckBxShowMess.Checked = showMessages;
            }
        }


        #endregion

        #region PNGMessages(J1939Protocol.PNGMessages-DataControlHandling

        /// <summary>
        /// Database selection handling
        /// </summary>
        void dataBaseControl_DataControlChange(object sender, EventArgs e)
        {
            #region database selection

            // An InitData sender supplies the CAN message count for ranges, while a J1939Lists
            // sender becomes the database used to decode messages.
            if (sender is InitData)
            {
                SelectedDatabase = sender as InitData;
            }
            if (sender is J1939Lists)
            {
                SelectedLiteDatabase = sender as J1939Lists;
                if (SelectedLiteDatabase != null)
                {
                    // Refills the source address combo from the new lite database, which is where
                    // selectedSourceAddresses comes from.
                    SelectedLiteDatabase.FillSourceAddresses(cmbBxSourceAddress, "", true);
                }
            }
            
            #endregion
        }

        #endregion

        #region PNGMessages(J1939Protocol.PNGMessages-eventhandling

        /// <summary>
        /// These events pass the group or status text as the sender argument, not inside EventArgs.
        /// </summary>
        public event EventHandler PGNSelectionChange;
        public event EventHandler PGNHandleDiagnostic;
        public event EventHandler StatusChange;

        protected void OnPGNSelectionChange(object PGN, EventArgs e)
        {
            if (PGNSelectionChange != null)
            {
                PGNSelectionChange(PGN, e);
            }
        }

        protected void OnPGNHandleDiagnostic(object PGN, EventArgs e)
        {
            if (PGNHandleDiagnostic != null)
            {
                PGNHandleDiagnostic(PGN, e);
            }
        }

        protected void OnStatusChange(object status, EventArgs e)
        {
            if (StatusChange != null)
            {
                StatusChange(status, e);
            }
        }

        /// <summary>
        /// Playback adds groups without refreshing, so in direct-bound mode the list box is brought
        /// up to date once playback stops.
        /// </summary>
        void canPlayer_StopPlaying(object sender, EventArgs e)
        {
            if (!binding)
            {
                myCurrencyManager.Refresh();
            }
        }

        void canPlayer_MessageSelected(object sender, EventArgs e)
        {
            if (PNGReceivelist != null)
            {
                // Matches the group whose ORDERNR equals the player message's Ordernumber. The
                // sender is expected to be a CanMess.
                ParameterGroupNr pgnr = PNGReceivelist.List.Find(delegate(ParameterGroupNr pgn) { return (pgn.ORDERNR == ((sender as CanMess).Ordernumber)); });
                if (pgnr != null)
                {
                    lstBxPNGlist.SelectedItem = pgnr;
                }
            }
        }

        void canPlayer_StartPlaying(object sender, EventArgs e)
        {
            // Starts each replay from an empty list. No refresh is made until playback stops.
            PNGReceivelist.List.Clear();
        }

        void canPlayer_MessagePlaying(object sender, EventArgs e)
        {
            CanMess cm = sender as CanMess;
            // Only extended (29-bit) identifiers are digested from the player, and only while a
            // lite database other than "None" is selected.
            if (cm.ExtendedId && PNGReceivelist.List != null && SelectedLiteDatabase != null && SelectedLiteDatabase.Database.DatabaseName != "None")
            {
                ParameterGroupNr pgnr = null;
                // In modes 1 and 2 nothing is digested until an address has been selected in the
                // combo. The player path passes the message's order number to Digest, while the
                // dongle path passes 0 and false.
                switch (AddressType)
                {
                    case 0:
                        pgnr = PNGReceivelist.Digest(cm, SelectedLiteDatabase, false, cm.Ordernumber, true);
                        if (pgnr != null)
                        {
                            pgnr.AnalyseData(true);
                        }
                        break;
                    case 1:
                        if (selectedSourceAddresses != null && cm.SA == selectedSourceAddresses.AdresId)
                        {
                            pgnr = PNGReceivelist.Digest(cm, SelectedLiteDatabase, false, cm.Ordernumber, true);
                            if (pgnr != null)
                            {
                                pgnr.AnalyseData(true);
                            }
                        }
                        break;
                    case 2:
                        if (selectedSourceAddresses != null && cm.PF == selectedSourceAddresses.AdresId)
                        {
                            pgnr = PNGReceivelist.Digest(cm, SelectedLiteDatabase, false, cm.Ordernumber, true);
                            if (pgnr != null)
                            {
                                pgnr.AnalyseData(true);
                            }
                        }
                        break;
                    default:
                        break;
                }

            }
        }

        void canDongle_Messagereceived(object sender, EventArgs e)
        {
            // Live messages are ignored unless show-messages is on. Unlike the player path, no
            // extended-id check is made here.
            if (showMessages)
            {
                CanMess cm = sender as CanMess;
                if (PNGReceivelist.List != null && SelectedLiteDatabase != null && SelectedLiteDatabase.Database.DatabaseName != "None")
                {
                    ParameterGroupNr pgnr = null;
                    switch (AddressType)
                    {
                        case (0):
                            pgnr = PNGReceivelist.Digest(cm, SelectedLiteDatabase, false, 0, false);
                            if (pgnr != null)
                            {
                                pgnr.AnalyseData(true);
                            }
                            break;
                        case (1):
                            if (selectedSourceAddresses != null && cm.SA == selectedSourceAddresses.AdresId)
                            {
                                pgnr = PNGReceivelist.Digest(cm, SelectedLiteDatabase, false, 0, false);
                                if (pgnr != null)
                                {
                                    pgnr.AnalyseData(true);
                                }
                            }
                            break;
                        case (2):
                            if (selectedSourceAddresses != null && cm.PF == selectedSourceAddresses.AdresId)
                            {
                                pgnr = PNGReceivelist.Digest(cm, SelectedLiteDatabase, false, 0, false);
                                if (pgnr != null)
                                {
                                    pgnr.AnalyseData(true);
                                }
                            }
                            break;
                    }
                    // With binding on, only the changed group is reset. Only positions above 0
                    // count, so a group at index 0 or not found (-1) skips both ResetItem and
                    // Refresh.
                    if (binding)
                    {
                        if (pgnr != null)
                        {
                            int idx = PNGReceivelist.List.IndexOf(pgnr);
                            if (idx > 0)
                            {
                                bs.ResetItem(idx);
                                this.myCurrencyManager.Refresh();
                            }
                        }
                    }
                    else
                    {
                        // Without binding, the list is refreshed after every handled message, even
                        // when the filter dropped it.
                        myCurrencyManager.Refresh();
                    }
                }
            }
        }

        #endregion

        #region PNGMessages(J1939Protocol.PNGMessages-controlHandling

        private void btnClearD1_Click(object sender, EventArgs e)
        {
            // Empties the shared list, then refreshes so the list box drops its rows.
            PNGReceivelist.List.Clear();
            if (binding)
            {
                lstBxPNGlist.ResetBindings();
                myCurrencyManager.Refresh();
            }
            else
            {
                myCurrencyManager.Refresh();
            }
        }

        private void chckBxShowMess_CheckedChanged(object sender, EventArgs e)
        {
            showMessages = (sender as CheckBox).Checked;
            // Turning display off rebinds the DTC list to the transport list. Assigning null first
            // makes the list box re-read a list object it may already hold.
            if (!showMessages)
            {
                lstBxDTC.DataSource = null;
                lstBxDTC.DataSource = PNGReceivelist.TransportList;
                lstBxDTC.DisplayMember = "Name";
                lstBxDTC.ValueMember = "ORDERNR";
            }
        }

        /// <summary>
        /// Show the parameters of the selected message
        /// </summary>
        private void lstBxPNGlist_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListBox lst = (ListBox)sender;
            SelectedPGNr = (ParameterGroupNr)lst.SelectedItem;
            if (SelectedPGNr != null)
            {
                // Default range when no player or full database is present. With both, it becomes
                // the number of CAN messages in the file, for example 2500.
                int range = 100;
                if (canPlayer != null && SelectedDatabase != null && SelectedDatabase.GetCanMsglijst() != null)
                {
                    range = SelectedDatabase.GetCanMsglijst().Count();
                }
                // Listeners get the group before it is analysed and before its parameters reach
                // the display.
                OnPGNSelectionChange(SelectedPGNr, e);
                SelectedPGNr.AnalyseData(true);
                if (activeParameterDisplay != null)
                {
                    foreach (Parameter prm in SelectedPGNr.ParameterList)
                    {
                        prm.Range = range;
                        activeParameterDisplay.UpdateParameterList(prm, false);
                    }
                }
                if (SelectedLiteDatabase != null && SelectedLiteDatabase.GetSPNandPGNLijst() != null)
                { 
                    // Picks the first database entry whose intPGN equals the group's PGN and makes
                    // it the database's selected SPN/PGN. Each entry is cast to SPNandPGN inside
                    // the search.
                    PDBase spnOfPgn = SelectedLiteDatabase.GetSPNandPGNLijst().Find(delegate(PDBase pm) { return (pm as SPNandPGN).intPGN == SelectedPGNr.PGN; });
                    if (spnOfPgn != null)
                    {
                        SelectedLiteDatabase.SelectedSPNandPGN = spnOfPgn as SPNandPGN;
                    }
                }
            }
        }

        /// <summary>
        /// Let the player play the down loaded PNG messages at Can-file
        /// </summary>
        private void rdBtnPlay_CheckedChanged(object sender, EventArgs e)
        {
            // Replays the collected groups in order on the calling thread, feeding each parameter
            // to the display and pausing between groups. Checking Stop ends both loops.
            RadioButton Btn = sender as RadioButton;
            if (Btn.Checked)
            {
                foreach (ParameterGroupNr pgnr in PNGReceivelist.List)
                {
                    pgnr.AnalyseData(false);
                    foreach (Parameter prm in pgnr.ParameterList)
                    {
                        if (SelectedDatabase != null && SelectedDatabase.GetCanMsglijst() != null)
                        {
                            // Only a parameter met for the first time gets its Range set from the
                            // CAN message count; later passes keep the value it already has.
                            if(!findLocalParameter(prm))
                                prm.Range = SelectedDatabase.GetCanMsglijst().Count();
                        }
                        if (activeParameterDisplay != null)
                            activeParameterDisplay.UpdateParameterList(prm, false);
                        if (rdBtnStop.Checked)
                        {
                            break;
                        }

                    }
                    int delay = pgnr.DeltaTime;
                    // A gap above 1000 is cut to 50, so a DeltaTime of 1500 waits 50 while 800
                    // waits 800.
                    if (delay > 1000)
                    {
                        delay = 50;
                    }
                    new Delay(delay);
                    // Reports progress, for example "Canfile line: 12 of 300".
                    OnStatusChange("Canfile line: " + pgnr.ORDERNR.ToString() + " of " + PNGReceivelist.List.Count.ToString(), e);
                    if (rdBtnStop.Checked)
                    {
                        break;
                    }
                }
                // Checking Stop at the end unchecks Play within the same group box. This raises
                // this handler again with Checked false, which does nothing.
                rdBtnStop.Checked = true;
            }
        }

        #endregion

        #region PNGMessages(J1939Protocol.PNGMessages-control events

        private void btnClrParam_Click(object sender, EventArgs e)
        {
            if (activeParameterDisplay != null)
            {
                // Asks the display to remove its device parameters tagged "SPN".
                activeParameterDisplay.RemoveDeviceParameters("SPN", true);
            }
        }

        #endregion

        #region PNGMessages(J1939Protocol.PNGMessages-ProcesCmddKey

        /// <summary>
        /// F1 and F2 each open a help file at a keyword index entry. Returning true marks the key
        /// as handled, so it is not passed on further.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F1)
            {
                HelpNavigator navigator = HelpNavigator.KeywordIndex;
                Help.ShowHelp(this, "Velrara.chm", navigator, "PGNCommunication");
                return true;
            }
            if (keyData == Keys.F2)
            {
                HelpNavigator navigator = HelpNavigator.KeywordIndex;
                Help.ShowHelp(this, "AlrevexComponents.chm", navigator, "PGNMessagesControl");
                return true;
            }
           
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion

        #region PNGMessages(J1939Protocol.PNGMessages-SelectBox for source addresses

        private void cmbBxSourceAddress_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Becomes null when the selected item is not a SourceAddresses, which stops filtering
            // in modes 1 and 2.
            selectedSourceAddresses = (sender as ComboBox).SelectedItem as SourceAddresses;
        }

        private void cmbBxAddressType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex follows the item order None, SA, DA, giving modes 0, 1 and 2.
            AddressType = ((sender as ComboBox).SelectedIndex);
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // Searches only when the list box is bound straight to the group list; with a
            // BindingSource as data source nothing happens. The first group whose Name contains
            // the text is selected, and the match is case-sensitive.
            if (txtBxSearch.Text != "" && lstBxPNGlist.DataSource is List<ParameterGroupNr>)
            {
                ParameterGroupNr gnrFound = (lstBxPNGlist.DataSource as List<ParameterGroupNr>).Find(delegate(ParameterGroupNr pdb) { return pdb.Name.Contains(txtBxSearch.Text); });
                if (gnrFound != null)
                {
                    lstBxPNGlist.SelectedItem = gnrFound;
                }
            }

        }

        #endregion

        #region Double click on lstBx shows DTC data

        private void lstBxDTC_DoubleClick(object sender, EventArgs e)
        {
            ListBox lst = (ListBox)sender;
            ParameterGroupNr pgnr = (ParameterGroupNr)lst.SelectedItem;
            if (pgnr != null)
            {
                // Only the diagnostic error code group raises PGNHandleDiagnostic on double click;
                // any other PGN is ignored.
                switch (pgnr.PGN)
                {
                    case ((int)PNGMessageType.diagnosticErrorCodes):
                        OnPGNHandleDiagnostic(pgnr, e);
                        break;
                    default:
                        break;
                }
            }
        }


        /// <summary>
        /// Show the parameters of the selected message
        /// </summary>
        private void lstBxDTC_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same steps as the main list's handler, applied to the transport list. It also
            // overwrites the shared SelectedPGNr.
            ListBox lst = (ListBox)sender;
            SelectedPGNr = (ParameterGroupNr)lst.SelectedItem;
            if (SelectedPGNr != null)
            {
                int range = 100;
                if (canPlayer != null && SelectedDatabase != null && SelectedDatabase.GetCanMsglijst() != null)
                {
                    range = SelectedDatabase.GetCanMsglijst().Count();
                }
                OnPGNSelectionChange(SelectedPGNr, e);
                SelectedPGNr.AnalyseData(true);
                if (activeParameterDisplay != null)
                {
                    foreach (Parameter prm in SelectedPGNr.ParameterList)
                    {
                        prm.Range = range;
                        activeParameterDisplay.UpdateParameterList(prm, false);
                    }
                }
                if (SelectedLiteDatabase != null && SelectedLiteDatabase.GetSPNandPGNLijst() != null)
                {
                    PDBase spnOfPgn = SelectedLiteDatabase.GetSPNandPGNLijst().Find(delegate(PDBase pm) { return (pm as SPNandPGN).intPGN == SelectedPGNr.PGN; });
                    if (spnOfPgn != null)
                    {
                        SelectedLiteDatabase.SelectedSPNandPGN = spnOfPgn as SPNandPGN;
                    }
                }
            }
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Container for designer-created components, released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ListBox lstBxPNGlist;
        public System.Windows.Forms.RadioButton rdBtnStop;
        public System.Windows.Forms.RadioButton rdBtnPlay;
        private System.Windows.Forms.Button btnClrParam;
        private System.Windows.Forms.CheckBox chckBxShowMess;
        private System.Windows.Forms.Button btnClearD1;
        private System.Windows.Forms.ComboBox cmbBxSourceAddress;
        private System.Windows.Forms.ComboBox cmbBxAddressType;
        private System.Windows.Forms.TextBox txtBxSearch;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.ListBox lstBxDTC;

        /// <summary>
        /// Releases designer components only on an explicit dispose. It does not unsubscribe from
        /// the dongle, player or database events.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout inside one group box and wires the control events to the handlers
        /// above. The address type combo's items are in the order the AddressType values rely on.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.txtBxSearch = new System.Windows.Forms.TextBox();
            this.btnSearch = new System.Windows.Forms.Button();
            this.cmbBxAddressType = new System.Windows.Forms.ComboBox();
            this.cmbBxSourceAddress = new System.Windows.Forms.ComboBox();
            this.btnClearD1 = new System.Windows.Forms.Button();
            this.chckBxShowMess = new System.Windows.Forms.CheckBox();
            this.btnClrParam = new System.Windows.Forms.Button();
            this.rdBtnStop = new System.Windows.Forms.RadioButton();
            this.rdBtnPlay = new System.Windows.Forms.RadioButton();
            this.lstBxPNGlist = new System.Windows.Forms.ListBox();
            this.lstBxDTC = new System.Windows.Forms.ListBox();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.lstBxDTC);
            this.groupBox3.Controls.Add(this.txtBxSearch);
            this.groupBox3.Controls.Add(this.btnSearch);
            this.groupBox3.Controls.Add(this.cmbBxAddressType);
            this.groupBox3.Controls.Add(this.cmbBxSourceAddress);
            this.groupBox3.Controls.Add(this.btnClearD1);
            this.groupBox3.Controls.Add(this.chckBxShowMess);
            this.groupBox3.Controls.Add(this.btnClrParam);
            this.groupBox3.Controls.Add(this.rdBtnStop);
            this.groupBox3.Controls.Add(this.rdBtnPlay);
            this.groupBox3.Controls.Add(this.lstBxPNGlist);
            this.groupBox3.Location = new System.Drawing.Point(3, 3);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(825, 427);
            this.groupBox3.TabIndex = 186;
            this.groupBox3.TabStop = false;
            // 
            // txtBxSearch
            // 
            this.txtBxSearch.Location = new System.Drawing.Point(419, 16);
            this.txtBxSearch.Name = "txtBxSearch";
            this.txtBxSearch.Size = new System.Drawing.Size(73, 20);
            this.txtBxSearch.TabIndex = 198;
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(361, 14);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(52, 23);
            this.btnSearch.TabIndex = 197;
            this.btnSearch.Text = "Search";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // cmbBxAddressType
            // 
            this.cmbBxAddressType.FormattingEnabled = true;
            this.cmbBxAddressType.Items.AddRange(new object[] {
            "None",
            "SA",
            "DA"});
            this.cmbBxAddressType.Location = new System.Drawing.Point(498, 16);
            this.cmbBxAddressType.Name = "cmbBxAddressType";
            this.cmbBxAddressType.Size = new System.Drawing.Size(57, 21);
            this.cmbBxAddressType.TabIndex = 196;
            this.cmbBxAddressType.SelectedIndexChanged += new System.EventHandler(this.cmbBxAddressType_SelectedIndexChanged);
            // 
            // cmbBxSourceAddress
            // 
            this.cmbBxSourceAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbBxSourceAddress.FormattingEnabled = true;
            this.cmbBxSourceAddress.Location = new System.Drawing.Point(561, 16);
            this.cmbBxSourceAddress.Name = "cmbBxSourceAddress";
            this.cmbBxSourceAddress.Size = new System.Drawing.Size(254, 21);
            this.cmbBxSourceAddress.TabIndex = 195;
            this.cmbBxSourceAddress.SelectedIndexChanged += new System.EventHandler(this.cmbBxSourceAddress_SelectedIndexChanged);
            // 
            // btnClearD1
            // 
            this.btnClearD1.Location = new System.Drawing.Point(109, 14);
            this.btnClearD1.Name = "btnClearD1";
            this.btnClearD1.Size = new System.Drawing.Size(40, 23);
            this.btnClearD1.TabIndex = 194;
            this.btnClearD1.Text = "Clear";
            this.btnClearD1.UseVisualStyleBackColor = true;
            this.btnClearD1.Click += new System.EventHandler(this.btnClearD1_Click);
            // 
            // chckBxShowMess
            // 
            this.chckBxShowMess.AutoSize = true;
            this.chckBxShowMess.Location = new System.Drawing.Point(256, 18);
            this.chckBxShowMess.Name = "chckBxShowMess";
            this.chckBxShowMess.Size = new System.Drawing.Size(104, 17);
            this.chckBxShowMess.TabIndex = 193;
            this.chckBxShowMess.Text = "Show Messages";
            this.chckBxShowMess.UseVisualStyleBackColor = true;
            this.chckBxShowMess.CheckedChanged += new System.EventHandler(this.chckBxShowMess_CheckedChanged);
            // 
            // btnClrParam
            // 
            this.btnClrParam.Location = new System.Drawing.Point(155, 14);
            this.btnClrParam.Name = "btnClrParam";
            this.btnClrParam.Size = new System.Drawing.Size(95, 23);
            this.btnClrParam.TabIndex = 191;
            this.btnClrParam.Text = "Clear parameters";
            this.btnClrParam.UseVisualStyleBackColor = true;
            this.btnClrParam.Click += new System.EventHandler(this.btnClrParam_Click);
            // 
            // rdBtnStop
            // 
            this.rdBtnStop.AutoSize = true;
            this.rdBtnStop.Location = new System.Drawing.Point(59, 17);
            this.rdBtnStop.Name = "rdBtnStop";
            this.rdBtnStop.Size = new System.Drawing.Size(47, 17);
            this.rdBtnStop.TabIndex = 184;
            this.rdBtnStop.TabStop = true;
            this.rdBtnStop.Text = "Stop";
            this.rdBtnStop.UseVisualStyleBackColor = true;
            // 
            // rdBtnPlay
            // 
            this.rdBtnPlay.AutoSize = true;
            this.rdBtnPlay.Location = new System.Drawing.Point(6, 17);
            this.rdBtnPlay.Name = "rdBtnPlay";
            this.rdBtnPlay.Size = new System.Drawing.Size(45, 17);
            this.rdBtnPlay.TabIndex = 183;
            this.rdBtnPlay.TabStop = true;
            this.rdBtnPlay.Text = "Play";
            this.rdBtnPlay.UseVisualStyleBackColor = true;
            this.rdBtnPlay.CheckedChanged += new System.EventHandler(this.rdBtnPlay_CheckedChanged);
            // 
            // lstBxPNGlist
            // 
            this.lstBxPNGlist.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstBxPNGlist.FormattingEnabled = true;
            this.lstBxPNGlist.Location = new System.Drawing.Point(5, 40);
            this.lstBxPNGlist.Name = "lstBxPNGlist";
            this.lstBxPNGlist.ScrollAlwaysVisible = true;
            this.lstBxPNGlist.Size = new System.Drawing.Size(810, 264);
            this.lstBxPNGlist.TabIndex = 182;
            this.lstBxPNGlist.SelectedIndexChanged += new System.EventHandler(this.lstBxPNGlist_SelectedIndexChanged);
            // 
            // lstBxDTC
            // 
            this.lstBxDTC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstBxDTC.FormattingEnabled = true;
            this.lstBxDTC.Location = new System.Drawing.Point(6, 313);
            this.lstBxDTC.Name = "lstBxDTC";
            this.lstBxDTC.Size = new System.Drawing.Size(809, 108);
            this.lstBxDTC.TabIndex = 199;
            this.lstBxDTC.SelectedIndexChanged += new System.EventHandler(this.lstBxDTC_SelectedIndexChanged);
            this.lstBxDTC.DoubleClick += new System.EventHandler(this.lstBxDTC_DoubleClick);
            // 
            // PNGMessages
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox3);
            this.MinimumSize = new System.Drawing.Size(500, 335);
            this.Name = "PNGMessages";
            this.Size = new System.Drawing.Size(831, 433);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
}
}
