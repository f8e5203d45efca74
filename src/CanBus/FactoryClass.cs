/*
 * Creates dongles of a type chosen at run time.
 */
using System;

namespace CanBus
{
  public class FactoryClass
  {
    public static CanBusDongle ConstructCanDongle(Type t)
    {
      return Activator.CreateInstance(t) as CanBusDongle;
    }
  }
}
