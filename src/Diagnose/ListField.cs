/*
 * Describes one displayable column: the name of a property on a PDBase object plus formatting,
 * colour, graph and report settings. Its methods read and write that property by reflection, so
 * one ListField serves any object type with a property named PropName. GetFieldStringValue formats
 * it for display, GetFieldValue gives a number for plotting and colouring, and the set methods
 * parse edited input back in, choosing the conversion by FieldType. Numbers use en-US notation.
 */
namespace Diagnose
{
  using Base;
  using OxyPlot;
  using System;
  using System.Drawing;
  using System.Globalization;
  using System.Reflection;

  public class ListField : PDBase
  {

    public int TabOrder { get; set; }

    public string Discription { get; set; }

    public string PropName { get; set; }

    public int Index { get; set; }

    public int Decimals { get; set; }

    public int Mask { get; set; }

    public String Unit { get; set; }

    public String ParameterId
    {
      get { return IDMaster; }
      set { IDMaster = value; }
    }

    public String Idxaxis { get; set; }

    public String value
    {
      get { return _value; }
      set { _value = value; }
    }

    public double Waarde { get; set; }

    public double WaardeTo { get; set; }

    public double WaardeRust { get; set; }
    
    public Color LineColor { get; set; }

    public Color LineOORColor { get; set; }

    public Color MarkerColor { get; set; }

    public int Marker { get; set; }

    public int Displaylength { get; set; }

    public int ordernummer;

    public bool HasIndex { get; set; }

    public bool Report { get; set; }

    public bool Readonly { get; set; }

    public bool Filter { get; set; }

    public String FilterValue { get; set; }

    public int ReportWidth { get; set; }

        /// <summary>
        /// The new modifier hides a base-class member of the same name; set it to the enum type a
        /// property uses so the enum branches below recognise that property.
        /// </summary>
        public new Type EnumTypeField { get; set; }

    private CultureInfo culture;
        private String _numberNotation = "en-US";
    private String _value = "";

    public ListField() : base(true)
    {
     
      // culture is what setFieldStrValue uses to parse Int and Double text.
      this.culture = new CultureInfo(_numberNotation);

    }

    /// <summary>
    /// WaardeTo of 0 means no upper limit and gives LineColor; otherwise reaching WaardeTo switches
    /// to LineOORColor, so with WaardeTo 5 a value of 4.9 gives LineColor and 5 gives LineOORColor.
    /// </summary>
    public System.Drawing.Color CurrentColor(PDBase pdb)
    {
      double val = GetFieldValue(pdb);
      if (WaardeTo == 0 || val < WaardeTo)
        return this.LineColor;
      else
        return this.LineOORColor;
    }

    public bool ShowGraph { get; set; }
    public bool ShowList { get; set; }
    public bool ShowReport { get; set; }
    public bool Editable { get; set; }
    public bool CloneField { get; set; }
    public bool GraphXaxis { get; set; }
    public bool GraphXValue { get; set; }
    public bool XMeasureOnly { get; set; }
    public Fieldtype FieldType { get; set; }
    public PlotLineSerie LineSerie { get; set; }


    /// <summary>
    /// Returns false both when the property is absent and when it is not a bool, so false alone
    /// does not show which case occurred.
    /// </summary>
    public bool GetFieldBoolValue(PDBase pdb)
    {
      PropertyInfo prop = pdb.GetType().GetProperty(PropName);
      if (prop != null)
      {
        if (prop.PropertyType == typeof(System.Boolean))
          return (bool)prop.GetValue(pdb, null);
        else
          return false;
      }
      else
        return false;
    }

    /// <summary>
    /// Copies the PropName property from root to pdb; false when either object lacks it.
    /// </summary>
    public bool CloneFieldValue(PDBase root, PDBase pdb)
    {
      PropertyInfo propRoot = root.GetType().GetProperty(PropName);
      PropertyInfo propChild = pdb.GetType().GetProperty(PropName);
      if ((propRoot != null) && (propChild != null))
      {
        propChild.SetValue(pdb, propRoot.GetValue(root, null));
        return true;
      }
      else
        return false;
    }

    /// <summary>
    /// Red is returned when the property is missing or is not a Color.
    /// </summary>
    public System.Drawing.Color GetFieldColor(PDBase pdb)
    {
      PropertyInfo prop = pdb.GetType().GetProperty(PropName);
      if (prop != null)
      {
        if (prop.PropertyType == typeof(System.Drawing.Color))
          return (Color)prop.GetValue(pdb, null);
        else
          return System.Drawing.Color.Red;
      }
      else
        return System.Drawing.Color.Red;
    }

    /// <summary>
    /// Picks a format by the property's type; a missing property or a type not handled below gives
    /// an empty string.
    /// </summary>
    public String GetFieldStringValue(PDBase pdb)
    {
      PropertyInfo prop = pdb.GetType().GetProperty(PropName);
      if (prop != null)
      {
        if (prop.PropertyType == typeof(System.String))
          return (String)prop.GetValue(pdb, null);
        else if (prop.PropertyType == typeof(System.Double))
        {
          CultureInfo culture = new CultureInfo(_numberNotation);
          double val = (double)prop.GetValue(pdb, null);
          // Six decimals unless Decimals is positive; with Decimals 2, 1234.5 becomes "1,234.50 "
          // including the trailing space.
          string format = "N6";
          if (Decimals > 0)
            format = "N" + Decimals.ToString();
          return String.Format("{0} ", val.ToString(format, culture));
        }
        else if (prop.PropertyType == typeof(System.Int32))
        {
          int val = (int)prop.GetValue(pdb, null);
          // Right-aligns in two characters, so 7 becomes " 7 ".
          return String.Format("{0,2} ", val);
        }
        else if ((this.EnumTypeField != null) && (prop.PropertyType == this.EnumTypeField))
        {
          // The boxed enum is cast to int and then turned into its member name.
          return Enum.GetName(this.EnumTypeField, (int)prop.GetValue(pdb, null));
        }
        else if (prop.PropertyType == typeof(bool))
        {
          if (!(bool)prop.GetValue(pdb, null))
            return "No";
          else
            return "Yes";
        }
        else
          return "";
      }
      else
        return "";
    }

    /// <summary>
    /// Gives the property as a double for Double, Int32 or the EnumTypeField type and 0.0 for any
    /// other type; PropName must name a property of pdb, as its type is read directly.
    /// </summary>
    public double GetFieldValue(PDBase pdb)
    {
      if (pdb.GetType().GetProperty(PropName).PropertyType == typeof(System.Double))
      {
        CultureInfo culture = new CultureInfo(_numberNotation);
        return (double)pdb.GetType().GetProperty(PropName).GetValue(pdb, null);
      }
      else if (pdb.GetType().GetProperty(PropName).PropertyType == typeof(System.Int32))
      {
        return ((int)pdb.GetType().GetProperty(PropName).GetValue(pdb, null));
      }
      else if ((this.EnumTypeField != null) && (pdb.GetType().GetProperty(PropName).PropertyType == this.EnumTypeField))
      {
        return ((int)pdb.GetType().GetProperty(PropName).GetValue(pdb, null));
      }
      return 0.0;
    }

    /// <summary>
    /// Returns true once a value is stored for the field types handled here and false for any other
    /// FieldType, which leaves the object unchanged; parse errors throw.
    /// </summary>
    public bool setFieldStrValue(PDBase pdb, String val)
    {
      bool valid = false;
      switch (FieldType)
      {
        case Fieldtype.String:
        case Fieldtype.Multiline:
          pdb.GetType().GetProperty(PropName).SetValue(pdb, val);
          valid = true;
          break;
        case Fieldtype.Int:
          // Integer parsing rejects "1,000", while Double.Parse below accepts thousands
          // separators, so "1,234.5" becomes 1234.5.
          pdb.GetType().GetProperty(PropName).SetValue(pdb, Int32.Parse(val, culture));
          valid = true;
          break;
        case Fieldtype.Double:
          double outval = Double.Parse(val, culture);
          pdb.GetType().GetProperty(PropName).SetValue(pdb, Double.Parse(val, culture));
          valid = true;
          break;
        case Fieldtype.Hex8:
        case Fieldtype.Hex2:
          // Hex text is parsed into the property's own type, so "1A" becomes 26 as a byte, Int32
          // or Int64; valid is set true even when the property is none of these.
          if ((pdb.GetType().GetProperty(PropName).PropertyType == typeof(byte)))
          {
            pdb.GetType().GetProperty(PropName).SetValue(
                    pdb,
                    Byte.Parse(val.Trim(), NumberStyles.HexNumber));
          }

          if ((pdb.GetType().GetProperty(PropName).PropertyType == typeof(Int32)))
          {
            pdb.GetType().GetProperty(PropName).SetValue(
                    pdb,
                    Int32.Parse(val.Trim(), NumberStyles.HexNumber));
          }

          if ((pdb.GetType().GetProperty(PropName).PropertyType == typeof(Int64)))
          {
            pdb.GetType().GetProperty(PropName).SetValue(
                    pdb,
                    Int64.Parse(val.Trim(), NumberStyles.HexNumber));
          }
          valid = true;
          break;
      }
      return valid;
    }

    /// <summary>
    /// Only a Bool field takes the value; other field types return false and change nothing.
    /// </summary>
    public bool setFieldBoolValue(PDBase pdb, bool val)
    {
      bool valid = false;
      switch (FieldType)
      {
        case Fieldtype.Bool:
          pdb.GetType().GetProperty(PropName).SetValue(pdb, val);
          valid = true;
          break;
      }
      return valid;
    }

    /// <summary>
    /// Stores p as an int only for an Enum field with EnumTypeField set; otherwise nothing happens.
    /// </summary>
    internal void setFieldEnumValue(PDBase pDBase, int p)
    {
      if ((this.EnumTypeField != null) && (this.FieldType == Fieldtype.Enum))
      {
        pDBase.GetType().GetProperty(PropName).SetValue(pDBase, p);
      }
    }
  }
}
