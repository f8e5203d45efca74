using System;
using System.Drawing;
using Diagnose;

namespace ParameterControls
{
    /// <summary>
    /// Shows the parameter's value in digits, with its unit.
    /// </summary>
    public class ParameterDigits : ParameterGauge
    {
        public ParameterDigits() : base(new Guid("6E0F4C21-8A5B-4D93-B7E4-1C9A3F6D2B58"), 0, 0)
        {
            this.Height = 40;
        }

        public ParameterDigits(Parameter pm) : this()
        {
            Init(pm);
        }

        /// <summary>
        /// The value text fills the control's height.
        /// </summary>
        protected override void DrawGauge(Graphics g)
        {
            using (Font digitFont = new Font(Font.FontFamily, Math.Max(6, Height / 2f)))
            {
                g.DrawString(ValueText, digitFont, new SolidBrush(ForeColor), 2, 2);
            }
        }
    }
}
