/*
 * A PDList of PowerSupply records that can look up a power supply by its code and render a record
 * as space-separated field values.
 */
using System;
using System.Collections.Generic;
using Base;

namespace Diagnose
{
    public class PowerSupplyLijst : PDList
    {
        public PowerSupplyLijst(System.Type t, DMBase dmObject, DMBase dbload)
            : base(t, dmObject, dbload)
        {
        }

        /// <summary>
        /// <para> GetPowerByCode : Zoek in de PDList naar een Power gerelateerd aan de opgegeven code.</para>
        /// </summary>
        public PDBase GetPowerByCode(string Code)
        {
            List<PDBase> pdb = null;

            if (_pdBaseList != null)
            {
                // Every element is cast to PowerSupply, and codes must match exactly, including
                // case. When several match, the first in list order is returned. If there is no
                // list or no match, the result is null.
                pdb = _pdBaseList.FindAll(delegate (PDBase pdb1) { return ((PowerSupply)pdb1).Code == Code; });
                if (pdb.Count > 0)
                {
                    return pdb[0];
                } return null;
            }
            return (null); // not found
        }


        public override string makeTextRecord(FieldList Fields,  FieldList SelectedFields = null)
        {
            string rv = "";

            foreach (Field f in Fields.fieldList)
            {
                // SelectedFields is ignored; each value is followed by one space, trailing one
                // included.
                rv += f.Value + " ";
            }
            return rv;
        }
    }
}
