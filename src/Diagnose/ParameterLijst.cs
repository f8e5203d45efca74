/*
 * A PDList for Parameter records. Its text form of a record is every field value followed by one
 * space.
 */
using System;
using Base;

namespace Diagnose
{
    public class ParameterLijst : PDList
    {
        public ParameterLijst(System.Type t, DMBase dmObject, DMBase dbload)
            : base(t, dmObject, dbload)
        {
        }

        public override string makeTextRecord(FieldList Fields, FieldList SelectedFields = null)
        {
            string rv = "";

            foreach (Field f in Fields.fieldList)
            {
                // SelectedFields is ignored. Fields "A" and "B" give "A B ", with a trailing
                // space.
                rv += f.Value + " ";
            }
            return rv;
        }
    }
}
