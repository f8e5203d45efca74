/*
 * Lists TurboData rows and renders a record as field values, each ending in a semicolon.
 */
using System;
using Base;
using System.Windows.Forms;

namespace TurboActObjects
{
    public class TurboDataLijst : PDList
    {
        public TurboDataLijst(DMBase dbload) : base(dbload) { }
        public TurboDataLijst(Type t, DMBase dmObject, DMBase dbload) : base(t, dmObject, dbload) { }

        /// <summary>
        /// Without SelectedFields, every value is written. With them, values follow the order of
        /// SelectedFields, each looked up by property name, and names that are not found are
        /// skipped. Example: Angle 12 and Torque 3, with selected Torque, Missing and Angle, give
        /// "3;12;".
        /// </summary>
        public override string makeTextRecord(FieldList Fields, FieldList SelectedFields = null)
        {
            string Recordtext = "";
            if (SelectedFields == null)
            {
                foreach (Field fld in Fields.fieldList)
                {
                    Recordtext = Recordtext + fld.Value + ";";
                }
                return Recordtext;
            }
            else
            {
                foreach (Field fld in SelectedFields.fieldList)
                {
                    BField bf = Fields.getFieldByPropName(fld.PropertyName);
                    if (bf != null)
                    {
                        Recordtext = Recordtext + bf.Value + ";";
                    }
                }
            }
            return Recordtext;
        }
    }
}
