/*
 * Lists EnumTable rows; makeTextRecord joins each field's Value with a trailing space, so values A
 * and B give "A B ".
 */
using Base;
using System;

namespace Diagnose
{
    class EnumTableLijst : PDList
    {
        public EnumTableLijst(Type t, DMBase dmObject, DMBase dbload)
            : base(t, dmObject, dbload)
        {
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
