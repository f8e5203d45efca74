/*
 * Shows the bound parameter's unit text in a caption band above eight round buttons and marks the
 * button whose ControlTag equals the active tag in red. Init subscribes to the parameter's events
 * and passes this control's Id to UpdateParameterComponent. The component whose ControlId matches
 * that Id then sets the control's size, position and colours. For enum parameters, value changes
 * set the active tag from the enum index. The background is drawn once into a cached bitmap and
 * rebuilt only when requiresRedraw is set by a setter, a resize or a component update.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Globalization;
using Diagnose;
using Base;
using System.Xml.Serialization;


namespace ParameterControls
{
    /// <summary>
    /// Panel of eight round gear buttons under a caption band; the button whose ControlTag equals
    /// the active tag is drawn red and the rest white.
    /// </summary>
    public class ParameterInGear : UserControl
    {
        #region Properties

        /// <summary>
        /// Fixed identity whose strId is the key for requesting and filtering this control's
        /// ParameterComponent and for building its popup menu; InitControl also stores it in Tag.
        /// </summary>
        public readonly IdBase Id = new IdBase(new Guid("CB003FFF-5DE7-427F-AD3C-2C179EB70967"));
        /// <summary>
        /// Together with the en-US culture below, this is used to parse CurrentValue, so '.' is the
        /// decimal separator and surrounding white space and a sign are accepted.
        /// </summary>
        private NumberStyles styles;
        CultureInfo culture = new CultureInfo("en-US");
        private Parameter _parameter;
        /// <summary>
        /// Last sizes seen by the Resize handler; an oldWidth of zero marks the first resize and
        /// gives a ratio of 1.
        /// </summary>
        private int oldWidth;
        private int oldHeight;
        /// <summary>
        /// Raised by the look setters, Resize and UpdateParam, and cleared only after
        /// OnPaintBackground rebuilds backgroundImg.
        /// </summary>
        private bool requiresRedraw;
        private bool showBackground = true;
        private Color dialColor = Color.Honeydew;
        private Color rimColor = Color.AntiqueWhite;
        private int activeTag;
        /// <summary>
        /// Holds the last enum index applied from a value change, so a repeated index does not
        /// recolour the buttons again.
        /// </summary>
        private int LastActiveTag = -2;
        /// <summary>
        /// Written by the Resize handler and read by ResizeControls as a whole-number scale factor.
        /// </summary>
        private float ratio;
        /// <summary>
        /// Caption text, taken from the parameter's Eenheid in Init and empty until a parameter is
        /// bound.
        /// </summary>
        string dialtext="";
        /// <summary>
        /// Cached rendering of the whole background, drawn at every paint and rebuilt only when
        /// stale.
        /// </summary>
        private Image backgroundImg;

        /// <summary>
        /// Receives any image assigned through BackgroundImage.
        /// </summary>
        private Image logo;
        /// <summary>
        /// Destination rectangle for the cached bitmap, reset each time the cache is rebuilt.
        /// </summary>
        private Rectangle rectImg;
        /// <summary>
        /// Component applied through ParameterComponentChange; MouseUp writes layout back only once
        /// this is set.
        /// </summary>
        ParameterComponent pc;

        #region Button properties
        private IContainer components;
        
        /// <summary>
        /// Created in InitializeComponent at y = 50 with 50 by 50 size; pRC0 is labelled "N" with
        /// tag 0, and pRC1 to pRC5 carry tags equal to their labels.
        /// </summary>
        private ParameterRoundControl pRC0;
        private ParameterRoundControl pRC1;
        private ParameterRoundControl pRC2;
        private ParameterRoundControl pRC3;
        private ParameterRoundControl pRC4;
        private ParameterRoundControl pRC5;
        private ParameterRoundControl pRC6;
        private ParameterRoundControl pRC7;
   

        #endregion

        #region Background image properties

        /// <summary>
        /// The getter always returns null, so the base class never paints an image; an assigned
        /// image is kept in logo instead.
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
                // Clearing the base image keeps the base class from painting it beneath the cached
                // background.
                base.BackgroundImage = null;
                requiresRedraw = true;
                Invalidate();
            }
        }

        [Category("Activate")]
        [Description("ActiveTag")]
        public int ActiveTag
        {
            get
            {
                return activeTag;
            }
            set
            {
                // Setting this property only recolours the buttons. LastActiveTag is not updated,
                // so the next live value that differs from it repaints again.
                activeTag = value;
                // The buttons are recoloured at once, without invalidating this control or
                // touching the cached background.
                SetActiveControl();
            }
        }


        [Category("Look"), Description("DailColor")]
        public Color DailColor
        {
            get
            {
                return dialColor;
            }
            set
            {
                dialColor = value;
                // Each look setter marks the cache stale before invalidating, so the next paint
                // rebuilds the bitmap with the new value.
                requiresRedraw = true;
                Invalidate();
            }
        }
        

        [Category("Look"), Description("Rimcolor")]
        public Color RimColor
        {
            get
            {
                return rimColor;
            }
            set
            {
                rimColor = value;
                requiresRedraw = true;
                Invalidate();
            }
        }

        [Category("Look")]
        [DefaultValue(true)]
        [Description("Show default background")]
        public bool ShowBackground
        {
            get
            {
                return showBackground;
            }
            set
            {
                // With false, the translucent dial fill is skipped and only the caption band and
                // rim are drawn.
                showBackground = value;
                requiresRedraw = true;
                Invalidate();
            }
        }

        #endregion

        #endregion Background image properties

        public ParameterInGear()
        {
            // The Resize handler is attached in InitControl, after InitializeComponent sets the
            // size to 393 by 100, so that starting size is not forced to 4:1 until a later resize.
            InitializeComponent();
            InitControl();
        }

        public ParameterInGear(Parameter pm)
        {
            InitializeComponent();
            InitControl();
            // A null parameter leaves the control unbound, with an empty caption and no event
            // handlers attached.
            Init(pm);
        }

        public void Init(Parameter SelectedParameter)
        {
            if (SelectedParameter != null)
            {
                _parameter = SelectedParameter;
                dialtext = _parameter.Eenheid;
                _parameter.ModeChange += _parameter_ModeChange;
                _parameter.ParameterComponentChange += _parameter_ParameterComponentChange;
                // Called after ParameterComponentChange is subscribed, so a component raised for
                // this Id in response can reach this control.
                _parameter.UpdateParameterComponent(Id.strId);
                _parameter.CurrentValueChanged += _parameter_CurrentValueChanged;
 
            }
        }
        private void _parameter_ModeChange(object sender, EventArgs e)
        {
            // The sender of this event is a boxed bool rather than an object, and true adds the
            // popup menu. The menu is built only once, even if the mode toggles repeatedly.
            if ((bool)sender)
            {
                if (ContextMenu == null)
                {
                    var temp = new ParameterPopupMenu(_parameter, Id.strId);
                    ContextMenu = temp.PmMenu;
                }
            }
        }

        private void _parameter_ParameterComponentChange(object sender, EventArgs e)
        {
            ParameterComponent pcTemp = sender as ParameterComponent;
            // Every control attached to the parameter receives this event, so only the component
            // whose ControlId matches this control's Id is applied.
            if (pcTemp.ControlId == Id.strId)
            {
                pc = pcTemp;
                // Applies the matching component's size, position and colour.
                UpdateParam(pc);
            }
        }


        private void InitControl()
        {
            Tag = Id;
            styles = NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint;
            ResizeRedraw = true;
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.Transparent;
            Resize += ParameterInGear_Resize;
            MouseUp += ParameterInGear_MouseUp;
            requiresRedraw = true;
        }

        private void ParameterInGear_Resize(object sender, EventArgs e)
        {
            // Setting Width here raises Resize again, so the handler runs nested before the rest
            // of this call.
            if (Width < 150)
            {
                Width = 150;
            }

            if (oldWidth != Width)
            {
                if (oldWidth == 0)
                {
                    ratio =1;
                }
                else
                {
                    // Integer division: growing from 200 to 300 gives ratio 1, and shrinking from
                    // 300 to 200 gives 0, so the stored ratio is a whole number.
                    ratio = Width / oldWidth;
                }

                // Height follows width at 1:4, so the 150 minimum width gives a height of 37 (150
                // / 4 truncated).
                Height = Width / 4;
                // Recording the new height at once keeps the height branch below from treating
                // this width-driven change as a height drag; at width 393 the height becomes 98.
                oldHeight = Height;
            }
            // A height-only change resizes the width to Height * 4, which keeps the 4:1 shape when
            // only the height is dragged.
            if (oldHeight != Height)
            {
                Width = Height * 4;
                oldWidth = Width;
            }
            // Every resize marks the background stale; the ResizeRedraw style then triggers the
            // repaint that rebuilds it.
            requiresRedraw = true;
        }

        private void ParameterInGear_MouseUp(object sender, MouseEventArgs e)
        {
            // Layout is written back only when a parameter is bound and its component has arrived,
            // and only in expert mode.
            if (_parameter != null && pc != null)
            {
                if (_parameter.ExpertMode == true)
                {
                    // X is stored from Top and Y from Left. UpdateParam reads them back the same
                    // way round, so the swap survives a save and reload.
                    pc.X = Top;
                    pc.Y = Left;
                    pc.ControlSize = Width;
                    if (pc.DmObject != null)
                    {
                        // Without a DmObject the new layout stays in the component in memory and
                        // is not saved.
                        pc.Save();
                    }
                }
            }
        }

        private void SetActiveControl()
        {
            // Only direct children are checked, and non-button children are skipped; a tag that
            // matches no button leaves every button white.
            foreach (var v in Controls)
            {
                if (v is ParameterRoundControl)
                {
                    if ((v as ParameterRoundControl).ControlTag == activeTag)
                    {
                        (v as ParameterRoundControl).ForeColor = Color.Red;
                    }
                    else
                    {
                        (v as ParameterRoundControl).ForeColor = Color.White;
                    }
                }
            }
        }

        private void UpdateParam(ParameterComponent pc)
        {
            if (pc != null)
            {
                // Width and height are both set to ControlSize, but the Resize handler then forces
                // the 4:1 shape from the new width.
                Width = pc.ControlSize;
                Height = pc.ControlSize;
                Top = pc.X;
                Left = pc.Y;
                BackColor = Color.Transparent;
                // ForeColor becomes the colour of both the caption text and the translucent band
                // behind it in OnPaintBackground.
                ForeColor = pc.ControlScaleNumbersColor;
                requiresRedraw = true;
                Invalidate();
            }
        }

        private void _parameter_CurrentValueChanged(object sender, EventArgs e)
        {
            // Non-enum units, and enum parameters with no selected table, leave the highlighted
            // button unchanged.
            if (_parameter.idUnit == "enum")
            {
                if (_parameter.SelectedEnumTable != null)
                {
                    // The enum index selects the button with the same ControlTag. The design gives
                    // ControlTag 8 to the "6" button and 7 to "R", so index 6 highlights no
                    // button.
                    activeTag = _parameter.SelectedEnumTable.Index;
                    // LastActiveTag starts at -2, which no ControlTag uses, so the first enum
                    // value always repaints the buttons.
                    if (LastActiveTag != activeTag)
                    {
                        LastActiveTag = activeTag;
                        SetActiveControl();
                        double dd = 0;
                        double.TryParse(_parameter.CurrentValue, styles, culture, out dd);
                    }
                }
            }
        }
        private void ResizeControls(Control c)
        {
            if (c.Controls.Count > 0)
            {
                // With ratio 1 the widths stay the same; with ratio 2 a 50-pixel button becomes
                // 100 wide.
                foreach (Control c1 in c.Controls)
                {
                    // Only the widths of child controls are scaled, not their heights or
                    // positions. A ratio of 0 collapses them to zero width.
                    c1.Width = (int)(c1.Width * ratio);
                }
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // F1 and F2 open the keyword index of two different help files at the same keyword and
            // return true, so the key is treated as handled; any other key goes to the base class.
            if (keyData == Keys.F1)
            {
                HelpNavigator navigator = HelpNavigator.KeywordIndex;
                Help.ShowHelp(this, "Transvision.chm", navigator, "Versnelling");

                return true;
            }

            if (keyData == Keys.F2)
            {
                HelpNavigator navigator = HelpNavigator.KeywordIndex;
                Help.ShowHelp(this, "AlrevexComponents.chm", navigator, "Versnelling");

                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.FillRectangle(new SolidBrush(Color.Transparent), new Rectangle(0, 0, Width, Height));
            // The background is cached in a bitmap and rebuilt only when something has set
            // requiresRedraw or nothing has been cached yet.
            if (backgroundImg == null || requiresRedraw)
            {
                backgroundImg = new Bitmap(Width, Height);
                Graphics clipG = Graphics.FromImage(backgroundImg);
                clipG.SmoothingMode = SmoothingMode.HighQuality;

                rectImg = new Rectangle(0, 0, Width, Height);
                if (showBackground)
                {
                    // Alpha 120 out of 255 keeps the dial fill translucent, so the parent shows
                    // through.
                    var rndBrush0 = new SolidBrush(Color.FromArgb(120, dialColor));
                    clipG.FillRectangle(rndBrush0, 0, 0, Width, Height);
                }
                // The rim is 3% of the width, so at the designed width of 393 it is about 11.8 px.
                float RimSize = (float)(Width * 0.03);
                // At the starting size of 393 by 100 the rim is 11.79, giving a band of (5, 5,
                // 382, 39) across the upper half.
                Rectangle textArea1 = new Rectangle((int)(0.5 * RimSize), (int)(0.5 * RimSize), Width - (int)RimSize, Height / 2 - (int)RimSize);
                StringFormat sFormat = new StringFormat();
                string disptext = dialtext;
                int length = disptext.Length;
                // One- and zero-character captions are treated as length 2, which avoids division
                // by zero and an oversized glyph. For "km" at width 393 the font size is 393 / 2 =
                // 196.
                if (length <= 1) length++;
                Font textFont = new Font(Font.FontFamily, (float)(Width / length), Font.Style);
                SizeF bb = clipG.MeasureString(disptext, textFont);
                // The band uses ForeColor at alpha 120, and the text is drawn in opaque ForeColor
                // over it.
                var rndBrush2 = new SolidBrush(Color.FromArgb(120, ForeColor));
                clipG.FillRectangle(rndBrush2, textArea1);
                // The caption is centred on half the width plus the rim, and the clip rectangle
                // limits it to the upper half.
                float textXmiddle = Width / 2 + RimSize;
                float textYTop = 0;

                Brush textBrush = new SolidBrush(ForeColor);
                StringFormat drawFormat = new StringFormat(StringFormatFlags.NoClip);
                drawFormat.Alignment = StringAlignment.Center;

                clipG.SetClip(textArea1);
                clipG.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                clipG.DrawString(disptext,
                    textFont,
                    textBrush,
                    new PointF(textXmiddle, textYTop),
                    drawFormat);

                // The wide translucent rim pen is centred on the control's edge, so about half its
                // width falls outside the bitmap; a thin opaque rimColor outline is then drawn
                // over it.
                Pen pn1 = new Pen(new SolidBrush(Color.FromArgb(100, rimColor)), (float)(Width * 0.03));
                clipG.DrawRectangle(pn1, rectImg);
                Pen pn = new Pen(rimColor);
                clipG.DrawRectangle(pn, rectImg);




                // The cache stays valid until a property setter or a resize sets this flag again.
                requiresRedraw = false;
            }
            // The cached bitmap is drawn into rectImg on every paint, whether or not it was
            // rebuilt this time.
            e.Graphics.DrawImage(backgroundImg, rectImg);
        }

  

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // The disposal of backgroundImg assumes a paint has already happened, because the
                // bitmap is created only in OnPaintBackground.
                backgroundImg.Dispose();
                // The bitmap and container are released only when disposing with a non-null
                // components container; base disposal runs in every case.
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
            Base.IdBase idBase1 = new Base.IdBase();
            Base.IdBase idBase2 = new Base.IdBase();
            Base.IdBase idBase3 = new Base.IdBase();
            Base.IdBase idBase4 = new Base.IdBase();
            Base.IdBase idBase5 = new Base.IdBase();
            Base.IdBase idBase6 = new Base.IdBase();
            Base.IdBase idBase7 = new Base.IdBase();
            Base.IdBase idBase8 = new Base.IdBase();
            this.pRC7 = new ParameterRoundControl();
            this.pRC6 = new ParameterRoundControl();
            this.pRC5 = new ParameterRoundControl();
            this.pRC4 = new ParameterRoundControl();
            this.pRC3 = new ParameterRoundControl();
            this.pRC2 = new ParameterRoundControl();
            this.pRC1 = new ParameterRoundControl();
            this.pRC0 = new ParameterRoundControl();
            this.SuspendLayout();
            // 
            // pRC7
            // 
            this.pRC7.BackColor = System.Drawing.Color.Transparent;
            this.pRC7.ControlTag = 7;
            this.pRC7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pRC7.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.pRC7.Glossiness = 11.36364F;
            this.pRC7.Location = new System.Drawing.Point(10, 50);
            this.pRC7.Margin = new System.Windows.Forms.Padding(10, 9, 10, 9);
            this.pRC7.Name = "pRC7";
            this.pRC7.RimColor = System.Drawing.Color.White;
            this.pRC7.RoundColor = System.Drawing.Color.DarkGoldenrod;
            this.pRC7.Size = new System.Drawing.Size(50, 50);
            this.pRC7.TabIndex = 30;
            idBase1.Id = "\"4a317102a6e54e03881340da6ca64a17\"";
            idBase1.IntId = 1;
            idBase1.strId = "4a317102a6e54e03881340da6ca64a17";
            this.pRC7.Tag = idBase1;
            this.pRC7.ValueText = "R";
            // 
            // pRC6
            // 
            this.pRC6.BackColor = System.Drawing.Color.Transparent;
            this.pRC6.ControlTag = 8;
            this.pRC6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pRC6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.pRC6.Glossiness = 11.36364F;
            this.pRC6.Location = new System.Drawing.Point(343, 50);
            this.pRC6.Margin = new System.Windows.Forms.Padding(10, 9, 10, 9);
            this.pRC6.Name = "pRC6";
            this.pRC6.RimColor = System.Drawing.Color.White;
            this.pRC6.RoundColor = System.Drawing.Color.Blue;
            this.pRC6.Size = new System.Drawing.Size(50, 50);
            this.pRC6.TabIndex = 29;
            idBase2.Id = "\"4a317102a6e54e03881340da6ca64a17\"";
            idBase2.IntId = 1;
            idBase2.strId = "4a317102a6e54e03881340da6ca64a17";
            this.pRC6.Tag = idBase2;
            this.pRC6.ValueText = "6";
            // 
            // pRC5
            // 
            this.pRC5.BackColor = System.Drawing.Color.Transparent;
            this.pRC5.ControlTag = 5;
            this.pRC5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pRC5.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.pRC5.Glossiness = 11.36364F;
            this.pRC5.Location = new System.Drawing.Point(296, 50);
            this.pRC5.Margin = new System.Windows.Forms.Padding(10, 9, 10, 9);
            this.pRC5.Name = "pRC5";
            this.pRC5.RimColor = System.Drawing.Color.White;
            this.pRC5.RoundColor = System.Drawing.Color.Blue;
            this.pRC5.Size = new System.Drawing.Size(50, 50);
            this.pRC5.TabIndex = 28;
            idBase3.Id = "\"4a317102a6e54e03881340da6ca64a17\"";
            idBase3.IntId = 1;
            idBase3.strId = "4a317102a6e54e03881340da6ca64a17";
            this.pRC5.Tag = idBase3;
            this.pRC5.ValueText = "5";
            // 
            // pRC4
            // 
            this.pRC4.BackColor = System.Drawing.Color.Transparent;
            this.pRC4.ControlTag = 4;
            this.pRC4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pRC4.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.pRC4.Glossiness = 11.36364F;
            this.pRC4.Location = new System.Drawing.Point(251, 50);
            this.pRC4.Margin = new System.Windows.Forms.Padding(10, 9, 10, 9);
            this.pRC4.Name = "pRC4";
            this.pRC4.RimColor = System.Drawing.Color.White;
            this.pRC4.RoundColor = System.Drawing.Color.Blue;
            this.pRC4.Size = new System.Drawing.Size(50, 50);
            this.pRC4.TabIndex = 27;
            idBase4.Id = "\"4a317102a6e54e03881340da6ca64a17\"";
            idBase4.IntId = 1;
            idBase4.strId = "4a317102a6e54e03881340da6ca64a17";
            this.pRC4.Tag = idBase4;
            this.pRC4.ValueText = "4";
            // 
            // pRC3
            // 
            this.pRC3.BackColor = System.Drawing.Color.Transparent;
            this.pRC3.ControlTag = 3;
            this.pRC3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pRC3.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.pRC3.Glossiness = 11.36364F;
            this.pRC3.Location = new System.Drawing.Point(202, 50);
            this.pRC3.Margin = new System.Windows.Forms.Padding(10, 9, 10, 9);
            this.pRC3.Name = "pRC3";
            this.pRC3.RimColor = System.Drawing.Color.White;
            this.pRC3.RoundColor = System.Drawing.Color.Blue;
            this.pRC3.Size = new System.Drawing.Size(50, 50);
            this.pRC3.TabIndex = 26;
            idBase5.Id = "\"4a317102a6e54e03881340da6ca64a17\"";
            idBase5.IntId = 1;
            idBase5.strId = "4a317102a6e54e03881340da6ca64a17";
            this.pRC3.Tag = idBase5;
            this.pRC3.ValueText = "3";
            // 
            // pRC2
            // 
            this.pRC2.BackColor = System.Drawing.Color.Transparent;
            this.pRC2.ControlTag = 2;
            this.pRC2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pRC2.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.pRC2.Glossiness = 11.36364F;
            this.pRC2.Location = new System.Drawing.Point(155, 50);
            this.pRC2.Margin = new System.Windows.Forms.Padding(10, 9, 10, 9);
            this.pRC2.Name = "pRC2";
            this.pRC2.RimColor = System.Drawing.Color.White;
            this.pRC2.RoundColor = System.Drawing.Color.Blue;
            this.pRC2.Size = new System.Drawing.Size(50, 50);
            this.pRC2.TabIndex = 25;
            idBase6.Id = "\"4a317102a6e54e03881340da6ca64a17\"";
            idBase6.IntId = 1;
            idBase6.strId = "4a317102a6e54e03881340da6ca64a17";
            this.pRC2.Tag = idBase6;
            this.pRC2.ValueText = "2";
            // 
            // pRC1
            // 
            this.pRC1.BackColor = System.Drawing.Color.Transparent;
            this.pRC1.ControlTag = 1;
            this.pRC1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pRC1.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.pRC1.Glossiness = 11.36364F;
            this.pRC1.Location = new System.Drawing.Point(106, 50);
            this.pRC1.Margin = new System.Windows.Forms.Padding(10, 9, 10, 9);
            this.pRC1.Name = "pRC1";
            this.pRC1.RimColor = System.Drawing.Color.White;
            this.pRC1.RoundColor = System.Drawing.Color.Blue;
            this.pRC1.Size = new System.Drawing.Size(50, 50);
            this.pRC1.TabIndex = 24;
            idBase7.Id = "\"4a317102a6e54e03881340da6ca64a17\"";
            idBase7.IntId = 1;
            idBase7.strId = "4a317102a6e54e03881340da6ca64a17";
            this.pRC1.Tag = idBase7;
            this.pRC1.ValueText = "1";
            // 
            // pRC0
            // 
            this.pRC0.BackColor = System.Drawing.Color.Transparent;
            this.pRC0.ControlTag = 0;
            this.pRC0.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pRC0.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.pRC0.Glossiness = 11.36364F;
            this.pRC0.Location = new System.Drawing.Point(59, 50);
            this.pRC0.Margin = new System.Windows.Forms.Padding(10, 9, 10, 9);
            this.pRC0.Name = "pRC0";
            this.pRC0.RimColor = System.Drawing.Color.White;
            this.pRC0.RoundColor = System.Drawing.Color.DarkGreen;
            this.pRC0.Size = new System.Drawing.Size(50, 50);
            this.pRC0.TabIndex = 23;
            idBase8.Id = "\"4a317102a6e54e03881340da6ca64a17\"";
            idBase8.IntId = 1;
            idBase8.strId = "4a317102a6e54e03881340da6ca64a17";
            this.pRC0.Tag = idBase8;
            this.pRC0.ValueText = "N";
            // 
            // ParameterInGear
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pRC7);
            this.Controls.Add(this.pRC6);
            this.Controls.Add(this.pRC5);
            this.Controls.Add(this.pRC4);
            this.Controls.Add(this.pRC3);
            this.Controls.Add(this.pRC2);
            this.Controls.Add(this.pRC1);
            this.Controls.Add(this.pRC0);
            this.Name = "ParameterInGear";
            this.Size = new System.Drawing.Size(393, 100);
            this.ResumeLayout(false);

        }
        #endregion


    }
}
