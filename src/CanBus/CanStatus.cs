using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace CanBus
{
    /// <summary>
    /// provides a control that can read and display the Canbus status information
    /// </summary>

    public partial class CanStatus : UserControl
    {
        #region members

        /// <summary>
        /// Only read in GetDongleStatus; no dongle events are subscribed here.
        /// </summary>
        private CanDongleComponent dongleList;
        private string tittle = "Status";

        #endregion

        /// <summary>
        /// initializes component
        /// </summary>
        public CanStatus()
        {
            InitializeComponent();
        }

        #region public properties

        /// <summary>
        /// Title of the groupbox
        /// </summary>
        [Category("Custom")]
        [DefaultValue("Status")]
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
            }
        }

        #endregion

        #region public events

        /// <summary>
        /// statusResutl event contains a readable string of the status
        /// </summary>
        public event EventHandler StatusResult;

        #endregion

        /// <summary>
        /// Reads the status only when an active dongle is present; otherwise the controls keep
        /// their old values. DongleList must be set, because it is dereferenced without a null
        /// check.
        /// </summary>
        public void GetDongleStatus()
        {
            CanBusDongle ActiveCanbus;
            ActiveCanbus = this.DongleList.ActiveDongle;
            if ((null != ActiveCanbus) && ActiveCanbus.active)
            {
                // Example: status 69 (64 + 4 + 1) checks RxFifo, EI and ALI and clears the others.
                byte BusStat = ActiveCanbus.GetStatusInfo();
                //stat2
                this.chckBxRXFifo.Checked = ((BusStat & 1)== 1);
                this.chckBxTXFifo.Checked = ((BusStat & 2)== 2);
                this.chckBxEI.Checked = ((BusStat & 4)== 4);
                this.chckBxDOI.Checked = ((BusStat & 8)== 8);
                this.chckBxEPI.Checked = ((BusStat & 32) == 32) ;
                this.chckBxALI.Checked = ((BusStat & 64) == 64);
                this.chckBxBEI.Checked = ((BusStat & 128)== 128);

                // The same variable is reused for each extended status index.
                BusStat = ActiveCanbus.GetExtStatusInfo(0);
                this.txtBxStat1.Text = BusStat.ToString();
                BusStat = ActiveCanbus.GetExtStatusInfo(1);
                this.txtBxStat2.Text = BusStat.ToString();
                BusStat = ActiveCanbus.GetExtStatusInfo(2);
                this.chckBxInit.Checked = ((BusStat & 1) == 1);
                this.chckBxOvr.Checked = ((BusStat & 2) == 2);

                // Extended status 3 is not displayed; it goes to StatusResult as the sender.
                BusStat = ActiveCanbus.GetExtStatusInfo(3);
                if (this.StatusResult != null) { this.StatusResult.Invoke(BusStat,EventArgs.Empty); }
            }
        }

        #region user events

        private void btnStatus_Click(object sender, EventArgs e)
        {
            GetDongleStatus();
        } 

        #endregion

        /// <summary>
        /// Processes Windows messages.
        /// </summary>
        /// <param name="msg">The Windows <see cref="T:System.Windows.Forms.Message" /> to process.</param>
        /// <param name="keyData">One of the values of
        /// <see cref="T:System.Windows.Forms.Keys" /> that represents the key to
        /// process.</param>
        /// <returns>
        /// true if the key was processed by the control; otherwise, false.
        /// </returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // F1 opens the help index at "Can Status" and returns true so the key is not processed
            // further; other keys go to the base class.
            if (keyData == Keys.F1)
            {
                HelpNavigator hn = HelpNavigator.KeywordIndex; 
                Help.ShowHelp(this, "Belravan.chm", hn, "Can Status");
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
