/*
 * Shows one CanMess for editing. The constructor formats its fields as text. OK's click handler
 * parses every entry before writing any of them back, and the button's DialogResult then closes
 * the dialog. Cancel changes nothing.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Diagnose;

namespace LocalComponents
{
    /// <summary>
    /// Dialog that shows and edits one CAN message: identifier, 29-bit flag, remote frame flag,
    /// data length, the data bytes (hex, separated by spaces) and the delta time. OK writes the
    /// edits into the message (Data and AlterData alike); the caller saves it.
    /// </summary>
    public class MessageForm : Form
    {
        private CanMess message;
        private HexTextbox hxTxtbxCanId;
        private HexTextbox hxTxtbxData;
        private NumericTextbox nTxtbxDataLength;
        private NumericTextbox nTxtbxDeltaTime;
        private CheckBox chckBxExtended;
        private CheckBox chckBxRtr;
        private Button btnOK;
        private Button btnCancel;

        public MessageForm(CanMess mess)
        {
            InitializeComponent();
            message = mess;
            // The identifier is shown as hex without a prefix. Eight digits, the text box's
            // MaxLength, are enough for any 29-bit id.
            hxTxtbxCanId.Text = mess.CanId.ToString("X");
            chckBxExtended.Checked = mess.ExtendedId;
            chckBxRtr.Checked = mess.Rtr;
            nTxtbxDataLength.Text = mess.DataLength.ToString();
            nTxtbxDeltaTime.Text = mess.DeltaTime.ToString();
            // BitConverter gives "01-A2-FF"; the replace turns it into "01 A2 FF". Eight bytes
            // make 23 characters, which matches the data box's MaxLength.
            hxTxtbxData.Text = BitConverter.ToString(mess.Data).Replace("-", " ");
        }

        /// <summary>
        /// Takes the edits over; an empty or wrong entry throws before anything is changed.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            int canId = hxTxtbxCanId.IntValue;
            int dataLength = nTxtbxDataLength.IntValue;
            int deltaTime = nTxtbxDeltaTime.IntValue;
            string[] bytes = hxTxtbxData.Text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // The buffer keeps the message's data length. Extra tokens are ignored and missing
            // ones stay 0. For example, "01 A2" in an 8-byte buffer gives 01 A2 00 00 00 00 00 00.
            byte[] data = new byte[message.Data.Length];
            for (int i = 0; i < bytes.Length && i < data.Length; i++)
            {
                // A token that is not hex throws FormatException, and one above FF throws
                // OverflowException.
                data[i] = byte.Parse(bytes[i], NumberStyles.HexNumber);
            }
            message.CanId = canId;
            message.ExtendedId = chckBxExtended.Checked;
            message.Rtr = chckBxRtr.Checked;
            message.DataLength = dataLength;
            message.DeltaTime = deltaTime;
            Array.Copy(data, message.Data, data.Length);
            message.CopyData2AlterData();
            message.makeInfo();
        }

        private Label AddLabel(string text, int y)
        {
            // The label sits 3 pixels lower so its text lines up with the text box beside it.
            Label l = new Label { Text = text, Location = new Point(10, y + 3), Size = new Size(80, 13) };
            this.Controls.Add(l);
            return l;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            AddLabel("Can id", 10);
            this.hxTxtbxCanId = new HexTextbox { Location = new Point(95, 10), Size = new Size(100, 20), MaxLength = 8 };
            this.chckBxExtended = new CheckBox { Text = "29 bit", Location = new Point(205, 10), Size = new Size(70, 20) };
            this.chckBxRtr = new CheckBox { Text = "Rtr", Location = new Point(280, 10), Size = new Size(60, 20) };
            AddLabel("Length", 35);
            this.nTxtbxDataLength = new NumericTextbox { Location = new Point(95, 35), Size = new Size(40, 20), MaxValue = 8, numberNotation = "en-US" };
            AddLabel("Data", 60);
            this.hxTxtbxData = new HexTextbox { Location = new Point(95, 60), Size = new Size(245, 20), AllowSpace = true, MaxLength = 23 };
            AddLabel("Delta time", 85);
            this.nTxtbxDeltaTime = new NumericTextbox { Location = new Point(95, 85), Size = new Size(100, 20), numberNotation = "en-US" };
            this.btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(184, 115), Size = new Size(75, 23) };
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(265, 115), Size = new Size(75, 23) };
            this.Controls.AddRange(new Control[] { hxTxtbxCanId, chckBxExtended, chckBxRtr, nTxtbxDataLength, hxTxtbxData, nTxtbxDeltaTime, btnOK, btnCancel });
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(352, 150);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "MessageForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Can message";
            this.ResumeLayout(false);
        }
    }
}
