/*
 * A Modbus function row: address, code, name, function text, parameter text, value, and the id of
 * a linked Parameter. CreateParameter loads that Parameter through the database of this object's
 * DmObject and marks it as Modbus. It sets the parameter's direction from the function number F
 * and passes it the Value. Koppeling and the info set by DMModbusFunction both combine the name
 * with the linked parameter's name.
 */
using Base;
using System;

namespace Diagnose {
    public class ModbusFunction : PDBase {
        private Parameter _parameter = null;

        public string Address { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string function { get; set; }
        public string MParameter { get; set; }
        public string Value { get; set; }
        public string IDParameter { get; set; }
        /// <summary>
        /// Maps the function text to its number by exact match: "Function 3" gives 3, "Function 6"
        /// gives 6, "Function 16" gives 16. Any other text, including null or different case, gives
        /// 0.
        /// </summary>
        public int F {
            get {
                if (function == "Function 3") return 3;
                else
                if (function == "Function 6") return 6;
                else
                if (function == "Function 16") return 16;
                else return 0;
            }
        }
        /// <summary>
        /// Reading Koppeling always rebuilds it from Name and the parameter, so a value assigned
        /// through the setter is replaced on the next read.
        /// </summary>
        private String _koppeling = "";
        public String Koppeling {
            get {
                return getkoppeling();
            }
            set {
                SetKoppeling(value);
            }
        }

        void SetKoppeling(String value) {
            _koppeling = value;
        }

        String getkoppeling() {
            _koppeling = Name;
            if (parameter != null) _koppeling += " - " + parameter.Name;
            return _koppeling;
        }

        public ModbusFunction() :base(true){

        }


        public Parameter parameter {
            get {
                return getParameter();
            }
            set {
                setParameter(value);
            }
        }
        void setParameter(Parameter value) {
            _parameter = value;
        }

        public Parameter getParameter() {
            return _parameter;
        }



        /// <summary>
        /// A load happens only when New is true or no parameter is cached, and IDParameter is
        /// non-empty. Otherwise the cached parameter is returned, which can be null. DmObject must
        /// already be set, because its Dbase is used to build the DMParameter.
        /// </summary>
        public Parameter CreateParameter(bool New = false) {
            if(New || _parameter == null) {
                if (IDParameter != "" && IDParameter != null) {
                    DMParameter dmparameter = new DMParameter(DmObject.Dbase, false);
                    Parameter pm = new Parameter();
                    pm.DmObject = dmparameter;
                    pm.parent = this;
                    pm.Id.Id = IDParameter;
                    pm.load();
                    _parameter = pm;
                    pm.ParentId = this.Id.strId;
                    pm.IsModbus = true;
                    // The parameter counts as an input only for function 3; for 6, 16 or anything
                    // else, In is false.
                    pm.In = (F == 3);
                    pm.ModbusValue = Value;
                }                    
                
            }
            return parameter;                   

        }
    }
}
