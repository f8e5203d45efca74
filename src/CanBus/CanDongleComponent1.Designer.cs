namespace CanBus
{
    partial class CanDongleComponent1
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.btnClearD1 = new System.Windows.Forms.Button();
            this.lstBxCanbus = new System.Windows.Forms.ListBox();
            this.ChckBxExtMsg = new System.Windows.Forms.CheckBox();
            this.btnCloseD1 = new System.Windows.Forms.Button();
            this.label12 = new System.Windows.Forms.Label();
            this.cmbBxCanBusDongle = new System.Windows.Forms.ComboBox();
            this.cmbBxCanBusSpeed1 = new System.Windows.Forms.ComboBox();
            this.btnDongle = new System.Windows.Forms.Button();
            this.grpBxRecord = new System.Windows.Forms.GroupBox();
            this.txtBxLastname = new System.Windows.Forms.TextBox();
            this.rbStop2 = new System.Windows.Forms.RadioButton();
            this.RBRec2 = new System.Windows.Forms.RadioButton();
            this.chckBxLawicel = new System.Windows.Forms.CheckBox();
            this.grpBxFirstDongle = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtBxStat2 = new System.Windows.Forms.TextBox();
            this.btnStatus = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtBxStat1 = new System.Windows.Forms.TextBox();
            this.chckBxEI = new System.Windows.Forms.CheckBox();
            this.chckBxBEI = new System.Windows.Forms.CheckBox();
            this.chckBxRXFifo = new System.Windows.Forms.CheckBox();
            this.chckBxALI = new System.Windows.Forms.CheckBox();
            this.chckBxTXFifo = new System.Windows.Forms.CheckBox();
            this.chckBxEPI = new System.Windows.Forms.CheckBox();
            this.chckBxDOI = new System.Windows.Forms.CheckBox();
            this.chckBxCount = new System.Windows.Forms.CheckBox();
            this.lstBxSend = new System.Windows.Forms.ListBox();
            this.cmbBxData = new System.Windows.Forms.ComboBox();
            this.chckBxSend = new System.Windows.Forms.CheckBox();
            this.chckBxJ1939 = new System.Windows.Forms.CheckBox();
            this.chckBxShowMess = new System.Windows.Forms.CheckBox();
            this.chckBxInit = new System.Windows.Forms.CheckBox();
            this.chckBxOvr = new System.Windows.Forms.CheckBox();
            this.grpBxRecord.SuspendLayout();
            this.grpBxFirstDongle.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClearD1
            // 
            this.btnClearD1.Location = new System.Drawing.Point(8, 141);
            this.btnClearD1.Name = "btnClearD1";
            this.btnClearD1.Size = new System.Drawing.Size(41, 23);
            this.btnClearD1.TabIndex = 125;
            this.btnClearD1.Text = "Clear";
            this.btnClearD1.UseVisualStyleBackColor = true;
            this.btnClearD1.Click += new System.EventHandler(this.btnClearD1_Click);
            // 
            // lstBxCanbus
            // 
            this.lstBxCanbus.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstBxCanbus.FormattingEnabled = true;
            this.lstBxCanbus.Location = new System.Drawing.Point(7, 248);
            this.lstBxCanbus.Name = "lstBxCanbus";
            this.lstBxCanbus.ScrollAlwaysVisible = true;
            this.lstBxCanbus.Size = new System.Drawing.Size(370, 121);
            this.lstBxCanbus.TabIndex = 124;
            // 
            // ChckBxExtMsg
            // 
            this.ChckBxExtMsg.AutoSize = true;
            this.ChckBxExtMsg.Location = new System.Drawing.Point(9, 84);
            this.ChckBxExtMsg.Name = "ChckBxExtMsg";
            this.ChckBxExtMsg.Size = new System.Drawing.Size(79, 17);
            this.ChckBxExtMsg.TabIndex = 174;
            this.ChckBxExtMsg.Text = "Extend On:";
            this.ChckBxExtMsg.UseVisualStyleBackColor = true;
            // 
            // btnCloseD1
            // 
            this.btnCloseD1.Location = new System.Drawing.Point(340, 103);
            this.btnCloseD1.Name = "btnCloseD1";
            this.btnCloseD1.Size = new System.Drawing.Size(41, 23);
            this.btnCloseD1.TabIndex = 175;
            this.btnCloseD1.Text = "Close";
            this.btnCloseD1.UseVisualStyleBackColor = true;
            this.btnCloseD1.Click += new System.EventHandler(this.btnCloseD1_Click);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 107);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(84, 13);
            this.label12.TabIndex = 177;
            this.label12.Text = "CanBus Dongle:";
            // 
            // cmbBxCanBusDongle
            // 
            this.cmbBxCanBusDongle.FormattingEnabled = true;
            this.cmbBxCanBusDongle.Location = new System.Drawing.Point(90, 104);
            this.cmbBxCanBusDongle.Name = "cmbBxCanBusDongle";
            this.cmbBxCanBusDongle.Size = new System.Drawing.Size(99, 21);
            this.cmbBxCanBusDongle.TabIndex = 178;
            this.cmbBxCanBusDongle.SelectedIndexChanged += new System.EventHandler(this.cmbBxCanBusDongle_SelectedIndexChanged);
            // 
            // cmbBxCanBusSpeed1
            // 
            this.cmbBxCanBusSpeed1.FormattingEnabled = true;
            this.cmbBxCanBusSpeed1.Location = new System.Drawing.Point(194, 104);
            this.cmbBxCanBusSpeed1.Name = "cmbBxCanBusSpeed1";
            this.cmbBxCanBusSpeed1.Size = new System.Drawing.Size(103, 21);
            this.cmbBxCanBusSpeed1.TabIndex = 179;
            this.cmbBxCanBusSpeed1.SelectedIndexChanged += new System.EventHandler(this.cmbBxCanBusSpeed1_SelectedIndexChanged);
            // 
            // btnDongle
            // 
            this.btnDongle.Location = new System.Drawing.Point(298, 103);
            this.btnDongle.Name = "btnDongle";
            this.btnDongle.Size = new System.Drawing.Size(41, 23);
            this.btnDongle.TabIndex = 180;
            this.btnDongle.Text = "Open";
            this.btnDongle.UseVisualStyleBackColor = true;
            this.btnDongle.Click += new System.EventHandler(this.btnDongle_Click);
            // 
            // grpBxRecord
            // 
            this.grpBxRecord.Controls.Add(this.txtBxLastname);
            this.grpBxRecord.Controls.Add(this.rbStop2);
            this.grpBxRecord.Controls.Add(this.RBRec2);
            this.grpBxRecord.Location = new System.Drawing.Point(99, 130);
            this.grpBxRecord.Name = "grpBxRecord";
            this.grpBxRecord.Size = new System.Drawing.Size(278, 35);
            this.grpBxRecord.TabIndex = 190;
            this.grpBxRecord.TabStop = false;
            this.grpBxRecord.Text = "Record messages";
            // 
            // txtBxLastname
            // 
            this.txtBxLastname.Location = new System.Drawing.Point(114, 11);
            this.txtBxLastname.Name = "txtBxLastname";
            this.txtBxLastname.Size = new System.Drawing.Size(159, 20);
            this.txtBxLastname.TabIndex = 43;
            // 
            // rbStop2
            // 
            this.rbStop2.AutoSize = true;
            this.rbStop2.Location = new System.Drawing.Point(61, 14);
            this.rbStop2.Name = "rbStop2";
            this.rbStop2.Size = new System.Drawing.Size(47, 17);
            this.rbStop2.TabIndex = 42;
            this.rbStop2.TabStop = true;
            this.rbStop2.Text = "Stop";
            this.rbStop2.UseVisualStyleBackColor = true;
            this.rbStop2.CheckedChanged += new System.EventHandler(this.rbStop2_CheckedChanged);
            // 
            // RBRec2
            // 
            this.RBRec2.AutoSize = true;
            this.RBRec2.Location = new System.Drawing.Point(10, 15);
            this.RBRec2.Name = "RBRec2";
            this.RBRec2.Size = new System.Drawing.Size(45, 17);
            this.RBRec2.TabIndex = 41;
            this.RBRec2.TabStop = true;
            this.RBRec2.Text = "Rec";
            this.RBRec2.UseVisualStyleBackColor = true;
            this.RBRec2.CheckedChanged += new System.EventHandler(this.RBRec2_CheckedChanged);
            // 
            // chckBxLawicel
            // 
            this.chckBxLawicel.AutoSize = true;
            this.chckBxLawicel.Enabled = false;
            this.chckBxLawicel.Location = new System.Drawing.Point(315, 84);
            this.chckBxLawicel.Name = "chckBxLawicel";
            this.chckBxLawicel.Size = new System.Drawing.Size(62, 17);
            this.chckBxLawicel.TabIndex = 191;
            this.chckBxLawicel.Text = "Lawicel";
            this.chckBxLawicel.UseVisualStyleBackColor = true;
            this.chckBxLawicel.CheckedChanged += new System.EventHandler(this.chckBxLawicel_CheckedChanged);
            // 
            // grpBxFirstDongle
            // 
            this.grpBxFirstDongle.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBxFirstDongle.Controls.Add(this.groupBox1);
            this.grpBxFirstDongle.Controls.Add(this.chckBxCount);
            this.grpBxFirstDongle.Controls.Add(this.lstBxSend);
            this.grpBxFirstDongle.Controls.Add(this.cmbBxData);
            this.grpBxFirstDongle.Controls.Add(this.chckBxSend);
            this.grpBxFirstDongle.Controls.Add(this.chckBxJ1939);
            this.grpBxFirstDongle.Controls.Add(this.chckBxShowMess);
            this.grpBxFirstDongle.Controls.Add(this.chckBxLawicel);
            this.grpBxFirstDongle.Controls.Add(this.grpBxRecord);
            this.grpBxFirstDongle.Controls.Add(this.btnDongle);
            this.grpBxFirstDongle.Controls.Add(this.cmbBxCanBusSpeed1);
            this.grpBxFirstDongle.Controls.Add(this.cmbBxCanBusDongle);
            this.grpBxFirstDongle.Controls.Add(this.label12);
            this.grpBxFirstDongle.Controls.Add(this.btnCloseD1);
            this.grpBxFirstDongle.Controls.Add(this.ChckBxExtMsg);
            this.grpBxFirstDongle.Controls.Add(this.lstBxCanbus);
            this.grpBxFirstDongle.Controls.Add(this.btnClearD1);
            this.grpBxFirstDongle.Location = new System.Drawing.Point(2, 2);
            this.grpBxFirstDongle.Name = "grpBxFirstDongle";
            this.grpBxFirstDongle.Size = new System.Drawing.Size(384, 385);
            this.grpBxFirstDongle.TabIndex = 168;
            this.grpBxFirstDongle.TabStop = false;
            this.grpBxFirstDongle.Tag = " ";
            this.grpBxFirstDongle.Text = "CAN messages";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chckBxOvr);
            this.groupBox1.Controls.Add(this.chckBxInit);
            this.groupBox1.Controls.Add(this.txtBxStat2);
            this.groupBox1.Controls.Add(this.btnStatus);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txtBxStat1);
            this.groupBox1.Controls.Add(this.chckBxEI);
            this.groupBox1.Controls.Add(this.chckBxBEI);
            this.groupBox1.Controls.Add(this.chckBxRXFifo);
            this.groupBox1.Controls.Add(this.chckBxALI);
            this.groupBox1.Controls.Add(this.chckBxTXFifo);
            this.groupBox1.Controls.Add(this.chckBxEPI);
            this.groupBox1.Controls.Add(this.chckBxDOI);
            this.groupBox1.Location = new System.Drawing.Point(9, 17);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(368, 57);
            this.groupBox1.TabIndex = 205;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Status";
            // 
            // txtBxStat2
            // 
            this.txtBxStat2.Location = new System.Drawing.Point(126, 31);
            this.txtBxStat2.Name = "txtBxStat2";
            this.txtBxStat2.Size = new System.Drawing.Size(45, 20);
            this.txtBxStat2.TabIndex = 208;
            // 
            // btnStatus
            // 
            this.btnStatus.Location = new System.Drawing.Point(288, 29);
            this.btnStatus.Name = "btnStatus";
            this.btnStatus.Size = new System.Drawing.Size(75, 23);
            this.btnStatus.TabIndex = 207;
            this.btnStatus.Text = "Get Status";
            this.btnStatus.UseVisualStyleBackColor = true;
            this.btnStatus.Click += new System.EventHandler(this.btnStatus_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 34);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(50, 13);
            this.label1.TabIndex = 206;
            this.label1.Text = "Bus stats";
            // 
            // txtBxStat1
            // 
            this.txtBxStat1.Location = new System.Drawing.Point(74, 31);
            this.txtBxStat1.Name = "txtBxStat1";
            this.txtBxStat1.Size = new System.Drawing.Size(46, 20);
            this.txtBxStat1.TabIndex = 205;
            // 
            // chckBxEI
            // 
            this.chckBxEI.AutoSize = true;
            this.chckBxEI.Location = new System.Drawing.Point(135, 14);
            this.chckBxEI.Name = "chckBxEI";
            this.chckBxEI.Size = new System.Drawing.Size(36, 17);
            this.chckBxEI.TabIndex = 200;
            this.chckBxEI.Text = "EI";
            this.chckBxEI.UseVisualStyleBackColor = true;
            // 
            // chckBxBEI
            // 
            this.chckBxBEI.AutoSize = true;
            this.chckBxBEI.Location = new System.Drawing.Point(318, 14);
            this.chckBxBEI.Name = "chckBxBEI";
            this.chckBxBEI.Size = new System.Drawing.Size(43, 17);
            this.chckBxBEI.TabIndex = 204;
            this.chckBxBEI.Text = "BEI";
            this.chckBxBEI.UseVisualStyleBackColor = true;
            // 
            // chckBxRXFifo
            // 
            this.chckBxRXFifo.AutoSize = true;
            this.chckBxRXFifo.Location = new System.Drawing.Point(12, 14);
            this.chckBxRXFifo.Name = "chckBxRXFifo";
            this.chckBxRXFifo.Size = new System.Drawing.Size(56, 17);
            this.chckBxRXFifo.TabIndex = 198;
            this.chckBxRXFifo.Text = "RxFifo";
            this.chckBxRXFifo.UseVisualStyleBackColor = true;
            // 
            // chckBxALI
            // 
            this.chckBxALI.AutoSize = true;
            this.chckBxALI.Location = new System.Drawing.Point(273, 14);
            this.chckBxALI.Name = "chckBxALI";
            this.chckBxALI.Size = new System.Drawing.Size(42, 17);
            this.chckBxALI.TabIndex = 203;
            this.chckBxALI.Text = "ALI";
            this.chckBxALI.UseVisualStyleBackColor = true;
            // 
            // chckBxTXFifo
            // 
            this.chckBxTXFifo.AutoSize = true;
            this.chckBxTXFifo.Location = new System.Drawing.Point(74, 14);
            this.chckBxTXFifo.Name = "chckBxTXFifo";
            this.chckBxTXFifo.Size = new System.Drawing.Size(55, 17);
            this.chckBxTXFifo.TabIndex = 199;
            this.chckBxTXFifo.Text = "TxFifo";
            this.chckBxTXFifo.UseVisualStyleBackColor = true;
            // 
            // chckBxEPI
            // 
            this.chckBxEPI.AutoSize = true;
            this.chckBxEPI.Location = new System.Drawing.Point(228, 14);
            this.chckBxEPI.Name = "chckBxEPI";
            this.chckBxEPI.Size = new System.Drawing.Size(43, 17);
            this.chckBxEPI.TabIndex = 202;
            this.chckBxEPI.Text = "EPI";
            this.chckBxEPI.UseVisualStyleBackColor = true;
            // 
            // chckBxDOI
            // 
            this.chckBxDOI.AutoSize = true;
            this.chckBxDOI.Location = new System.Drawing.Point(177, 14);
            this.chckBxDOI.Name = "chckBxDOI";
            this.chckBxDOI.Size = new System.Drawing.Size(45, 17);
            this.chckBxDOI.TabIndex = 201;
            this.chckBxDOI.Text = "DOI";
            this.chckBxDOI.UseVisualStyleBackColor = true;
            // 
            // chckBxCount
            // 
            this.chckBxCount.AutoSize = true;
            this.chckBxCount.Location = new System.Drawing.Point(9, 123);
            this.chckBxCount.Name = "chckBxCount";
            this.chckBxCount.Size = new System.Drawing.Size(54, 17);
            this.chckBxCount.TabIndex = 197;
            this.chckBxCount.Text = "Count";
            this.chckBxCount.UseVisualStyleBackColor = true;
            // 
            // lstBxSend
            // 
            this.lstBxSend.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstBxSend.FormattingEnabled = true;
            this.lstBxSend.Location = new System.Drawing.Point(7, 172);
            this.lstBxSend.Name = "lstBxSend";
            this.lstBxSend.ScrollAlwaysVisible = true;
            this.lstBxSend.Size = new System.Drawing.Size(370, 69);
            this.lstBxSend.TabIndex = 196;
            // 
            // cmbBxData
            // 
            this.cmbBxData.FormattingEnabled = true;
            this.cmbBxData.Location = new System.Drawing.Point(90, 80);
            this.cmbBxData.Name = "cmbBxData";
            this.cmbBxData.Size = new System.Drawing.Size(48, 21);
            this.cmbBxData.TabIndex = 195;
            this.cmbBxData.SelectedIndexChanged += new System.EventHandler(this.cmbBxData_SelectedIndexChanged);
            // 
            // chckBxSend
            // 
            this.chckBxSend.AutoSize = true;
            this.chckBxSend.Location = new System.Drawing.Point(54, 145);
            this.chckBxSend.Name = "chckBxSend";
            this.chckBxSend.Size = new System.Drawing.Size(51, 17);
            this.chckBxSend.TabIndex = 194;
            this.chckBxSend.Text = "Send";
            this.chckBxSend.UseVisualStyleBackColor = true;
            this.chckBxSend.Visible = false;
            this.chckBxSend.CheckedChanged += new System.EventHandler(this.chckBxSend_CheckedChanged);
            // 
            // chckBxJ1939
            // 
            this.chckBxJ1939.AutoSize = true;
            this.chckBxJ1939.Location = new System.Drawing.Point(254, 84);
            this.chckBxJ1939.Name = "chckBxJ1939";
            this.chckBxJ1939.Size = new System.Drawing.Size(55, 17);
            this.chckBxJ1939.TabIndex = 193;
            this.chckBxJ1939.Text = "J1939";
            this.chckBxJ1939.UseVisualStyleBackColor = true;
            this.chckBxJ1939.CheckedChanged += new System.EventHandler(this.chckBxJ1939_CheckedChanged);
            // 
            // chckBxShowMess
            // 
            this.chckBxShowMess.AutoSize = true;
            this.chckBxShowMess.Location = new System.Drawing.Point(144, 84);
            this.chckBxShowMess.Name = "chckBxShowMess";
            this.chckBxShowMess.Size = new System.Drawing.Size(104, 17);
            this.chckBxShowMess.TabIndex = 192;
            this.chckBxShowMess.Text = "Show Messages";
            this.chckBxShowMess.UseVisualStyleBackColor = true;
            this.chckBxShowMess.CheckedChanged += new System.EventHandler(this.chckBxShowMess_CheckedChanged);
            // 
            // chckBxInit
            // 
            this.chckBxInit.AutoSize = true;
            this.chckBxInit.Location = new System.Drawing.Point(177, 33);
            this.chckBxInit.Name = "chckBxInit";
            this.chckBxInit.Size = new System.Drawing.Size(40, 17);
            this.chckBxInit.TabIndex = 209;
            this.chckBxInit.Text = "Init";
            this.chckBxInit.UseVisualStyleBackColor = true;
            // 
            // chckBxOvr
            // 
            this.chckBxOvr.AutoSize = true;
            this.chckBxOvr.Location = new System.Drawing.Point(228, 33);
            this.chckBxOvr.Name = "chckBxOvr";
            this.chckBxOvr.Size = new System.Drawing.Size(43, 17);
            this.chckBxOvr.TabIndex = 210;
            this.chckBxOvr.Text = "Ovr";
            this.chckBxOvr.UseVisualStyleBackColor = true;
            // 
            // CanDongleComponent1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpBxFirstDongle);
            this.MinimumSize = new System.Drawing.Size(390, 250);
            this.Name = "CanDongleComponent";
            this.Size = new System.Drawing.Size(390, 394);
            this.grpBxRecord.ResumeLayout(false);
            this.grpBxRecord.PerformLayout();
            this.grpBxFirstDongle.ResumeLayout(false);
            this.grpBxFirstDongle.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnClearD1;
        private System.Windows.Forms.ListBox lstBxCanbus;
        private System.Windows.Forms.CheckBox ChckBxExtMsg;
        private System.Windows.Forms.Button btnCloseD1;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox cmbBxCanBusDongle;
        private System.Windows.Forms.ComboBox cmbBxCanBusSpeed1;
        private System.Windows.Forms.Button btnDongle;
        private System.Windows.Forms.GroupBox grpBxRecord;
        private System.Windows.Forms.TextBox txtBxLastname;
        private System.Windows.Forms.RadioButton rbStop2;
        private System.Windows.Forms.RadioButton RBRec2;
        private System.Windows.Forms.CheckBox chckBxLawicel;
        private System.Windows.Forms.GroupBox grpBxFirstDongle;
        private System.Windows.Forms.CheckBox chckBxShowMess;
        private System.Windows.Forms.CheckBox chckBxJ1939;
        private System.Windows.Forms.CheckBox chckBxSend;
        private System.Windows.Forms.ComboBox cmbBxData;
        private System.Windows.Forms.ListBox lstBxSend;
        private System.Windows.Forms.CheckBox chckBxCount;
        private System.Windows.Forms.CheckBox chckBxBEI;
        private System.Windows.Forms.CheckBox chckBxALI;
        private System.Windows.Forms.CheckBox chckBxEPI;
        private System.Windows.Forms.CheckBox chckBxDOI;
        private System.Windows.Forms.CheckBox chckBxEI;
        private System.Windows.Forms.CheckBox chckBxTXFifo;
        private System.Windows.Forms.CheckBox chckBxRXFifo;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtBxStat1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnStatus;
        private System.Windows.Forms.TextBox txtBxStat2;
        private System.Windows.Forms.CheckBox chckBxOvr;
        private System.Windows.Forms.CheckBox chckBxInit;
    }
}
