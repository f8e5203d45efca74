/*
 * Lays out the status control as a group box with two rows. The first row holds seven status flag
 * check boxes. The second holds the two stat text boxes, the Init and Ovr check boxes and the Get
 * Status button, which is wired to btnStatus_Click.
 */
namespace CanBus
{
    partial class CanStatus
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
            // class release the child controls.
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chckBxOvr = new System.Windows.Forms.CheckBox();
            this.chckBxInit = new System.Windows.Forms.CheckBox();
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
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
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
            this.groupBox1.Location = new System.Drawing.Point(3, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(360, 57);
            this.groupBox1.TabIndex = 206;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Status";
            // 
            // chckBxOvr
            // 
            this.chckBxOvr.AutoSize = true;
            this.chckBxOvr.Location = new System.Drawing.Point(223, 33);
            this.chckBxOvr.Name = "chckBxOvr";
            this.chckBxOvr.Size = new System.Drawing.Size(43, 17);
            this.chckBxOvr.TabIndex = 210;
            this.chckBxOvr.Text = "Ovr";
            this.chckBxOvr.UseVisualStyleBackColor = true;
            // 
            // chckBxInit
            // 
            this.chckBxInit.AutoSize = true;
            this.chckBxInit.Location = new System.Drawing.Point(172, 33);
            this.chckBxInit.Name = "chckBxInit";
            this.chckBxInit.Size = new System.Drawing.Size(40, 17);
            this.chckBxInit.TabIndex = 209;
            this.chckBxInit.Text = "Init";
            this.chckBxInit.UseVisualStyleBackColor = true;
            // 
            // txtBxStat2
            // 
            this.txtBxStat2.Location = new System.Drawing.Point(121, 31);
            this.txtBxStat2.Name = "txtBxStat2";
            this.txtBxStat2.Size = new System.Drawing.Size(45, 20);
            this.txtBxStat2.TabIndex = 208;
            // 
            // btnStatus
            // 
            this.btnStatus.Location = new System.Drawing.Point(268, 29);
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
            this.txtBxStat1.Location = new System.Drawing.Point(69, 31);
            this.txtBxStat1.Name = "txtBxStat1";
            this.txtBxStat1.Size = new System.Drawing.Size(46, 20);
            this.txtBxStat1.TabIndex = 205;
            // 
            // chckBxEI
            // 
            this.chckBxEI.AutoSize = true;
            this.chckBxEI.Location = new System.Drawing.Point(130, 14);
            this.chckBxEI.Name = "chckBxEI";
            this.chckBxEI.Size = new System.Drawing.Size(36, 17);
            this.chckBxEI.TabIndex = 200;
            this.chckBxEI.Text = "EI";
            this.chckBxEI.UseVisualStyleBackColor = true;
            // 
            // chckBxBEI
            // 
            this.chckBxBEI.AutoSize = true;
            this.chckBxBEI.Location = new System.Drawing.Point(313, 14);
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
            this.chckBxALI.Location = new System.Drawing.Point(268, 14);
            this.chckBxALI.Name = "chckBxALI";
            this.chckBxALI.Size = new System.Drawing.Size(42, 17);
            this.chckBxALI.TabIndex = 203;
            this.chckBxALI.Text = "ALI";
            this.chckBxALI.UseVisualStyleBackColor = true;
            // 
            // chckBxTXFifo
            // 
            this.chckBxTXFifo.AutoSize = true;
            this.chckBxTXFifo.Location = new System.Drawing.Point(69, 14);
            this.chckBxTXFifo.Name = "chckBxTXFifo";
            this.chckBxTXFifo.Size = new System.Drawing.Size(55, 17);
            this.chckBxTXFifo.TabIndex = 199;
            this.chckBxTXFifo.Text = "TxFifo";
            this.chckBxTXFifo.UseVisualStyleBackColor = true;
            // 
            // chckBxEPI
            // 
            this.chckBxEPI.AutoSize = true;
            this.chckBxEPI.Location = new System.Drawing.Point(223, 14);
            this.chckBxEPI.Name = "chckBxEPI";
            this.chckBxEPI.Size = new System.Drawing.Size(43, 17);
            this.chckBxEPI.TabIndex = 202;
            this.chckBxEPI.Text = "EPI";
            this.chckBxEPI.UseVisualStyleBackColor = true;
            // 
            // chckBxDOI
            // 
            this.chckBxDOI.AutoSize = true;
            this.chckBxDOI.Location = new System.Drawing.Point(172, 14);
            this.chckBxDOI.Name = "chckBxDOI";
            this.chckBxDOI.Size = new System.Drawing.Size(45, 17);
            this.chckBxDOI.TabIndex = 201;
            this.chckBxDOI.Text = "DOI";
            this.chckBxDOI.UseVisualStyleBackColor = true;
            // 
            // CanStatus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "CanStatus";
            this.Size = new System.Drawing.Size(371, 60);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Init and Ovr mirror bits 1 and 2 of extended status byte 2, so a byte of 3 ticks both.
        /// </summary>
        private System.Windows.Forms.CheckBox chckBxOvr;
        private System.Windows.Forms.CheckBox chckBxInit;
        /// <summary>
        /// Shows extended status byte 1 as a decimal number; txtBxStat1 shows byte 0.
        /// </summary>
        private System.Windows.Forms.TextBox txtBxStat2;
        private System.Windows.Forms.Button btnStatus;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtBxStat1;
        /// <summary>
        /// The seven flag boxes mirror bits of GetStatusInfo: RxFifo 1, TxFifo 2, EI 4, DOI 8, EPI
        /// 32, ALI 64 and BEI 128. Bit 16 has no box.
        /// </summary>
        private System.Windows.Forms.CheckBox chckBxEI;
        private System.Windows.Forms.CheckBox chckBxBEI;
        private System.Windows.Forms.CheckBox chckBxRXFifo;
        private System.Windows.Forms.CheckBox chckBxALI;
        private System.Windows.Forms.CheckBox chckBxTXFifo;
        private System.Windows.Forms.CheckBox chckBxEPI;
        private System.Windows.Forms.CheckBox chckBxDOI;
    }
}
