/*
 * A WinForms control for an enum-valued parameter that shows a column of round position buttons
 * and an optional drop-down, and marks in red the button whose ControlTag equals the active index.
 * Init attaches handlers to the parameter and asks it for a component record; when a record
 * carrying this control's id arrives, UpdateParam applies its size and position and fills the
 * list. Each value change sets activeTag from the selected enum entry and recolours the buttons.
 * In expert mode, releasing the mouse writes the current position and size back into the record.
 * The background is painted once into a cached bitmap and rebuilt only when it is missing or
 * requiresRedraw is set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Globalization;
using System.Windows.Forms;

namespace ParameterControls
{
    public class ParameterGearLever : UserControl
    {
        // fields
        private NumberStyles styles;
        /// <summary>
        /// Null until Init receives a non-null parameter; the value-change and mouse handlers read
        /// it.
        /// </summary>
        private Diagnose.Parameter _parameter;
        /// <summary>
        /// Last sizes seen by the Resize handler; an oldWidth of zero makes the first ratio 1.
        /// </summary>
        private int oldWidth, oldHeight;

        /// <summary>
        /// requiresRedraw is set by every look or size change and cleared once OnPaintBackground
        /// has rebuilt the cached bitmap.
        /// </summary>
        private bool requiresRedraw, showList;
        /// <summary>
        /// Set by the Resize handler; ResizeControls multiplies child widths by it.
        /// </summary>
        private float ratio;
        /// <summary>
        /// logo holds whatever was assigned through BackgroundImage and is disposed together with
        /// the control.
        /// </summary>
        private Image backgroundImg, logo;
        private Rectangle rectImg;

        private bool showBackground = true;
        /// <summary>
        /// The default of 5 equals the ControlTag of the button labelled "D" in
        /// InitializeComponent.
        /// </summary>
        private int activeTag = 5;

        /// <summary>
        /// strId is the key used to match component records and to build the popup menu;
        /// InitControl also stores this object in Tag.
        /// </summary>
        public readonly Base.IdBase Id = new Base.IdBase(new Guid("E53CA624-2F37-458F-A923-2F357115FCA6"));
        /// <summary>
        /// A fixed culture makes the decimal point parse the same whatever the user's regional
        /// settings are.
        /// </summary>
        private CultureInfo culture = new CultureInfo("en-US");
        private Color dialColor = Color.Honeydew;
        private Color rimColor = Color.AntiqueWhite;

        /// <summary>
        /// The record taken from the last matching ParameterComponentChange; the mouse handler
        /// writes position and size back into it.
        /// </summary>
        public Diagnose.ParameterComponent pc;
        private System.ComponentModel.IContainer components;
        private ComboBox cmbBxPosition;
        private ParameterRoundControl parameterRoundControl1;
        private ParameterRoundControl parameterRoundControl5;
        private ParameterRoundControl parameterRoundControl8;
        private ParameterRoundControl parameterRoundControl2;
        private ParameterRoundControl parameterRoundControl3;
        private ParameterRoundControl parameterRoundControl4;
        private ParameterRoundControl parameterRoundControl6;
        private ParameterRoundControl parameterRoundControl7;
        private Label label1;

        // ctor
        public ParameterGearLever()
        {
            InitializeComponent();
            InitControl();
        }

        public ParameterGearLever(Diagnose.Parameter pm)
        {
            InitializeComponent();
            InitControl();
            // Init must follow InitializeComponent, because its handlers use cmbBxPosition.
            Init(pm);
        }

        /// <summary>
        /// Show the list box
        /// </summary>
        public bool ShowList
        {
            get { return showList; }
            set
            {
                showList = value;
                // UpdateParam fills the list only while this is true, so turning it on later
                // leaves the list empty until the next component update.
                cmbBxPosition.Visible = showList;
            }
        }

        /// <summary>
        /// Gets or sets a background image for the control
        /// </summary>
        public override Image BackgroundImage
        {
            // The getter always returns null; the assigned image is kept in logo, and the base
            // property is cleared.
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
        /// Gets or sets the tag for active control
        /// </summary>
        [Category("Activate"), Description("ActiveTag")]

        public int ActiveTag
        {
            get { return activeTag; }
            set
            {
                activeTag = value;
                // The buttons are recoloured at once, so there is no need to wait for the next
                // value change.
                SetActiveControl();
            }
        }

        /// <summary>
        /// Gets or sets the color of the dial
        /// </summary>
        [Category("Look"), Description("DailColor")]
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
        /// Gets or sets the colour of the rim of the dial
        /// </summary>
        [Category("Look"), Description("Rimcolor")]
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
        /// Whether or not to show the default background
        /// </summary>
        [Category("Look")]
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

        public void Init(Diagnose.Parameter SelectedParameter)
        {
            if (SelectedParameter != null)
            {
                _parameter = SelectedParameter;
                // ComponentChange is attached before UpdateParameterComponent is called, so a
                // record raised during that call reaches this control.
                _parameter.ModeChange += _parameter_ModeChange;
                _parameter.ParameterComponentChange += _parameter_ParameterComponentChange;
                _parameter.UpdateParameterComponent(Id.strId);
                _parameter.CurrentValueChanged += _parameter_CurrentValueChanged;
            }
        }
        
        private void _parameter_ModeChange(object sender, EventArgs e)
        {
            // sender is the mode flag itself, cast to bool; the popup menu is built once, the
            // first time the flag is true.
            if ((bool)sender && ContextMenu == null)
            {
                var menu = new ParameterPopupMenu(_parameter, Id.strId);
                ContextMenu = menu.PmMenu;
            }
        }

        private void _parameter_ParameterComponentChange(object sender, EventArgs e)
        {
            var p_c = sender as Diagnose.ParameterComponent;
            // Records meant for other controls share this event and are ignored by comparing ids.
            if (p_c.ControlId == Id.strId)
            {
                pc = p_c;
                UpdateParam(pc);
            }
        }

        private void InitControl()
        {
            Tag = Id;
            // Surrounding whitespace, a leading sign and a decimal point are accepted; thousands
            // separators and exponents are not.
            styles = NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign |
                     NumberStyles.AllowDecimalPoint;

            ResizeRedraw = true;
            // Transparent BackColor needs SupportsTransparentBackColor; the other styles give
            // double-buffered, fully user-drawn painting.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            BackColor = Color.Transparent;
            Resize += ParameterGearLever_Resize;
            MouseUp += ParameterGearLever_MouseUp;

            requiresRedraw = true;
        }

        private void SetActiveControl()
        {
            // Only ParameterRoundControl children are recoloured; the combo box and the label keep
            // their colours. Example: activeTag 6 turns the "N" button red and all others white.
            foreach (Control c in Controls)
            {
                if (c is ParameterRoundControl)
                {
                    if ((c as ParameterRoundControl).ControlTag == activeTag)
                    {
                        c.ForeColor = Color.Red;
                    }
                    else
                    {
                        c.ForeColor = Color.White;
                    }
                }
            }
        }

        private void UpdateParam(Diagnose.ParameterComponent pc)
        {
            if (pc != null)
            {
                Width = pc.ControlSize;
                Height = pc.ControlSize;
                // Top comes from X and Left from Y; the mouse handler writes back with the same
                // pairing, so a save and reload keeps the position.
                Top = pc.X;
                Left = pc.Y;
                BackColor = Color.Transparent;
                ForeColor = pc.ControlScaleNumbersColor;

                requiresRedraw = true;
                Invalidate();
                // Items are appended without clearing, so each matching component update adds the
                // rows again.
                if (_parameter.idUnit == "enum" && ShowList)
                {
                    cmbBxPosition.DisplayMember = "value";
                    foreach (Diagnose.EnumTable Row in _parameter.GetTableList(false))
                    {
                        cmbBxPosition.Items.Add(Row);
                    }
                    
                }
            }
        }

        private void _parameter_CurrentValueChanged(object sender, EventArgs e)
        {
            
            // Non-enum parameters, or an enum with no selected entry, leave the buttons and the
            // list unchanged.
            if (_parameter.idUnit == "enum" && _parameter.SelectedEnumTable != null)
            {
                if (ShowList)
                {
                   cmbBxPosition.SelectedItem = _parameter.SelectedEnumTable;
                   cmbBxPosition.Text = _parameter.SelectedEnumTable.value;
                 
                }
                // The entry's Index is compared with the buttons' ControlTag values (5 to 8, 10 to
                // 12 and 14).
                activeTag = _parameter.SelectedEnumTable.Index;
                SetActiveControl();
                double db = 0;
                double.TryParse(_parameter.CurrentValue, styles, culture, out db);
            }
        }

        private void ParameterGearLever_MouseUp(object sender, MouseEventArgs e)
        {
            // Only in expert mode, and after a record has arrived; without a DmObject the new
            // values stay in memory and are not saved.
            if (_parameter != null && pc != null && _parameter.ExpertMode == true)
            {
                
                pc.X = Top;
                pc.Y = Left;
                pc.ControlSize = Width;
                if (pc.DmObject != null)
                {
                    pc.Save();
                }
            }
        }

        /// <summary>
        /// Scales the width of each direct child of c by ratio; heights and locations are left as
        /// they are.
        /// </summary>
        private void ResizeControls(Control c)
        {
            if (c.Controls.Count > 0)
            {
                foreach (Control o in c.Controls)
                {
                    o.Width = (int)(o.Width * ratio);
                }
            }
        }

        private void ParameterGearLever_Resize(object sender, EventArgs e)
        {
            // Enforces a minimum width of 150; setting Width raises Resize again.
            if (Width < 150)
            {
                Width = 150;
            }

            if (oldWidth != Width)
            {
                if (oldWidth == 0)
                {
                    ratio = 1;
                }
                else
                {
                    // This is integer division: 300/150 gives 2, while 225/150 gives 1.
                    ratio = Width / oldWidth;
                }
                // Height is kept at twice the width. Setting it raises Resize again, and oldHeight
                // already matches, so the height branch then does nothing.
                Height = Width*2;
                oldHeight = Width*2;
            }

            // A change to the height alone sets the width to half of it, for example 400 gives
            // 200.
            if (oldHeight != Height)
            {
                Width = Height / 2;
                oldWidth = Width;
            }
            // Marks the cached bitmap as stale; the ResizeRedraw style then causes a repaint.
            requiresRedraw = true;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // F1 and F2 open the keyword index of two help files at the same topic; returning true
            // consumes the key.
            if (keyData == Keys.F1)
            {
                HelpNavigator nav = HelpNavigator.KeywordIndex;
                Help.ShowHelp(this, "Transvision.chm", nav, "Keuzehendel");
                return true;
            }

            if (keyData == Keys.F2)
            {
                HelpNavigator nav = HelpNavigator.KeywordIndex;
                Help.ShowHelp(this, "AlrevexComponents.chm", nav, "Keuzehendel");
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            // The bitmap is rebuilt at the current size, so it always matches the bounds it is
            // drawn into.
            if (backgroundImg == null || requiresRedraw == true)
            {
                backgroundImg = new Bitmap(Width, Height);
                Graphics Buffergraphics = Graphics.FromImage(backgroundImg);

                Buffergraphics.SmoothingMode = SmoothingMode.HighQuality;

                rectImg = new Rectangle(0, 0, Width, Height);

                if (showBackground)
                {
                    // semi-transparent DailColor;
                    Brush brush = new SolidBrush(Color.FromArgb(120, dialColor));

                    Buffergraphics.FillRectangle(brush, 0, 0, Width, Height);
                }
                // The pen is 3% of the width (4.5 px at 150) and is centred on the rectangle's
                // edges, so part of it falls outside the bitmap.
                var newPen = new Pen(new SolidBrush(Color.FromArgb(100, rimColor)),
                    (float)(Width * 0.03)); // thickest layer of mock-glass
                Buffergraphics.DrawRectangle(newPen, rectImg);

                // add a border
                var pn2 = new Pen(rimColor);
                Buffergraphics.DrawRectangle(pn2, rectImg);

                requiresRedraw = false;
            }
            // Between rebuilds the cached bitmap is only copied, which keeps repaints cheap.
            e.Graphics.DrawImage(backgroundImg, rectImg);
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components, the cached bitmap and the logo, so an image
            // assigned through BackgroundImage becomes owned by this control.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (backgroundImg != null)
                {
                    backgroundImg.Dispose();
                }

                if (logo != null)
                {
                    logo.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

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
            this.cmbBxPosition = new System.Windows.Forms.ComboBox();
            this.parameterRoundControl7 = new ParameterControls.ParameterRoundControl();
            this.parameterRoundControl6 = new ParameterControls.ParameterRoundControl();
            this.parameterRoundControl4 = new ParameterControls.ParameterRoundControl();
            this.parameterRoundControl3 = new ParameterControls.ParameterRoundControl();
            this.parameterRoundControl2 = new ParameterControls.ParameterRoundControl();
            this.parameterRoundControl8 = new ParameterControls.ParameterRoundControl();
            this.parameterRoundControl5 = new ParameterControls.ParameterRoundControl();
            this.parameterRoundControl1 = new ParameterControls.ParameterRoundControl();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cmbBxPosition
            // 
            this.cmbBxPosition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbBxPosition.FormattingEnabled = true;
            this.cmbBxPosition.Location = new System.Drawing.Point(3, 60);
            this.cmbBxPosition.Name = "cmbBxPosition";
            this.cmbBxPosition.Size = new System.Drawing.Size(142, 21);
            this.cmbBxPosition.TabIndex = 21;
            this.cmbBxPosition.Visible = false;
            // 
            // parameterRoundControl7
            // 
            this.parameterRoundControl7.BackColor = System.Drawing.Color.Transparent;
            this.parameterRoundControl7.ControlTag = 10;
            this.parameterRoundControl7.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.parameterRoundControl7.Glossiness = 11.36364F;
            this.parameterRoundControl7.Location = new System.Drawing.Point(56, 102);
            this.parameterRoundControl7.Margin = new System.Windows.Forms.Padding(10, 9, 10, 9);
            this.parameterRoundControl7.Name = "parameterRoundControl7";
            this.parameterRoundControl7.RimColor = System.Drawing.Color.White;
            this.parameterRoundControl7.RoundColor = System.Drawing.Color.Black;
            this.parameterRoundControl7.Size = new System.Drawing.Size(50, 50);
            this.parameterRoundControl7.TabIndex = 29;
            idBase1.Id = "\"4a317102a6e54e03881340da6ca64a17\"";
            idBase1.IntId = 1;
            idBase1.strId = "4a317102a6e54e03881340da6ca64a17";
            this.parameterRoundControl7.Tag = idBase1;
            this.parameterRoundControl7.ValueText = "+";
            // 
            // parameterRoundControl6
            // 
            this.parameterRoundControl6.BackColor = System.Drawing.Color.Transparent;
            this.parameterRoundControl6.ControlTag = 11;
            this.parameterRoundControl6.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.parameterRoundControl6.Glossiness = 11.36364F;
            this.parameterRoundControl6.Location = new System.Drawing.Point(56, 206);
            this.parameterRoundControl6.Margin = new System.Windows.Forms.Padding(10, 9, 10, 9);
            this.parameterRoundControl6.Name = "parameterRoundControl6";
            this.parameterRoundControl6.RimColor = System.Drawing.Color.White;
            this.parameterRoundControl6.RoundColor = System.Drawing.Color.Black;
            this.parameterRoundControl6.Size = new System.Drawing.Size(50, 50);
            this.parameterRoundControl6.TabIndex = 28;
            idBase2.Id = "\"4a317102a6e54e03881340da6ca64a17\"";
            idBase2.IntId = 1;
            idBase2.strId = "4a317102a6e54e03881340da6ca64a17";
            this.parameterRoundControl6.Tag = idBase2;
            this.parameterRoundControl6.ValueText = "-";
            // 
            // parameterRoundControl4
            // 
            this.parameterRoundControl4.BackColor = System.Drawing.Color.Transparent;
            this.parameterRoundControl4.ControlTag = 14;
            this.parameterRoundControl4.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.parameterRoundControl4.Glossiness = 11.36364F;
            this.parameterRoundControl4.Location = new System.Drawing.Point(56, 154);
            this.parameterRoundControl4.Margin = new System.Windows.Forms.Padding(10, 9, 10, 9);
            this.parameterRoundControl4.Name = "parameterRoundControl4";
            this.parameterRoundControl4.RimColor = System.Drawing.Color.White;
            this.parameterRoundControl4.RoundColor = System.Drawing.Color.Black;
            this.parameterRoundControl4.Size = new System.Drawing.Size(50, 50);
            this.parameterRoundControl4.TabIndex = 27;
            idBase3.Id = "\"4a317102a6e54e03881340da6ca64a17\"";
            idBase3.IntId = 1;
            idBase3.strId = "4a317102a6e54e03881340da6ca64a17";
            this.parameterRoundControl4.Tag = idBase3;
            this.parameterRoundControl4.ValueText = "T";
            // 
            // parameterRoundControl3
            // 
            this.parameterRoundControl3.BackColor = System.Drawing.Color.Transparent;
            this.parameterRoundControl3.ControlTag = 12;
            this.parameterRoundControl3.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.parameterRoundControl3.Glossiness = 11.36364F;
            this.parameterRoundControl3.Location = new System.Drawing.Point(2, 229);
            this.parameterRoundControl3.Margin = new System.Windows.Forms.Padding(10, 9, 10, 9);
            this.parameterRoundControl3.Name = "parameterRoundControl3";
            this.parameterRoundControl3.RimColor = System.Drawing.Color.White;
            this.parameterRoundControl3.RoundColor = System.Drawing.Color.Black;
            this.parameterRoundControl3.Size = new System.Drawing.Size(50, 50);
            this.parameterRoundControl3.TabIndex = 26;
            idBase4.Id = "\"4a317102a6e54e03881340da6ca64a17\"";
            idBase4.IntId = 1;
            idBase4.strId = "4a317102a6e54e03881340da6ca64a17";
            this.parameterRoundControl3.Tag = idBase4;
            this.parameterRoundControl3.ValueText = "S";
            // 
            // parameterRoundControl2
            // 
            this.parameterRoundControl2.BackColor = System.Drawing.Color.Transparent;
            this.parameterRoundControl2.ControlTag = 5;
            this.parameterRoundControl2.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.parameterRoundControl2.Glossiness = 11.36364F;
            this.parameterRoundControl2.Location = new System.Drawing.Point(3, 179);
            this.parameterRoundControl2.Margin = new System.Windows.Forms.Padding(10, 9, 10, 9);
            this.parameterRoundControl2.Name = "parameterRoundControl2";
            this.parameterRoundControl2.RimColor = System.Drawing.Color.White;
            this.parameterRoundControl2.RoundColor = System.Drawing.Color.Black;
            this.parameterRoundControl2.Size = new System.Drawing.Size(50, 50);
            this.parameterRoundControl2.TabIndex = 25;
            idBase5.Id = "\"4a317102a6e54e03881340da6ca64a17\"";
            idBase5.IntId = 1;
            idBase5.strId = "4a317102a6e54e03881340da6ca64a17";
            this.parameterRoundControl2.Tag = idBase5;
            this.parameterRoundControl2.ValueText = "D";
            // 
            // parameterRoundControl8
            // 
            this.parameterRoundControl8.BackColor = System.Drawing.Color.Transparent;
            this.parameterRoundControl8.ControlTag = 6;
            this.parameterRoundControl8.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.parameterRoundControl8.Glossiness = 11.36364F;
            this.parameterRoundControl8.Location = new System.Drawing.Point(3, 130);
            this.parameterRoundControl8.Margin = new System.Windows.Forms.Padding(10, 9, 10, 9);
            this.parameterRoundControl8.Name = "parameterRoundControl8";
            this.parameterRoundControl8.RimColor = System.Drawing.Color.White;
            this.parameterRoundControl8.RoundColor = System.Drawing.Color.Black;
            this.parameterRoundControl8.Size = new System.Drawing.Size(50, 50);
            this.parameterRoundControl8.TabIndex = 24;
            idBase6.Id = "\"4a317102a6e54e03881340da6ca64a17\"";
            idBase6.IntId = 1;
            idBase6.strId = "4a317102a6e54e03881340da6ca64a17";
            this.parameterRoundControl8.Tag = idBase6;
            this.parameterRoundControl8.ValueText = "N";
            // 
            // parameterRoundControl5
            // 
            this.parameterRoundControl5.BackColor = System.Drawing.Color.Transparent;
            this.parameterRoundControl5.ControlTag = 7;
            this.parameterRoundControl5.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.parameterRoundControl5.Glossiness = 11.36364F;
            this.parameterRoundControl5.Location = new System.Drawing.Point(3, 81);
            this.parameterRoundControl5.Margin = new System.Windows.Forms.Padding(10, 9, 10, 9);
            this.parameterRoundControl5.Name = "parameterRoundControl5";
            this.parameterRoundControl5.RimColor = System.Drawing.Color.White;
            this.parameterRoundControl5.RoundColor = System.Drawing.Color.Black;
            this.parameterRoundControl5.Size = new System.Drawing.Size(50, 50);
            this.parameterRoundControl5.TabIndex = 23;
            idBase7.Id = "\"4a317102a6e54e03881340da6ca64a17\"";
            idBase7.IntId = 1;
            idBase7.strId = "4a317102a6e54e03881340da6ca64a17";
            this.parameterRoundControl5.Tag = idBase7;
            this.parameterRoundControl5.ValueText = "R";
            // 
            // parameterRoundControl1
            // 
            this.parameterRoundControl1.BackColor = System.Drawing.Color.Transparent;
            this.parameterRoundControl1.ControlTag = 8;
            this.parameterRoundControl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.parameterRoundControl1.Glossiness = 11.36364F;
            this.parameterRoundControl1.Location = new System.Drawing.Point(4, 6);
            this.parameterRoundControl1.Margin = new System.Windows.Forms.Padding(10, 9, 10, 9);
            this.parameterRoundControl1.Name = "parameterRoundControl1";
            this.parameterRoundControl1.RimColor = System.Drawing.Color.White;
            this.parameterRoundControl1.RoundColor = System.Drawing.Color.Black;
            this.parameterRoundControl1.Size = new System.Drawing.Size(50, 50);
            this.parameterRoundControl1.TabIndex = 22;
            this.parameterRoundControl1.Tag = idBase7;
            this.parameterRoundControl1.ValueText = "P";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(71, 266);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 30;
            this.label1.Text = "label1";
            // 
            // ParameterGearLever
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.parameterRoundControl7);
            this.Controls.Add(this.parameterRoundControl6);
            this.Controls.Add(this.parameterRoundControl4);
            this.Controls.Add(this.parameterRoundControl3);
            this.Controls.Add(this.parameterRoundControl2);
            this.Controls.Add(this.parameterRoundControl8);
            this.Controls.Add(this.parameterRoundControl5);
            this.Controls.Add(this.parameterRoundControl1);
            this.Controls.Add(this.cmbBxPosition);
            this.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.Name = "ParameterGearLever";
            this.Size = new System.Drawing.Size(150, 300);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
