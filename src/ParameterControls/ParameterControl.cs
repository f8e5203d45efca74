/*
 * Shows one Parameter in a small WinForms panel and writes user input back to it. Init chooses
 * between a text box, combo box, trackbar and a check box or button from the parameter's idUnit
 * and flags, then lays them out and colours the panel. Setting the parameter property subscribes
 * to the parameter's events before calling Init, and those events push new values into the child
 * controls and recolour the panel through SetColor. With DefaultControl true, size, position and
 * colours come from the ParameterComponent found under this control's Id, and mouse-up writes them
 * back. Otherwise position is kept on the parameter itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;
using Diagnose;

namespace ParameterControls
{
    public class ParameterControl : UserControl
    {
        /// <summary>
        /// strId is the key for finding this control's ParameterComponent and for building its
        /// popup menu. InitControl also stores this object in Tag.
        /// </summary>
        public readonly Base.IdBase Id = new Base.IdBase(new Guid("469551B0-9708-4AE0-8894-37CAC3F50ED3"));
        /// <summary>
        /// Set in InitControl and used with culture by the TryParse calls. It allows a sign, a
        /// decimal point and surrounding white space, but no group separators or exponent.
        /// </summary>
        NumberStyles styles;
        /// <summary>
        /// A fixed culture, so parsing and formatting use '.' as the decimal separator whatever the
        /// machine's culture is. For example, "12.5" parses to 12.5.
        /// </summary>
        CultureInfo culture = new CultureInfo("en-US");
        Parameter _parameter;

        /// <summary>
        /// The last width and height after clamping in the resize handler.
        /// </summary>
        int oldWidth;
        int oldHeight;

        /// <summary>
        /// Read by OnPaintBackground. Every look-changing setter raises it so the cached background
        /// bitmap is rebuilt on the next paint.
        /// </summary>
        bool requiresRedraw;
        bool showBackground;

        Color dialColor = Color.Honeydew;
        Color rimColor = Color.AntiqueWhite;

        /// <summary>
        /// Takes whatever is assigned through the BackgroundImage override, in place of the base
        /// property.
        /// </summary>
        Image logo;
        /// <summary>
        /// The cached background bitmap and the rectangle it is drawn into, both rebuilt together
        /// in OnPaintBackground.
        /// </summary>
        Image backgroundImg;
        Rectangle rectImg;
        
        /// <summary>
        /// When false, moving a non-default control asks before saving its new position.
        /// </summary>
        public bool SavePos = true;
        /// <summary>
        /// Read in Init to decide whether an out parameter shows the Clear button, so it must be
        /// set before the parameter is assigned.
        /// </summary>
        public bool Expert;
        private ParameterComponent pc = null;
        /// <summary>
        /// Stays true for the constructor that takes a parameter. The parameterless constructor
        /// sets it to false.
        /// </summary>
        bool _DefaultControl = true;

        private System.ComponentModel.IContainer components;
        private TrackBar trackBar1;
        private ComboBox comboBox1;
        private Button btnClear;
        private CheckBox checkBox1;
        private Label label2;
        private TextBox textBox1;
        private Label label1;

        public bool DefaultControl {
            get { return _DefaultControl; }
            set { _DefaultControl = value; }
        }
        /// <summary>
        /// With this constructor DefaultControl is false and custom painting is not switched on. A
        /// parameter can be given later through the parameter property.
        /// </summary>
        public ParameterControl()
        {
            InitializeComponent();
            _DefaultControl = false;
            InitControl(false);
        }

        /// <summary>
        /// Leaves DefaultControl true, so Init takes geometry and colours from the matching
        /// ParameterComponent when one is found.
        /// </summary>
        public ParameterControl(Parameter pm)
        {
            InitializeComponent();
            // InitControl runs before _parameter is assigned; it does not read the parameter, so
            // the order is harmless. The parameter property subscribes, adds the popup menu and
            // then calls Init(pm), which relies on those subscriptions.
            InitControl(true);
            parameter = pm;
        }

        /// <summary>
        /// The getter returns null and the base image is cleared, so base painting never draws the
        /// assigned picture. The value is kept in logo instead.
        /// </summary>
        public override Image BackgroundImage
        {
            get { return null; }
            set
            {
                logo = value;
                base.BackgroundImage = null;
                requiresRedraw = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Fill colour of the background, drawn at alpha 120 and only while ShowBackground is set.
        /// </summary>
        [System.ComponentModel.Category("Look")]
        [Description("DailColor")]
        public Color DailColor
        {
            get { return dialColor; }
            set
            {
                dialColor = value;
                requiresRedraw = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Border colour, drawn twice: once as a translucent border at alpha 100, once as an opaque
        /// one-pixel line.
        /// </summary>
        [System.ComponentModel.Category("Look")]
        [Description("Rimcolor")]
        public Color RimColor
        {
            get { return rimColor; }
            set
            {
                rimColor = value;
                requiresRedraw = true;
                Invalidate();
            }
        }

        /// <summary>
        /// When true, OnPaintBackground fills the whole panel with the dial colour before drawing
        /// the rim.
        /// </summary>
        [System.ComponentModel.Category("Look")]
        [DefaultValue(true)]
        [Description("Show default background")]
        public bool ShowBackground
        {
            get { return showBackground; }
            set 
            { 
                showBackground = value;
                requiresRedraw = true;
                Invalidate();
            }
        }
        /// <summary>
        /// Lays out the child controls for the given parameter and may run again on the same panel,
        /// as the component-change handler does. With null, only the stored parameter is cleared
        /// and nothing else changes.
        /// </summary>
        public void Init(Parameter SelectedParameter)
        {
			_parameter = SelectedParameter; 
            if (_parameter != null)
            {
                // Eerst component kiezen
                _parameter.FindParameterComponent(Id.strId, 0);
                // UpdateParam runs only for default controls. A non-default control keeps its own
                // geometry.
                pc = _parameter.FindParameterComponent(Id.strId, 0) as ParameterComponent;
                if (pc != null)
                {
                    if (_DefaultControl)
                    {
                        UpdateParam(pc);
                    }
                }

                
				// label1 shows the parameter's unit text.
				label1.Text = _parameter.Eenheid;

                // Non-default panels label the parameter with an " in" or " out" suffix. The Clear
                // button appears only for out parameters in Expert mode, and when it is hidden the
                // label moves left into its place.
                if (!DefaultControl)
                {
                    if (_parameter.In)
                    {
                        label2.Text = _parameter.info + " in";
                        label2.Left = btnClear.Left;
                    }
                    else
                    {
                        label2.Text = _parameter.info + " out";
                        btnClear.Visible = Expert;
                        if (btnClear.Visible == false)
                        {
                            label2.Left = btnClear.Left;
                        }
                    }
                }
                checkBox1.Text = _parameter.Caption;

                textBox1.Visible = _parameter.ValueVisible;
                label1.Visible = _parameter.ValueVisible;
                label1.Top = textBox1.Top;
                // The unit label sits on the text box row, 2 pixels right of it.
                label1.Left = textBox1.Left + textBox1.Width + 2;

                // With no value shown, the check box moves up into the text box row.
                if (!_parameter.ValueVisible)
                {
                    checkBox1.Top = textBox1.Top;
                }
                else
                {
                    // Enum parameters replace the text box with the combo box in the same spot.
                    // Items are EnumTable objects displayed through their "value" member.
                    if (_parameter.idUnit == "enum")
                    {
                        textBox1.Visible = false;
                        comboBox1.Top = textBox1.Top;
                        comboBox1.Left = textBox1.Left;
                        comboBox1.Width = textBox1.Width;
                        comboBox1.Visible = true;
                        comboBox1.DisplayMember = "value";
                        // Vul de combobox met waarden
                        comboBox1.Items.Clear();
                        foreach (EnumTable t in _parameter.GetTableList(false))
                        {
                            // The list is cleared first, so calling Init again on the same
                            // panel (as the component-change handler does) does not append the
                            // enum entries a second time.
                            comboBox1.Items.Add(t as Object);
                        }
                    }

                    // Master lists bind the combo to pdBaseList, shown by Info. Detail lists stay
                    // empty until ParameterList_ChangedSelectedItem binds them.
                    if (_parameter.idUnit == "list" && _parameter.ParameterList != null)
                    {
						  textBox1.Visible = false;
                        if (!_DefaultControl)
                        {
                            comboBox1.Top = textBox1.Top;
                            comboBox1.Left = textBox1.Left;
                            comboBox1.Width = textBox1.Width;
                        }
						comboBox1.Visible = true;
						switch (_parameter.TypeList)
						{
							case ListType.Master:
                                comboBox1.DisplayMember = "Info";
								comboBox1.DataSource = _parameter.ParameterList.pdBaseList;
								break;
							case ListType.detail:
								_parameter.ParameterList.ChangedSelectedItem += new EventHandler(ParameterList_ChangedSelectedItem);
								break;
						}
                    }

                    // Value tonen
                    if (_parameter.idUnit == "value" || _parameter.idUnit == "can")
                    {
                        // Only output parameters take the current value here. Inputs are filled
                        // later by _parameter_CurrentValueChanged.
                        if (!_parameter.In && true)
                        {
                            textBox1.Text = _parameter.CurrentValue;
                        }
                    }
                }

                // The first true flag among Button, Checkbox and Trackbar decides. A button has
                // AutoCheck off, so a click does not toggle it and checkBox1_MouseClick handles
                // the action. A trackbar takes the check box's place, with its range truncated to
                // int.
                if (_parameter.Button)
                {
                    checkBox1.Appearance = Appearance.Button;
                    checkBox1.AutoCheck = false;
                }
                else if (_parameter.Checkbox)
                {
                    checkBox1.Appearance = Appearance.Normal;
                    checkBox1.AutoCheck = true;
                }
                else if (_parameter.Trackbar)
                {
					checkBox1.Visible = false;
                    trackBar1.Left = checkBox1.Left;
                    trackBar1.Top = checkBox1.Top;
                    trackBar1.Width = textBox1.Width;
                    trackBar1.Maximum = (int)_parameter.maxValue;
                    trackBar1.Minimum = (int)_parameter.minValue;
                    trackBar1.Visible = true;
                    trackBar1.ValueChanged += new EventHandler(trackBar1_ValueChanged); ;
                }
                else
                {
                    checkBox1.Visible = false;
                }
                // Non-default panels shrink by one text box height when a row is unused, and again
                // when every input is hidden. With the designer sizes (panel 70, text box 20),
                // that gives 50 or 30.
                if (checkBox1.Visible == false || (textBox1.Visible == false && comboBox1.Visible == false && trackBar1.Visible == false))
                {
                    if (!_DefaultControl)
                    {
                        this.Height -= textBox1.Height;
                    }
                }
                if (checkBox1.Visible == false && textBox1.Visible == false && comboBox1.Visible == false && trackBar1.Visible == false)
                {
                    if (!_DefaultControl)
                    {
                        this.Height -= textBox1.Height;
                    }
                }

                
                // Runs last so the Red, Green and Yellow flags win over any BackColor set by
                // UpdateParam.
                SetColor();
            }
        }

        /// <summary>
        /// The event's sender carries a bool, not the raising object, and that bool shows or hides
        /// the check box.
        /// </summary>
        void _parameter_DoubleClickChange(object sender, EventArgs e)
        {
			bool check = (bool)sender;
			checkBox1.Visible = check;
        }

        void _parameter_ModeChange(object sender, EventArgs e)
        {
            bool blnModeATI = (bool)sender;
        }

        /// <summary>
        /// The sender is the selected master PDBase. The data source is cleared before
        /// DisplayMember changes so the combo rebinds to the new detail list.
        /// </summary>
        void ParameterList_ChangedSelectedItem(object sender, EventArgs e)
        {
            if ((sender as Base.PDBase).DetailList != null)
            {
                comboBox1.DataSource = null;
                comboBox1.DisplayMember = "Info";
                comboBox1.DataSource = (sender as Base.PDBase).DetailList.pdBaseList;
            }
        }
        /// <summary>
        /// Rebuilds the whole layout first. Then, if the changed component belongs to this
        /// control's Id and this is a default control, the component is adopted and its geometry
        /// and colours are applied.
        /// </summary>
        void _parameter_ParameterComponentChange(object sender, EventArgs e)
        {
            if (_parameter != null)
            {
                Init(_parameter);
            }
            ParameterComponent pm = sender as ParameterComponent;
            if (pm != null)
            {
                if (pm.ControlId == Id.strId && DefaultControl)
                {
                    pc = pm;
                    UpdateParam(pc);
                }
            }
        }

        /// <summary>
        /// With manipulate true, turns on user painting, double buffering and a transparent back
        /// colour, and hooks the resize clamp. The Id and number styles are set in both cases.
        /// </summary>
        void InitControl(bool manipulate)
        {
            this.Tag = Id;
            styles = NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint;

            if (manipulate)
            {   
                this.ResizeRedraw = true;
                this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
                this.SetStyle(ControlStyles.ResizeRedraw, false);
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                this.SetStyle(ControlStyles.UserPaint, true);
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                this.BackColor = Color.Transparent;

                this.Resize += new EventHandler(ParameterControl_Resize);
                requiresRedraw = true;
            }
        }

        /// <summary>
        /// Keeps the size within 50 to 500 wide and 50 to 850 high. For example, a width of 600
        /// becomes 500. Setting Width here raises Resize again, this time with a value in range, so
        /// nothing changes further.
        /// </summary>
        void ParameterControl_Resize(object sender, EventArgs e)
        {
            if (Width > 500)
            {
                Width = 500;
            }
            if (Width < 50)
            {
                Width = 50;
            }
            if (Height > 850)
            {
                Height = 850;
            }
            if (Height < 50)
            {
                Height = 50;
            }
            if (oldWidth != Width)
            {
                oldWidth = Width;
            }
            if (oldHeight != Height)
            {
                oldHeight = Height;
            }
            requiresRedraw = true;
        }

        /// <summary>
        /// Copies geometry and colours from the component. Top comes from X and Left from Y,
        /// matching ParameterControl_MouseUp, which writes X from Top and Y from Left, so a
        /// save-and-restore round trip keeps the position.
        /// </summary>
        void UpdateParam(ParameterComponent pc)
        {
            if (pc != null)
            {
                label2.Text = pc.Name;
                label2.Left = 0;
                label2.Top = 0;
                
                // Positie
                this.Width = pc.ControlSize;
                this.Height = pc.ControlHeight;
                this.Top = pc.X;
                this.Left = pc.Y;
                // Colors
                if (pc.ControlDefaultScale == true)
                {
                    RimColor = pc.ControlRimColor;
                }
                else
                {
                    RimColor = Color.AntiqueWhite;
                }
                this.BackColor = pc.ControlScaleColor;
                this.ForeColor = pc.ControlScaleNumbersColor;

                requiresRedraw = true;
                Invalidate();
            }
        }

        /// <summary>
        /// The flags are checked in the order Red, Green, Yellow, so the last true one sets the
        /// colour: Red plus Yellow gives LightGoldenrodYellow. Boolean parameters also get a
        /// contrasting fore colour. With no flag set, BackColor stays as it was. With no parameter,
        /// it turns LightCoral.
        /// </summary>
        void SetColor()
        {
            if (_parameter != null)
            {
                if (_parameter.Red)
                {
                    this.BackColor = Color.LightCoral;
                    if (_parameter.idUnit == "boolean")
                    {
                        this.ForeColor = Color.White;
                    }
                }
                if (_parameter.Green)
                {
                    this.BackColor = Color.LightGreen;
                    if (_parameter.idUnit == "boolean")
                    {
                        this.ForeColor = Color.White;
                    }
                }
                if (_parameter.Yellow)
                {
                    this.BackColor = Color.LightGoldenrodYellow;
                    if (_parameter.idUnit == "boolean")
                    {
                        this.ForeColor = Color.Red;
                    }
                }
            }
            else
            {
                this.BackColor = Color.LightCoral;

            }
        }

		/// <summary>
		/// A binding-convert handler. For output value or can parameters converting to string, it
		/// turns commas into points, so "3,5" becomes "3.5". Null values and other target types
		/// pass through unchanged.
		/// </summary>
		void NLToUSString(Object sender, ConvertEventArgs cevent)
		{
            if (_parameter != null)
            {
                // Switch between the two cultures.
                if (_parameter.idUnit == "value" || _parameter.idUnit == "can")
                {
                    if (!_parameter.In)
                    {
                        if (cevent.Value == null)
                            return;

                        if (cevent.DesiredType != typeof(string))
                            return;
                        // Is het ingestelde scheidingsteken een komma, vervang deze dan 
                        // door een punt.
                        cevent.Value = ((string)cevent.Value).Replace(',', '.');
                    }
                }
            }
        }
        #region Binding


        /// <summary>
        /// Assigning null skips the subscriptions but still calls Init, which then only clears the
        /// stored parameter.
        /// </summary>
        public Parameter parameter
        {
            get { return _parameter; }
            set
            {
                // A control made without a parameter gets its events, tooltip and popup menu here,
                // as one made with it does.
                if (value != null)
                {
                    _parameter = value;
                    _parameter.DoubleClickChange += new EventHandler(_parameter_DoubleClickChange);
                    _parameter.ModeChange += new EventHandler(_parameter_ModeChange);

                    // The tooltip shows the parameter's Location text.
                    _parameter.toolTip1.SetToolTip(this, _parameter.Location);

                    // A new popup menu is built from the parameter and this control's Id on each
                    // non-null assignment.
                    ParameterPopupMenu PPM = new ParameterPopupMenu(_parameter, this.Id.strId);
                    this.ContextMenu = PPM.PmMenu;
                    _parameter.ParameterComponentChange += new EventHandler(_parameter_ParameterComponentChange);
                    _parameter.CurrentValueChanged += new EventHandler(_parameter_CurrentValueChanged);
                    _parameter.CurrentBlnValueChanged += new EventHandler(_parameter_CurrentBlnValueChanged);
                }
                Init(value);
            }

        }
        #endregion

		/// <summary>
		/// Only check-box-style panels for IsLabjack input parameters mirror blnValue into the
		/// check box. The panel is recoloured in every case.
		/// </summary>
		void _parameter_CurrentBlnValueChanged(object sender, EventArgs e)
		{
			if (checkBox1.Appearance == Appearance.Normal)
			{
				if (_parameter.IsLabjack)
				{
					if (_parameter.In)
					{
                        checkBox1.Checked = _parameter.blnValue;
					}
				}
			}
            SetColor();
		}


		/// <summary>
		/// For value and can parameters the text box shows CurrentValue. If parsing fails, TryParse
		/// leaves val at 0.
		/// </summary>
		void _parameter_CurrentValueChanged(object sender, EventArgs e)
		{
			if (_parameter.idUnit == "value" || _parameter.idUnit == "can")
			{
				if (textBox1.Text.Trim() == "")
				{
					textBox1.Text = "0";
				}
				textBox1.Text = _parameter.CurrentValue;
                double val = 0;
				double.TryParse(_parameter.CurrentValue, styles, culture, out val);

                if (trackBar1.Visible)
                {
                    // The value parsed above is truncated toward zero and then clamped to the
                    // range, so a value such as "12.5" shows as 12.
                    int ig = (int)val;

                    // The range is read again on each update so a changed minimum or maximum
                    // applies before clamping. A TrackBar throws when Value falls outside its
                    // range. With range 0..10, "12.5" becomes 12 and then 10.
                    trackBar1.Maximum = (int)_parameter.maxValue;
                    trackBar1.Minimum = (int)_parameter.minValue;

                    if (ig < trackBar1.Minimum)
                    {
                        ig = trackBar1.Minimum;
                    }
                    if (ig > trackBar1.Maximum)
                    {
                        ig = trackBar1.Maximum;
                    }
                    trackBar1.Value = ig;
                }
			}
			// Enum parameters select the matching table entry in the combo and show its text.
			if (_parameter.idUnit == "enum")
			{
				if (_parameter.SelectedEnumTable != null)
				{
					comboBox1.SelectedItem = _parameter.SelectedEnumTable;
					comboBox1.Text = _parameter.SelectedEnumTable.value;
                    double val = 0;
                    double.TryParse(_parameter.CurrentValue, styles, culture, out val);
				}
			}
            SetColor();
		}

		/// <summary>
		/// Runs when the text box is validated. For output value or can parameters it parses the
		/// text as en-US. Text that fails to parse leaves val at 0, and 0 is written.
		/// </summary>
		void handleInput()
		{
			// Value veranderd
			if (_parameter.idUnit == "value" || _parameter.idUnit == "can")
			{
				if (!_parameter.In)
				{
					double val = 0;
					try
					{
						val = double.Parse(textBox1.Text, culture);
					}
					catch (Exception)
					{
					}
					_parameter.Value = val;
					// The text is refilled from the value the parameter keeps, which can differ
					// from what was typed. ToString uses the same en-US culture as the parse.
					textBox1.Text = _parameter.Value.ToString(culture);
					// Non-can parameters also get blnChange. For can parameters with a trackbar,
					// the bar moves only when the value lies inside its range.
					val = _parameter.Value;
                    if (_parameter.idUnit != "can")
                    {
                        _parameter.blnChange = true;
                    }
					if (_parameter.Trackbar && _parameter.idUnit == "can")
					{
						if (val >= trackBar1.Minimum && val <= trackBar1.Maximum)
						{
							trackBar1.Value = (int)val;
						}
					}
				}
				else
				{
					// In parameter LabJack
					if (_parameter.IsLabjack)
					{
						// For IsLabjack input parameters, the typed number is divided by
						// Multiplier unless it is 0. For example, "10" with Multiplier 2 stores 5.
						// A failed parse stores 0.
						double val = 0;
						try
						{
							val = double.Parse(textBox1.Text, culture);

							if (_parameter.Multiplier != 0)
							{
								val /= _parameter.Multiplier;
							}
						}
						catch (Exception)
						{
						}
						_parameter.Value = val;
					}
				}
			}
		}

		private void textBox1_KeyDown(object sender, KeyEventArgs e)
		{
			if (_parameter.Visual)
			{
				switch (e.KeyCode)
				{ 
				}
			}
		}
		
		/// <summary>
		/// Writes the panel's position back after a mouse-up. Default controls update their
		/// component, including size, and save it only when it has a DmObject. Others update the
		/// parameter's X and Y and refresh the tooltip. They save directly when SavePos is set, or
		/// after a Yes in the prompt.
		/// </summary>
		private void ParameterControl_MouseUp(object sender, MouseEventArgs e)
		{
            if (_parameter != null)
            {
                if (DefaultControl)
                {
                    if (pc != null)
                    {
                        // Positie
                        pc.X = this.Top;
                        pc.Y = this.Left;
                        pc.ControlSize = this.Width;
                        pc.ControlHeight = this.Height;

                        if (pc.DmObject != null)
                        {
                            pc.Save();
                        }
                    }
                }
                else//_DefaultControl == false
                {
                    // Positie
                    _parameter.X = this.Top;
                    _parameter.Y = this.Left;
                    _parameter.toolTip1.SetToolTip(this, _parameter.Location);
                    if (_parameter.DmObject != null)
                    {
                        if (SavePos)
                        {
                            _parameter.Save();
                        }
                        else
                        {
                            if (MessageBox.Show("Save Parameter?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                _parameter.Save();
                            }
                        }
                    }

                }
            }
		}

		private void label2_DoubleClick(object sender, EventArgs e)
		{
			if (_parameter != null)
			{
                if (_parameter.In && _parameter.idUnit!="value" && _parameter.idUnit!="can")
				{
				}
			}
		}

		/// <summary>
		/// Acts only for Visual parameters shown as a button. It sets blnSwitch first. Value and
		/// can parameters take the parsed text (0 on failure), and IsLabjack inputs also get
		/// blnValue set true before Value. Boolean parameters toggle blnValue, and enum parameters
		/// flag blnChange.
		/// </summary>
		private void checkBox1_MouseClick(object sender, MouseEventArgs e)
		{
			if (_parameter != null)
			{
				if (_parameter.Visual)
				{
					if ((sender as CheckBox).Appearance == Appearance.Button)
					{
                        _parameter.blnSwitch = true;
						if (_parameter.idUnit == "value" || _parameter.idUnit == "can")
						{
							double val = 0;
                            double.TryParse(textBox1.Text, styles, culture, out val);
                            if (_parameter.IsLabjack && _parameter.In)
                            {
                                _parameter.blnValue = true;
                            }
							_parameter.Value = val;
						}
						if (_parameter.idUnit == "boolean")
						{
							_parameter.blnValue = !_parameter.blnValue;
						}
						if (_parameter.idUnit == "enum")
						{
							_parameter.blnChange = true;
						}				
						if (_parameter.idUnit=="list")
						{
							switch (_parameter.TypeList)
							{ 
								case ListType.detail:
									break;
								case ListType.Master:
									break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Passes the keystroke to this control's own KeyPress handlers, then rejects everything
		/// except digits, the en-US decimal point, group separator and minus sign, and backspace
		/// (char 8). With en-US this lets '.', ',' and '-' through.
		/// </summary>
		private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
		{
            if (_parameter.idUnit == "value" || _parameter.idUnit == "can")
			{
				base.OnKeyPress(e);
				// Toestaan van alleen cijfers,
				// scheidingsteker van het cultuur-object, 
				// het ingestelde scheidingsteken tussen groepen cijfers,
				// het teken voor negatieve waarden en de toets voor een backspace.
				NumberFormatInfo ni = this.culture.NumberFormat;
				string Decimal = ni.NumberDecimalSeparator;
				string thousand = ni.NumberGroupSeparator;
				string negative = ni.NegativeSign;
                // Spaties worden doorgaans waargenomen als een zogenaamde 'UnbreakableSpace'.
                // Deze wordt door de .Net Cultures wel gebruikt, maar is niet te gebruiken om te 
                // vergelijken met het ingedrukte teken.
                if (thousand == ('\u00A0').ToString())
                {
                    thousand = " ";
                }
				string ch = e.KeyChar.ToString();

				if (!Char.IsDigit(e.KeyChar)
					&& !ch.Equals(Decimal)
					&& !ch.Equals(thousand)
					&& !ch.Equals(negative)
					&& e.KeyChar != (char)8)
				{
					e.Handled = true;
				}
			}
		}

        /// <summary>
        /// Toggles Selected and marks it with a Beige background, or LightGreen when cleared. A
        /// later SetColor call can replace either colour.
        /// </summary>
        private void ParameterControl_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            _parameter.Selected = !_parameter.Selected;
            if (_parameter.Selected == true)
            {
                this.BackColor = Color.Beige;
            }
            else
            {
                this.BackColor = Color.LightGreen;
            }
        }

        /// <summary>
        /// For enum parameters, the chosen EnumTable becomes SelectedEnumTable. blnChange is set
        /// only for IsLabjack outputs with a hidden check box, or for isSpn parameters.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
			if (sender is ComboBox)
			{
				// readonly, sluit waarde de waarde van de labjack weer aan
				if (_parameter.idUnit == "enum")
				{
					EnumTable ef = (EnumTable)(sender as ComboBox).SelectedItem;
					_parameter.SelectedEnumTable = ef;
					if ((_parameter.In == false && _parameter.IsLabjack && checkBox1.Visible == false) || _parameter.isSpn==true)
					{
						_parameter.blnChange = true;
					}				
				}
				else if (_parameter.idUnit == "list")
				{
					// For list parameters, a null item, as seen while the data source is being
					// reset, is ignored. Master lists also pass the selection on to
					// ParameterList.SelectedItem.
					Base.PDBase pdb = (Base.PDBase)(sender as ComboBox).SelectedItem;
					if (pdb != null)
					{
						_parameter.SelectedPdObject = pdb;
						if (_parameter.ParameterList != null)
						{
							switch (_parameter.TypeList)
							{
								case ListType.detail:
									break;
								case ListType.Master:
									_parameter.ParameterList.SelectedItem = pdb;
									break;
							}
						}

					}
				}
			}
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            _parameter.Clear();
        }

        /// <summary>
        /// Writes the bar's position to output value or can parameters and mirrors it in the text
        /// box. The position is a whole number, so the text has no decimal separator. Non-can
        /// parameters also flag blnChange.
        /// </summary>
        private void trackBar1_ValueChanged(object sender, EventArgs e)
        {
            if (_parameter.Visual)
            {
                if (_parameter.idUnit == "value" || _parameter.idUnit == "can")
                {
                    if (!_parameter.In)
                    {
                        TrackBar tb = (TrackBar)sender;
                        double val = tb.Value;
						_parameter.Value = val;
						textBox1.Text = val.ToString();
                        if (_parameter.idUnit != "can")
                        {
                            _parameter.blnChange = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// F1 and F2 open the keyword index of two help files at "ParameterControl". Returning true
        /// consumes the key. All other keys go to the base handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F1)
            {
                System.Windows.Forms.Help.ShowHelp(this, "Transvision.chm",
                System.Windows.Forms.HelpNavigator.KeywordIndex, "ParameterControl");
                return true;
            }
            if (keyData == Keys.F2)
            {
                System.Windows.Forms.Help.ShowHelp(this, "AlrevexComponents.chm",
                System.Windows.Forms.HelpNavigator.KeywordIndex, "ParameterControl");
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// The base paint runs first so transparent regions show the parent. Then the cached bitmap
        /// is drawn over it, and it is rebuilt at the current size only when missing or flagged.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // L make sure we get all the Transparent renders
            base.OnPaintBackground(e);

            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;

            if (backgroundImg == null || requiresRedraw)
            {
                // generate background that imitates the transparent back ground..
                backgroundImg = new Bitmap(this.Width, this.Height);
                Graphics g = Graphics.FromImage(backgroundImg);
                g.SmoothingMode = SmoothingMode.HighQuality;

                rectImg = new Rectangle(0, 0, this.Width, this.Height);
                Brush b;
                if (showBackground)
                {
                    b = new SolidBrush(Color.FromArgb(120, dialColor));
                    g.FillRectangle(b, 0, 0, Width, Height);
                }
                b = new SolidBrush(Color.FromArgb(100, rimColor));
                // The translucent rim's pen width is 3% of the width: a 200-pixel panel gets a
                // 6-pixel rim.
                Pen p = new Pen(b, (float)(Width * 0.03));
                g.DrawRectangle(p, rectImg);
                p = new Pen(rimColor);
                g.DrawRectangle(p, rectImg);

                requiresRedraw = false;
            }
            e.Graphics.DrawImage(backgroundImg, rectImg);
        }

        private void textBox1_Validated(object sender, EventArgs e)
        {
            handleInput();
        }

		/// <summary>
		/// Releases the designer container and both images, only when managed resources are being
		/// disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
				logo.Dispose();
				backgroundImg.Dispose();
			}
			base.Dispose(disposing);
		}

        /// <summary>
        /// Builds the child controls at designer positions, with the trackbar, combo box and Clear
        /// button hidden so that Init decides which ones to show. Event handlers for the children
        /// and the panel are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.btnClear = new System.Windows.Forms.Button();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            this.SuspendLayout();
            // 
            // trackBar1
            // 
            this.trackBar1.Location = new System.Drawing.Point(182, 6);
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Size = new System.Drawing.Size(189, 45);
            this.trackBar1.TabIndex = 21;
            this.trackBar1.Visible = false;
            this.trackBar1.ValueChanged += new System.EventHandler(this.trackBar1_ValueChanged);
            // 
            // comboBox1
            // 
            this.comboBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(8, 83);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(135, 21);
            this.comboBox1.TabIndex = 20;
            this.comboBox1.Visible = false;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(5, 2);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(39, 20);
            this.btnClear.TabIndex = 19;
            this.btnClear.Text = "Clear";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Visible = false;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(5, 47);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(78, 17);
            this.checkBox1.TabIndex = 18;
            this.checkBox1.Text = "UserAction";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.checkBox1_MouseClick);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(48, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(27, 13);
            this.label2.TabIndex = 17;
            this.label2.Text = "Title";
            this.label2.DoubleClick += new System.EventHandler(this.label2_DoubleClick);
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox1.Location = new System.Drawing.Point(8, 23);
            this.textBox1.MaxLength = 20;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(167, 20);
            this.textBox1.TabIndex = 16;
            this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
            this.textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
            this.textBox1.Validated += new System.EventHandler(this.textBox1_Validated);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(93, 51);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(26, 13);
            this.label1.TabIndex = 15;
            this.label1.Text = "Unit";
            // 
            // ParameterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.trackBar1);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label1);
            this.Name = "ParameterControl";
            this.Size = new System.Drawing.Size(220, 70);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ParameterControl_MouseDoubleClick);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ParameterControl_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
