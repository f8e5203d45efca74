/*
 * Declares three rendering-option enums for parameter controls; their defaults are their first
 * members: high, Gray and Arrow.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using ParameterPosition;

namespace ParameterControls
{
    public enum Lightsource
    {
        high,
        low,
        left,
        right,
        center,
    }

    /// <summary>
    /// Gray is 0 and Magenta is 6, in the order listed.
    /// </summary>
    public enum NeedleColorEnum
    {
        Gray,
        Red,
        Green,
        Blue,
        Yellow,
        Violet,
        Magenta,
    }

    public enum NeedleTypes
    {
        Arrow,
        Needle,
        Needle3D,
        Color,
        Lever,
        Line,
        PenShapePointed,
    }
}
