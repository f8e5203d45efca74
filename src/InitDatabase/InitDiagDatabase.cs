/*
 * Builds and serves the diagnose lists. CreateListst needs TargetDatabase to be active, otherwise
 * it throws. It creates the tables for diagnose runs, CAN messages, Labjack ports, power supplies
 * and Modbus functions, fills the last three, and then builds the outgoing CAN message list and
 * the Lua parameters. SelectPdBaseItem takes whatever the user picked in a ListBox or ComboBox and
 * stores it in the matching typed selection field. LoadErrorMsgFromFile reads error codes from a
 * space-separated text file into DiagTxtErrorCodeLijst. The Get...lijst methods return null until
 * their list has been built.
 */
using Base;
using Diagnose;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace InitDatabase
{
    public class InitDiagDatabase : InitData
    {
        System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("en-US");
        /// <summary>
        /// Passes the same base arguments as J1939Lists.
        /// </summary>
        public InitDiagDatabase() : base(true, true, "TELBEVO") { }

        public override void CreateListst(DataBase db = null,string config = "all")
        {
            // Only the target database is checked here; when it is inactive, nothing is created
            // before the exception.
            if (TargetDatabase.Active)
            {
                //First list
                ((PDBase)NewDiagnoseRun()).Create();

                ((PDBase)NewCanmess()).Create();
                // Each table is created before its matching Fill call.
                NewLabjackport().Create();
                FillLabjackPorts(null, "all", "Info", false);
                NewPowerSupply().Create();
                FillPowersupplyCommands(null, "Info", false);
                NewModbusFunction().Create();
                FillModbusFunctions(null, "Info", false);

                //Second list
                DMCanMess CanMsgRecOutDMLocal = new DMCanMess(TargetDatabase, false);
                // The list reads through a data manager on TargetDatabase and takes CanMsgld as
                // its third argument; it has to exist before FillCanlibitemsOut and before
                // GetCanMsgRecOutlijst can return anything but null.
                CanMsgRecOutlijst = new CanMessLijst(typeof(CanMess), CanMsgRecOutDMLocal, CanMsgld);
                FillCanlibitemsOut(false, null, "Info");
                FillLuaParameters();
            }
            else
            {
                throw new Exception("database not active!");
            }
        }

        protected override void SelectPdBaseItem(object sender)
        {
            // The base handling runs first, so the typed fields below are set after whatever the
            // base class does with the selection.
            base.SelectPdBaseItem(sender);

            PDBase pdB = null;

            // Only ListBox and ComboBox senders are read; for any other sender pdB stays null and
            // only the base handling takes effect.
            if (sender is ListBox)
                pdB = (PDBase)(sender as ListBox).SelectedItem;
            if (sender is ComboBox)
                pdB = (PDBase)(sender as ComboBox).SelectedItem;

            //check the type if not null
            if (pdB != null)
            {
                //Canmessage
                if (pdB is CanMess)
                    selectedcanMess = pdB as CanMess;

                //Parameter
                if (pdB is Parameter)
                    SelectedParameter = pdB as Parameter;

                //Labjackport
                if (pdB is LabjackPort)
                    SelectedLabjackPort = pdB as LabjackPort;

                //powerSupply
                if (pdB is PowerSupply)
                    SelectedpowerSupply = pdB as PowerSupply;

                //pdModbusFunction
                if (pdB is ModbusFunction)
                    SelectedModbusFunction = pdB as ModbusFunction;

                //diagErrorGroup
                if (pdB is DiagErrorGroups)
                    selectedDiagErrorGroup = pdB as DiagErrorGroups;


                //diagErrorCode
                if (pdB is DiagErrorCodes)
                    selectedDiagErrorCode = pdB as DiagErrorCodes;

                //Diagrun
                if (pdB is DiagnoseRun && (sender as ListControl) == DiagRunControl)
                    selectedDiag = pdB as DiagnoseRun;

                //Diagrun
                if (pdB is DiagnoseRun && (sender as ListControl) == DiagRunControl1)
                    FirstDiag = pdB as DiagnoseRun;

                //Diagrun
                if (pdB is DiagnoseRun && (sender as ListControl) == DiagRunControl2)
                    SecondDiag = pdB as DiagnoseRun;

                //Can library record
                if (pdB is CanLibRec)
                {
                    // Only an Inout of exactly "I" counts as incoming; every other value, null
                    // included, is stored as outgoing.
                    CanLibRec lr = pdB as CanLibRec;
                    if (lr.Inout == "I")
                        SelectedCanlibrecIn = lr;
                    else
                        SelectedCanlibrecOut = lr;
                }
            }
        }

        /// <summary>
        /// Set only by LoadErrorMsgFromFile and replaced on each call.
        /// </summary>
        Diagnose.DiagErrorCodesLijst DiagTxtErrorCodeLijst;
        public override void TransferData(DataBase to)
        {
            // Both the source Database and the target must be active before MoveData runs.
            if (Database.Active && to.Active)
                MoveData(to);
            else
                throw new Exception("Valve database not active!");
        }

        /// <summary>
        /// Gets a parameter by spn
        /// </summary>
        /// <param name="spn"></param>
        public Parameter GetParameterBySpn(int spn)
        {
            // Searches the list linearly and returns the first Parameter whose spnnr matches, or
            // null when none matches.
            return (Parameter)SPNParameterLijst.pdBaseList.Find(pdb => (pdb as Parameter).spnnr == spn);
        }

        /// <summary>
        ///  Gets PowerSupply Command
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public PowerSupply GetPowerByCode(string code)
        {
            return (PowerSupply)powerSupplyLijst.GetPowerByCode(code);
        }

        /// <summary>
        ///  Gets Modbus Function
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public ModbusFunction GetModbusFunctionByCode(string code)
        {
            return (ModbusFunction)modbusFunctionLijst.GetModbusFunctionByCode(code);
        }



        public void LoadErrorMsgFromFile(string Filename, Control LB = null, string Display = "Info")
        {
            //Create the text file database
            TextFile.SpaceTextDatabase diagDB = new TextFile.SpaceTextDatabase(Filename);
            // The manager is given a null DiagErrorCodes as its second argument.
            Diagnose.DiagErrorCodes diag = null;
            Diagnose.DMDiagErrorCodes ldDiagErroCodes = new Diagnose.DMDiagErrorCodes(diagDB, diag);

            //Fabricate extra fields in order to make a correct working query for a text file.
            Field newfield = new Field();

            //Add field only with field name and class name 
            newfield.Name = "Code"; newfield.datalength = 5;
            // The three fields are appended in the order Code (length 5), pCode (10), NL (255),
            // after any fields the query already holds.
            ldDiagErroCodes.Query.fieldlist.fieldList.Add(newfield);

            newfield = new Field();
            newfield.Name = "pCode"; newfield.datalength = 10;
            ldDiagErroCodes.Query.fieldlist.fieldList.Add(newfield);

            newfield = new Field();
            newfield.Name = "NL"; newfield.datalength = 255;
            // NumberOfValidFields is set just below to the full field count, so the three added
            // fields are included in it.
            ldDiagErroCodes.Query.fieldlist.fieldList.Add(newfield);

            //Set the number of valid fields of the query of the datamanager to the valid number of fields.  
            (ldDiagErroCodes.Query as TextFile.SpaceTextQuery).NumberOfValidFields = (ldDiagErroCodes.Query as TextFile.SpaceTextQuery).fieldlist.FieldListCount;
            // The manager's constructor read the first line before these fields existed: read
            // the file again so it lands in them.
            ldDiagErroCodes.Query.Close();
            ldDiagErroCodes.Query.Open();

            //Fill diaglist
            DiagTxtErrorCodeLijst = new Diagnose.DiagErrorCodesLijst(typeof(Diagnose.DiagErrorCodes), ldDiagErroCodes, DiagErrorCodesld);

            if (LB != null)
            {
                // The list is loaded even without a control, and GetErrorMsglijst can still return
                // it.
                LB.Tag = DiagTxtErrorCodeLijst;
                FillBox(LB,true);
            }

        }
        

        /// <summary>
        /// Each getter exposes the live pdBaseList of its list object, not a copy made here.
        /// </summary>
        public List<Base.PDBase> GetpowerSupplyLijst()
        {
            if (powerSupplyLijst != null)
               return powerSupplyLijst.pdBaseList;

            return null;
        }

        public List<Base.PDBase> GetmodbusFunctionLijst()
        {
            if (modbusFunctionLijst != null)
                return modbusFunctionLijst.pdBaseList;

            return null;
        }

        public List<Base.PDBase> GetErrorMsglijst()
        {
            if (DiagTxtErrorCodeLijst != null)
                return DiagTxtErrorCodeLijst.pdBaseList;

            return null;
        }

        public List<Base.PDBase> GetCanMsgRecOutlijst()
        {
            if (CanMsgRecOutlijst != null)
                return CanMsgRecOutlijst.pdBaseList;

            return null;
        }
    }
}
