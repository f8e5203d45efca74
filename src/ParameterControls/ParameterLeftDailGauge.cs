using System;
using Diagnose;

namespace ParameterControls
{
    /// <summary>
    /// Gauge whose scale is the left half of the dial, from bottom to top.
    /// </summary>
    public class ParameterLeftDailGauge : ParameterGauge
    {
        public ParameterLeftDailGauge() : base(new Guid("4B7E2A90-6C3D-4E18-A5F2-7D0E9B1C3A24"), 90, 180)
        {
        }

        public ParameterLeftDailGauge(Parameter pm) : this()
        {
            Init(pm);
        }
    }
}
