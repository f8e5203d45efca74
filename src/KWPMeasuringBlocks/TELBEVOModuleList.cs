/*
 * Builds a fixed table of diagnostic modules, each created by reflection from a caller-supplied
 * type with a byte address, a display name and a flag. The constructor fills the list in one pass,
 * and its insertion order is the list order. Callers then find entries by name or through the
 * exposed list. Setting logging copies the flag onto every entry present at that moment.
 */
namespace KWPMeasuringBlocks
{
    public class TELBEVOModuleList
    {
        /// <summary>
        /// Keeps the last value assigned; it is not read back from the modules, so it can differ
        /// from a module's own flag.
        /// </summary>
        private bool _logging;

        /// <summary>
        /// Setting this pushes the value to every module currently in the list. Modules added later
        /// through telbeVoModuleList keep their own flag until this is set again.
        /// </summary>
        public bool logging
        {
            get { return _logging; }
            set
            {
                _logging = value;
                // Iterates the live list, so it reaches entries added by callers through
                // telbeVoModuleList before this set.
                foreach (CarDiagnose.DIAGModule item in LocalTELBEVOModuleList)
                {
                    item.logging = _logging;      
                }
            }
        }

        /// <summary>
        /// Returns the internal list itself, not a copy, so changes made through it show up in
        /// TELBEVOModuleCount, in name lookups and in later logging broadcasts.
        /// </summary>
        public System.Collections.Generic.List<CarDiagnose.DIAGModule> telbeVoModuleList
        {
            get { return LocalTELBEVOModuleList; }
        }

        public int TELBEVOModuleCount
        {
            // Equals 48 right after construction, one per Add in the constructor.
            get { return LocalTELBEVOModuleList.Count; }
        }

        private System.Collections.Generic.List<CarDiagnose.DIAGModule> LocalTELBEVOModuleList = new System.Collections.Generic.List<CarDiagnose.DIAGModule>();

        /// <summary>
        /// t needs a public constructor that accepts a byte, a string and a bool, or
        /// Activator.CreateInstance throws.
        /// </summary>
        public TELBEVOModuleList(System.Type t)
        {
            LocalTELBEVOModuleList.Add(GetNewModule(t, 1, "Engine #1"));
            // This is the only entry that passes true for the flag; every other entry uses the
            // default false.
            LocalTELBEVOModuleList.Add(GetNewModule(t, 2, "Transmission",true));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 3, "ABS"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 5, "Security Access"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 6, "Passenger Seat"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 7, "Front Info/Control"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 8, "AC & Heating"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 9, "Central Electronics #1"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 16, "Parking Aid #2"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 17, "Engine #2"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 19, "Distance Regulation"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 20, "Suspension"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 21, "Airbags"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 22, "Steering"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 23, "Instrument Cluster"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 24, "Aux Heater"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 25, "CAN Gateway"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 32, "High Beam Assist"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 34, "All Wheel Drive"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 37, "Immobiliser"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 38, "Convertible Top"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 41, "Left Headlight"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 49, "Diagnostic Interface"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 52, "Level Control"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 53, "Central Locking"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 54, "Driver Seat"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 55, "Radio/Sat Nav"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 57, "Right Headlight"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 66, "Driver Door"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 68, "Steering Assist"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 69, "Interior Monitoring"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 70, "Comfort System"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 71, "Sound System"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 82, "Passenger Door"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 83, "Parking Brake"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 85, "Headlights"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 86, "Radio"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 87, "TV Tuner"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 97, "Battery"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 98, "Rear Left Door"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 101, "Tire Pressure"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 103, "Voice Control"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 104, "Wipers"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 105, "Trailer Recognition"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 114, "Rear Right Door"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 117, "Telematics"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 118, "Parking Aid"));
            LocalTELBEVOModuleList.Add(GetNewModule(t, 119, "Telephone"));
        }

        /// <summary>
        /// The integer literals at the call sites fit in a byte, so they convert implicitly to id.
        /// </summary>
        private CarDiagnose.DIAGModule GetNewModule(System.Type t, byte id, string name, bool check = false)
        {
            // The as cast yields null instead of throwing when the created object is not a
            // DIAGModule.
            return System.Activator.CreateInstance(t, id, name, check) as CarDiagnose.DIAGModule;
        }

        /// <summary>
        /// List.Find returns the first entry whose Name matches with case-sensitive ordinal string
        /// equality, or null when none does; for example "ABS" returns the address 3 module and
        /// "abs" returns null.
        /// </summary>
        public CarDiagnose.DIAGModule GetTelbevoModuleByName(string Name)
        {
            return LocalTELBEVOModuleList.Find(vm => vm.Name == Name);
        }
    }
}
