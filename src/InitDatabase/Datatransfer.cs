/*
 * Lets the user pick tables from one database and hand them to a transfer into another. The
 * control subscribes to DataControlChange on the two DataBaseControl instances given through its
 * properties. When the source raises it with an InitData sender, the checked list is refilled from
 * that source's DatamanagersList. The target's event only records which InitData is the target.
 * The Transfer button acts only after both events have arrived.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Base;

namespace InitDatabase
{
    public partial class Datatransfer : UserControl
    {
        private InitData SelectedFromDatabase;
        private InitData SelectedToDatabase;
        public Datatransfer()
        {
            InitializeComponent();
        }
        private DataBaseControl fromDataBaseControl;
        [Category("Custom")]
        [DefaultValue("None")]
        [Description("Tittle")]
        public DataBaseControl FromDataBaseControl
        {
            get { return fromDataBaseControl; }
            set 
            {
                // A null value is stored without subscribing.
                fromDataBaseControl = value;
                if (fromDataBaseControl != null)
                {
                    fromDataBaseControl.DataControlChange += new EventHandler(fromDataBaseControl_DataControlChange);
                }
                                
            }
        }


        private DataBaseControl toDataBaseControl;
        [Category("Custom")]
        [DefaultValue("None")]
        [Description("Tittle")]
        public DataBaseControl ToDataBaseControl
        {
            get { return toDataBaseControl; }
            set 
            {
                toDataBaseControl = value;
                if (toDataBaseControl != null)
                {
                    toDataBaseControl.DataControlChange += new EventHandler(toDataBaseControl_DataControlChange);
                }
                                
            }
        }

        /// <summary>
        /// F1 and F2 open different help files at the "Datatransfer" keyword; returning true marks
        /// the key as handled, and all other keys go to the base handler.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F1)
            {
                HelpNavigator navigator = HelpNavigator.KeywordIndex;
                Help.ShowHelp(this, "Transvision.chm", navigator, "Datatransfer");
                return true;
            }
            if (keyData == Keys.F2)
            {
                HelpNavigator navigator = HelpNavigator.KeywordIndex;
                Help.ShowHelp(this, "AlrevexComponents.chm", navigator, "Datatransfer");
                return true;
            }


            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void toDataBaseControl_DataControlChange(object sender, EventArgs e)
        {
            // Events whose sender is not InitData are ignored, and the previous target stays
            // selected.
            if (sender is InitData)
            {
                SelectedToDatabase = sender as InitData;
            }
        }

        private void fromDataBaseControl_DataControlChange(object sender, EventArgs e)
        {
            if (sender is InitData)
            {
                SelectedFromDatabase = sender as InitData;
                // DataSource is cleared first because WinForms does not allow changing Items while
                // a data source is bound. If DatamanagersList is null, the list stays empty.
                chckdLstBxTables.DataSource = null;
                chckdLstBxTables.Items.Clear();
                if (SelectedFromDatabase.DatamanagersList != null)
                {
                    chckdLstBxTables.DataSource = SelectedFromDatabase.DatamanagersList;
                    chckdLstBxTables.DisplayMember = "Tablename";
                }

            }
        }

        private void btnTransfer_Click(object sender, EventArgs e)
        {
            // Nothing happens until both sides have reported a selection.
            if (SelectedFromDatabase != null && SelectedToDatabase != null)
            {
                List<DMBase> Selecteddms = new List<DMBase>();
                // Checked items are the DMBase objects bound from the source's DatamanagersList,
                // in list order.
                foreach (DMBase item in chckdLstBxTables.CheckedItems)
                {
                    Selecteddms.Add(item);
                }
                SelectedFromDatabase.SelectedDatamanagers = Selecteddms;
                SelectedFromDatabase.TransferData(SelectedToDatabase.Database);
            }
        }

        private void chckBxCheck_CheckedChanged(object sender, EventArgs e)
        {
            // Every item currently listed gets the check box's state, so unchecking it clears them
            // all.
            for (int i = 0; i < chckdLstBxTables.Items.Count; i++)
            {
                chckdLstBxTables.SetItemChecked(i, (sender as CheckBox).Checked);
            }
        }
    }
}
