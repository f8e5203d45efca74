/*
 * Gets a field's color in one of two ways: by parsing its stored text as an HTML color, or by
 * reading the Color property that PropertyName names on a PDBase object through reflection.
 */
using System;
using System.Drawing;
using System.Linq;

namespace Base
{
    public class Field : BField
    {
        private static String HexConverter(System.Drawing.Color c)
        {
            // For example, R=255, G=0, B=16 gives "#FF0010".
            return "#" + c.R.ToString("X2") + c.G.ToString("X2") + c.B.ToString("X2");
        }

        private static String RGBConverter(System.Drawing.Color c)
        {
            return "RGB(" + c.R.ToString() + "," + c.G.ToString() + "," + c.B.ToString() + ")";
        }

        public Field() { }
        public Color getColorValue()
        {
            // Text without '#' is replaced with white, so this read also changes OrgValue.
            if (!OrgValue.Contains("#")) OrgValue = "#FFFFFF";
            return ColorTranslator.FromHtml(OrgValue);
        }

        public Color GetFieldColor(PDBase pdb)
        {
            System.Reflection.PropertyInfo p = pdb.GetType().GetProperty(PropertyName);
            // Red is returned when the property is missing or is not of type Color.
            if (p != null)
            {
                if (p.PropertyType == typeof(Color))
                {
                    return (Color)p.GetValue(pdb, null);
                }
                else return Color.Red;
            }
            else
                return Color.Red;
        }
        
    }
}
