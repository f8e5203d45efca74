/*
 * Record list for ListField rows; its text form is every field value followed by a space.
 */
using System;
using Base;
using System.Windows;


namespace Diagnose {
    class ListFieldLijst: Base.PDList {
        public ListFieldLijst(Type t, DMBase dmObject, DMBase dbload) : base(t, dmObject, dbload) {
        }
        /// <summary>
        /// SelectedFields is ignored, and the result keeps a trailing space. An empty field list
        /// gives "".
        /// </summary>
        public override string makeTextRecord(Base.FieldList Fields, Base.FieldList SelectedFields=null) {
            string st = "";
            foreach(Base.Field f in Fields.fieldList) {
               st +=f.Value + " ";
            }

            return st ;
        }
    }    
}
