/*
 * User control that cuts a From/To range of CAN messages out of the database selected elsewhere,
 * shows it in an embedded ListViewCanMsgs, totals its delta times, and can save the range as a new
 * diagnose run. The DataBaseControl and PlayCandata properties hook their events: a
 * DataControlChange from an InitData sets the database every button works on, and a message
 * selected in PlayCandata fills the From and To boxes unless that box is held. The Cut selection
 * button stores the cut range in LocalCanMsgs, which the Delta time button later sums, while
 * saving reads the range again and asks for a run name through CreateDialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using Base;
using InitDatabase;
using Diagnose;

namespace LocalComponents
{
    public class ManipulateCandata : UserControl
    {
        #region Member Fields
        /// <summary>
        /// Null until a DataControlChange arrives from an InitData; until then the Cut selection
        /// and Save buttons do nothing.
        /// </summary>
        InitData SelectedDatabase;
        DataBaseControl dataBaseControl;
        PlayCandata playCandata;
        /// <summary>
        /// Range shown by the last successful Cut selection; the Delta time button sums this list,
        /// not the current From/To values.
        /// </summary>
        List<PDBase> LocalCanMsgs;
        string tittle = "";
        #endregion Member Fields

        #region constructor
        public ManipulateCandata()
        {
            InitializeComponent();
        }
        #endregion constructor

        #region Properties
        /// <summary>
        /// Tittle
        /// </summary>
        [Category("Custom")]
        [DefaultValue("")]
        [Description("Tittle")]
        public string Tittle
        {
            get
            {
                return tittle;
            }
            set
            {
                tittle = value;
                // The caption of the outer group box follows this property.
                this.groupBox1.Text = tittle;
            }
        }
        /// <summary>
        /// PlayCandata
        /// </summary>
        [Category("Custom")]
        [DefaultValue("None")]
        [Description("Play Candata control")]
        public PlayCandata PlayCandata
        {
            get { return playCandata; }
            set 
            {
                playCandata = value;
                if (playCandata != null)
                {
                    // Each message selection in the play control is routed to
                    // playCandata_MessageSelected.
                    playCandata.MessageSelected +=new EventHandler(playCandata_MessageSelected);
                }
            }
        }

        /// <summary>
        /// Database component
        /// </summary>
        [Category("Custom")]
        [DefaultValue("None")]
        [Description("Database control")]
        public DataBaseControl DataBaseControl
        {
            get { return dataBaseControl; }
            set
            {
                dataBaseControl = value;
                if (dataBaseControl != null)
                {
                    // Changes are routed to dataBaseControl_DataControlChange.
                    dataBaseControl.DataControlChange += new EventHandler(dataBaseControl_DataControlChange);
                }
            }
        }
        #endregion Properties

        #region EventHandlers
        void dataBaseControl_DataControlChange(object sender, EventArgs e)
        {
            // Senders of any other type leave the previously selected database in place.
            if (sender is InitData )
            {
                SelectedDatabase = sender as InitData;
            }            
        }

        void  playCandata_MessageSelected (object sender, EventArgs e)
        {
            // rdBtnFrom, rdBtnTo and the "clear" radio button share grpBxMsgIndex, so at most one
            // is checked: checking a hold keeps that box while the other still follows the
            // selection, and "clear" lets both follow it. The sender must be a CanMess.
            if (rdBtnFrom.Checked == false)
            {
                nTxtbxMessageIndex.Text = (sender as CanMess).Ordernumber.ToString();
            }
            if (rdBtnTo.Checked == false)
            {
                nTxtbxLimit.Text = (sender as CanMess).Ordernumber.ToString();
            }
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            if (SelectedDatabase != null)
            {
                if (SelectedDatabase.GetCanMsglijst() != null)
                {
                    // The start is clamped to at least 1 and the end to the message count; with
                    // From 0, To 500 and 120 messages the cut becomes 1 to 120.
                    int from = nTxtbxMessageIndex.IntValue;
                    if (from < 1)
                    {
                        from = 1;
                    }
                    int to = nTxtbxLimit.IntValue;
                    if (to > SelectedDatabase.GetCanMsglijst().Count())
                    { 
                        to =  SelectedDatabase.GetCanMsglijst().Count();
                    }
                    // A reversed range, such as From 90 and To 40, leaves the list and
                    // LocalCanMsgs unchanged.
                    if (to >= from)
                    {
                        LocalCanMsgs = SelectedDatabase.GetCanMsglijstVanTot(from, to);
                        listViewCanMsgs1.ShowCanMsgs(LocalCanMsgs);
                    }
                }
            }
        }

        private void btnSaveEvalPart_Click(object sender, EventArgs e)
        {
            if (SelectedDatabase != null)
            {
                if (SelectedDatabase.GetCanMsglijst() != null)
                {
                    // Same clamping as btnUpdate_Click, so the saved range is the one Cut
                    // selection would show for these boxes.
                    int from = nTxtbxMessageIndex.IntValue;
                    if (from < 1)
                    {
                        from = 1;
                    }
                    int to = nTxtbxLimit.IntValue;
                    if (to > SelectedDatabase.GetCanMsglijst().Count())
                    {
                        to = SelectedDatabase.GetCanMsglijst().Count();
                    }
                    if (to >= from)
                    {
                        DiagnoseRun newRun = SelectedDatabase.NewDiagnoseRun();
                        // Location takes whatever textBox2 holds before the dialog; after OK,
                        // CreateDialog overwrites textBox2, so Name gets the newly entered text.
                        newRun.Location = textBox2.Text;
                        // On Cancel no run or message is saved and the run list is left as it was.
                        if (CreateDialog() == true)
                        {
                            newRun.Name = textBox2.Text;
                            // The run is saved before its messages, which each take
                            // newRun.Id.strId.
                            newRun.Save();
                            int index = 0;
                            // Messages are renumbered from 1 within the new run, so a cut of three
                            // messages is saved with Ordernumber 1, 2 and 3 whatever their old
                            // numbers were.
                            foreach (Diagnose.CanMess msg in SelectedDatabase.GetCanMsglijstVanTot(from, to))
                            {
                                index++;
                                msg.Ordernumber = index;
                                msg.DiagnoseRunId = newRun.Id.strId;
                                msg.Id.Id = "";
                                msg.Save();
                            }
                              // The run joins the database's run list and FillDiagRuns is called
                              // only after all its messages are written.
                              SelectedDatabase.GetDiaglijst().Add(newRun);
                              SelectedDatabase.FillDiagRuns();
                          }
                    }
                }
            }
        }

        private void btnDeltatime_Click(object sender, EventArgs e)
        {
            // Both stay 0 when no Cut selection has been made yet.
            Int32 deltaTime = 0;
            int meanTime = 0;
            if (LocalCanMsgs != null)
            {
                foreach (Diagnose.CanMess msg in LocalCanMsgs)
                {
                    deltaTime += msg.DeltaTime;
                }
                // Integer division truncates: deltas 10 and 11 give total 21 and mean 10.
                meanTime = deltaTime / LocalCanMsgs.Count;
            }
            nTxtbxDeltaTime.Text = deltaTime.ToString();
            nTxtbxMeanTime.Text = meanTime.ToString();
        }
        #endregion
        
        #region methods
        
        /// <summary>
        /// Shows a modal prompt for a run name; on OK the entered text is copied into textBox2 and
        /// true is returned, while Cancel, Esc or closing the window returns false and leaves
        /// textBox2 alone.
        /// </summary>
        public bool CreateDialog()
        {
            Form prompt = new Form();
            Button OkButton = new Button();
            Button CancelButton = new Button();
            TextBox textBox = new TextBox();

            textBox.Width = 250;
            textBox.Location = new Point(10, 10);

            OkButton.Text = "OK";
            // OK sits 10 pixels below the text box and Cancel 10 pixels below OK, all on the same
            // left edge.
            OkButton.Location = new Point(textBox.Left, textBox.Height + textBox.Top + 10);
            CancelButton.Text = "Cancel";
            CancelButton.Location = new Point(OkButton.Left, OkButton.Height + OkButton.Top + 10);

            OkButton.DialogResult = DialogResult.OK;
            CancelButton.DialogResult = DialogResult.Cancel;
            prompt.Text = "Enter run name";
            prompt.FormBorderStyle = FormBorderStyle.FixedDialog;
            // Enter and Esc press OK and Cancel through AcceptButton and CancelButton.
            prompt.AcceptButton = OkButton;
            prompt.CancelButton = CancelButton;
            prompt.StartPosition = FormStartPosition.CenterScreen;

            prompt.Controls.Add(OkButton);
            prompt.Controls.Add(CancelButton);
            prompt.Controls.Add(textBox);

            // ShowDialog blocks until a button with a DialogResult or the close box ends the
            // dialog.
            prompt.ShowDialog();

            if (prompt.DialogResult == DialogResult.OK)
            {
                textBox2.Text = textBox.Text;
                // A form shown with ShowDialog is hidden, not disposed, on close, so both branches
                // dispose it.
                prompt.Dispose();
                return true;
            }
            else
            {
                prompt.Dispose();
                return false;
            }
        }        
         #endregion methods 

        #region overrrides
        /// <summary>
        /// This dll: F1
        /// Alrevex code belonging to this component: F2
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // F1 and F2 open a help file at a keyword index entry; returning true consumes the key
            // so no child control sees it.
            if (keyData == (Keys.F1))
            {
                HelpNavigator navigator = HelpNavigator.KeywordIndex;
                Help.ShowHelp(this, "Transvision.chm", navigator, "Manipulatie messagefile");
                return true; //-- Show help for this function
            }
            if (keyData == (Keys.F2))
            {
                HelpNavigator navigator = HelpNavigator.KeywordIndex;
                Help.ShowHelp(this, "AlrevexComponents.chm", navigator, "ManipulateCandataComponent");
                return true; //-- Show help for this function
            }
            // All other keys get the normal handling.
            return base.ProcessCmdKey(ref msg, keyData);
        }
 
        #region Dispose

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Dispose

        #endregion Overrides

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.listViewCanMsgs1 = new LocalComponents.ListViewCanMsgs();
            this.grpBxMsgIndex = new System.Windows.Forms.GroupBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.nTxtbxDeltaTime = new LocalComponents.NumericTextbox();
            this.nTxtbxLimit = new LocalComponents.NumericTextbox();
            this.nTxtbxMessageIndex = new LocalComponents.NumericTextbox();
            this.btnSaveEvalPart = new System.Windows.Forms.Button();
            this.btnDeltatime = new System.Windows.Forms.Button();
            this.label15 = new System.Windows.Forms.Label();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.rdBtnTo = new System.Windows.Forms.RadioButton();
            this.rdBtnFrom = new System.Windows.Forms.RadioButton();
            this.lblMessageIndex = new System.Windows.Forms.Label();
            this.nTxtbxMeanTime = new LocalComponents.NumericTextbox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.grpBxMsgIndex.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.listViewCanMsgs1);
            this.groupBox1.Controls.Add(this.grpBxMsgIndex);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(650, 385);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // listViewCanMsgs1
            // 
            this.listViewCanMsgs1.Location = new System.Drawing.Point(2, 94);
            this.listViewCanMsgs1.Name = "listViewCanMsgs1";
            this.listViewCanMsgs1.SelectedItem = null;
            this.listViewCanMsgs1.Size = new System.Drawing.Size(647, 291);
            this.listViewCanMsgs1.TabIndex = 41;
            // 
            // grpBxMsgIndex
            // 
            this.grpBxMsgIndex.Controls.Add(this.label2);
            this.grpBxMsgIndex.Controls.Add(this.label1);
            this.grpBxMsgIndex.Controls.Add(this.nTxtbxMeanTime);
            this.grpBxMsgIndex.Controls.Add(this.textBox2);
            this.grpBxMsgIndex.Controls.Add(this.nTxtbxDeltaTime);
            this.grpBxMsgIndex.Controls.Add(this.nTxtbxLimit);
            this.grpBxMsgIndex.Controls.Add(this.nTxtbxMessageIndex);
            this.grpBxMsgIndex.Controls.Add(this.btnSaveEvalPart);
            this.grpBxMsgIndex.Controls.Add(this.btnDeltatime);
            this.grpBxMsgIndex.Controls.Add(this.label15);
            this.grpBxMsgIndex.Controls.Add(this.radioButton3);
            this.grpBxMsgIndex.Controls.Add(this.btnUpdate);
            this.grpBxMsgIndex.Controls.Add(this.rdBtnTo);
            this.grpBxMsgIndex.Controls.Add(this.rdBtnFrom);
            this.grpBxMsgIndex.Controls.Add(this.lblMessageIndex);
            this.grpBxMsgIndex.Location = new System.Drawing.Point(7, 20);
            this.grpBxMsgIndex.Name = "grpBxMsgIndex";
            this.grpBxMsgIndex.Size = new System.Drawing.Size(637, 69);
            this.grpBxMsgIndex.TabIndex = 40;
            this.grpBxMsgIndex.TabStop = false;
            this.grpBxMsgIndex.Text = "MessageIndex:";
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(485, 10);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(146, 20);
            this.textBox2.TabIndex = 80;
            // 
            // nTxtbxDeltaTime
            // 
            this.nTxtbxDeltaTime.AllowSpace = false;
            this.nTxtbxDeltaTime.Location = new System.Drawing.Point(323, 39);
            this.nTxtbxDeltaTime.Name = "nTxtbxDeltaTime";
            this.nTxtbxDeltaTime.numberNotation = "en-US";
            this.nTxtbxDeltaTime.Size = new System.Drawing.Size(100, 20);
            this.nTxtbxDeltaTime.TabIndex = 79;
            // 
            // nTxtbxLimit
            // 
            this.nTxtbxLimit.AllowSpace = false;
            this.nTxtbxLimit.Location = new System.Drawing.Point(49, 42);
            this.nTxtbxLimit.Name = "nTxtbxLimit";
            this.nTxtbxLimit.numberNotation = "en-US";
            this.nTxtbxLimit.Size = new System.Drawing.Size(100, 20);
            this.nTxtbxLimit.TabIndex = 78;
            // 
            // nTxtbxMessageIndex
            // 
            this.nTxtbxMessageIndex.AllowSpace = false;
            this.nTxtbxMessageIndex.Location = new System.Drawing.Point(49, 13);
            this.nTxtbxMessageIndex.Name = "nTxtbxMessageIndex";
            this.nTxtbxMessageIndex.numberNotation = "en-US";
            this.nTxtbxMessageIndex.Size = new System.Drawing.Size(100, 20);
            this.nTxtbxMessageIndex.TabIndex = 77;
            // 
            // btnSaveEvalPart
            // 
            this.btnSaveEvalPart.Location = new System.Drawing.Point(368, 8);
            this.btnSaveEvalPart.Name = "btnSaveEvalPart";
            this.btnSaveEvalPart.Size = new System.Drawing.Size(111, 23);
            this.btnSaveEvalPart.TabIndex = 75;
            this.btnSaveEvalPart.Text = "Save in database";
            this.btnSaveEvalPart.UseVisualStyleBackColor = true;
            this.btnSaveEvalPart.Click += new System.EventHandler(this.btnSaveEvalPart_Click);
            // 
            // btnDeltatime
            // 
            this.btnDeltatime.Location = new System.Drawing.Point(211, 37);
            this.btnDeltatime.Name = "btnDeltatime";
            this.btnDeltatime.Size = new System.Drawing.Size(66, 23);
            this.btnDeltatime.TabIndex = 76;
            this.btnDeltatime.Text = "Delta time";
            this.btnDeltatime.UseVisualStyleBackColor = true;
            this.btnDeltatime.Click += new System.EventHandler(this.btnDeltatime_Click);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(15, 42);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(23, 13);
            this.label15.TabIndex = 43;
            this.label15.Text = "To:";
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.Location = new System.Drawing.Point(220, 11);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(48, 17);
            this.radioButton3.TabIndex = 42;
            this.radioButton3.TabStop = true;
            this.radioButton3.Text = "clear";
            this.radioButton3.UseVisualStyleBackColor = true;
            // 
            // btnUpdate
            // 
            this.btnUpdate.Location = new System.Drawing.Point(283, 8);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(79, 23);
            this.btnUpdate.TabIndex = 35;
            this.btnUpdate.Text = "Cut selection ";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // rdBtnTo
            // 
            this.rdBtnTo.AutoSize = true;
            this.rdBtnTo.Location = new System.Drawing.Point(160, 40);
            this.rdBtnTo.Name = "rdBtnTo";
            this.rdBtnTo.Size = new System.Drawing.Size(45, 17);
            this.rdBtnTo.TabIndex = 39;
            this.rdBtnTo.TabStop = true;
            this.rdBtnTo.Text = "hold";
            this.rdBtnTo.UseVisualStyleBackColor = true;
            // 
            // rdBtnFrom
            // 
            this.rdBtnFrom.AutoSize = true;
            this.rdBtnFrom.Location = new System.Drawing.Point(160, 12);
            this.rdBtnFrom.Name = "rdBtnFrom";
            this.rdBtnFrom.Size = new System.Drawing.Size(45, 17);
            this.rdBtnFrom.TabIndex = 38;
            this.rdBtnFrom.TabStop = true;
            this.rdBtnFrom.Text = "hold";
            this.rdBtnFrom.UseVisualStyleBackColor = true;
            // 
            // lblMessageIndex
            // 
            this.lblMessageIndex.AutoSize = true;
            this.lblMessageIndex.Location = new System.Drawing.Point(15, 16);
            this.lblMessageIndex.Name = "lblMessageIndex";
            this.lblMessageIndex.Size = new System.Drawing.Size(33, 13);
            this.lblMessageIndex.TabIndex = 4;
            this.lblMessageIndex.Text = "From:";
            // 
            // nTxtbxMeanTime
            // 
            this.nTxtbxMeanTime.AllowSpace = false;
            this.nTxtbxMeanTime.Location = new System.Drawing.Point(472, 38);
            this.nTxtbxMeanTime.Name = "nTxtbxMeanTime";
            this.nTxtbxMeanTime.numberNotation = "en-US";
            this.nTxtbxMeanTime.Size = new System.Drawing.Size(100, 20);
            this.nTxtbxMeanTime.TabIndex = 81;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(283, 42);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(34, 13);
            this.label1.TabIndex = 82;
            this.label1.Text = "Total:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(429, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(37, 13);
            this.label2.TabIndex = 83;
            this.label2.Text = "Mean:";
            // 
            // ManipulateCandata
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "ManipulateCandata";
            this.Size = new System.Drawing.Size(662, 389);
            this.groupBox1.ResumeLayout(false);
            this.grpBxMsgIndex.ResumeLayout(false);
            this.grpBxMsgIndex.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion Component Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox grpBxMsgIndex;
        private System.Windows.Forms.Button btnSaveEvalPart;
        private System.Windows.Forms.Button btnDeltatime;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.Button btnUpdate;
        /// <summary>
        /// Public, so code outside the control can read or set the hold for the To box.
        /// </summary>
        public System.Windows.Forms.RadioButton rdBtnTo;
        /// <summary>
        /// Public, so code outside the control can read or set the hold for the From box.
        /// </summary>
        public System.Windows.Forms.RadioButton rdBtnFrom;
        private System.Windows.Forms.Label lblMessageIndex;
        private ListViewCanMsgs listViewCanMsgs1;
        /// <summary>
        /// Shows the summed delta time of LocalCanMsgs; nTxtbxMeanTime shows the mean.
        /// </summary>
        private NumericTextbox nTxtbxDeltaTime;
        /// <summary>
        /// End of the range; filled from PlayCandata selections unless rdBtnTo is checked.
        /// </summary>
        private NumericTextbox nTxtbxLimit;
        /// <summary>
        /// Start of the range; filled from PlayCandata selections unless rdBtnFrom is checked.
        /// </summary>
        private NumericTextbox nTxtbxMessageIndex;
        /// <summary>
        /// Run name, written by CreateDialog and read by btnSaveEvalPart_Click.
        /// </summary>
        private System.Windows.Forms.TextBox textBox2;
        private NumericTextbox nTxtbxMeanTime;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
    }
}
