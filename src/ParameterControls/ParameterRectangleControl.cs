/*
 * Shows a Parameter's value as a filled rectangle inside a rim, with the control kept at a 10:1
 * width-to-height ratio and the fill able to start at a percentage offset from the left. Init
 * subscribes to the Parameter. Value events turn Value and maxValue into fillPercent,
 * boolean-state events pick a fill colour in SetColor, and component-change events carrying this
 * control's Id apply stored layout and colours in UpdateParam. Changes set requiresRedraw and
 * invalidate, and OnPaintBackground redraws a cached bitmap from fillPercent and FillOffset before
 * copying it to the screen. An expert-mode mouse-up saves position and size back to the component.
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
    public class ParameterRectangleControl : UserControl
    {
        #region Variables
        /// <summary>
        /// Its string form is matched against ParameterComponent.ControlId and given to
        /// UpdateParameterComponent and the popup menu; InitControl also stores it in Tag.
        /// </summary>
        public readonly IdBase Id = new IdBase(new Guid("A3BC61B2-0BD9-4FBE-8589-C71DBCFDEBC8"));
        Parameter _parameter;
        /// <summary>
        /// Last component applied to this control; also used when painting the logo and updated and
        /// saved on mouse-up.
        /// </summary>
        public ParameterComponent pc;
        private int fillPercent;
        /// <summary>
        /// Start of the fill as a percentage of Width; it moves the fill right without shortening
        /// it.
        /// </summary>
        private int fillOffset;
        private int oldWidth;
        private int oldHeight;
        private int width;
        private int height;
        private int controlTag;
        private Image backgroundImg;
        private Rectangle rectImg;
        private Color fillColor = Color.Transparent;
        private Brush backGroundBrush = new SolidBrush(Color.FromArgb(255, Color.Transparent));
        private Color rimColor = Color.SlateGray;
        private Brush RimColorBrush = new SolidBrush(Color.FromArgb(100, Color.SlateGray));
        /// <summary>
        /// Set whenever the picture must change; OnPaintBackground rebuilds the cached bitmap while
        /// it is set and then clears it.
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
        /// Reports null and clears the base image so the base class never draws it; the image is
        /// kept as logo and drawn over the fill instead.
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

                // FillColor builds an opaque brush; UpdateParam builds one at alpha 100, and after
                // SetColor drops the brush the paint code makes one at alpha 120.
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
            // Does nothing for null; each call with a Parameter attaches another copy of every
            // handler.
            if (SelectedParameter != null)
            {
                _parameter = SelectedParameter;
                _parameter.ModeChange += new EventHandler(_parameter_ModeChange);
                _parameter.ParameterComponentChange += new EventHandler(_parameter_ParameterComponentChange);

                // Called after the component-change handler is attached, so an event raised from
                // this call is already handled here.
                _parameter.UpdateParameterComponent(this.Id.strId);
                _parameter.CurrentBlnValueChanged += new EventHandler(_parameter_CurrentBlnValueChanged);
                _parameter.CurrentValueChanged += new EventHandler(_parameter_CurrentValueChanged);
                _parameter.ChangeTrue += new EventHandler(_parameter_ChangeTrue);

                SetColor();
            }
        }
        #endregion

        #region Konstruktoren, Eventhandler, Control
        public ParameterRectangleControl()
        {
            InitializeComponent();
            InitControl();

        }

        public ParameterRectangleControl(Parameter pm)
        {
            InitializeComponent();
            InitControl();
            Init(pm);
        }

        void _parameter_ModeChange(object sender, EventArgs e)
        {
            // sender carries the mode as a boxed bool; a true mode adds the popup menu once, and a
            // later false mode leaves it in place.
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
            // With maxValue of zero or less the bar is empty, which also avoids a division by
            // zero; the percentage is truncated to int and left unbounded.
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
            // Only the component whose ControlId equals this control's Id is applied, since one
            // Parameter can feed several controls.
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

            // Needed before BackColor is set to Transparent below, which WinForms rejects without
            // this style.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.Transparent;

            // Attached after InitializeComponent, so the initial 100 by 10 size is set without
            // passing through the ratio code.
            Resize += new EventHandler(ParameterRectangleControl_Resize);
        }

        void ParameterRectangleControl_Resize(object sender, EventArgs e)
        {
            int newWidth = Width;

            Width = newWidth;

            if (Width < 20)
                Width = 20;

            // A new width fixes the height at a tenth: 300 with oldWidth 0 gives Height 30 and
            // oldHeight 30, so the next test sees no height change. Changing Height here can raise
            // Resize again inside this handler.
            if (oldWidth != Width)
            {
                Height = Width / 10;
                oldHeight = Width / 10;
            }

            // Only a height that differs from oldHeight drives the width back, as Height times 10,
            // which is then stored in oldWidth.
            if (oldHeight != Height)
            {
                Width = Height * 10;
                oldWidth = Width;
            }

            // ResizeRedraw repaints after the resize, and this flag makes that paint rebuild the
            // bitmap for the new size.
            requiresRedraw = true;
        }
        #endregion

        #region Helper
        private void UpdateParam(ParameterComponent pc)
        {
            if (pc != null)
            {
                if (pc.idUnit == "boolean")
                    valueText = "";

                width = pc.ControlSize;
                height = pc.ControlSize;
                // X goes to Top and Y to Left, matching how the mouse-up handler stores them.
                Top = (int)pc.X;
                Left = (int)pc.Y;
                BackColor = Color.Transparent;

                RimColor = pc.ControlRimColor;
                if (RimColorBrush != null)
                    RimColorBrush.Dispose();
                RimColorBrush = new SolidBrush(Color.FromArgb(100, this.rimColor));

                ShowBackground = pc.ControlDefaultScale;

                ForeColor = pc.ControlScaleNumbersColor;
                // Assigned to the field, not the property, so the brush is rebuilt just below at
                // alpha 100 instead of opaque.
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
            // Only boolean units take their fill colour from the Parameter's Red, Green and Yellow
            // flags.
            if (_parameter.idUnit == "boolean")
            {
                Color oldColor = fillColor;

                if (_parameter != null)
                {
                    // Later checks override earlier ones: Yellow beats Green, Green beats Red; no
                    // flag leaves the colour unchanged.
                    if (_parameter.Red)
                        fillColor = Color.Red;
                    if (_parameter.Green)
                        fillColor = Color.Green;
                    if (_parameter.Yellow)
                        fillColor = Color.Yellow;
                }

                if (fillColor != oldColor)
                {
                    if (backGroundBrush != null)
                        backGroundBrush.Dispose();
                    // The brush is left null here, so the next paint creates it from the new
                    // fillColor at alpha 120.
                    backGroundBrush = null;
                    requiresRedraw = true;
                    this.Invalidate();
                }
            }
        }
        #endregion

        #region Event Handler
        #region OnMouseThings
        private void ParameterRectangleControl_MouseUp(object sender, MouseEventArgs e)
        {
            // Writes the control's Top, Left and Width into the component in expert mode; Save
            // runs only when the component has a DmObject.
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
                base.ForeColor = value;
                requiresRedraw = true;
                this.Invalidate();
            }
        }

        /// <summary>
        /// For value units F1 and F2 open help at the same keyword and are consumed by returning
        /// true; all other keys and units fall through to the base.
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

        #endregion

        #region Drawing
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);

            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;

            // The rim is 3% of the width thick: at Width 250 it is 7.5, and half of it truncated,
            // 3 px, insets the fill from the edges.
            float scaleWidth = (float)(this.Width * 0.03);

            // Paints reuse the bitmap unless it is missing or a change has set requiresRedraw.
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
                    // Width is multiplied before dividing by 100, so the fill stays proportional. At
                    // width 250, an offset of 10 is 25 px and a fill of 50% is 125 px.
                    int fOffset = this.Width * fillOffset / 100;
                    int fillWidth = this.Width * fillPercent / 100;

                    // At Width 250, Height 25, fillOffset 10 and fillPercent 50: x = 3 + 25 = 28,
                    // y = 3, width = 125 - 7 = 118, height = 18. The offset moves the bar without
                    // shortening it, so offset plus fill above 100 can push its end past the right
                    // edge.
                    Rectangle backRect = new Rectangle((int)(0.5 * scaleWidth) + fOffset, (int)(0.5 * scaleWidth), fillWidth - (int)scaleWidth, this.Height - (int)scaleWidth);

                    gBack.FillRectangle(backGroundBrush, backRect);

                    // The logo is stretched to the fill rectangle and needs a bound component with
                    // ControlScaleTransparent set.
                    if (logo != null && pc != null && pc.ControlScaleTransparent)
                        gBack.DrawImage(logo, backRect);
                }

                if (RimColorBrush == null)
                    RimColorBrush = new SolidBrush(Color.FromArgb(100, this.rimColor));
                // The rim pen is centred on the outer edge, so only about half of its width falls
                // inside the bitmap.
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
                // Adds an extended style bit to the base parameters each time the window handle is
                // created.
                createModeParams.ExStyle |= 0x20;
                return createModeParams;
            }
        }
        #endregion

        /// <summary>
        /// Steps the fill by 1 within 0..100 and redraws the control.
        /// </summary>
        private void ParameterRectangleControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (editRight)
            {
                if (e.KeyCode == Keys.Right && this.fillPercent < 100)
                {
                    this.fillPercent += 1;
                }

                if (e.KeyCode == Keys.Left && this.fillPercent > 0)
                {
                    this.fillPercent  -= 1;
                }

                // The redraw is flagged for every key while EditRight is set, including keys that
                // leave fillPercent unchanged.
                requiresRedraw = true;
                this.Invalidate();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Bitmap and brushes are released only together with components, inside this check;
            // base.Dispose always runs.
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

        /// <summary>
        /// Sets the default size, already at the 10:1 ratio, and attaches the KeyDown and MouseUp
        /// handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "ParameterRectangleControl";
            this.Size = new Size(100, 10);
            this.KeyDown += new KeyEventHandler(this.ParameterRectangleControl_KeyDown);
            this.MouseUp += new MouseEventHandler(this.ParameterRectangleControl_MouseUp);
            this.ResumeLayout(false);
        }
    }
}
