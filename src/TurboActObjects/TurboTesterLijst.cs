/*
 * Lists TurboTester records and renders a record as field values ending in semicolons, the same
 * way TurboDataLijst does.
 */
using System;
using Base;
using System.Windows.Forms;

namespace TurboActObjects
{
    public class TurboTesterLijst : PDList
    {
        public TurboTesterLijst(DMBase dbload) : base(dbload) { }
        public TurboTesterLijst(Type t, DMBase dmObject, DMBase dbload) : base(t, dmObject, dbload) { }

        /// <summary>
        /// With SelectedFields given, output follows their order and skips any name that
        /// getFieldByPropName does not find. Without them, all fields are written. Example: Name
        /// and Location values give two values, each followed by a semicolon.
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
