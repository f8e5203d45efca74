namespace CanBus
{
    partial class CanDongleComponent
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
            this.btnDongle = new System.Windows.Forms.Button();
            this.cmbBxCanBusSpeed1 = new System.Windows.Forms.ComboBox();
            this.cmbBxCanBusDongle = new System.Windows.Forms.ComboBox();
            this.btnCloseD1 = new System.Windows.Forms.Button();
            this.chckBxLawicel = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnDongle
            // 
            this.btnDongle.Location = new System.Drawing.Point(210, 13);
            this.btnDongle.Name = "btnDongle";
            this.btnDongle.Size = new System.Drawing.Size(41, 23);
            this.btnDongle.TabIndex = 185;
            this.btnDongle.Text = "Start";
            this.btnDongle.UseVisualStyleBackColor = true;
            this.btnDongle.Click += new System.EventHandler(this.btnDongle_Click);
            // 
            // cmbBxCanBusSpeed1
            // 
            this.cmbBxCanBusSpeed1.FormattingEnabled = true;
            this.cmbBxCanBusSpeed1.Location = new System.Drawing.Point(105, 14);
            this.cmbBxCanBusSpeed1.Name = "cmbBxCanBusSpeed1";
            this.cmbBxCanBusSpeed1.Size = new System.Drawing.Size(103, 21);
            this.cmbBxCanBusSpeed1.TabIndex = 184;
            this.cmbBxCanBusSpeed1.SelectedIndexChanged += new System.EventHandler(this.cmbBxCanBusSpeed1_SelectedIndexChanged);
            // 
            // cmbBxCanBusDongle
            // 
            this.cmbBxCanBusDongle.FormattingEnabled = true;
            this.cmbBxCanBusDongle.Location = new System.Drawing.Point(4, 14);
            this.cmbBxCanBusDongle.Name = "cmbBxCanBusDongle";
            this.cmbBxCanBusDongle.Size = new System.Drawing.Size(99, 21);
            this.cmbBxCanBusDongle.TabIndex = 183;
            this.cmbBxCanBusDongle.SelectedIndexChanged += new System.EventHandler(this.cmbBxCanBusDongle_SelectedIndexChanged);
            // 
            // btnCloseD1
            // 
            this.btnCloseD1.Location = new System.Drawing.Point(253, 13);
            this.btnCloseD1.Name = "btnCloseD1";
            this.btnCloseD1.Size = new System.Drawing.Size(41, 23);
            this.btnCloseD1.TabIndex = 181;
            this.btnCloseD1.Text = "Stop";
            this.btnCloseD1.UseVisualStyleBackColor = true;
            this.btnCloseD1.Click += new System.EventHandler(this.btnCloseD1_Click);
            // 
            // chckBxLawicel
            // 
            this.chckBxLawicel.AutoSize = true;
            this.chckBxLawicel.Enabled = false;
            this.chckBxLawicel.Location = new System.Drawing.Point(298, 16);
            this.chckBxLawicel.Name = "chckBxLawicel";
            this.chckBxLawicel.Size = new System.Drawing.Size(62, 17);
            this.chckBxLawicel.TabIndex = 192;
            this.chckBxLawicel.Text = "Lawicel";
            this.chckBxLawicel.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cmbBxCanBusDongle);
            this.groupBox1.Controls.Add(this.chckBxLawicel);
            this.groupBox1.Controls.Add(this.btnCloseD1);
            this.groupBox1.Controls.Add(this.btnDongle);
            this.groupBox1.Controls.Add(this.cmbBxCanBusSpeed1);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(360, 41);
            this.groupBox1.TabIndex = 193;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Dongle";
            // 
            // CanDongleComponent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "CanDongleComponent";
            this.Size = new System.Drawing.Size(368, 43);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Button btnDongle;
        private System.Windows.Forms.ComboBox cmbBxCanBusSpeed1;
        private System.Windows.Forms.ComboBox cmbBxCanBusDongle;
        private System.Windows.Forms.Button btnCloseD1;
        private System.Windows.Forms.CheckBox chckBxLawicel;
        private System.Windows.Forms.GroupBox groupBox1;
    }
}
