using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;

namespace LocalComponents
{
    /// <summary>
    /// Text box whose typed input is limited to decimal digits, the decimal separator of
    /// numberNotation, backspace, a leading minus sign when UseNegativeSign is set and a space
    /// when AllowSpace is set. A MaxValue above 0 refuses a key that would make the value larger.
    /// </summary>
    public class NumericTextbox : TextBox
    {
        bool allowSpace = false;
        bool useNegativeSign = false;
        int maxValue = 0;
        string notation = "en-US";

        #region Member Fields

        private System.ComponentModel.IContainer components;

        #endregion

        //==============================================================
        #region Constructor
        public NumericTextbox()
        {
            InitializeComponent();
        }

        #endregion Constructor

        //==============================================================
        #region Methods

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            NumberFormatInfo nfi = new CultureInfo(notation).NumberFormat;
            string s = e.KeyChar.ToString();

            // Backspace (char 8) always passes; every other key is checked as a one-character string.
            if (char.IsDigit(e.KeyChar) || s == nfi.NumberDecimalSeparator)
            {
                // The text the key would give, for the MaxValue check.
                string next = this.Text.Remove(this.SelectionStart, this.SelectionLength).Insert(this.SelectionStart, s);
                double d;
                if (maxValue > 0 && double.TryParse(next, NumberStyles.Float, nfi, out d) && d > maxValue)
                {
                    e.Handled = true;
                }
            }
            // A minus sign passes only at the start and only when UseNegativeSign is set.
            else if (e.KeyChar != 8 && !(useNegativeSign && s == nfi.NegativeSign && this.SelectionStart == 0)) // character 8 = backspace
            {
                if (!allowSpace || !(e.KeyChar == ' '))
                {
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

        public bool UseNegativeSign
        {
            get { return useNegativeSign; }
            set { useNegativeSign = value; }
        }

        /// <summary>
        /// Largest value that may be typed; 0 means no limit.
        /// </summary>
        public int MaxValue
        {
            get { return maxValue; }
            set { maxValue = value; }
        }

        /// <summary>
        /// Culture name whose decimal separator and minus sign are accepted, e.g. "en-US".
        /// </summary>
        public string numberNotation
        {
            get { return notation; }
            set { notation = value; }
        }

        public int IntValue
        {
            // Text must be a non-empty whole number within Int32 range or int.Parse throws.
            get { return int.Parse(this.Text, NumberStyles.Integer, new CultureInfo(notation)); }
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
