/*
 * Builds the J1939 lookup lists and answers queries against them. CreateListst needs both Database
 * and TargetDatabase to be active. It creates four tables (SPN and PGN, manufacturers, source
 * addresses, slots) in the target through local data managers and loads each list from the source
 * database, with the local manager as the third argument. It then fills the SPN parameter list,
 * links each parameter to its SPN entries, and fills the Lua parameters. The query and Fill
 * methods read the list fields that CreateListst sets, so it has to run first. Setting
 * SelectedSPNandPGN raises SPNandPGNChanged.
 */
using Base;
using Diagnose;
using System;
using System.Collections.Generic;
using System.Linq;

namespace InitDatabase
{
    public class J1939Lists : InitData
    {

        #region  Locale data managers.
        /// <summary>
        /// Each kind of data comes in a pair: a data manager on TargetDatabase and a list loaded
        /// from Database that receives that manager.
        /// </summary>
        DMManufacturers ManufacturersLd;
        ManufacturersLijst ManufacturersList;

        DMSPNandPGN SPNandPGNLd;
        SPNandPGNLijst SPNandPGNList;


        DMSourceAddresses SourceAddressesLd; //source addresses
        SourceAddressesLijst SourceAddressesList;
        /// <summary>
        /// A second list with its own source manager shares SourceAddressesLd with
        /// SourceAddressesList, so source and destination controls hold separate list objects.
        /// </summary>
        SourceAddressesLijst DestAddressesList;

        DMSlots SlotsLd; //slots
        SlotsLijst SlotsList;

        #endregion

        /// <summary>
        /// Raised by the SelectedSPNandPGN setter, with the new selection as the sender.
        /// </summary>
        public event EventHandler SPNandPGNChanged; 

        SPNandPGN selectedSPNandPGN;
        public SPNandPGN SelectedSPNandPGN
        {
            get { return selectedSPNandPGN; }
            // The event fires on every assignment, even when the value is null or unchanged.
            set { selectedSPNandPGN = value; OnSPNandPGNChanged(selectedSPNandPGN, EventArgs.Empty); }
        }

        protected void OnSPNandPGNChanged(object parent, EventArgs e)
        {
            //If there are registered delegates, notify them all.
            if (SPNandPGNChanged != null)
                SPNandPGNChanged(parent, e);
        }
  
        

        public override void CreateListst(Base.DataBase db = null, string config = "all")
        {
            // When either database is inactive, the exception is thrown before any manager or
            // table is created.
            if (Database.Active && TargetDatabase.Active)
            {
                SPNandPGNLd = new DMSPNandPGN(TargetDatabase, false);
                // Each local manager is also recorded in localDatamanagers, which the base class
                // holds.
                localDatamanagers.Add(SPNandPGNLd);

                ManufacturersLd = new DMManufacturers(TargetDatabase, false);
                localDatamanagers.Add(ManufacturersLd);


                SourceAddressesLd = new DMSourceAddresses(TargetDatabase, false);
                localDatamanagers.Add(SourceAddressesLd);

                SlotsLd = new DMSlots(TargetDatabase, false);
                localDatamanagers.Add(SlotsLd);




                //Create in targetdatabase.
                ((CreatePdObject(typeof(SPNandPGN), SPNandPGNLd)) as SPNandPGN).Create();
                ((PDBase)(CreatePdObject(typeof(Manufacturers), ManufacturersLd) as Manufacturers)).Create();
                ((PDBase)(CreatePdObject(typeof(SourceAddresses), SourceAddressesLd) as SourceAddresses)).Create();
                ((PDBase)(CreatePdObject(typeof(Slots), SlotsLd) as Slots)).Create();




                //Start filling in orgin database
                DMSPNandPGN SPNandPGNDM = new DMSPNandPGN(Database, null);
                // The tables were created in the target just above; each list now reads from
                // Database and gets the matching local manager as its third argument.
                SPNandPGNList = new SPNandPGNLijst(typeof(SPNandPGN), SPNandPGNDM, SPNandPGNLd);

                
                DMSourceAddresses sadm = new DMSourceAddresses(Database, null);
                SourceAddressesList = new SourceAddressesLijst(typeof(SourceAddresses), sadm, SourceAddressesLd);


                // A separate source manager is used for the destination list, so it is not tied to
                // the source list's manager.
                DMSourceAddresses dadm = new DMSourceAddresses(Database, null);
                DestAddressesList = new SourceAddressesLijst(typeof(SourceAddresses), dadm, SourceAddressesLd);

                DMManufacturers mdm = new DMManufacturers(Database, null);
                ManufacturersList = new ManufacturersLijst(typeof(Manufacturers), mdm, ManufacturersLd);

                DMSlots sldm = new DMSlots(Database, null);
                SlotsList = new SlotsLijst(typeof(Slots), sldm, SlotsLd);

                //Fill Parameter list
                FillSPNParameterList();
                // Must run after FillSPNParameterList, because it walks the parameters that call
                // produces, and after SPNandPGNList exists, because it searches that list.
                CoupleSPNToParameter();

                FillLuaParameters();
            }
            else
            {
                throw new Exception("J1939 database not active!");
            }
        }

     
        public override void TransferData(DataBase to)
        {
            if (Database.Active && to.Active)
                MoveData(to);
            else
                throw new Exception("Valve database not active!");
        }

        public J1939Lists():base(true,true,"TELBEVO"){}

        //Find SPN in Diag
        public void CoupleSPNToParameter()
        {
            // An exception for one parameter is shown in a message box and the loop moves on to
            // the next one, so the remaining parameters are still linked.
            foreach (Parameter pm in GetSPNParameterlijst())
            {
                try
                {
                    // Every SPN entry with the parameter's spnnr gets the link; for example, three
                    // entries sharing one SPN under different PGNs all point to the same
                    // Parameter.
                    foreach (SPNandPGN spq in GetAllParameterGroupBySPN(pm.spnnr))
                    {
                        spq.pm = pm;
                    }
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.ToString());
                }
            }
        }

        public List<Base.PDBase> GetSPNandPGNLijst()
        {
            if (SPNandPGNList != null)
                return SPNandPGNList.pdBaseList;

            return null;
        }

        //all addres request pgn.
        public List<Base.PDBase> GetAddressRequest()
        {
            // Distinct with PDBaseClassComparer keeps one entry per PGN, the first in list order,
            // so many SPN rows under one PGN collapse to a single item.
            return SPNandPGNList.pdBaseList.FindAll(pgn => (pgn as SPNandPGN).intPGN == 59904).Distinct(new PDBaseClassComparer()).ToList();
        }
        //all transport pgn.
        public List<Base.PDBase> GetTransportLijst()
        {
            return SPNandPGNList.pdBaseList.FindAll(pgn => (pgn as SPNandPGN).intPGN == 60416).Distinct(new PDBaseClassComparer()).ToList();
        }

        //all transmissioncontrol pgn.
        public List<Base.PDBase> GetTransmissionControlLijst()
        {
            // Two PGN values are accepted, so the result has at most two entries.
            return SPNandPGNList.pdBaseList.FindAll(pgn => (pgn as SPNandPGN).intPGN == 65259 || (pgn as SPNandPGN).intPGN == 65260).Distinct(new PDBaseClassComparer()).ToList();
        }

        //all engine pgn pgn.
        public List<Base.PDBase> GetEngineLijst()
        {
            // Nine PGN values are accepted, so after Distinct the result has at most nine entries,
            // one per PGN present.
            return SPNandPGNList.pdBaseList.FindAll(pgn =>
            (pgn as SPNandPGN).intPGN == 61444 ||
            (pgn as SPNandPGN).intPGN == 61443 ||
            (pgn as SPNandPGN).intPGN == 65247 ||
            (pgn as SPNandPGN).intPGN == 65262 ||
            (pgn as SPNandPGN).intPGN == 65269 ||
            (pgn as SPNandPGN).intPGN == 65257 ||
            (pgn as SPNandPGN).intPGN == 65265 ||
            (pgn as SPNandPGN).intPGN == 65132 ||
            (pgn as SPNandPGN).intPGN == 65270).Distinct(new PDBaseClassComparer()).ToList();
        }

        //all brake pgn.
        public List<Base.PDBase> GetBrakeSystemLijst()
        {
            // At most three entries, one for each listed PGN that occurs.
            return SPNandPGNList.pdBaseList.FindAll(pgn =>
            (pgn as SPNandPGN).intPGN == 61441 ||
            (pgn as SPNandPGN).intPGN == 65215 ||
            (pgn as SPNandPGN).intPGN == 64964).Distinct(new PDBaseClassComparer()).ToList();
        }




        #region PDBaseClassComparer
        /// <summary>
        /// Equality and hash both come from intPGN alone, so two entries with different SPNs but
        /// the same PGN count as equal.
        /// </summary>
        internal class PDBaseClassComparer : System.Collections.Generic.EqualityComparer<PDBase>
        {
            public override bool Equals(PDBase x, PDBase y)
            {
                return (x as SPNandPGN).intPGN == (y as SPNandPGN).intPGN;
            }

            public override int GetHashCode(PDBase obj)
            {
                return (obj as SPNandPGN).intPGN;
            }
        }
        #endregion
        
        public void FillManufacturers(System.Windows.Forms.Control LB = null, string Display = "", bool events = true)
        {
            // With a null control each Fill method does nothing.
            if (LB != null)
            {
                LB.Tag = ManufacturersList;
                FillBox(LB, true);
            }
        }

        public void FillSourceAddresses(System.Windows.Forms.Control LB = null, string Display = "", bool events = true)
        {
            if (LB != null)
            {
                LB.Tag = SourceAddressesList;
                FillBox(LB, true);
            }
        }

        public void FillDestAddresses(System.Windows.Forms.Control LB = null, string Display = "", bool events = true)
        {
            if (LB != null)
            {
                LB.Tag = DestAddressesList;
                FillBox(LB, true);
            }
        }

        public void FillSPNandPGN(System.Windows.Forms.Control LB = null, string Display = "", bool events = true)
        {
            if (LB != null)
            {
                LB.Tag = SPNandPGNList;
                FillBox(LB, true);
            }
        }


        public void FillEnginePGN(System.Windows.Forms.Control LB = null, string Display = "", bool events = true)
        {
            if (LB != null)
            {
                // Unlike the other Fill methods, Tag receives a new List built at call time, one
                // entry per engine PGN, instead of a list object.
                LB.Tag = GetEngineLijst();
                FillBox(LB, true);
            }
        }

        public void FillSlots(System.Windows.Forms.Control LB = null, string Display = "", bool events = true)
        {
            if (LB != null)
            {
                LB.Tag = SlotsList;
                FillBox(LB, true);
            }
        }

       

        /// <summary>
        /// Get the name of the address.
        /// </summary>
        /// <param name="sourceAddress">sourceAddress.</param>
        /// <returns>name of ECU.</returns>
        internal string GetSoureAddressModuleName(int sourceAddress)
        {
            // This default text is returned when no address matches.
            string SourceAddress = " Unknown ECU ";

            // Returns the Name of the first entry whose AdresId equals sourceAddress.
            PDBase found = ((Base.PDBList)SourceAddressesList).pdBaseList.Find(pm => (pm as SourceAddresses).AdresId == sourceAddress);
            if (found != null)
            {
                SourceAddress = (found as SourceAddresses).Name;
            }
            return SourceAddress;

        }


        /// <summary>
        /// Get the ParameterGroupLijst based on PGN.
        /// </summary>
        /// <param name="PGN">Parameter group number.</param>
        internal List<Base.PDBase> GetPNGList(int PGN)
        {
            // Returns every entry with this PGN, one for each SPN row, without the de-duplication
            // the category lists apply.
            return SPNandPGNList.pdBaseList.FindAll(pm => (pm as SPNandPGN).intPGN == PGN);
        }

        /// <summary>
        /// Get the parameter groups that are coupled to a parameter.
        /// </summary>
        internal List<Base.PDBase> GetCoupledPNGList()
        {
            // Only entries linked by CoupleSPNToParameter have pm set, so this list is empty
            // before that method runs.
            return SPNandPGNList.pdBaseList.FindAll(pm => (pm as SPNandPGN).pm != null);
        }



        /// <summary>
        /// Get the ParameterGroupLabel based on PGN.
        /// </summary>
        /// <param name="PGN">Parameter group number.</param>
        internal string GetParameterGroupLabel(int PGN)
        {
            string pgnLabel = "";
            // Uses the first entry with this PGN and returns its SPNInfo, or an empty string when
            // the PGN is absent.
            if (SPNandPGNList.pdBaseList.Find(pm => (pm as SPNandPGN).intPGN == PGN) != null)
                pgnLabel = ((SPNandPGN)(Base.PDBase)SPNandPGNList.pdBaseList.Find(pm => (pm as SPNandPGN).intPGN == PGN)).SPNInfo;

            return pgnLabel;

        }


        /// <summary>
        /// Get the ParameterGroupAcronym based on PGN.
        /// </summary>
        /// <param name="PGN">Parameter group number.</param>
        internal string GetParameterGroupAcronym(int PGN)
        {
            string pgnLabel = "";
            // Same lookup as GetParameterGroupLabel, returning Acronym instead of SPNInfo.
            if (SPNandPGNList.pdBaseList.Find(pm => (pm as SPNandPGN).intPGN == PGN) != null)
                pgnLabel = ((SPNandPGN)(Base.PDBase)SPNandPGNList.pdBaseList.Find(pm => (pm as SPNandPGN).intPGN == PGN)).Acronym;

            return pgnLabel;
        }

        /// <summary>
        /// Get the ParameterGroup based on PGN.
        /// </summary>
        /// <param name="PGN">Parameter group number.</param>
        internal SPNandPGN GetParameterGroup(int PGN)
        {
           // Returns the first entry with this PGN, or null.
           return SPNandPGNList.pdBaseList.Find(pm => (pm as SPNandPGN).intPGN == PGN) as SPNandPGN;
        }


        /// <summary>
        /// Get the ParameterGroup based on SPN.
        /// </summary>
        /// <param name="spn">Suspect parameter number.</param>
        internal Diagnose.SPNandPGN GetParameterGroupBySPN(int spn)
        {
            // Returns only the first match by SPN; GetAllParameterGroupBySPN below returns all of
            // them.
            return SPNandPGNList.pdBaseList.Find(pm => (pm as SPNandPGN).intSPN == spn) as SPNandPGN;
        }

        internal List<Base.PDBase> GetAllParameterGroupBySPN(int spn)
        {
            return SPNandPGNList.pdBaseList.FindAll(pm => (pm as SPNandPGN).intSPN == spn);
        }


        /// <summary>
        /// Get the ParameterGroup based on its acronym.
        /// </summary>
        /// <param name="p">Acronym.</param>
        internal SPNandPGN GetParameterByAcronym(string p)
        {
            // The == comparison is exact and case-sensitive; it returns the first match or null.
            return SPNandPGNList.pdBaseList.Find(pm => (pm as SPNandPGN).Acronym == p) as SPNandPGN;
        }
    }
}
