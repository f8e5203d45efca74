/*
 * Modal dialog with one text box and OK/Cancel buttons. Enter and Esc act as OK and Cancel, and
 * the public textBox1 lets the caller read the entered text.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ParameterControls
{
    /// <summary>
    /// Small dialog asking for one text (textBox1); OK returns DialogResult.OK.
    /// </summary>
    public class Form2 : Form
    {
        public TextBox textBox1;
        private Button btnOK;
        private Button btnCancel;

        public Form2()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.textBox1 = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Location = new Point(12, 12);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(260, 20);
            this.textBox1.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(116, 42);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(197, 42);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            // 
            // Form2
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(284, 77);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "Form2";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Name";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
