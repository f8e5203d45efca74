/*
 * Lays out the record control: a group box with the Rec and Stop radio buttons, whose
 * CheckedChanged handlers start and stop recording, and a text box that shows the current
 * received-frame log name.
 */
namespace CanBus
{
    partial class CanRecord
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
            // Disposes the designer container only on an explicit dispose, then hands over to the
            // base class.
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
            this.grpBxRecord = new System.Windows.Forms.GroupBox();
            this.txtBxLastname = new System.Windows.Forms.TextBox();
            this.rbStop2 = new System.Windows.Forms.RadioButton();
            this.RBRec2 = new System.Windows.Forms.RadioButton();
            this.grpBxRecord.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpBxRecord
            // 
            this.grpBxRecord.Controls.Add(this.txtBxLastname);
            this.grpBxRecord.Controls.Add(this.rbStop2);
            this.grpBxRecord.Controls.Add(this.RBRec2);
            this.grpBxRecord.Location = new System.Drawing.Point(3, 3);
            this.grpBxRecord.Name = "grpBxRecord";
            this.grpBxRecord.Size = new System.Drawing.Size(360, 35);
            this.grpBxRecord.TabIndex = 191;
            this.grpBxRecord.TabStop = false;
            this.grpBxRecord.Text = "Record";
            // 
            // txtBxLastname
            // 
            this.txtBxLastname.Location = new System.Drawing.Point(114, 11);
            this.txtBxLastname.Name = "txtBxLastname";
            this.txtBxLastname.Size = new System.Drawing.Size(240, 20);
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
            // CanRecord
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpBxRecord);
            this.Name = "CanRecord";
            this.Size = new System.Drawing.Size(368, 43);
            this.grpBxRecord.ResumeLayout(false);
            this.grpBxRecord.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpBxRecord;
        /// <summary>
        /// Filled by startRecording with the received-frame log's file name.
        /// </summary>
        private System.Windows.Forms.TextBox txtBxLastname;
        private System.Windows.Forms.RadioButton rbStop2;
        private System.Windows.Forms.RadioButton RBRec2;

    }
}
