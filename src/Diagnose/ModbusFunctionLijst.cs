/*
 * List of ModbusFunction records. It looks up a function by its code and renders a record as its
 * field values joined by spaces.
 */
using Base;
using System;
using System.Collections.Generic;

namespace Diagnose {
    public class ModbusFunctionLijst: PDList {
        public ModbusFunctionLijst(Type t, DMBase dmObject, DMBase dbload) : base(t, dmObject, dbload) {

        }
        /// <summary>
        /// Returns the first function whose Code equals the argument with an ordinal,
        /// case-sensitive match, or null when none match.
        /// </summary>
        public PDBase GetModbusFunctionByCode(string Code) {

            List<PDBase> fnd = null;
            fnd = this._pdBaseList.FindAll(delegate (PDBase pdb) {
                return (pdb as ModbusFunction).Code == Code;
            }
            );
            if (fnd.Count > 0) return fnd[0] as PDBase;
            return null;
        }
        /// <summary>
        /// SelectedFields is ignored, and each value is followed by a space, leaving a trailing
        /// one.
        /// </summary>
        public override string makeTextRecord(FieldList Fields, FieldList SelectedFields = null) {
            string st = "";
            foreach (Field f in Fields.fieldList) {
                st += f.Value + " ";
            }

            return st;
        }
    }
}
