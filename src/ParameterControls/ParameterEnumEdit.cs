/*
 * A user control that edits one enum table entry. initEnumtable copies the entry's fields into
 * text boxes and color buttons, and btnOK_Click writes the edited values back onto that same
 * object. All numbers are formatted and parsed with the en-US culture, so the decimal separator is
 * always a point. The layout is built in code by AddLabel and AddBox in fixed rows, and
 * initEnumtable must run before OK for any change to be stored.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using LocalComponents;

namespace ParameterControls
{
    /// <summary>
    /// Class for editing one entry of an enum table, the way ParameterFieldEdit edits a field.
    /// </summary>
    public class ParameterEnumEdit : UserControl
    {
        /// <summary>
        /// Selected enum table entry.
        /// </summary>
        private Diagnose.EnumTable SelectedEnumTable;
        /// <summary>
        /// Default culture. English US. Used for using point as decimal seperator.
        /// </summary>
        CultureInfo culture = new CultureInfo("en-US");

        private Label lblOrdernr, lblName, lblValue, lblUnit, lblWaardeVan, lblWaardeNaar, lblWaardeRust, lblMask;
        private NumericTextbox txtBxOrdernr, nmrcTxtbxMask, nmrcTxtbxWaardeVan, nmrcTxtbxWaardeNaar, nmrcTxtbxWaardeRust;
        private TextBox txtBxName, txtBxValue, txtBxUnity;
        private Button btnColor, btnColor2, btnOK, btnCancel;
        private ColorDialog colorDialog;

        /// <summary>
        /// Creator, initialises controls/components.
        /// </summary>
        public ParameterEnumEdit()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Initialise all controls with the selected enum table entry.
        /// </summary>
        /// <param name="_EnumTable"></param>
        public void initEnumtable(Diagnose.EnumTable _EnumTable)
        {
            // A null entry leaves the previously selected entry and all control contents
            // untouched.
            if (_EnumTable != null) {
                SelectedEnumTable = _EnumTable;
                txtBxOrdernr.Text = _EnumTable.Index.ToString();
                txtBxName.Text = _EnumTable.Discription;
                txtBxValue.Text = _EnumTable.value;
                txtBxUnity.Text = _EnumTable.Unit;
                // Formatting with the same culture that ParseValue reads with lets unchanged text
                // parse back to the same value, for example 1.5 rather than 1,5.
                nmrcTxtbxMask.Text = _EnumTable.Mask.ToString(culture);
                nmrcTxtbxWaardeVan.Text = _EnumTable.Waarde.ToString(culture);
                nmrcTxtbxWaardeNaar.Text = _EnumTable.WaardeTo.ToString(culture);
                nmrcTxtbxWaardeRust.Text = _EnumTable.WaardeRust.ToString(culture);
                btnColor.BackColor = _EnumTable.LineColor;
                btnColor2.BackColor = _EnumTable.LineOORColor;
            }
        }
        /// <summary>
        /// Color dialog and set color.
        /// 
        /// Called by:
        ///     btnColor(line color)
        ///     btnColor2(out of range color)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnColor_Click(object sender, EventArgs e)
        {
            // The sender is whichever of the two color buttons was clicked. If the dialog is
            // cancelled, that button keeps its color.
            if (colorDialog.ShowDialog() == DialogResult.OK) {
                (sender as Button).BackColor = colorDialog.Color;
            }
        }
        /// <summary>
        /// Set all changed property's of the enum table entry.
        /// 
        /// called by OK button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private double ParseValue(string text, double current)
        {
            double value;
            // Empty or unparsable text returns current, so the field keeps its old value. For
            // example, "abc" over a Waarde of 2.5 keeps 2.5, and "1,000.5" parses to 1000.5
            // because AllowThousands is set.
            return Double.TryParse(text, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, culture, out value) ? value : current;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // If initEnumtable was never called, nothing is written, but the button still closes
            // the host with OK.
            if (SelectedEnumTable != null) {
                SelectedEnumTable.Index = txtBxOrdernr.IntValue;
                SelectedEnumTable.Discription = txtBxName.Text;
                SelectedEnumTable.value = txtBxValue.Text;
                SelectedEnumTable.Unit = txtBxUnity.Text;
                // The parsed double is cast to int, which truncates toward zero, so "3.7" is
                // stored as 3.
                SelectedEnumTable.Mask = (int)ParseValue(nmrcTxtbxMask.Text, SelectedEnumTable.Mask);
                SelectedEnumTable.Waarde = ParseValue(nmrcTxtbxWaardeVan.Text, SelectedEnumTable.Waarde);
                SelectedEnumTable.WaardeTo = ParseValue(nmrcTxtbxWaardeNaar.Text, SelectedEnumTable.WaardeTo);
                SelectedEnumTable.WaardeRust = ParseValue(nmrcTxtbxWaardeRust.Text, SelectedEnumTable.WaardeRust);
                // The colors are read back from the button backgrounds that btnColor_Click set.
                SelectedEnumTable.LineColor = btnColor.BackColor;
                SelectedEnumTable.LineOORColor = btnColor2.BackColor;
            }
        }

        private Label AddLabel(string text, int y)
        {
            // The label sits 3 px below the row's y so its text lines up with the box in the same
            // row.
            Label l = new Label { Text = text, Location = new Point(10, y + 3), Size = new Size(90, 13) };
            this.Controls.Add(l);
            return l;
        }

        private T AddBox<T>(T box, int y, bool negative) where T : TextBox
        {
            box.Location = new Point(105, y);
            box.Size = new Size(150, 20);
            // Only NumericTextbox instances get en-US notation. The negative flag is true only for
            // the three Waarde boxes.
            if (box is NumericTextbox) {
                (box as NumericTextbox).numberNotation = "en-US";
                (box as NumericTextbox).UseNegativeSign = negative;
            }
            this.Controls.Add(box);
            return box;
        }

        /// <summary>
        /// Rows are 25 px apart starting at y 10. The color buttons sit at y 215 and OK/Cancel at y
        /// 250, inside a 270 by 285 control. Both color buttons share one click handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.colorDialog = new ColorDialog();
            lblOrdernr = AddLabel("Ordernr", 10);
            txtBxOrdernr = AddBox(new NumericTextbox(), 10, false);
            lblName = AddLabel("Discription", 35);
            txtBxName = AddBox(new TextBox(), 35, false);
            lblValue = AddLabel("Value", 60);
            txtBxValue = AddBox(new TextBox(), 60, false);
            lblUnit = AddLabel("Unit", 85);
            txtBxUnity = AddBox(new TextBox(), 85, false);
            lblMask = AddLabel("Mask", 110);
            nmrcTxtbxMask = AddBox(new NumericTextbox(), 110, false);
            lblWaardeVan = AddLabel("Waarde", 135);
            nmrcTxtbxWaardeVan = AddBox(new NumericTextbox(), 135, true);
            lblWaardeNaar = AddLabel("Waarde to", 160);
            nmrcTxtbxWaardeNaar = AddBox(new NumericTextbox(), 160, true);
            lblWaardeRust = AddLabel("Waarde rust", 185);
            nmrcTxtbxWaardeRust = AddBox(new NumericTextbox(), 185, true);
            this.btnColor = new Button { Text = "Color", Location = new Point(10, 215), Size = new Size(75, 23) };
            this.btnColor.Click += new EventHandler(this.btnColor_Click);
            this.btnColor2 = new Button { Text = "OOR Color", Location = new Point(90, 215), Size = new Size(75, 23) };
            this.btnColor2.Click += new EventHandler(this.btnColor_Click);
            // The OK button closes the host form with OK, as in ParameterFieldEdit.
            this.btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(100, 250), Size = new Size(75, 23) };
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(180, 250), Size = new Size(75, 23) };
            this.Controls.AddRange(new Control[] { btnColor, btnColor2, btnOK, btnCancel });
            this.Name = "ParameterEnumEdit";
            this.Size = new Size(270, 285);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
