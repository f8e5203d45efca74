/*
 * Displays a boolean diagnostic parameter as a WinForms indicator: a tinted text box or a logo
 * image, coloured by the parameter's state. Init attaches handlers to the parameter. The
 * component-change handler copies layout from the matching ParameterComponent through UpdateParam,
 * and the value handler recolours through SetColor or switches colours for script-backed inputs.
 * Property setters set requiresRedraw and invalidate. OnPaintBackground then rebuilds the cached
 * backgroundImg bitmap only when that flag is set or no bitmap exists. Mouse handlers toggle
 * output values, run the component's script, and in expert mode write position and size back to
 * the component.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using Base;
using Diagnose;

namespace ParameterControls
{
    public class ParameterCheck : UserControl
    {
        /// <summary>
        /// Fixed identity of this control kind. It is stored in Tag and compared with
        /// ParameterComponent.ControlId, so only components carrying this id configure the control.
        /// </summary>
        public readonly IdBase Id = new IdBase(new Guid("4309583B-351C-4BC7-B06D-E0126DAE5E02"));

        #region Declarations
        private Color fillColor = Color.Transparent;
        private Color roundColor = Color.Transparent;
        private Color rimColor = Color.SlateGray;
        private Color ButtonRimColor = Color.Gainsboro;
        private String valueText = "O";
        private float glossinessAlpha = 25;
        private bool showBackground = true;
        private bool showValuetext = true;
        /// <summary>
        /// x and y are a 1-pixel inset set in InitControl; width and height are the drawable size
        /// inside that inset on both sides.
        /// </summary>
        private int x, y, width, height;
        private int controlTag;
        private Image logo, backgroundImg;
        private Rectangle rectImg;
        /// <summary>
        /// Set by every visual setter and by resizing; OnPaintBackground clears it after rebuilding
        /// backgroundImg, so the cached bitmap is reused until something changes.
        /// </summary>
        bool requiresRedraw;
        private Diagnose.Parameter _parameter;
        private Lightsource lightSource;
        /// <summary>
        /// Set only when a ParameterComponent whose ControlId matches Id arrives; while it is null,
        /// layout comes from the designer defaults and SetColor falls back to the fixed red, green
        /// and yellow colours.
        /// </summary>
        public Diagnose.ParameterComponent pc;
        /// <summary>
        /// Previous blnValue of a script-backed input, kept so the script runs only on a
        /// true-to-false transition.
        /// </summary>
        bool LastInValue;
        /// <summary>
        /// Copied from ControlScaleTransparent in UpdateParam; chooses between logo-proportioned
        /// sizing and text-based sizing in the resize handler.
        /// </summary>
        bool showLogo;
        private IContainer components;
        #endregion

        #region Constructor & Destructor - Methods
        public ParameterCheck()
        {
            this.InitializeComponent();
            // InitControl runs after InitializeComponent so the designer size (346x73) is already
            // applied when width and height are captured.
            this.InitControl();
        }

        public ParameterCheck(Diagnose.Parameter pm)
        {
            this.InitializeComponent();
            this.InitControl();
            // Init runs last so that parameter events arriving during the call find the control's
            // styles and fields already prepared.
            this.Init(pm);
        }

        #endregion

        #region UserControl properties
        public override Image BackgroundImage
        {
            // Always reports no image; the assigned image is held in logo and drawn by
            // OnPaintBackground instead of by the base class.
            get{return null;}
            set
            {
                if (pc != null)
                {
                    // A component whose ScriptFileName ends in .jpg or .bmp, in any letter case,
                    // uses that file as its logo. When the file exists it replaces the assigned
                    // value and also seeds the cached background bitmap.
                    if (Path.GetExtension(pc.ScriptFileName).ToUpper() == ".JPG" || Path.GetExtension(pc.ScriptFileName).ToUpper() == ".BMP")
                    {
                        if (File.Exists(pc.ScriptFileName))
                        {
                            logo = Image.FromFile(pc.ScriptFileName);
                            backgroundImg = logo;
                        }
                        else
                        {
                            logo = value;
                        }
                    }
                    else
                    {
                        logo = value;
                    }

                }
                else
                {
                    logo = value;
                }
                // The base image is cleared so WinForms never paints it under the custom drawing;
                // the resize call then refits the height to the new logo.
                base.BackgroundImage = null;
                this.ParameterCheck_Resize(this, EventArgs.Empty);
                this.requiresRedraw = true;
                this.Invalidate();
            }
        }
        
        /// <summary>Gets or sets the Color of the indiciator fill inside the ring.</summary>
        [Category("LayOut"),
        Description("FillColor")]
        public Color FillColor
        {
            get { return fillColor; }
            set
            {
                fillColor = value;
                this.requiresRedraw = true;
                this.Invalidate();
            }
        }

        /// <summary>Gets or sets the id of the control for an xml description file.</summary>
        [Category("LayOut"),
        Description("ControlTag")]
        public int ControlTag
        {
            get { return controlTag; }
            set
            {
                controlTag = value;
            }
        }

        /// <summary>Gets or sets the Color of the scale ring.</summary>
        [Category("LayOut"),
        Description("RoundColor")]
        public Color RoundColor
        {
            get { return roundColor; }
            set
            {
                roundColor = value;
                this.requiresRedraw = true;
                this.Invalidate();
            }
        }
        
        /// <summary>Gets or sets the Color of the frame outline.</summary>
        [Category("LayOut"),
        Description("RimColor")]
        public Color RimColor
        {
            get { return rimColor; }
            set
            {
                rimColor = value;
                this.requiresRedraw = true;
                this.Invalidate();
            }
        }

        /// <summary>Gets or sets the Text to write in the indicator.</summary>
        [Category("LayOut"),
        DefaultValue("O"),
        Description("Text")]
        public String ValueText
        {
            get { return valueText; }
            set
            {
                valueText = value;
                this.requiresRedraw = true;
                this.Invalidate();
            }
        }

        /// <summary>Gets or sets whether the Text of the indicator should be shown.</summary>
        [Category("LayOut"),
        DefaultValue(true),
        Description("Show Valuetext")]
        public bool ShowValuetext
        {
            get { return showValuetext; }
            set
            {
                showValuetext = value;
                this.requiresRedraw = true;
                this.Invalidate();
            }
        }

        /// <summary>Gets or sets the Glossiness of the indicator, light reflection. Set the value
        /// from 0 to 100.</summary>
        [Category("LayOut"),
        DefaultValue(72),
        Description("Glossiness strength. Range: 0-100")]
        public float Glossiness
        {
            // Stored internally as an alpha on a 0-220 scale. Setting 50 stores 50*220/100 = 110,
            // and reading 110 returns 110*100/220 = 50. The field's initial 25 therefore reads
            // back as about 11.4.
            get { return glossinessAlpha * 100 / 220; }
            set
            {
                // The sign test uses the original input copy, while the upper clamp rewrites value
                // itself. For example, 150 becomes 100 (alpha 220) and -5 becomes 0 (alpha 0).
                float glossy = value;
                if (value > 100)
                {
                    value = 100;
                }
                if (glossy < 0)
                {
                    value = 0;
                }
                glossinessAlpha = value * 220 / 100;
                this.requiresRedraw = true;
                this.Invalidate();
                // Refresh repaints immediately instead of waiting for the queued invalidation.
                this.Refresh();
            }
        }

        /// <summary>Gets or sets whether the default white background is displayed</summary>
        [Category("Scale"),
        DefaultValue(true),
        Description("Show default background")]
        public bool ShowBackground
        {
            get { return showBackground; }
            set
            {
                showBackground = value;
                this.requiresRedraw = true;
                this.Invalidate();
            }
        }

        /// <summary>Gets or sets the direction the light is coming from</summary>
        [Category("Scale"),
        DefaultValue(Lightsource.high),
        Description("Direction the light is coming from")]
        public Lightsource LightSource
        {
            get { return lightSource; }
            set
            {
                lightSource = value;
                this.requiresRedraw = true;
                this.Invalidate();
            }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Method to initialize the control with the specified data.
        /// </summary>
        /// <param name="SelectedParameter">The parameter object.</param>
        public void Init(Diagnose.Parameter SelectedParameter)
        {
            if (SelectedParameter != null)
            {
                _parameter = SelectedParameter;
                // The component-change handler is attached before UpdateParameterComponent is
                // called, so any ParameterComponentChange raised during that call reaches this
                // control. A null parameter leaves the control unbound and attaches nothing.
                _parameter.ParameterComponentChange += new EventHandler(_parameter_ParameterComponentChange);
                _parameter.UpdateParameterComponent(Id.strId);

                _parameter.CurrentBlnValueChanged += new EventHandler(_parameter_CurrentBlnValueChanged);
                _parameter.ModeChange += new EventHandler(_parameter_ModeChange);
            }
        }

        /// <summary>
        /// Handles the ModeChange event of the parameter.
        /// </summary>
        /// <param name="sender">Determines if the setup mode is set.</param>
        /// <param name="e"></param>
        void _parameter_ModeChange(object sender, EventArgs e)
        {
            // The sender carries the mode flag as a boxed bool rather than an object reference.
            // The cast throws if anything else is passed.
            bool result = (bool)sender;
            if (result)
            {
                // The popup menu is built once, on the first switch into setup mode. Later true
                // events keep the existing menu, and a false event does not remove it.
                if (this.ContextMenu == null)
                {
                    ParameterPopupMenu menu = new ParameterPopupMenu(_parameter, Id.strId);
                    this.ContextMenu = menu.PmMenu;
                }
            }
        }

        /// <summary>
        /// Handles the ParameterComponentChange event of the paramater.
        /// </summary>
        /// <param name="sender">The paramater component.</param>
        /// <param name="e"></param>
        void _parameter_ParameterComponentChange(object sender, EventArgs e)
        {
            Diagnose.ParameterComponent p = sender as Diagnose.ParameterComponent;

            if (p != null)
            {
                // Components meant for other controls are ignored. A matching component applies
                // its layout, then state colours are used when it has no script and its scale
                // colour when it does.
                if (p.ControlId == Id.strId)
                {
                    pc = p;
                    this.UpdateParam(pc);

                    if (pc.ScriptFileName == "")
                    {
                        this.SetColor();
                    }
                    else
                    {
                        RoundColor = pc.ControlScaleColor;
                    }
                }
            }
            else
            {
                // A sender that is not a ParameterComponent still triggers a recolour from the
                // parameter's current state.
                this.SetColor();
            }
        }

        /// <summary>
        /// Handles the CurrentBlnValueChanged event of the paramater.
        /// </summary>
        /// <param name="sender">The paramater whose value changed.</param>
        /// <param name="e"></param>
        void _parameter_CurrentBlnValueChanged(object sender, EventArgs e)
        {
            if (pc != null)
            {
                if (pc.ScriptFileName == "")
                {
                    this.SetColor();
                }
                else
                {
                    // Script-backed digital inputs behave like a lamp: true shows the
                    // scale-numbers colour with light from above, and false shows the post-range
                    // colour with light from below. Other script-backed parameters keep the fixed
                    // scale colour.
                    if (_parameter.IsLabjack && _parameter.In)
                    {
                        if (_parameter.blnValue)
                        {
                            // The lightSource field is written directly, so this assignment alone
                            // does not trigger a repaint. The ForeColor assignment that follows
                            // sets requiresRedraw and invalidates.
                            this.lightSource = Lightsource.high;
                            ButtonRimColor = pc.ControlScaleNumbersColor;
                            this.ForeColor = pc.ControlScaleNumbersColor;
                        }
                        else
                        {
                            this.lightSource = Lightsource.low;
                            ButtonRimColor = pc.ControlPostRangeColor;
                            this.ForeColor = pc.ControlPostRangeColor;
                            // The script fires only on a falling edge. For the sequence true,
                            // false, false it runs once, at the first false.
                            if (LastInValue)
                            {
                                _parameter.ExecuteLuaScript(pc.ScriptFileName, (Diagnose.LuaArgs)(object)e);
                            }
                        }

                        // The previous value is recorded after the edge test, so the comparison
                        // above always sees the value from the prior event.
                        LastInValue = _parameter.blnValue;
                    }
                    else
                    {
                        RoundColor = pc.ControlScaleColor;
                    }
                }
            }
            else
            {
                this.SetColor();
            }
        }
        #endregion

        private void InitControl()
        {
            // Tag holds the identity object so code that walks the controls can recognise this
            // indicator.
            this.Tag = Id;
            this.ResizeRedraw = true;
            width = this.Width;
            height = this.Height;
            x = 1;
            y = 1;

            // SupportsTransparentBackColor must be enabled before BackColor is set to Transparent,
            // because WinForms rejects a transparent back colour on controls without that style.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.Transparent;
            // Resizing recomputes the height from the width, so the width is the only dimension
            // the user effectively controls.
            Resize += new EventHandler(ParameterCheck_Resize);
        }

        void ParameterCheck_Resize(object sender, EventArgs e)
        {
            int FixedSize = this.Width;

            this.Width = FixedSize;

            if (showLogo)
            {
                if (logo != null)
                {
                    // With a logo, the width is at least the logo width and the height follows the
                    // logo's aspect ratio. A 100x50 logo in a 200-pixel control gives change 2 and
                    // a height of 100; in an 80-pixel control the width rises to 100 and the
                    // height becomes 50.
                    if (this.Width < logo.Width)
                    {
                        this.Width = logo.Width;
                    }
                    float change = (float)this.Width / logo.Width;
                    this.Height = (int)(logo.Height * change);
                }
                else
                {
                    if (this.Width < 20)
                    {
                        this.Width = 20;
                    }
                    // At least two character cells are assumed, so a one-letter or empty text is
                    // sized like two letters.
                    int Digitcount = valueText.Trim().Length;
                    if (Digitcount <= 1)
                    {
                        Digitcount++;
                    }
                    float margin = (float)(this.Width * 0.03);
                    float fieldWidth = (this.Width) - 2 * margin;
                    // The font's em size is the field width shared among the characters, and the
                    // control height becomes that font's line height. For a width of 100 and text
                    // "ON", the margin is 3, the field is 94 and the em size is 47.
                    Font myFont = new Font(this.Font.FontFamily, (float)(fieldWidth / Digitcount), Font.Style);
                    this.Height = myFont.Height;
                }
            }
            else
            {
                // The text-only branch repeats the calculation used when a logo is wanted but none
                // is loaded: a minimum width of 20, at least two character cells, and the height
                // taken from the font.
                if (this.Width < 20)
                {
                    this.Width = 20;
                }
                int replace = valueText.Trim().Length;
                if (replace <= 1)
                {
                    replace++;
                }
                float margin = (float)(this.Width * 0.03);
                float fieldWidth = (this.Width) - 2 * margin;
                Font myFont = new Font(this.Font.FontFamily, (float)(fieldWidth / replace), Font.Style);
                this.Height = myFont.Height;
            }
            // Any size change invalidates the cached bitmap, because its dimensions are taken from
            // Width and Height.
            requiresRedraw = true;
        }

        /// <summary>
        /// Method to update the components parameters.
        /// </summary>
        /// <param name="pc">The parameter component.</param>
        private void UpdateParam(Diagnose.ParameterComponent pc)
        {
            if (pc != null)
            {
                glossinessAlpha = pc.GlossinessAlpha;
                lightSource = Lightsource.high;
                // The component's Name becomes the indicator text, replacing the designer default
                // "O".
                valueText = pc.Name;

                // The square set here is only provisional: the resize call below recomputes Height
                // from the logo aspect or the text font. A ControlSize of 50 gives an inner width
                // and height of 48 after the 1-pixel insets.
                Width = pc.ControlSize;
                Height = pc.ControlSize;
                width = this.Width - x * 2;
                height = this.Height - y * 2;
                
                // X is applied to Top and Y to Left; ParameterCheck_MouseUp writes them back the
                // same way round, so saved positions reproduce.
                this.Top = pc.X;
                this.Left = pc.Y;
                BackColor = Color.Transparent;
                RimColor = pc.ControlRimColor;
                ShowBackground = pc.ControlDefaultScale;
                ForeColor = pc.ControlScaleNumbersColor;

                // Only script-backed components seed the ring colour here; others get it from
                // SetColor according to parameter state.
                if (pc.ScriptFileName != "") { roundColor = pc.ControlScaleColor; }

                ShowValuetext = pc.ControlShowdigits;

                this.requiresRedraw = true;
                this.Invalidate();

                if (pc != null)
                {
                    if (Path.GetExtension(pc.ScriptFileName).ToUpper() == ".JPG" || Path.GetExtension(pc.ScriptFileName).ToUpper() == ".BMP")
                    {
                        if (File.Exists(pc.ScriptFileName))
                        {
                            logo = Image.FromFile(pc.ScriptFileName);
                            backgroundImg = logo;
                        }
                    }
                }
                // showLogo is assigned before the resize call so that the call sizes for the
                // correct mode.
                showLogo = pc.ControlScaleTransparent;

                ParameterCheck_Resize(this, EventArgs.Empty);
                this.Refresh();
            }
        }

        /// <summary>
        /// Method to set the color of the background based on parameter conditions.
        /// </summary>
        private void SetColor()
        {
            // Red, then Green, then Yellow are tested in turn, so when several flags are set the
            // last match wins, giving Yellow priority over Green over Red. With no flag set the
            // colour stays as it was.
            Color old = roundColor;

            if (_parameter != null)
            {
                if (pc != null)
                {
                    if (_parameter.Red)
                    {
                        roundColor = pc.ControlPostRangeColor;
                    }
                    if (_parameter.Green)
                    {
                        roundColor = pc.ControlScaleColor;
                    }
                    if (_parameter.Yellow)
                    {
                        roundColor = pc.ControlPreRangeColor;
                    }
                }
                else
                {
                    if (_parameter.Red)
                    {
                        roundColor = Color.Red;
                    }
                    if (_parameter.Green)
                    {
                        roundColor = Color.Green;
                    }
                    if (_parameter.Yellow)
                    {
                        roundColor = Color.Yellow;
                    }
                }
            }

            // A repaint is requested only when the colour actually changed, which avoids
            // rebuilding the bitmap on every value event.
            if (roundColor != old)
            {
                requiresRedraw = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Method to draw the gloss effect in the control.
        /// </summary>
        /// <param name="g"></param>
        private void DrawGloss(Graphics g)
        {
            RectangleF gloss = new RectangleF((float)(x + width * 0.1), y + (float)(height * 0.07), (float)(width * 0.8), (float)(height * 0.7));

            LinearGradientBrush brs_gloss = new LinearGradientBrush(gloss,
                Color.FromArgb((int)this.glossinessAlpha, Color.White),
                Color.Transparent,
                LinearGradientMode.Vertical);

            switch (lightSource)
            {
                case Lightsource.high:
                    gloss = new RectangleF((float)(x + width * 0.1), y + (float)(height * 0.1), (float)(width * 0.8), (float)(height * 0.7));
                    brs_gloss = new LinearGradientBrush(gloss,
                                                        Color.FromArgb((int)this.glossinessAlpha, Color.White),
                                                        Color.Transparent,
                                                        LinearGradientMode.Vertical);
                    g.FillEllipse(brs_gloss, gloss);
                    break;

                case Lightsource.low:
                    gloss = new RectangleF((float)(x + width * 0.1), y + (float)(height * 0.1), (float)(width * 0.8), (float)(height * 0.8));
                    brs_gloss = new LinearGradientBrush(gloss,
                                                        Color.Transparent,
                                                        Color.FromArgb((int)this.glossinessAlpha, Color.White),
                                                        LinearGradientMode.Vertical);
                    g.FillEllipse(brs_gloss, gloss);
                    break;

                case Lightsource.left:
                    gloss = new RectangleF((float)(x + width * 0.1), y + (float)(height * 0.1), (float)(width * 0.8), (float)(height * 0.8));
                    brs_gloss = new LinearGradientBrush(gloss,
                                                        Color.FromArgb((int)this.glossinessAlpha, Color.White),
                                                        Color.Transparent,
                                                        LinearGradientMode.Horizontal);
                    g.FillEllipse(brs_gloss, gloss);
                    break;

                case Lightsource.right:
                    gloss = new RectangleF((float)(x + width * 0.1), y + (float)(height * 0.1), (float)(width * 0.8), (float)(height * 0.8));
                    brs_gloss = new LinearGradientBrush(gloss,
                                                       Color.Transparent,
                                                       Color.FromArgb((int)this.glossinessAlpha, Color.White),
                                                       LinearGradientMode.Horizontal);
                    g.FillEllipse(brs_gloss, gloss);
                    break;

                case Lightsource.center:
                    gloss = new RectangleF((float)(x + width * 0.1), y + (float)(height * 0.1), (float)(width * 0.8), (float)(height * 0.8));
                    brs_gloss = new LinearGradientBrush(gloss,
                                                        Color.FromArgb((int)this.glossinessAlpha, Color.White),
                                                        Color.Transparent,
                                                        LinearGradientMode.BackwardDiagonal);
                    g.FillEllipse(brs_gloss, gloss);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Property to intercept setting the color of the indicator.
        /// </summary>
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set
            {
                base.ForeColor = value;
                requiresRedraw = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Method to paint the background.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The base call paints the parent background first, which the transparent back colour
            // relies on. The cached bitmap is then drawn over it.
            base.OnPaintBackground(e);

            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            // A margin of 3 percent of the width sets the rim pen thickness and the inset of the
            // text area; a 100-pixel-wide control gets a 3-pixel margin.
            float margin = (float)(this.Width * 0.03);

            if (backgroundImg == null || requiresRedraw)
            {
                backgroundImg = new Bitmap(this.Width, this.Height);
                Graphics buffered = Graphics.FromImage(backgroundImg);
                buffered.SmoothingMode = SmoothingMode.HighQuality;
                rectImg = new Rectangle(0, 0, this.Width, this.Height);

                if (showBackground)
                {
                    // Draws a rectangle around the indicator.
                    Pen _pen = new Pen(new SolidBrush(Color.FromArgb(100, rimColor)), margin);
                    buffered.DrawRectangle(_pen, rectImg);

                    // Draws a thin outline in the foreground color.
                    Pen pen = new Pen(ForeColor);
                    buffered.DrawRectangle(pen, rectImg);
                }
                
                // The text area is inset by half the margin on each side, matching the rim pen,
                // which is centred on the control edge.
                Rectangle queryRectangle = new Rectangle((int)(0.5 * margin), (int)(0.5 * margin), this.Width - (int)margin, this.Height - (int)margin);

                if (showValuetext)
                {
                    StringFormat myFormat = new StringFormat();
                    String txt = valueText.Trim();

                    int Digitcount = txt.Length;
                    if (Digitcount <= 1)
                    {
                        Digitcount++;
                    }
                    // Here the em size is the whole width divided by the character count, using
                    // integer division. For a width of 100 and text "ON", this gives 50, slightly
                    // larger than the 47 used when the height was chosen.
                    Font myFont = new Font(this.Font.FontFamily, (float)(this.Width / Digitcount), Font.Style);
                    SizeF txtSize = buffered.MeasureString(txt, myFont);

                    // fillColor is blended at alpha 120 behind the text.
                    Brush brushIndicator = new SolidBrush(Color.FromArgb(120, fillColor));

                    buffered.FillRectangle(brushIndicator, queryRectangle);

                    // The text is centre-aligned on a point half a margin right of the middle and
                    // at the top edge. NoClip is applied, but SetClip still limits drawing to the
                    // inset area.
                    float x1 = (float)(this.Width / 2 + (margin));
                    float y1 = (float)(0f);

                    Brush foregr = new SolidBrush(ForeColor);
                    StringFormat SF = new StringFormat(StringFormatFlags.NoClip);
                    SF.Alignment = StringAlignment.Center;
                    buffered.SetClip(queryRectangle);
                    buffered.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                    buffered.DrawString(txt, myFont, foregr, new PointF(x1, y1), SF);
                }
                else
                {
                    // The logo is drawn only when the text is hidden, a component is bound and
                    // logo mode is on; otherwise only the rim, if enabled, appears.
                    if (logo != null && (pc != null) && showLogo)
                    {
                        buffered.DrawImage(logo, queryRectangle);
                    }
                }
                requiresRedraw = false;
            }
            // Each paint blits the cached bitmap, so unchanged states cost one image draw.
            e.Graphics.DrawImage(backgroundImg, rectImg);
        }

        /// <summary>
        /// Method to create params needed to prevent flickering control.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // The bit is ORed in so the extended styles supplied by the base class are kept.
                cp.ExStyle |= 0x20;
                return cp;
            }
        }

        /// <summary>
        /// Method to store the position and size of the control after it was moved.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ParameterCheck_MouseUp(object sender, MouseEventArgs e)
        {
            if ((_parameter != null) && (pc != null))
            {
                // Outside expert mode, moving or resizing is not persisted. In expert mode the
                // position and width are copied back, and the component is saved only when it has
                // a DmObject.
                if ((_parameter.ExpertMode) == true)
                {
                    pc.X = this.Top;
                    pc.Y = this.Left;
                    pc.ControlSize = this.Width;
                    if (pc.DmObject != null)
                        pc.Save();
                }
            }
        }

        private void ParameterCheck_MouseClick(object sender, MouseEventArgs e)
        {
            if (_parameter == null)
            {
                return;
            }
            // Only boolean outputs are toggled by clicking; inputs reflect external state and are
            // left alone.
            if ((_parameter.idUnit == "boolean") && (_parameter.In == false))
            {
                _parameter.blnValue = !_parameter.blnValue;
            }
            // A new, empty argument object is created for each click.
            Diagnose.LuaArgs args = new Diagnose.LuaArgs();

            // Normal mode runs the script on any click. Expert mode requires Ctrl held with no
            // other modifier, because ModifierKeys must equal Control exactly. Since the two tests
            // need opposite ExpertMode values, a click runs the script at most once.
            if ((pc != null) && (pc.ScriptFileName != "") && (_parameter.ExpertMode == false))
            {
                _parameter.ExecuteLuaScript(pc.ScriptFileName, args);
            }
            if ((ModifierKeys == Keys.Control) && (pc != null) && (pc.ScriptFileName != "") && (_parameter.ExpertMode == true))
            {
                _parameter.ExecuteLuaScript(pc.ScriptFileName, args);
            }
        }
        /// <summary>
        /// Method to dispose the control.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                backgroundImg.Dispose();
                logo.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "ParameterCheck";
            this.Size = new Size(346, 73);
            this.MouseClick += new MouseEventHandler(this.ParameterCheck_MouseClick);
            this.MouseUp += new MouseEventHandler(this.ParameterCheck_MouseUp);
            this.ResumeLayout(false);
        }
    }
}
