/*
 * Holds one entry of an enum table that belongs to a parameter: description, unit, position, mask,
 * three numeric values and two line colours. The Lsb and Msb getters split each numeric value into
 * its low and high byte, optionally inverted.
 */
namespace Diagnose
{
  using Base;
  using System;
  using System.Drawing;

  public class EnumTable : PDBase
  {
    public String Discription { get; set; }

    public int Index { get; set; }

    public int Mask { get; set; }

    public String Unit { get; set; }

    /// <summary>
    /// Stored in the base class IDMaster, so the parent link and ParameterId are one value.
    /// </summary>
    public String ParameterId
    {
      get { return IDMaster; }
      set { IDMaster = value; }
    }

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

    public int ordernummer;

    private String _value = "";

    public EnumTable()
      : base(true)
    {
    }

    /// <summary>
    /// Truncates toward zero, then keeps bits 0 to 7, inverting first when not is set: Waarde 4660
    /// (0x1234) gives 0x34 = 52, or 0xCB = 203 with not.
    /// </summary>
    public int getWaardeLsb(bool not = false)
    {
      if (not)
        return (~(int)this.Waarde) & 0x00ff;
      return (int)this.Waarde & 0x00ff;
    }

    /// <summary>
    /// Shifts right by 8 and keeps that byte, so bits above 15 are dropped: 4660 gives 0x12 = 18,
    /// or 0xED = 237 with not.
    /// </summary>
    public int getWaardeMsb(bool not = false)
    {
      if (not)
        return (int)((~((int)this.Waarde >> 8)) & 0x00ff);
      return ((int)this.Waarde >> 8) & 0x00ff;
    }

    public int getWaardeToLsb(bool not = false)
    {
      if (not)
        return (~(int)this.WaardeTo) & 0x00ff;
      return (int)this.WaardeTo & 0x00ff;
    }

    public int getWaardeToMsb(bool not = false)
    {
      if (not)
        return (int)((~((int)this.WaardeTo >> 8)) & 0x00ff);
      return ((int)this.WaardeTo >> 8) & 0x00ff;
    }

    public int getWaardeRustLsb(bool not = false)
    {
      if (not)
        return (~(int)this.WaardeRust) & 0x00ff;
      return (int)this.WaardeRust & 0x00ff;
    }

    public int getWaardeRustMsb(bool not = false)
    {
      if (not)
        return (int)((~((int)this.WaardeRust >> 8)) & 0x00ff);
      return ((int)this.WaardeRust >> 8) & 0x00ff;
    }
  }
}
