/*
 * Lays out the message control. A group box holds the Extend On check box, the byte combo box, the
 * Count check box and the Clear button across its top, with lstBxSend below them and lstBxCanbus
 * under that. lstBxCanbus stretches with the group box, which itself grows only in height.
 */
namespace CanBus
{
    partial class CanDongleInfo
    {
        /// <summary> 
        /// Vereiste designervariabele.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Alle gebruikte resources opruimen.
        /// </summary>
        /// <param name="disposing">als true moeten beheerde resources worden verwijderd; anders false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on an explicit dispose, then lets the base
            // class release the control and its child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Onderdeel ontwerpen

        /// <summary> 
        /// Ondersteuning voor Designer - Wijzig niet de inhoud van deze methode 
        /// met de code-editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lstBxSend = new System.Windows.Forms.ListBox();
            this.lstBxCanbus = new System.Windows.Forms.ListBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnClearD1 = new System.Windows.Forms.Button();
            this.chckBxCount = new System.Windows.Forms.CheckBox();
            this.cmbBxData = new System.Windows.Forms.ComboBox();
            this.ChckBxExtMsg = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lstBxSend
            // 
            this.lstBxSend.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstBxSend.FormattingEnabled = true;
            this.lstBxSend.Location = new System.Drawing.Point(1, 33);
            this.lstBxSend.Name = "lstBxSend";
            this.lstBxSend.ScrollAlwaysVisible = true;
            this.lstBxSend.Size = new System.Drawing.Size(351, 82);
            this.lstBxSend.TabIndex = 198;
            // 
            // lstBxCanbus
            // 
            this.lstBxCanbus.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstBxCanbus.FormattingEnabled = true;
            this.lstBxCanbus.Location = new System.Drawing.Point(1, 121);
            this.lstBxCanbus.Name = "lstBxCanbus";
            this.lstBxCanbus.ScrollAlwaysVisible = true;          
            this.lstBxCanbus.Size = new System.Drawing.Size(351, 173);
            this.lstBxCanbus.TabIndex = 197;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox1.Controls.Add(this.btnClearD1);
            this.groupBox1.Controls.Add(this.chckBxCount);
            this.groupBox1.Controls.Add(this.cmbBxData);
            this.groupBox1.Controls.Add(this.ChckBxExtMsg);
            this.groupBox1.Controls.Add(this.lstBxSend);
            this.groupBox1.Controls.Add(this.lstBxCanbus);
            this.groupBox1.Location = new System.Drawing.Point(5, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(358, 304);
            this.groupBox1.TabIndex = 199;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Messages";
            // 
            // btnClearD1
            // 
            this.btnClearD1.Location = new System.Drawing.Point(311, 5);
            this.btnClearD1.Name = "btnClearD1";
            this.btnClearD1.Size = new System.Drawing.Size(41, 23);
            this.btnClearD1.TabIndex = 203;
            this.btnClearD1.Text = "Clear";
            this.btnClearD1.UseVisualStyleBackColor = true;
            this.btnClearD1.Click += new System.EventHandler(this.btnClearD1_Click);
            // 
            // chckBxCount
            // 
            this.chckBxCount.AutoSize = true;
            this.chckBxCount.Location = new System.Drawing.Point(251, 9);
            this.chckBxCount.Name = "chckBxCount";
            this.chckBxCount.Size = new System.Drawing.Size(54, 17);
            this.chckBxCount.TabIndex = 202;
            this.chckBxCount.Text = "Count";
            this.chckBxCount.UseVisualStyleBackColor = true;
            // 
            // cmbBxData
            // 
            this.cmbBxData.FormattingEnabled = true;
            this.cmbBxData.Location = new System.Drawing.Point(197, 7);
            this.cmbBxData.Name = "cmbBxData";
            this.cmbBxData.Size = new System.Drawing.Size(48, 21);
            this.cmbBxData.TabIndex = 200;
            this.cmbBxData.SelectedIndexChanged += new System.EventHandler(this.cmbBxData_SelectedIndexChanged);
            // 
            // ChckBxExtMsg
            // 
            this.ChckBxExtMsg.AutoSize = true;
            this.ChckBxExtMsg.Location = new System.Drawing.Point(112, 9);
            this.ChckBxExtMsg.Name = "ChckBxExtMsg";
            this.ChckBxExtMsg.Size = new System.Drawing.Size(79, 17);
            this.ChckBxExtMsg.TabIndex = 199;
            this.ChckBxExtMsg.Text = "Extend On:";
            this.ChckBxExtMsg.UseVisualStyleBackColor = true;
            
            // 
            // CanDongleInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "CanDongleInfo";
            this.Size = new System.Drawing.Size(366, 311);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Sent-frame list box, bound to messageOutList by the constructor.
        /// </summary>
        private System.Windows.Forms.ListBox lstBxSend;
        private System.Windows.Forms.ListBox lstBxCanbus;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox ChckBxExtMsg;
        private System.Windows.Forms.ComboBox cmbBxData;
        private System.Windows.Forms.CheckBox chckBxCount;
        private System.Windows.Forms.Button btnClearD1;
    }
}
