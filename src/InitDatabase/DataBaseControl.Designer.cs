namespace InitDatabase
{
    partial class DataBaseControl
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
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (DataListBase != null)
                {
                    DataListBase.Dispose();
                }
                if (J1939ListBase != null)
                {
                    J1939ListBase.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpBxDatabase = new System.Windows.Forms.GroupBox();
            this.cmbBxDatabase = new System.Windows.Forms.ComboBox();
            this.grpBxChk = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtBxIPnmbr = new System.Windows.Forms.TextBox();
            this.rdBtnAcc = new System.Windows.Forms.RadioButton();
            this.rdBtnMySQLClient = new System.Windows.Forms.RadioButton();
            this.rbBtnSQLite = new System.Windows.Forms.RadioButton();
            this.rdBtnMySQLEmbedded = new System.Windows.Forms.RadioButton();
            this.rdBtnMSSQL = new System.Windows.Forms.RadioButton();
            this.btnBackup = new System.Windows.Forms.Button();
            this.btnRestore = new System.Windows.Forms.Button();
            this.openRestoreFile = new System.Windows.Forms.OpenFileDialog();
            this.chckBxOpen = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtBxConfig = new System.Windows.Forms.TextBox();
            this.grpBxDatabase.SuspendLayout();
            this.grpBxChk.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpBxDatabase
            // 
            this.grpBxDatabase.Controls.Add(this.cmbBxDatabase);
            this.grpBxDatabase.Location = new System.Drawing.Point(8, 4);
            this.grpBxDatabase.Name = "grpBxDatabase";
            this.grpBxDatabase.Size = new System.Drawing.Size(200, 50);
            this.grpBxDatabase.TabIndex = 0;
            this.grpBxDatabase.TabStop = false;
            // 
            // cmbBxDatabase
            // 
            this.cmbBxDatabase.FormattingEnabled = true;
            this.cmbBxDatabase.Location = new System.Drawing.Point(6, 17);
            this.cmbBxDatabase.Name = "cmbBxDatabase";
            this.cmbBxDatabase.Size = new System.Drawing.Size(188, 21);
            this.cmbBxDatabase.TabIndex = 0;
            this.cmbBxDatabase.SelectedIndexChanged += new System.EventHandler(this.cmbBxDatabase_SelectedIndexChanged);
            // 
            // grpBxChk
            // 
            this.grpBxChk.Controls.Add(this.label1);
            this.grpBxChk.Controls.Add(this.txtBxIPnmbr);
            this.grpBxChk.Controls.Add(this.rdBtnAcc);
            this.grpBxChk.Controls.Add(this.rdBtnMySQLClient);
            this.grpBxChk.Controls.Add(this.rbBtnSQLite);
            this.grpBxChk.Controls.Add(this.rdBtnMySQLEmbedded);
            this.grpBxChk.Controls.Add(this.rdBtnMSSQL);
            this.grpBxChk.Location = new System.Drawing.Point(273, 4);
            this.grpBxChk.Name = "grpBxChk";
            this.grpBxChk.Size = new System.Drawing.Size(224, 79);
            this.grpBxChk.TabIndex = 3;
            this.grpBxChk.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 56);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 13);
            this.label1.TabIndex = 13;
            this.label1.Text = "Host:";
            // 
            // txtBxIPnmbr
            // 
            this.txtBxIPnmbr.Location = new System.Drawing.Point(44, 53);
            this.txtBxIPnmbr.Name = "txtBxIPnmbr";
            this.txtBxIPnmbr.Size = new System.Drawing.Size(174, 20);
            this.txtBxIPnmbr.TabIndex = 12;
            this.txtBxIPnmbr.Validated += new System.EventHandler(this.txtBxIPnmbr_Validated);
            // 
            // rdBtnAcc
            // 
            this.rdBtnAcc.AutoSize = true;
            this.rdBtnAcc.Location = new System.Drawing.Point(123, 10);
            this.rdBtnAcc.Name = "rdBtnAcc";
            this.rdBtnAcc.Size = new System.Drawing.Size(76, 17);
            this.rdBtnAcc.TabIndex = 9;
            this.rdBtnAcc.TabStop = true;
            this.rdBtnAcc.Text = "MSAccess";
            this.rdBtnAcc.UseVisualStyleBackColor = true;
            this.rdBtnAcc.CheckedChanged += new System.EventHandler(this.rdBtnAcc_CheckedChanged);
            // 
            // rdBtnMySQLClient
            // 
            this.rdBtnMySQLClient.AutoSize = true;
            this.rdBtnMySQLClient.Location = new System.Drawing.Point(6, 33);
            this.rdBtnMySQLClient.Name = "rdBtnMySQLClient";
            this.rdBtnMySQLClient.Size = new System.Drawing.Size(86, 17);
            this.rdBtnMySQLClient.TabIndex = 8;
            this.rdBtnMySQLClient.TabStop = true;
            this.rdBtnMySQLClient.Text = "MySQLClient";
            this.rdBtnMySQLClient.UseVisualStyleBackColor = true;
            this.rdBtnMySQLClient.CheckedChanged += new System.EventHandler(this.rdBtnMySQLClient_CheckedChanged);
            // 
            // rbBtnSQLite
            // 
            this.rbBtnSQLite.AutoSize = true;
            this.rbBtnSQLite.Location = new System.Drawing.Point(166, 33);
            this.rbBtnSQLite.Name = "rbBtnSQLite";
            this.rbBtnSQLite.Size = new System.Drawing.Size(57, 17);
            this.rbBtnSQLite.TabIndex = 7;
            this.rbBtnSQLite.TabStop = true;
            this.rbBtnSQLite.Text = "SQLite";
            this.rbBtnSQLite.UseVisualStyleBackColor = true;
            this.rbBtnSQLite.CheckedChanged += new System.EventHandler(this.rbBtnSQLite_CheckedChanged);
            // 
            // rdBtnMySQLEmbedded
            // 
            this.rdBtnMySQLEmbedded.AutoSize = true;
            this.rdBtnMySQLEmbedded.Location = new System.Drawing.Point(6, 10);
            this.rdBtnMySQLEmbedded.Name = "rdBtnMySQLEmbedded";
            this.rdBtnMySQLEmbedded.Size = new System.Drawing.Size(111, 17);
            this.rdBtnMySQLEmbedded.TabIndex = 6;
            this.rdBtnMySQLEmbedded.TabStop = true;
            this.rdBtnMySQLEmbedded.Text = "MySQLEmbedded";
            this.rdBtnMySQLEmbedded.UseVisualStyleBackColor = true;
            this.rdBtnMySQLEmbedded.CheckedChanged += new System.EventHandler(this.rdBtnMySQLEmbedded_CheckedChanged);
            // 
            // rdBtnMSSQL
            // 
            this.rdBtnMSSQL.AutoSize = true;
            this.rdBtnMSSQL.Location = new System.Drawing.Point(98, 33);
            this.rdBtnMSSQL.Name = "rdBtnMSSQL";
            this.rdBtnMSSQL.Size = new System.Drawing.Size(62, 17);
            this.rdBtnMSSQL.TabIndex = 5;
            this.rdBtnMSSQL.TabStop = true;
            this.rdBtnMSSQL.Text = "MSSQL";
            this.rdBtnMSSQL.UseVisualStyleBackColor = true;
            this.rdBtnMSSQL.CheckedChanged += new System.EventHandler(this.rdBtnMSSQL_CheckedChanged);
            // 
            // btnBackup
            // 
            this.btnBackup.Location = new System.Drawing.Point(210, 11);
            this.btnBackup.Name = "btnBackup";
            this.btnBackup.Size = new System.Drawing.Size(34, 23);
            this.btnBackup.TabIndex = 9;
            this.btnBackup.Text = "bu";
            this.btnBackup.UseVisualStyleBackColor = true;
            this.btnBackup.Click += new System.EventHandler(this.btnBackup_Click);
            // 
            // btnRestore
            // 
            this.btnRestore.Location = new System.Drawing.Point(210, 34);
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Size = new System.Drawing.Size(34, 23);
            this.btnRestore.TabIndex = 10;
            this.btnRestore.Text = "res";
            this.btnRestore.UseVisualStyleBackColor = true;
            this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);
            // 
            // openRestoreFile
            // 
            this.openRestoreFile.DefaultExt = "*.sql";
            // 
            // chckBxOpen
            // 
            this.chckBxOpen.AutoSize = true;
            this.chckBxOpen.Location = new System.Drawing.Point(250, 14);
            this.chckBxOpen.Name = "chckBxOpen";
            this.chckBxOpen.Size = new System.Drawing.Size(15, 14);
            this.chckBxOpen.TabIndex = 11;
            this.chckBxOpen.UseVisualStyleBackColor = true;
            this.chckBxOpen.CheckedChanged += new System.EventHandler(this.chckBxOpen_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 63);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 13);
            this.label2.TabIndex = 15;
            this.label2.Text = "Config:";
            // 
            // txtBxConfig
            // 
            this.txtBxConfig.Location = new System.Drawing.Point(56, 60);
            this.txtBxConfig.Name = "txtBxConfig";
            this.txtBxConfig.Size = new System.Drawing.Size(189, 20);
            this.txtBxConfig.TabIndex = 14;
            this.txtBxConfig.Validated += new System.EventHandler(this.txtBxConfig_Validated);
            // 
            // DataBaseControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtBxConfig);
            this.Controls.Add(this.chckBxOpen);
            this.Controls.Add(this.btnRestore);
            this.Controls.Add(this.btnBackup);
            this.Controls.Add(this.grpBxChk);
            this.Controls.Add(this.grpBxDatabase);
            this.MaximumSize = new System.Drawing.Size(500, 100);
            this.MinimumSize = new System.Drawing.Size(230, 90);
            this.Name = "DataBaseControl";
            this.Size = new System.Drawing.Size(500, 90);
            this.grpBxDatabase.ResumeLayout(false);
            this.grpBxChk.ResumeLayout(false);
            this.grpBxChk.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox grpBxDatabase;
        private System.Windows.Forms.ComboBox cmbBxDatabase;
        private System.Windows.Forms.GroupBox grpBxChk;
        private System.Windows.Forms.RadioButton rdBtnMySQLEmbedded;
        private System.Windows.Forms.RadioButton rdBtnMSSQL;
        private System.Windows.Forms.RadioButton rbBtnSQLite;
        private System.Windows.Forms.RadioButton rdBtnMySQLClient;
        private System.Windows.Forms.Button btnBackup;
        private System.Windows.Forms.Button btnRestore;
        private System.Windows.Forms.OpenFileDialog openRestoreFile;
        private System.Windows.Forms.CheckBox chckBxOpen;
        private System.Windows.Forms.RadioButton rdBtnAcc;
        private System.Windows.Forms.TextBox txtBxIPnmbr;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtBxConfig;
    }
}
