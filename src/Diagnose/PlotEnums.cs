/*
 * Plot and horizontal-axis type codes. Both enums start at 1, so 0, the default value, is not a
 * named member of either.
 */
using System;

namespace Diagnose
{
    public enum PlotTypes
    {
        PLOT_TYPE_MANUAL = 1, 
        PLOT_TYPE_TIME = 2,
        PLOT_TYPE_LINEAR = 3,
        PLOT_TYPE_LOGARITHMIC=4,
        PLOT_TYPE_DATETIME=5
    };
    public enum  HorizeontalAxisTypes
    {
        Value=1,
        Logaritmisch=2,
        DateTime=3,
        Parameter=4
    };
}
