/*
 * Shows a row of nine round buttons labelled R, N and 1 to 7 under a band holding the parameter's
 * unit text, and ties them to a Diagnose.Parameter. Init subscribes to the parameter's events.
 * Value changes of enum parameters light the button whose ControlTag equals the selected enum
 * index, component changes that match this control's Id set its size and place, and mode changes
 * add a popup menu. A button click runs the component's Lua script with that button's tag. The
 * background is drawn into a cached bitmap and rebuilt only when requiresRedraw is set.
 * MyLinearAxis is a separate OxyPlot axis that labels ticks with six decimals.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Media;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using OxyPlot.WindowsForms;

namespace ParameterControls
{
    public class MyLinearAxis : LinearAxis
    {
        protected override string FormatValueOverride(double x)
        {
            // A fixed en-US culture gives the same separators on every machine, e.g. 1234.5
            // becomes "1,234.500000 " with the trailing space from the format string.
            var c = new System.Globalization.CultureInfo("en-US");
            return string.Format("{0} ", x.ToString("N6", c));
        }
    }
    public partial class ParameterInDSG7Gear : UserControl
    {
        /// <summary>
        /// Number styles used with the en-US culture when the current value text is parsed.
        /// </summary>
        private NumberStyles styles;
        private Diagnose.Parameter _parameter;

        /// <summary>
        /// The getter always reports no image, so the base class never paints one; the setter keeps
        /// the image in logo and forces a rebuild of the cached background.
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

        /// <summary>
        /// Last widths and heights seen by the resize handler, used to tell which side changed;
        /// zero before the first resize.
        /// </summary>
        int oldWidth, oldHeight;
        /// <summary>
        /// Set by every property or event that changes the look; OnPaintBackground rebuilds
        /// backgroundImg only while this is true and then clears it.
        /// </summary>
        bool requiresRedraw;

        /// <summary>
        /// ControlTag of the button shown as active; matched against each ParameterRoundControl in
        /// SetActiveControl.
        /// </summary>
        private int activeTag;

        CultureInfo culture = new CultureInfo("en-US");
        /// <summary>
        /// Width scale factor from the resize handler, read only by ResizeControls; it is 1 after
        /// the first resize.
        /// </summary>
        float ratio;

        private Image backgroundImg; // store background drawing
        private Image logo; // background drawing in designer
        private Rectangle rectImg;
        /// <b>Show solid dail background</b>
        /// </summary>
        private bool showBackground = true;
        private Color dialColor = Color.Honeydew;
        private Color rimColor = Color.AntiqueWhite;

        [System.ComponentModel.Category("Activate")]
        [System.ComponentModel.Description("ActiveTag")]
        public int ActiveTag
        {
            get { return activeTag; }
            // Setting the tag restyles all buttons at once; unlike the value-change path, it
            // leaves LastActiveTag unchanged.
            set { activeTag = value; SetActiveControl();}
        }

        [System.ComponentModel.Category("Look")]
        [System.ComponentModel.Description("DailColor")]
        public Color DailColor
        {
            get { return dialColor; }
            // Colour changes only mark the cache stale and invalidate; the new colour appears when
            // OnPaintBackground rebuilds the bitmap.
            set { dialColor = value; requiresRedraw = true; Invalidate(); }
        }

        [System.ComponentModel.Category("Look")]
        [System.ComponentModel.Description("Rimcolor")]
        public Color RimColor
        {
            get { return rimColor; }
            set { rimColor = value; requiresRedraw = true; Invalidate(); }
        }

        [System.ComponentModel.Category("Look"), System.ComponentModel.Description("Show default background"),
        System.ComponentModel.DefaultValue(true)]
        public bool ShowBackground { get { return showBackground; } set { showBackground = value; requiresRedraw = true; Invalidate(); } }

        /// <summary>
        /// Fixed identity of this control; its strId is sent to the parameter and is the key that
        /// ParameterComponentChange events must match.
        /// </summary>
        public readonly Base.IdBase Id = new Base.IdBase(new Guid("34C05F90-E516-4BA0-B16B-3A65B00EF8C3"));

        /// <summary>
        /// Starts at -2 so that the first enum index reported, unless it is -2, differs from it and
        /// triggers a restyle.
        /// </summary>
        int LastActiveTag = -2;
        private Diagnose.ParameterComponent pc;

        public ParameterInDSG7Gear()
        {
            InitializeComponent();

            InitControl();
            
        }

        public ParameterInDSG7Gear(Diagnose.Parameter pm)
        {
            InitializeComponent();
            InitControl();
            // InitControl has to run before Init so that Tag, styles and event hooks are in place
            // when the parameter first calls back.
            Init(pm);
        }

        string dialtext = "";
        /// <summary>
        /// Does nothing for a null parameter, leaving the control unbound and its clicks ignored.
        /// </summary>
        public void Init(Diagnose.Parameter SelectedParameter)
        {
            if (SelectedParameter != null)
            {
                _parameter = SelectedParameter;

                dialtext = _parameter.Eenheid;

                _parameter.ModeChange += new EventHandler(_parameter_ModeChange);
                // The component handler is attached before UpdateParameterComponent is called, so
                // a component change raised during that call already reaches this control.
                _parameter.ParameterComponentChange += new EventHandler(_parameter_ParameterComponentChange);
                _parameter.UpdateParameterComponent(Id.strId);

                _parameter.CurrentValueChanged += new EventHandler(_parameter_CurrentValueChanged);
               
            }

        }

        void _parameter_ParameterComponentChange(object sender, EventArgs e)
        {
            Diagnose.ParameterComponent pc = sender as Diagnose.ParameterComponent;
            // Components for other controls share the event, so only the one whose ControlId
            // equals this control's strId is kept and applied.
            if (pc.ControlId == Id.strId)
            {
                this.pc = pc;
                UpdateParam(pc);
            }
            
        }


        void _parameter_ModeChange(object sender, EventArgs e)
        {
            // The sender carries the mode flag as a bool; the menu is built once, on the first
            // switch to true, and kept afterwards.
            if ((bool)sender == true)
            {
                if (this.ContextMenu == null)
                {
                    ParameterPopupMenu ppm = new ParameterPopupMenu(_parameter, Id.strId);
                    this.ContextMenu = ppm.PmMenu;
                }
            }
        }

        private void InitControl()
        {
            this.Tag = Id;
            styles = NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite
                                        | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint;
            // User painting with double buffering and a transparent back colour lets
            // OnPaintBackground draw the whole face itself without flicker.
            this.ResizeRedraw = true;
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.BackColor = Color.Transparent;
            this.Resize += new EventHandler(ParameterInDSG7Gear_Resize);
            this.MouseUp += new MouseEventHandler(ParameterInDSG7Gear_MouseUp);
            requiresRedraw = true;
        }

        void ParameterInDSG7Gear_MouseUp(object sender, MouseEventArgs e)
        {
            if (_parameter != null)
            {
                if (pc != null)
                {
                    // Layout is written back only in expert mode. Top goes to X and Left to Y, the
                    // same pairing UpdateParam reads, so a saved position comes back unchanged.
                    if (_parameter.ExpertMode == true)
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
            }
        }

        void ParameterInDSG7Gear_Resize(object sender, EventArgs e)
        {
            // Keeps width at least 150 and height a quarter of width; e.g. a width of 400 gives
            // height 100, and 100 is raised to 150 with height 37 by integer division.
            if (this.Width < 150)
            {
                this.Width = 150;
            }
            if (oldWidth != this.Width)
            {
                
                if (oldWidth == 0)
                {
                    ratio = 1;
                }
                else
                {
                    ratio = this.Width / oldWidth;
                }
                this.Height = this.Width / 4;
                oldHeight = this.Height;
            }

            // The width branch runs first, so when both sides change the width decides; a height
            // change alone sets width to four times the height.
            if (oldHeight != this.Height)
            {
                this.Width = this.Height * 4;
                oldWidth = this.Width;
            }
            requiresRedraw = true;
        }

        private void SetActiveControl()
        {
            foreach (Control c in this.Controls)
            {
                if (c is ParameterRoundControl)
                {
                    // Exactly the button whose ControlTag matches is drawn red and pressed, all
                    // others white and released; if no tag matches, every button ends up released.
                    if ((c as ParameterRoundControl).ControlTag == activeTag)
                    {
                        c.ForeColor = Color.Red;
                        (c as ParameterRoundControl).Press(true);
                    }
                    else
                    {
                        c.ForeColor = Color.White;
                        (c as ParameterRoundControl).Press(false);
                    }

                }
            }
        }

        void UpdateParam(Diagnose.ParameterComponent pc)
        {
            if (pc != null)
            {
                // Width and height both get ControlSize, but the resize handler then restores the
                // four-to-one shape, so in effect only the width is taken from the component.
                this.Width = pc.ControlSize;
                this.Height = pc.ControlSize;
                this.Top = pc.X; 
                this.Left = pc.Y;
                this.BackColor = Color.Transparent;
                this.ForeColor = pc.ControlScaleNumbersColor;
                requiresRedraw = true;
                this.Invalidate();
            } 
        }

        private void ResizeControls(Control c)
        {
            if (c.Controls.Count > 0)
            {
                foreach (Control c2 in c.Controls)
                {
                    double newSize = c2.Width * ratio;
                    c2.Width = (int)newSize;
                }
            }
        }

        void _parameter_CurrentValueChanged(object sender, EventArgs e)
        {
            // Only enum parameters move the highlight; the selected enum entry's Index is used
            // directly as the button ControlTag.
            if (_parameter.idUnit == "enum")
            {
                if (_parameter.SelectedEnumTable != null)
                {
                    activeTag = _parameter.SelectedEnumTable.Index;
                    
                    // Restyling happens only when the index actually changes, so repeated values
                    // with the same selection cause no redraw.
                    if (LastActiveTag != activeTag)
                    {
                        LastActiveTag = activeTag;
                        SetActiveControl();
                        double val = 0;
                        Double.TryParse(_parameter.CurrentValue, styles, culture, out val);
                    }
                }
            }
        }

        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            // F1 and F2 open two different help files at the keyword index; returning true marks
            // the key as handled so it is not passed on.
            if (keyData == System.Windows.Forms.Keys.F1)
            {
                HelpNavigator navigator = HelpNavigator.KeywordIndex;

                Help.ShowHelp(this, "Transvision.chm", navigator, "Versnelling");
                return true;
            }

            if (keyData == System.Windows.Forms.Keys.F2)
            {
                HelpNavigator navigator = HelpNavigator.KeywordIndex;
              
                Help.ShowHelp(this, "AlrevexComponents.chm", navigator, "Versnelling");
                return true;
            }
            
            return base.ProcessCmdKey(ref msg, keyData);
        }

        void getLuaScript(string buttonPressed)
        {
            // Needs pc to be set by a matching component change. Path and name are joined, then
            // split on commas: the first part is the script, and up to three more become Arg2 to
            // Arg4, e.g. "gear.lua,a,b" gives script "gear.lua", Arg2 "a", Arg3 "b"; parts after
            // the fourth are ignored.
            string script = pc.ScriptFilePath+pc.ScriptFileName;
            Diagnose.LuaArgs la = new Diagnose.LuaArgs();
            string[] scriptArray = script.Split(',');
            // Split always returns at least one element, so this branch is taken even for an empty
            // string.
            if (scriptArray.Length != 0)
            {
                // Arg1 is the clicked button's ControlTag, not its label; going by the designer,
                // the button labelled 6 sends "8" and the one labelled 7 sends "9".
                la.Arg1 = buttonPressed;
                if (scriptArray.Length > 1)
                {
                    for (int i = 1; i < scriptArray.Length; i++)
                    {
                        switch (i)
                        {
                            
                            case 1:
                                la.Arg2 = scriptArray[1];
                                break;
                            case 2:
                                la.Arg3 = scriptArray[2];
                                break;
                            case 3:
                                la.Arg4 = scriptArray[3];
                                break;
                        }
                    }
                }
                _parameter.ExecuteLuaScript(scriptArray[0], la);
            }
        }

        private void pRC1_MouseClick(object sender, MouseEventArgs e)
        {
            if (sender is ParameterRoundControl)
            {
                if (_parameter != null)
                {
                    // Clicks are ignored while a script runs. A Ctrl-click shows the button
                    // released and a plain click shows it pressed, but both run the script.
                    if (_parameter.ScriptRunning == false)
                    {
                        if (Control.ModifierKeys == Keys.Control)
                        {
                            (sender as ParameterRoundControl).Press(false);
                        }
                        else
                        {
                            (sender as ParameterRoundControl).Press(true);
                        }
                        getLuaScript((sender as ParameterRoundControl).ControlTag.ToString());
                    }
                }
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            e.Graphics.FillRectangle(Brushes.Transparent, new Rectangle(0, 0, this.Width, this.Height));
            // The face is built only when missing or stale; later paints just copy the cached
            // bitmap, which keeps repaints cheap.
            if (backgroundImg == null || requiresRedraw)
            {
                if (backgroundImg != null)
                    backgroundImg.Dispose();
                backgroundImg = new Bitmap(this.Width, this.Height);
                Graphics bg = Graphics.FromImage(backgroundImg);
                bg.SmoothingMode = SmoothingMode.HighQuality;
                rectImg = new Rectangle(0,0,this.Width,this.Height);
                Pen p, p2;

                //If defaulted to backgroundless
                if (showBackground)
                {
                    Brush b = new SolidBrush(Color.FromArgb(120, dialColor));
                    bg.FillRectangle(b, 0, 0, Width, Height);
                    b.Dispose();
                }
                
                // Rim thickness is 3% of width; at width 400 it is 12, so the text band is at
                // (6,6) with width 388 and height 100/2 - 12 = 38.
                float rimThickness = (float)(this.Width * 0.03);

                var Rect = new Rectangle((int)(rimThickness * 0.5), (int)(rimThickness * 0.5), this.Width - (int)rimThickness, (int)this.Height / 2 - (int)rimThickness);

                StringFormat sf = new StringFormat();
                string s = dialtext;
                int len = s.Length;
                // Font size is width divided by the text length, with length raised to at least 2
                // when the text has 0 or 1 characters; "km/h" at width 400 gives size 100.
                if (len <= 1)
                    len++;
                Font custFont = new Font(this.Font.FontFamily, (this.Width/ len), this.Font.Style);

                SizeF sizeHint = bg.MeasureString(s, custFont);
                Brush b1 = new SolidBrush(Color.FromArgb(120, this.ForeColor));
                bg.FillRectangle(b1, Rect);
                // The text is centred on half the width plus the rim thickness (212 at width 400)
                // and clipped to the band so a large font cannot spill below it.
                float centerX = (this.Width /2) + rimThickness;
                float nameY = 0;
                Brush b2 = new SolidBrush(ForeColor);
                StringFormat m = new StringFormat(StringFormatFlags.NoClip);
                m.Alignment = StringAlignment.Center;
                bg.SetClip(Rect);
                bg.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                bg.DrawString(s, custFont, b2, new PointF(centerX, nameY), m);
                bg.ResetClip();

                // The rim is drawn twice: a wide half-transparent pen for the band and a one-pixel
                // solid pen for the edge.
                p = new Pen(Color.FromArgb(100, rimColor), (float)(this.Width * 0.03));
                bg.DrawRectangle(p,rectImg);

                p2 = new Pen(rimColor);
                bg.DrawRectangle(p2,rectImg);

                // The drawing objects are released once the bitmap is complete.
                p.Dispose();
                p2.Dispose();
                b1.Dispose();
                b2.Dispose();
                custFont.Dispose();
                bg.Dispose();
                
                requiresRedraw = false;
            }

            // Drawn into rectImg, which holds the control's size from the last rebuild.
            e.Graphics.DrawImage(backgroundImg, rectImg);
        }

        // Disposing
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                backgroundImg.Dispose();
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
