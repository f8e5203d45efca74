namespace Programmer
{
    partial class Form1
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            Base.IdBase idBase1 = new Base.IdBase();
            this.CentralTab = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.chckBxLogging = new System.Windows.Forms.CheckBox();
            this.chckBxOem = new System.Windows.Forms.CheckBox();
            this.chckBxTransfer = new System.Windows.Forms.CheckBox();
            this.ChckBxProgramm = new System.Windows.Forms.CheckBox();
            this.chckBxActivateCan = new System.Windows.Forms.CheckBox();
            this.chckBxChecksum = new System.Windows.Forms.CheckBox();
            this.chckBxReport = new System.Windows.Forms.CheckBox();
            this.chckBxEnglish = new System.Windows.Forms.CheckBox();
            this.chckBxExpertMode = new System.Windows.Forms.CheckBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.btnLogfile = new System.Windows.Forms.Button();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label21 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label20 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.button2 = new System.Windows.Forms.Button();
            this.btnOff = new System.Windows.Forms.Button();
            this.btnTransferData = new System.Windows.Forms.Button();
            this.txtBxOpen = new System.Windows.Forms.TextBox();
            this.txtBxClose = new System.Windows.Forms.TextBox();
            this.btnWriteAct = new System.Windows.Forms.Button();
            this.btnReadAct = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.nUpDwnOpen = new System.Windows.Forms.NumericUpDown();
            this.nUpDwnClose = new System.Windows.Forms.NumericUpDown();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.tabPage7 = new System.Windows.Forms.TabPage();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.button4 = new System.Windows.Forms.Button();
            this.txtBxFile = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.button3 = new System.Windows.Forms.Button();
            this.btnShowWave = new System.Windows.Forms.Button();
            this.label15 = new System.Windows.Forms.Label();
            this.txtBxWaveformLoc = new System.Windows.Forms.TextBox();
            this.btnIntelHex = new System.Windows.Forms.Button();
            this.btnWaveformloc = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.CanbusStatusStrip = new System.Windows.Forms.StatusStrip();
            this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.btnLuaScript = new System.Windows.Forms.Button();
            this.txtBxScriptFile = new System.Windows.Forms.TextBox();
            this.openScriptFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.btnHelp = new System.Windows.Forms.Button();
            this.openDBFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.btnLua = new System.Windows.Forms.Button();
            this.imageListLuaEditor = new System.Windows.Forms.ImageList(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.canDongleComponent1 = new CanBus.CanDongleComponent();
            this.MaindataBase = new InitDatabase.DataBaseControl();
            this.generalParameterlist1 = new InitDatabase.GeneralParameterlist(this.components);
            this.defaultSettingsControl1 = new InitDatabase.DefaultSettingsControl();
            this.nTxtbxWork = new LocalComponents.NumericTextbox();
            this.parameterAngleRangeControl = new ParameterControls.ParameterRangeControl();
            this.hexTxtbxStartAddress = new LocalComponents.HexTextbox();
            this.canRecord1 = new CanBus.CanRecord();
            this.canStatus1 = new CanBus.CanStatus();
            this.canDongleInfo1 = new CanBus.CanDongleInfo();
            this.turboActuatorDiagnose1 = new TurboActObjects.TurboActuatorDiagnose();
            this.brimeRen1 = new BrimeRen.BrimeRen();
            this.tabPage8 = new System.Windows.Forms.TabPage();
            this.editRepListParameters = new InitDatabase.EditReportList();
            this.dbRepListParameters = new InitDatabase.DbReportList();
            this.cmbBxCableType = new System.Windows.Forms.ComboBox();
            this.repFilterParameters = new InitDatabase.ReportFilter();
            this.tabPage9 = new System.Windows.Forms.TabPage();
            this.editRepListCandat = new InitDatabase.EditReportList();
            this.dbRepListCandat = new InitDatabase.DbReportList();
            this.coupleDecoupleCandat = new InitDatabase.CoupleDecouple();
            this.parameterDisplay1 = new ParameterControls.ParameterDisplay(this.components);
            this.luaScript1 = new LuaParameter.LuaScript(this.components);
            this.activeDevices1 = new parameterDevice.ActiveDevices(this.components);
            this.CentralTab.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage6.SuspendLayout();
            this.groupBox7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDwnOpen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDwnClose)).BeginInit();
            this.tabPage7.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.CanbusStatusStrip.SuspendLayout();
            this.brimeRen1.SuspendLayout();
            this.tabPage8.SuspendLayout();
            this.tabPage9.SuspendLayout();
            this.SuspendLayout();
            // 
            // CentralTab
            // 
            this.CentralTab.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CentralTab.Controls.Add(this.tabPage1);
            this.CentralTab.Controls.Add(this.tabPage6);
            this.CentralTab.Controls.Add(this.tabPage3);
            this.CentralTab.Controls.Add(this.tabPage7);
            this.CentralTab.Controls.Add(this.tabPage5);
            this.CentralTab.Location = new System.Drawing.Point(6, 30);
            this.CentralTab.Name = "CentralTab";
            this.CentralTab.SelectedIndex = 0;
            this.CentralTab.Size = new System.Drawing.Size(1058, 635);
            this.CentralTab.TabIndex = 0;
            this.CentralTab.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tabControl1_KeyDown);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.chckBxLogging);
            this.tabPage1.Controls.Add(this.chckBxOem);
            this.tabPage1.Controls.Add(this.chckBxTransfer);
            this.tabPage1.Controls.Add(this.canDongleComponent1);
            this.tabPage1.Controls.Add(this.MaindataBase);
            this.tabPage1.Controls.Add(this.ChckBxProgramm);
            this.tabPage1.Controls.Add(this.chckBxActivateCan);
            this.tabPage1.Controls.Add(this.chckBxChecksum);
            this.tabPage1.Controls.Add(this.chckBxReport);
            this.tabPage1.Controls.Add(this.chckBxEnglish);
            this.tabPage1.Controls.Add(this.chckBxExpertMode);
            this.tabPage1.Controls.Add(this.defaultSettingsControl1);
            this.tabPage1.Controls.Add(this.btnSave);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(1050, 609);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Settings";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // chckBxLogging
            // 
            this.chckBxLogging.AutoSize = true;
            this.chckBxLogging.Location = new System.Drawing.Point(451, 324);
            this.chckBxLogging.Name = "chckBxLogging";
            this.chckBxLogging.Size = new System.Drawing.Size(64, 17);
            this.chckBxLogging.TabIndex = 283;
            this.chckBxLogging.Text = "Logging";
            this.chckBxLogging.UseVisualStyleBackColor = true;
            this.chckBxLogging.CheckedChanged += new System.EventHandler(this.chckBxLogging_CheckedChanged);
            // 
            // chckBxOem
            // 
            this.chckBxOem.AutoSize = true;
            this.chckBxOem.Location = new System.Drawing.Point(451, 234);
            this.chckBxOem.Name = "chckBxOem";
            this.chckBxOem.Size = new System.Drawing.Size(103, 17);
            this.chckBxOem.TabIndex = 282;
            this.chckBxOem.Text = "OEM Checksum";
            this.chckBxOem.UseVisualStyleBackColor = true;
            this.chckBxOem.CheckedChanged += new System.EventHandler(this.chckBxOem_CheckedChanged);
            // 
            // chckBxTransfer
            // 
            this.chckBxTransfer.AutoSize = true;
            this.chckBxTransfer.Location = new System.Drawing.Point(451, 257);
            this.chckBxTransfer.Name = "chckBxTransfer";
            this.chckBxTransfer.Size = new System.Drawing.Size(179, 17);
            this.chckBxTransfer.TabIndex = 281;
            this.chckBxTransfer.Text = "Transfer data after programming ";
            this.chckBxTransfer.UseVisualStyleBackColor = true;
            // 
            // ChckBxProgramm
            // 
            this.ChckBxProgramm.AutoSize = true;
            this.ChckBxProgramm.Location = new System.Drawing.Point(451, 188);
            this.ChckBxProgramm.Name = "ChckBxProgramm";
            this.ChckBxProgramm.Size = new System.Drawing.Size(73, 17);
            this.ChckBxProgramm.TabIndex = 280;
            this.ChckBxProgramm.Text = "Programm";
            this.ChckBxProgramm.UseVisualStyleBackColor = true;
            this.ChckBxProgramm.CheckedChanged += new System.EventHandler(this.ChckBxLawicel_CheckedChanged);
            // 
            // chckBxActivateCan
            // 
            this.chckBxActivateCan.AutoSize = true;
            this.chckBxActivateCan.Location = new System.Drawing.Point(451, 165);
            this.chckBxActivateCan.Name = "chckBxActivateCan";
            this.chckBxActivateCan.Size = new System.Drawing.Size(168, 17);
            this.chckBxActivateCan.TabIndex = 260;
            this.chckBxActivateCan.Text = "Activate connection at startup";
            this.chckBxActivateCan.UseVisualStyleBackColor = true;
            this.chckBxActivateCan.CheckedChanged += new System.EventHandler(this.chckBxActivateCan_CheckedChanged);
            // 
            // chckBxChecksum
            // 
            this.chckBxChecksum.AutoSize = true;
            this.chckBxChecksum.Location = new System.Drawing.Point(451, 211);
            this.chckBxChecksum.Name = "chckBxChecksum";
            this.chckBxChecksum.Size = new System.Drawing.Size(76, 17);
            this.chckBxChecksum.TabIndex = 270;
            this.chckBxChecksum.Text = "Checksum";
            this.chckBxChecksum.UseVisualStyleBackColor = true;
            this.chckBxChecksum.CheckedChanged += new System.EventHandler(this.chckBxChecksum_CheckedChanged);
            // 
            // chckBxReport
            // 
            this.chckBxReport.AutoSize = true;
            this.chckBxReport.Location = new System.Drawing.Point(451, 301);
            this.chckBxReport.Name = "chckBxReport";
            this.chckBxReport.Size = new System.Drawing.Size(102, 17);
            this.chckBxReport.TabIndex = 269;
            this.chckBxReport.Text = "Report after test";
            this.chckBxReport.UseVisualStyleBackColor = true;
            this.chckBxReport.Visible = false;
            // 
            // chckBxEnglish
            // 
            this.chckBxEnglish.AutoSize = true;
            this.chckBxEnglish.Location = new System.Drawing.Point(451, 278);
            this.chckBxEnglish.Name = "chckBxEnglish";
            this.chckBxEnglish.Size = new System.Drawing.Size(60, 17);
            this.chckBxEnglish.TabIndex = 268;
            this.chckBxEnglish.Text = "English";
            this.chckBxEnglish.UseVisualStyleBackColor = true;
            this.chckBxEnglish.Visible = false;
            // 
            // chckBxExpertMode
            // 
            this.chckBxExpertMode.AutoSize = true;
            this.chckBxExpertMode.Location = new System.Drawing.Point(451, 142);
            this.chckBxExpertMode.Name = "chckBxExpertMode";
            this.chckBxExpertMode.Size = new System.Drawing.Size(82, 17);
            this.chckBxExpertMode.TabIndex = 266;
            this.chckBxExpertMode.Text = "Expertmode";
            this.chckBxExpertMode.UseVisualStyleBackColor = true;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(15, 3);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(88, 24);
            this.btnSave.TabIndex = 256;
            this.btnSave.Text = "Save settings";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this.btnLogfile);
            this.tabPage6.Controls.Add(this.groupBox7);
            this.tabPage6.Controls.Add(this.groupBox5);
            this.tabPage6.Location = new System.Drawing.Point(4, 22);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage6.Size = new System.Drawing.Size(1050, 609);
            this.tabPage6.TabIndex = 5;
            this.tabPage6.Text = "Calibration";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // btnLogfile
            // 
            this.btnLogfile.Location = new System.Drawing.Point(10, 353);
            this.btnLogfile.Name = "btnLogfile";
            this.btnLogfile.Size = new System.Drawing.Size(54, 23);
            this.btnLogfile.TabIndex = 281;
            this.btnLogfile.Text = "Logfile";
            this.btnLogfile.UseVisualStyleBackColor = true;
            this.btnLogfile.Click += new System.EventHandler(this.btnLogfile_Click);
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.textBox3);
            this.groupBox7.Controls.Add(this.label19);
            this.groupBox7.Controls.Add(this.label18);
            this.groupBox7.Controls.Add(this.label17);
            this.groupBox7.Controls.Add(this.trackBar1);
            this.groupBox7.Location = new System.Drawing.Point(10, 205);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(505, 142);
            this.groupBox7.TabIndex = 280;
            this.groupBox7.TabStop = false;
            // 
            // textBox3
            // 
            this.textBox3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox3.Location = new System.Drawing.Point(221, 113);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(100, 13);
            this.textBox3.TabIndex = 283;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label19.Location = new System.Drawing.Point(14, 33);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(81, 15);
            this.label19.TabIndex = 282;
            this.label19.Text = "Open Angle";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label18.Location = new System.Drawing.Point(416, 33);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(83, 15);
            this.label18.TabIndex = 281;
            this.label18.Text = "Close Angle";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label17.Location = new System.Drawing.Point(202, 16);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(125, 20);
            this.label17.TabIndex = 280;
            this.label17.Text = "Move Actuator";
            // 
            // trackBar1
            // 
            this.trackBar1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.trackBar1.Location = new System.Drawing.Point(14, 62);
            this.trackBar1.Maximum = 97;
            this.trackBar1.Minimum = 2;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Size = new System.Drawing.Size(485, 45);
            this.trackBar1.TabIndex = 279;
            this.trackBar1.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trackBar1.Value = 5;
            this.trackBar1.ValueChanged += new System.EventHandler(this.trackBar1_ValueChanged);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.label21);
            this.groupBox5.Controls.Add(this.panel2);
            this.groupBox5.Controls.Add(this.label20);
            this.groupBox5.Controls.Add(this.progressBar1);
            this.groupBox5.Controls.Add(this.button2);
            this.groupBox5.Controls.Add(this.btnOff);
            this.groupBox5.Controls.Add(this.btnTransferData);
            this.groupBox5.Controls.Add(this.txtBxOpen);
            this.groupBox5.Controls.Add(this.txtBxClose);
            this.groupBox5.Controls.Add(this.btnWriteAct);
            this.groupBox5.Controls.Add(this.btnReadAct);
            this.groupBox5.Controls.Add(this.label8);
            this.groupBox5.Controls.Add(this.label7);
            this.groupBox5.Controls.Add(this.label6);
            this.groupBox5.Controls.Add(this.nTxtbxWork);
            this.groupBox5.Controls.Add(this.label5);
            this.groupBox5.Controls.Add(this.label4);
            this.groupBox5.Controls.Add(this.parameterAngleRangeControl);
            this.groupBox5.Controls.Add(this.nUpDwnOpen);
            this.groupBox5.Controls.Add(this.nUpDwnClose);
            this.groupBox5.Location = new System.Drawing.Point(10, 3);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(505, 196);
            this.groupBox5.TabIndex = 278;
            this.groupBox5.TabStop = false;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label21.Location = new System.Drawing.Point(372, 16);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(94, 16);
            this.label21.TabIndex = 285;
            this.label21.Text = "PWM signal:";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Red;
            this.panel2.Location = new System.Drawing.Point(472, 13);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(22, 23);
            this.panel2.TabIndex = 284;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label20.Location = new System.Drawing.Point(209, 6);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(62, 20);
            this.label20.TabIndex = 283;
            this.label20.Text = "Range";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(6, 162);
            this.progressBar1.Maximum = 144;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(493, 23);
            this.progressBar1.Step = 1;
            this.progressBar1.TabIndex = 271;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(15, 13);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(39, 23);
            this.button2.TabIndex = 270;
            this.button2.Text = "On";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click_1);
            // 
            // btnOff
            // 
            this.btnOff.Location = new System.Drawing.Point(56, 13);
            this.btnOff.Name = "btnOff";
            this.btnOff.Size = new System.Drawing.Size(39, 23);
            this.btnOff.TabIndex = 269;
            this.btnOff.Text = "Off";
            this.btnOff.UseVisualStyleBackColor = true;
            this.btnOff.Click += new System.EventHandler(this.btnOff_Click);
            // 
            // btnTransferData
            // 
            this.btnTransferData.Location = new System.Drawing.Point(322, 133);
            this.btnTransferData.Name = "btnTransferData";
            this.btnTransferData.Size = new System.Drawing.Size(177, 23);
            this.btnTransferData.TabIndex = 272;
            this.btnTransferData.Text = "Transfer data to selected actuator ";
            this.btnTransferData.UseVisualStyleBackColor = true;
            this.btnTransferData.Visible = false;
            this.btnTransferData.Click += new System.EventHandler(this.btnTransferData_Click);
            // 
            // txtBxOpen
            // 
            this.txtBxOpen.Location = new System.Drawing.Point(437, 88);
            this.txtBxOpen.Name = "txtBxOpen";
            this.txtBxOpen.Size = new System.Drawing.Size(50, 20);
            this.txtBxOpen.TabIndex = 268;
            // 
            // txtBxClose
            // 
            this.txtBxClose.Location = new System.Drawing.Point(15, 90);
            this.txtBxClose.Name = "txtBxClose";
            this.txtBxClose.Size = new System.Drawing.Size(50, 20);
            this.txtBxClose.TabIndex = 267;
            // 
            // btnWriteAct
            // 
            this.btnWriteAct.Location = new System.Drawing.Point(198, 133);
            this.btnWriteAct.Name = "btnWriteAct";
            this.btnWriteAct.Size = new System.Drawing.Size(118, 23);
            this.btnWriteAct.TabIndex = 265;
            this.btnWriteAct.Text = "Program New Angles";
            this.btnWriteAct.UseVisualStyleBackColor = true;
            this.btnWriteAct.Click += new System.EventHandler(this.btnWriteAct_Click);
            // 
            // btnReadAct
            // 
            this.btnReadAct.Location = new System.Drawing.Point(6, 133);
            this.btnReadAct.Name = "btnReadAct";
            this.btnReadAct.Size = new System.Drawing.Size(85, 23);
            this.btnReadAct.TabIndex = 264;
            this.btnReadAct.Text = "Read actuator";
            this.btnReadAct.UseVisualStyleBackColor = true;
            this.btnReadAct.Visible = false;
            this.btnReadAct.Click += new System.EventHandler(this.btnReadAct_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(413, 114);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(36, 13);
            this.label8.TabIndex = 263;
            this.label8.Text = "100 %";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(66, 113);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(24, 13);
            this.label7.TabIndex = 262;
            this.label7.Text = "0 %";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(172, 37);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(43, 15);
            this.label6.TabIndex = 261;
            this.label6.Text = "Angle";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(429, 39);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(62, 13);
            this.label5.TabIndex = 259;
            this.label5.Text = "Open angle";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 39);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(62, 13);
            this.label4.TabIndex = 258;
            this.label4.Text = "Close angle";
            // 
            // nUpDwnOpen
            // 
            this.nUpDwnOpen.DecimalPlaces = 1;
            this.nUpDwnOpen.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.nUpDwnOpen.Location = new System.Drawing.Point(438, 64);
            this.nUpDwnOpen.Maximum = new decimal(new int[] {
            120,
            0,
            0,
            0});
            this.nUpDwnOpen.Name = "nUpDwnOpen";
            this.nUpDwnOpen.Size = new System.Drawing.Size(51, 20);
            this.nUpDwnOpen.TabIndex = 256;
            this.nUpDwnOpen.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.nUpDwnOpen.ValueChanged += new System.EventHandler(this.nUpDwnOpen_ValueChanged);
            // 
            // nUpDwnClose
            // 
            this.nUpDwnClose.DecimalPlaces = 1;
            this.nUpDwnClose.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.nUpDwnClose.Location = new System.Drawing.Point(14, 64);
            this.nUpDwnClose.Maximum = new decimal(new int[] {
            120,
            0,
            0,
            0});
            this.nUpDwnClose.Name = "nUpDwnClose";
            this.nUpDwnClose.Size = new System.Drawing.Size(51, 20);
            this.nUpDwnClose.TabIndex = 255;
            this.nUpDwnClose.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.nUpDwnClose.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            this.nUpDwnClose.ValueChanged += new System.EventHandler(this.nUpDwnClose_ValueChanged);
            // 
            // tabPage3
            // 
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(1050, 609);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Parameters";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // tabPage7
            // 
            this.tabPage7.Controls.Add(this.groupBox6);
            this.tabPage7.Controls.Add(this.canRecord1);
            this.tabPage7.Controls.Add(this.canStatus1);
            this.tabPage7.Controls.Add(this.canDongleInfo1);
            this.tabPage7.Controls.Add(this.turboActuatorDiagnose1);
            this.tabPage7.Location = new System.Drawing.Point(4, 22);
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage7.Size = new System.Drawing.Size(1050, 609);
            this.tabPage7.TabIndex = 6;
            this.tabPage7.Text = "Analyse";
            this.tabPage7.UseVisualStyleBackColor = true;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.button4);
            this.groupBox6.Controls.Add(this.txtBxFile);
            this.groupBox6.Controls.Add(this.label16);
            this.groupBox6.Controls.Add(this.button3);
            this.groupBox6.Controls.Add(this.btnShowWave);
            this.groupBox6.Controls.Add(this.label15);
            this.groupBox6.Controls.Add(this.hexTxtbxStartAddress);
            this.groupBox6.Controls.Add(this.txtBxWaveformLoc);
            this.groupBox6.Controls.Add(this.btnIntelHex);
            this.groupBox6.Controls.Add(this.btnWaveformloc);
            this.groupBox6.Controls.Add(this.label3);
            this.groupBox6.Location = new System.Drawing.Point(6, 6);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(546, 99);
            this.groupBox6.TabIndex = 325;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "National Instruments Wave file";
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(445, 70);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(91, 23);
            this.button4.TabIndex = 325;
            this.button4.Text = "Wave help";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // txtBxFile
            // 
            this.txtBxFile.Location = new System.Drawing.Point(42, 46);
            this.txtBxFile.Name = "txtBxFile";
            this.txtBxFile.Size = new System.Drawing.Size(442, 20);
            this.txtBxFile.TabIndex = 313;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(7, 75);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(73, 13);
            this.label16.TabIndex = 324;
            this.label16.Text = "Start Address:";
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(251, 70);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(91, 23);
            this.button3.TabIndex = 312;
            this.button3.Text = "Select Wave ";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click_1);
            // 
            // btnShowWave
            // 
            this.btnShowWave.Location = new System.Drawing.Point(348, 70);
            this.btnShowWave.Name = "btnShowWave";
            this.btnShowWave.Size = new System.Drawing.Size(91, 23);
            this.btnShowWave.TabIndex = 321;
            this.btnShowWave.Text = "Show Wave ";
            this.btnShowWave.UseVisualStyleBackColor = true;
            this.btnShowWave.Click += new System.EventHandler(this.btnShowWave_Click);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(10, 49);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(26, 13);
            this.label15.TabIndex = 314;
            this.label15.Text = "File:";
            // 
            // txtBxWaveformLoc
            // 
            this.txtBxWaveformLoc.Enabled = false;
            this.txtBxWaveformLoc.Location = new System.Drawing.Point(116, 20);
            this.txtBxWaveformLoc.Name = "txtBxWaveformLoc";
            this.txtBxWaveformLoc.Size = new System.Drawing.Size(345, 20);
            this.txtBxWaveformLoc.TabIndex = 316;
            // 
            // btnIntelHex
            // 
            this.btnIntelHex.Location = new System.Drawing.Point(137, 70);
            this.btnIntelHex.Name = "btnIntelHex";
            this.btnIntelHex.Size = new System.Drawing.Size(107, 23);
            this.btnIntelHex.TabIndex = 319;
            this.btnIntelHex.Text = "Convert to Intel hex";
            this.btnIntelHex.UseVisualStyleBackColor = true;
            this.btnIntelHex.Click += new System.EventHandler(this.btnIntelHex_Click);
            // 
            // btnWaveformloc
            // 
            this.btnWaveformloc.Location = new System.Drawing.Point(467, 18);
            this.btnWaveformloc.Name = "btnWaveformloc";
            this.btnWaveformloc.Size = new System.Drawing.Size(56, 23);
            this.btnWaveformloc.TabIndex = 317;
            this.btnWaveformloc.Text = "Browse";
            this.btnWaveformloc.UseVisualStyleBackColor = true;
            this.btnWaveformloc.Click += new System.EventHandler(this.btnWaveformloc_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 23);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(99, 13);
            this.label3.TabIndex = 318;
            this.label3.Text = "Waveform location:";
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.brimeRen1);
            this.tabPage5.Location = new System.Drawing.Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage5.Size = new System.Drawing.Size(1050, 609);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "Database";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // CanbusStatusStrip
            // 
            this.CanbusStatusStrip.AllowItemReorder = true;
            this.CanbusStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblStatus,
            this.lblInfo});
            this.CanbusStatusStrip.Location = new System.Drawing.Point(0, 639);
            this.CanbusStatusStrip.Name = "CanbusStatusStrip";
            this.CanbusStatusStrip.Size = new System.Drawing.Size(1064, 22);
            this.CanbusStatusStrip.TabIndex = 215;
            // 
            // lblStatus
            // 
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(0, 17);
            // 
            // lblInfo
            // 
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(28, 17);
            this.lblInfo.Text = "Info";
            // 
            // btnLuaScript
            // 
            this.btnLuaScript.Location = new System.Drawing.Point(59, 2);
            this.btnLuaScript.Name = "btnLuaScript";
            this.btnLuaScript.Size = new System.Drawing.Size(75, 23);
            this.btnLuaScript.TabIndex = 216;
            this.btnLuaScript.Text = "Lua script";
            this.btnLuaScript.UseVisualStyleBackColor = true;
            this.btnLuaScript.Visible = false;
            this.btnLuaScript.Click += new System.EventHandler(this.btnLuaScript_Click);
            // 
            // txtBxScriptFile
            // 
            this.txtBxScriptFile.Enabled = false;
            this.txtBxScriptFile.Location = new System.Drawing.Point(138, 3);
            this.txtBxScriptFile.Name = "txtBxScriptFile";
            this.txtBxScriptFile.Size = new System.Drawing.Size(317, 20);
            this.txtBxScriptFile.TabIndex = 217;
            this.txtBxScriptFile.Visible = false;
            // 
            // openScriptFileDialog
            // 
            this.openScriptFileDialog.DefaultExt = "*.lua";
            this.openScriptFileDialog.FileName = "openFileDialog1";
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(6, 2);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(47, 23);
            this.btnHelp.TabIndex = 227;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnLua
            // 
            this.btnLua.Location = new System.Drawing.Point(458, 1);
            this.btnLua.Name = "btnLua";
            this.btnLua.Size = new System.Drawing.Size(64, 23);
            this.btnLua.TabIndex = 260;
            this.btnLua.Text = "Lua Edit";
            this.btnLua.UseVisualStyleBackColor = true;
            this.btnLua.Visible = false;
            this.btnLua.Click += new System.EventHandler(this.btnLua_Click);
            // 
            // imageListLuaEditor
            // 
            this.imageListLuaEditor.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListLuaEditor.ImageStream")));
            this.imageListLuaEditor.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListLuaEditor.Images.SetKeyName(0, "createFile.bmp");
            this.imageListLuaEditor.Images.SetKeyName(1, "openFile.bmp");
            this.imageListLuaEditor.Images.SetKeyName(2, "saveFile.bmp");
            this.imageListLuaEditor.Images.SetKeyName(3, "check.bmp");
            this.imageListLuaEditor.Images.SetKeyName(4, "Play.png");
            this.imageListLuaEditor.Images.SetKeyName(5, "cutFile.bmp");
            this.imageListLuaEditor.Images.SetKeyName(6, "copyFile.bmp");
            this.imageListLuaEditor.Images.SetKeyName(7, "copyFileToClipboard.bmp");
            this.imageListLuaEditor.Images.SetKeyName(8, "undo_16x16.png");
            this.imageListLuaEditor.Images.SetKeyName(9, "redo_16x16.png");
            this.imageListLuaEditor.Images.SetKeyName(10, "printFile.bmp");
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // canDongleComponent1
            // 
            this.canDongleComponent1.DefaultSpeed = default(CanBus.ECBps);
            this.canDongleComponent1.Lawicel = false;
            this.canDongleComponent1.Location = new System.Drawing.Point(15, 301);
            this.canDongleComponent1.Name = "canDongleComponent1";
            this.canDongleComponent1.Setting = "None";
            this.canDongleComponent1.Size = new System.Drawing.Size(372, 50);
            this.canDongleComponent1.TabIndex = 263;
            this.canDongleComponent1.Tittle = "Device serialno / speed";
            this.canDongleComponent1.StatusChange += new System.EventHandler(this.canDongleComponent1_StatusChange);
            this.canDongleComponent1.DeviceSettingChange += new System.EventHandler(this.canDongleComponent1_DeviceSettingChange);
            this.canDongleComponent1.DeviceError += new System.EventHandler(this.canDongleComponent1_DeviceError);
            // 
            // MaindataBase
            // 
            this.MaindataBase.DataListBase = null;
            this.MaindataBase.J1939ListBase = null;
            this.MaindataBase.Location = new System.Drawing.Point(15, 40);
            this.MaindataBase.MaximumSize = new System.Drawing.Size(500, 100);
            this.MaindataBase.MinimumSize = new System.Drawing.Size(230, 60);
            this.MaindataBase.Name = "MaindataBase";
            this.MaindataBase.Parameterlist = this.generalParameterlist1;
            this.MaindataBase.Size = new System.Drawing.Size(500, 84);
            this.MaindataBase.TabIndex = 261;
            this.MaindataBase.Tittle = "Database";
            this.MaindataBase.DataControlChange += new System.EventHandler(this.dataBaseControl1_DataControlChange);
            this.MaindataBase.StatusChange += new System.EventHandler(this.MaindataBase_StatusChange);
            this.MaindataBase.InitControl += new System.EventHandler(this.MaindataBase_InitControl);
            this.MaindataBase.CloseControl += new System.EventHandler(this.MaindataBase_CloseControl);
            this.MaindataBase.ChangeHost += new System.EventHandler(this.MaindataBase_ChangeHost);
            // 
            // defaultSettingsControl1
            // 
            this.defaultSettingsControl1.DataBaseControl = this.MaindataBase;
            this.defaultSettingsControl1.Location = new System.Drawing.Point(15, 130);
            this.defaultSettingsControl1.Name = "defaultSettingsControl1";
            this.defaultSettingsControl1.Size = new System.Drawing.Size(424, 165);
            this.defaultSettingsControl1.TabIndex = 262;
            // 
            // nTxtbxWork
            // 
            this.nTxtbxWork.AllowSpace = false;
            this.nTxtbxWork.Location = new System.Drawing.Point(221, 36);
            this.nTxtbxWork.MaxValue = 0;
            this.nTxtbxWork.Name = "nTxtbxWork";
            this.nTxtbxWork.numberNotation = "en-US";
            this.nTxtbxWork.Size = new System.Drawing.Size(38, 20);
            this.nTxtbxWork.TabIndex = 260;
            this.nTxtbxWork.Text = "120";
            this.nTxtbxWork.UseNegativeSign = false;
            // 
            // parameterAngleRangeControl
            // 
            this.parameterAngleRangeControl.BackColor = System.Drawing.Color.Transparent;
            this.parameterAngleRangeControl.ControlTag = 0;
            this.parameterAngleRangeControl.FillColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.parameterAngleRangeControl.FillPercent = 120;
            this.parameterAngleRangeControl.Location = new System.Drawing.Point(71, 64);
            this.parameterAngleRangeControl.Name = "parameterAngleRangeControl";
            this.parameterAngleRangeControl.RimColor = System.Drawing.Color.DarkTurquoise;
            this.parameterAngleRangeControl.Size = new System.Drawing.Size(361, 36);
            this.parameterAngleRangeControl.TabIndex = 257;
            idBase1.HasPrimaryKey = true;
            idBase1.Id = "\"d46997a211a840ac89beb68e1096342b\"";
            idBase1.IdIdentifier = "ID";
            idBase1.IntId = 0;
            idBase1.IsNull = false;
            idBase1.strId = "d46997a211a840ac89beb68e1096342b";
            idBase1.UniqueId = true;
            this.parameterAngleRangeControl.Tag = idBase1;
            // 
            // hexTxtbxStartAddress
            // 
            this.hexTxtbxStartAddress.AllowSpace = false;
            this.hexTxtbxStartAddress.Location = new System.Drawing.Point(86, 72);
            this.hexTxtbxStartAddress.MaxLength = 4;
            this.hexTxtbxStartAddress.Name = "hexTxtbxStartAddress";
            this.hexTxtbxStartAddress.Size = new System.Drawing.Size(45, 20);
            this.hexTxtbxStartAddress.TabIndex = 323;
            this.hexTxtbxStartAddress.Text = "5000";
            // 
            // canRecord1
            // 
            this.canRecord1.DongleList = this.canDongleComponent1;
            this.canRecord1.Location = new System.Drawing.Point(775, 449);
            this.canRecord1.MaxMessageInterval = 100;
            this.canRecord1.Name = "canRecord1";
            this.canRecord1.Size = new System.Drawing.Size(368, 43);
            this.canRecord1.TabIndex = 281;
            // 
            // canStatus1
            // 
            this.canStatus1.DongleList = this.canDongleComponent1;
            this.canStatus1.Location = new System.Drawing.Point(778, 383);
            this.canStatus1.Name = "canStatus1";
            this.canStatus1.Size = new System.Drawing.Size(371, 60);
            this.canStatus1.TabIndex = 280;
            this.canStatus1.StatusResult += new System.EventHandler(this.canStatus1_StatusResult);
            // 
            // canDongleInfo1
            // 
            this.canDongleInfo1.DataBaseControl = this.MaindataBase;
            this.canDongleInfo1.DongleList = this.canDongleComponent1;
            this.canDongleInfo1.Location = new System.Drawing.Point(777, 66);
            this.canDongleInfo1.Name = "canDongleInfo1";
            this.canDongleInfo1.NotClosing = true;
            this.canDongleInfo1.Size = new System.Drawing.Size(366, 311);
            this.canDongleInfo1.TabIndex = 279;
            // 
            // turboActuatorDiagnose1
            // 
            this.turboActuatorDiagnose1.AlternateBaseAddress = 1000;
            this.turboActuatorDiagnose1.CanDongle = this.canDongleComponent1;
            this.turboActuatorDiagnose1.CheckSum = true;
            this.turboActuatorDiagnose1.CloseAngle = 0D;
            this.turboActuatorDiagnose1.CurrentActuator = null;
            this.turboActuatorDiagnose1.DataBaseControl = this.MaindataBase;
            this.turboActuatorDiagnose1.Location = new System.Drawing.Point(3, 111);
            this.turboActuatorDiagnose1.Name = "turboActuatorDiagnose1";
            this.turboActuatorDiagnose1.OpenAngle = 120D;
            this.turboActuatorDiagnose1.ProgrammBaseAddress = false;
            this.turboActuatorDiagnose1.Size = new System.Drawing.Size(768, 671);
            this.turboActuatorDiagnose1.TabIndex = 278;
            this.turboActuatorDiagnose1.UseAlternateBaseAddres = true;
            this.turboActuatorDiagnose1.WorkAngle = 120D;
            this.turboActuatorDiagnose1.SaveActuator += new System.EventHandler(this.turboActuatorDiagnose1_SaveActuator);
            this.turboActuatorDiagnose1.BeforeRead += new System.EventHandler(this.turboActuatorDiagnose1_BeforeRead);
            this.turboActuatorDiagnose1.ReadProgress += new System.EventHandler(this.turboActuatorDiagnose1_ReadProgress);
            this.turboActuatorDiagnose1.MaxAngleChange += new System.EventHandler(this.turboActuatorDiagnose1_MaxAngleChange);
            // 
            // brimeRen1
            // 
            this.brimeRen1.AllowDrop = true;
            this.brimeRen1.Controls.Add(this.tabPage8);
            this.brimeRen1.Controls.Add(this.tabPage9);
            this.brimeRen1.Location = new System.Drawing.Point(6, 6);
            this.brimeRen1.Name = "brimeRen1";
            this.brimeRen1.PageDock = true;
            this.brimeRen1.SelectedIndex = 0;
            this.brimeRen1.Size = new System.Drawing.Size(725, 757);
            this.brimeRen1.TabIndex = 265;
            // 
            // tabPage8
            // 
            this.tabPage8.Controls.Add(this.editRepListParameters);
            this.tabPage8.Controls.Add(this.cmbBxCableType);
            this.tabPage8.Controls.Add(this.repFilterParameters);
            this.tabPage8.Controls.Add(this.dbRepListParameters);
            this.tabPage8.Location = new System.Drawing.Point(4, 22);
            this.tabPage8.Name = "tabPage8";
            this.tabPage8.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage8.Size = new System.Drawing.Size(717, 731);
            this.tabPage8.TabIndex = 0;
            this.tabPage8.Text = "Parameters";
            this.tabPage8.UseVisualStyleBackColor = true;
            // 
            // editRepListParameters
            // 
            this.editRepListParameters.DataBaseControl = this.MaindataBase;
            this.editRepListParameters.DeleteVisible = false;
            this.editRepListParameters.DropVisible = false;
            this.editRepListParameters.Location = new System.Drawing.Point(6, 6);
            this.editRepListParameters.MinimumSize = new System.Drawing.Size(210, 110);
            this.editRepListParameters.Name = "editRepListParameters";
            this.editRepListParameters.ReportListControl = this.dbRepListParameters;
            this.editRepListParameters.Size = new System.Drawing.Size(212, 110);
            this.editRepListParameters.TabIndex = 223;
            this.editRepListParameters.Tittle = "Parameters";
            this.editRepListParameters.AddItem += new System.EventHandler(this.editRepListParameters_AddItem);
            // 
            // dbRepListParameters
            // 
            this.dbRepListParameters.DataBaseControl = this.MaindataBase;
            this.dbRepListParameters.ExportVisible = true;
            this.dbRepListParameters.Field = "info";
            this.dbRepListParameters.Location = new System.Drawing.Point(6, 119);
            this.dbRepListParameters.Name = "dbRepListParameters";
            this.dbRepListParameters.PrintImage = null;
            this.dbRepListParameters.PrintVisible = true;
            this.dbRepListParameters.Size = new System.Drawing.Size(705, 616);
            this.dbRepListParameters.TabIndex = 222;
            this.dbRepListParameters.Tittle = "Parameters";
            this.dbRepListParameters.OpenItem += new System.EventHandler(this.dbRepListParameters_OpenItem);
            // 
            // cmbBxCableType
            // 
            this.cmbBxCableType.FormattingEnabled = true;
            this.cmbBxCableType.Location = new System.Drawing.Point(510, 17);
            this.cmbBxCableType.Name = "cmbBxCableType";
            this.cmbBxCableType.Size = new System.Drawing.Size(90, 21);
            this.cmbBxCableType.TabIndex = 264;
            this.cmbBxCableType.Visible = false;
            // 
            // repFilterParameters
            // 
            this.repFilterParameters.CurrentIndex = -1;
            this.repFilterParameters.DataSource = null;
            this.repFilterParameters.Location = new System.Drawing.Point(224, 6);
            this.repFilterParameters.MinimumSize = new System.Drawing.Size(280, 60);
            this.repFilterParameters.Name = "repFilterParameters";
            this.repFilterParameters.ReportListControl = this.dbRepListParameters;
            this.repFilterParameters.Size = new System.Drawing.Size(280, 60);
            this.repFilterParameters.TabIndex = 224;
            this.repFilterParameters.Tittle = "Parameters filter";
            this.repFilterParameters.IndexChange += new System.EventHandler(this.repFilterParameters_IndexChange);
            // 
            // tabPage9
            // 
            this.tabPage9.Controls.Add(this.editRepListCandat);
            this.tabPage9.Controls.Add(this.coupleDecoupleCandat);
            this.tabPage9.Controls.Add(this.dbRepListCandat);
            this.tabPage9.Location = new System.Drawing.Point(4, 22);
            this.tabPage9.Name = "tabPage9";
            this.tabPage9.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage9.Size = new System.Drawing.Size(717, 731);
            this.tabPage9.TabIndex = 1;
            this.tabPage9.Text = "Can";
            this.tabPage9.UseVisualStyleBackColor = true;
            // 
            // editRepListCandat
            // 
            this.editRepListCandat.DataBaseControl = this.MaindataBase;
            this.editRepListCandat.DeleteVisible = false;
            this.editRepListCandat.DropVisible = false;
            this.editRepListCandat.Location = new System.Drawing.Point(6, 6);
            this.editRepListCandat.MinimumSize = new System.Drawing.Size(210, 110);
            this.editRepListCandat.Name = "editRepListCandat";
            this.editRepListCandat.ReportListControl = this.dbRepListCandat;
            this.editRepListCandat.Size = new System.Drawing.Size(210, 110);
            this.editRepListCandat.TabIndex = 232;
            this.editRepListCandat.Tittle = "Can edit";
            this.editRepListCandat.AddItem += new System.EventHandler(this.editRepListCandat_AddItem);
            // 
            // dbRepListCandat
            // 
            this.dbRepListCandat.DataBaseControl = this.MaindataBase;
            this.dbRepListCandat.ExportVisible = true;
            this.dbRepListCandat.Field = "info";
            this.dbRepListCandat.Location = new System.Drawing.Point(3, 112);
            this.dbRepListCandat.Name = "dbRepListCandat";
            this.dbRepListCandat.PrintImage = null;
            this.dbRepListCandat.PrintVisible = true;
            this.dbRepListCandat.Size = new System.Drawing.Size(703, 613);
            this.dbRepListCandat.TabIndex = 227;
            this.dbRepListCandat.Tittle = "Can list";
            this.dbRepListCandat.OpenItem += new System.EventHandler(this.dbRepListCandat_OpenItem);
            this.dbRepListCandat.InitList += new System.EventHandler(this.dbRepListCandat_InitList);
            // 
            // coupleDecoupleCandat
            // 
            this.coupleDecoupleCandat.Location = new System.Drawing.Point(222, 6);
            this.coupleDecoupleCandat.Name = "coupleDecoupleCandat";
            this.coupleDecoupleCandat.Size = new System.Drawing.Size(153, 49);
            this.coupleDecoupleCandat.SourceReportListControl = this.dbRepListParameters;
            this.coupleDecoupleCandat.TabIndex = 228;
            this.coupleDecoupleCandat.TargetReportListControl = this.dbRepListCandat;
            this.coupleDecoupleCandat.Tittle = "Can couple";
            this.coupleDecoupleCandat.Couple += new System.EventHandler(this.coupleDecoupleCandat_Couple);
            this.coupleDecoupleCandat.DeCouple += new System.EventHandler(this.coupleDecoupleCandat_DeCouple);
            // 
            // parameterDisplay1
            // 
            this.parameterDisplay1.DataBaseControl = this.MaindataBase;
            this.parameterDisplay1.Logo = null;
            this.parameterDisplay1.OkImage = null;
            this.parameterDisplay1.ParameterPanel = this.tabPage3;
            this.parameterDisplay1.SaveParameterPosition = false;
            this.parameterDisplay1.ShowGraphics = true;
            this.parameterDisplay1.ShowImplementedParameters = false;
            this.parameterDisplay1.ShowParameters = false;
            this.parameterDisplay1.SkinColor = System.Drawing.Color.White;
            this.parameterDisplay1.SkinPanel = this.tabPage6;
            this.parameterDisplay1.SPNParameterPanel = null;
            // 
            // luaScript1
            // 
            this.luaScript1.ActiveDevicesControl = this.activeDevices1;
            this.luaScript1.ActiveParameterDisplay = this.parameterDisplay1;
            this.luaScript1.CanDongle = this.canDongleComponent1;
            this.luaScript1.DataBaseControl = this.MaindataBase;
            this.luaScript1.ErrorListbox = null;
            this.luaScript1.InitScript = "";
            this.luaScript1.LastMessage = "";
            this.luaScript1.ScriptFile = "";
            this.luaScript1.VisionOk = false;
            this.luaScript1.AfterScriptExe += new System.EventHandler(this.luaScript1_AfterScriptExe);
            this.luaScript1.AfterInitScriptExe += new System.EventHandler(this.luaScript1_AfterInitScriptExe);
            // 
            // activeDevices1
            // 
            this.activeDevices1.ActiveParameterDisplay = null;
            this.activeDevices1.CanDongle = this.canDongleComponent1;
            this.activeDevices1.DataBaseControl = this.MaindataBase;
            this.activeDevices1.IOControl = null;
            this.activeDevices1.MotorControl = null;
            this.activeDevices1.PowerControl = null;
            this.activeDevices1.StopDevices = false;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1064, 661);
            this.Controls.Add(this.btnLua);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.txtBxScriptFile);
            this.Controls.Add(this.btnLuaScript);
            this.Controls.Add(this.CanbusStatusStrip);
            this.Controls.Add(this.CentralTab);
            this.MinimumSize = new System.Drawing.Size(16, 700);
            this.Name = "Form1";
            this.Shown += new System.EventHandler(this.Form1_Shown);
            this.CentralTab.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage6.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDwnOpen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDwnClose)).EndInit();
            this.tabPage7.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.tabPage5.ResumeLayout(false);
            this.CanbusStatusStrip.ResumeLayout(false);
            this.CanbusStatusStrip.PerformLayout();
            this.brimeRen1.ResumeLayout(false);
            this.tabPage8.ResumeLayout(false);
            this.tabPage9.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TabControl CentralTab;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.CheckBox chckBxActivateCan;
        private System.Windows.Forms.Button btnSave;
        private InitDatabase.DataBaseControl MaindataBase;
        private InitDatabase.DefaultSettingsControl defaultSettingsControl1;
        private CanBus.CanDongleComponent canDongleComponent1;
        private System.Windows.Forms.ComboBox cmbBxCableType;
        private System.Windows.Forms.CheckBox chckBxExpertMode;
        private System.Windows.Forms.CheckBox chckBxReport;
        private System.Windows.Forms.CheckBox chckBxEnglish;
        private System.Windows.Forms.CheckBox chckBxChecksum;
        private System.Windows.Forms.StatusStrip CanbusStatusStrip;
        private System.Windows.Forms.ToolStripStatusLabel lblStatus;
        private System.Windows.Forms.ToolStripStatusLabel lblInfo;
        private InitDatabase.GeneralParameterlist generalParameterlist1;
        private ParameterControls.ParameterDisplay parameterDisplay1;
        private System.Windows.Forms.TabPage tabPage3;
        private LuaParameter.LuaScript luaScript1;
        private parameterDevice.ActiveDevices activeDevices1;
        private System.Windows.Forms.TabPage tabPage5;
        private InitDatabase.EditReportList editRepListCandat;
        private InitDatabase.DbReportList dbRepListCandat;
        private InitDatabase.CoupleDecouple coupleDecoupleCandat;
        private InitDatabase.DbReportList dbRepListParameters;
        private InitDatabase.ReportFilter repFilterParameters;
        private InitDatabase.EditReportList editRepListParameters;
        private System.Windows.Forms.CheckBox ChckBxProgramm;
        private System.Windows.Forms.TabPage tabPage6;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.TextBox txtBxOpen;
        private System.Windows.Forms.TextBox txtBxClose;
        private System.Windows.Forms.Button btnWriteAct;
        private System.Windows.Forms.Button btnReadAct;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private LocalComponents.NumericTextbox nTxtbxWork;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private ParameterControls.ParameterRangeControl parameterAngleRangeControl;
        private System.Windows.Forms.NumericUpDown nUpDwnOpen;
        private System.Windows.Forms.NumericUpDown nUpDwnClose;
        private System.Windows.Forms.TabPage tabPage7;
        private TurboActObjects.TurboActuatorDiagnose turboActuatorDiagnose1;
        private System.Windows.Forms.Button btnOff;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button btnLuaScript;
        private System.Windows.Forms.TextBox txtBxScriptFile;
        private System.Windows.Forms.OpenFileDialog openScriptFileDialog;
        private System.Windows.Forms.Button btnTransferData;
        private System.Windows.Forms.Button btnHelp;
        private CanBus.CanStatus canStatus1;
        private CanBus.CanDongleInfo canDongleInfo1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnWaveformloc;
        private System.Windows.Forms.TextBox txtBxWaveformLoc;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox txtBxFile;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.OpenFileDialog openDBFileDialog;
        private System.Windows.Forms.Button btnIntelHex;
        private System.Windows.Forms.Button btnShowWave;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private LocalComponents.HexTextbox hexTxtbxStartAddress;
        private System.Windows.Forms.Label label16;
        private BrimeRen.BrimeRen brimeRen1;
        private System.Windows.Forms.TabPage tabPage8;
        private System.Windows.Forms.TabPage tabPage9;
        private CanBus.CanRecord canRecord1;
        private System.Windows.Forms.Button btnLua;
        private System.Windows.Forms.ImageList imageListLuaEditor;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TrackBar trackBar1;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.CheckBox chckBxTransfer;
        private System.Windows.Forms.CheckBox chckBxOem;
        private System.Windows.Forms.CheckBox chckBxLogging;
        private System.Windows.Forms.Button btnLogfile;
    }
}
