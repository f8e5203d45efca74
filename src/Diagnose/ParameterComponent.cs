/*
 * Holds the layout and appearance settings of one gauge-style parameter display, plus a link to
 * the WinForms control that shows it. Position and size are stored in unscaled units. The X/Y and
 * size getters multiply by XRes/YRes, and the setters divide, so stored values stay independent of
 * the current resolution. Setters also push changes to ParameterComponentControl when one is
 * attached. A ToolTip is created per instance and released in Dispose.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Diagnose
{
    public class ParameterComponent : Base.PDBase, IDisposable
    {

        /// <summary>
        /// Horizontal scale factor. The getters for X and ControlSize multiply by it, and their
        /// setters divide by it.
        /// </summary>
        public double XRes = 1;
        public double YRes = 1;


        private bool _Selected = false;

        public String Name { get; set; }
        public System.Drawing.Color NeedleBackColor { get; set; }
        public System.Drawing.Color ControlBackColor { get; set; }
        public System.Drawing.Color ControlRimColor { get; set; }
        public System.Drawing.Color ControlDigitsColor { get; set; }
        public System.Drawing.Color ControlScaleColor { get; set; }
        public System.Drawing.Color ControlScaleNumbersColor { get; set; }
        public System.Drawing.Color ControlScaleRulerColor { get; set; }
        public System.Drawing.Color ControlPreRangeColor { get; set; }
        public System.Drawing.Color ControlPostRangeColor { get; set; }
        public int GlossinessAlpha { get; set; }
        /// <summary>
        /// The division truncates. With XRes 1.5, setting 100 stores 66, and reading it back gives
        /// 99. The control's Width receives the stored, unscaled value.
        /// </summary>
        public int ControlSize { get { return (int)(controlSize * XRes); } set { controlSize = (int)(value / XRes); if (ParameterComponentControl != null) { ParameterComponentControl.Width = controlSize; } } }
        public int ControlHeight { get { return (int)(controlHeight * YRes); } set { controlHeight = (int)(value / YRes); } }
        public int ControlFromAngle { get; set; }
        public int ControlToAngle { get; set; }
        public int ControlNumberOfDiv { get; set; }
        public int ControlNumberOfSubDiv { get; set; }
        public int NeedleColor { get; set; }
        public int NeedleType { get; set; }
        public int NeedleSize { get; set; }
        public int EnumIndex { get; set; }
        public bool ControlShowdigits { get; set; }
        public bool ControlScaleTransparent { get; set; }
        public bool ControlDefaultScale { get; set; }
        /// <summary>
        /// Shares storage with IDMaster from the base class, so setting either one changes both.
        /// </summary>
        public string ParameterId { get { return IDMaster; } set { IDMaster = value; } }
        public string ControlId { get; set; }
        public double greenMax { get; set; }
        public double greenMin { get; set; }
        public double maxValue { get; set; }
        public double minValue { get; set; }
        public double DefaultValue { get; set; }
        public String idUnit { get; set; }
        public string ScriptFileName { get; set; }
        public string ScriptFilePath { get; set; }
        
        public int X
        {
            get
            {
                return (int)(_X * XRes);
            }
            set
            {
                // Stored unscaled, but the control's Top receives the value as given, before
                // division.
                _X = (int)(value / XRes);
                if (ParameterComponentControl != null)
                {
                    ParameterComponentControl.Top = value;
                }
            }

        }

        public int Y
        {
            get
            {
                return (int)(_Y * YRes);
            }
            set
            {
                // Stored unscaled; the control's Left receives the value as given.
                _Y = (int)(value / YRes);
                if (ParameterComponentControl != null)
                {
                    ParameterComponentControl.Left = value;
                }
            }

        }

        public bool Selected
        {
            get { return _Selected; }
            set
            {
                // Kept even with no control attached. The colour is applied only if a control
                // exists when the value is set.
                _Selected = value;
                if (ParameterComponentControl != null)
                {
                    if (_Selected == true)
                    {
                        ParameterComponentControl.BackColor = System.Drawing.Color.Beige;
                    }
                    else
                    {
                        ParameterComponentControl.BackColor = System.Drawing.Color.Transparent;
                    }
                }
            }
        }

        public string Location
        {
            get
            {
                // Formatted from the scaled X and Y, e.g. "100 , 40".
                return this.X.ToString() + " , " + this.Y.ToString();
            }
        }

        public ToolTip toolTip1 = new ToolTip();


        //Controls net gemaakt (dus zonder UI info) wordt er een component gemaakt
        public System.Windows.Forms.Control ParameterComponentControl;

        int controlSize;
        int controlHeight;
        int _X = 0;
        int _Y = 0;

        public ParameterComponent()
            : base(true)
        {
            // Delays are in milliseconds. The tip shows after 1 second, stays for 5 seconds and
            // reshows after 0.5 seconds. ShowAlways also shows it when the form is inactive.
            toolTip1.AutoPopDelay = 5000;
            toolTip1.InitialDelay = 1000;
            toolTip1.ReshowDelay = 500;
            toolTip1.ShowAlways = true;
        }

        public void Dispose()
        {
            // Releases only the tooltip; the attached control is not disposed here.
            if (toolTip1 != null)
            {
                toolTip1.Dispose();
            }
        }
    }
}
