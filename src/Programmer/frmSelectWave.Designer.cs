namespace Programmer
{
    partial class frmSelectWave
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
            this.lstBxWaves = new System.Windows.Forms.ListBox();
            this.pnlWave = new System.Windows.Forms.Panel();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.lblWave = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // lstBxWaves
            // 
            this.lstBxWaves.Dock = System.Windows.Forms.DockStyle.Left;
            this.lstBxWaves.FormattingEnabled = true;
            this.lstBxWaves.Location = new System.Drawing.Point(0, 0);
            this.lstBxWaves.Name = "lstBxWaves";
            this.lstBxWaves.Size = new System.Drawing.Size(180, 321);
            this.lstBxWaves.TabIndex = 0;
            this.lstBxWaves.SelectedIndexChanged += new System.EventHandler(this.lstBxWaves_SelectedIndexChanged);
            // 
            // pnlWave
            // 
            this.pnlWave.BackColor = System.Drawing.Color.White;
            this.pnlWave.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlWave.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlWave.Location = new System.Drawing.Point(180, 0);
            this.pnlWave.Name = "pnlWave";
            this.pnlWave.Size = new System.Drawing.Size(444, 321);
            this.pnlWave.TabIndex = 1;
            this.pnlWave.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlWave_Paint);
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.lblWave);
            this.pnlBottom.Controls.Add(this.btnOk);
            this.pnlBottom.Controls.Add(this.btnCancel);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 321);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(624, 40);
            this.pnlBottom.TabIndex = 2;
            // 
            // lblWave
            // 
            this.lblWave.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblWave.AutoEllipsis = true;
            this.lblWave.Location = new System.Drawing.Point(3, 12);
            this.lblWave.Name = "lblWave";
            this.lblWave.Size = new System.Drawing.Size(450, 17);
            this.lblWave.TabIndex = 0;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(459, 8);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(540, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmSelectWave
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(624, 361);
            this.Controls.Add(this.pnlWave);
            this.Controls.Add(this.lstBxWaves);
            this.Controls.Add(this.pnlBottom);
            this.Name = "frmSelectWave";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select wave";
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListBox lstBxWaves;
        private System.Windows.Forms.Panel pnlWave;
        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.Label lblWave;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
    }
}
