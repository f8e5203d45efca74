/*
 * Draws a Parameter's value as a horizontal bar inside a rim, with the control held at a 10:1
 * width-to-height ratio. Init hooks the Parameter's events. Value events turn Value and maxValue
 * into fillPercent, boolean-state events recolour the fill through SetColor, and component-change
 * events addressed to this control's Id apply stored position, size and colours through
 * UpdateParam. Most setters and handlers set requiresRedraw and invalidate, and OnPaintBackground
 * then rebuilds a cached bitmap before drawing it. In expert mode a mouse-up writes position and
 * size back to the component and saves it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Runtime.InteropServices;
using Diagnose;
using Base;

namespace ParameterControls
{
    public class ParameterRangeControl : UserControl
    {
        #region Variables
        /// <summary>
        /// Its string form is compared with ParameterComponent.ControlId to pick this control's
        /// settings, passed to UpdateParameterComponent and the popup menu, and stored in Tag.
        /// </summary>
        public readonly IdBase Id = new IdBase(new Guid("D46997A2-11A8-40AC-89BE-B68E1096342B"));
        Parameter _parameter;
        /// <summary>
        /// Component whose settings were last applied; set by the component-change handler, read
        /// when painting the logo and written back on mouse-up.
        /// </summary>
        public ParameterComponent pc;
        /// <summary>
        /// Share of Width to fill, in percent; the setter, value handlers and paint code use it as
        /// is, and only the arrow keys keep it within 0..100.
        /// </summary>
        private int fillPercent;
        private int fillOffset;
        private int leftOffset;
        private int rightOffset;
        private int oldWidth;
        private int oldHeight;
        private int width;
        private int height;
        private int controlTag;
        /// <summary>
        /// Cached rendering of fill and rim at the control's size, rebuilt by OnPaintBackground
        /// only when it is null or requiresRedraw is set.
        /// </summary>
        private Image backgroundImg;
        private Rectangle rectImg;
        private Color fillColor = Color.Transparent;
        private Brush backGroundBrush = new SolidBrush(Color.FromArgb(255, Color.Transparent));
        private Color rimColor = Color.SlateGray;
        private Brush RimColorBrush = new SolidBrush(Color.FromArgb(100, Color.SlateGray));
        /// <summary>
        /// Set by changes that alter the picture and cleared once the bitmap is rebuilt; without it
        /// the old bitmap keeps being drawn.
        /// </summary>
        private bool requiresRedraw;
        private bool editRight = true;
        private Image logo;
        private string valueText = "O";
        private bool showBackground = true;
        private IContainer components;
        #endregion

        #region Properties

        /// <summary>
        /// The getter always returns null and the setter clears the base image, so the base class
        /// never tiles it; the value is kept in logo for OnPaintBackground.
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

        [Category("LayOut"), Description("ControlTag")]
        public int ControlTag
        {
            get { return controlTag; }
            set { controlTag = value; }
        }
        /// <summary>
        /// Set the base filling color.
        /// </summary>
        [Category("LayOut"), Description("FillColor")]
        public Color FillColor
        {
            get
            {
                return fillColor;
            }
            set
            {
                fillColor = value;
                if (backGroundBrush != null)
                    backGroundBrush.Dispose();

                // This path builds an opaque brush, while UpdateParam and SetColor use alpha 100
                // and the paint code alpha 120 for a null brush, so opacity depends on which path
                // ran last.
                backGroundBrush = new SolidBrush(Color.FromArgb(255, fillColor));

                requiresRedraw = true;
                this.Invalidate();
            }
        }
        /// <summary>
        /// Set the rim color.
        /// </summary>
        [Category("LayOut"), Description("RimColor")]
        public Color RimColor
        {
            get { return rimColor; }
            set
            {
                rimColor = value;
                if (RimColorBrush != null)
                    RimColorBrush.Dispose();
                RimColorBrush = new SolidBrush(Color.FromArgb(100, rimColor));

                requiresRedraw = true;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Set the Text of the visualized chart.
        /// Only used as text, NOT used as value.
        /// </summary>
        [Category("LayOut"), Description("Text"), DefaultValue("O")]
        public string ValueText
        {
            get { return valueText; }
            set
            {
                valueText = value;
                requiresRedraw = true;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Sets whether to show the default background image.
        /// </summary>
        [Category("Scale"), DefaultValue(true), Description("Show default background")]
        public bool ShowBackground
        {
            get { return showBackground; }
            set
            {
                showBackground = value;
                requiresRedraw = true;
                this.Invalidate();
            }
        }

        [Category("Scale"), DefaultValue(0), Description("Percent filled")]
        public int FillPercent
        {
            get { return fillPercent; }
            set
            {
                fillPercent = value;
                requiresRedraw = true;
                this.Invalidate();
            }
        }

        [Category("Scale"), DefaultValue(0), Description("Offset from beginning")]
        public int FillOffset
        {
            get { return fillOffset; }
            set
            {
                fillOffset = value;
                requiresRedraw = true;
                this.Invalidate();
            }
        }

        [Category("Scale"), DefaultValue(0), Description("Offset left")]
        public int LeftOffset
        {
            get { return leftOffset; }
            set
            {
                leftOffset = value;
                requiresRedraw = true;
                this.Invalidate();
            }
        }

        [Category("Scale"), DefaultValue(0), Description("Offset right")]
        public int RightOffset
        {
            get { return rightOffset; }
            set
            {
                rightOffset = value;
                requiresRedraw = true;
                this.Invalidate();
            }
        }

        [Category("Scale"), DefaultValue(true), Description("Edit Right")]
        public bool EditRight
        {
            get { return editRight; }
            set
            {
                editRight = value;
                requiresRedraw = true;
                this.Invalidate();
            }
        }
        #endregion

        #region Init Visualisation
        //Initialisiert die Visualisierung
        //Parameter -> Visualisiertes Ergebnis
        public void Init(Parameter SelectedParameter)
        {
            // A null parameter leaves the control unbound; each call with a parameter adds another
            // set of handlers.
            if (SelectedParameter != null)
            {
                _parameter = SelectedParameter;
                _parameter.ModeChange += new EventHandler(_parameter_ModeChange);
                _parameter.ParameterComponentChange += new EventHandler(_parameter_ParameterComponentChange);

                // The component-change handler is attached before this call, so any
                // ParameterComponentChange raised by it already reaches this control.
                _parameter.UpdateParameterComponent(this.Id.strId);
                _parameter.CurrentBlnValueChanged += new EventHandler(_parameter_CurrentBlnValueChanged);
                _parameter.CurrentValueChanged += new EventHandler(_parameter_CurrentValueChanged);
                _parameter.ChangeTrue += new EventHandler(_parameter_ChangeTrue);

                SetColor();
            }
        }
        #endregion        

        #region Konstruktoren, Eventhandler, Control
        public ParameterRangeControl()
        {
            InitializeComponent();
            InitControl();

        }

        public ParameterRangeControl(Parameter pm)
        {
            InitializeComponent();
            InitControl();
            Init(pm);
        }

        void _parameter_ModeChange(object sender, EventArgs e)
        {
            // The event passes the new mode as a boxed bool in sender; the menu is created the
            // first time the mode becomes true and stays attached when it turns false.
            if ((bool)sender)
            {
                if (this.ContextMenu == null)
                {
                    ParameterPopupMenu newMenu = new ParameterPopupMenu(_parameter, this.Id.strId);
                    this.ContextMenu = newMenu.PmMenu;
                }
            }
        }

        void _parameter_ChangeTrue(object sender, EventArgs e)
        {
            // A maxValue of zero or below gives an empty bar and avoids dividing by it; the result
            // is truncated to int and not bounded, so Value above maxValue gives over 100.
            if ((sender as Parameter).maxValue > 0)
            {
                fillPercent = (int)((sender as Parameter).Value / (sender as Parameter).maxValue * 100);
            }
            else
            {
                fillPercent = 0;
            }

            requiresRedraw = true;
            this.Invalidate();
        }

        void _parameter_CurrentValueChanged(object sender, EventArgs e)
        {
            if ((sender as Parameter).maxValue > 0)
            {
                fillPercent = (int)((sender as Parameter).Value / (sender as Parameter).maxValue * 100);

            }
            else
            {
                fillPercent = 0;
            }

            requiresRedraw = true;
            this.Invalidate();
        }

        void _parameter_ParameterComponentChange(object sender, EventArgs e)
        {
            ParameterComponent pc = sender as ParameterComponent;
            // Several controls can share one Parameter, so only a component whose ControlId equals
            // this control's Id is applied; the sender is expected to be a ParameterComponent.
            if (pc.ControlId == this.Id.strId)
            {
                this.pc = pc;
                UpdateParam(pc);
            }

        }


        void _parameter_CurrentBlnValueChanged(object sender, EventArgs e)
        {
            SetColor();
        }

        private void InitControl()
        {

            this.Tag = this.Id;
            this.ResizeRedraw = true;
            width = this.Width - 5;
            height = this.Height - 5;

            // WinForms accepts a transparent BackColor only when this style is set, so it must
            // come before the BackColor assignment below.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.Transparent;

            // Hooked after InitializeComponent, so the designer's initial Size does not go through
            // the ratio logic.
            Resize += new EventHandler(ParameterRangeControl_Resize);
        }

        void ParameterRangeControl_Resize(object sender, EventArgs e)
        {
            int newWidth = Width;

            Width = newWidth;

            // Width below 20 is raised to 20, which gives a height of 2.
            if (Width < 20)
                Width = 20;

            // A width change sets Height to a tenth of it: width 250 with oldWidth 0 gives Height
            // 25 and oldHeight 25, so the height test below finds no change. Setting Height here
            // can raise Resize again, running this handler nested.
            if (oldWidth != Width)
            {
                Height = Width / 10;
                oldHeight = Width / 10;
            }

            // Runs only when Height differs from oldHeight and derives Width back from it, e.g.
            // Height 30 gives Width 300, recorded in oldWidth.
            if (oldHeight != Height)
            {
                Width = Height * 10;
                oldWidth = Width;
            }

            // ResizeRedraw already repaints after a resize, so no Invalidate is needed; the flag
            // makes that paint rebuild the bitmap at the new size.
            requiresRedraw = true;
        }
        #endregion

        #region Helper
        private void UpdateParam(ParameterComponent pc)
        {
            if (pc != null)
            {
                // Only the next line depends on the boolean unit; every other setting below is
                // applied for any non-null component.
                if (pc.idUnit == "boolean")
                    valueText = "";

                    width = pc.ControlSize;
                    height = pc.ControlSize;
                    // X is read into Top and Y into Left, the same mapping the mouse-up handler
                    // uses when saving, so a saved position comes back unchanged.
                    Top = (int)pc.X;
                    Left = (int)pc.Y;
                    BackColor = Color.Transparent;

                    // Going through the RimColor and ShowBackground properties also marks a
                    // redraw; fillColor is set directly, so its brush is rebuilt below at alpha
                    // 100.
                    RimColor = pc.ControlRimColor;
                    if (RimColorBrush != null)
                        RimColorBrush.Dispose();
                    RimColorBrush = new SolidBrush(Color.FromArgb(100, this.rimColor));

                    ShowBackground = pc.ControlDefaultScale;

                    ForeColor = pc.ControlScaleNumbersColor;
                    fillColor = pc.ControlScaleColor;

                    if (backGroundBrush != null)
                        backGroundBrush.Dispose();
                    backGroundBrush = new SolidBrush(Color.FromArgb(100, fillColor));

                    requiresRedraw = true;
                    this.Invalidate();
            }
        }

        private void SetColor()
        {
            // Fill colours from the Parameter's flags apply only to boolean units; other units
            // keep the colour from the designer or the component.
            if (_parameter.idUnit == "boolean")
            {
                Color oldColor = fillColor;

                if (_parameter != null)
                {
                    // The checks run in order, so Yellow wins over Green and Green over Red; with
                    // no flag set fillColor stays as it was and nothing is redrawn.
                    if (_parameter.Red)
                        fillColor = Color.Red;
                    if (_parameter.Green)
                        fillColor = Color.Green;
                    if (_parameter.Yellow)
                        fillColor = Color.Yellow;
                }

                // Redraw only on an actual colour change to avoid needless repaints. The brush is
                // rebuilt here, so the painted colour follows fillColor.
                if (fillColor != oldColor)
                {
                    if (backGroundBrush != null)
                        backGroundBrush.Dispose();
                    backGroundBrush = new SolidBrush(Color.FromArgb(100, fillColor));
                    requiresRedraw = true;
                    this.Invalidate();
                }
            }
        }
        #endregion
        
        #region Event Handler

        private void ParameterRangeControl_MouseUp(object sender, MouseEventArgs e)
        {
            // Saving happens only in expert mode with both a Parameter and a component bound;
            // pc.Save is called only when the component has a DmObject.
            if (_parameter != null && pc != null && _parameter.ExpertMode)
            {
                pc.X = Top;
                pc.Y = Left;
                pc.ControlSize = Width;

                if (pc.DmObject != null)
                    pc.Save();
            }
        }

        #region KeyDown
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value; requiresRedraw = true; this.Invalidate();
            }
        }

        /// <summary>
        /// F1 and F2 open help at the same keyword index, only for parameters whose unit is value;
        /// returning true consumes the key, and other keys go to the base handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (_parameter != null && _parameter.idUnit == "value")
            {
                if (keyData == Keys.F1)
                {
                    Help.ShowHelp(this, "Transvision.chm", HelpNavigator.KeywordIndex, "Progressbar");

                    return true;
                }

                if (keyData == Keys.F2)
                {
                    Help.ShowHelp(this, "AlrevexComponents.chm", HelpNavigator.KeywordIndex, "Progressbar");
                    return true;
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        #endregion

        #region Drawing
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);

            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;

            // Rim thickness is 3% of the width: Width 250 gives 7.5, and the fill below is inset
            // by half of it, 3 px after truncation.
            float scaleWidth = (float)(this.Width * 0.03);

            // The bitmap is redrawn only on the first paint or after a change flagged by
            // requiresRedraw; later paints only copy it.
            if (backgroundImg == null || requiresRedraw)
            {
                if (backgroundImg != null)
                    backgroundImg.Dispose();
                backgroundImg = new Bitmap(this.Width, this.Height);

                Graphics gBack = Graphics.FromImage(backgroundImg);
                gBack.SmoothingMode = SmoothingMode.HighQuality;

                rectImg = new Rectangle(0, 0, this.Width, this.Height);

                if (showBackground)
                {
                    if (backGroundBrush == null)
                    {
                        backGroundBrush = new SolidBrush(Color.FromArgb(120, fillColor));
                    }
                    // Width is multiplied before dividing by 100, so the fill stays proportional.
                    // Width 250 at 40% gives 250 * 40 / 100 = 100 px.
                    int lOffset = this.Width * leftOffset / 100;
                    int rOffset = this.Width * rightOffset / 100;
                    int fillWidth = this.Width * fillPercent / 100;

                    // At Width 250, Height 25, fillPercent 40 and leftOffset 10: x = 3 + 25 = 28,
                    // y = 3, width = 100 - 7 - 25 - 0 = 68, height = 18. Both offsets shorten the
                    // fill, and a low fillPercent can make the width zero or negative.
                    Rectangle backRect = new Rectangle((int)(0.5 * scaleWidth) + lOffset, (int)(0.5 * scaleWidth), fillWidth - (int)scaleWidth - lOffset - rOffset, this.Height - (int)scaleWidth);

                    gBack.FillRectangle(backGroundBrush, backRect);

                    // The logo is stretched into the fill rectangle, so it follows fillPercent; it
                    // needs a bound component with ControlScaleTransparent set.
                    if (logo != null && pc != null && pc.ControlScaleTransparent)
                        gBack.DrawImage(logo, backRect);
                }

                if (RimColorBrush == null)
                    RimColorBrush = new SolidBrush(Color.FromArgb(100, this.rimColor));
                // The rim pen is scaleWidth wide and centred on the control's edge, so only about
                // its inner half lands inside the bitmap.
                Pen aroundRim = new Pen(RimColorBrush, scaleWidth);

                gBack.DrawRectangle(aroundRim, rectImg);

                Pen pen = new Pen(ForeColor);

                gBack.DrawRectangle(pen, rectImg);

                this.requiresRedraw = false;
            }

            e.Graphics.DrawImage(backgroundImg, rectImg);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createModeParams = base.CreateParams;
                // Adds an extended window style bit to whatever the base class returns; it is read
                // when the window handle is created.
                createModeParams.ExStyle |= 0x20;
                return createModeParams;
            }
        }
        #endregion

        /// <summary>
        /// Arrow keys move the fill by 1 within 0..100 when editRight is set. The field is changed
        /// directly and requiresRedraw is raised so the bar is redrawn.
        /// </summary>
        private void ParameterRangeControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (editRight)
            {
                // At 100 a Right press and at 0 a Left press are ignored and trigger no redraw.
                if (e.KeyCode == Keys.Right && this.fillPercent < 100)
                {
                    this.fillPercent += 1;
                    requiresRedraw = true;
                    this.Invalidate();
                }

                if (e.KeyCode == Keys.Left && this.fillPercent > 0)
                {
                    this.fillPercent  -= 1;
                    requiresRedraw = true;
                    this.Invalidate();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The cached bitmap and both brushes are released inside the components check,
            // together with components; base.Dispose runs in every case.
            if (disposing && (components != null))
            {
                components.Dispose();
                if (backgroundImg != null)
                    backgroundImg.Dispose();
                if (backGroundBrush != null)
                    backGroundBrush.Dispose();
                if (RimColorBrush != null)
                    RimColorBrush.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "ParameterRangeControl";
            this.Size = new Size(100, 10);
            this.KeyDown += new KeyEventHandler(this.ParameterRangeControl_KeyDown);
            this.MouseUp += new MouseEventHandler(this.ParameterRangeControl_MouseUp);
            this.ResumeLayout(false);
        }
    }
}
