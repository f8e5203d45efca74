namespace InitDatabase
{
    partial class Datatransfer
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

        private void InitializeComponent()
        {
            this.btnTransfer = new System.Windows.Forms.Button();
            this.chckdLstBxTables = new System.Windows.Forms.CheckedListBox();
            this.chckBxCheck = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // btnTransfer
            // 
            this.btnTransfer.Location = new System.Drawing.Point(3, 103);
            this.btnTransfer.Name = "btnTransfer";
            this.btnTransfer.Size = new System.Drawing.Size(60, 23);
            this.btnTransfer.TabIndex = 0;
            this.btnTransfer.Text = "Transfer";
            this.btnTransfer.UseVisualStyleBackColor = true;
            this.btnTransfer.Click += new System.EventHandler(this.btnTransfer_Click);
            // 
            // chckdLstBxTables
            // 
            this.chckdLstBxTables.CheckOnClick = true;
            this.chckdLstBxTables.FormattingEnabled = true;
            this.chckdLstBxTables.Location = new System.Drawing.Point(3, 3);
            this.chckdLstBxTables.Name = "chckdLstBxTables";
            this.chckdLstBxTables.Size = new System.Drawing.Size(169, 94);
            this.chckdLstBxTables.TabIndex = 1;
            // 
            // chckBxCheck
            // 
            this.chckBxCheck.AutoSize = true;
            this.chckBxCheck.Location = new System.Drawing.Point(69, 107);
            this.chckBxCheck.Name = "chckBxCheck";
            this.chckBxCheck.Size = new System.Drawing.Size(70, 17);
            this.chckBxCheck.TabIndex = 2;
            this.chckBxCheck.Text = "Check all";
            this.chckBxCheck.UseVisualStyleBackColor = true;
            this.chckBxCheck.CheckedChanged += new System.EventHandler(this.chckBxCheck_CheckedChanged);
            // 
            // Datatransfer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chckBxCheck);
            this.Controls.Add(this.chckdLstBxTables);
            this.Controls.Add(this.btnTransfer);
            this.Name = "Datatransfer";
            this.Size = new System.Drawing.Size(177, 135);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnTransfer;
        private System.Windows.Forms.CheckedListBox chckdLstBxTables;
        private System.Windows.Forms.CheckBox chckBxCheck;
    }
}
