using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;
using Diagnose;

namespace ParameterControls
{
    /// <summary>
    /// Round gauge: a scale arc from minValue to maxValue of the parameter component, a needle at
    /// the parameter's value and the value in digits. ParameterLeftDailGauge,
    /// ParameterMultimeterGauge and ParameterDigits draw the same value on another face.
    /// </summary>
    public class ParameterGauge : UserControl
    {
        /// <summary>
        /// The fixed GUID ties saved ParameterComponent records to this control type through
        /// Id.strId, which the component handler filters on.
        /// </summary>
        public readonly Base.IdBase Id;
        protected Parameter _parameter;
        public ParameterComponent pc;
        protected CultureInfo culture = new CultureInfo("en-US");
        protected float minValue;
        protected float maxValue = 100;
        protected float currentValue;
        // Start and sweep of the scale arc in degrees, clockwise from 3 o'clock.
        float fromAngle, sweepAngle;

        #region Constructors
        public ParameterGauge() : this(new Guid("9C1D3E67-5B0A-4F2E-8D61-2A7C4B9E0F11"), 135, 270)
        {
        }

        public ParameterGauge(Parameter pm) : this()
        {
            Init(pm);
        }

        protected ParameterGauge(Guid id, float fromAngle, float sweepAngle)
        {
            Id = new Base.IdBase(id);
            this.fromAngle = fromAngle;
            this.sweepAngle = sweepAngle;
            InitControl();
        }
        #endregion

        public void Init(Parameter SelectedParameter)
        {
            if (SelectedParameter != null)
            {
                _parameter = SelectedParameter;
                _parameter.ModeChange += new EventHandler(_parameter_ModeChange);
                _parameter.ParameterComponentChange += new EventHandler(_parameter_ParameterComponentChange);
                _parameter.CurrentValueChanged += new EventHandler(_parameter_ValueChanged);
                _parameter.ChangeTrue += new EventHandler(_parameter_ValueChanged);
                // All handlers are attached before this call, so a component event it raises is
                // already handled here.
                _parameter.UpdateParameterComponent(Id.strId);
                currentValue = (float)_parameter.dblValue;
            }
        }

        void _parameter_ModeChange(object sender, EventArgs e)
        {
            // The sender carries the mode flag as a bool; the menu is built once.
            if ((bool)sender && this.ContextMenu == null)
            {
                ParameterPopupMenu popupMenu = new ParameterPopupMenu(this._parameter, Id.strId);
                this.ContextMenu = popupMenu.PmMenu;
            }
        }

        void _parameter_ParameterComponentChange(object sender, EventArgs e)
        {
            ParameterComponent pCompt = sender as ParameterComponent;
            if (pCompt != null && pCompt.ControlId == this.Id.strId)
            {
                pc = pCompt;
                // pc.X holds Top and pc.Y holds Left, as in the other graphic components.
                this.Top = pc.X;
                this.Left = pc.Y;
                this.Width = pc.ControlSize;
                this.Height = pc.ControlSize;
                if (pc.maxValue > pc.minValue)
                {
                    minValue = (float)pc.minValue;
                    maxValue = (float)pc.maxValue;
                }
                this.Invalidate();
            }
        }

        void _parameter_ValueChanged(object sender, EventArgs e)
        {
            currentValue = (float)_parameter.dblValue;
            this.Invalidate();
        }

        void ParameterGauge_MouseUp(object sender, MouseEventArgs e)
        {
            // Position and size are written back only in expert mode, and persisted only when the
            // component has a DmObject.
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

        /// <summary>
        /// The value text: the value and the parameter's unit.
        /// </summary>
        protected string ValueText
        {
            get { return currentValue.ToString("0.##", culture) + (_parameter != null ? " " + _parameter.Eenheid : ""); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            DrawGauge(e.Graphics);
        }

        /// <summary>
        /// Draws the scale arc, the needle at the value (clamped to the scale) and the value text.
        /// </summary>
        protected virtual void DrawGauge(Graphics g)
        {
            int size = Math.Min(Width, Height) - 4;
            if (size <= 0)
                return;
            Rectangle dial = new Rectangle(2, 2, size, size);
            g.DrawArc(new Pen(ForeColor, 2), dial, fromAngle, sweepAngle);
            float part = (Math.Max(minValue, Math.Min(maxValue, currentValue)) - minValue) / (maxValue - minValue);
            double angle = (fromAngle + part * sweepAngle) * Math.PI / 180;
            PointF centre = new PointF(2 + size / 2f, 2 + size / 2f);
            float radius = size / 2f - 4;
            g.DrawLine(new Pen(Color.Red, 2), centre, new PointF(centre.X + (float)(radius * Math.Cos(angle)), centre.Y + (float)(radius * Math.Sin(angle))));
            StringFormat sf = new StringFormat { Alignment = StringAlignment.Center };
            g.DrawString(ValueText, Font, new SolidBrush(ForeColor), new PointF(centre.X, centre.Y + radius / 2), sf);
        }

        private void InitControl()
        {
            this.Tag = Id;
            this.Size = new Size(150, 150);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            MouseUp += new MouseEventHandler(ParameterGauge_MouseUp);
        }
    }
}
