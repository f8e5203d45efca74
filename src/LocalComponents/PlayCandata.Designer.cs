namespace LocalComponents
{
  partial class PlayCandata
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.grpBxCanMessages = new System.Windows.Forms.GroupBox();
      this.label2 = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this.tabControl1 = new System.Windows.Forms.TabControl();
      this.tabPage1 = new System.Windows.Forms.TabPage();
      this.groupBox3 = new System.Windows.Forms.GroupBox();
      this.btnSave = new System.Windows.Forms.Button();
      this.btnLoadFile = new System.Windows.Forms.Button();
      this.btnAddFile = new System.Windows.Forms.Button();
      this.textBox2 = new System.Windows.Forms.TextBox();
      this.tabPage2 = new System.Windows.Forms.TabPage();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.label14 = new System.Windows.Forms.Label();
      this.cmbBxDiagrun = new System.Windows.Forms.ComboBox();
      this.btnOpenDistinct = new System.Windows.Forms.Button();
      this.btnOpen = new System.Windows.Forms.Button();
      this.btnSaveDatabase = new System.Windows.Forms.Button();
      this.btnSaveAsText = new System.Windows.Forms.Button();
      this.hexTxtbxCanId = new HexTextbox();
      this.btnSearchCanId = new System.Windows.Forms.Button();
      this.btnCopyto = new System.Windows.Forms.Button();
      this.btnCopyfrom = new System.Windows.Forms.Button();
      this.numTxtbxFromOrdernumber = new NumericTextbox();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.rdBtnPlay = new System.Windows.Forms.RadioButton();
      this.rdBtnStop = new System.Windows.Forms.RadioButton();
      this.progressBar1 = new System.Windows.Forms.ProgressBar();
      this.btnEdit = new System.Windows.Forms.Button();
      this.groupBox5 = new System.Windows.Forms.GroupBox();
      this.chckBxCandat = new System.Windows.Forms.CheckBox();
      this.chckBxDelay = new System.Windows.Forms.CheckBox();
      this.chckBxParameters = new System.Windows.Forms.CheckBox();
      this.btnClrParam = new System.Windows.Forms.Button();
      this.groupBox18 = new System.Windows.Forms.GroupBox();
      this.button16 = new System.Windows.Forms.Button();
      this.btnRemoveMessage = new System.Windows.Forms.Button();
      this.label17 = new System.Windows.Forms.Label();
      this.cmbBxDiag2 = new System.Windows.Forms.ComboBox();
      this.label18 = new System.Windows.Forms.Label();
      this.cmbBxDiag1 = new System.Windows.Forms.ComboBox();
      this.listViewCanMsgs1 = new ListViewCanMsgs();
      this.groupBox16 = new System.Windows.Forms.GroupBox();
      this.btnClear = new System.Windows.Forms.Button();
      this.btnAdd = new System.Windows.Forms.Button();
      this.chckdLstBxTestrun = new System.Windows.Forms.CheckedListBox();
      this.btnDelete = new System.Windows.Forms.Button();
      this.groupBox17 = new System.Windows.Forms.GroupBox();
      this.btnSetPriority = new System.Windows.Forms.Button();
      this.nUpDownDelay = new System.Windows.Forms.NumericUpDown();
      this.txtBxTime = new System.Windows.Forms.TextBox();
      this.grpBxFilter = new System.Windows.Forms.GroupBox();
      this.btnClrFilter = new System.Windows.Forms.Button();
      this.btnFilter = new System.Windows.Forms.Button();
      this.chckBxPlayCan = new System.Windows.Forms.CheckBox();
      this.lstBxFilterCanmessage = new System.Windows.Forms.ListBox();
      this.btnCanMessageAdd = new System.Windows.Forms.Button();
      this.hxTxtbxFilterCanmsg = new HexTextbox();
      this.label13 = new System.Windows.Forms.Label();
      this.txtBxN = new System.Windows.Forms.TextBox();
      this.openMessageFileDialog = new System.Windows.Forms.OpenFileDialog();
      this.bckgrdWrkrCan = new System.ComponentModel.BackgroundWorker();
      this.grpBxCanMessages.SuspendLayout();
      this.tabControl1.SuspendLayout();
      this.tabPage1.SuspendLayout();
      this.groupBox3.SuspendLayout();
      this.tabPage2.SuspendLayout();
      this.groupBox2.SuspendLayout();
      this.groupBox1.SuspendLayout();
      this.groupBox5.SuspendLayout();
      this.groupBox18.SuspendLayout();
      this.groupBox16.SuspendLayout();
      this.groupBox17.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.nUpDownDelay)).BeginInit();
      this.grpBxFilter.SuspendLayout();
      this.SuspendLayout();
      // 
      // grpBxCanMessages
      // 
      this.grpBxCanMessages.Controls.Add(this.label2);
      this.grpBxCanMessages.Controls.Add(this.label1);
      this.grpBxCanMessages.Controls.Add(this.chckBxPlayCan);
      this.grpBxCanMessages.Controls.Add(this.tabControl1);
      this.grpBxCanMessages.Controls.Add(this.groupBox1);
      this.grpBxCanMessages.Controls.Add(this.progressBar1);
      this.grpBxCanMessages.Controls.Add(this.btnEdit);
      this.grpBxCanMessages.Controls.Add(this.groupBox5);
      this.grpBxCanMessages.Controls.Add(this.groupBox18);
      this.grpBxCanMessages.Controls.Add(this.listViewCanMsgs1);
      this.grpBxCanMessages.Controls.Add(this.groupBox16);
      this.grpBxCanMessages.Controls.Add(this.txtBxTime);
      this.grpBxCanMessages.Controls.Add(this.grpBxFilter);
      this.grpBxCanMessages.Controls.Add(this.label13);
      this.grpBxCanMessages.Controls.Add(this.txtBxN);
      this.grpBxCanMessages.Location = new System.Drawing.Point(3, 3);
      this.grpBxCanMessages.Name = "grpBxCanMessages";
      this.grpBxCanMessages.Size = new System.Drawing.Size(664, 801);
      this.grpBxCanMessages.TabIndex = 69;
      this.grpBxCanMessages.TabStop = false;
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(572, 455);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(20, 13);
      this.label2.TabIndex = 200;
      this.label2.Text = "ms";
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(455, 456);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(33, 13);
      this.label1.TabIndex = 199;
      this.label1.Text = "Time:";
      // 
      // tabControl1
      // 
      this.tabControl1.Controls.Add(this.tabPage1);
      this.tabControl1.Controls.Add(this.tabPage2);
      this.tabControl1.Location = new System.Drawing.Point(13, 10);
      this.tabControl1.Name = "tabControl1";
      this.tabControl1.SelectedIndex = 0;
      this.tabControl1.Size = new System.Drawing.Size(641, 118);
      this.tabControl1.TabIndex = 198;
      // 
      // tabPage1
      // 
      this.tabPage1.Controls.Add(this.groupBox3);
      this.tabPage1.Location = new System.Drawing.Point(4, 22);
      this.tabPage1.Name = "tabPage1";
      this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
      this.tabPage1.Size = new System.Drawing.Size(633, 92);
      this.tabPage1.TabIndex = 0;
      this.tabPage1.Text = "Text";
      this.tabPage1.UseVisualStyleBackColor = true;
      // 
      // groupBox3
      // 
      this.groupBox3.Controls.Add(this.btnSave);
      this.groupBox3.Controls.Add(this.btnLoadFile);
      this.groupBox3.Controls.Add(this.btnAddFile);
      this.groupBox3.Controls.Add(this.textBox2);
      this.groupBox3.Location = new System.Drawing.Point(8, 6);
      this.groupBox3.Name = "groupBox3";
      this.groupBox3.Size = new System.Drawing.Size(619, 80);
      this.groupBox3.TabIndex = 197;
      this.groupBox3.TabStop = false;
      // 
      // btnSave
      // 
      this.btnSave.Location = new System.Drawing.Point(149, 10);
      this.btnSave.Name = "btnSave";
      this.btnSave.Size = new System.Drawing.Size(45, 23);
      this.btnSave.TabIndex = 195;
      this.btnSave.Text = "Save";
      this.btnSave.UseVisualStyleBackColor = true;
      this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
      // 
      // btnLoadFile
      // 
      this.btnLoadFile.Location = new System.Drawing.Point(7, 10);
      this.btnLoadFile.Name = "btnLoadFile";
      this.btnLoadFile.Size = new System.Drawing.Size(85, 23);
      this.btnLoadFile.TabIndex = 35;
      this.btnLoadFile.Text = "Load msg file";
      this.btnLoadFile.UseVisualStyleBackColor = true;
      this.btnLoadFile.Click += new System.EventHandler(this.btnLoadFile_Click);
      // 
      // btnAddFile
      // 
      this.btnAddFile.Location = new System.Drawing.Point(98, 10);
      this.btnAddFile.Name = "btnAddFile";
      this.btnAddFile.Size = new System.Drawing.Size(45, 23);
      this.btnAddFile.TabIndex = 194;
      this.btnAddFile.Text = "Merge";
      this.btnAddFile.UseVisualStyleBackColor = true;
      this.btnAddFile.Click += new System.EventHandler(this.btnAddFile_Click);
      // 
      // textBox2
      // 
      this.textBox2.Location = new System.Drawing.Point(7, 39);
      this.textBox2.Name = "textBox2";
      this.textBox2.Size = new System.Drawing.Size(606, 20);
      this.textBox2.TabIndex = 98;
      // 
      // tabPage2
      // 
      this.tabPage2.Controls.Add(this.groupBox2);
      this.tabPage2.Location = new System.Drawing.Point(4, 22);
      this.tabPage2.Name = "tabPage2";
      this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
      this.tabPage2.Size = new System.Drawing.Size(633, 92);
      this.tabPage2.TabIndex = 1;
      this.tabPage2.Text = "Database";
      this.tabPage2.UseVisualStyleBackColor = true;
      // 
      // groupBox2
      // 
      this.groupBox2.Controls.Add(this.label14);
      this.groupBox2.Controls.Add(this.cmbBxDiagrun);
      this.groupBox2.Controls.Add(this.btnOpenDistinct);
      this.groupBox2.Controls.Add(this.btnOpen);
      this.groupBox2.Controls.Add(this.btnSaveDatabase);
      this.groupBox2.Controls.Add(this.btnSaveAsText);
      this.groupBox2.Controls.Add(this.hexTxtbxCanId);
      this.groupBox2.Controls.Add(this.btnSearchCanId);
      this.groupBox2.Controls.Add(this.btnCopyto);
      this.groupBox2.Controls.Add(this.btnCopyfrom);
      this.groupBox2.Controls.Add(this.numTxtbxFromOrdernumber);
      this.groupBox2.Location = new System.Drawing.Point(3, -1);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new System.Drawing.Size(624, 98);
      this.groupBox2.TabIndex = 196;
      this.groupBox2.TabStop = false;
      // 
      // label14
      // 
      this.label14.AutoSize = true;
      this.label14.Location = new System.Drawing.Point(6, 14);
      this.label14.Name = "label14";
      this.label14.Size = new System.Drawing.Size(66, 13);
      this.label14.TabIndex = 96;
      this.label14.Text = "Select Run: ";
      // 
      // cmbBxDiagrun
      // 
      this.cmbBxDiagrun.FormattingEnabled = true;
      this.cmbBxDiagrun.Location = new System.Drawing.Point(71, 11);
      this.cmbBxDiagrun.Name = "cmbBxDiagrun";
      this.cmbBxDiagrun.Size = new System.Drawing.Size(547, 21);
      this.cmbBxDiagrun.TabIndex = 95;
      this.cmbBxDiagrun.SelectedIndexChanged += new System.EventHandler(this.cmbBxDiagrun_SelectedIndexChanged);
      // 
      // btnOpenDistinct
      // 
      this.btnOpenDistinct.Location = new System.Drawing.Point(56, 38);
      this.btnOpenDistinct.Name = "btnOpenDistinct";
      this.btnOpenDistinct.Size = new System.Drawing.Size(131, 23);
      this.btnOpenDistinct.TabIndex = 100;
      this.btnOpenDistinct.Text = "Open distinct messages";
      this.btnOpenDistinct.UseVisualStyleBackColor = true;
      this.btnOpenDistinct.Click += new System.EventHandler(this.btnOpenDistinct_Click);
      // 
      // btnOpen
      // 
      this.btnOpen.Location = new System.Drawing.Point(10, 38);
      this.btnOpen.Name = "btnOpen";
      this.btnOpen.Size = new System.Drawing.Size(40, 23);
      this.btnOpen.TabIndex = 99;
      this.btnOpen.Text = "open";
      this.btnOpen.UseVisualStyleBackColor = true;
      this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
      // 
      // btnSaveDatabase
      // 
      this.btnSaveDatabase.Location = new System.Drawing.Point(103, 67);
      this.btnSaveDatabase.Name = "btnSaveDatabase";
      this.btnSaveDatabase.Size = new System.Drawing.Size(132, 23);
      this.btnSaveDatabase.TabIndex = 74;
      this.btnSaveDatabase.Text = "Save in database (copy)";
      this.btnSaveDatabase.UseVisualStyleBackColor = true;
      this.btnSaveDatabase.Click += new System.EventHandler(this.btnSaveDatabase_Click);
      // 
      // btnSaveAsText
      // 
      this.btnSaveAsText.Location = new System.Drawing.Point(9, 67);
      this.btnSaveAsText.Name = "btnSaveAsText";
      this.btnSaveAsText.Size = new System.Drawing.Size(88, 23);
      this.btnSaveAsText.TabIndex = 75;
      this.btnSaveAsText.Text = "Save as textfile";
      this.btnSaveAsText.UseVisualStyleBackColor = true;
      this.btnSaveAsText.Click += new System.EventHandler(this.btnSaveAsText_Click);
      // 
      // hexTxtbxCanId
      // 
      this.hexTxtbxCanId.AllowSpace = false;
      this.hexTxtbxCanId.Location = new System.Drawing.Point(296, 40);
      this.hexTxtbxCanId.MaxLength = 8;
      this.hexTxtbxCanId.Name = "hexTxtbxCanId";
      this.hexTxtbxCanId.Size = new System.Drawing.Size(86, 20);
      this.hexTxtbxCanId.TabIndex = 93;
      // 
      // btnSearchCanId
      // 
      this.btnSearchCanId.Location = new System.Drawing.Point(241, 38);
      this.btnSearchCanId.Name = "btnSearchCanId";
      this.btnSearchCanId.Size = new System.Drawing.Size(49, 23);
      this.btnSearchCanId.TabIndex = 92;
      this.btnSearchCanId.Text = "Filter Id";
      this.btnSearchCanId.UseVisualStyleBackColor = true;
      this.btnSearchCanId.Click += new System.EventHandler(this.btnSearchCanId_Click);
      // 
      // btnCopyto
      // 
      this.btnCopyto.Location = new System.Drawing.Point(241, 67);
      this.btnCopyto.Name = "btnCopyto";
      this.btnCopyto.Size = new System.Drawing.Size(85, 23);
      this.btnCopyto.TabIndex = 103;
      this.btnCopyto.Text = "Copy to index:";
      this.btnCopyto.UseVisualStyleBackColor = true;
      this.btnCopyto.Click += new System.EventHandler(this.btnCopyto_Click);
      // 
      // btnCopyfrom
      // 
      this.btnCopyfrom.Location = new System.Drawing.Point(425, 68);
      this.btnCopyfrom.Name = "btnCopyfrom";
      this.btnCopyfrom.Size = new System.Drawing.Size(93, 23);
      this.btnCopyfrom.TabIndex = 101;
      this.btnCopyfrom.Text = ":Copy from index";
      this.btnCopyfrom.UseVisualStyleBackColor = true;
      this.btnCopyfrom.Click += new System.EventHandler(this.btnCopyfrom_Click);
      // 
      // numTxtbxFromOrdernumber
      // 
      this.numTxtbxFromOrdernumber.AllowSpace = false;
      this.numTxtbxFromOrdernumber.Location = new System.Drawing.Point(332, 70);
      this.numTxtbxFromOrdernumber.MaxValue = 0;
      this.numTxtbxFromOrdernumber.Name = "numTxtbxFromOrdernumber";
      this.numTxtbxFromOrdernumber.numberNotation = "en-US";
      this.numTxtbxFromOrdernumber.Size = new System.Drawing.Size(87, 20);
      this.numTxtbxFromOrdernumber.TabIndex = 102;
      this.numTxtbxFromOrdernumber.UseNegativeSign = false;
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.rdBtnPlay);
      this.groupBox1.Controls.Add(this.rdBtnStop);
      this.groupBox1.Location = new System.Drawing.Point(9, 448);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(126, 30);
      this.groupBox1.TabIndex = 195;
      this.groupBox1.TabStop = false;
      // 
      // rdBtnPlay
      // 
      this.rdBtnPlay.AutoSize = true;
      this.rdBtnPlay.Location = new System.Drawing.Point(16, 8);
      this.rdBtnPlay.Name = "rdBtnPlay";
      this.rdBtnPlay.Size = new System.Drawing.Size(45, 17);
      this.rdBtnPlay.TabIndex = 67;
      this.rdBtnPlay.TabStop = true;
      this.rdBtnPlay.Text = "Play";
      this.rdBtnPlay.UseVisualStyleBackColor = true;
      this.rdBtnPlay.CheckedChanged += new System.EventHandler(this.rdBtnPlay_CheckedChanged);
      // 
      // rdBtnStop
      // 
      this.rdBtnStop.AutoSize = true;
      this.rdBtnStop.Location = new System.Drawing.Point(67, 8);
      this.rdBtnStop.Name = "rdBtnStop";
      this.rdBtnStop.Size = new System.Drawing.Size(47, 17);
      this.rdBtnStop.TabIndex = 68;
      this.rdBtnStop.TabStop = true;
      this.rdBtnStop.Text = "Stop";
      this.rdBtnStop.UseVisualStyleBackColor = true;
      this.rdBtnStop.CheckedChanged += new System.EventHandler(this.rdBtnStop_CheckedChanged);
      // 
      // progressBar1
      // 
      this.progressBar1.Location = new System.Drawing.Point(13, 419);
      this.progressBar1.Name = "progressBar1";
      this.progressBar1.Size = new System.Drawing.Size(639, 23);
      this.progressBar1.TabIndex = 192;
      // 
      // btnEdit
      // 
      this.btnEdit.Location = new System.Drawing.Point(404, 655);
      this.btnEdit.Name = "btnEdit";
      this.btnEdit.Size = new System.Drawing.Size(40, 23);
      this.btnEdit.TabIndex = 191;
      this.btnEdit.Text = "Edit";
      this.btnEdit.UseVisualStyleBackColor = true;
      this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
      // 
      // groupBox5
      // 
      this.groupBox5.Controls.Add(this.chckBxCandat);
      this.groupBox5.Controls.Add(this.chckBxDelay);
      this.groupBox5.Controls.Add(this.chckBxParameters);
      this.groupBox5.Controls.Add(this.btnClrParam);
      this.groupBox5.Location = new System.Drawing.Point(289, 684);
      this.groupBox5.Name = "groupBox5";
      this.groupBox5.Size = new System.Drawing.Size(162, 108);
      this.groupBox5.TabIndex = 180;
      this.groupBox5.TabStop = false;
      this.groupBox5.Text = "When playing...";
      this.groupBox5.Visible = false;
      // 
      // chckBxCandat
      // 
      this.chckBxCandat.AutoSize = true;
      this.chckBxCandat.Location = new System.Drawing.Point(11, 18);
      this.chckBxCandat.Name = "chckBxCandat";
      this.chckBxCandat.Size = new System.Drawing.Size(138, 17);
      this.chckBxCandat.TabIndex = 175;
      this.chckBxCandat.Text = "Use Candat Parameters";
      this.chckBxCandat.UseVisualStyleBackColor = true;
      // 
      // chckBxDelay
      // 
      this.chckBxDelay.AutoSize = true;
      this.chckBxDelay.Location = new System.Drawing.Point(11, 56);
      this.chckBxDelay.Name = "chckBxDelay";
      this.chckBxDelay.Size = new System.Drawing.Size(137, 17);
      this.chckBxDelay.TabIndex = 176;
      this.chckBxDelay.Text = "Use Time between msg";
      this.chckBxDelay.UseVisualStyleBackColor = true;
      // 
      // chckBxParameters
      // 
      this.chckBxParameters.AutoSize = true;
      this.chckBxParameters.Location = new System.Drawing.Point(11, 38);
      this.chckBxParameters.Name = "chckBxParameters";
      this.chckBxParameters.Size = new System.Drawing.Size(109, 17);
      this.chckBxParameters.TabIndex = 177;
      this.chckBxParameters.Text = "Show Parameters";
      this.chckBxParameters.UseVisualStyleBackColor = true;
      // 
      // btnClrParam
      // 
      this.btnClrParam.Location = new System.Drawing.Point(11, 79);
      this.btnClrParam.Name = "btnClrParam";
      this.btnClrParam.Size = new System.Drawing.Size(102, 23);
      this.btnClrParam.TabIndex = 190;
      this.btnClrParam.Text = "Clear parameters";
      this.btnClrParam.UseVisualStyleBackColor = true;
      this.btnClrParam.Click += new System.EventHandler(this.btnClrParam_Click);
      // 
      // groupBox18
      // 
      this.groupBox18.Controls.Add(this.button16);
      this.groupBox18.Controls.Add(this.btnRemoveMessage);
      this.groupBox18.Controls.Add(this.label17);
      this.groupBox18.Controls.Add(this.cmbBxDiag2);
      this.groupBox18.Controls.Add(this.label18);
      this.groupBox18.Controls.Add(this.cmbBxDiag1);
      this.groupBox18.Location = new System.Drawing.Point(6, 647);
      this.groupBox18.Name = "groupBox18";
      this.groupBox18.Size = new System.Drawing.Size(279, 145);
      this.groupBox18.TabIndex = 84;
      this.groupBox18.TabStop = false;
      this.groupBox18.Text = "Message filter";
      this.groupBox18.Visible = false;
      // 
      // button16
      // 
      this.button16.Location = new System.Drawing.Point(67, 108);
      this.button16.Name = "button16";
      this.button16.Size = new System.Drawing.Size(205, 23);
      this.button16.TabIndex = 71;
      this.button16.Text = "Keep messages from run 2 in run 1";
      this.button16.UseVisualStyleBackColor = true;
      this.button16.Click += new System.EventHandler(this.button16_Click);
      // 
      // btnRemoveMessage
      // 
      this.btnRemoveMessage.Location = new System.Drawing.Point(67, 79);
      this.btnRemoveMessage.Name = "btnRemoveMessage";
      this.btnRemoveMessage.Size = new System.Drawing.Size(205, 23);
      this.btnRemoveMessage.TabIndex = 70;
      this.btnRemoveMessage.Text = "Remove messages from run 2 in run 1";
      this.btnRemoveMessage.UseVisualStyleBackColor = true;
      this.btnRemoveMessage.Click += new System.EventHandler(this.btnRemoveMessage_Click);
      // 
      // label17
      // 
      this.label17.AutoSize = true;
      this.label17.Location = new System.Drawing.Point(8, 55);
      this.label17.Name = "label17";
      this.label17.Size = new System.Drawing.Size(53, 13);
      this.label17.TabIndex = 69;
      this.label17.Text = "Diagrun2 ";
      // 
      // cmbBxDiag2
      // 
      this.cmbBxDiag2.FormattingEnabled = true;
      this.cmbBxDiag2.Location = new System.Drawing.Point(67, 52);
      this.cmbBxDiag2.Name = "cmbBxDiag2";
      this.cmbBxDiag2.Size = new System.Drawing.Size(205, 21);
      this.cmbBxDiag2.TabIndex = 68;
      // 
      // label18
      // 
      this.label18.AutoSize = true;
      this.label18.Location = new System.Drawing.Point(8, 29);
      this.label18.Name = "label18";
      this.label18.Size = new System.Drawing.Size(53, 13);
      this.label18.TabIndex = 67;
      this.label18.Text = "Diagrun1 ";
      // 
      // cmbBxDiag1
      // 
      this.cmbBxDiag1.FormattingEnabled = true;
      this.cmbBxDiag1.Location = new System.Drawing.Point(67, 26);
      this.cmbBxDiag1.Name = "cmbBxDiag1";
      this.cmbBxDiag1.Size = new System.Drawing.Size(205, 21);
      this.cmbBxDiag1.TabIndex = 66;
      // 
      // listViewCanMsgs1
      // 
      this.listViewCanMsgs1.Location = new System.Drawing.Point(9, 134);
      this.listViewCanMsgs1.Name = "listViewCanMsgs1";
      this.listViewCanMsgs1.SelectedItem = null;
      this.listViewCanMsgs1.Size = new System.Drawing.Size(645, 289);
      this.listViewCanMsgs1.TabIndex = 105;
      this.listViewCanMsgs1.SelectedIndexChanged += new System.EventHandler(this.listViewCanMsgs1_SelectedIndexChanged);
      // 
      // groupBox16
      // 
      this.groupBox16.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBox16.Controls.Add(this.btnClear);
      this.groupBox16.Controls.Add(this.btnAdd);
      this.groupBox16.Controls.Add(this.chckdLstBxTestrun);
      this.groupBox16.Controls.Add(this.btnDelete);
      this.groupBox16.Controls.Add(this.groupBox17);
      this.groupBox16.Location = new System.Drawing.Point(6, 493);
      this.groupBox16.Name = "groupBox16";
      this.groupBox16.Size = new System.Drawing.Size(447, 153);
      this.groupBox16.TabIndex = 104;
      this.groupBox16.TabStop = false;
      this.groupBox16.Text = "Run history";
      this.groupBox16.Visible = false;
      // 
      // btnClear
      // 
      this.btnClear.Location = new System.Drawing.Point(293, 95);
      this.btnClear.Name = "btnClear";
      this.btnClear.Size = new System.Drawing.Size(85, 23);
      this.btnClear.TabIndex = 81;
      this.btnClear.Text = "Clear all";
      this.btnClear.UseVisualStyleBackColor = true;
      this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
      // 
      // btnAdd
      // 
      this.btnAdd.Location = new System.Drawing.Point(293, 67);
      this.btnAdd.Name = "btnAdd";
      this.btnAdd.Size = new System.Drawing.Size(85, 23);
      this.btnAdd.TabIndex = 80;
      this.btnAdd.Text = "Add sel runs";
      this.btnAdd.UseVisualStyleBackColor = true;
      this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
      // 
      // chckdLstBxTestrun
      // 
      this.chckdLstBxTestrun.FormattingEnabled = true;
      this.chckdLstBxTestrun.Location = new System.Drawing.Point(8, 24);
      this.chckdLstBxTestrun.Name = "chckdLstBxTestrun";
      this.chckdLstBxTestrun.Size = new System.Drawing.Size(279, 109);
      this.chckdLstBxTestrun.TabIndex = 79;
      this.chckdLstBxTestrun.SelectedIndexChanged += new System.EventHandler(this.chckdLstBxTestrun_SelectedIndexChanged);
      // 
      // btnDelete
      // 
      this.btnDelete.Location = new System.Drawing.Point(293, 122);
      this.btnDelete.Name = "btnDelete";
      this.btnDelete.Size = new System.Drawing.Size(85, 23);
      this.btnDelete.TabIndex = 78;
      this.btnDelete.Text = "Delete sel runs";
      this.btnDelete.UseVisualStyleBackColor = true;
      this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
      // 
      // groupBox17
      // 
      this.groupBox17.Controls.Add(this.btnSetPriority);
      this.groupBox17.Controls.Add(this.nUpDownDelay);
      this.groupBox17.Location = new System.Drawing.Point(293, 18);
      this.groupBox17.Name = "groupBox17";
      this.groupBox17.Size = new System.Drawing.Size(138, 44);
      this.groupBox17.TabIndex = 83;
      this.groupBox17.TabStop = false;
      this.groupBox17.Text = "(Add) Order of selected run";
      // 
      // btnSetPriority
      // 
      this.btnSetPriority.Location = new System.Drawing.Point(74, 15);
      this.btnSetPriority.Name = "btnSetPriority";
      this.btnSetPriority.Size = new System.Drawing.Size(43, 23);
      this.btnSetPriority.TabIndex = 83;
      this.btnSetPriority.Text = "Set ";
      this.btnSetPriority.UseVisualStyleBackColor = true;
      this.btnSetPriority.Click += new System.EventHandler(this.btnSetPriority_Click);
      // 
      // nUpDownDelay
      // 
      this.nUpDownDelay.Location = new System.Drawing.Point(6, 18);
      this.nUpDownDelay.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.nUpDownDelay.Name = "nUpDownDelay";
      this.nUpDownDelay.Size = new System.Drawing.Size(62, 20);
      this.nUpDownDelay.TabIndex = 81;
      this.nUpDownDelay.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
      // 
      // txtBxTime
      // 
      this.txtBxTime.Location = new System.Drawing.Point(490, 452);
      this.txtBxTime.Name = "txtBxTime";
      this.txtBxTime.Size = new System.Drawing.Size(76, 20);
      this.txtBxTime.TabIndex = 94;
      // 
      // grpBxFilter
      // 
      this.grpBxFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.grpBxFilter.Controls.Add(this.btnClrFilter);
      this.grpBxFilter.Controls.Add(this.btnFilter);
      this.grpBxFilter.Controls.Add(this.lstBxFilterCanmessage);
      this.grpBxFilter.Controls.Add(this.btnCanMessageAdd);
      this.grpBxFilter.Controls.Add(this.hxTxtbxFilterCanmsg);
      this.grpBxFilter.Location = new System.Drawing.Point(481, 492);
      this.grpBxFilter.Name = "grpBxFilter";
      this.grpBxFilter.Size = new System.Drawing.Size(156, 291);
      this.grpBxFilter.TabIndex = 87;
      this.grpBxFilter.TabStop = false;
      this.grpBxFilter.Text = "Filter canmessages";
      this.grpBxFilter.Visible = false;
      // 
      // btnClrFilter
      // 
      this.btnClrFilter.Location = new System.Drawing.Point(97, 43);
      this.btnClrFilter.Name = "btnClrFilter";
      this.btnClrFilter.Size = new System.Drawing.Size(48, 23);
      this.btnClrFilter.TabIndex = 84;
      this.btnClrFilter.Text = "Clear";
      this.btnClrFilter.UseVisualStyleBackColor = true;
      this.btnClrFilter.Click += new System.EventHandler(this.btnClrFilter_Click);
      // 
      // btnFilter
      // 
      this.btnFilter.Location = new System.Drawing.Point(50, 43);
      this.btnFilter.Name = "btnFilter";
      this.btnFilter.Size = new System.Drawing.Size(45, 23);
      this.btnFilter.TabIndex = 83;
      this.btnFilter.Text = "Filter";
      this.btnFilter.UseVisualStyleBackColor = true;
      this.btnFilter.Click += new System.EventHandler(this.btnFilter_Click);
      // 
      // chckBxPlayCan
      // 
      this.chckBxPlayCan.AutoSize = true;
      this.chckBxPlayCan.Location = new System.Drawing.Point(298, 659);
      this.chckBxPlayCan.Name = "chckBxPlayCan";
      this.chckBxPlayCan.Size = new System.Drawing.Size(100, 17);
      this.chckBxPlayCan.TabIndex = 193;
      this.chckBxPlayCan.Text = "Play to Can bus";
      this.chckBxPlayCan.UseVisualStyleBackColor = true;
      // 
      // lstBxFilterCanmessage
      // 
      this.lstBxFilterCanmessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
      this.lstBxFilterCanmessage.FormattingEnabled = true;
      this.lstBxFilterCanmessage.Location = new System.Drawing.Point(9, 69);
      this.lstBxFilterCanmessage.Name = "lstBxFilterCanmessage";
      this.lstBxFilterCanmessage.Size = new System.Drawing.Size(136, 212);
      this.lstBxFilterCanmessage.TabIndex = 82;
      this.lstBxFilterCanmessage.DoubleClick += new System.EventHandler(this.lstBxFilterCanmessage_DoubleClick);
      // 
      // btnCanMessageAdd
      // 
      this.btnCanMessageAdd.Location = new System.Drawing.Point(9, 43);
      this.btnCanMessageAdd.Name = "btnCanMessageAdd";
      this.btnCanMessageAdd.Size = new System.Drawing.Size(37, 23);
      this.btnCanMessageAdd.TabIndex = 81;
      this.btnCanMessageAdd.Text = "Add";
      this.btnCanMessageAdd.UseVisualStyleBackColor = true;
      this.btnCanMessageAdd.Click += new System.EventHandler(this.btnCanMessageAdd_Click);
      // 
      // hxTxtbxFilterCanmsg
      // 
      this.hxTxtbxFilterCanmsg.AllowSpace = false;
      this.hxTxtbxFilterCanmsg.Location = new System.Drawing.Point(9, 17);
      this.hxTxtbxFilterCanmsg.MaxLength = 6;
      this.hxTxtbxFilterCanmsg.Name = "hxTxtbxFilterCanmsg";
      this.hxTxtbxFilterCanmsg.Size = new System.Drawing.Size(135, 20);
      this.hxTxtbxFilterCanmsg.TabIndex = 72;
      // 
      // label13
      // 
      this.label13.AutoSize = true;
      this.label13.Location = new System.Drawing.Point(258, 456);
      this.label13.Name = "label13";
      this.label13.Size = new System.Drawing.Size(109, 13);
      this.label13.TabIndex = 89;
      this.label13.Text = "Number of messages:";
      // 
      // txtBxN
      // 
      this.txtBxN.Location = new System.Drawing.Point(368, 452);
      this.txtBxN.Name = "txtBxN";
      this.txtBxN.Size = new System.Drawing.Size(85, 20);
      this.txtBxN.TabIndex = 88;
      // 
      // openMessageFileDialog
      // 
      this.openMessageFileDialog.FileName = "openFileDialog1";
      // 
      // bckgrdWrkrCan
      // 
      this.bckgrdWrkrCan.WorkerReportsProgress = true;
      this.bckgrdWrkrCan.WorkerSupportsCancellation = true;
      this.bckgrdWrkrCan.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bckgrdWrkrCan_DoWork);
      this.bckgrdWrkrCan.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bckgrdWrkrCan_ProgressChanged);
      this.bckgrdWrkrCan.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bckgrdWrkrCan_RunWorkerCompleted);
      // 
      // PlayCandata
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.grpBxCanMessages);
      this.MinimumSize = new System.Drawing.Size(660, 400);
      this.Name = "PlayCandata";
      this.Size = new System.Drawing.Size(673, 807);
      this.grpBxCanMessages.ResumeLayout(false);
      this.grpBxCanMessages.PerformLayout();
      this.tabControl1.ResumeLayout(false);
      this.tabPage1.ResumeLayout(false);
      this.groupBox3.ResumeLayout(false);
      this.groupBox3.PerformLayout();
      this.tabPage2.ResumeLayout(false);
      this.groupBox2.ResumeLayout(false);
      this.groupBox2.PerformLayout();
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.groupBox5.ResumeLayout(false);
      this.groupBox5.PerformLayout();
      this.groupBox18.ResumeLayout(false);
      this.groupBox18.PerformLayout();
      this.groupBox16.ResumeLayout(false);
      this.groupBox17.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.nUpDownDelay)).EndInit();
      this.grpBxFilter.ResumeLayout(false);
      this.grpBxFilter.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.GroupBox grpBxCanMessages;
    private System.Windows.Forms.TextBox txtBxTime;
    private HexTextbox hexTxtbxCanId;
    private System.Windows.Forms.GroupBox grpBxFilter;
    private System.Windows.Forms.Button btnClrFilter;
    private System.Windows.Forms.Button btnFilter;
    private System.Windows.Forms.ListBox lstBxFilterCanmessage;
    private System.Windows.Forms.Button btnCanMessageAdd;
    private HexTextbox hxTxtbxFilterCanmsg;
    private System.Windows.Forms.Label label13;
    private System.Windows.Forms.TextBox txtBxN;
    private System.Windows.Forms.Button btnSearchCanId;
    private System.Windows.Forms.Button btnSaveAsText;
    private System.Windows.Forms.Button btnSaveDatabase;
    private System.Windows.Forms.Button btnLoadFile;
    private System.Windows.Forms.ComboBox cmbBxDiagrun;
    private System.Windows.Forms.Label label14;
    private System.Windows.Forms.OpenFileDialog openMessageFileDialog;
    private System.Windows.Forms.TextBox textBox2;
    private System.Windows.Forms.Button btnOpen;
    private System.Windows.Forms.Button btnOpenDistinct;
    private System.Windows.Forms.Button btnCopyto;
    private NumericTextbox numTxtbxFromOrdernumber;
    private System.Windows.Forms.Button btnCopyfrom;
    private System.Windows.Forms.GroupBox groupBox16;
    private System.Windows.Forms.Button btnClear;
    private System.Windows.Forms.Button btnAdd;
    private System.Windows.Forms.CheckedListBox chckdLstBxTestrun;
    private System.Windows.Forms.Button btnDelete;
    private System.Windows.Forms.GroupBox groupBox17;
    private System.Windows.Forms.Button btnSetPriority;
    private System.Windows.Forms.NumericUpDown nUpDownDelay;
    private ListViewCanMsgs listViewCanMsgs1;
    private System.Windows.Forms.GroupBox groupBox18;
    private System.Windows.Forms.Button button16;
    private System.Windows.Forms.Button btnRemoveMessage;
    private System.Windows.Forms.Label label17;
    private System.Windows.Forms.ComboBox cmbBxDiag2;
    private System.Windows.Forms.Label label18;
    private System.Windows.Forms.ComboBox cmbBxDiag1;
    public System.Windows.Forms.RadioButton rdBtnStop;
    public System.Windows.Forms.RadioButton rdBtnPlay;
    private System.Windows.Forms.GroupBox groupBox5;
    private System.Windows.Forms.CheckBox chckBxDelay;
    private System.Windows.Forms.CheckBox chckBxParameters;
    private System.Windows.Forms.Button btnClrParam;
    private System.ComponentModel.BackgroundWorker bckgrdWrkrCan;
    private System.Windows.Forms.CheckBox chckBxCandat;
    private System.Windows.Forms.Button btnEdit;
    private System.Windows.Forms.ProgressBar progressBar1;
    private System.Windows.Forms.CheckBox chckBxPlayCan;
    private System.Windows.Forms.Button btnAddFile;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.GroupBox groupBox2;
    private System.Windows.Forms.TabControl tabControl1;
    private System.Windows.Forms.TabPage tabPage1;
    private System.Windows.Forms.GroupBox groupBox3;
    private System.Windows.Forms.TabPage tabPage2;
    private System.Windows.Forms.Button btnSave;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label1;
  }
}
