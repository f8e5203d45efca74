/*
 * Lists LabjackPort rows and finds a port by its port code.
 */
using Base;
using System;
using System.Collections.Generic;

namespace Diagnose
{
  public class LabjackPortLijst : PDList
  {
    public LabjackPortLijst(Type t, DMBase dmObject, DMBase dbload)
      : base(t, dmObject, dbload)
    {
    }

    /// <summary>
    /// Returns the first port whose Port equals PortCode exactly, case included, or null when none
    /// does; every item is cast to LabjackPort.
    /// </summary>
    public PDBase GetLAbjackportByPortCode(String PortCode)
    {
      List<PDBase> list = null;
      list = _pdBaseList.FindAll(
          delegate (PDBase pdb)
          {
            return ((LabjackPort)pdb).Port == PortCode;
          }
      );
      if (list.Count > 0)
        return list[0];
      return null;
    }

    public override string makeTextRecord(FieldList Fields, FieldList SelectedFields = null)
    {
      string lineout = "";
      foreach (Field F in Fields.fieldList)
      {
        lineout += F.Value + " ";
      }
      return lineout;
    }
  }

}
