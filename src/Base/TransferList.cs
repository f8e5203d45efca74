/*
 * makeTextRecord writes each field's Value followed by one space, so fields "a" and "b" give "a b
 * " and no fields give an empty string.
 */
using Base;
using CarDiagnose;
using System;

namespace Base
{
    public class TransferList : PDBList
    {
        public TransferList(Type t, DMBase dmObject, DMBase dbload)
            : base(t, dmObject, dbload)
        {
 
        }

        public override string makeTextRecord(Base.FieldList Fields, Base.FieldList SelectedFields = null)
        {

            string returnString = "";
            foreach (BField efield in Fields.fieldList )
            {
                returnString += efield.Value + " ";
            }

            return returnString;
        }

        
    }
}
