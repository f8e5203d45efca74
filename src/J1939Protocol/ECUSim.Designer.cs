using CanBus;
using Diagnose;
using Logging;

namespace J1939Protocol
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using InitDatabase;
    using parameterDevice;
    using ParameterControls;
    using LuaParameter;
    using Base;
    using LocalComponents;

    partial class ECUSim : UserControl
    { // BEGIN CLASS
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox20;
        private System.Windows.Forms.CheckedListBox checkedListBox1;
        private System.Windows.Forms.GroupBox groupBox21;
        public  System.Windows.Forms.RadioButton rBStopSim;
        public  System.Windows.Forms.RadioButton rBStartSim;
        private System.ComponentModel.BackgroundWorker bckgrdWrkrSimone;
        private System.Windows.Forms.Button btnRequest;
        private System.Windows.Forms.Button btnSend;
        private System.Windows.Forms.Button btnCheckall;
        private System.Windows.Forms.Button btnClrParam;
        private System.Windows.Forms.ListBox lstBxPNGlist;
        private System.Windows.Forms.CheckBox chckBxShowMess;
        private System.Windows.Forms.Button btnReload;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label25;
        private HexTextbox hxTxtbxLsb;
        private HexTextbox hxTxtbxMsb;
        private System.Windows.Forms.ComboBox cmbBxSourceAddress;
        private System.Windows.Forms.ComboBox cmbBxDestAddress;

        protected override void Dispose(bool disposing)
        { // BEGIN Dispose(bool)
            if (disposing && (components != null))
            { // BEGIN IF
                components.Dispose();
            } // END IF
            base.Dispose(disposing);
        } // END Dispose(bool)

        /// <summary>
        /// Database control
        /// </summary>
        [Category("Custom")]
        [DefaultValue("None")]
        [Description("Database control")]
        public DataBaseControl DataBaseControl
        { // BEGIN DataBaseControl
            get { return dataBaseControl; }
            set
            { // BEGIN set
                dataBaseControl = value;
                if (dataBaseControl != null)
                { // BEGIN IF
                    dataBaseControl.DataControlChange += dataBaseControl_DataControlChange;
                } // END IF
            } // END set
        } // END DataBaseControl

        /// <summary>
        /// Luascript
        /// </summary>
        [Category("Custom")]
        [DefaultValue("None")]
        [Description("Active luascript component")]
        public LuaScript LScript
        { // BEGIN LScript
            get { return luaScript; }
            set
            { // BEGIN set
                luaScript = value;
                if (luaScript != null)
                { // BEGIN IF
                    luaScript.SendSimMessage += luaScript_SendSimMessage;
                } // END IF
            } // END set
        } // END LScript

        /// <summary>
        /// Luascript
        /// </summary>
        void luaScript_SendSimMessage(object sender, EventArgs e)
        { // BEGIN luaScript_SendSimMessage(object, EventArgs)
            string pgnAcronym = sender as string;
            if ((pgnAcronym != null) && (pgnAcronym != ""))
            { // BEGIN IF
                ParameterGroupNr pgn = PNGSendlist.List.Find(pgnn => pgnn.Acronym == pgnAcronym);
                if (pgn != null)
                { // BEGIN IF
                    pgn.Send = true;
                } // END IF
            } // END IF
        } // END luaScript_SendSimMessage(object, EventArgs)

        /// <summary>
        /// Active devices
        /// </summary>
        [Category("Custom")]
        [DefaultValue("None")]
        [Description("Active Devices component")]
        public ActiveDevices ActDevices
        { // BEGIN ActDevices
            get { return activeDevices; }
            set
            { // BEGIN set
                activeDevices = value;
                if (activeDevices != null)
                { // BEGIN IF
                    activeDevices.SendSimMessage += activeDevices_SendSimMessage;
                } // END IF
            } // END set
        } // END ActDevices

        /// <summary>
        /// Active devices 
        /// </summary>
        void activeDevices_SendSimMessage(object sender, EventArgs e)
        { // BEGIN activeDevices_SendSimMessage(object, EventArgs)
            Parameter p = sender as Parameter;
            if ((p != null) && (p.OpCode == "MOTORRPM"))
            { // BEGIN IF
                double rpm = p.Value / 1;
                double peffect = 0;
                if (rpm > 550)
                { // BEGIN IF
                    peffect = ((rpm - 550) * 0.046) + 30;
                } // END IF
                if (rpm >= 1186)
                { // BEGIN IF
                    if ((rpm > 1500) && (rpm < 1570) && (rpm > lastRpm)
                        || (rpm > 1800) && (rpm < 1850) && (rpm > lastRpm))
                    { // BEGIN IF
                        peffect = -10;
                    } // END IF
                    else
                    { // BEGIN ELSE
                        peffect = 97;
                    } // END ELSE
                } // END IF
                string pgnAcronym = "EEC1";
                ParameterGroupNr pgn = PNGSendlist.List.Find(pgnn => pgnn.Acronym == pgnAcronym);
                pgnAcronym = "TCO1";
                ParameterGroupNr pgnSpeed = PNGSendlist.List.Find(pgnn => pgnn.Acronym == pgnAcronym);
                lastRpm = rpm;
                if (pgn != null)
                { // BEGIN IF
                    pgn.SetParameterValue("190", rpm);
                    pgn.SetParameterValue("512", peffect);
                    pgn.SetParameterValue("513", peffect);
                    pgn.SetParameterValue("2432", peffect);
                    pgn.SetParameterValue("91", peffect);
                    pgn.Send = true;
                } // END IF
                if (pgnSpeed != null)
                { // BEGIN IF
                    pgnSpeed.SetParameterValue("1623", rpm);
                    pgnSpeed.Send = true;
                } // END IF
            } // END IF
        } // END activeDevices_SendSimMessage(object, EventArgs)

        /// <summary>
        /// Active canbus component
        /// </summary>
        [Category("Custom")]
        [DefaultValue("None")]
        [Description("Active canbus component")]
        public CanDongleComponent CanDongle
        { // BEGIN CanDongle
            get { return canDongle; }
            set
            { // BEGIN set
                canDongle = value;
                if (canDongle != null)
                { // BEGIN IF
                    canDongle.Messagereceived += canDongle_Messagereceived;
                } // END IF
            } // END set
        } // END CanDongle

        /// <summary>
        /// Active canbus component
        /// </summary>
        void canDongle_Messagereceived(object sender, EventArgs e)
        { // BEGIN canDongle_Messagereceived(object, EventArgs)
            if (showMessages == true)
            { // BEGIN IF
                CanMess receivedMessage = sender as CanMess;
                if ((receivedMessage.PF == 0) && (PNGReceivelist.List != null) && (SelectedDatabase != null)
                    && (SelectedDatabase.Database.DatabaseName != "None"))
                { // BEGIN IF 
                    ParameterGroupNr pgn = PNGReceivelist.Digest(receivedMessage, SelectedDatabase, false, 0, false);
                    if (pgn != null)
                    { // BEGIN IF
                        pgn.AnalyseData(true);
                    } // END IF
                    ((CurrencyManager)lstBxPNGlist.BindingContext[PNGReceivelist.List]).Refresh();
                } // END IF
            } // END IF
        } // END canDongle_Messagereceived(object, EventArgs)

        /// <summary>
        /// ECU list
        /// </summary>
        [Category("Custom")]
        [DefaultValue(ECUType.ECUEngine)]
        [Description("ECU list")]
        public ECUType SelectedECU
        { // BEGIN SelectedECU
            get { return selectedECU; }
            set
            { // BEGIN set
                selectedECU = value;
            } // END set
        } // END SelectedECU

        /// <summary>
        /// Active parameterdisplay
        /// </summary>
        [Category("Custom")]
        [DefaultValue("None")]
        [Description("Parameter Display control")]
        public ParameterDisplay ActiveParameterDisplay
        { // BEGIN ActiveParameterDisplay
            get { return activeParameterDisplay; }
            set { activeParameterDisplay = value; }
        } // END ActiveParameterDisplay

        /// <summary>
        /// Database control
        /// </summary>
        void dataBaseControl_DataControlChange(object sender, EventArgs e)
        { // BEGIN dataBaseControl_DataControlChange(object, EventArgs)
            if (sender is J1939Lists)
            { // BEGIN IF
                SelectedDatabase = sender as J1939Lists;
                ReloadSimList();
                
                if (SelectedDatabase != null)
                {
                    SelectedDatabase.FillSourceAddresses(cmbBxSourceAddress, "", true);
                    SelectedDatabase.FillDestAddresses(cmbBxDestAddress, "", true);
                }
            } // END IF
        } // END dataBaseControl_DataControlChange(object, EventArgs)

        /// <summary>
        /// Load the default parameter values of the selected group
        /// </summary>
        void mItmLoadPGNParam_Click(object sender, EventArgs e)
        { // BEGIN mItmLoadPGNParam_Click
            if (SelectedPGNr != null)
            { // BEGIN IF
                SelectedPGNr.DataChanged = true;
                SelectedPGNr.MakeData(true, true);
            } // END IF
        } // END mItmLoadPGNParam_Click

        /// <summary>
        /// Display context menu parameter selection
        /// </summary>
        void mItmSelectPGNParam_Click(object sender, EventArgs e)
        { // BEGIN mItmSelectPGNParam_Click
            if ((SelectedPGNr != null) && (SelectedDatabase != null) && (SelectedDatabase != null)
                && (activeParameterDisplay != null))
            { // BEGIN IF 
                foreach (Parameter p in SelectedPGNr.ParameterList)
                { // BEGIN FOR

                    activeParameterDisplay.UpdateParameterList(p, false);

                    p.Selected = !p.Selected;
                }// END FOR
            }// END IF
        } // END mItmSelectPGNParam_Click

        /// <summary>
        /// New status generated
        /// </summary>
        public event EventHandler StatusChange;

        /// <summary>
        /// New status generated
        /// </summary>
        protected void OnStatusChange(object status, EventArgs e)
        { // BEGIN OnStatusChange(object, EventArgs)
            if (StatusChange != null)
            { // BEGIN IF
                StatusChange(status, e);
            } // END IF
        } // END OnStatusChange(object, EventArgs)

        /// <summary>
        /// New selection generated
        /// </summary>
        public event EventHandler SelectionChange;

        /// <summary>
        /// New selection generated
        /// </summary>
        protected void OnSelectionChange(object status, EventArgs e)
        { // BEGIN OnSelectionChange(object, EventArgs)
            if (SelectionChange != null)
            { // BEGIN IF
                SelectionChange(status, e);
            } // END IF
        } // END OnSelectionChange(object, EventArgs)

        private System.Windows.Forms.ContextMenu contextMenu = new System.Windows.Forms.ContextMenu();
        private System.Windows.Forms.MenuItem mItmSelectPGNParam = new System.Windows.Forms.MenuItem("Select parameters");
        private System.Windows.Forms.MenuItem mItmLoadPGNParam = new System.Windows.Forms.MenuItem("Load default parameter values");

        private bool showMessages = false;
        private int messageCount = 0;
        DataBaseControl dataBaseControl;
        PngList PNGReceivelist = new PngList();
        PngList PNGSendlist = new PngList();
        J1939Lists SelectedDatabase;
        ParameterGroupNr SelectedPGNr;
        CanDongleComponent canDongle;
        ECUType selectedECU;
        private ParameterDisplay activeParameterDisplay;
        private LuaScript luaScript;
        ActiveDevices activeDevices;
        private SourceAddresses selectedSourceAddresses;
        private SourceAddresses selectedDestAddresses;
        private double lastRpm = 0;

        private void InitializeComponent()
        { // BEGIN InitializeComponent()
            this.groupBox20 = new System.Windows.Forms.GroupBox();
            this.btnReload = new System.Windows.Forms.Button();
            this.chckBxShowMess = new System.Windows.Forms.CheckBox();
            this.lstBxPNGlist = new System.Windows.Forms.ListBox();
            this.btnClrParam = new System.Windows.Forms.Button();
            this.btnCheckall = new System.Windows.Forms.Button();
            this.btnRequest = new System.Windows.Forms.Button();
            this.btnSend = new System.Windows.Forms.Button();
            this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
            this.groupBox21 = new System.Windows.Forms.GroupBox();
            this.rBStopSim = new System.Windows.Forms.RadioButton();
            this.rBStartSim = new System.Windows.Forms.RadioButton();
            this.bckgrdWrkrSimone = new System.ComponentModel.BackgroundWorker();
            this.label23 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.hxTxtbxMsb = new LocalComponents.HexTextbox();
            this.hxTxtbxLsb = new LocalComponents.HexTextbox();
            this.cmbBxSourceAddress = new System.Windows.Forms.ComboBox();
            this.cmbBxDestAddress = new System.Windows.Forms.ComboBox();
            this.groupBox20.SuspendLayout();
            this.groupBox21.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox20
            // 
            this.groupBox20.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox20.Controls.Add(this.cmbBxDestAddress);
            this.groupBox20.Controls.Add(this.cmbBxSourceAddress);
            this.groupBox20.Controls.Add(this.hxTxtbxLsb);
            this.groupBox20.Controls.Add(this.hxTxtbxMsb);
            this.groupBox20.Controls.Add(this.label23);
            this.groupBox20.Controls.Add(this.label25);
            this.groupBox20.Controls.Add(this.btnReload);
            this.groupBox20.Controls.Add(this.chckBxShowMess);
            this.groupBox20.Controls.Add(this.lstBxPNGlist);
            this.groupBox20.Controls.Add(this.btnClrParam);
            this.groupBox20.Controls.Add(this.btnCheckall);
            this.groupBox20.Controls.Add(this.btnRequest);
            this.groupBox20.Controls.Add(this.btnSend);
            this.groupBox20.Controls.Add(this.checkedListBox1);
            this.groupBox20.Controls.Add(this.groupBox21);
            this.groupBox20.Location = new System.Drawing.Point(6, 11);
            this.groupBox20.Name = "groupBox20";
            this.groupBox20.Size = new System.Drawing.Size(591, 577);
            this.groupBox20.TabIndex = 189;
            this.groupBox20.TabStop = false;
            this.groupBox20.Text = "ECU simulation";
            // 
            // btnReload
            // 
            this.btnReload.Location = new System.Drawing.Point(518, 15);
            this.btnReload.Name = "btnReload";
            this.btnReload.Size = new System.Drawing.Size(52, 23);
            this.btnReload.TabIndex = 197;
            this.btnReload.Text = "Reload";
            this.btnReload.UseVisualStyleBackColor = true;
            this.btnReload.Click += new System.EventHandler(this.btnReload_Click);
            // 
            // chckBxShowMess
            // 
            this.chckBxShowMess.AutoSize = true;
            this.chckBxShowMess.Location = new System.Drawing.Point(393, 19);
            this.chckBxShowMess.Name = "chckBxShowMess";
            this.chckBxShowMess.Size = new System.Drawing.Size(128, 17);
            this.chckBxShowMess.TabIndex = 195;
            this.chckBxShowMess.Text = "Show reply messages";
            this.chckBxShowMess.UseVisualStyleBackColor = true;
            this.chckBxShowMess.CheckedChanged += new System.EventHandler(this.chckBxShowMess_CheckedChanged);
            // 
            // lstBxPNGlist
            // 
            this.lstBxPNGlist.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lstBxPNGlist.FormattingEnabled = true;
            this.lstBxPNGlist.Location = new System.Drawing.Point(9, 459);
            this.lstBxPNGlist.Name = "lstBxPNGlist";
            this.lstBxPNGlist.Size = new System.Drawing.Size(571, 95);
            this.lstBxPNGlist.TabIndex = 194;
            this.lstBxPNGlist.SelectedIndexChanged += new System.EventHandler(this.lstBxPNGlist_SelectedIndexChanged);
            // 
            // btnClrParam
            // 
            this.btnClrParam.Location = new System.Drawing.Point(292, 15);
            this.btnClrParam.Name = "btnClrParam";
            this.btnClrParam.Size = new System.Drawing.Size(95, 23);
            this.btnClrParam.TabIndex = 193;
            this.btnClrParam.Text = "Clear parameters";
            this.btnClrParam.UseVisualStyleBackColor = true;
            this.btnClrParam.Click += new System.EventHandler(this.btnClrParam_Click);
            // 
            // btnCheckall
            // 
            this.btnCheckall.Location = new System.Drawing.Point(230, 15);
            this.btnCheckall.Name = "btnCheckall";
            this.btnCheckall.Size = new System.Drawing.Size(59, 23);
            this.btnCheckall.TabIndex = 192;
            this.btnCheckall.Text = "Check all";
            this.btnCheckall.UseVisualStyleBackColor = true;
            this.btnCheckall.Click += new System.EventHandler(this.btnCheckall_Click);
            // 
            // btnRequest
            // 
            this.btnRequest.Location = new System.Drawing.Point(518, 43);
            this.btnRequest.Name = "btnRequest";
            this.btnRequest.Size = new System.Drawing.Size(59, 23);
            this.btnRequest.TabIndex = 190;
            this.btnRequest.Text = "Request";
            this.btnRequest.UseVisualStyleBackColor = true;
            this.btnRequest.Click += new System.EventHandler(this.btnRequest_Click);
            // 
            // btnSend
            // 
            this.btnSend.Location = new System.Drawing.Point(116, 15);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(52, 23);
            this.btnSend.TabIndex = 189;
            this.btnSend.Text = "Send";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // checkedListBox1
            // 
            this.checkedListBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.checkedListBox1.FormattingEnabled = true;
            this.checkedListBox1.Location = new System.Drawing.Point(9, 74);
            this.checkedListBox1.Name = "checkedListBox1";
            this.checkedListBox1.Size = new System.Drawing.Size(571, 379);
            this.checkedListBox1.TabIndex = 188;
            this.checkedListBox1.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBox1_ItemCheck);
            this.checkedListBox1.SelectedIndexChanged += new System.EventHandler(this.checkedListBox1_SelectedIndexChanged);
            // 
            // groupBox21
            // 
            this.groupBox21.Controls.Add(this.rBStopSim);
            this.groupBox21.Controls.Add(this.rBStartSim);
            this.groupBox21.Location = new System.Drawing.Point(6, 14);
            this.groupBox21.Name = "groupBox21";
            this.groupBox21.Size = new System.Drawing.Size(104, 27);
            this.groupBox21.TabIndex = 187;
            this.groupBox21.TabStop = false;
            // 
            // rBStopSim
            // 
            this.rBStopSim.AutoSize = true;
            this.rBStopSim.Location = new System.Drawing.Point(57, 6);
            this.rBStopSim.Name = "rBStopSim";
            this.rBStopSim.Size = new System.Drawing.Size(47, 17);
            this.rBStopSim.TabIndex = 68;
            this.rBStopSim.TabStop = true;
            this.rBStopSim.Text = "Stop";
            this.rBStopSim.UseVisualStyleBackColor = true;
            this.rBStopSim.CheckedChanged += new System.EventHandler(this.rBStopSim_CheckedChanged);
            // 
            // rBStartSim
            // 
            this.rBStartSim.AutoSize = true;
            this.rBStartSim.Location = new System.Drawing.Point(6, 7);
            this.rBStartSim.Name = "rBStartSim";
            this.rBStartSim.Size = new System.Drawing.Size(45, 17);
            this.rBStartSim.TabIndex = 67;
            this.rBStartSim.TabStop = true;
            this.rBStartSim.Text = "Play";
            this.rBStartSim.UseVisualStyleBackColor = true;
            this.rBStartSim.CheckedChanged += new System.EventHandler(this.rBStartSim_CheckedChanged);
            // 
            // bckgrdWrkrSimone
            // 
            this.bckgrdWrkrSimone.WorkerReportsProgress = true;
            this.bckgrdWrkrSimone.WorkerSupportsCancellation = true;
            this.bckgrdWrkrSimone.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bckgrdWrkrSimone_DoWork);
            this.bckgrdWrkrSimone.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bckgrdWrkrSimone_ProgressChanged);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(194, 48);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(33, 13);
            this.label23.TabIndex = 188;
            this.label23.Text = "MSB:";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(262, 48);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(30, 13);
            this.label25.TabIndex = 189;
            this.label25.Text = "LSB:";
            // 
            // hxTxtbxMsb
            // 
            this.hxTxtbxMsb.AllowSpace = false;
            this.hxTxtbxMsb.Location = new System.Drawing.Point(230, 45);
            this.hxTxtbxMsb.MaxLength = 2;
            this.hxTxtbxMsb.Name = "hxTxtbxMsb";
            this.hxTxtbxMsb.Size = new System.Drawing.Size(30, 20);
            this.hxTxtbxMsb.TabIndex = 198;
            this.hxTxtbxMsb.Text = "FE";
            // 
            // hxTxtbxLsb
            // 
            this.hxTxtbxLsb.AllowSpace = false;
            this.hxTxtbxLsb.Location = new System.Drawing.Point(295, 45);
            this.hxTxtbxLsb.MaxLength = 2;
            this.hxTxtbxLsb.Name = "hxTxtbxLsb";
            this.hxTxtbxLsb.Size = new System.Drawing.Size(28, 20);
            this.hxTxtbxLsb.TabIndex = 199;
            this.hxTxtbxLsb.Text = "EB";
            // 
            // cmbBxSourceAddress
            // 
            this.cmbBxSourceAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbBxSourceAddress.FormattingEnabled = true;
            this.cmbBxSourceAddress.Location = new System.Drawing.Point(9, 45);
            this.cmbBxSourceAddress.Name = "cmbBxSourceAddress";
            this.cmbBxSourceAddress.Size = new System.Drawing.Size(182, 21);
            this.cmbBxSourceAddress.TabIndex = 200;
            this.cmbBxSourceAddress.SelectedIndexChanged += new System.EventHandler(this.cmbBxSourceAddress_SelectedIndexChanged);
            // 
            // cmbBxDestAddress
            // 
            this.cmbBxDestAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbBxDestAddress.FormattingEnabled = true;
            this.cmbBxDestAddress.Location = new System.Drawing.Point(326, 45);
            this.cmbBxDestAddress.Name = "cmbBxDestAddress";
            this.cmbBxDestAddress.Size = new System.Drawing.Size(186, 21);
            this.cmbBxDestAddress.TabIndex = 201;
            this.cmbBxDestAddress.SelectedIndexChanged += new System.EventHandler(this.cmbBxDestAddress_SelectedIndexChanged);
            // 
            // ECUSim
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox20);
            this.MinimumSize = new System.Drawing.Size(600, 600);
            this.Name = "ECUSim";
            this.Size = new System.Drawing.Size(600, 600);
            this.groupBox20.ResumeLayout(false);
            this.groupBox20.PerformLayout();
            this.groupBox21.ResumeLayout(false);
            this.groupBox21.PerformLayout();
            this.ResumeLayout(false);

        } // END  InitializeComponent()
    }  // END CLASS
}  // END NAMESPACE
