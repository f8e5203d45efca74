using System;
using Diagnose;

namespace ParameterControls
{
    /// <summary>
    /// Gauge with the short top arc of an analogue multimeter.
    /// </summary>
    public class ParameterMultimeterGauge : ParameterGauge
    {
        public ParameterMultimeterGauge() : base(new Guid("D25A8F3B-0E4C-4A79-9B16-5F3C2E8A7D40"), 220, 100)
        {
        }

        public ParameterMultimeterGauge(Parameter pm) : this()
        {
            Init(pm);
        }
    }
}
