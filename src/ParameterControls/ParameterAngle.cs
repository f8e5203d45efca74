/*
 * Draws a round gauge whose needle follows a parameter's current value, over a cached background
 * of dial, scale labels and coloured range arcs. Painting has two layers: OnPaintBackground
 * rebuilds an off-screen bitmap only when requiresRedraw is set (by most setters, Resize and
 * InitControl) and otherwise reuses it, while OnPaint draws the needle and gloss afresh on every
 * paint. Init subscribes to the parameter's events, a matching component event stores pc, and
 * UpdateParam copies its size, colours, scale and green band into the fields and derives the range
 * angles. Values map to angles linearly between AngleMinimum and AngleMaximum, shifted by
 * offsetAngle and initAngle. In expert mode a mouse release writes position and size back to pc.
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
	/// <summary>
	/// Represents an arc gauge with settable target and threshold angles.
	/// </summary>
	public class ParameterAngle : UserControl
	{
        /// <summary>
        /// Fixed identity of this gauge kind; Id.strId is what component events are filtered on,
        /// what UpdateParameterComponent and the popup menu receive, and the whole object becomes
        /// the control's Tag.
        /// </summary>
        public readonly Base.IdBase Id = new Base.IdBase(new Guid("EBA977E8-E4F6-4F97-9180-E135AC4DA2EE"));
        /// <summary>
        /// Set only by Init with a non-null argument; the parameter event handlers are attached at
        /// that same point, so inside them it is never null.
        /// </summary>
        Parameter _parameter;

        CultureInfo culture = new CultureInfo("en-US");

		//// Needle Styles
        private NeedleTypes needleType;
        int needleWidth = 2;
        NeedleColorEnum needleColor1 ;
        Color needleColor2 = Color.DimGray;
        bool redraw;
        float minValue;
        float maxValue;
        Color rulerColor = Color.Black;
        Color digitalValueColor = Color.Gray;
        Color outOfRangeColor = Color.Red;
        Color preOutOfRangeColor = Color.Red;
        Color rangeColor = Color.Green;
        /// <summary>
        /// Width of the green band as a percent of the value range, from 0 up to but not including
        /// 100; zero suppresses all three coloured arcs in OnPaintBackground.
        /// </summary>
        float threshold;
        Color rimColor = Color.SlateGray;

        /// <summary>
        /// Needle value in scale units; MinValue and MaxValue clamp it when the range shrinks, but
        /// the Value setter itself does not.
        /// </summary>
        float currentValue;
        float recommendedValue;

        /// <summary>
        /// Every later rebuild of the rim brush uses alpha 100; this initial alpha of 120 lasts
        /// only until RimColor, UpdateParam or the first background rebuild replaces it.
        /// </summary>
        Brush RimColorBrush = new SolidBrush(Color.FromArgb(120, Color.SlateGray));

        Color GradientColor = Color.Transparent;

        /// <summary>
        /// Scale start and end in degrees as GDI+ measures them, clockwise from the positive x axis
        /// because y grows downward.
        /// </summary>
        float fromAngle;
        /// <summary>
        /// Start angle of the green band and its sweep in degrees, derived in UpdateParam;
        /// OnPaintBackground clamps them into fromAngle..toAngle and keeps the clamped values.
        /// </summary>
        float FromRangeAngle;
        float RangeAngle;
		/// <summary>
		/// Copied from the recommended value in UpdateParam; when it lies beyond the green band's
		/// end it replaces toAngle as the end of the out-of-range arc.
		/// </summary>
		float restAngle;

		/// <summary>
		/// Added to the needle value before its angle is computed and to the start of each coloured
		/// arc; the scale-change handler resets values above 360 to 0.
		/// </summary>
		float offsetAngle;
		/// <summary>
		/// Extra degrees added only to the coloured arcs, not to the needle or the ticks.
		/// </summary>
		float initAngle;

        bool showBackground = true;
        /// <summary>
        /// Labels show value / divider; MaxValue picks 1, 10, 100 or 1000 from the maximum.
        /// </summary>
        int divider = 1;
        float toAngle = 360;

        string dialText = "";
		Color dialColor = Color.Honeydew;

        int noOfDivisions;
        int noOfSubDivisions;
        /// <summary>
        /// Dial fill with alpha 120; DialColor disposes it before creating the replacement.
        /// </summary>
        Brush backGroundBrush = new SolidBrush(Color.FromArgb(120, Color.Honeydew));
        /// <summary>
        /// Created by the ForeColor setter or lazily by OnPaintBackground; null until one of them
        /// runs.
        /// </summary>
        Brush ForeColorBrush;

        bool enableTransparentBackground;
        /// <summary>
        /// Cached dial background, rebuilt by OnPaintBackground when null or when requiresRedraw is
        /// set; it has the control's size at the time it was built.
        /// </summary>
        Image backgroundImg;

        /// <summary>
        /// Alpha of the white gloss highlight, 0 to 220; Glossiness exposes it as 0 to 100, so the
        /// initial 25 reads back as about 11.4.
        /// </summary>
        float glossinessAlpha = 25;
        /// <summary>
        /// Image passed in through BackgroundImage; OnPaint draws it only when pc exists and its
        /// transparent-scale flag is set.
        /// </summary>
        Image logo;
        /// <summary>
        /// Dial area inside the margins, set on each background rebuild; the cached bitmap and the
        /// arc-style needle are placed in it.
        /// </summary>
        Rectangle rectImg = new Rectangle();
        public ParameterComponent pc;
        /// <summary>
        /// Last sizes the Resize handler made square, used to tell which side was changed.
        /// </summary>
        int oldWidth, oldHeight;

        /// <summary>
        /// Margin offset and inner dial size; Resize sets the margin from the width, and OnPaint
        /// and OnPaintBackground recompute the inner size from it.
        /// </summary>
        int x, y, width, height;
        /// <summary>
        /// Cleared at the end of a background rebuild; while false the cached bitmap is reused, so
        /// a change that does not set it only reaches the needle layer.
        /// </summary>
        bool requiresRedraw;

		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		public ParameterAngle()
		{
			// InitializeComponent runs first because it creates components, which Dispose requires
			// before it releases the cached brushes and bitmap.
			InitializeComponent();

			InitControl();
		}

        /// <summary>
        /// Used when the parameter is known at construction; Init subscribes to it only after the
        /// control's defaults and styles are in place.
        /// </summary>
        public ParameterAngle(Parameter pm)
        {
            InitializeComponent();

            InitControl();
            
            Init(pm);
        }
		#endregion Constructors

		#region Properties

		[Category("Scale")]
		[Description("Mininum value on the scale")]
		[DefaultValue(0)]
		public float MinValue
		{
			get { return this.minValue; }
			set
			{
				// A minimum not strictly below the current maximum is ignored; with the initial
				// maximum of 0 only negative values are accepted until MaxValue is raised.
				if (value < this.maxValue)
				{
					this.minValue = value;
                    if (this.currentValue < this.minValue)
                    {
                        this.currentValue = this.minValue;
                    }
                    requiresRedraw = true;
					Invalidate();
				}
			}
		}

        /// <summary>
        /// The image is kept as the logo and the base image is cleared, so WinForms never paints it
        /// behind the dial; the getter always reports null.
        /// </summary>
        public override Image BackgroundImage
        {
            get
            {
                return null;
            }
            set
            {
                logo = value;
                base.BackgroundImage = null;
                requiresRedraw = true;
                this.Invalidate();
            }
        }

		[Category("Needles")]
		[Description("Needle type")]
		[DefaultValue(NeedleTypes.Arrow)]
		public NeedleTypes NeedleType
		{
			get { return this.needleType; }
			set
			{
				this.needleType = value;
                // Needle settings only change the pointer drawn in OnPaint, yet requiresRedraw
                // also forces the background bitmap to be rebuilt.
                requiresRedraw = true;
                this.Invalidate();
            }
		}

		[Category("Needles")]
		[Description("Needle width")]
		[DefaultValue(0)]
		public int NeedleWidth
		{
			get { return this.needleWidth; }
			set
			{
				this.needleWidth = value;
                requiresRedraw = true;
                this.Invalidate();
            }
		}

		[Category("Needles")]
		[Description("Needle color 1")]
		[DefaultValue(NeedleColorEnum.Gray)]
		public NeedleColorEnum NeedleColor1
		{
			get { return this.needleColor1; }
			set
			{
				this.needleColor1 = value;
                requiresRedraw = true;
                this.Invalidate();
            }
		}

		[Category("Needles")]
		[Description("Needle color 2")]
		public Color NeedleColor2
		{
			get { return this.needleColor2; }
			set
			{
				this.needleColor2 = value;
                requiresRedraw = true;
                this.Invalidate();
            }
		}

		[Category("Scale")]
		[Description("Show default background")]
		[DefaultValue(true)]
		public bool ShowBackground
		{
			get { return this.showBackground; }
			set
			{
				this.showBackground = value;
                requiresRedraw = true;
                this.Invalidate();
            }
		}

		[Description("Redraw control")]
		[DefaultValue(false)]
		public bool RedrawControl
		{
			get { return this.redraw; }
			set
			{
				this.redraw = value;
                requiresRedraw = true;
                this.Invalidate();
			}
		}

		[Category("Scale")]
		[Description("End angle of the scale")]
		[DefaultValue(360f)]
		public float AngleMaximum
		{
			get { return this.toAngle; }
			set
			{
                // Keeps the end angle strictly above the start angle; an equal or smaller end is
                // silently dropped.
                if (value > this.fromAngle)
                {
                    this.toAngle = value;
                    requiresRedraw = true;
                    this.Invalidate();
                }
			}
		}

		[Category("Scale")]
		[Description("Start angle of the scale")]
		[DefaultValue(0f)]
        public float AngleMinimum
		{
            get { return fromAngle; }
			set
			{
                // The start angle must stay below the end angle; otherwise the value is ignored.
                if (value < toAngle)
                {
                    this.fromAngle = value;
                    requiresRedraw = true;
                    this.Invalidate();
                }
			}
		}
		/// <summary>
		/// Gets or sets a value indicating maximum value on the scale
		/// </summary>
		[Category("Scale")]
		[Description("Maximum value on the scale")]
		[DefaultValue(100)]
		public float MaxValue
		{
			get { return this.maxValue; }
			set
			{
				if (value > this.minValue)
				{
					this.maxValue = value;
					// The divider is chosen afresh from the new maximum, and a suffix left by the
					// previous divider is removed before the current one is appended. Example: MaxValue
					// 5000 gives divider 10, so labels show value / 10 and " X 10" is added.
					string oldSuffix = " X " + divider.ToString();
					if(divider>1 && this.dialText.EndsWith(oldSuffix, StringComparison.Ordinal)) this.dialText = this.dialText.Substring(0, this.dialText.Length - oldSuffix.Length);
					divider=1;
					if(this.maxValue>1000)divider=10;
					if(this.maxValue>10000)divider=100;
					if(this.maxValue>100000)divider=1000;
					if(divider>1)	this.dialText = this.dialText + " X "+ divider.ToString();

					// A value above the new maximum is pulled down to it so the needle stays on
					// the scale.
					if (this.currentValue > this.maxValue)
					{
						this.currentValue = this.maxValue;
					}
                    requiresRedraw = true;
                    this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or Sets the Threshold area from the Recommended Value.
		/// </summary>
		[Category("Scale")]
		[Description("Gets or Sets the Threshold area from the Recommended Value. (1-99%)")]
		[DefaultValue(25)]
		public float ThresholdPercent
		{
			get { return this.threshold; }
			set
			{
				// Accepts 0 up to but not including 100; a negative percent or 100 or more leaves
				// the old threshold.
				if (value >= 0.0f && value < 100.0f)
				{
					this.threshold = value;
                    requiresRedraw = true;
                    this.Invalidate();
                }
			}
		}
		/// <summary>
		/// Gets or Sets the Threshold Value from RecommendedValue.
		/// </summary>
		[Category("Scale")]
		[Description("Threshold value from which max angle will be marked.")]
		[DefaultValue(25)]
		public float RecommendedValue
		{
			get { return this.recommendedValue; }
			set
			{
				// Setting this alone moves no arc: only restAngle is drawn, and UpdateParam copies
				// the value into it.
				this.recommendedValue = value;
                requiresRedraw = true;
                this.Invalidate();
            }
		}
		/// <summary>
		/// Gets or sets the current Value diplayed in the dial.
		/// </summary>
		[Category("Scale")]
		[Description("Value where the pointer will point to.")]
		[DefaultValue(0)]
		public float Value
		{
			get { return this.currentValue; }
			set 
			{ 
				// Unlike the other setters this leaves requiresRedraw false, so a value change
				// repaints only the needle layer over the cached background.
				this.currentValue = value;
                this.Invalidate();
			}
		}
		/// <summary>
		/// Gets or sets the Color of the Dial
		/// </summary>
		[Category("Scale")]
		[Description("Background color of the dial")]
		public Color DialColor
		{
			get { return this.dialColor; }
			set
			{
				this.dialColor = value;

                // The previous brush is disposed before it is replaced, so a colour change does
                // not keep the old GDI+ brush alive.
                if (backGroundBrush != null)
                    backGroundBrush.Dispose();

                backGroundBrush = new SolidBrush(Color.FromArgb(120, dialColor));

                requiresRedraw = true;
                this.Invalidate();
            }
		}

		/// <summary>
		/// Gets or sets the ruler Color of the Dial
		/// </summary>
		[Category("Scale")]
		[Description("Ruler color of the dial")]
		public Color RulerColor
		{
			get { return this.rulerColor; }
			set
			{
				this.rulerColor = value;
                requiresRedraw = true;
                this.Invalidate();
            }
		}

		/// <summary>
		/// Gets or sets the Color of the Range area of the Dial (GREEN)
		/// </summary>
		[Category("Scale")]
		[Description("In range color of the dial (green area)")]
		public Color RangeColor
		{
			get { return this.rangeColor; }
			set
			{
				this.rangeColor = value;
                requiresRedraw = true;
                this.Invalidate();
            }
		}

		/// <summary>
		/// Gets or sets the rim Color of the Dial
		/// </summary>
		[Category("Scale")]
		[Description("Rim color of the dial")]
		public Color RimColor
		{
			get { return this.rimColor; }
			set
			{
				this.rimColor = value;
                if (RimColorBrush != null)
                    RimColorBrush.Dispose();

                // Alpha 100 matches the rim brush rebuilt in OnPaintBackground and UpdateParam.
                RimColorBrush = new SolidBrush(Color.FromArgb(100, rimColor));
                requiresRedraw = true;
                this.Invalidate();
            }
		}
		/// <summary>
		/// Gets or sets the Color of the OutOfRange area of the Dial (Red/Yellow)
		/// </summary>
		[Category("Scale")]
		[Description("Out of rangecolor end of the dial (red or yellow area)")]
		public Color OutOfRangeColor
		{
			get { return this.outOfRangeColor; }
			set
			{
				this.outOfRangeColor = value;
                requiresRedraw = true;
                this.Invalidate();
            }
		}

		/// <summary>
		/// Gets or sets the Color of the OutOfRange area of the Dial (Red/Yellow)
		/// </summary>
		[Category("Scale")]
		[Description("Out of rangecolor begin of the dial (red or yellow area)")]
		public Color PreOutOfRangeColor
		{
			get { return this.preOutOfRangeColor; }
			set
			{
				this.preOutOfRangeColor = value;
                requiresRedraw = true;
                this.Invalidate();
            }
		}

		/// <summary>
		/// Gets or sets the Glossiness of the backgound of dial. Range: 0% no Glossiness - 100% Full Glossiness
		/// </summary>
		[Category("Scale")]
		[Description("Glossiness strength. Range: 0-100")]
		[DefaultValue(72)]
		public float Glossiness
		{
			// Converts the stored alpha back to a percent: alpha 88 reads as 40.
			get { return this.glossinessAlpha * 100 / 220; }
			set 
			{ 
                float v=value;
				// Clamps to 0..100, testing the negative case on the original value v; 40 becomes
				// alpha 88.
				if(value>100) value =100;
				if(v<0) value = 0;
				
				glossinessAlpha = value*220/100;
				// Refresh repaints at once; requiresRedraw is not needed because the gloss is part
				// of the needle layer drawn on every paint.
				this.Refresh(); 
			}
		}

		/// <summary>
		/// Gets or Sets the number of Divisions in the dial scale.
		/// </summary>
		[Category("Scale")]
		[Description("Get or Sets the number of Divisions in the dial scale.")]
		[DefaultValue(10)]
		public int NoOfDivisions
		{
			get { return this.noOfDivisions; }
			set
			{
				// Only 2 to 24 divisions are accepted; UpdateParam assigns the field directly and
				// skips this check.
				if (value > 1 && value < 25)
				{
					this.noOfDivisions = value;
                    requiresRedraw = true;
                    this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or Sets the number of Sub Divisions in the scale per Division.
		/// </summary>
		[Category("Scale")]
		[Description("Gets or Sets the number of Sub Divisions in the scale per Division.")]
		[DefaultValue(3)]
		public int NoOfSubDivisions
		{
			get { return this.noOfSubDivisions; }
			set
			{
				// Accepts 1 to 10 sub-divisions; other values are dropped.
				if (value > 0 && value <= 10)
				{
					this.noOfSubDivisions = value;
                    requiresRedraw = true;
                    this.Invalidate();
                }
			}
		}

		/// <summary>
		/// Gets or Sets the DialText that displayed in the pointer dial.
		/// </summary>
		[Category("Scale")]
		[Description("Gets or Sets the Text to be displayed in the dial")]
		public string DialText
		{
			get { return this.dialText; }
			set
			{
				// A divider suffix added by MaxValue is part of dialText, so setting the text
				// afterwards removes that suffix until MaxValue is set again.
				this.dialText = value;
                requiresRedraw = true;
                this.Invalidate();
			}
		}

		/// <summary>
		/// Gets or Sets whether to enable transparency.
		/// </summary>
		[Category("Scale")]
		[Description("Enables or Disables Transparent Background color. Note: Enabling this will reduce the performance and may make the control flicker.")]
		[DefaultValue(false)]
		public bool EnableTransparentBackground
		{
			get { return this.enableTransparentBackground; }
			set
			{
				this.enableTransparentBackground = value;

                // Double buffering is off while the background is transparent and on otherwise;
                // Refresh repaints at once instead of waiting for the next paint message.
                SetStyle(ControlStyles.OptimizedDoubleBuffer, !enableTransparentBackground);
                requiresRedraw = true;
                this.Refresh(); 
			}
		}
		#endregion Properties
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
                // Keeps ForeColorBrush in step with the colour used for the dial text in
                // OnPaintBackground; the scale labels in DrawCalibration build their own brush
                // from ForeColor.
                if (ForeColorBrush != null)
                    ForeColorBrush.Dispose();
                ForeColorBrush = new SolidBrush(ForeColor);
                requiresRedraw = true;
                this.Invalidate();
            }
        }
        /// <summary>
        /// Binds the gauge to a parameter: the four handlers are attached before
        /// UpdateParameterComponent is asked for this gauge's id, and a null parameter leaves the
        /// control unbound. Each call attaches the handlers again, so calling it twice makes every
        /// event run its handler twice.
        /// </summary>
        public void Init(Parameter SelectedParameter)
        {
            if (SelectedParameter != null)
            {
                _parameter = SelectedParameter;
                _parameter.ModeChange += new EventHandler(_parameter_ModeChange);
                _parameter.ParameterComponentChange += new EventHandler(_parameter_ParameterComponentChange);
                _parameter.CurrentValueChanged += new
                    EventHandler(this.SelectedParameter_CurrentValueChanged);
                _parameter.ScaleChanged += new EventHandler(_parameter_ScaleChanged);
                _parameter.UpdateParameterComponent(Id.strId);
                this.offsetAngle = (float)_parameter.ScaleOffset;
                this.initAngle = (float)_parameter.InitGauge;
                // This writes the parameter's own Value, not this control's Value property.
                _parameter.Value = 0;
            }
        }

        void _parameter_ScaleChanged(object sender, EventArgs e)
        {
            // Ignored until a matching component is in pc; the green band is rebuilt from the
            // parameter's Average, minValue and default value, then UpdateParam reapplies
            // everything and recomputes FromRangeAngle and RangeAngle.
            if (pc != null)
            {
                offsetAngle = (float)_parameter.ScaleOffset;
                initAngle = (float)_parameter.InitGauge;
                
                // Offsets beyond a full turn are set to 0 rather than wrapped: 400 becomes 0, not
                // 40.
                if (_parameter.ScaleOffset > 360)
                    this.offsetAngle = 0;

                pc.greenMax = this._parameter.Average;
                pc.greenMin = this._parameter.minValue;
                pc.DefaultValue = _parameter.DefaultValue;
                UpdateParam(pc);
            }
        }

        void _parameter_ModeChange(object sender, EventArgs e)
        {
            // The sender carries a boxed bool and the cast throws if it is anything else; the
            // popup menu is built the first time the flag is true and kept afterwards, even after
            // the flag turns false.
            if ((bool)sender && this.ContextMenu == null)
            {
                ParameterPopupMenu popupMenu = new ParameterPopupMenu(this._parameter, Id.strId);
                this.ContextMenu = popupMenu.PmMenu;
            }
        }

        void _parameter_ParameterComponentChange(object sender, EventArgs e)
        {
            ParameterComponent pCompt = sender as ParameterComponent;
            // Several gauges may listen to one parameter; only a component whose ControlId equals
            // this gauge's id is taken, and it then drives UpdateParam.
            if (pCompt != null && pCompt.ControlId == this.Id.strId)
            {
                pc = pCompt;
                UpdateParam(pc);
            }
        }
		#region InitControl
		/// <summary>
		/// Sets defaults and styles; x and y start at 1 and the inner size at the control size
		/// minus 5 until the first Resize replaces them with width-based margins. UserPaint,
		/// AllPaintingInWmPaint and OptimizedDoubleBuffer route all drawing through
		/// OnPaintBackground and OnPaint. Calling it again attaches the Resize and MouseUp handlers
		/// a second time.
		/// </summary>
		public void InitControl()
		{
            this.Tag = Id;
            this.ResizeRedraw = true;
			x = 1;
			y = 1;
			width = this.Width - 5;
			height = this.Height - 5;
			noOfDivisions = 10;
			noOfSubDivisions = 3;

			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            // A transparent BackColor is only allowed because SupportsTransparentBackColor was set
            // above; WinForms throws if it is set without that style.
            BackColor = Color.Transparent;

			Resize += new EventHandler(ParameterGauge_Resize);
            MouseUp += new MouseEventHandler(ParameterGauge_MouseUp);
            requiresRedraw = true;
        }

        /// <summary>
        /// Copies layout and appearance from the component and derives the range arc. Needle,
        /// division and several colour fields are assigned directly, while the scale limits,
        /// angles, text and threshold go through their setters and keep those checks; each setter
        /// also invalidates.
        /// </summary>
        private void UpdateParam(ParameterComponent pc)
        {
            if (pc != null)
            {
                this.Width = pc.ControlSize;
                this.Height = pc.ControlSize;
                this.Top = pc.X;
                this.Left = pc.Y;

                this.needleColor1 = (NeedleColorEnum)pc.NeedleColor;
                this.needleColor2 = pc.NeedleBackColor;
                this.needleType = (NeedleTypes)pc.NeedleType;
                this.needleWidth = pc.NeedleSize;

                this.noOfDivisions = pc.ControlNumberOfDiv;
                this.noOfSubDivisions = pc.ControlNumberOfSubDiv;

                BackColor = Color.Transparent;

                rimColor = pc.ControlRimColor;
                if (RimColorBrush != null)
                    RimColorBrush.Dispose();

                RimColorBrush = new SolidBrush(Color.FromArgb(100, rimColor));

                digitalValueColor = pc.ControlDigitsColor;
                // The start angle is compared with the end angle still in force, since
                // AngleMaximum is applied only afterwards; a start at or above that end keeps the
                // old start.
                if (pc.ControlFromAngle < this.toAngle)
                {
                    fromAngle = pc.ControlFromAngle;
                }
                this.AngleMaximum = pc.ControlToAngle;

                this.EnableTransparentBackground = pc.ControlScaleTransparent;
                this.ShowBackground = pc.ControlDefaultScale;


                this.RangeColor = pc.ControlScaleColor;
                this.RulerColor = pc.ControlScaleRulerColor;
                this.ForeColor = pc.ControlScaleNumbersColor;
                ForeColorBrush = new SolidBrush(ForeColor);

                this.OutOfRangeColor = pc.ControlPostRangeColor;
                this.preOutOfRangeColor = pc.ControlPreRangeColor;

                // The text is set before MaxValue so that the divider suffix MaxValue appends
                // comes after the name and unit.
                this.DialText = this._parameter.Name + " (" + this._parameter.Eenheid + ")";
                // Maximum before minimum lets a range move upward: going from 0..100 to 200..300,
                // MaxValue 300 is accepted first and MinValue 200 is then below it; the reverse
                // order would reject 200.
                this.MaxValue = (float)pc.maxValue;
                this.MinValue = (float)pc.minValue;

                // Sets glossinessAlpha to 88, though DrawPointer and DrawGloss use pc's own alpha
                // whenever pc is set.
                this.Glossiness = 40;
                // Green band width as a whole percent of the value span: with 0..200 and green
                // 50..150, 100/200 gives 50; the cast truncates, and a result of 100 is rejected
                // by ThresholdPercent.
                double tD = Math.Abs(pc.greenMax - pc.greenMin);
                double tU = Math.Abs(pc.maxValue - pc.minValue);
                int perc = (int)((tD / tU) * 100);
                ThresholdPercent = perc;
                this.GradientColor = pc.ControlBackColor;

                // Start of the green band as a percent of the range, then as an angle: range
                // 0..200, green starting at 50 and a 0..270 degree scale give 25 percent and 67.5
                // degrees. With an empty range the percent step is skipped and the span itself is
                // used.
                float v = this.MaxValue - this.MinValue;

                if (v > 0)
                {
                    v = ((100 * ((float)(pc.greenMin - this.MinValue)))) / v;
                }
                v = ((toAngle-fromAngle) * v) / 100;
                v += fromAngle;
                FromRangeAngle = v;
                // Band sweep from the threshold: 50 percent of 270 degrees is 135, so the example
                // band runs from 67.5 to 202.5 degrees.
                RangeAngle = ((toAngle-fromAngle) * threshold) / 100;
   
                recommendedValue = (float)pc.DefaultValue;
                // restAngle receives the recommended value unchanged; OnPaintBackground uses it to
                // end the out-of-range arc.
                restAngle = this.recommendedValue;

                this.Invalidate();

            }

        }
        #endregion InitControl
        void SelectedParameter_CurrentValueChanged(object sender, EventArgs e)
        {
            Parameter pm = sender as Parameter;
            // Only updates whose idUnit is "value" move the needle; dblValue is narrowed to float.
            if(pm!=null && pm.idUnit == "value")
                this.Value = (float)(pm.dblValue);
        }

        void ParameterGauge_MouseUp(object sender, MouseEventArgs e)
        {
            // Only in expert mode with a bound parameter and component: Top and Left are stored in
            // X and Y, the same mapping UpdateParam reads back, and the component is saved only
            // when its DmObject is set.
            if (_parameter != null && pc != null && _parameter.ExpertMode)
            {
                pc.X = this.Top;
                pc.Y = this.Left;
                pc.ControlSize = this.Width;
                if (pc.DmObject != null)
                {
                    pc.Save();
                }
            }
        }

		#region Methods

		/// <summary>
		/// Draws the needle and gloss into a temporary bitmap the size of the control, then copies
		/// it onto the paint surface in one call; cx and cy are the dial centre. The value maps
		/// linearly to an angle: with range 0..100, scale 0..360, no offset and value 25, the
		/// percent is 25 and the angle 90 degrees, which points straight down because y grows
		/// downward.
		/// </summary>
		private void DrawPointer(Graphics gr, int cx, int cy)
		{
            int glossAlpha = (int)glossinessAlpha;
            // A bound component's alpha wins over the Glossiness property.
            if (pc != null)
            {
                glossAlpha = pc.GlossinessAlpha;
            }
            // Needle length is 38 percent of the width: half the width minus 12 percent.
            float radius = ((this.Width / 2) - (this.Width*0.12f));
            float v = this.MaxValue - this.MinValue;
            Image fb = new Bitmap(this.Width, this.Height);
            Graphics g = Graphics.FromImage(fb);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            if (v > 0)
            {
                // offsetAngle is added in value units here, before the percent is taken.
                v = ((100 * (this.currentValue + offsetAngle - this.MinValue))) / v;
            }
            v = ((toAngle-fromAngle) * v) / 100;
            v += fromAngle;
            float theta = GetRadian(v);
            Color nColor = Color.DarkGray;
            // Enum members without a case keep DarkGray.
            switch (needleColor1)
            {
                case NeedleColorEnum.Gray:
                    nColor = Color.DarkGray;
                    break;
                case NeedleColorEnum.Red:
                    nColor = Color.Red;
                    break;
                case NeedleColorEnum.Green:
                    nColor = Color.Green;
                    break;
                case NeedleColorEnum.Blue:
                    nColor = Color.Blue;
                    break;
                case NeedleColorEnum.Magenta:
                    nColor = Color.Magenta;
                    break;
                case NeedleColorEnum.Violet:
                    nColor = Color.Violet;
                    break;
                case NeedleColorEnum.Yellow:
                    nColor = Color.Yellow;
                    break;
            }
            int nType = (int)this.NeedleType;
            switch (nType)
            {
                case (int)NeedleTypes.Arrow:

                    // Five-point outline: tip at full radius, a second tip point 0.02 radians
                    // behind it, two base corners needleWidth degrees to either side at 9 percent
                    // of the width from the centre, and the centre itself.
                    PointF[] points = new PointF[5];
                    points[0].X = (float)(cx + (radius * Math.Cos(theta)));
                    points[0].Y = (float)(cy + (radius * Math.Sin(theta)));

                    points[4].X = (float)(cx + radius * Math.Cos(theta - 0.02f));
                    points[4].Y = (float)(cy + radius * Math.Sin(theta - 0.02f));

                    theta = GetRadian(v + needleWidth);
                    points[1].X = (float)(cx + ((this.Width*0.09f) * Math.Cos(theta)));
                    points[1].Y = (float)(cy + ((this.Width*0.09f) * Math.Sin(theta)));

                    points[2].X = (float)(cx);
                    points[2].Y = (float)(cy);

                    theta = GetRadian(v - needleWidth);
                    points[3].X = (float)(cx + ((this.Width*0.09f) * Math.Cos(theta)));
                    points[3].Y = (float)(cy + ((this.Width*0.09f) * Math.Sin(theta)));

                    Brush b = new SolidBrush(NeedleColor2);
                    g.FillPolygon(b, points);
                    b.Dispose();

                    // Highlight triangle from the tip to a point 20 degrees ahead near the base,
                    // shaded from the needle colour at the tip to NeedleColor2 at the centre.
                    PointF[] points2 = new PointF[3];
                    theta = GetRadian(v);
                    points2[0].X = (float)(cx + (radius * Math.Cos(theta)));
                    points2[0].Y = (float)(cy + (radius * Math.Sin(theta)));

                    theta = GetRadian(v + 20);
                    points2[1].X = (float)(cx + ((this.Width*0.09f) * Math.Cos(theta)));
                    points2[1].Y = (float)(cy + ((this.Width*0.09f) * Math.Sin(theta)));

                    points2[2].X = (float)(cx);
                    points2[2].Y = (float)(cy);

                    LinearGradientBrush b2 = new
                    LinearGradientBrush(points2[0], points2[2], nColor, NeedleColor2);
                    g.FillPolygon(b2, points2);
                    b2.Dispose();
                    Rectangle rect = new Rectangle(this.x, this.y, this.width, this.height);

                    // The hub is centred from the x, y, width and height fields rather than from
                    // cx and cy; OnPaint passes that same centre.
                    this.DrawCenterPoint(g, rect, width / 2 + this.x, this.height / 2 + this.y,
                        NeedleColor2, nColor);
                  
                    break;

                case (int)NeedleTypes.Line:

                    // Straight line through the centre with a tail one eighth of the radius long
                    // on the far side, over a hub disc six times the needle width across.
                    Point lineBack = new Point();
                    lineBack.X = (int)(cx - ((radius / 8) * Math.Cos(theta)));
                    lineBack.Y = (int)(cy - ((radius / 8) * Math.Sin(theta)));

                    Point lineFront = new Point();
                    lineFront.X = (int)(cx + (radius * Math.Cos(theta)));
                    lineFront.Y = (int)(cy + (radius * Math.Sin(theta)));

                    using (Brush lineBrush = new SolidBrush(NeedleColor2))
                        g.FillEllipse(lineBrush, cx - needleWidth*3,
                            cy - needleWidth*3, needleWidth*6, needleWidth*6);
                    using (Pen linePen = new Pen(nColor, needleWidth))
                    {
                        g.DrawLine(linePen, cx, cy, lineFront.X, lineFront.Y);

                        g.DrawLine(linePen, cx, cy, lineBack.X, lineBack.Y);
                    }
                    break;

                // Thick stroke from the tail to half the radius, thin stroke from the tail to the
                // full radius, and a two-circle end cap at the half-radius point, over a hub
                // glossed with glossAlpha.
                case (int)NeedleTypes.PenShapePointed:
                    lineBack = new Point();
                    lineBack.X = (int)(cx - ((radius / 8) * Math.Cos(theta)));
                    lineBack.Y = (int)(cy - ((radius / 8) * Math.Sin(theta)));

                    lineFront = new Point();
                    lineFront.X = (int)(cx + ((radius / 2) * Math.Cos(theta)));
                    lineFront.Y = (int)(cy + ((radius / 2) * Math.Sin(theta)));

                    Point lineFrontMax = new Point();
                    lineFrontMax.X = (int)(cx + (radius * Math.Cos(theta)));
                    lineFrontMax.Y = (int)(cy + (radius * Math.Sin(theta)));

                    float need = this.Width/5;
                    RectangleF needleRect = new RectangleF(cx - (need/2), cy - (need/2), need, need);
                    LinearGradientBrush stanGrad = new LinearGradientBrush(needleRect, Color.FromArgb(glossAlpha, Color.White) , 
                        NeedleColor2, LinearGradientMode.Vertical);
                    g.FillEllipse(stanGrad, needleRect);
                    stanGrad.Dispose();
                    using (Pen wideShapePen = new Pen(nColor, needleWidth))
                        g.DrawLine(wideShapePen, lineBack.X, lineBack.Y, lineFront.X, lineFront.Y);
                    // needleWidth/4 is integer division: a width of 8 gives a 2 pixel stroke.
                    using (Pen thinShapePen = new Pen(nColor, needleWidth/4))
                        g.DrawLine(thinShapePen, lineBack.X, lineBack.Y,
                            lineFrontMax.X, lineFrontMax.Y);
                    Rectangle rect3 = new Rectangle(lineFront.X, lineFront.Y, needleWidth, needleWidth);
                    DrawEndPoint(g, rect3, lineFront.X, lineFront.Y, NeedleColor2, nColor);
                    break;

                default:

                    // Other needle types draw a progress arc 10 percent inside rectImg, from the
                    // offset start angle to the value angle v.
                    int marge = (int)(this.Width * 0.1f);
                    Pen p = new Pen(Color.FromArgb(200, nColor), needleWidth);
                    Rectangle rect2 = new Rectangle(rectImg.X + marge, rectImg.Y + marge,
                        rectImg.Width - marge * 2, rectImg.Height - marge * 2);
                    g.DrawArc(p, rect2, fromAngle+offsetAngle, v - (fromAngle+offsetAngle));
                    p.Dispose();

                    break;
            }
            // Gloss is drawn last so it lies over the needle; the bitmap and its graphics are
            // created on each paint and disposed here.
            DrawGloss(g);
            gr.DrawImage(fb, 0, 0);
            g.Dispose();
            fb.Dispose();
		}

        /// <summary>
        /// Soft highlight: an ellipse starting 10 percent in and 7 percent down, 80 percent wide
        /// and 70 percent high, fading vertically from white at glossAlpha to transparent.
        /// </summary>
        private void DrawGloss(Graphics g)
        {
            int glossAlpha = (int)glossinessAlpha;
            if (pc != null)
            {
                glossAlpha = pc.GlossinessAlpha;
            }
            RectangleF rect = new RectangleF(x + (float)(width * 0.1), y + (float)(height * 0.07), (float)(width * 0.8), (float)(height * 0.7));
            LinearGradientBrush b = new
                LinearGradientBrush(rect, Color.FromArgb(glossAlpha, Color.White), Color.Transparent, LinearGradientMode.Vertical);
            g.FillEllipse(b, rect);
            b.Dispose();
        }

        /// <summary>
        /// Two concentric hub circles, a fifth and a seventh of the width across; both gradients
        /// are laid out over rect, the whole dial, so each small circle shows only the middle slice
        /// of its gradient.
        /// </summary>
        private void DrawCenterPoint(Graphics g, Rectangle rect, int cX, int cY, Color NeedleColor, Color NColor)
        {
            float sD = this.Width / 5;
            RectangleF rectF = new RectangleF(cX - sD / 2, cY - sD / 2, sD, sD);
            LinearGradientBrush b = new
                LinearGradientBrush(rect, NColor, Color.FromArgb(100, dialColor), LinearGradientMode.Vertical);
            g.FillEllipse(b, rectF);
            b.Dispose();

            sD = this.Width / 7;
            rectF = new RectangleF(cX - sD / 2, cY - sD / 2, sD, sD);
            b = new LinearGradientBrush(rect, Color.SlateGray, NeedleColor, LinearGradientMode.ForwardDiagonal);
            g.FillEllipse(b, rectF);
            b.Dispose();

        }
        /// <summary>
        /// End cap of two solid circles centred on cX, cY, a seventh and an eleventh of the width
        /// across, the outer one in NColor and the inner one in NeedleColor.
        /// </summary>
        private void DrawEndPoint(Graphics g, Rectangle rect, int cX, int cY, Color NeedleColor, Color NColor)
        {
            float sD = this.Width / 7;
            RectangleF rectF = new RectangleF(cX - sD / 2, cY - sD / 2, sD, sD);
            SolidBrush b = new SolidBrush(NColor);
            g.FillEllipse(b, rectF);
            b.Dispose();

            sD = this.Width / 11;
            rectF = new RectangleF(cX - sD / 2, cY - sD / 2, sD, sD);
            b = new SolidBrush(NeedleColor);
            g.FillEllipse(b, rectF);
            b.Dispose();

        }
        /// <summary>
        /// Draws major ticks with value labels and minor ticks along the scale, starting at
        /// fromAngle, into the cached background. There are noOfDivisions + 1 major ticks; between
        /// two of them the inner loop takes subDivisions + 1 equal steps, so its last step lands on
        /// the next major tick: 10 divisions over 360 degrees with 3 sub-divisions give 9 degree
        /// steps and 36 degrees per division.
        /// </summary>
        private void DrawCalibration(Graphics g, Rectangle rect, int cX, int cY)
        {
            int divisions = noOfDivisions + 1;
            int subDivisions = noOfSubDivisions;

            float theta = GetRadian(fromAngle);
            int marge = (int)(this.Width * 0.01f);
            float divisionSize = this.Width / 25;
            Rectangle rectDrawing = new Rectangle(rect.Left + marge, rect.Top + marge, rect.Width - marge, rect.Height - marge);

            float markerValueOuter;
            float markerValueInner;
            float x1, x2, y1, y2;
            float centerX, centerY;
            float radius = (rectDrawing.Width / 2 - marge * 5);
            float totalAngle;
            totalAngle = toAngle - fromAngle;

            float subDivisionAngle = GetRadian(totalAngle / (divisions - 1) / (subDivisions + 1));
            float markerValue = MinValue;
            Pen myPen = new Pen(rulerColor, (float)(Width / 50));
            Pen mySubPen = new Pen(rulerColor, (float)(Width / 100));
            float startVal = 0;
            // With an offset in (0, 360] the first label becomes 360 minus the offset, divided by
            // divider; an offset of 90 starts the labels at 270.
            if (offsetAngle > 0 && offsetAngle <= 360)
            {
                startVal = 360 - this.offsetAngle;
            }
            markerValue = MinValue + (startVal / this.divider);

            // The loop bound allows one extra pass, but the break after the last major tick ends
            // it there, so no minor ticks follow the final label.
            for (int n = 0; n <= divisions; n++)
            {
                markerValueOuter = radius;
                markerValueInner = radius;
                x1 = (float)(cX + markerValueOuter * Math.Cos(theta));
                y1 = (float)(cY + markerValueOuter * Math.Sin(theta));

                // Major ticks run inward a twentieth of the width from the radius; labels sit a
                // tenth of the width in, raised by divisionSize.
                x2 = (float)(cX + (markerValueInner - (this.Width / 20)) * Math.Cos(theta));
                y2 = (float)(cY + (markerValueInner - (this.Width / 20)) * Math.Sin(theta));
                g.DrawLine(myPen, x1, y1, x2, y2);

                centerX = (float)(cX + ((markerValueInner - (this.Width / 10)) * Math.Cos(theta)));
                centerY = (float)(cY - divisionSize + ((markerValueInner - (this.Width / 10)) * Math.Sin(theta)));

                Brush b = new SolidBrush(ForeColor);
                StringFormat drawFormat = new StringFormat(StringFormatFlags.NoClip);
                drawFormat.Alignment = StringAlignment.Center;

                Font digitalFont = new Font(this.Font.FontFamily, this.Width / 23, this.Font.Style);
                g.SetClip(this.ClientRectangle);
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

                g.DrawString(markerValue.ToString(), digitalFont, b, new PointF(centerX, centerY), drawFormat);

                // Each label step is the divided span over noOfDivisions: 0..100 in 10 divisions
                // steps by 10, and 0..5000 with divider 10 steps by 50.
                markerValue += ((this.MaxValue / divider) - (this.MinValue / divider)) / (divisions - 1);

                markerValue = (float)Math.Round(markerValue, 2);

                // Only a label that reaches exactly 360 wraps to 0: with 0..360 in 12 divisions
                // and offset 90 the labels read 270, 300, 330, 0, 30 and onward.
                if (markerValue == 360)
                {
                    markerValue = 0;
                }

                if (n == divisions - 1)
                {
                    break;
                }

                for (int k = 0; k <= subDivisions; k++)
                {
                    theta += subDivisionAngle;

                    x1 = (float)(cX + (markerValueOuter) * Math.Cos(theta));
                    y1 = (float)(cY + (markerValueOuter) * Math.Sin(theta));
                    // Minor ticks are shorter, a fiftieth of the width, and use the thinner pen.
                    x2 = (float)(cX + (markerValueInner - (this.Width / 50)) * Math.Cos(theta));
                    y2 = (float)(cY + (markerValueInner - (this.Width / 50)) * Math.Sin(theta));
                    g.DrawLine(mySubPen, x1, y1, x2, y2);
                }
            }
        }

        /// <summary>
        /// Degrees to radians: 90 gives about 1.5708.
        /// </summary>
        public float GetRadian(float theta)
        {
            return ((theta * (float)Math.PI) / 180);
        }

		#endregion Methods
        /// <summary>
        /// Keeps the control square and at least 136 pixels wide, then sets the margin from the
        /// width: 250 pixels give (2 + 1) * 2 = 6 and an inner dial of 238. A width change wins
        /// over a height change; oldHeight is updated with it, so the height branch does not run in
        /// the same pass.
        /// </summary>
        private void ParameterGauge_Resize(object sender, EventArgs e)
        {
            int minWidth = 136;
            if(this.Width < minWidth) this.Width = minWidth;
            if (oldWidth != this.Width)
            {
                this.Height = this.Width;
                oldHeight = this.Width;
            }
            if (oldHeight != this.Height)
            {
                this.Width = this.Height;
                oldWidth = this.Width;
            }
            y = (this.Width/100 + 1)*2;
            x = (this.Width/100 + 1)*2;
            width = this.Width - x*2;
            height = this.Height - y*2;
            requiresRedraw = true;
        }

		/// <summary>
		/// Runs after OnPaintBackground has drawn the cached dial; only the needle layer and the
		/// optional logo are drawn here, so a Value change costs one needle bitmap.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            width = this.Width - x * 2;
            height = this.Height - y * 2;

			DrawPointer(e.Graphics, this.width / 2 + this.x, this.height / 2 + this.y);
            if (logo != null && pc != null && pc.ControlScaleTransparent)
            {
                // The logo goes below the centre, 40 percent of the inner width wide and a ninth
                // of the height tall, near the horizontal middle.
                RectangleF rectLogo = new RectangleF((this.Width / 2f) - (width / 4.7f), height / 1.25f, width / 2.5f, this.Height / 9f);
                e.Graphics.DrawImage(logo, rectLogo);
            }
		}

        /// <summary>
        /// Rebuilds the cached bitmap when needed and then draws it into rectImg.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;    
            
            if (backgroundImg == null || requiresRedraw)
            {
                if (backgroundImg != null)
                    backgroundImg.Dispose();

                backgroundImg = new Bitmap(this.Width, this.Height);
                Graphics backImgGr = Graphics.FromImage(backgroundImg);
                backImgGr.SmoothingMode = SmoothingMode.HighQuality;
                width = this.Width - x * 2;
                height = this.Height - y * 2;
                rectImg = new Rectangle(this.x, this.y, width, height);

                // Dial fill and a translucent rim three percent of the inner width thick, outlined
                // by a thin solid rim.
                if (showBackground)
                {
                    backImgGr.FillEllipse(this.backGroundBrush, this.x, this.y, this.width, this.height);
                    if (RimColorBrush != null)
                        RimColorBrush.Dispose();
                    RimColorBrush = new SolidBrush(Color.FromArgb(100, rimColor));
                    Pen rimPen = new Pen(RimColorBrush, (float)(width * 0.03));
                    backImgGr.DrawEllipse(rimPen, rectImg);
                    Pen pen = new Pen(rimColor);
                    backImgGr.DrawEllipse(pen, this.x, this.y, this.width, this.height);
                }

                // Ticks and labels live in the cache, so changes to them show only once
                // requiresRedraw is set.
                this.DrawCalibration(backImgGr, rectImg, this.width / 2 + this.x, this.height / 2 + this.y);

                Pen p = new Pen(Color.FromArgb(190, Color.Gainsboro), (float)(this.Width / 40));
                int marge = (int)(this.Width * 0.03f);
                Rectangle rect2 = new Rectangle(rectImg.X + marge, rectImg.Y + marge,
                    rectImg.Width - marge * 2, rectImg.Height - marge * 2);
                // Gray guide arc across the whole scale, drawn only with the default background.
                if (showBackground)
                {
                    backImgGr.DrawArc(p, rect2, fromAngle, toAngle - fromAngle);
                }

                // Three coloured arcs, all shifted by offsetAngle and initAngle: pre-range from
                // fromAngle to the band start, the band itself, and out-of-range from the band end
                // to toAngle, or to restAngle if that lies further out. With a 0..270 scale and
                // the band at 67.5..202.5 they sweep 67.5, 135 and 67.5 degrees.
                if (threshold > 0)
                {
                    Pen p2 = new Pen(Color.FromArgb(200, rangeColor), (float)(this.Width / 50));

                    Rectangle rect = new Rectangle(rectImg.X + marge, rectImg.Y + marge,
                        rectImg.Width - marge * 2, rectImg.Height - marge * 2);
                    // These clamps write back into the fields, so later rebuilds see the clamped
                    // band.
                    if (FromRangeAngle <= fromAngle) FromRangeAngle = fromAngle;
                    if ((FromRangeAngle + RangeAngle) > toAngle) RangeAngle = toAngle - FromRangeAngle;
                    backImgGr.DrawArc(p2, rect, offsetAngle + initAngle+FromRangeAngle, RangeAngle);

                    p2 = new Pen(Color.FromArgb(200, preOutOfRangeColor), (float)(this.Width / 50));
                    float h = Math.Abs(fromAngle - FromRangeAngle);
                    backImgGr.DrawArc(p2, rect, offsetAngle +initAngle + fromAngle, h);


                    Pen p3 = new Pen(Color.FromArgb(200, outOfRangeColor), (float)(this.Width / 50));

                    float h2 = Math.Abs(toAngle - (FromRangeAngle + RangeAngle));
                    if (restAngle > (FromRangeAngle + RangeAngle))
                        h2 = Math.Abs(restAngle - (FromRangeAngle + RangeAngle));
                    backImgGr.DrawArc(p3, rect, offsetAngle +initAngle + FromRangeAngle + RangeAngle, h2);

                }
                SizeF stringSize = new SizeF();
                // The dial text is centred horizontally with its top at the height divided by 1.6.
                stringSize = backImgGr.MeasureString(dialText, this.Font);
                RectangleF textRect = new RectangleF(this.Width / 2 - stringSize.Width / 2,
                    (int)(this.Height / 1.6f), stringSize.Width, stringSize.Height);

                backImgGr.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                if (ForeColorBrush == null)
                    ForeColorBrush = new SolidBrush(this.ForeColor);
                backImgGr.DrawString(dialText, this.Font, ForeColorBrush, textRect);

                requiresRedraw = false;
            }
            // The cached bitmap is drawn every time, whether it was rebuilt or reused.
            e.Graphics.DrawImage(backgroundImg, rectImg);
        }

        /// <summary>
        /// F1 and F2 open the keyword index of two compiled help files at the keyword Gauge;
        /// returning true marks those keys as handled, and any other key goes to the base.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F1)
            {
                HelpNavigator nav = new HelpNavigator();
                nav = HelpNavigator.KeywordIndex;
                Help.ShowHelp(this, "Transvision.chm", nav, "Gauge");
                return true;
            }
            if (keyData == Keys.F2)
            {
                HelpNavigator nav = new HelpNavigator();
                nav = HelpNavigator.KeywordIndex;
                Help.ShowHelp(this, "AlrevexComponents.chm", nav, "Gauge");
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                // Read on each handle creation; the extra style is OR-ed into the existing
                // extended styles rather than replacing them.
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x20; //WS_EX_TRANSPARENT
                return cp;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The cached bitmap and brushes are released only on an explicit dispose once
            // components exists, which InitializeComponent creates in both constructors.
            if (disposing && components != null)
            {
                components.Dispose();
                if (backgroundImg != null)
                    backgroundImg.Dispose();
                if (backGroundBrush != null)
                    backGroundBrush.Dispose();
                if (RimColorBrush != null)
                    RimColorBrush.Dispose();
                if (ForeColorBrush != null)
                    ForeColorBrush.Dispose();
            }
            base.Dispose(disposing);
        }
        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
