/*
 * A TextBox that lets only hexadecimal digits through the keyboard, plus backspace and, when
 * AllowSpace is set, a space, and reads its text back as a hexadecimal int or long. OnKeyPress
 * tests each typed character with OnlyHexInString and suppresses any other key.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Globalization;

namespace LocalComponents
{
    public class HexTextbox : TextBox
    {
        /// <summary>
        /// Read by OnKeyPress on every key; false means a space is rejected like any other non-hex
        /// character.
        /// </summary>
        bool allowSpace = false;

        #region Member Fields

        private System.ComponentModel.IContainer components;

        #endregion

        //==============================================================
        #region Constructor
        public HexTextbox()
        {
            InitializeComponent();
        }

        #endregion Constructor

        //==============================================================
        #region Methods

        public bool OnlyHexInString(string test)
        {
            // For non-prefixed hex (FF)
            return System.Text.RegularExpressions.Regex.IsMatch(test, @"\A\b[0-9a-fA-F]+\b\Z");
        }


        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            string s = e.KeyChar.ToString();

            // A single character matches the regex only if it is 0-9, a-f or A-F; backspace (8) is
            // let through so the user can still delete.
            if (!OnlyHexInString(s) && e.KeyChar != 8) // character 8 = backspace
                {
                if (!allowSpace || !(e.KeyChar == ' '))
                {
                    // Setting Handled stops the character from reaching the text.
                    e.Handled = true;
                }
            }
        }

        #endregion Methods

        //==============================================================
        #region Properties

        public bool AllowSpace
        {
            get { return allowSpace; }
            set { allowSpace = value; }        
        }

        public int IntValue
        {
            // Parses the whole text as hex: "1F" gives 31 and "FFFFFFFF" gives -1; empty text
            // throws FormatException, and a value needing more than eight hex digits throws
            // OverflowException.
            get { return int.Parse(this.Text, NumberStyles.HexNumber); }
        }

        public long LongValue
        {
            // Same parse into 64 bits, so up to sixteen hex digits fit.
            get { return long.Parse(this.Text, NumberStyles.HexNumber); }
        }
        #endregion Properties

        //==============================================================
        #region Overrides

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #endregion

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
