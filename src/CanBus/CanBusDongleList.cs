/*
 * Builds a list of dongle objects of one runtime type, one for each adapter serial number the
 * driver reports, and looks dongles up by serial. The first dongle created also enumerates the
 * others, so the list is filled once, in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CanBus;

namespace CanBus
{
  public class CanBusDongleList
  {
    // FTDI memory
    private List<CanBusDongle> LocalCanBusLcItemList = new List<CanBusDongle>();
    public List<CanBusDongle> CanBusLcItemList
    {
      get
      {
        return LocalCanBusLcItemList;
      }
    }
    public int CanBusbLcItemCount
    {
      get
      {
        return LocalCanBusLcItemList.Count;
      }
    }

    public CanBusDongleList(Type t)
    {
      System.Text.StringBuilder Buffer = new StringBuilder(32);
      CanBusDongle cb = FactoryClass.ConstructCanDongle(t);
      // The return value is used as the adapter count. The loop asks for res - 1 further serials
      // and skips a slot whose getNextAdapter result is not positive, so the list can be shorter
      // than res.
      int res = cb.getFirstAdapter(Buffer, 32);

      // Add nr 0
      cb.Handle = 0;
      cb.SerialNumber = Buffer.ToString();
      LocalCanBusLcItemList.Add(cb);

      for (int Index = 1; Index < res; Index++)
      {
        if (cb.getNextAdapter(Buffer, 32) > 0)
        {
          CanBusDongle cbx = FactoryClass.ConstructCanDongle(t);
          cbx.Handle = 0;
          cbx.SerialNumber = Buffer.ToString();
          LocalCanBusLcItemList.Add(cbx);
        }
      }
    }

    private void Clear()
    {
      LocalCanBusLcItemList.Clear();
    }

    public CanBusDongle FindCanBusLcItem(string CbSerialNo)
    {
      // Returns the first dongle whose serial matches exactly, or null when none does.
      return LocalCanBusLcItemList.Find(
          delegate(CanBusDongle cb) { return cb.SerialNumber == CbSerialNo; }
      );
    }

    public CanBusDongle FindCanBusDongle(string p)
    {
      return FindCanBusLcItem(p);
    }
  }
}
