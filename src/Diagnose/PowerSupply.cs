/*
 * A power supply record: name, code, command, response and the id of a linked Parameter.
 * CreateParameter loads that Parameter through the same database as this object. The getter for
 * Koppeling rebuilds its text from Name and the linked parameter on every read.
 */
using System;

using Base;

namespace Diagnose
{
    public class PowerSupply : Base.PDBase
    {
        // attributen van PowerSupply
        public String Name { get; set; }
        public String Koppeling { get { return getkoppeling(); } set { SetKoppeling(value); } }
        public String Code { get; set; }
        public String Command { get; set; }
        public String Response { get; set; }
        public String IDParameter { get; set; }
        public bool OkResponse { get; set; }
        private string _koppeling = "";
        private Parameter _parameter;
        


        private void SetKoppeling(String value)
        {
            _koppeling = value;
        }

        private String getkoppeling()
        {
            // Overwrites any value given through the setter, so reads always show "Name -
            // parameterName" or just Name.
            _koppeling = Name;
            if (parameter != null)
            {
                _koppeling += " - " + parameter.Name;
            }
            return _koppeling;
        }

        public Parameter parameter
        {
            get
            {
                return getParameter();
            }
            set
            {
                setParameter(value);
            }
        }


        private void setParameter(Parameter value)
        {
            _parameter= value;
        }


        public Parameter getParameter(bool New = false)
        {
            return _parameter;
        }

        public Parameter CreateParameter(bool New = false)
        {
            PowerSupply power = this;
            // Reuses the cached parameter unless New is true. An empty or null IDParameter returns
            // the current cache, which may be null.
            if ((New == true) || (_parameter == null))
            {

                if ((IDParameter != "") && (IDParameter != null))
                {
                    DMParameter dm = new DMParameter(DmObject.Dbase, false);
                    Parameter p = new Parameter();
                    p.DmObject = dm;
                    p.parent = this;
                    p.Id.Id = IDParameter;
                    p.load(); // haal Parameter uit database

                    _parameter = p;
                    // Marks the loaded parameter as a power parameter and sets it as input when
                    // Command contains "DVC". Command must be non-null here.
                    p.ParentId = Id.strId;
                    p.IsPower = true;
                    p.In = power.Command.Contains("DVC");
                }

            }
            return _parameter;
        }




        public PowerSupply() : base(true)
        {
            
        }
    }
}
