/*
 * Shows the diagnostic trouble codes of a parameter group in a WinForms list box. When the
 * PNGMessages source raises PGNHandleDiagnostic, the sending ParameterGroupNr's DTC list is bound
 * and each DTC's SPN is looked up in the diagnostic error code list of the database last received
 * through DataBaseControl's DataControlChange. Matches are collected in Errorlist, which the Show
 * Errors button can bind in place of the DTCs. Selecting either kind of item sets the database's
 * selected diagnostic code, and Info opens a dialog with the matched entries' texts. Matching only
 * happens once a database has arrived, so that event should precede diagnostic events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Base;
using InitDatabase;
using ParameterControls;

namespace J1939Protocol
{
    /// <summary>
    ///   Summary description for DTC 's
    /// </summary>
    public class DTCControl : UserControl
    {
        #region Properties

        /// <summary>
        /// </summary>
        /// <value> The PNG messages. </value>
        [Category("Custom")]
        [DefaultValue("None")]
        [Description("Active PNG groupnr component")]
        public PNGMessages pngMessages
        {
            get { return pngGroupnr; }
            set
            {
                pngGroupnr = value;
                if (pngGroupnr != null)
                {
                    // The handler is attached only when a non-null source is given, so assigning
                    // null leaves the control without a diagnostic source.
                    pngGroupnr.PGNHandleDiagnostic += pngGroupnr_PGNHandleDiagnostic;
                }
            }
        }

        /// <summary>
        /// </summary>
        /// <value> The data base control. </value>
        [Category("Custom")]
        [DefaultValue("None")]
        [Description("Tittle")]
        public DataBaseControl DataBaseControl
        {
            get { return dataBaseControl; }
            set
            {
                dataBaseControl = value;
                if (dataBaseControl != null)
                {
                    // Only non-null controls are subscribed, and until their event fires
                    // SelectedDatabase stays null and no lookups are made.
                    dataBaseControl.DataControlChange += dataBaseControl_DataControlChange;
                }
            }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        ///   Initializes a new instance of the <see cref="DTCControl" /> class.
        /// </summary>
        public DTCControl()
        {
            // This call is required by the Windows.Forms Form Designer.
            InitializeComponent();
        }

        #endregion Constructor

        #region Events

        private void pngGroupnr_PGNHandleDiagnostic(object sender, EventArgs e)
        {
            // The sender, not the event args, carries the parameter group, and any other sender
            // type is ignored.
            SelectedPGNr = sender as ParameterGroupNr;
            if (SelectedPGNr != null)
            {
                // Errorlist is emptied first so it holds only the matches for this parameter
                // group.
                Errorlist.Clear();
                // The conversion runs before DtcList is read, so the binding and matching below
                // see its result.
                SelectedPGNr.ConvertErrorMessageListToDtc();
                listBox1.DataSource = SelectedPGNr.DtcList;
                listBox1.DisplayMember = "Info";
                listBox1.ValueMember = "ordernr";
                // Refreshing the CurrencyManager makes the list box re-read the items even when
                // the same list instance is bound again.
                CurrencyManager cm = (CurrencyManager)listBox1.BindingContext[SelectedPGNr.DtcList];
                cm.Refresh();
                // Find returns the first entry whose code equals the SPN, so DTCs with SPNs 100
                // and 110 against a database holding only 100 give one Errorlist entry; two DTCs
                // sharing an SPN add that entry twice.
                foreach (var dtc in SelectedPGNr.DtcList)
                {
                    //look for diagnostic code in database
                    if (dtc is Dtc && SelectedDatabase != null && SelectedDatabase.GetDiagErrorCodeLijst() != null)
                    {
                        PDBase s = SelectedDatabase.GetDiagErrorCodeLijst().Find(pm => (pm as Diagnose.DiagErrorCodes).code == dtc.SPN);
                        if (s != null)
                        {
                            Errorlist.Add(s);
                        }
                    }
                }
            }
        }

        private void dataBaseControl_DataControlChange(object sender, EventArgs e)
        {
            // Senders that are not InitData are ignored and the previous database is kept.
            if(sender is InitData)
            {
                SelectedDatabase = sender as InitData;
            }
        }

        /// <summary>
        /// Selects the correct DTC in the passed listbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The list box holds Dtc items or DiagErrorCodes items depending on whether the DTC
            // list or Errorlist was bound last, so both cases are handled.
            ListBox button = (ListBox)sender;
            if (button.SelectedItem != null)
            {
                // a Dtc. select the correct DiagErrorCode
                if (button.SelectedItem is Dtc)
                {
                    Dtc dtc = (Dtc)button.SelectedItem;
                    if (dtc != null && SelectedDatabase != null && SelectedDatabase.GetDiagErrorCodeLijst() != null)
                    {
                        // A Dtc is mapped to its database entry by SPN, as in the diagnostic
                        // handler; with no match the selection is left unchanged.
                        PDBase s = SelectedDatabase.GetDiagErrorCodeLijst().Find(pm => (pm as Diagnose.DiagErrorCodes).code == dtc.SPN);
                        if (s != null)
                        {
                            //inform all subscribers by setting the selected diagnostic code
                            SelectedDatabase.selectedDiagErrorCode = s as Diagnose.DiagErrorCodes;
                        }
                    }
                }
                else if (button.SelectedItem is Diagnose.DiagErrorCodes)
                {
                    //inform all subscribers by setting the selected diagnostic code
                    SelectedDatabase.selectedDiagErrorCode = (Diagnose.DiagErrorCodes)button.SelectedItem;
                }
            }
        }

        /// <summary>
        /// Process Command Keys
        /// </summary>
        /// <param name="msg">Message object</param>
        /// <param name="keyData">Key data</param>
        /// <returns>bool value</returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Returning true marks F1 and F2 as handled, and every other key goes to the base
            // handling.
            switch (keyData)
            {
                // Show the F1 general help
                case Keys.F1:
                    HelpNavigator navigator = HelpNavigator.KeywordIndex;
                    Help.ShowHelp(this, "Velrara.chm", navigator, "DTC");
                    return true;

                // Show the F2 kwyword specific help
                case Keys.F2:
                    HelpNavigator navigator1 = HelpNavigator.KeywordIndex;
                    Help.ShowHelp(this, "AlrevexComponents.chm", navigator1, "DTCControl");
                    return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void btnErrors_Click(object sender, EventArgs e)
        {
            // With no matches the current binding is kept, so the button then has no effect.
            if (Errorlist.Count > 0)
            {
                listBox1.DataSource = Errorlist;
                listBox1.DisplayMember = "Info";
                CurrencyManager cm = (CurrencyManager)listBox1.BindingContext[Errorlist];
                cm.Refresh();
            }
        }



        private void btnInfo_Click(object sender, EventArgs e)
        {
            if (Errorlist != null)
            {
                //Show all info
                Diagnose.Parameter p = new Diagnose.Parameter();
                ParameterInfo i = new ParameterInfo();
                i.init(p);
                // Each entry is cast to DiagErrorCodes, and each text is written to strValue with
                // blnChange set after every write, four times per entry.
                foreach (Diagnose.DiagErrorCodes ed in Errorlist)
                {
                    p.strValue = "Error discription: " + ed.code + "\r\n";
                    p.blnChange = true;
                    // Literal backslash-n sequences stored in the text become Windows line breaks.
                    p.strValue = ed.InfoNL.Replace("\\n", "\r\n");
                    p.blnChange = true;
                    p.strValue = "Error Symptom: " + ed.code + "\r\n";
                    p.blnChange = true;
                    p.strValue = ed.Symptom.Replace("\\n", "\r\n");
                    p.blnChange = true;
                }
                i.Dock = DockStyle.Fill;
                // The dialog is sized 20 pixels larger than the info control in each direction and
                // shown modally.
                Form f = new Form() { Width = i.Width + 20, Height = i.Height + 20 };
                f.Controls.Add(i);
                f.ShowDialog();
            }

        }
        #endregion Events

        /// <summary>
        ///   Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        ///   Required method for Designer support - do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            groupBox1 = new GroupBox();
            listBox1 = new ListBox();
            btnErrors = new Button();
            btnInfo = new Button();
            saveFileDialog1 = new SaveFileDialog();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // groupBox1
            // 
            groupBox1.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right);
            groupBox1.Controls.Add(btnInfo);
            groupBox1.Controls.Add(btnErrors);
            groupBox1.Controls.Add(listBox1);
            groupBox1.Location = new System.Drawing.Point(0, 3);
            groupBox1.Name = "groupBox1";
            groupBox1.RightToLeft = RightToLeft.No;
            groupBox1.Size = new System.Drawing.Size(318, 301);
            groupBox1.TabIndex = 1;
            groupBox1.TabStop = false;
            groupBox1.Text = "DTC 's";
            // 
            // listBox1
            // 
            listBox1.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right);
            listBox1.FormattingEnabled = true;
            listBox1.Location = new System.Drawing.Point(6, 48);
            listBox1.Name = "listBox1";
            listBox1.Size = new System.Drawing.Size(306, 238);
            listBox1.TabIndex = 0;
            listBox1.SelectedIndexChanged += listBox1_SelectedIndexChanged;
            // 
            // btnErrors
            // 
            btnErrors.Location = new System.Drawing.Point(6, 16);
            btnErrors.Name = "btnErrors";
            btnErrors.Size = new System.Drawing.Size(74, 23);
            btnErrors.TabIndex = 1;
            btnErrors.Text = "Show Errors";
            btnErrors.UseVisualStyleBackColor = true;
            btnErrors.Click += btnErrors_Click;
            // 
            // btnInfo
            // 
            btnInfo.Location = new System.Drawing.Point(267, 16);
            btnInfo.Name = "btnInfo";
            btnInfo.Size = new System.Drawing.Size(45, 23);
            btnInfo.TabIndex = 2;
            btnInfo.Text = "Info";
            btnInfo.UseVisualStyleBackColor = true;
            btnInfo.Click += btnInfo_Click;
            // 
            // DTCControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(groupBox1);
            MinimumSize = new System.Drawing.Size(320, 150);
            Name = "DTCControl";
            Size = new System.Drawing.Size(320, 307);
            groupBox1.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private PNGMessages pngGroupnr;
        private IContainer components;
        private DataBaseControl dataBaseControl;
        private InitData SelectedDatabase;
        private GroupBox groupBox1;
        private ListBox listBox1;
        private Button btnErrors;
        private Button btnInfo;
        /// <summary>
        /// Rebuilt on each diagnostic event and bound to the list box by Show Errors.
        /// </summary>
        private List<PDBase> Errorlist = new List<PDBase>();
        private SaveFileDialog saveFileDialog1;
        /// <summary>
        /// The parameter group from the last diagnostic event, or null when its sender was not a
        /// ParameterGroupNr.
        /// </summary>
        private ParameterGroupNr SelectedPGNr;
    }
}
