using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;

namespace ParameterControls
{
    /// <summary>
    /// Class for editing a field. 
    /// </summary>
    public partial class ParameterFieldEdit : UserControl
    {
        public readonly Base.IdBase Id = new Base.IdBase(new Guid("7F112BE1-11C1-49C7-B52A-F6C59451A4F0"));
        /// <summary>
        /// Selected field.
        /// </summary>
        private Diagnose.ListField SelectedListField;
        /// <summary>
        /// List with all fields to choose for 'x' axis.
        /// </summary>
        public List<Base.PDBase> XaxisList;
        /// <summary>
        /// Default culture. English US. Used for using point as decimal seperator.
        /// </summary>
        CultureInfo culture = new CultureInfo("en-US");
        /// <summary>
        /// Creator, initialises controls/components.
        /// </summary>
        public ParameterFieldEdit() {
            InitializeComponent();
            Tag = Id;
            // The first declared name of each value, so the index is the field type (the enum also
            // holds other names for them).
            cmbBxType.DataSource = typeof(Base.Fieldtype).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static)
                .GroupBy(f => f.GetRawConstantValue()).Select(g => g.First().Name).ToList();
            cmbBxMarker.DataSource = Enum.GetNames(typeof(OxyPlot.MarkerType));
            cmbBxSerie.DataSource = Enum.GetNames(typeof(Diagnose.PlotLineSerie));
            // Runs after InitializeComponent so the buttons exist; it recurses into child controls
            // such as group boxes.
            setToolTips(this);
        }
        private ToolTip toolTip1 = new ToolTip();
        /// <summary>
        /// Initialise all controls with the selected field.
        /// </summary>
        /// <param name="_ListField"></param>
        public void initListFieldTable(Diagnose.ListField _ListField)
        {
            if (_ListField != null) {
                SelectedListField = _ListField;
                txtBxOrdernr.Text = _ListField.Index.ToString();
                txtBxName.Text = _ListField.Discription;
                txtBxUnity.Text = _ListField.Unit;
                // Formatted with en-US so the point decimal separator matches the NumericTextbox
                // notation and the en-US Parse in btnOK_Click.
                nmrcTxtbxWaardeVan.Text = _ListField.Waarde.ToString(culture);
                nmrcTxtbxWaardeNaar.Text = _ListField.WaardeTo.ToString(culture);
                nmrcTxtbxWaardeRust.Text = _ListField.WaardeRust.ToString(culture);
                btnColor.BackColor = _ListField.LineColor;
                btnColor2.BackColor = _ListField.LineOORColor;
                btnMarkerColor.BackColor = _ListField.MarkerColor;
                // These assignments fire the CheckedChanged handlers, so their order matters: if
                // the stored field has both ShowGraph and GraphXaxis true, setting GraphXaxis
                // afterwards unchecks ShowGraph again.
                chckBxShowGraph.Checked = _ListField.ShowGraph;
                chckBxShowList.Checked = _ListField.ShowList;
                chckBxShowReport.Checked = _ListField.ShowReport;
                chckBxEditable.Checked = _ListField.Editable;
                chckBxGraphXaxis.Checked = _ListField.GraphXaxis;
                chckBxGraphValue.Checked = _ListField.GraphXValue;
                chckBxXMeasureOnly.Checked = SelectedListField.XMeasureOnly;
                chckBxClone.Checked = _ListField.CloneField;
                // Enum values are used directly as combo indexes, so each enum must run 0, 1, 2…
                // without gaps; a stored value outside the list throws
                // ArgumentOutOfRangeException.
                cmbBxType.SelectedIndex = (int)_ListField.FieldType;
                cmbBxSerie.SelectedIndex = (int)_ListField.LineSerie;
                // Marker is stored as an index into the OxyPlot.MarkerType names.
                cmbBxMarker.SelectedIndex = _ListField.Marker;
                chckBxReadOnly.Checked = _ListField.Readonly;
                chckBxFilter.Checked = _ListField.Filter;
                txtBxFilter.Text = _ListField.FilterValue;
                nmrcTxtbxLength.Text = _ListField.Displaylength.ToString(culture);
                nmrcTxtbxDecimals.Text = _ListField.Decimals.ToString(culture);
                nmrcTxtbxTaborder.Text = _ListField.TabOrder.ToString(culture);

                string _xaxis = "";
                if (!string.IsNullOrEmpty(_ListField.Idxaxis)) {
                    _xaxis = _ListField.Idxaxis;
                }


                // The X axis list is rebuilt only when XaxisList is set; otherwise the items from
                // the previous call stay.
                if (XaxisList != null) {
                    // Clearing the items also clears the selection, so nothing is selected when no
                    // entry matches the stored id.
                    cmbBxXaxis.Items.Clear();
                    cmbBxXaxis.DisplayMember = "Discription";
                    if (XaxisList != null) {
                        // Every entry is cast to Diagnose.ListField, so any other PDBase in
                        // XaxisList throws InvalidCastException.
                        foreach (Diagnose.ListField f in XaxisList) {
                            cmbBxXaxis.Items.Add(f);
                            if (f.Id.strId == _xaxis) {
                                cmbBxXaxis.SelectedItem = f;
                            }
                        }
                    }
                }

            }
        }
        /// <summary>
        /// Set Text as Tooltip for all buttons.
        /// 
        /// called by constructor
        /// </summary>
        /// <param name="c"></param>
        private void setToolTips(Control c)
        {
            if (c.Controls.Count>0) {
                foreach (Control cntrl in c.Controls) {
                    if (cntrl is Button) {
                        toolTip1.SetToolTip(cntrl, cntrl.Text);
                    }
                    setToolTips(cntrl);
                }
            }
        }
        /// <summary>
        /// Color dialog and set color.
        /// 
        /// Called by:
        ///     btnColor(filed color)
        ///     btnColor2(out of range color)
        ///     btnMarkerColor(Marker color)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnColor_Click(object sender, EventArgs e)
        {
            if (colorDialog.ShowDialog() == DialogResult.OK) {
                (sender as Button).BackColor = colorDialog.Color;
            }
        }
        /// <summary>
        /// Set all changed property's of Field.
        /// 
        /// called by OK button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private double ParseValue(string text, double current)
        {
            double value;
            return Double.TryParse(text, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, culture, out value) ? value : current;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (SelectedListField != null) {
                SelectedListField.Index = txtBxOrdernr.IntValue;
                SelectedListField.ShowGraph = chckBxShowGraph.Checked;
                SelectedListField.Discription = txtBxName.Text;
                SelectedListField.Unit = txtBxUnity.Text;
                // An empty or unparsable box keeps the value the field had.
                SelectedListField.Waarde = ParseValue(nmrcTxtbxWaardeVan.Text, SelectedListField.Waarde);
                SelectedListField.WaardeTo = ParseValue(nmrcTxtbxWaardeNaar.Text, SelectedListField.WaardeTo);
                SelectedListField.WaardeRust = ParseValue(nmrcTxtbxWaardeRust.Text, SelectedListField.WaardeRust);
                SelectedListField.LineColor = btnColor.BackColor;
                SelectedListField.LineOORColor = btnColor2.BackColor;
                SelectedListField.MarkerColor = btnMarkerColor.BackColor;
                SelectedListField.GraphXaxis = chckBxGraphXaxis.Checked;
                SelectedListField.XMeasureOnly = chckBxXMeasureOnly.Checked;
                SelectedListField.GraphXValue = chckBxGraphValue.Checked;
                SelectedListField.ShowList = chckBxShowList.Checked;
                SelectedListField.ShowReport = chckBxShowReport.Checked;
                SelectedListField.Editable = chckBxEditable.Checked;
                SelectedListField.CloneField = chckBxClone.Checked;
                SelectedListField.FieldType = (Base.Fieldtype)cmbBxType.SelectedIndex;
                SelectedListField.Marker = cmbBxMarker.SelectedIndex;
                SelectedListField.LineSerie = (Diagnose.PlotLineSerie)cmbBxSerie.SelectedIndex;
                SelectedListField.Readonly = chckBxReadOnly.Checked;
                SelectedListField.Decimals = (int)ParseValue(nmrcTxtbxDecimals.Text, SelectedListField.Decimals);
                SelectedListField.Displaylength = (int)ParseValue(nmrcTxtbxLength.Text, SelectedListField.Displaylength);
                SelectedListField.Filter = chckBxFilter.Checked;
                SelectedListField.FilterValue = txtBxFilter.Text;
                SelectedListField.TabOrder = (int)ParseValue(nmrcTxtbxTaborder.Text, SelectedListField.TabOrder);

                // With no selection Idxaxis keeps its earlier value; this method never clears it.
                Diagnose.ListField _xAxis = (Diagnose.ListField)cmbBxXaxis.SelectedItem;
                if (_xAxis != null) {
                    SelectedListField.Idxaxis = _xAxis.Id.strId;
                }
            }
        }
        /// <summary>
        /// Show field on graph checked.
        /// 
        /// Usable/not usable other group box items.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chckBxShowGraph_CheckedChanged(object sender, EventArgs e)
        {
            // Show on graph and the two X axis boxes exclude each other; unchecking them here runs
            // their own handlers, which make grpBxGraph visible.
            if (chckBxGraphXaxis.Checked || chckBxGraphValue.Checked) {
                if ((sender as CheckBox).Checked) {
                    chckBxGraphXaxis.Checked = false;
                    chckBxGraphValue.Checked = false;
                }
            }
            grpBxXaxis.Visible = !(sender as CheckBox).Checked;
        }

        /// <summary>
        /// Field is editable checked.
        /// 
        /// Readonly checkbox visible.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chckBxEditable_CheckedChanged(object sender, EventArgs e)
        {
            // Read only is shown only while Editable is checked, but its value is saved either
            // way.
            chckBxReadOnly.Visible = (sender as CheckBox).Checked;
        }
        /// <summary>
        /// Field type selectchanged.
        /// 
        /// decimals group only visible for field type index 3
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbBxType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The decimals group is shown only for the type at index 3 in Enum.GetNames order, so
            // reordering or inserting Base.Fieldtype members changes which type shows it.
            grpbxDecimals.Visible = ((sender as ComboBox).SelectedIndex == 3);
        }
        /// <summary>
        /// Use as x axis checked changed.
        /// 
        /// Visible/not visble items.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chckBxGraphXaxis_CheckedChanged(object sender, EventArgs e)
        {
            // grpBxGraph visibility follows only the box that changed last, not the state of both
            // X axis boxes.
            if (chckBxShowGraph.Checked && (sender as CheckBox).Checked) {
                chckBxShowGraph.Checked = false;
            }
            grpBxGraph.Visible = !(sender as CheckBox).Checked;
        }

        /// <summary>
        /// Use as X value checked changed.
        /// 
        /// Visible/not visble items.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chckBxGraphValue_CheckedChanged(object sender, EventArgs e)
        {
            if (chckBxShowGraph.Checked && (sender as CheckBox).Checked) {
                chckBxShowGraph.Checked = false;
            }
            grpBxGraph.Visible = !(sender as CheckBox).Checked;
        }
    }
}
