/*
 * Edits one CanLibRec in place. The constructor copies each record field into a control, and
 * btnOK_Click copies every control back and closes the dialog with DialogResult.OK. Cancel writes
 * nothing back: the button's DialogResult and the form's CancelButton close the dialog without
 * touching the record. The layout is built in code. addRow stacks label and editor pairs one row
 * at a time, and the OK and Cancel buttons go below the last row.
 */
using System;
using System.Windows.Forms;
using Diagnose;

namespace InitDatabase
{
    /// <summary>
    /// Dialog that edits one CAN library record with the fields dbcanlibrec stores. OK writes the
    /// values into the record and closes with DialogResult.OK; the caller saves it. Cancel leaves
    /// the record as it was.
    /// </summary>
    public class CanInfoForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// The record is edited in place, so the caller's reference sees the new values as soon as
        /// OK is pressed.
        /// </summary>
        private CanLibRec canrec;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox txtBxName;
        private System.Windows.Forms.TextBox txtBxCode;
        private System.Windows.Forms.TextBox txtBxComment;
        private System.Windows.Forms.TextBox txtBxCanId;
        private System.Windows.Forms.NumericUpDown nmrcIdLen;
        private System.Windows.Forms.NumericUpDown nmrcMessagelength;
        private System.Windows.Forms.NumericUpDown nmrcByte;
        private System.Windows.Forms.NumericUpDown nmrcBit;
        private System.Windows.Forms.NumericUpDown nmrcSize;
        private System.Windows.Forms.NumericUpDown nmrcMultiplier;
        private System.Windows.Forms.NumericUpDown nmrcOffset;
        private System.Windows.Forms.ComboBox cmbBxDisplay;
        private System.Windows.Forms.ComboBox cmbBxEndianness;
        private System.Windows.Forms.NumericUpDown nmrcConditionalByte;
        private System.Windows.Forms.NumericUpDown nmrcConditionalValue;
        private System.Windows.Forms.CheckBox chckBxOut;
        private System.Windows.Forms.TextBox txtBxTabel;
        private System.Windows.Forms.NumericUpDown nmrcOrdernummer;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        public CanInfoForm(CanLibRec canrec)
        {
            // This must run before the values are assigned, because it creates the controls and
            // sets the NumericUpDown ranges that the values are checked against.
            InitializeComponent();
            this.canrec = canrec;
            Text = canrec.info;
            txtBxName.Text = canrec.Name;
            txtBxCode.Text = canrec.Code;
            txtBxComment.Text = canrec.Comment;
            txtBxCanId.Text = canrec.CanIdentifier;
            // NumericUpDown.Value throws ArgumentOutOfRangeException for a value outside
            // Minimum..Maximum. A stored IdLen of 30 would therefore throw here, because the range
            // is 0..29.
            nmrcIdLen.Value = canrec.IdLen;
            nmrcMessagelength.Value = canrec.Messagelength;
            nmrcByte.Value = canrec.Byte;
            nmrcBit.Value = canrec.Bit;
            nmrcSize.Value = canrec.Size;
            // The double is converted to decimal. The control shows it with 6 decimal places,
            // within ±1000000.
            nmrcMultiplier.Value = (decimal)canrec.Multiplier;
            nmrcOffset.Value = (decimal)canrec.Offset;
            // Display codes 1..7 and endianness codes 1..2 are list positions + 1; 0 is none.
            cmbBxDisplay.SelectedIndex = canrec.Display - 1;
            // An Endianness or Display of 0 gives SelectedIndex -1, which means no selection. If
            // the user picks nothing, OK writes back -1 + 1 = 0, so the value is unchanged.
            cmbBxEndianness.SelectedIndex = canrec.Endianness - 1;
            nmrcConditionalByte.Value = canrec.ConditionalByte;
            nmrcConditionalValue.Value = canrec.ConditionalValue;
            chckBxOut.Checked = canrec.Diagnose;
            txtBxTabel.Text = canrec.Tabel;
            nmrcOrdernummer.Value = canrec.Ordernummer;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            canrec.Name = txtBxName.Text;
            canrec.Code = txtBxCode.Text;
            canrec.Comment = txtBxComment.Text;
            canrec.CanIdentifier = txtBxCanId.Text;
            canrec.IdLen = (int)nmrcIdLen.Value;
            canrec.Messagelength = (int)nmrcMessagelength.Value;
            canrec.Byte = (int)nmrcByte.Value;
            canrec.Bit = (int)nmrcBit.Value;
            canrec.Size = (int)nmrcSize.Value;
            canrec.Multiplier = (double)nmrcMultiplier.Value;
            canrec.Offset = (double)nmrcOffset.Value;
            // For example, "table" at index 6 is stored as 7, and no selection (-1) is stored as
            // 0.
            canrec.Display = cmbBxDisplay.SelectedIndex + 1;
            canrec.Endianness = cmbBxEndianness.SelectedIndex + 1;
            canrec.ConditionalByte = (int)nmrcConditionalByte.Value;
            canrec.ConditionalValue = (int)nmrcConditionalValue.Value;
            canrec.Diagnose = chckBxOut.Checked;
            canrec.Tabel = txtBxTabel.Text;
            canrec.Ordernummer = (int)nmrcOrdernummer.Value;
            // The caller reads DialogResult.OK from ShowDialog and uses it to decide whether to
            // save the record.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates an editor that limits input to the given range and number of decimal places.
        /// </summary>
        private static NumericUpDown numeric(decimal minimum, decimal maximum, int decimals)
        {
            NumericUpDown nmrc = new NumericUpDown();
            nmrc.Minimum = minimum;
            nmrc.Maximum = maximum;
            nmrc.DecimalPlaces = decimals;
            return nmrc;
        }

        /// <summary>
        /// Places a label and its editor on the next row.
        /// </summary>
        private void addRow(string text, Control editor, string name)
        {
            // Each row adds two controls, so Controls.Count / 2 is the number of rows placed so
            // far. For the third row, Count is 4, so top is 10 + 2 * 26 = 62. This only holds
            // while rows are the only controls added, which is why the buttons are added
            // afterwards.
            int top = 10 + (Controls.Count / 2) * 26;
            Label lbl = new Label();
            lbl.Text = text;
            lbl.Location = new System.Drawing.Point(10, top + 3);
            lbl.Size = new System.Drawing.Size(110, 20);
            editor.Name = name;
            editor.Location = new System.Drawing.Point(125, top);
            editor.Size = new System.Drawing.Size(200, 20);
            // The tab order follows the row order.
            editor.TabIndex = Controls.Count / 2;
            Controls.Add(lbl);
            Controls.Add(editor);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtBxName = new System.Windows.Forms.TextBox();
            this.txtBxCode = new System.Windows.Forms.TextBox();
            this.txtBxComment = new System.Windows.Forms.TextBox();
            this.txtBxCanId = new System.Windows.Forms.TextBox();
            this.nmrcIdLen = numeric(0, 29, 0);
            this.nmrcMessagelength = numeric(0, 8, 0);
            this.nmrcByte = numeric(0, 7, 0);
            this.nmrcBit = numeric(0, 7, 0);
            this.nmrcSize = numeric(0, 64, 0);
            this.nmrcMultiplier = numeric(-1000000, 1000000, 6);
            this.nmrcOffset = numeric(-1000000, 1000000, 6);
            this.cmbBxDisplay = new System.Windows.Forms.ComboBox();
            this.cmbBxEndianness = new System.Windows.Forms.ComboBox();
            this.nmrcConditionalByte = numeric(-1, 7, 0);
            this.nmrcConditionalValue = numeric(0, 255, 0);
            this.chckBxOut = new System.Windows.Forms.CheckBox();
            this.txtBxTabel = new System.Windows.Forms.TextBox();
            this.nmrcOrdernummer = numeric(-1000000, 1000000, 0);
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.txtBxCode.MaxLength = 20;
            this.cmbBxDisplay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxDisplay.Items.AddRange(new object[] { "text", "sdec", "udec", "hex", "bin", "bool", "table" });
            this.cmbBxEndianness.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxEndianness.Items.AddRange(new object[] { "lsb", "msb" });
            this.chckBxOut.Text = "Out";
            addRow("Name", this.txtBxName, "txtBxName");
            addRow("Code", this.txtBxCode, "txtBxCode");
            addRow("Comment", this.txtBxComment, "txtBxComment");
            addRow("CanId (hex)", this.txtBxCanId, "txtBxCanId");
            addRow("Id length (bits)", this.nmrcIdLen, "nmrcIdLen");
            addRow("Message length", this.nmrcMessagelength, "nmrcMessagelength");
            addRow("Byte", this.nmrcByte, "nmrcByte");
            addRow("Bit", this.nmrcBit, "nmrcBit");
            addRow("Size (bits)", this.nmrcSize, "nmrcSize");
            addRow("Multiplier", this.nmrcMultiplier, "nmrcMultiplier");
            addRow("Offset", this.nmrcOffset, "nmrcOffset");
            addRow("Display", this.cmbBxDisplay, "cmbBxDisplay");
            addRow("Endianness", this.cmbBxEndianness, "cmbBxEndianness");
            addRow("Condition byte", this.nmrcConditionalByte, "nmrcConditionalByte");
            addRow("Condition value", this.nmrcConditionalValue, "nmrcConditionalValue");
            addRow("In / out", this.chckBxOut, "chckBxOut");
            addRow("Table", this.txtBxTabel, "txtBxTabel");
            addRow("Order number", this.nmrcOrdernummer, "nmrcOrdernummer");
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(169, 10 + (Controls.Count / 2) * 26);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(250, this.btnOK.Top);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // CanInfoForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(340, this.btnOK.Bottom + 10);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CanInfoForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);

        }
        #endregion
    }
}
