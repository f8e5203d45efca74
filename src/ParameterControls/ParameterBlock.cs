/*
 * Editor panel for one Diagnose.ParameterComponent. The constructor sets the index range from a
 * Diagnose.Parameter and binds the control-type list. Init copies the component's values into the
 * controls, and Save, run by the OK button, writes them back. Between Init and Save, colors live
 * only in the BackColor of their buttons, which the shared color dialog changes. Numbers in text
 * boxes are formatted and parsed with the en-US culture, so the decimal point is always '.'.
 * Construction must come before Init, because Init clamps the stored index to the range the
 * constructor sets.
 */
using System;
using System.Windows.Forms;

namespace ParameterControls
{
    public class ParameterBlock: System.Windows.Forms.UserControl 
    {
        #region INITPARMETERCOMPONENT

        /// <summary>
        /// Loads the component into the controls. Null leaves the controls as they are and makes
        /// Save do nothing. Several values are clamped to their control's range, and the clamped
        /// value is written back into the component itself, so the component changes even if Save
        /// never runs.
        /// </summary>
        public void Init(Diagnose.ParameterComponent SelectedParameterComponent)
        {
            _ParameterComponent = SelectedParameterComponent;
            if (_ParameterComponent != null)
            {
                // Finds the control type by the stored ControlId. When no item matches, the combo
                // box keeps its selection and SelectedParameterItem stays null until the user
                // picks one, so Save then leaves ControlId unchanged. A name proposed by the
                // selection handler is replaced below by the stored name.
                SelectedParameterItem = parameterControls.GetParameterItemById(_ParameterComponent.ControlId);
                if(SelectedParameterItem != null)
                    cmbBxControls.SelectedItem = SelectedParameterItem;

                // The index range comes from the constructor, and an index outside it falls back
                // to Minimum on both sides. For example, with range 0..3 a stored 7 shows as 0.
                if (_ParameterComponent.EnumIndex < nmrcUpDwnIndex.Minimum)
                    nmrcUpDwnIndex.Value = nmrcUpDwnIndex.Minimum;
                else if (_ParameterComponent.EnumIndex > nmrcUpDwnIndex.Maximum)
                    nmrcUpDwnIndex.Value = nmrcUpDwnIndex.Minimum;
                else
                    nmrcUpDwnIndex.Value = _ParameterComponent.EnumIndex;

                txtBxName.Text = _ParameterComponent.Name;
                txtBxScriptFile.Text = _ParameterComponent.ScriptFileName;
                // The lists are filled before SelectedIndex is set, so the stored integers index
                // the enum names in the order Enum.GetNames returns them, which is by value.
                cmbBxNeedleColor.DataSource = Enum.GetNames(typeof(NeedleColorEnum));
                cmbBxNeedleType.DataSource = Enum.GetNames(typeof(NeedleTypes));
                cmbBxNeedleColor.SelectedIndex = _ParameterComponent.NeedleColor;
                cmbBxNeedleType.SelectedIndex = _ParameterComponent.NeedleType;

                // Needle size must lie in 1..30, and anything outside is reset to 1. For example,
                // 45 becomes 1, not 30.
                if (_ParameterComponent.NeedleSize < nUpDownNeedleSize.Minimum || _ParameterComponent.NeedleSize > nUpDownNeedleSize.Maximum)
                    _ParameterComponent.NeedleSize = (int)nUpDownNeedleSize.Minimum;
                nUpDownNeedleSize.Value = _ParameterComponent.NeedleSize;
                
                // Each color is kept in its button's BackColor, and Save reads the same buttons
                // back.
                btnRegionColor.BackColor = _ParameterComponent.ControlBackColor;
                btnRimColor.BackColor = _ParameterComponent.ControlRimColor;
                btnScaleNumbersColor.BackColor = _ParameterComponent.ControlScaleNumbersColor;
                btnDigitalColor.BackColor = _ParameterComponent.ControlDigitsColor;
                btnScaleRulerColor.BackColor = _ParameterComponent.ControlScaleRulerColor;
                btnRangeColor.BackColor = _ParameterComponent.ControlScaleColor;
                btnPostOutOfRrangeColor.BackColor = _ParameterComponent.ControlPostRangeColor;
                btnPreOutOfRrangeColor.BackColor = _ParameterComponent.ControlPreRangeColor;
                btnNeedleColor.BackColor = _ParameterComponent.NeedleBackColor;
                
                // Formatted with the en-US culture to match the boxes' en-US notation and
                // ParseValue, so 1234.5 shows as "1234.5" whatever the system locale.
                txtBxMax.Text = _ParameterComponent.maxValue.ToString(culture);
                txtBxMin.Text = _ParameterComponent.minValue.ToString(culture);
                nmrcTxtbxGreenMax.Text = _ParameterComponent.greenMax.ToString(culture);
                nmrcTxtbxGreenMin.Text = _ParameterComponent.greenMin.ToString(culture);
                cmbBxSoort.Text = _ParameterComponent.idUnit;               

                // Y goes into nmrcTxtbxX and X into nmrcTxtbxY. Save reads them back the same
                // crossed way, so a load-then-save round trip keeps X and Y unchanged.
                nmrcTxtbxX.Text = _ParameterComponent.Y.ToString(culture);
                nmrcTxtbxY.Text = _ParameterComponent.X.ToString(culture);
                nmrcTxtbxDefault.Text = _ParameterComponent.DefaultValue.ToString(culture);

                chckBxShowDigits.Checked = _ParameterComponent.ControlShowdigits;
                chckBxControlTransparent.Checked = _ParameterComponent.ControlScaleTransparent;
                chckBxDefaultScale.Checked = _ParameterComponent.ControlDefaultScale;
                nTxtbxFromAngle.Text = _ParameterComponent.ControlFromAngle.ToString(culture);
                nTxtbxToAngle.Text = _ParameterComponent.ControlToAngle.ToString(culture);

                // Size is clamped to 10..500 on each side, and the clamped value is stored. For
                // example, 5 becomes 10 and 900 becomes 500.
                if (_ParameterComponent.ControlSize < nUpDownSize.Minimum)
                    _ParameterComponent.ControlSize = (int)nUpDownSize.Minimum;
                if (_ParameterComponent.ControlSize > nUpDownSize.Maximum)
                    _ParameterComponent.ControlSize = (int)nUpDownSize.Maximum;
                nUpDownSize.Value = _ParameterComponent.ControlSize;

                nUpDownHeight.Value = _ParameterComponent.ControlHeight;

                // Divisions outside 2..20 reset to 2. The designer's step of 2 only affects the
                // arrow buttons, so an odd stored count such as 7 is shown unchanged.
                if (_ParameterComponent.ControlNumberOfDiv < nUpDwnNumberOfDiv.Minimum || _ParameterComponent.ControlNumberOfDiv > nUpDwnNumberOfDiv.Maximum)
                    _ParameterComponent.ControlNumberOfDiv = (int)nUpDwnNumberOfDiv.Minimum;
                nUpDwnNumberOfDiv.Value = _ParameterComponent.ControlNumberOfDiv;

                // Glossiness is clamped to 1..100 on both ends; 100 is the NumericUpDown default
                // Maximum, which the designer leaves as is.
                if (_ParameterComponent.GlossinessAlpha < nUpDwnGlossiness.Minimum)
                    _ParameterComponent.GlossinessAlpha = (int)nUpDwnGlossiness.Minimum;
                if (_ParameterComponent.GlossinessAlpha > nUpDwnGlossiness.Maximum)
                    _ParameterComponent.GlossinessAlpha = (int)nUpDwnGlossiness.Maximum;
                nUpDwnGlossiness.Value = _ParameterComponent.GlossinessAlpha;

                // Subdivisions outside 0..5 reset to 0.
                if (_ParameterComponent.ControlNumberOfSubDiv < nUpDwnNumberOfSubDiv.Minimum || _ParameterComponent.ControlNumberOfSubDiv > nUpDwnNumberOfSubDiv.Maximum)
                    _ParameterComponent.ControlNumberOfSubDiv = (int)nUpDwnNumberOfSubDiv.Minimum;
                nUpDwnNumberOfSubDiv.Value = _ParameterComponent.ControlNumberOfSubDiv;
            }
        }

        #endregion

        #region Members

        /// <summary>
        /// Fixed culture for every number this control formats or parses, independent of the user's
        /// regional settings.
        /// </summary>
        System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("en-US");
        /// <summary>
        /// Component being edited: set by Init, read and written by Save, and null until Init
        /// receives one.
        /// </summary>
        private Diagnose.ParameterComponent _ParameterComponent;
        /// <summary>
        /// Supplies the control types shown in cmbBxControls and the lookup by id used in Init.
        /// </summary>
        private ParameterItemLijst parameterControls = new ParameterItemLijst();
        /// <summary>
        /// Control type chosen in cmbBxControls. Save copies its Id into ControlId only when it is
        /// not null.
        /// </summary>
        private ParameterItem SelectedParameterItem;
        /// <summary>
        /// Holds the tooltips that setToolTips attaches to the buttons.
        /// </summary>
        System.Windows.Forms.ToolTip toolTip1 = new System.Windows.Forms.ToolTip();
        /// <summary>
        /// Parameter given to the constructor. Its idUnit and EnumArray decide the index range.
        /// </summary>
        Diagnose.Parameter parameter;
        private System.ComponentModel.IContainer components;

        #endregion

        #region TOOLTIPS

        /// <summary>
        /// Walks the control tree depth-first from c and gives each Button a tooltip equal to its
        /// own text. For example, the "Ruler color " button shows "Ruler color ".
        /// </summary>
        private void setToolTips(System.Windows.Forms.Control c)
        {
            if (c.Controls.Count > 0)
            {
                foreach (System.Windows.Forms.Control cont in c.Controls)
                {
                    if (cont is System.Windows.Forms.Button)
                    {
                        toolTip1.SetToolTip(cont, cont.Text);
                    }
                    // Recurses into every child, not only buttons, because most buttons sit inside
                    // nested group boxes.
                    setToolTips(cont);
                }
            }
        }

        #endregion TOOLTIPS

        #region PARAMETERCONTROLS

        /// <summary>
        /// Builds the controls first so the lines below can set their properties. pm may be null,
        /// in which case the index keeps the designer range 0..30.
        /// </summary>
        public ParameterBlock(Diagnose.Parameter pm)
        {
            InitializeComponent();
            parameter = pm;
            if (parameter != null)
            {
                // For an enum parameter the index may run from 0 to the number of entries, so 4
                // entries give 0..4. Any other unit gives 0..5.
                if (parameter.idUnit == "enum")
                {
                    nmrcUpDwnIndex.Minimum = 0;
                    nmrcUpDwnIndex.Maximum = parameter.EnumArray.Length;
                }
                else
                {
                    nmrcUpDwnIndex.Minimum = 0;
                    nmrcUpDwnIndex.Maximum = 5;
                }
            }
            // Binds the control-type list, showing each item's Name and using its Id as the value.
            // The CurrencyManager refresh makes the combo box reread the list.
            cmbBxControls.DataSource = parameterControls.ParameterItemList;
            cmbBxControls.DisplayMember = "Name";
            cmbBxControls.ValueMember = "Id";
            (this.cmbBxControls.BindingContext[parameterControls.ParameterItemList] as CurrencyManager).Refresh();
            // Runs last, once InitializeComponent has created every button and its text.
            setToolTips(this);
        }

        #endregion

        #region SAVE

        /// <summary>
        /// Save the component and all its properties
        /// </summary>
        private void Save()
        {
            // Does nothing until Init has supplied a component. Every control is copied back,
            // touched or not, so afterwards the component matches the screen, except for numbers
            // whose text fails to parse.
            if (_ParameterComponent != null)
            {
                _ParameterComponent.EnumIndex = (int)nmrcUpDwnIndex.Value;
                _ParameterComponent.NeedleBackColor = btnNeedleColor.BackColor;
                _ParameterComponent.ControlBackColor = btnRegionColor.BackColor;
                _ParameterComponent.ControlRimColor = btnRimColor.BackColor;
                _ParameterComponent.ControlDigitsColor = btnDigitalColor.BackColor;
                _ParameterComponent.ControlScaleColor = btnRangeColor.BackColor;
                _ParameterComponent.ControlScaleNumbersColor = btnScaleNumbersColor.BackColor;
                _ParameterComponent.ControlScaleRulerColor = btnScaleRulerColor.BackColor;
                _ParameterComponent.NeedleBackColor = btnNeedleColor.BackColor;
                _ParameterComponent.ControlPostRangeColor = btnPostOutOfRrangeColor.BackColor;
                _ParameterComponent.ControlPreRangeColor = btnPreOutOfRrangeColor.BackColor;

                _ParameterComponent.NeedleColor = cmbBxNeedleColor.SelectedIndex;
                _ParameterComponent.NeedleType = cmbBxNeedleType.SelectedIndex;
                _ParameterComponent.NeedleSize = (int)nUpDownNeedleSize.Value;
                _ParameterComponent.ControlShowdigits = chckBxShowDigits.Checked;
                _ParameterComponent.ControlScaleTransparent = chckBxControlTransparent.Checked;
                _ParameterComponent.ControlDefaultScale = chckBxDefaultScale.Checked;

                // The angles and the crossed X/Y pair come from the NumericTextbox IntValue
                // property.
                _ParameterComponent.ControlFromAngle = nTxtbxFromAngle.IntValue;
                _ParameterComponent.ControlToAngle = nTxtbxToAngle.IntValue;
                _ParameterComponent.ControlSize = (int)nUpDownSize.Value;
                _ParameterComponent.ControlHeight = (int)nUpDownHeight.Value;
                _ParameterComponent.ControlNumberOfDiv = (int)nUpDwnNumberOfDiv.Value;
                _ParameterComponent.ControlNumberOfSubDiv = (int)nUpDwnNumberOfSubDiv.Value;
                _ParameterComponent.GlossinessAlpha = (int)nUpDwnGlossiness.Value;

                _ParameterComponent.Name = txtBxName.Text;
                _ParameterComponent.ScriptFileName = txtBxScriptFile.Text;
                _ParameterComponent.X = nmrcTxtbxY.IntValue;
                _ParameterComponent.Y = nmrcTxtbxX.IntValue;
                // Each number keeps its previous value when its text cannot be parsed (see
                // ParseValue).
                _ParameterComponent.maxValue = ParseValue(txtBxMax.Text, _ParameterComponent.maxValue);
                _ParameterComponent.minValue = ParseValue(txtBxMin.Text, _ParameterComponent.minValue);
                _ParameterComponent.greenMax = ParseValue(nmrcTxtbxGreenMax.Text, _ParameterComponent.greenMax);
                _ParameterComponent.greenMin = ParseValue(nmrcTxtbxGreenMin.Text, _ParameterComponent.greenMin);
                _ParameterComponent.DefaultValue = ParseValue(nmrcTxtbxDefault.Text, _ParameterComponent.DefaultValue);
                // The unit is taken as typed in the editable combo box, so text outside its list
                // is stored as well.
                _ParameterComponent.idUnit = cmbBxSoort.Text;
                // ControlId changes only while a control type is selected.
                if (SelectedParameterItem != null)
                    _ParameterComponent.ControlId = SelectedParameterItem.Id;
            }
        }

        /// <summary>
        /// Parses text as an en-US number, allowing a sign, decimal point, exponent, surrounding
        /// spaces and thousands separators, and returns current on failure. For example, "1,250.5"
        /// gives 1250.5 and "2e3" gives 2000, while "" or "abc" return current.
        /// </summary>
        private double ParseValue(string text, double current)
        {
            double value;
            return Double.TryParse(text, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, culture, out value) ? value : current;
        }

        /// <summary>
        /// The button also carries DialogResult.OK, so the hosting form's result comes from the
        /// button itself, and this handler only saves.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            Save();
        }

        #endregion SAVE

        #region CONTROLCHANGES

        /// <summary>
        /// Wired to btnPreOutOfRrangeColor. Like every color handler here, it opens the shared
        /// colorDialog and, only on OK, puts the picked color into the clicked button's BackColor,
        /// where Save reads it. Cancel keeps the old color.
        /// </summary>
        private void btnColorBackground_Click(object sender, EventArgs e)
        {
            // The shared dialog keeps its last color, so it opens with whatever was picked last on
            // any button, starting with White.
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                (sender as System.Windows.Forms.Button).BackColor = colorDialog.Color;
            }

        }

        /// <summary>
        /// Same pattern, for btnRimColor.
        /// </summary>
        private void btnRimColor_Click(object sender, EventArgs e)
        {
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                (sender as System.Windows.Forms.Button).BackColor = colorDialog.Color;
            }
        }

        /// <summary>
        /// Same pattern, for btnDigitalColor.
        /// </summary>
        private void btnDigitalColor_Click(object sender, EventArgs e)
        {
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                (sender as System.Windows.Forms.Button).BackColor = colorDialog.Color;
            }
        }

        /// <summary>
        /// Same pattern, for btnRangeColor.
        /// </summary>
        private void btnRangeColor_Click(object sender, EventArgs e)
        {
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                (sender as System.Windows.Forms.Button).BackColor = colorDialog.Color;
            }
        }

        /// <summary>
        /// Same pattern, for btnScaleNumbersColor.
        /// </summary>
        private void btnScaleNumbersColor_Click(object sender, EventArgs e)
        {
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                (sender as System.Windows.Forms.Button).BackColor = colorDialog.Color;
            }
        }

        /// <summary>
        /// Same pattern, for btnScaleRulerColor.
        /// </summary>
        private void btnScaleRulerColor_Click(object sender, EventArgs e)
        {
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                (sender as System.Windows.Forms.Button).BackColor = colorDialog.Color;
            }
        }

        /// <summary>
        /// Same pattern, wired to btnPostOutOfRrangeColor.
        /// </summary>
        private void btnOutOfRrangeColor_Click(object sender, EventArgs e)
        {
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                (sender as System.Windows.Forms.Button).BackColor = colorDialog.Color;
            }
        }

        /// <summary>
        /// Same pattern, for btnNeedleColor.
        /// </summary>
        private void btnNeedleColor_Click(object sender, EventArgs e)
        {
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                (sender as System.Windows.Forms.Button).BackColor = colorDialog.Color;
            }
        }

        /// <summary>
        /// Records the chosen control type for Save. While the name box is still empty it proposes
        /// the item's Name, so a name the user typed is never replaced.
        /// </summary>
        private void cmbBxControls_SelectedIndexChanged(object sender, EventArgs e)
        {
            System.Windows.Forms.ComboBox comboBx = (System.Windows.Forms.ComboBox)sender;
            // The cast gives null when nothing is selected, and the check below then skips the
            // name.
            SelectedParameterItem = (ParameterItem)comboBx.SelectedItem;
            if (txtBxName.Text == "" && SelectedParameterItem != null)
            {
                txtBxName.Text = SelectedParameterItem.Name;
            }

        }

        /// <summary>
        /// Stores the chosen path with forward slashes, so C:\scripts\gauge.lua becomes
        /// C:/scripts/gauge.lua. Cancel leaves the box as it is.
        /// </summary>
        private void btnScriptFile_Click(object sender, EventArgs e)
        {
            if (openScriptFileDialog.ShowDialog() == DialogResult.OK)
            {
                txtBxScriptFile.Text = openScriptFileDialog.FileName.Replace('\\', '/');
            }
        }

        /// <summary>
        /// Same pattern, for btnRegionColor.
        /// </summary>
        private void btnRegionColor_Click(object sender, EventArgs e)
        {
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                (sender as System.Windows.Forms.Button).BackColor = colorDialog.Color;
            }
        }

        #endregion Controlchanges 

        #region Initialisationcode
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the components container only when called with disposing true. base.Dispose
            // then releases the control and its children.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.grpGauge = new System.Windows.Forms.GroupBox();
            this.grpBxNeedle = new System.Windows.Forms.GroupBox();
            this.label32 = new System.Windows.Forms.Label();
            this.nUpDownNeedleSize = new System.Windows.Forms.NumericUpDown();
            this.label31 = new System.Windows.Forms.Label();
            this.cmbBxNeedleType = new System.Windows.Forms.ComboBox();
            this.label33 = new System.Windows.Forms.Label();
            this.cmbBxNeedleColor = new System.Windows.Forms.ComboBox();
            this.btnNeedleColor = new System.Windows.Forms.Button();
            this.grpAngle = new System.Windows.Forms.GroupBox();
            this.label36 = new System.Windows.Forms.Label();
            this.chckBxControlTransparent = new System.Windows.Forms.CheckBox();
            this.btnScaleRulerColor = new System.Windows.Forms.Button();
            this.label35 = new System.Windows.Forms.Label();
            this.chckBxShowDigits = new System.Windows.Forms.CheckBox();
            this.nTxtbxToAngle = new LocalComponents.NumericTextbox();
            this.btnDigitalColor = new System.Windows.Forms.Button();
            this.nTxtbxFromAngle = new LocalComponents.NumericTextbox();
            this.nUpDwnNumberOfDiv = new System.Windows.Forms.NumericUpDown();
            this.label37 = new System.Windows.Forms.Label();
            this.nUpDwnNumberOfSubDiv = new System.Windows.Forms.NumericUpDown();
            this.label38 = new System.Windows.Forms.Label();
            this.groupBox31 = new System.Windows.Forms.GroupBox();
            this.nUpDwnGlossiness = new System.Windows.Forms.NumericUpDown();
            this.chckBxDefaultScale = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btnRegionColor = new System.Windows.Forms.Button();
            this.btnRimColor = new System.Windows.Forms.Button();
            this.btnScaleNumbersColor = new System.Windows.Forms.Button();
            this.grpBxPositie = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.nUpDownHeight = new System.Windows.Forms.NumericUpDown();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.nmrcTxtbxY = new LocalComponents.NumericTextbox();
            this.nmrcTxtbxX = new LocalComponents.NumericTextbox();
            this.label34 = new System.Windows.Forms.Label();
            this.nUpDownSize = new System.Windows.Forms.NumericUpDown();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.btnPostOutOfRrangeColor = new System.Windows.Forms.Button();
            this.nmrcUpDwnIndex = new System.Windows.Forms.NumericUpDown();
            this.txtBxScriptFile = new System.Windows.Forms.TextBox();
            this.btnPreOutOfRrangeColor = new System.Windows.Forms.Button();
            this.label30 = new System.Windows.Forms.Label();
            this.btnScriptFile = new System.Windows.Forms.Button();
            this.nmrcTxtbxGreenMin = new LocalComponents.NumericTextbox();
            this.nmrcTxtbxDefault = new LocalComponents.NumericTextbox();
            this.label29 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.btnRangeColor = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.cmbBxSoort = new System.Windows.Forms.ComboBox();
            this.txtBxMax = new LocalComponents.NumericTextbox();
            this.txtBxMin = new LocalComponents.NumericTextbox();
            this.label7 = new System.Windows.Forms.Label();
            this.nmrcTxtbxGreenMax = new LocalComponents.NumericTextbox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbBxControls = new System.Windows.Forms.ComboBox();
            this.txtBxName = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.openScriptFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.groupBox4.SuspendLayout();
            this.grpGauge.SuspendLayout();
            this.grpBxNeedle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownNeedleSize)).BeginInit();
            this.grpAngle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDwnNumberOfDiv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDwnNumberOfSubDiv)).BeginInit();
            this.groupBox31.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDwnGlossiness)).BeginInit();
            this.grpBxPositie.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownSize)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nmrcUpDwnIndex)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label2);
            this.groupBox4.Controls.Add(this.grpGauge);
            this.groupBox4.Controls.Add(this.grpBxPositie);
            this.groupBox4.Controls.Add(this.groupBox1);
            this.groupBox4.Controls.Add(this.label1);
            this.groupBox4.Controls.Add(this.cmbBxControls);
            this.groupBox4.Controls.Add(this.txtBxName);
            this.groupBox4.Controls.Add(this.btnOK);
            this.groupBox4.Location = new System.Drawing.Point(4, 3);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(618, 368);
            this.groupBox4.TabIndex = 92;
            this.groupBox4.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(11, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(63, 13);
            this.label2.TabIndex = 80;
            this.label2.Text = "Controltype:";
            // 
            // grpGauge
            // 
            this.grpGauge.Controls.Add(this.grpBxNeedle);
            this.grpGauge.Controls.Add(this.grpAngle);
            this.grpGauge.Controls.Add(this.groupBox31);
            this.grpGauge.Location = new System.Drawing.Point(320, 18);
            this.grpGauge.Name = "grpGauge";
            this.grpGauge.Size = new System.Drawing.Size(288, 310);
            this.grpGauge.TabIndex = 79;
            this.grpGauge.TabStop = false;
            this.grpGauge.Text = "Graphics properties";
            // 
            // grpBxNeedle
            // 
            this.grpBxNeedle.Controls.Add(this.label32);
            this.grpBxNeedle.Controls.Add(this.nUpDownNeedleSize);
            this.grpBxNeedle.Controls.Add(this.label31);
            this.grpBxNeedle.Controls.Add(this.cmbBxNeedleType);
            this.grpBxNeedle.Controls.Add(this.label33);
            this.grpBxNeedle.Controls.Add(this.cmbBxNeedleColor);
            this.grpBxNeedle.Controls.Add(this.btnNeedleColor);
            this.grpBxNeedle.Location = new System.Drawing.Point(9, 184);
            this.grpBxNeedle.Name = "grpBxNeedle";
            this.grpBxNeedle.Size = new System.Drawing.Size(131, 121);
            this.grpBxNeedle.TabIndex = 55;
            this.grpBxNeedle.TabStop = false;
            this.grpBxNeedle.Text = "Needle";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(7, 71);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(30, 13);
            this.label32.TabIndex = 59;
            this.label32.Text = "Size:";
            // 
            // nUpDownNeedleSize
            // 
            this.nUpDownNeedleSize.Location = new System.Drawing.Point(42, 69);
            this.nUpDownNeedleSize.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.nUpDownNeedleSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nUpDownNeedleSize.Name = "nUpDownNeedleSize";
            this.nUpDownNeedleSize.Size = new System.Drawing.Size(82, 20);
            this.nUpDownNeedleSize.TabIndex = 58;
            this.nUpDownNeedleSize.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(7, 46);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(34, 13);
            this.label31.TabIndex = 20;
            this.label31.Text = "Type:";
            // 
            // cmbBxNeedleType
            // 
            this.cmbBxNeedleType.FormattingEnabled = true;
            this.cmbBxNeedleType.Items.AddRange(new object[] {
            "Arrow",
            "Needle",
            "3D Needle",
            "Color"});
            this.cmbBxNeedleType.Location = new System.Drawing.Point(42, 42);
            this.cmbBxNeedleType.Name = "cmbBxNeedleType";
            this.cmbBxNeedleType.Size = new System.Drawing.Size(82, 21);
            this.cmbBxNeedleType.TabIndex = 19;
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(6, 20);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(34, 13);
            this.label33.TabIndex = 18;
            this.label33.Text = "Color:";
            // 
            // cmbBxNeedleColor
            // 
            this.cmbBxNeedleColor.FormattingEnabled = true;
            this.cmbBxNeedleColor.Location = new System.Drawing.Point(41, 17);
            this.cmbBxNeedleColor.Name = "cmbBxNeedleColor";
            this.cmbBxNeedleColor.Size = new System.Drawing.Size(83, 21);
            this.cmbBxNeedleColor.TabIndex = 17;
            // 
            // btnNeedleColor
            // 
            this.btnNeedleColor.Location = new System.Drawing.Point(16, 95);
            this.btnNeedleColor.Name = "btnNeedleColor";
            this.btnNeedleColor.Size = new System.Drawing.Size(105, 23);
            this.btnNeedleColor.TabIndex = 16;
            this.btnNeedleColor.Text = "Background color ";
            this.btnNeedleColor.UseVisualStyleBackColor = true;
            this.btnNeedleColor.Click += new System.EventHandler(this.btnNeedleColor_Click);
            // 
            // grpAngle
            // 
            this.grpAngle.Controls.Add(this.label36);
            this.grpAngle.Controls.Add(this.chckBxControlTransparent);
            this.grpAngle.Controls.Add(this.btnScaleRulerColor);
            this.grpAngle.Controls.Add(this.label35);
            this.grpAngle.Controls.Add(this.chckBxShowDigits);
            this.grpAngle.Controls.Add(this.nTxtbxToAngle);
            this.grpAngle.Controls.Add(this.btnDigitalColor);
            this.grpAngle.Controls.Add(this.nTxtbxFromAngle);
            this.grpAngle.Controls.Add(this.nUpDwnNumberOfDiv);
            this.grpAngle.Controls.Add(this.label37);
            this.grpAngle.Controls.Add(this.nUpDwnNumberOfSubDiv);
            this.grpAngle.Controls.Add(this.label38);
            this.grpAngle.Location = new System.Drawing.Point(9, 19);
            this.grpAngle.Name = "grpAngle";
            this.grpAngle.Size = new System.Drawing.Size(272, 159);
            this.grpAngle.TabIndex = 64;
            this.grpAngle.TabStop = false;
            this.grpAngle.Text = "Scale";
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(131, 63);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(52, 13);
            this.label36.TabIndex = 66;
            this.label36.Text = "To angle:";
            // 
            // chckBxControlTransparent
            // 
            this.chckBxControlTransparent.AutoSize = true;
            this.chckBxControlTransparent.Checked = true;
            this.chckBxControlTransparent.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chckBxControlTransparent.Location = new System.Drawing.Point(187, 87);
            this.chckBxControlTransparent.Name = "chckBxControlTransparent";
            this.chckBxControlTransparent.Size = new System.Drawing.Size(50, 17);
            this.chckBxControlTransparent.TabIndex = 72;
            this.chckBxControlTransparent.Text = "Logo";
            this.chckBxControlTransparent.UseVisualStyleBackColor = true;
            // 
            // btnScaleRulerColor
            // 
            this.btnScaleRulerColor.Location = new System.Drawing.Point(17, 111);
            this.btnScaleRulerColor.Name = "btnScaleRulerColor";
            this.btnScaleRulerColor.Size = new System.Drawing.Size(70, 23);
            this.btnScaleRulerColor.TabIndex = 60;
            this.btnScaleRulerColor.Text = "Ruler color ";
            this.btnScaleRulerColor.UseVisualStyleBackColor = true;
            this.btnScaleRulerColor.Click += new System.EventHandler(this.btnScaleRulerColor_Click);
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(13, 63);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(62, 13);
            this.label35.TabIndex = 65;
            this.label35.Text = "From angle:";
            // 
            // chckBxShowDigits
            // 
            this.chckBxShowDigits.AutoSize = true;
            this.chckBxShowDigits.Checked = true;
            this.chckBxShowDigits.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chckBxShowDigits.Location = new System.Drawing.Point(93, 87);
            this.chckBxShowDigits.Name = "chckBxShowDigits";
            this.chckBxShowDigits.Size = new System.Drawing.Size(83, 17);
            this.chckBxShowDigits.TabIndex = 71;
            this.chckBxShowDigits.Text = "Show Value";
            this.chckBxShowDigits.UseVisualStyleBackColor = true;
            // 
            // nTxtbxToAngle
            // 
            this.nTxtbxToAngle.AllowSpace = false;
            this.nTxtbxToAngle.Location = new System.Drawing.Point(192, 59);
            this.nTxtbxToAngle.MaxValue = 0;
            this.nTxtbxToAngle.Name = "nTxtbxToAngle";
            this.nTxtbxToAngle.numberNotation = "en-US";
            this.nTxtbxToAngle.Size = new System.Drawing.Size(39, 20);
            this.nTxtbxToAngle.TabIndex = 8;
            this.nTxtbxToAngle.Text = "405";
            // 
            // btnDigitalColor
            // 
            this.btnDigitalColor.Location = new System.Drawing.Point(16, 83);
            this.btnDigitalColor.Name = "btnDigitalColor";
            this.btnDigitalColor.Size = new System.Drawing.Size(71, 23);
            this.btnDigitalColor.TabIndex = 70;
            this.btnDigitalColor.Text = "Digits color";
            this.btnDigitalColor.UseVisualStyleBackColor = true;
            this.btnDigitalColor.Click += new System.EventHandler(this.btnDigitalColor_Click);
            // 
            // nTxtbxFromAngle
            // 
            this.nTxtbxFromAngle.AllowSpace = false;
            this.nTxtbxFromAngle.Location = new System.Drawing.Point(79, 59);
            this.nTxtbxFromAngle.MaxValue = 0;
            this.nTxtbxFromAngle.Name = "nTxtbxFromAngle";
            this.nTxtbxFromAngle.numberNotation = "en-US";
            this.nTxtbxFromAngle.Size = new System.Drawing.Size(52, 20);
            this.nTxtbxFromAngle.TabIndex = 7;
            this.nTxtbxFromAngle.Text = "135";
            // 
            // nUpDwnNumberOfDiv
            // 
            this.nUpDwnNumberOfDiv.Increment = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.nUpDwnNumberOfDiv.Location = new System.Drawing.Point(159, 14);
            this.nUpDwnNumberOfDiv.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.nUpDwnNumberOfDiv.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.nUpDwnNumberOfDiv.Name = "nUpDwnNumberOfDiv";
            this.nUpDwnNumberOfDiv.Size = new System.Drawing.Size(54, 20);
            this.nUpDwnNumberOfDiv.TabIndex = 65;
            this.nUpDwnNumberOfDiv.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(13, 20);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(102, 13);
            this.label37.TabIndex = 66;
            this.label37.Text = "Number of divisions:";
            // 
            // nUpDwnNumberOfSubDiv
            // 
            this.nUpDwnNumberOfSubDiv.Location = new System.Drawing.Point(159, 35);
            this.nUpDwnNumberOfSubDiv.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nUpDwnNumberOfSubDiv.Name = "nUpDwnNumberOfSubDiv";
            this.nUpDwnNumberOfSubDiv.Size = new System.Drawing.Size(54, 20);
            this.nUpDwnNumberOfSubDiv.TabIndex = 68;
            this.nUpDwnNumberOfSubDiv.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(13, 39);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(119, 13);
            this.label38.TabIndex = 67;
            this.label38.Text = "Number of subdivisions:";
            // 
            // groupBox31
            // 
            this.groupBox31.Controls.Add(this.nUpDwnGlossiness);
            this.groupBox31.Controls.Add(this.chckBxDefaultScale);
            this.groupBox31.Controls.Add(this.label3);
            this.groupBox31.Controls.Add(this.btnRegionColor);
            this.groupBox31.Controls.Add(this.btnRimColor);
            this.groupBox31.Controls.Add(this.btnScaleNumbersColor);
            this.groupBox31.Location = new System.Drawing.Point(145, 186);
            this.groupBox31.Name = "groupBox31";
            this.groupBox31.Size = new System.Drawing.Size(137, 119);
            this.groupBox31.TabIndex = 63;
            this.groupBox31.TabStop = false;
            this.groupBox31.Text = "Main region";
            // 
            // nUpDwnGlossiness
            // 
            this.nUpDwnGlossiness.Location = new System.Drawing.Point(97, 93);
            this.nUpDwnGlossiness.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nUpDwnGlossiness.Name = "nUpDwnGlossiness";
            this.nUpDwnGlossiness.Size = new System.Drawing.Size(34, 20);
            this.nUpDwnGlossiness.TabIndex = 74;
            this.nUpDwnGlossiness.Value = new decimal(new int[] {
            25,
            0,
            0,
            0});
            // 
            // chckBxDefaultScale
            // 
            this.chckBxDefaultScale.AutoSize = true;
            this.chckBxDefaultScale.Checked = true;
            this.chckBxDefaultScale.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chckBxDefaultScale.Location = new System.Drawing.Point(69, 76);
            this.chckBxDefaultScale.Name = "chckBxDefaultScale";
            this.chckBxDefaultScale.Size = new System.Drawing.Size(69, 17);
            this.chckBxDefaultScale.TabIndex = 61;
            this.chckBxDefaultScale.Text = "Show rim";
            this.chckBxDefaultScale.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 99);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(87, 13);
            this.label3.TabIndex = 73;
            this.label3.Text = "GlossinessAlpha ";
            // 
            // btnRegionColor
            // 
            this.btnRegionColor.Location = new System.Drawing.Point(7, 21);
            this.btnRegionColor.Name = "btnRegionColor";
            this.btnRegionColor.Size = new System.Drawing.Size(85, 23);
            this.btnRegionColor.TabIndex = 61;
            this.btnRegionColor.Text = "Region Color ";
            this.btnRegionColor.UseVisualStyleBackColor = true;
            this.btnRegionColor.Click += new System.EventHandler(this.btnRegionColor_Click);
            // 
            // btnRimColor
            // 
            this.btnRimColor.Location = new System.Drawing.Point(7, 73);
            this.btnRimColor.Name = "btnRimColor";
            this.btnRimColor.Size = new System.Drawing.Size(59, 23);
            this.btnRimColor.TabIndex = 69;
            this.btnRimColor.Text = "Rim color ";
            this.btnRimColor.UseVisualStyleBackColor = true;
            this.btnRimColor.Click += new System.EventHandler(this.btnRimColor_Click);
            // 
            // btnScaleNumbersColor
            // 
            this.btnScaleNumbersColor.Location = new System.Drawing.Point(7, 47);
            this.btnScaleNumbersColor.Name = "btnScaleNumbersColor";
            this.btnScaleNumbersColor.Size = new System.Drawing.Size(70, 23);
            this.btnScaleNumbersColor.TabIndex = 58;
            this.btnScaleNumbersColor.Text = "Font color ";
            this.btnScaleNumbersColor.UseVisualStyleBackColor = true;
            this.btnScaleNumbersColor.Click += new System.EventHandler(this.btnScaleNumbersColor_Click);
            // 
            // grpBxPositie
            // 
            this.grpBxPositie.Controls.Add(this.label9);
            this.grpBxPositie.Controls.Add(this.nUpDownHeight);
            this.grpBxPositie.Controls.Add(this.label18);
            this.grpBxPositie.Controls.Add(this.label17);
            this.grpBxPositie.Controls.Add(this.nmrcTxtbxY);
            this.grpBxPositie.Controls.Add(this.nmrcTxtbxX);
            this.grpBxPositie.Controls.Add(this.label34);
            this.grpBxPositie.Controls.Add(this.nUpDownSize);
            this.grpBxPositie.Location = new System.Drawing.Point(15, 256);
            this.grpBxPositie.Name = "grpBxPositie";
            this.grpBxPositie.Size = new System.Drawing.Size(286, 72);
            this.grpBxPositie.TabIndex = 78;
            this.grpBxPositie.TabStop = false;
            this.grpBxPositie.Text = "Dimensions";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(147, 48);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(41, 13);
            this.label9.TabIndex = 64;
            this.label9.Text = "Height:";
            // 
            // nUpDownHeight
            // 
            this.nUpDownHeight.Location = new System.Drawing.Point(189, 45);
            this.nUpDownHeight.Maximum = new decimal(new int[] {
            1500,
            0,
            0,
            0});
            this.nUpDownHeight.Name = "nUpDownHeight";
            this.nUpDownHeight.Size = new System.Drawing.Size(91, 20);
            this.nUpDownHeight.TabIndex = 63;
            this.nUpDownHeight.Value = new decimal(new int[] {
            150,
            0,
            0,
            0});
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(12, 22);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(17, 13);
            this.label18.TabIndex = 13;
            this.label18.Text = "X:";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(95, 20);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(17, 13);
            this.label17.TabIndex = 12;
            this.label17.Text = "Y:";
            // 
            // nmrcTxtbxY
            // 
            this.nmrcTxtbxY.AllowSpace = false;
            this.nmrcTxtbxY.Location = new System.Drawing.Point(117, 17);
            this.nmrcTxtbxY.MaxValue = 0;
            this.nmrcTxtbxY.Name = "nmrcTxtbxY";
            this.nmrcTxtbxY.numberNotation = "en-US";
            this.nmrcTxtbxY.Size = new System.Drawing.Size(57, 20);
            this.nmrcTxtbxY.TabIndex = 7;
            // 
            // nmrcTxtbxX
            // 
            this.nmrcTxtbxX.AllowSpace = false;
            this.nmrcTxtbxX.Location = new System.Drawing.Point(31, 18);
            this.nmrcTxtbxX.MaxValue = 0;
            this.nmrcTxtbxX.Name = "nmrcTxtbxX";
            this.nmrcTxtbxX.numberNotation = "en-US";
            this.nmrcTxtbxX.Size = new System.Drawing.Size(57, 20);
            this.nmrcTxtbxX.TabIndex = 6;
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(12, 48);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(28, 13);
            this.label34.TabIndex = 62;
            this.label34.Text = "size:";
            // 
            // nUpDownSize
            // 
            this.nUpDownSize.Location = new System.Drawing.Point(41, 45);
            this.nUpDownSize.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.nUpDownSize.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nUpDownSize.Name = "nUpDownSize";
            this.nUpDownSize.Size = new System.Drawing.Size(91, 20);
            this.nUpDownSize.TabIndex = 61;
            this.nUpDownSize.Value = new decimal(new int[] {
            150,
            0,
            0,
            0});
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.btnPostOutOfRrangeColor);
            this.groupBox1.Controls.Add(this.nmrcUpDwnIndex);
            this.groupBox1.Controls.Add(this.txtBxScriptFile);
            this.groupBox1.Controls.Add(this.btnPreOutOfRrangeColor);
            this.groupBox1.Controls.Add(this.label30);
            this.groupBox1.Controls.Add(this.btnScriptFile);
            this.groupBox1.Controls.Add(this.nmrcTxtbxGreenMin);
            this.groupBox1.Controls.Add(this.nmrcTxtbxDefault);
            this.groupBox1.Controls.Add(this.label29);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.btnRangeColor);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.cmbBxSoort);
            this.groupBox1.Controls.Add(this.txtBxMax);
            this.groupBox1.Controls.Add(this.txtBxMin);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.nmrcTxtbxGreenMax);
            this.groupBox1.Location = new System.Drawing.Point(13, 61);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(288, 191);
            this.groupBox1.TabIndex = 77;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Values";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(198, 19);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(36, 13);
            this.label8.TabIndex = 108;
            this.label8.Text = "Index:";
            // 
            // btnPostOutOfRrangeColor
            // 
            this.btnPostOutOfRrangeColor.Location = new System.Drawing.Point(192, 38);
            this.btnPostOutOfRrangeColor.Name = "btnPostOutOfRrangeColor";
            this.btnPostOutOfRrangeColor.Size = new System.Drawing.Size(93, 23);
            this.btnPostOutOfRrangeColor.TabIndex = 59;
            this.btnPostOutOfRrangeColor.Text = "Post range color ";
            this.btnPostOutOfRrangeColor.UseVisualStyleBackColor = true;
            this.btnPostOutOfRrangeColor.Click += new System.EventHandler(this.btnOutOfRrangeColor_Click);
            // 
            // nmrcUpDwnIndex
            // 
            this.nmrcUpDwnIndex.Location = new System.Drawing.Point(236, 16);
            this.nmrcUpDwnIndex.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.nmrcUpDwnIndex.Name = "nmrcUpDwnIndex";
            this.nmrcUpDwnIndex.Size = new System.Drawing.Size(41, 20);
            this.nmrcUpDwnIndex.TabIndex = 107;
            // 
            // txtBxScriptFile
            // 
            this.txtBxScriptFile.Location = new System.Drawing.Point(89, 138);
            this.txtBxScriptFile.Name = "txtBxScriptFile";
            this.txtBxScriptFile.Size = new System.Drawing.Size(193, 20);
            this.txtBxScriptFile.TabIndex = 106;
            // 
            // btnPreOutOfRrangeColor
            // 
            this.btnPreOutOfRrangeColor.Location = new System.Drawing.Point(193, 110);
            this.btnPreOutOfRrangeColor.Name = "btnPreOutOfRrangeColor";
            this.btnPreOutOfRrangeColor.Size = new System.Drawing.Size(93, 23);
            this.btnPreOutOfRrangeColor.TabIndex = 60;
            this.btnPreOutOfRrangeColor.Text = "Pre range color ";
            this.btnPreOutOfRrangeColor.UseVisualStyleBackColor = true;
            this.btnPreOutOfRrangeColor.Click += new System.EventHandler(this.btnColorBackground_Click);
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(11, 93);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(61, 13);
            this.label30.TabIndex = 104;
            this.label30.Text = "Range min:";
            // 
            // btnScriptFile
            // 
            this.btnScriptFile.Location = new System.Drawing.Point(12, 137);
            this.btnScriptFile.Name = "btnScriptFile";
            this.btnScriptFile.Size = new System.Drawing.Size(60, 23);
            this.btnScriptFile.TabIndex = 105;
            this.btnScriptFile.Text = "Scriptfile";
            this.btnScriptFile.UseVisualStyleBackColor = true;
            this.btnScriptFile.Click += new System.EventHandler(this.btnScriptFile_Click);
            // 
            // nmrcTxtbxGreenMin
            // 
            this.nmrcTxtbxGreenMin.AllowSpace = false;
            this.nmrcTxtbxGreenMin.Location = new System.Drawing.Point(89, 89);
            this.nmrcTxtbxGreenMin.MaxValue = 0;
            this.nmrcTxtbxGreenMin.Name = "nmrcTxtbxGreenMin";
            this.nmrcTxtbxGreenMin.numberNotation = "en-US";
            this.nmrcTxtbxGreenMin.Size = new System.Drawing.Size(100, 20);
            this.nmrcTxtbxGreenMin.TabIndex = 103;
            // 
            // nmrcTxtbxDefault
            // 
            this.nmrcTxtbxDefault.AllowSpace = false;
            this.nmrcTxtbxDefault.Location = new System.Drawing.Point(89, 113);
            this.nmrcTxtbxDefault.MaxValue = 0;
            this.nmrcTxtbxDefault.Name = "nmrcTxtbxDefault";
            this.nmrcTxtbxDefault.numberNotation = "en-US";
            this.nmrcTxtbxDefault.Size = new System.Drawing.Size(100, 20);
            this.nmrcTxtbxDefault.TabIndex = 101;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(10, 116);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(76, 13);
            this.label29.TabIndex = 102;
            this.label29.Text = "Default value: ";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(11, 20);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(60, 13);
            this.label4.TabIndex = 94;
            this.label4.Text = "Value Max:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(11, 44);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(57, 13);
            this.label5.TabIndex = 97;
            this.label5.Text = "Value Min:";
            // 
            // btnRangeColor
            // 
            this.btnRangeColor.Location = new System.Drawing.Point(193, 83);
            this.btnRangeColor.Name = "btnRangeColor";
            this.btnRangeColor.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnRangeColor.Size = new System.Drawing.Size(82, 23);
            this.btnRangeColor.TabIndex = 55;
            this.btnRangeColor.Text = "Range Color ";
            this.btnRangeColor.UseVisualStyleBackColor = true;
            this.btnRangeColor.Click += new System.EventHandler(this.btnRangeColor_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(11, 167);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(60, 13);
            this.label6.TabIndex = 98;
            this.label6.Text = "Value type:";
            // 
            // cmbBxSoort
            // 
            this.cmbBxSoort.FormattingEnabled = true;
            this.cmbBxSoort.Items.AddRange(new object[] {
            "enum",
            "boolean",
            "value",
            "list",
            "can"});
            this.cmbBxSoort.Location = new System.Drawing.Point(89, 164);
            this.cmbBxSoort.Name = "cmbBxSoort";
            this.cmbBxSoort.Size = new System.Drawing.Size(121, 21);
            this.cmbBxSoort.TabIndex = 96;
            // 
            // txtBxMax
            // 
            this.txtBxMax.AllowSpace = false;
            this.txtBxMax.Location = new System.Drawing.Point(89, 16);
            this.txtBxMax.MaxValue = 0;
            this.txtBxMax.Name = "txtBxMax";
            this.txtBxMax.numberNotation = "en-US";
            this.txtBxMax.Size = new System.Drawing.Size(100, 20);
            this.txtBxMax.TabIndex = 91;
            // 
            // txtBxMin
            // 
            this.txtBxMin.AllowSpace = false;
            this.txtBxMin.Location = new System.Drawing.Point(89, 41);
            this.txtBxMin.MaxValue = 0;
            this.txtBxMin.Name = "txtBxMin";
            this.txtBxMin.numberNotation = "en-US";
            this.txtBxMin.Size = new System.Drawing.Size(100, 20);
            this.txtBxMin.TabIndex = 92;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(11, 69);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(64, 13);
            this.label7.TabIndex = 99;
            this.label7.Text = "Range max:";
            // 
            // nmrcTxtbxGreenMax
            // 
            this.nmrcTxtbxGreenMax.AllowSpace = false;
            this.nmrcTxtbxGreenMax.Location = new System.Drawing.Point(89, 65);
            this.nmrcTxtbxGreenMax.MaxValue = 0;
            this.nmrcTxtbxGreenMax.Name = "nmrcTxtbxGreenMax";
            this.nmrcTxtbxGreenMax.numberNotation = "en-US";
            this.nmrcTxtbxGreenMax.Size = new System.Drawing.Size(100, 20);
            this.nmrcTxtbxGreenMax.TabIndex = 93;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 76;
            this.label1.Text = "Name:";
            // 
            // cmbBxControls
            // 
            this.cmbBxControls.FormattingEnabled = true;
            this.cmbBxControls.Location = new System.Drawing.Point(79, 13);
            this.cmbBxControls.Name = "cmbBxControls";
            this.cmbBxControls.Size = new System.Drawing.Size(222, 21);
            this.cmbBxControls.TabIndex = 75;
            this.cmbBxControls.SelectedIndexChanged += new System.EventHandler(this.cmbBxControls_SelectedIndexChanged);
            // 
            // txtBxName
            // 
            this.txtBxName.Location = new System.Drawing.Point(79, 37);
            this.txtBxName.Name = "txtBxName";
            this.txtBxName.Size = new System.Drawing.Size(223, 20);
            this.txtBxName.TabIndex = 74;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(533, 334);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 73;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // colorDialog
            // 
            this.colorDialog.Color = System.Drawing.Color.White;
            this.colorDialog.SolidColorOnly = true;
            // 
            // openScriptFileDialog
            // 
            this.openScriptFileDialog.DefaultExt = "*.lua";
            this.openScriptFileDialog.FileName = "openFileDialog1";
            // 
            // ParameterBlock
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox4);
            this.Name = "ParameterBlock";
            this.Size = new System.Drawing.Size(631, 378);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.grpGauge.ResumeLayout(false);
            this.grpBxNeedle.ResumeLayout(false);
            this.grpBxNeedle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownNeedleSize)).EndInit();
            this.grpAngle.ResumeLayout(false);
            this.grpAngle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDwnNumberOfDiv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDwnNumberOfSubDiv)).EndInit();
            this.groupBox31.ResumeLayout(false);
            this.groupBox31.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDwnGlossiness)).EndInit();
            this.grpBxPositie.ResumeLayout(false);
            this.grpBxPositie.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownSize)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nmrcUpDwnIndex)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Outer frame holding every other control of this block.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.CheckBox chckBxControlTransparent;
        private System.Windows.Forms.CheckBox chckBxShowDigits;
        private System.Windows.Forms.Button  btnDigitalColor;
        private System.Windows.Forms.Button btnRimColor;
        private System.Windows.Forms.NumericUpDown nUpDwnNumberOfSubDiv;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.NumericUpDown nUpDwnNumberOfDiv;
        private System.Windows.Forms.GroupBox grpAngle;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Label label35;
        private LocalComponents.NumericTextbox nTxtbxToAngle;
        private LocalComponents.NumericTextbox nTxtbxFromAngle;
        private System.Windows.Forms.GroupBox groupBox31;
        private System.Windows.Forms.CheckBox chckBxDefaultScale;
        private System.Windows.Forms.Button btnScaleRulerColor;
        private System.Windows.Forms.Button btnPostOutOfRrangeColor;
        private System.Windows.Forms.Button btnScaleNumbersColor;
        private System.Windows.Forms.Button btnRangeColor;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.NumericUpDown nUpDownSize;
        private System.Windows.Forms.Button btnPreOutOfRrangeColor;
        private System.Windows.Forms.GroupBox grpBxNeedle;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.NumericUpDown nUpDownNeedleSize;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.ComboBox cmbBxNeedleType;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.ComboBox cmbBxNeedleColor;
        private System.Windows.Forms.Button btnNeedleColor;
        /// <summary>
        /// OK button, whose Click runs Save.
        /// </summary>
        private System.Windows.Forms.Button btnOK;
        /// <summary>
        /// Single color dialog shared by all color buttons, limited to solid colors.
        /// </summary>
        private System.Windows.Forms.ColorDialog colorDialog;
        private System.Windows.Forms.TextBox txtBxName;
        /// <summary>
        /// Control-type list, bound to ParameterItemList in the constructor.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbBxControls;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label30;
        private LocalComponents.NumericTextbox nmrcTxtbxGreenMin;
        private LocalComponents.NumericTextbox nmrcTxtbxDefault;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        /// <summary>
        /// Value type box offering enum, boolean, value, list and can. Save stores its text as
        /// idUnit.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbBxSoort;
        private LocalComponents.NumericTextbox txtBxMax;
        private LocalComponents.NumericTextbox txtBxMin;
        private System.Windows.Forms.Label label7;
        private LocalComponents.NumericTextbox nmrcTxtbxGreenMax;
        private System.Windows.Forms.GroupBox grpBxPositie;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label17;
        /// <summary>
        /// Position boxes. Init and Save pair nmrcTxtbxX with Y and nmrcTxtbxY with X.
        /// </summary>
        private LocalComponents.NumericTextbox nmrcTxtbxY;
        private LocalComponents.NumericTextbox nmrcTxtbxX;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox grpGauge;
        private System.Windows.Forms.Button btnScriptFile;
        private System.Windows.Forms.TextBox txtBxScriptFile;
        /// <summary>
        /// Script picker, whose chosen path ends up in txtBxScriptFile with forward slashes.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog openScriptFileDialog;
        private System.Windows.Forms.Button btnRegionColor;
        private System.Windows.Forms.NumericUpDown nUpDwnGlossiness;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label8;
        /// <summary>
        /// Index box whose range the constructor sets from the parameter.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nmrcUpDwnIndex;
        private System.Windows.Forms.NumericUpDown nUpDownHeight;
        private System.Windows.Forms.Label label9;
        #endregion
    }
}
