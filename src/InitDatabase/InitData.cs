/*
 * Serves as the shared data layer for the forms that use it. Assigning Database runs Init, which
 * builds one data manager per entity type, creates tables on SQLite or SQL Server, and loads the
 * CAN library list with its default entry. Fill methods query through those managers, cache the
 * resulting lists in fields and bind them to WinForms ListBox, ComboBox or ListView controls
 * through the control's Tag and FillBox. FillBox routes selection, double-click and Delete-key
 * events back into SelectPdBaseItem, ChangePdBaseItem and lb_KeyDown, which update the Selected
 * fields and raise this class's events. CAN message lists, loaded from runs or text files, pass
 * through FillMessagelist for numbering, delta times and status text. Parameters gathered by the
 * Fill methods are merged into CoupledParameterList, where linked parameters copy values to each
 * other.
 */
using Base;
using Diagnose;
using Logging;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

namespace InitDatabase
{
    /// <summary>
    /// Most members expect a call order. DatamanagersList, and CoupledParameterList for parameter
    /// work, are assigned first, then Database, then the Fill and Load methods. The New factories
    /// and CanlibrLijst exist only after Init has run its main-database branch.
    /// </summary>
    public class InitData : IDisposable
    {
        #region Fields

        /// <summary>
        /// Receives the message of any exception thrown while Init creates tables.
        /// </summary>
        private Log log = new Log();
        /// <summary>
        /// Source managers for MoveData and TransferData, set from outside through
        /// SelectedDatamanagers.
        /// </summary>
        private List<Base.DMBase> selectedDatamanagers;
        /// <summary>
        /// Init appends each manager it creates here, so this must already hold a list when
        /// Database is assigned on a main database; otherwise the first Add throws
        /// NullReferenceException.
        /// </summary>
        protected List<Base.DMBase> localDatamanagers;

        /// <summary>
        /// database is the source read by the Fill and Load methods and by MoveData. targetDatabase
        /// is the default for CreateDmObject, CreateListObject and NewChannelTranslate. Assigning
        /// Database sets both; assigning TargetDatabase sets only the second.
        /// </summary>
        private Base.DataBase database, targetDatabase;
        /// <summary>
        /// Compared with each parameter's IDMaster in UpdateParameterList; the base CreateListst
        /// stores it.
        /// </summary>
        public string ConfigId = "";
        /// <summary>
        /// Rebuilt on each selection or double-click and passed as the sender of ItemSelected and
        /// ItemChange, so handlers receive a List&lt;PDBase&gt; as sender, not the control.
        /// </summary>
        private List<PDBase> SelectedPDBase = new List<PDBase>();
        /// <summary>
        /// Written by FillMessagelist and copied into StatusTextMain or StatusTextLoop by the Load
        /// methods right after that call.
        /// </summary>
        private string StatusText = "";
        public List<System.Type> types = new List<Type>();

        /// <summary>
        /// Error group and error code lists are rebuilt by FillDiagErrorGroups and
        /// FillDiagErrorCodes. The library list is built once in Init.
        /// </summary>
        private Diagnose.DiagErrorGroupsLijst DiagErrorGroupLijst;
        private Diagnose.DiagErrorCodesLijst DiagErrorCodeLijst;
        private Diagnose.DMCanlibrLijst CanlibrLijst;

        /// <summary>
        /// Whole minutes of RunTime from the last FillMessagelist, truncated by integer division:
        /// 125000 ms gives 2.
        /// </summary>
        public int minutes;
        /// <summary>
        /// RunTimeMain and RunTimeLoop copy RunTime after LoadMessagesFrom(run) and
        /// LoadLoopMessagesFrom respectively.
        /// </summary>
        public int RunTimeMain;
        public int RunTimeLoop;
        /// <summary>
        /// Message counts recorded when Fill2Messages, FillMessages or GetCanMsglijst run.
        /// </summary>
        public int NumberOfMsg2;
        public int NumberOfMsg;
        /// <summary>
        /// Bit mask built by FillLabjackPorts, where bit n is set for a port with PortNr n and
        /// PortType 1.
        /// </summary>
        public int LabjackPortConfig;
        /// <summary>
        /// Set by SetDefaultCanlib during Init. While it is null, FillCanlibitemsOut and
        /// FillDiagCanlibitems build their managers without a library.
        /// </summary>
        public Diagnose.CanLibr DefaultCanlib;
        /// <summary>
        /// SelectPdBaseItem stores a selected CanLibRec in the In field when its Inout is "I", and
        /// in the Out field for any other value, including null.
        /// </summary>
        public Diagnose.CanLibRec SelectedCanlibrecIn;
        public Diagnose.CanLibRec SelectedCanlibrecOut;
        public Diagnose.Parameter SelectedParameter;
        public Diagnose.PowerSupply SelectedpowerSupply;
        public Diagnose.ModbusFunction SelectedModbusFunction;
        /// <summary>
        /// selectedDiag, FirstDiag and SecondDiag take a DiagnoseRun selected in DiagRunControl,
        /// DiagRunControl1 and DiagRunControl2 respectively. RemoveMessage and keepMessage need the
        /// last two.
        /// </summary>
        public Diagnose.DiagnoseRun selectedDiag;
        public Diagnose.DiagnoseRun FirstDiag;
        public Diagnose.DiagnoseRun SecondDiag;
        public Diagnose.CanMess selectedcanMess;
        public Diagnose.LabjackPort SelectedLabjackPort;
        /// <summary>
        /// Backing fields for the properties below, whose setters raise change events.
        /// </summary>
        private Diagnose.DiagErrorGroups _selectedDiagErrorGroup;
        private Diagnose.DiagErrorCodes _selectedDiagErrorCode;

        #region Managers
        /// <summary>
        /// Managers built by Init on the main database and shared. The New factories attach them to
        /// new objects, and the list classes receive them as their second manager. They are not
        /// created when Init skips its main-database branch.
        /// </summary>
        protected DMLabjackPort LabjackPortId;
        protected DMModbusFunction ModbusFunctionId;
        protected DMPowerSupply PowerSupplyId;
        protected Diagnose.DMDiagErrorCodes DiagErrorCodesld;
        protected Diagnose.DMDiagErrorGroups DiagErrorGroupsld;
        protected Diagnose.DMEnumTable EnumTableld;
        protected Diagnose.DMListField ListFieldld;
        protected Diagnose.DMCanLibRec CanLibrecld;
        protected Diagnose.DMParameterComponent BlockTableld;
        protected Diagnose.DMCanlibr CanLibld;
        protected Diagnose.DMDiagnoseRun Diagld;
        protected Diagnose.DMModule Moduleld;
        public Diagnose.DMParameter Parameterld;
        public Diagnose.DMCanMess CanMsgld;
        public Diagnose.DMCanMess CanMsgld2;
        #endregion
        #region Lists
        /// <summary>
        /// Cached lists filled by the Fill and Load methods. The Get methods return their
        /// pdBaseList, or null before a list is built.
        /// </summary>
        protected Diagnose.CanMessLijst CanMsgRecOutlijst;
        protected Diagnose.CanLibRecLijst CanlibrecLijstOut;
        protected Diagnose.LabjackPortLijst labjackPortLijst;
        protected Diagnose.ModbusFunctionLijst modbusFunctionLijst;
        protected Diagnose.PowerSupplyLijst powerSupplyLijst;
        protected Diagnose.ParameterLijst parameterLijst;
        protected Diagnose.ParameterLijst SPNParameterLijst;
        protected Diagnose.CanMessLijst CanMsgReclijst, CanMsglijst;
        protected Diagnose.DiagnoseRunLijst Diaglijst, Diaglijst1;
        protected Diagnose.ModuleLijst ModulLijst;
        /// <summary>
        /// Last list built by FillControl.
        /// </summary>
        protected PDBList lastlist;
        #endregion
        #endregion
        #region properties
        /// <summary>
        /// Exposes localDatamanagers. Set it before Database so Init has a list to append to.
        /// </summary>
        public List<Base.DMBase> DatamanagersList
        {
            get
            {
                return localDatamanagers;
            }
            set
            {
                localDatamanagers = value;
            }
        }

        public List<Base.DMBase> SelectedDatamanagers
        {
            get
            {
                return selectedDatamanagers;
            }
            set
            {
                selectedDatamanagers = value;
            }
        }

        /// <summary>
        /// Every assignment raises ErrorGroupChanged with this instance as sender, even for null or
        /// an unchanged value.
        /// </summary>
        public Diagnose.DiagErrorGroups selectedDiagErrorGroup
        {
            get { return _selectedDiagErrorGroup; }
            set
            {
                _selectedDiagErrorGroup = value;
                OnErrorGroupChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raises ErrorCodeChanged on every assignment. Unlike the group property, the sender is
        /// the new code itself, which may be null.
        /// </summary>
        public Diagnose.DiagErrorCodes selectedDiagErrorCode
        {
            get { return _selectedDiagErrorCode; }
            set
            {
                _selectedDiagErrorCode = value;
                OnErrorCodeChanged(_selectedDiagErrorCode, EventArgs.Empty);
            }
        }
        #endregion
        /// <summary>
        /// Links read by mbp_ChangeTrue: when the source parameter (OrgParamOpcode, OrgParamIndex)
        /// changes, its value goes to the destination (DestParamOpcode, DestParamIndex). Entries
        /// are added through this field or through the list that LinkedParameterlist returns.
        /// </summary>
        protected List<ParameterValueFromTo> _LinkedParameterlist = new List<ParameterValueFromTo>();

        /// <summary>
        /// Parameter events are forwarded from coupled parameters. Item events come from the bound
        /// controls through the handlers FillBox attaches.
        /// </summary>
        public event EventHandler ParamChanged;
        public event EventHandler ParamValueOutOfRange;
        public event EventHandler ParamIndexChanged;
        public event EventHandler ItemDelete;
        public event EventHandler ItemSelected;
        public event EventHandler ItemChange;

        public event EventHandler ErrorGroupChanged;
        public event EventHandler ErrorCodeChanged;

        /// <summary>
        /// SelectPdBaseItem compares the sending control with these three to decide which
        /// DiagnoseRun field a selection updates. FillDiagRuns binds all three and needs each to be
        /// set.
        /// </summary>
        private Control _DiagRunControl;
        public Control DiagRunControl
        {
            get { return _DiagRunControl; }
            set
            {
                _DiagRunControl = value;
            }
        }
        private Control _DiagRunControl1;
        public Control DiagRunControl1
        {
            get { return _DiagRunControl1; }
            set
            {
                _DiagRunControl1 = value;
            }
        }
        private Control _DiagRunControl2;
        public Control DiagRunControl2
        {
            get { return _DiagRunControl2; }
            set
            {
                _DiagRunControl2 = value;
            }
        }

        /// <summary>
        /// Target of UpdateParameterList, FillSPNParameterList and
        /// DiagParameterLijstToCoupleParameters. None of them creates it, so it must be assigned
        /// before parameters are loaded.
        /// </summary>
        protected List<Parameter> _CoupledParameterList;
        public List<Parameter> CoupledParameterList
        {
            get { return _CoupledParameterList; }
            set { _CoupledParameterList = value; }
        }

        public List<ParameterValueFromTo> LinkedParameterlist
        {
            get { return _LinkedParameterlist; }
        }

        public string ScriptFilePath { get; set; }
        public string InitScriptFilePath { get; set; }

        /// <summary>
        /// Built by FillDiagCanlibitems on its first call and reused afterwards.
        /// </summary>
        private Diagnose.CanLibRecLijst CanlibDiagnoseItems;
        /// <summary>
        /// Secondary and loop message lists, filled by LoadMessagesFrom(run), LoadSpecificCanId2,
        /// FilterMessages2 and LoadLoopMessagesFrom.
        /// </summary>
        private Diagnose.CanMessLijst CanMsg2lijst, CanMsgLooplijst;


        /// <summary>
        /// Setting a non-null value points both database fields at it and runs Init. Each such
        /// assignment runs Init again and appends another set of managers to localDatamanagers.
        /// </summary>
        public Base.DataBase Database
        {
            get
            {
                return database;
            }
            set
            {
                database = value;
                targetDatabase = value;
                if (targetDatabase != null)
                    Init(targetDatabase);
            }
        }


        /// <summary>
        /// Changing only the target leaves the managers from Init on the old database. New objects
        /// still save there, while CreateDmObject, CreateListObject and NewChannelTranslate use the
        /// new one.
        /// </summary>
        public Base.DataBase TargetDatabase
        {
            get
            {
                return targetDatabase;
            }
            set
            {
                targetDatabase = value;
            }
        }

        /// <summary>
        /// Sum of the delta times, in milliseconds, from the last FillMessagelist call.
        /// </summary>
        private int RunTime;
        /// <summary>
        /// Init builds managers and tables only when mainDatabase is true.
        /// </summary>
        protected bool mainDatabase = true;
        protected bool create_Tables = true;
        /// <summary>
        /// Library name that Init passes to SetDefaultCanlib. An empty string skips the lookup and
        /// leaves DefaultCanlib null.
        /// </summary>
        protected string defaultLib = "TELBEVO";
        public string StatusTextLoop = "";
        public string StatusTextMain = "";

        /// <summary>
        /// Only stores settings; no database work happens until Database is assigned.
        /// </summary>
        public InitData(bool mainDbase = true, bool createTables = true, string DefaultLib = "TELBEVO")
        {
            defaultLib = DefaultLib;
            mainDatabase = mainDbase;
            create_Tables = createTables;
        }
        #region public methods
        /// <summary>
        /// The base version only records config as ConfigId, the value UpdateParameterList matches
        /// against IDMaster. db is not read here.
        /// </summary>
        public virtual void CreateListst(DataBase db = null, string config = "all")
        {
            ConfigId = config;
        }
        /// <summary>
        /// Closes the target database and, if one is given, the extra database. Dispose does not
        /// call this.
        /// </summary>
        public virtual void Close(DataBase db = null)
        {
            if (TargetDatabase != null)
                TargetDatabase.close();
            if (db != null)
                db.close();
        }
        /// <summary>
        /// Copies each selected manager's table from database to the destination. For each manager,
        /// a fresh PD object of the same kind is made, and a manager of the same type on the
        /// destination drops and recreates its table. A source manager of that type then feeds a
        /// TransferList. Nothing happens unless the destination is Active and the selection is
        /// non-empty.
        /// </summary>
        public void MoveData(DataBase to)
        {
            if (to.Active && selectedDatamanagers != null && selectedDatamanagers.Count > 0)
            {
                foreach (DMBase towR in selectedDatamanagers)
                {
                    object obj = towR;
                    // Made like dmFrom below: the managers have (DataBase, their object) constructors.
                    PDBase newObject = FactoryClass.ConstructPdBase(towR.PDObject);
                    DMBase dmTo = FactoryClass.ConstructFullDmBase(obj.GetType(), to, newObject);
                    // The destination table is dropped before the source is read. A source table
                    // with no rows therefore leaves an empty table on the destination, and
                    // Transfer is skipped.
                    dmTo.DropTable();
                    dmTo.CreateDataObject(newObject);
                    DMBase dmFrom = FactoryClass.ConstructFullDmBase(obj.GetType(), database, newObject);
                    // TransferList reads rows through dmFrom; Transfer runs only when at least one
                    // row was found.
                    TransferList transferList = new TransferList(dmTo.PDObject, dmFrom, dmTo);
                    if (transferList.pdBaseList.Count > 0)
                        transferList.Transfer();
                }
            }
        }
        /// <summary>
        /// Virtual; the base version only reads the selection count after checking the destination.
        /// </summary>
        public virtual void TransferData(DataBase to)
        {
            if (to.Active && selectedDatamanagers != null)
            {
                int count = selectedDatamanagers.Count;
            }
        }
        #endregion
        #region private methods
        // Create tables and important default items.
        private void createTables()
        {
            /* eerst de tabellen aanmaken en contenten, dan pas verder (list en list field) */
            /* Fout code/Device list */
            NewDiagErrorCodes().Create();
            // Together with the error-code table created first, each New call builds an object
            // bound to a manager from Init and asks it to Create its table, in this order. An
            // exception from any call ends the sequence and Init logs the message, so later tables
            // are not created.
            NewDiagErrorGroup().Create();
            NewCanlibr().Create();
            NewCanlibRec().Create();
            NewBlockTable().Create();
            NewEnumTable().Create();
            NewListField().Create();
            NewParameter().Create();
            NewModule().Create();
            NewLabjackport().Create();
            NewDiagnoseRun().Create();
            // ChannelTranslate gets a fresh manager on targetDatabase rather than one created by
            // Init.
            NewChannelTranslate().Create();
        }

        /// <summary>
        /// Runs from the Database setter. It is skipped entirely for databases named "dsgSearch",
        /// "VoorraadTest" or "Voorraad", and whenever mainDatabase is false. In those cases the
        /// shared managers, CanlibrLijst and CanMsgReclijst are not created.
        /// </summary>
        private void Init(DataBase dBase)
        {
            if (dBase.DatabaseName != "dsgSearch" && dBase.DatabaseName != "VoorraadTest" && dBase.DatabaseName != "Voorraad" &&  mainDatabase)
            {
                /* Fout code/groeps list */
                DiagErrorCodesld = new Diagnose.DMDiagErrorCodes(dBase, false);
                // Each manager is constructed with false and registered in localDatamanagers,
                // which is exposed as DatamanagersList.
                localDatamanagers.Add(DiagErrorCodesld);

                DiagErrorGroupsld = new Diagnose.DMDiagErrorGroups(dBase, false);
                localDatamanagers.Add(DiagErrorGroupsld);

                Parameterld = new Diagnose.DMParameter(dBase, false);
                localDatamanagers.Add(Parameterld);

                CanLibld = new Diagnose.DMCanlibr(dBase, false);
                localDatamanagers.Add(CanLibld);

                CanLibrecld = new Diagnose.DMCanLibRec(dBase, false);
                localDatamanagers.Add(CanLibrecld);

                BlockTableld = new Diagnose.DMParameterComponent(dBase, false);
                localDatamanagers.Add(BlockTableld);

                EnumTableld = new Diagnose.DMEnumTable(dBase, false);
                localDatamanagers.Add(EnumTableld);

                ListFieldld = new Diagnose.DMListField(dBase, false);
                localDatamanagers.Add(ListFieldld);

                LabjackPortId = new Diagnose.DMLabjackPort(dBase, false);
                localDatamanagers.Add(LabjackPortId);

                Diagld = new Diagnose.DMDiagnoseRun(dBase, false);
                localDatamanagers.Add(Diagld);

                CanMsgld = new Diagnose.DMCanMess(dBase, false);
                // Both message managers are public fields. The message lists in this class pass
                // CanMsgld as their second manager.
                CanMsgld2 = new Diagnose.DMCanMess(dBase, false);
                localDatamanagers.Add(CanMsgld);

                PowerSupplyId = new Diagnose.DMPowerSupply(dBase, false);
                localDatamanagers.Add(PowerSupplyId);

                ModbusFunctionId = new Diagnose.DMModbusFunction(dBase, false);
                localDatamanagers.Add(ModbusFunctionId);

                Moduleld = new Diagnose.DMModule(dBase, false);
                localDatamanagers.Add(Moduleld);

                // Table creation runs only for SQLite and SQL Server. Any exception is logged and
                // swallowed, so the library list below is still loaded.
                try
                {
                    if (dBase != null)
                        if (dBase.dataBaseType == DataBaseType.sqlite || dBase.dataBaseType == DataBaseType.sqlserver)
                            createTables();
                }
                catch (Exception e)
                {
                    log.logging(e.Message);
                }

                ///////////////////////laden van de default canlibrary////////////////////////

                Diagnose.CanLibr primCan = null;
                // primLib is built with a null CanLibr and paired with CanLibld to form
                // CanlibrLijst, which SetDefaultCanlib, GetLibrary and FillCanlibraryItems read.
                DMCanlibr primLib = new DMCanlibr(dBase, primCan);
                CanlibrLijst = new Diagnose.DMCanlibrLijst(typeof(Diagnose.CanLibr), primLib, CanLibld);
                // The default library is resolved by name only after the list exists, since
                // SetDefaultCanlib reads CanlibrLijst.
                if (defaultLib != "")
                    SetDefaultCanlib(defaultLib);

                Diagnose.DMCanMess newCanmessdm = new Diagnose.DMCanMess(dBase, false);
                // CanMsgReclijst is built once here and returned by GetCanMsgReclijst.
                CanMsgReclijst = new Diagnose.CanMessLijst(typeof(Diagnose.CanMess), newCanmessdm, CanMsgld);
            }
        }

        /// <summary>
        /// Each On raiser fires its event only when a handler is attached, passing the sender
        /// through unchanged.
        /// </summary>
        protected void OnErrorGroupChanged(object parent, EventArgs e)
        {
            if (ErrorGroupChanged != null)
                ErrorGroupChanged(parent, e);
        }
        protected void OnErrorCodeChanged(object parent, EventArgs e)
        {
            if (ErrorCodeChanged != null)
                ErrorCodeChanged(parent, e);
        }

        protected void OnParamValueOutOfRange(object parent, EventArgs e)
        {
            if (ParamValueOutOfRange != null)
                ParamValueOutOfRange(parent, e);
        }

        protected void OnParamChange(object parent, EventArgs e)
        {
            if (ParamChanged != null)
                ParamChanged(parent, e);
        }

        protected void OnParamIndexChanged(object parent, EventArgs e)
        {
            if (ParamIndexChanged != null)
                ParamIndexChanged(parent, e);
        }

        protected void OnItemChanged(object parent, EventArgs e)
        {
            if (ItemChange != null)
                ItemChange(parent, e);
        }
        /// <summary>
        /// Called with the SelectedPDBase list as sender, not with the control.
        /// </summary>
        protected void OnItemSelected(object select, EventArgs e)
        {
            if (ItemSelected != null)
                ItemSelected(select, e);
        }
        protected void OnItemItemDelete(object select, EventArgs e)
        {
            if (ItemDelete != null)
                ItemDelete(select, e);
        }
        #endregion

        #region protected methods

        // Create pd objects
        protected PDBase CreatePdObject(Type t)
        {
            // Builds the PD object through the factory, then gives it a new manager on
            // targetDatabase, of the type the object reports in DatamanagerType.
            PDBase returnValue = FactoryClass.ConstructPdBase(t);
            returnValue.DmObject = CreateDmObject(returnValue.DatamanagerType);
            return returnValue;
        }
        /// <summary>
        /// Same as the overload above, but the manager is opened on dbase. A null dbase still falls
        /// back to targetDatabase in CreateDmObject.
        /// </summary>
        protected PDBase CreatePdObject(Type t, DataBase dbase)
        {
            PDBase returnValue = FactoryClass.ConstructPdBase(t);
            returnValue.DmObject = CreateDmObject(returnValue.DatamanagerType, dbase);
            return returnValue;
        }

        /// <summary>
        /// Attaches an existing manager instead of making one. The New factories use this overload
        /// with the shared managers from Init, so a null manager leaves DmObject null.
        /// </summary>
        protected PDBase CreatePdObject(Type t, DMBase Dmload)
        {
            PDBase returnValue = FactoryClass.ConstructPdBase(t);
            returnValue.DmObject = Dmload;
            return returnValue;
        }

        // Create datamanger objects
        protected DMBase CreateDmObject(Type T, DataBase dbase = null, bool lijst = false)
        {
            if (dbase == null)
                dbase = targetDatabase;
            return FactoryClass.ConstructDmBase(T, dbase, lijst);
        }


        /// <summary>
        /// Returns null without a TargetDatabase. Otherwise a throwaway PD object supplies
        /// DatamanagerType and DataListType, and the list is built from a list-mode manager plus a
        /// full manager of the same type. FillControl's one-argument call resolves to this
        /// overload, because C# prefers the candidate that needs no default arguments.
        /// </summary>
        protected PDBList CreateListObject(Type pDBaseType)
        {
            if (TargetDatabase != null)
            {
                PDBase pdb = FactoryClass.ConstructPdBase(pDBaseType);
                DMBase dmb = CreateDmObject(pdb.DatamanagerType, TargetDatabase, true);
                DMBase dmbFull = CreateDmObject(pdb.DatamanagerType, TargetDatabase);
                return FactoryClass.ConstructPDList(pdb.DataListType, pDBaseType, dmb, dmbFull);
            }
            return null;
        }
        /// <summary>
        /// Uses dbase, else TargetDatabase. Unlike the overload above, it does not return null when
        /// both are missing.
        /// </summary>
        protected PDBList CreateListObject(Type pDBaseType, DataBase dbase = null)
        {
            DataBase db = dbase;
            if (db == null && TargetDatabase != null)
                db = TargetDatabase;
            PDBase pdb = FactoryClass.ConstructPdBase(pDBaseType);
            DMBase dmb = CreateDmObject(pdb.DatamanagerType, db, true);
            DMBase dmbFull = CreateDmObject(pdb.DatamanagerType, db);
            return FactoryClass.ConstructPDList(pdb.DataListType, pDBaseType, dmb, dmbFull);
        }
        /// <summary>
        /// Lets the caller supply the list-side manager. When none is given, it creates an ordinary
        /// manager with lijst left false, not a list-mode one.
        /// </summary>
        protected PDBList CreateListObject(Type pDBaseType, DataBase dbase = null, DMBase Dmlist = null)
        {
            DataBase db = dbase;
            if (db == null && TargetDatabase != null)
                db = TargetDatabase;
            PDBase pdb = FactoryClass.ConstructPdBase(pDBaseType);
            DMBase dmb = null;
            if (Dmlist == null)
                dmb = CreateDmObject(pdb.DatamanagerType, db);
            else
                dmb = Dmlist;
            DMBase dmbFull = CreateDmObject(pdb.DatamanagerType, db);
            return FactoryClass.ConstructPDList(pdb.DataListType, pDBaseType, dmb, dmbFull);
        }

        /// <summary>
        /// Datasource, when given, overrides targetDatabase. With uniqueId false and an Id present,
        /// the new object's Id is flagged IsNull; the default of true leaves the Id as the factory
        /// produced it.
        /// </summary>
        public virtual PDBase NewPDBaseObjectOfType(Type T, DataBase Datasource = null, bool uniqueId = true)
        {
            PDBase newPDBaseOBject = null;
            if (Datasource != null)
                newPDBaseOBject = CreatePdObject(T, Datasource);
            else
                newPDBaseOBject = CreatePdObject(T, targetDatabase);
            if (newPDBaseOBject != null && newPDBaseOBject.Id != null && uniqueId == false)
                newPDBaseOBject.Id.IsNull = true;
            return newPDBaseOBject;
        }

        /// <summary>
        /// Does nothing for controls other than ListView. The row text is pdb.info and Tag holds
        /// the object, which FindInBox matches by reference. When populate succeeds, one sub-item
        /// is added per report field with surrounding double quotes trimmed, so a value "abc"
        /// displays as abc.
        /// </summary>
        public void AddListViewItem(Control Box, PDBase pdb)
        {
            if (Box is ListView)
            {
                ListViewItem lvit = new ListViewItem(pdb.info);
                lvit.Tag = pdb;
                if (pdb.populate())
                {
                    // Sub-items keep their own style instead of taking the row's.
                    lvit.UseItemStyleForSubItems = false;
                    foreach (BField bf in pdb.DmObject.Query.fieldlist.ReportList())
                    {
                        lvit.SubItems.Add(bf.DisplayValue.Trim(new char[] { '"' }));
                    }
                }
                (Box as ListView).Items.Add(lvit);
            }
        }

        /// <summary>
        /// Binds the list held in Box.Tag. It first clears any previous binding and items, then
        /// binds a ListBox or ComboBox through DataSource with DisplayMember "info", or fills a
        /// ListView row by row. With events true, the handlers are removed before being added, so
        /// refilling the same control does not attach them twice.
        /// </summary>
        protected void FillBox(Control Box, bool events = true)
        {
            if (Box is ListBox)
            {
                ListBox lb = (Box as ListBox);
                // DataSource is cleared before Items.Clear, because WinForms does not allow
                // modifying Items while a data source is bound.
                if (lb.DataSource != null)
                    lb.DataSource = null;
                (Box as ListBox).Items.Clear();
            }
            if (Box is ComboBox)
            {
                ComboBox cb = (Box as ComboBox);
                if (cb.DataSource != null)
                    cb.DataSource = null;
                (Box as ComboBox).Items.Clear();
            }
            if (Box is ListView)
            {
                (Box as ListView).Items.Clear();
                (Box as ListView).Columns.Clear();
            }
            List<PDBase> lijst = null;
            // The Tag may hold either a plain List<PDBase> or a PDBList. The plain list is checked
            // first. Any other Tag leaves the control cleared.
            if (Box != null && Box.Tag != null && Box.Tag is List<PDBase>)
                lijst = Box.Tag as List<PDBase>;
            if (lijst == null && Box != null && Box.Tag != null && Box.Tag is PDBList)
                lijst = (Box.Tag as PDBList).pdBaseList;
            // A null or empty list leaves the control cleared, with no handlers changed.
            if (lijst != null && lijst.Count > 0)
            {
                /// listbox
                if (Box is ListBox)
                {
                    ListBox lb = (Box as ListBox);
                    if (events == true)
                    {
                        lb.SelectedIndexChanged -= new EventHandler(lb_SelectedIndexChanged);
                        lb.DoubleClick -= new EventHandler(lb_DoubleClick);
                        lb.KeyDown -= new KeyEventHandler(lb_KeyDown);
                        lb.SelectedIndexChanged += new EventHandler(lb_SelectedIndexChanged);
                        lb.DoubleClick += new EventHandler(lb_DoubleClick);
                        lb.KeyDown += new KeyEventHandler(lb_KeyDown);
                    }
                    lb.DataSource = lijst;
                    // Together with the CurrencyManager refresh that follows, this makes the
                    // control reread the list, which matters when the same list object was bound
                    // before and its contents have changed.
                    lb.DisplayMember = "info";
                    ((CurrencyManager)lb.BindingContext[lijst]).Refresh();
                }
                /// comboBox
                if (Box is ComboBox)
                {
                    ComboBox cb = (Box as ComboBox);
                    if (events == true)
                    {
                        cb.SelectedIndexChanged -= new EventHandler(lb_SelectedIndexChanged);
                        cb.SelectedIndexChanged += new EventHandler(lb_SelectedIndexChanged);
                    }
                    cb.DataSource = lijst;
                    cb.DisplayMember = "info";
                    ((CurrencyManager)cb.BindingContext[lijst]).Refresh();
                }
                /// listview
                if (Box is ListView)
                {
                    // Columns come from the first item only: its infoDisplay heads the first
                    // column and its report fields name the rest. Every item is expected to share
                    // that layout.
                    PDBase firstitem = lijst[0];
                    (Box as ListView).Columns.Add(firstitem.infoDisplay);
                    if (firstitem.populate())
                    {
                        foreach (BField bf in firstitem.DmObject.Query.fieldlist.ReportList())
                        {
                            (Box as ListView).Columns.Add(bf.DisplayName);
                        }
                    }
                    foreach (PDBase it in lijst)
                    {
                        AddListViewItem(Box, it);
                    }
                }
            }
        }
        /// <summary>
        /// A double-click routes to ChangePdBaseItem, which raises ItemChange.
        /// </summary>
        void lb_DoubleClick(object sender, EventArgs e)
        {
            ChangePdBaseItem(sender);
        }
        protected void DeleteItems(object sender)
        {
        }

        /// <summary>
        /// Virtual. First raises ItemSelected with the selected item in SelectedPDBase, then stores
        /// the same item in the typed field that matches its runtime type. Only ListBox and
        /// ComboBox senders are handled.
        /// </summary>
        protected virtual void SelectPdBaseItem(object sender)
        {
            SelectedPDBase.Clear();
            if (sender is ListBox)
                SelectedPDBase.Add((sender as ListBox).SelectedItem as PDBase);
            if (sender is ComboBox)
                SelectedPDBase.Add((sender as ComboBox).SelectedItem as PDBase);
            if (SelectedPDBase.Count > 0)
                OnItemSelected(SelectedPDBase, EventArgs.Empty);
            /// vergelijken met specifieke types - selected item
            PDBase pdBase = null;
            if (sender is ListBox)
                pdBase = (sender as ListBox).SelectedItem as PDBase;
            if (sender is ComboBox)
                pdBase = (sender as ComboBox).SelectedItem as PDBase;
            // A null or non-PDBase selection changes none of the typed fields.
            if (pdBase != null)
            {
                if (pdBase is CanMess)
                    selectedcanMess = pdBase as CanMess;
                if (pdBase is Parameter)
                    SelectedParameter = pdBase as Parameter;
                if (pdBase is LabjackPort)
                    SelectedLabjackPort = pdBase as LabjackPort;
                if (pdBase is PowerSupply)
                    SelectedpowerSupply = pdBase as PowerSupply;
                if (pdBase is ModbusFunction)
                    SelectedModbusFunction = pdBase as ModbusFunction;
                // These two assignments go through properties, so they also raise
                // ErrorGroupChanged or ErrorCodeChanged.
                if (pdBase is DiagErrorGroups)
                    selectedDiagErrorGroup = pdBase as DiagErrorGroups;
                if (pdBase is DiagErrorCodes)
                    selectedDiagErrorCode = pdBase as DiagErrorCodes;
                // A DiagnoseRun lands in the field chosen by the control that raised the
                // selection. From any other control, it changes none of the run fields.
                if (pdBase is DiagnoseRun && (sender as ListControl) == DiagRunControl)
                    selectedDiag = pdBase as DiagnoseRun;
                if (pdBase is DiagnoseRun && (sender as ListControl) == DiagRunControl1)
                    FirstDiag = pdBase as DiagnoseRun;
                if (pdBase is DiagnoseRun && (sender as ListControl) == DiagRunControl2)
                    SecondDiag = pdBase as DiagnoseRun;
                if (pdBase is CanLibRec)
                {
                    CanLibRec LibRecI = pdBase as CanLibRec;
                    if (LibRecI.Inout == "I")
                        SelectedCanlibrecIn = LibRecI;
                    else
                        SelectedCanlibrecOut = LibRecI;
                }
            }
        }

        /// <summary>
        /// Collects the selected item the same way as SelectPdBaseItem, but raises ItemChange and
        /// updates no typed field.
        /// </summary>
        protected void ChangePdBaseItem(object sender)
        {
            SelectedPDBase.Clear();
            if (sender is ListBox)
                SelectedPDBase.Add((sender as ListBox).SelectedItem as PDBase);
            if (sender is ComboBox)
                SelectedPDBase.Add((sender as ComboBox).SelectedItem as PDBase);
            if (SelectedPDBase.Count > 0)
                OnItemChanged(SelectedPDBase, EventArgs.Empty);
        }
        #endregion
        /// <summary>
        /// van and tot are 1-based and inclusive: van 3 and tot 5 give GetRange(2, 3), which
        /// returns items three to five. Out-of-range values make GetRange throw ArgumentException.
        /// The call also updates NumberOfMsg through GetCanMsglijst.
        /// </summary>
        public List<PDBase> GetCanMsglijstVanTot(int van, int tot)
        {
            if (CanMsglijst != null)
            {
                return GetCanMsglijst().GetRange(van - 1, (tot - (van - 1)));
            }
            return null;
        }
        // Fill Listboxes
        public void FillDiagCanlibitems(Control LB = null, string Display = "Info")
        {
            // Builds CanlibDiagnoseItems only on the first call. Later calls, even after
            // DefaultCanlib changes, rebind the cached list. With a default library, both managers
            // are built for it with "1". Without one, the managers get false and a null CanLibRec.
            if (DefaultCanlib != null)
            {
                if (CanlibDiagnoseItems == null)
                {
                    Diagnose.DMCanLibRec duiLib = new Diagnose.DMCanLibRec(Database, DefaultCanlib, "1");
                    Diagnose.DMCanLibRec vlbLib = new Diagnose.DMCanLibRec(Database, DefaultCanlib, "1");
                    CanlibDiagnoseItems = new Diagnose.CanLibRecLijst(typeof(Diagnose.CanLibRec), vlbLib, duiLib, false);
                }
                if (LB != null)
                {
                    LB.Tag = CanlibDiagnoseItems;
                    FillBox(LB);
                }
            }
            else
            {
                if (CanlibDiagnoseItems == null)
                {
                    Diagnose.DMCanLibRec duiLib = new Diagnose.DMCanLibRec(Database, false);
                    Diagnose.CanLibRec nl = null;
                    Diagnose.DMCanLibRec vlbLib = new Diagnose.DMCanLibRec(Database, nl);
                    CanlibDiagnoseItems = new Diagnose.CanLibRecLijst(typeof(Diagnose.CanLibRec), vlbLib, duiLib, false);
                }
                if (LB != null)
                {
                    LB.Tag = CanlibDiagnoseItems;
                    FillBox(LB);
                }
            }
        }
        public void Fill2Messages(Control LB = null, string Display = "Info")
        {
            // Binds only a non-empty list to a given control. Otherwise nothing changes,
            // NumberOfMsg2 included.
            if (CanMsg2lijst != null && CanMsg2lijst.pdBaseList.Count > 0 && LB != null)
            {
                LB.Tag = CanMsg2lijst;
                FillBox(LB);
                NumberOfMsg2 = CanMsg2lijst.pdBaseList.Count;
            }
        }

        public void FillLoopMessages(Control LB = null, string Display = "Info")
        {
            if (CanMsgLooplijst != null && CanMsgLooplijst.pdBaseList.Count > 0 && LB != null)
            {
                LB.Tag = CanMsgLooplijst;
                FillBox(LB);
            }
        }

        /// <summary>
        /// Loads the run's messages into CanMsgLooplijst, then copies StatusText and RunTime, just
        /// set by FillMessagelist, into the loop fields. A null run does nothing. The wait cursor
        /// is restored in finally even if loading throws.
        /// </summary>
        public void LoadLoopMessagesFrom(Diagnose.DiagnoseRun rit)
        {
            if (rit != null)
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    Diagnose.DMCanMess newCanmessdm = new Diagnose.DMCanMess(Database, rit);
                    CanMsgLooplijst = new Diagnose.CanMessLijst(typeof(Diagnose.CanMess), newCanmessdm, CanMsgld);
                    FillMessagelist(CanMsgLooplijst.pdBaseList);
                    StatusTextLoop = StatusText;
                    RunTimeLoop = RunTime;
                }
                finally { Cursor.Current = Cursors.Default; }
            }
        }

        /// <summary>
        /// Builds two separate message lists from the same run through separate managers, one for
        /// CanMsglijst and one for CanMsg2lijst. FillMessagelist runs on each, so StatusTextMain
        /// and RunTimeMain reflect the second call.
        /// </summary>
        public void LoadMessagesFrom(Diagnose.DiagnoseRun rit)
        {
            if (rit != null)
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    Diagnose.DMCanMess newCanmessdm = new Diagnose.DMCanMess(Database, rit);
                    Diagnose.DMCanMess newCanmessdm2 = new Diagnose.DMCanMess(Database, rit);
                    CanMsglijst = new Diagnose.CanMessLijst(typeof(Diagnose.CanMess), newCanmessdm, CanMsgld);
                    CanMsg2lijst = new Diagnose.CanMessLijst(typeof(Diagnose.CanMess), newCanmessdm2, CanMsgld);
                    FillMessagelist(CanMsglijst.pdBaseList);
                    FillMessagelist(CanMsg2lijst.pdBaseList);
                    StatusTextMain = StatusText;
                    RunTimeMain = RunTime;
                }
                finally { Cursor.Current = Cursors.Default; }
            }
        }


        /// <summary>
        /// Nothing is written before a message list is loaded. The delimited header separates
        /// columns with semicolons, delimit is forwarded to SaveAsFile, and the third argument is
        /// null.
        /// </summary>
        public void SaveMessagesToFile(string Filename, bool delimit = false)
        {
            if ((CanMsglijst != null) && (CanMsglijst.pdBaseList != null))
            {
                if (delimit)
                    CanMsglijst.SaveAsFile(Filename, "DD MM YYYY Time;          IdLen;       ID;  RTR; Len;  Data", null, delimit);
                else
                    CanMsglijst.SaveAsFile(Filename, "DD MM YYYY Time          IdLen       ID  RTR Len  Data", null, delimit);
            }
        }


        /// <summary>
        /// Combines the messages of all runs in the list into CanMsglijst. StatusText and RunTime
        /// are updated, but unlike the single-run overload, StatusTextMain and RunTimeMain are not.
        /// </summary>
        public void LoadMessagesFrom(List<Diagnose.DiagnoseRun> DiagnoseList)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                Diagnose.DMCanMess newCanmessdm = new Diagnose.DMCanMess(Database, DiagnoseList);
                CanMsglijst = new Diagnose.CanMessLijst(typeof(Diagnose.CanMess), newCanmessdm, CanMsgld);
                FillMessagelist(CanMsglijst.pdBaseList);
            }
            finally { Cursor.Current = Cursors.Default; }
        }

        /// <summary>
        /// Works only once a run has been selected in DiagRunControl, and queries selectedDiag with
        /// "canid".
        /// </summary>
        public void LoadDistinctMessagesFrom(Diagnose.DiagnoseRun rit)
        {

            if (selectedDiag != null)
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    Diagnose.DMCanMess newCanmessdm = new Diagnose.DMCanMess(Database, selectedDiag, "canid");
                    CanMsglijst = new Diagnose.CanMessLijst(typeof(Diagnose.CanMess), newCanmessdm, CanMsgld);
                    FillMessagelist(CanMsglijst.pdBaseList);
                }
                finally { Cursor.Current = Cursors.Default; }
            }
        }
        /// <summary>
        /// Replaces CanMsglijst with the messages the manager returns for selectedDiag and CanId.
        /// Does nothing when no run is selected.
        /// </summary>
        public void LoadSpecificCanId(int CanId)
        {
            if (selectedDiag != null)
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    Diagnose.DMCanMess newCanmessdm = new Diagnose.DMCanMess(Database, selectedDiag, CanId);
                    CanMsglijst = new Diagnose.CanMessLijst(typeof(Diagnose.CanMess), newCanmessdm, CanMsgld);
                    FillMessagelist(CanMsglijst.pdBaseList);
                }
                finally { Cursor.Current = Cursors.Default; }
            }
        }

        /// <summary>
        /// Runs the same query as LoadSpecificCanId, but the result replaces CanMsg2lijst.
        /// </summary>
        public void LoadSpecificCanId2(int CanId)
        {
            if (selectedDiag != null)
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    Diagnose.DMCanMess newCanmessdm = new Diagnose.DMCanMess(Database, selectedDiag, CanId);
                    CanMsg2lijst = new Diagnose.CanMessLijst(typeof(Diagnose.CanMess), newCanmessdm, CanMsgld);
                    FillMessagelist(CanMsg2lijst.pdBaseList);
                }
                finally { Cursor.Current = Cursors.Default; }
            }
        }

        /// <summary>
        /// Needs both comparison runs selected. Takes the messages of SecondDiag, using the same
        /// "canid" query as LoadDistinctMessagesFrom, and calls RemoveRunIdsfromRun on FirstDiag
        /// once per message.
        /// </summary>
        public void RemoveMessage()
        {
            if (FirstDiag != null && SecondDiag != null)
            {
                string runIds = "";
                Diagnose.DMCanMess newCanmessdm2 = new Diagnose.DMCanMess(Database, SecondDiag, "canid");
                Diagnose.CanMessLijst secondRun = new Diagnose.CanMessLijst(typeof(Diagnose.CanMess), newCanmessdm2, CanMsgld);
                foreach (CanMess canmess in secondRun.pdBaseList)
                {
                    // Each id is formatted as eight uppercase hex digits followed by a space,
                    // inside double quotes: CanId 255 gives "000000FF " with the quotes. There is
                    // one call per id, unlike keepMessage, which sends all ids in one call.
                    runIds = string.Format("\"{0:X8} \"", canmess.CanId);
                    newCanmessdm2.RemoveRunIdsfromRun(FirstDiag, runIds);
                }
            }
        }
        /// <summary>
        /// Passes ls to the message manager's constructor together with selectedDiag and replaces
        /// CanMsglijst, without a wait cursor. FilterMessages2 does the same for CanMsg2lijst.
        /// </summary>
        public void FilterMessages(List<string> ls)
        {
            if (selectedDiag != null)
            {
                Diagnose.DMCanMess newCanmessdm2 = new Diagnose.DMCanMess(Database, selectedDiag, ls);
                CanMsglijst = new Diagnose.CanMessLijst(typeof(Diagnose.CanMess), newCanmessdm2, CanMsgld);
                FillMessagelist(CanMsglijst.pdBaseList);
            }
        }

        public void FilterMessages2(List<string> ls)
        {
            if (selectedDiag != null)
            {
                Diagnose.DMCanMess newCanmessdm2 = new Diagnose.DMCanMess(Database, selectedDiag, ls);
                CanMsg2lijst = new Diagnose.CanMessLijst(typeof(Diagnose.CanMess), newCanmessdm2, CanMsgld);
                FillMessagelist(CanMsg2lijst.pdBaseList);
            }
        }
        /// <summary>
        /// A null run is ignored.
        /// </summary>
        public void DeleteDiagrun(DiagnoseRun Run)
        {
            if (Run != null)
            {
                Run.Delete();
            }
        }
        /// <summary>
        /// The run's priority field is changed and saved only when SetPriorityToRun reports
        /// success. A failed update leaves the run's stored priority untouched.
        /// </summary>
        public void SetDiagRunPriority(DiagnoseRun Run, int priority)
        {
            if (Run != null)
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    Diagnose.DMCanMess newCanmessdm2 = new Diagnose.DMCanMess(Database, false);
                    if (newCanmessdm2.SetPriorityToRun(Run, priority))
                    {
                        Run.priority = priority;
                        Run.Save();
                    }
                }
                finally { Cursor.Current = Cursors.Default; }
            }
        }

        /// <summary>
        /// Every entry must be a CanMess; otherwise the foreach cast throws InvalidCastException.
        /// Messages get a 1-based Ordernumber and a DeltaTime in milliseconds since the previous
        /// message's timestamp, and RunTime is the sum of these deltas.
        /// </summary>
        public void FillMessagelist(List<PDBase> lijst)
        {
            DateTime timestamp = DateTime.Now;
            DateTime timeBase = DateTime.Now;
            ; double average = 0;
            // size is the fallback delta. The first message gets 10 ms, and any gap over 2550 ms
            // (255 × 10) or running backwards in time is replaced by 10. Timestamps at 0, 20 and
            // 5020 ms give deltas of 10, 20 and 10, so RunTime is 40 and the mean is 13.33.
            int size = 10;
            int counter = 0;
            int delta = 0;
            RunTime = 0;
            int numMess = lijst.Count;
            if (numMess > 0)
            {
                foreach (Diagnose.CanMess mess in lijst)
                {
                    counter++;
                    timeBase = timestamp;
                    timestamp = mess.timestamp;
                    mess.Ordernumber = counter;
                    if (counter == 1)
                        mess.DeltaTime = size;
                    else
                    {
                        delta = (int)(timestamp - timeBase).TotalMilliseconds;
                        if (delta > (255 * size) || delta < 0)
                            delta = size;
                        mess.DeltaTime = delta;
                    }
                    RunTime += mess.DeltaTime;
                }
                average = (double)RunTime / numMess;
                average = Math.Round(average, 2);
            }
            // An empty list gives RunTime 0, minutes 0 and a mean of 0 in StatusText.
            minutes = RunTime / 1000 / 60;
            StatusText = "Canfile Time: " + RunTime.ToString() + " of " + RunTime.ToString() + " mSec (" + (RunTime / 1000).ToString() + ") Sec. Number of messages: " + lijst.Count.ToString() + ", Mean time: " + average.ToString() + " mSec";
        }

        /// <summary>
        /// Opens the text file as a TxtDatabase and builds a message manager over it with
        /// NumerOfHeader set to 1. Fields are added in the order DeltaTime, ExtendedId, CanId, Rtr,
        /// DataLength, then Data1 to Data8, and their datalength values sum to 74.
        /// </summary>
        public Diagnose.DMCanMess CreateCanFileManager(string fileName)
        {
            TextFile.TxtDatabase can2File = new TextFile.TxtDatabase(fileName);
            Diagnose.CanMess canmess = null;
            Diagnose.DMCanMess newCanmessdm = new Diagnose.DMCanMess(can2File, canmess);
            newCanmessdm.Query.NumerOfHeader = 1; //aantal kolommen extra
            Field FieldToAdd = new Field();
            FieldToAdd.Name = "DeltaTime";
            FieldToAdd.datalength = 25;
            newCanmessdm.Query.fieldlist.fieldList.Add(FieldToAdd);
            FieldToAdd = new Field();
            FieldToAdd.Name = "ExtendedId";
            FieldToAdd.datalength = 6;
            newCanmessdm.Query.fieldlist.fieldList.Add(FieldToAdd);
            FieldToAdd = new Field();
            FieldToAdd.Name = "CanId";
            FieldToAdd.datalength = 10;
            newCanmessdm.Query.fieldlist.fieldList.Add(FieldToAdd);
            FieldToAdd = new Field();
            FieldToAdd.Name = "Rtr";
            FieldToAdd.datalength = 4;
            newCanmessdm.Query.fieldlist.fieldList.Add(FieldToAdd);
            FieldToAdd = new Field();
            FieldToAdd.Name = "DataLength";
            FieldToAdd.datalength = 5;
            newCanmessdm.Query.fieldlist.fieldList.Add(FieldToAdd);
            FieldToAdd = new Field();
            FieldToAdd.Name = "Data1";
            FieldToAdd.datalength = 3;
            newCanmessdm.Query.fieldlist.fieldList.Add(FieldToAdd);
            FieldToAdd = new Field();
            FieldToAdd.Name = "Data2";
            FieldToAdd.datalength = 3;
            newCanmessdm.Query.fieldlist.fieldList.Add(FieldToAdd);
            FieldToAdd = new Field();
            FieldToAdd.Name = "Data3";
            FieldToAdd.datalength = 3;
            newCanmessdm.Query.fieldlist.fieldList.Add(FieldToAdd);
            FieldToAdd = new Field();
            FieldToAdd.Name = "Data4";
            FieldToAdd.datalength = 3;
            newCanmessdm.Query.fieldlist.fieldList.Add(FieldToAdd);
            FieldToAdd = new Field();
            FieldToAdd.Name = "Data5";
            FieldToAdd.datalength = 3;
            newCanmessdm.Query.fieldlist.fieldList.Add(FieldToAdd);
            FieldToAdd = new Field();
            FieldToAdd.Name = "Data6";
            FieldToAdd.datalength = 3;
            newCanmessdm.Query.fieldlist.fieldList.Add(FieldToAdd);
            FieldToAdd = new Field();
            FieldToAdd.Name = "Data7";
            FieldToAdd.datalength = 3;
            newCanmessdm.Query.fieldlist.fieldList.Add(FieldToAdd);
            FieldToAdd = new Field();
            FieldToAdd.Name = "Data8";
            FieldToAdd.datalength = 3;
            newCanmessdm.Query.fieldlist.fieldList.Add(FieldToAdd);
            // The manager's constructor read the file before these fields existed: read it again,
            // past the header, so the first row lands in them.
            newCanmessdm.Query.Close();
            newCanmessdm.Query.Open();
            return newCanmessdm;
        }


        /// <summary>
        /// Replaces CanMsglijst with the file's messages and recomputes timing and status text.
        /// </summary>
        public void LoadMsgFromFile(string fileName)
        {
            Diagnose.DMCanMess newCanmessdm = CreateCanFileManager(fileName);
            CanMsglijst = new Diagnose.CanMessLijst(typeof(Diagnose.CanMess), newCanmessdm, CanMsgld);
            FillMessagelist(CanMsglijst.pdBaseList);
        }

        /// <summary>
        /// Despite its name, this reads messages from the file. They start CanMsglijst when none is
        /// loaded, or are appended to it otherwise.
        /// </summary>
        public void AddMsgToFile(string fileName)
        {
            Diagnose.DMCanMess newCanmessdm = CreateCanFileManager(fileName);
            if (CanMsglijst == null)
            {
                CanMsglijst = new Diagnose.CanMessLijst(typeof(Diagnose.CanMess), newCanmessdm, CanMsgld);
            }
            else
            {
                ///add to existing list.
                CanMsglijst.AddListToList(typeof(CanMess), newCanmessdm, CanMsgld);
            }
            // Sorting by timestamp before FillMessagelist keeps the deltas meaningful after a
            // merge. Unsorted, a message older than its predecessor would get the 10 ms fallback.
            CanMsglijst.SortPDBaseList("Ascending", "timestamp");
            FillMessagelist(CanMsglijst.pdBaseList);
        }
        /// <summary>
        /// Sends every CAN id of SecondDiag to KeepRunIdsfromRun on FirstDiag in a single call.
        /// Requires both runs to be selected.
        /// </summary>
        internal void keepMessage()
        {
            if (FirstDiag != null && SecondDiag != null)
            {
                string runIds = "";
                Diagnose.DMCanMess newCanmessdm2 = new Diagnose.DMCanMess(Database, SecondDiag, "canid");
                Diagnose.CanMessLijst secondRun = new Diagnose.CanMessLijst(typeof(Diagnose.CanMess), newCanmessdm2, CanMsgld);
                foreach (CanMess canmess in secondRun.pdBaseList)
                {
                    // Builds a comma-separated list, so ids 1 and 255 give "00000001 ","000000FF "
                    // and the trailing comma is trimmed. With no messages, the call still goes out
                    // with an empty string.
                    runIds += string.Format("\"{0:X8} \"", canmess.CanId) + ",";
                }
                runIds = runIds.TrimEnd(new char[] { ',' });
                newCanmessdm2.KeepRunIdsfromRun(FirstDiag, runIds);
            }

        }

        /// <summary>
        /// Needs CanlibrLijst from Init. Calling it before Init, or after Init skipped its
        /// main-database branch, throws NullReferenceException.
        /// </summary>
        public void SetDefaultCanlib(string name)
        {
            DefaultCanlib = CanlibrLijst.FindByName(name);
        }
        /// <summary>
        /// Looks up by id in the same list, with the same precondition as SetDefaultCanlib.
        /// </summary>
        public Diagnose.CanLibr GetLibrary(string id)
        {
            return CanlibrLijst.FindById(id);
        }

        /// <summary>
        /// Each New factory below, up to NewDiagnoseRun, returns an object attached to the matching
        /// shared manager from Init, so saves go to the database Init ran on.
        /// </summary>
        public Diagnose.LabjackPort NewLabjackport()
        {
            return CreatePdObject(typeof(Diagnose.LabjackPort), LabjackPortId) as Diagnose.LabjackPort;
        }
        public Diagnose.ModbusFunction NewModbusFunction()
        {
            return CreatePdObject(typeof(Diagnose.ModbusFunction), ModbusFunctionId) as Diagnose.ModbusFunction;
        }
        public Diagnose.PowerSupply NewPowerSupply()
        {
            return CreatePdObject(typeof(Diagnose.PowerSupply), PowerSupplyId) as Diagnose.PowerSupply;
        }
        public Diagnose.Parameter NewParameter()
        {
            return CreatePdObject(typeof(Diagnose.Parameter), Parameterld) as Diagnose.Parameter;
        }
        public Diagnose.ParameterComponent NewBlockTable()
        {
            return CreatePdObject(typeof(Diagnose.ParameterComponent), BlockTableld) as Diagnose.ParameterComponent;
        }
        public Diagnose.EnumTable NewEnumTable()
        {
            return CreatePdObject(typeof(Diagnose.EnumTable), EnumTableld) as Diagnose.EnumTable;
        }
        public Diagnose.ListField NewListField()
        {
            return CreatePdObject(typeof(Diagnose.ListField), ListFieldld) as Diagnose.ListField;
        }
        public Diagnose.CanLibr NewCanlibr()
        {
            return CreatePdObject(typeof(Diagnose.CanLibr), CanLibld) as Diagnose.CanLibr;
        }
        public Diagnose.CanLibRec NewCanlibRec()
        {
            return CreatePdObject(typeof(Diagnose.CanLibRec), CanLibrecld) as Diagnose.CanLibRec;
        }
        public Diagnose.DiagErrorGroups NewDiagErrorGroup()
        {
            return CreatePdObject(typeof(Diagnose.DiagErrorGroups), DiagErrorGroupsld) as Diagnose.DiagErrorGroups;
        }
        public Diagnose.DiagErrorCodes NewDiagErrorCodes()
        {
            return CreatePdObject(typeof(Diagnose.DiagErrorCodes), DiagErrorCodesld) as Diagnose.DiagErrorCodes;
        }
        /// <summary>
        /// NewCanmess uses CanMsgld. CanmessSetDmObject reattaches that same manager to an existing
        /// message.
        /// </summary>
        public Diagnose.CanMess NewCanmess()
        {
            return CreatePdObject(typeof(Diagnose.CanMess), CanMsgld) as Diagnose.CanMess;
        }
        public Diagnose.Module NewModule()
        {
            return CreatePdObject(typeof(Diagnose.Module), Moduleld) as Diagnose.Module;
        }
        public void CanmessSetDmObject(Diagnose.CanMess canmess)
        {
            canmess.DmObject = CanMsgld;
        }
        public Diagnose.DiagnoseRun NewDiagnoseRun()
        {
            return CreatePdObject(typeof(Diagnose.DiagnoseRun), Diagld) as Diagnose.DiagnoseRun;
        }

        /// <summary>
        /// Unlike the other factories, builds a new manager on targetDatabase on each call.
        /// </summary>
        public Diagnose.ChannelTranslate NewChannelTranslate()
        {
            return CreatePdObject(typeof(Diagnose.ChannelTranslate), targetDatabase) as ChannelTranslate;
        }

        /// <summary>
        /// Delegates to CanlibrecLijstOut, which FillCanlibitemsOut builds; returns null until
        /// then.
        /// </summary>
        public List<PDBase> UpdateAlloutputLibraryItemsAssociatedWith(Diagnose.CanMess CanMessage)
        {
            if (CanlibrecLijstOut != null)
                return CanlibrecLijstOut.UpdateCurrentCanlibWith(CanMessage);
            else return null;
        }
        /// <summary>
        /// The Get list accessors return the cached list's pdBaseList, or null when the Fill or
        /// Load method for that list has not run.
        /// </summary>
        public List<PDBase> GetCanMsg2lijst()
        {
            if (CanMsg2lijst != null)
            {
                return CanMsg2lijst.pdBaseList;
            }
            else return null;
        }
        public List<PDBase> GetCanMsgLooplijst()
        {
            if (CanMsgLooplijst != null)
            {
                return CanMsgLooplijst.pdBaseList;
            }
            else return null;
        }

        /// <summary>
        /// labjackPortLijst must be filled by FillLabjackPorts first. The result is cast with as,
        /// so anything that is not a LabjackPort becomes null.
        /// </summary>
        public Diagnose.LabjackPort GetLabjackPortByCode(string code)
        {
            return labjackPortLijst.GetLAbjackportByPortCode(code) as LabjackPort;
        }
        public List<PDBase> GetDiagErrorGroepLijst()
        {
            if (DiagErrorGroupLijst != null)
            {
                return DiagErrorGroupLijst.pdBaseList;
            }
            else return null;
        }
        public List<PDBase> GetDiagErrorCodeLijst()
        {
            if (DiagErrorCodeLijst != null)
            {
                return DiagErrorCodeLijst.pdBaseList;
            }
            else return null;
        }

        public List<PDBase> GetparameterLijst()
        {
            if (parameterLijst != null)
            {
                return parameterLijst.pdBaseList;
            }
            else return null;
        }
        public List<PDBase> GetSPNParameterlijst()
        {
            if (SPNParameterLijst != null)
            {
                return SPNParameterLijst.pdBaseList;
            }
            else return null;
        }

        public List<PDBase> GetCanlibraryLijst()
        {
            if (CanlibrLijst != null)
            {
                return CanlibrLijst.pdBaseList;
            }
            else return null;
        }
        public List<PDBase> GetCanlibrecLijstOut()
        {
            if (CanlibrecLijstOut != null)
            {
                return CanlibrecLijstOut.pdBaseList;
            }
            else return null;
        }

        public List<PDBase> GetlabjackPortLijst()
        {
            if (labjackPortLijst != null)
            {
                return labjackPortLijst.pdBaseList;
            }
            else return null;
        }

        /// <summary>
        /// Also records the count in NumberOfMsg as a side effect.
        /// </summary>
        public List<PDBase> GetCanMsglijst()
        {
            if (CanMsglijst != null)
            {
                NumberOfMsg = CanMsglijst.pdBaseList.Count;
                return CanMsglijst.pdBaseList;
            }
            else return null;
        }
        public List<PDBase> GetCanMsgReclijst()
        {
            if (CanMsgReclijst != null)
            {
                return CanMsgReclijst.pdBaseList;
            }
            else return null;
        }
        public List<PDBase> GetDiaglijst()
        {
            if (Diaglijst != null)
            {
                return Diaglijst.pdBaseList;
            }
            else return null;
        }

        public List<PDBase> GetModulelijst()
        {
            if (ModulLijst != null)
            {
                return ModulLijst.pdBaseList;
            }
            else return null;
        }
        /// <summary>
        /// Row position carried between PrintPage calls: each Report method passes it in and stores
        /// what the list returns. Nothing here resets it, so callers set it to 0 before a new print
        /// job.
        /// </summary>
        public int LijstCount = 0;
        /// <summary>
        /// Prints only when Box.Tag is a PDList. A plain List&lt;PDBase&gt; Tag, as bound by
        /// FillDiagRuns or FillPdBaseList, prints nothing.
        /// </summary>
        public void ReportData(Control Box, PrintPageEventArgs e, Image logo = null, string Tittle = "")
        {
            if (Box != null && Box.Tag != null && Box.Tag is PDList)
                LijstCount = (Box.Tag as PDList).prnDocument_PrintReport(LijstCount, e, logo, Tittle);
        }
        /// <summary>
        /// Prints whichever DiagErrorCodeLijst the last Fill call built, and skips when none
        /// exists.
        /// </summary>
        public void ReportErrorCodes(PrintPageEventArgs e, string logo = "", string Tittle = "")
        {
            if (DiagErrorCodeLijst != null)
                if (selectedDiagErrorGroup == null)
                    LijstCount = DiagErrorCodeLijst.prnDocument_PrintReport(LijstCount, e);
                else LijstCount = DiagErrorCodeLijst.prnDocument_PrintReport(LijstCount, e);
        }


        /// <summary>
        /// Both of these report methods need their list filled first; a null list throws
        /// NullReferenceException.
        /// </summary>
        public void ReportParameters(PrintPageEventArgs e, string logo = "", string Tittle = "")
        {
            LijstCount = parameterLijst.prnDocument_PrintReport(LijstCount, e);
        }
        public void ReportLabjackports(PrintPageEventArgs e, string logo = "")
        {
            LijstCount = labjackPortLijst.prnDocument_PrintReport(LijstCount, e);
        }

        /// <summary>
        /// A parameter without a manager gets Parameterld before it is saved.
        /// </summary>
        public void SaveParameter(Diagnose.Parameter pm)
        {
            if (pm.DmObject == null)
                pm.DmObject = Parameterld;
            pm.Save();
        }

        /// <summary>
        /// Only parameters whose IDMaster equals ConfigId or "all" are coupled. The parameter is
        /// removed first and added again at the end, so it appears once. Its value, change and
        /// index events are then forwarded through this class.
        /// </summary>
        public void UpdateParameterList(Diagnose.Parameter mbp)
        {
            if (mbp != null)
            {
                if (mbp.IDMaster == ConfigId || mbp.IDMaster == "all")
                {
                    //eerst kijken of de mbp (16ddeg/sec bv) al bestaat. dan die verwijderen.
                    CoupledParameterList.Remove(mbp);
                    mbp.ValueOutOfRange += new EventHandler(mbp_ValueOutOfRange);
                    mbp.ChangeTrue += new EventHandler(mbp_ChangeTrue);
                    mbp.CurrentIndexChanged += new EventHandler(mbp_CurrentIndexChanged);
                    CoupledParameterList.Add(mbp);
                }
            }
        }

        /// <summary>
        /// First coupled parameter with that OpCode, or null.
        /// </summary>
        internal Diagnose.Parameter ParameterByCode(string Code)
        {
            return CoupledParameterList.Find(pm => pm.OpCode == Code);
        }

        /// <summary>
        /// Forwarded with the parameter as sender, so ParamIndexChanged handlers see which
        /// parameter changed.
        /// </summary>
        void mbp_CurrentIndexChanged(object sender, EventArgs e)
        {
            OnParamIndexChanged(sender, e);
        }

        /// <summary>
        /// Propagates a value along LinkedParameterlist. A change on opcode A at index 0, with a
        /// link to opcode B at index 2, copies CurrentValue to the coupled B at index 2. Only the
        /// first matching link is used, and nothing happens without a matching destination.
        /// </summary>
        void mbp_ChangeTrue(object sender, EventArgs e)
        {
            Parameter Mpm = sender as Parameter;
            ParameterValueFromTo pFromTo = LinkedParameterlist.Find(pmFT => pmFT.OrgParamOpcode == Mpm.OpCode && pmFT.OrgParamIndex == Mpm.EnumIndex);
            if (pFromTo != null)
            {
                Parameter pmout = CoupledParameterList.Find(pm => pm.OpCode == pFromTo.DestParamOpcode && pm.EnumIndex == pFromTo.DestParamIndex);
                if (pmout != null)
                    pmout.CurrentValue = Mpm.CurrentValue;
            }
        }

        /// <summary>
        /// Forwarded with the parameter as sender and empty event arguments.
        /// </summary>
        void mbp_ValueOutOfRange(object sender, EventArgs e)
        {
            OnParamValueOutOfRange(sender, EventArgs.Empty);
        }
        /// <summary>
        /// Deletes the selected ListBox item after confirmation: first from storage through Delete,
        /// then from the list FillBox bound as DataSource. A binding refresh follows so the control
        /// drops the row.
        /// </summary>
        private void lb_KeyDown(object sender, KeyEventArgs e)
        {
            // delete gedeelte
            if (e.KeyCode == Keys.Delete && (sender as Control).Focused &&
                    sender is ListBox && (sender as ListBox).SelectedItem != null)
                if (MessageBox.Show("Are you sure?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    PDBase delItem = (sender as ListBox).SelectedItem as PDBase;
                    delItem.Delete();
                    List<PDBase> bound = (sender as ListBox).DataSource as List<PDBase>;
                    bound.Remove(delItem);
                    ((CurrencyManager)(sender as ListBox).BindingContext[bound]).Refresh();
                }
        }

        /// <summary>
        /// A selection in a bound ListBox or ComboBox lands in SelectPdBaseItem.
        /// </summary>
        private void lb_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectPdBaseItem(sender);
        }

        #region Labjackports
        /// <summary>
        /// Needs CanlibrecLijstOut from FillCanlibitemsOut; returns null otherwise.
        /// </summary>
        public Diagnose.Parameter GetCanInParameterByOpcode(string code)
        {
            if (CanlibrecLijstOut != null)
            {
                return CanlibrecLijstOut.GetParameter(code);
            }
            return null;
        }
        /// <summary>
        /// For each parameter in parameterLijst, replaces the first coupled parameter with the same
        /// DiagModuleNumber, BlockNumber, BlockParamNumber and In, then appends the parameter.
        /// Unlike UpdateParameterList, there is no IDMaster check and no event forwarding.
        /// parameterLijst must have been filled.
        /// </summary>
        public void DiagParameterLijstToCoupleParameters()
        {
            foreach (PDBase pdb in parameterLijst.pdBaseList)
            {
                Parameter mbp = (pdb as Parameter);
                Parameter mbpTest = CoupledParameterList.Find(pm => pm.DiagModuleNumber == mbp.DiagModuleNumber &&
                                                                        pm.BlockNumber == mbp.BlockNumber &&
                                                                        pm.BlockParamNumber == mbp.BlockParamNumber &&
                                                                        pm.In == mbp.In);
                if (mbpTest != null)
                    CoupledParameterList.Remove(mbpTest);
                CoupledParameterList.Add(mbp);
            }
        }
        /// <summary>
        /// Coupled parameters whose idUnit is "list"; FillParameters appends these for Device.List.
        /// </summary>
        public List<Parameter> FindListParamters()
        {
            return CoupledParameterList.FindAll(pm => pm.idUnit == "list");
        }
        Parameter GetCoupledParameterById(string id)
        {
            return CoupledParameterList.Find(pm => pm.Id.strId == id);
        }
        /// <summary>
        /// Points each coupled parameter with a non-empty IDMaster at the coupled parameter whose
        /// Id.strId equals it. Master becomes null when none matches. Lookups see only the list as
        /// it is at call time, so run this after coupling is complete.
        /// </summary>
        public void CoupleMasterParameters()
        {
            List<Parameter> mList = CoupledParameterList.FindAll(pm => !String.IsNullOrEmpty(pm.IDMaster));
            if (mList != null)
            {
                foreach (Parameter pm in mList)
                    pm.Master = GetCoupledParameterById(pm.IDMaster);
            }
        }
        public Diagnose.Parameter GetCoupledParameterByOpcode(string opCode)
        {
            return CoupledParameterList.Find(pm => pm.OpCode == opCode);
        }
        /// <summary>
        /// First record in CanlibrecLijstOut with that Code, or null.
        /// </summary>
        public Diagnose.CanLibRec GetCanLibRecByCode(string code)
        {
            if (CanlibrecLijstOut != null)
            {
                return CanlibrecLijstOut.pdBaseList.Find(clr => (clr as Diagnose.CanLibRec).Code == code) as CanLibRec;
            }
            return null;
        }
        #endregion

        #region vullingen
        /// <summary>
        /// Rebuilds parameterLijst according to filter and binds it to LB when given. Device.List
        /// adds the coupled "list" parameters to the filtered query. Device.Rest adds every
        /// parameter from a null-parameter query that is neither coupled (matched by Id.strId) nor
        /// a diagnose parameter. Device.None uses only the null-parameter query, and any other
        /// value uses only the filtered query.
        /// </summary>
        public void FillParameters(Control LB = null, Diagnose.Device filter = Diagnose.Device.None, int group = 0)
        {
            Diagnose.Parameter nullNpm = null;
            Diagnose.DMParameter dmpm;
            switch (filter)
            {
                case Diagnose.Device.List:
                    dmpm = new Diagnose.DMParameter(Database, filter, group);
                    parameterLijst = new Diagnose.ParameterLijst(typeof(Diagnose.Parameter), dmpm, Parameterld);
                    foreach (PDBase pdb in FindListParamters())
                        parameterLijst.pdBaseList.Add(pdb);
                    if (LB != null)
                    {
                        LB.Tag = parameterLijst;
                        FillBox(LB);
                    }
                    break;
                case Diagnose.Device.Rest:
                    dmpm = new Diagnose.DMParameter(Database, filter, group);
                    parameterLijst = new Diagnose.ParameterLijst(typeof(Diagnose.Parameter), dmpm, Parameterld);
                    dmpm = new Diagnose.DMParameter(Database, nullNpm);
                    foreach (PDBase pm in new Diagnose.ParameterLijst(typeof(Diagnose.Parameter), dmpm, Parameterld).pdBaseList)
                        if (CoupledParameterList.Find(pdb => pdb.Id.strId == pm.Id.strId) == null && ((pm as Parameter).isDiagnose == false))
                            parameterLijst.pdBaseList.Add(pm);
                    if (LB != null)
                    {
                        LB.Tag = parameterLijst;
                        FillBox(LB);
                    }
                    break;
                case Diagnose.Device.None:
                    dmpm = new Diagnose.DMParameter(Database, nullNpm);
                    parameterLijst = new Diagnose.ParameterLijst(typeof(Diagnose.Parameter), dmpm, Parameterld);
                    if (LB != null)
                    {
                        LB.Tag = parameterLijst;
                        FillBox(LB);
                    }
                    break;
                default:
                    dmpm = new Diagnose.DMParameter(Database, filter, group);
                    parameterLijst = new Diagnose.ParameterLijst(typeof(Diagnose.Parameter), dmpm, Parameterld);
                    if (LB != null)
                    {
                        LB.Tag = parameterLijst;
                        FillBox(LB);
                    }
                    break;
            }
        }

        /// <summary>
        /// Maps a device name to a parameter flag: "LABJACK" to IsLabjack, "POWER" to IsPower,
        /// "MOTOR" to IsModbus, "CANBUS" to IsCanLibRec, "DIAGNOSE" to isDiagnose, "SPN" to isSpn,
        /// and "R" to spnImplemented. Names are case-sensitive. Any other name, or a null
        /// CoupledParameterList, returns null rather than an empty list.
        /// </summary>
        public List<Diagnose.Parameter> GetDeviceParams(string device)
        {
            List<Diagnose.Parameter> p = null;
            if (CoupledParameterList != null)
            {
                if (device == "LABJACK")
                    p = CoupledParameterList.FindAll(pn => pn.IsLabjack);
                else if (device == "POWER")
                    p = CoupledParameterList.FindAll(pn => pn.IsPower);
                else if (device == "MOTOR")
                    p = CoupledParameterList.FindAll(pn => pn.IsModbus);
                else if (device == "CANBUS")
                    p = CoupledParameterList.FindAll(pn => pn.IsCanLibRec);
                else if (device == "DIAGNOSE")
                    p = CoupledParameterList.FindAll(pn => pn.isDiagnose);
                else if (device == "SPN")
                    p = CoupledParameterList.FindAll(pn => pn.isSpn);
                else if (device == "R")
                    p = CoupledParameterList.FindAll(pn => pn.spnImplemented);
            }
            return p;
        }
        /// <summary>
        /// A null or empty pType returns null; otherwise returns all coupled parameters with that
        /// idUnit.
        /// </summary>
        public List<Diagnose.Parameter> GetParamsOfType(string pType)
        {
            List<Parameter> p = null;
            if (CoupledParameterList != null && !String.IsNullOrEmpty(pType))
                p = CoupledParameterList.FindAll(pn => pn.idUnit == pType);
            return p;
        }
        public List<Parameter> GetLuaParams()
        {
            List<Diagnose.Parameter> p = null;
            if (CoupledParameterList != null)
            {
                p = CoupledParameterList.FindAll(pn => pn.luaControl == true);
            }
            return p;
        }

        /// <summary>
        /// Builds powerSupplyLijst on the first call, or when refresh is true, and couples each
        /// command's parameter. An input parameter of unit "enum" is expanded into one
        /// sub-parameter per enum table entry, so a three-entry table yields EnumIndex 0, 1 and 2,
        /// each coupled separately. Any other parameter is coupled as it is. LB is rebound on every
        /// call.
        /// </summary>
        public void FillPowersupplyCommands(Control LB = null, string Display = "Info", bool refresh = false)
        {
            if ((powerSupplyLijst == null) || refresh)
            {
                Diagnose.PowerSupply nl1 = null;
                Diagnose.DMPowerSupply dmd1 = new Diagnose.DMPowerSupply(Database, nl1);
                powerSupplyLijst = new Diagnose.PowerSupplyLijst(typeof(Diagnose.PowerSupply), dmd1, PowerSupplyId);
                foreach (Diagnose.PowerSupply fnct in powerSupplyLijst.pdBaseList)
                {
                    if (fnct.parameter != null)
                    {
                        if (fnct.parameter.In == true && fnct.parameter.idUnit == "enum")
                        {
                            int itemIndex = 0;
                            foreach (PDBase tableItem in fnct.parameter.GetTableList(false))
                            {
                                Diagnose.EnumTable tableEnumItem = (tableItem as Diagnose.EnumTable);
                                Diagnose.Parameter Subparameter = fnct.CreateParameter(true);
                                Subparameter.EnumIndex = itemIndex;
                                UpdateParameterList(Subparameter);
                                itemIndex++;
                            }
                        }
                        else
                            UpdateParameterList(fnct.parameter);
                    }
                }
            }
            if (LB != null)
            {
                LB.Tag = powerSupplyLijst;
                FillBox(LB);
            }

        }
        /// <summary>
        /// Applies the same enum expansion and caching as FillPowersupplyCommands, to the modbus
        /// function list.
        /// </summary>
        public void FillModbusFunctions(Control LB = null, string Display = "Info", bool refresh = false)
        {
            if ((modbusFunctionLijst == null) || refresh)
            {
                Diagnose.ModbusFunction nl1 = null;
                Diagnose.DMModbusFunction dmd1 = new Diagnose.DMModbusFunction(Database, nl1);
                modbusFunctionLijst = new Diagnose.ModbusFunctionLijst(typeof(Diagnose.ModbusFunction), dmd1, ModbusFunctionId);
                foreach (Diagnose.ModbusFunction fnct in modbusFunctionLijst.pdBaseList)
                {
                    if (fnct.parameter != null)
                    {
                        if (fnct.parameter.In == true && fnct.parameter.idUnit == "enum")
                        {
                            int itemIndex = 0;
                            foreach (PDBase tableItem in fnct.parameter.GetTableList(false))
                            {
                                Diagnose.EnumTable tableEnumItem = (tableItem as Diagnose.EnumTable);
                                Diagnose.Parameter Subparameter = fnct.CreateParameter(true);
                                Subparameter.EnumIndex = itemIndex;
                                UpdateParameterList(Subparameter);
                                itemIndex++;
                            }
                        }
                        else
                            UpdateParameterList(fnct.parameter);
                    }
                }
            }
            if (LB != null)
            {
                LB.Tag = modbusFunctionLijst;
                FillBox(LB);
            }
        }
        /// <summary>
        /// Builds the port list on the first call or on refresh, couples each port's parameter, and
        /// recomputes LabjackPortConfig from zero. config is forwarded to the manager.
        /// </summary>
        public void FillLabjackPorts(Control LB = null, string config = "all", string Display = "Info", bool refresh = false)
        {
            if (labjackPortLijst == null | refresh == true)
            {
                LabjackPortConfig = 0;
                Diagnose.LabjackPort nl = null;
                Diagnose.DMLabjackPort dmlj = new Diagnose.DMLabjackPort(Database, nl, config);
                labjackPortLijst = new Diagnose.LabjackPortLijst(typeof(Diagnose.LabjackPort), dmlj, LabjackPortId);
                foreach (Diagnose.LabjackPort port in labjackPortLijst.pdBaseList)
                {
                    // Ports 0 and 3 of type 1 give 1 + 8 = 9, and negative port numbers are
                    // skipped. Two ports with the same number add the same power twice, so two
                    // ports numbered 2 give 8.
                    if (port.PortNr >= 0 && port.PortType == 1)
                        //calculate port bitcode                            
                        LabjackPortConfig += (int)Math.Pow(2, port.PortNr);
                    if (port.parameter != null)
                        UpdateParameterList(port.parameter);
                }
            }
            if (LB != null)
            {
                LB.Tag = labjackPortLijst;
                FillBox(LB);
            }
        }

        /// <summary>
        /// Keeps the full SPN query result in SPNParameterLijst and adds only the spnImplemented
        /// parameters straight to CoupledParameterList. This bypasses UpdateParameterList's
        /// IDMaster check, removal step and event forwarding.
        /// </summary>
        protected void FillSPNParameterList()
        {
            Diagnose.DMParameter dmpm = new Diagnose.DMParameter(Database, Diagnose.Device.SPN, 0);
            SPNParameterLijst = new Diagnose.ParameterLijst(typeof(Diagnose.Parameter), dmpm, Parameterld);
            foreach (Diagnose.Parameter pm in SPNParameterLijst.pdBaseList)
                if (pm.spnImplemented == true)
                    CoupledParameterList.Add(pm);
        }

        /// <summary>
        /// FillLuaParameters and FillImplementedParameters differ only in the bool passed to the
        /// DMParameter constructor. Both couple every result through UpdateParameterList.
        /// </summary>
        protected void FillLuaParameters()
        {
            Diagnose.DMParameter dmpm = new Diagnose.DMParameter(Database, "1", true);
            foreach (Diagnose.Parameter pm in new Diagnose.ParameterLijst(typeof(Diagnose.Parameter), dmpm, Parameterld).pdBaseList)
                UpdateParameterList(pm);
        }

        protected void FillImplementedParameters()
        {
            Diagnose.DMParameter dmpm = new Diagnose.DMParameter(Database, "1", false);
            foreach (Diagnose.Parameter pm in new Diagnose.ParameterLijst(typeof(Diagnose.Parameter), dmpm, Parameterld).pdBaseList)
                UpdateParameterList(pm);
        }

        /// <summary>
        /// Each list-type parameter is flagged IsList before coupling.
        /// </summary>
        protected void FillListParameters()
        {
            Diagnose.DMParameter dmpm = new Diagnose.DMParameter(Database, Diagnose.ParameterValueType.list);
            foreach (Diagnose.Parameter pm in new Diagnose.ParameterLijst(typeof(Diagnose.Parameter), dmpm, Parameterld).pdBaseList)
            {
                pm.IsList = true;
                UpdateParameterList(pm);
            }
        }
        
        /// <summary>
        /// An empty Errorlist leaves DiagErrorCodeLijst as it was. Otherwise Errorlist and dtc go
        /// to the manager, and the new list replaces the old one.
        /// </summary>
        public void FillDiagErrorCodes(Control LB = null, string Errorlist = "", bool dtc = false)
        {
            if (Errorlist != "")
            {
                Diagnose.DMDiagErrorCodes dmdErrorcode = null;
                    dmdErrorcode = new Diagnose.DMDiagErrorCodes(Database, Errorlist, dtc);
                    DiagErrorCodeLijst = new Diagnose.DiagErrorCodesLijst(typeof(Diagnose.DiagErrorCodes), dmdErrorcode, DiagErrorCodesld);
                    if (LB != null)
                    {
                        LB.Tag = DiagErrorCodeLijst;
                        FillBox(LB);
                    }
            }
        }
        /// <summary>
        /// A null group queries with a null DiagErrorCodes; otherwise the given group goes to the
        /// manager. DiagErrorCodeLijst is replaced in both cases.
        /// </summary>
        public void FillDiagErrorCodes(Control LB = null,Diagnose.DiagErrorGroups ErrorGroup =  null)
        {
            Diagnose.DMDiagErrorCodes dmdErrorcode =null;
            if (ErrorGroup == null)
            {
                Diagnose.DiagErrorCodes nl = null;
                dmdErrorcode = new Diagnose.DMDiagErrorCodes(Database, nl);
            }
            else
                dmdErrorcode = new Diagnose.DMDiagErrorCodes(Database, ErrorGroup);
            DiagErrorCodeLijst = new Diagnose.DiagErrorCodesLijst(typeof(Diagnose.DiagErrorCodes), dmdErrorcode, DiagErrorCodesld);
            if (LB != null)
            {
                LB.Tag = DiagErrorCodeLijst;
                FillBox(LB);
            }
        }

        /* Fout groups list */
        public void FillDiagErrorGroups(Control LB = null, string Display = "Info", bool events = true)
        {
            // Rebuilds the group list on every call, unlike the cached power supply, modbus and
            // port lists.
            Diagnose.DiagErrorGroups nl = null;
            Diagnose.DMDiagErrorGroups dmdErrorGroup = new Diagnose.DMDiagErrorGroups(Database, nl);
            DiagErrorGroupLijst = new Diagnose.DiagErrorGroupsLijst(typeof(Diagnose.DiagErrorGroups), dmdErrorGroup, DiagErrorGroupsld);
            if (LB != null)
            {
                LB.Tag = DiagErrorGroupLijst;
                FillBox(LB);
            }
        }

        public void FillModules(Control LB = null, string Display = "Info", bool events = true)
        {
            // Rebuilds ModulLijst on every call from a null-module query.
            Diagnose.Module nl = null;
            Diagnose.DMModule dmModule = new Diagnose.DMModule(Database, nl);
            ModulLijst = new Diagnose.ModuleLijst(typeof(Diagnose.Module), dmModule, Moduleld);
            if (LB != null)
            {
                LB.Tag = ModulLijst;
                FillBox(LB);
            }
        }

        /// <summary>
        /// Only rebinds an existing CanlibrecLijstOut and never builds it.
        /// </summary>
        public void FillCanlibitems(bool manual = false, Control LB = null, string Display = "Info")
        {
            if (CanlibrecLijstOut != null && LB != null)
            {
                LB.Tag = CanlibrecLijstOut;
                FillBox(LB);
            }
        }
        /// <summary>
        /// Builds CanlibrecLijstOut once and couples each record's parameter; later calls only
        /// rebind. With DefaultCanlib set, one manager is built for that library. manual goes to
        /// the other manager.
        /// </summary>
        public void FillCanlibitemsOut(bool manual = false, Control LB = null, string Display = "Info")
        {
            if (DefaultCanlib != null)
            {
                if (CanlibrecLijstOut == null)
                {
                    Diagnose.DMCanLibRec dui = new Diagnose.DMCanLibRec(Database, manual);
                    Diagnose.DMCanLibRec vlb = new Diagnose.DMCanLibRec(Database, DefaultCanlib);
                    CanlibrecLijstOut = new Diagnose.CanLibRecLijst(typeof(Diagnose.CanLibRec), vlb, dui, false);
                    foreach (Diagnose.CanLibRec cl in CanlibrecLijstOut.pdBaseList)
                        if (cl.parameter != null)
                            UpdateParameterList(cl.parameter);
                }
                if (LB != null)
                {
                    LB.Tag = CanlibrecLijstOut;
                    FillBox(LB);
                }
            }
            else
            {
                if (CanlibrecLijstOut == null)
                {
                    Diagnose.DMCanLibRec dui = new Diagnose.DMCanLibRec(Database, manual);
                    Diagnose.CanLibRec nl = null;
                    Diagnose.DMCanLibRec vlb = new Diagnose.DMCanLibRec(Database, nl);
                    CanlibrecLijstOut = new Diagnose.CanLibRecLijst(typeof(Diagnose.CanLibRec), vlb, dui, false);
                    foreach (Diagnose.CanLibRec cl in CanlibrecLijstOut.pdBaseList)
                        if (cl.parameter != null)
                            UpdateParameterList(cl.parameter);
                }
                if (LB != null)
                {
                    LB.Tag = CanlibrecLijstOut;
                    FillBox(LB);
                }
            }
        }
        /// <summary>
        /// Requires a non-empty CanlibrLijst from Init and a control.
        /// </summary>
        public void FillCanlibraryItems(Control LB = null, string Display = "Info")
        {
            if (CanlibrLijst != null && CanlibrLijst.pdBaseList.Count > 0 && LB != null)
            {
                LB.Tag = CanlibrLijst;
                FillBox(LB);
            }
        }
        /// <summary>
        /// Binds a caller's plain list. FindInBox, ReportData and the delete and save helpers need
        /// a PDList Tag and ignore such controls.
        /// </summary>
        public void FillPdBaseList(Control LB, List<PDBase> userList)
        {
            if (LB != null && userList != null)
            {
                LB.Tag = userList;
                FillBox(LB);
            }
        }
        /// <summary>
        /// Runs two independent CreateAll queries. DiagRunControl and DiagRunControl1 both get
        /// Diaglijst's list, while DiagRunControl2 is bound to the second list object. All three
        /// controls must be set.
        /// </summary>
        public void FillDiagRuns()
        {
            Diagnose.DMDiagnoseRun hulplijst = new Diagnose.DMDiagnoseRun(Database, false);
            hulplijst.CreateAll();
            Diagnose.DMDiagnoseRun hulplijst1 = new Diagnose.DMDiagnoseRun(Database, false);
            hulplijst1.CreateAll();

            Diaglijst = new Diagnose.DiagnoseRunLijst(typeof(Diagnose.DiagnoseRun), hulplijst, Diagld);
            Diaglijst1 = new Diagnose.DiagnoseRunLijst(typeof(Diagnose.DiagnoseRun), hulplijst1, Diagld);

            DiagRunControl.Tag = Diaglijst.pdBaseList;
            FillBox(DiagRunControl);
            DiagRunControl1.Tag = Diaglijst.pdBaseList;
            FillBox(DiagRunControl1);
            DiagRunControl2.Tag = Diaglijst1.pdBaseList;
            FillBox(DiagRunControl2);
        }

        /// <summary>
        /// Binds only a non-empty CanMsglijst to a given control, then records its count.
        /// </summary>
        public void FillMessages(Control LB = null, string Display = "Info")
        {
            if (CanMsglijst != null && CanMsglijst.pdBaseList.Count > 0 && LB != null)
            {
                LB.Tag = CanMsglijst;
                FillBox(LB);
                NumberOfMsg = CanMsglijst.pdBaseList.Count;
            }
        }

        /// <summary>
        /// Writes the current DiagErrorCodeLijst with an empty header; does nothing without a list.
        /// </summary>
        internal void SaveErrorsTofile(string Filename)
        {
            if (DiagErrorCodeLijst != null)
            {
                DiagErrorCodeLijst.SaveAsFile(Filename, "", null);
            }
        }

        #endregion
        /// <summary>
        /// Returns the list's DeleteList result, or false when the Tag is not a PDList.
        /// </summary>
        internal bool DeleteListContents(Control Box)
        {
            if (Box != null && Box.Tag != null && Box.Tag is PDList)
            {
                if (Box.Tag is PDList)
                    return (Box.Tag as PDList).DeleteList();
            }
            return false;
        }
        /// <summary>
        /// Returns the list's DropListTable result, or false when the Tag is not a PDList.
        /// </summary>
        internal bool dropTableContents(Control Box)
        {
            if (Box != null && Box.Tag != null && Box.Tag is PDList)
            {
                if (Box.Tag is PDList)
                    return (Box.Tag as PDList).DropListTable();
            }
            return false;
        }

        /// <summary>
        /// Returns true once SaveAsFile returns, and false for any Tag that is not a PDList.
        /// </summary>
        internal bool SaveListContentsTofile(Control Box, string Filename)
        {
            if (Box != null && Box.Tag != null && Box.Tag is PDList)
            {
                if (!(Box.Tag is PDList))
                    return false;
                else
                {
                    (Box.Tag as PDList).SaveAsFile(Filename, "", null);
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// For a ListBox or ComboBox, selects the single match FindObjectByInfo returns; with no
        /// match, the selection is left unchanged. A ListView clears its selection, then selects,
        /// focuses and scrolls to every match, comparing row Tags by reference with the objects
        /// AddListViewItem stored.
        /// </summary>
        public void FindInBox(Control Box, string info)
        {
            List<PDBase> lijst = null;
            if (Box != null && Box.Tag != null && Box.Tag is PDList)
                lijst = (Box.Tag as PDList).pdBaseList;
            if (lijst != null && lijst.Count > 0)
            {
                //listbox
                if (Box is ListBox)
                {
                    PDBase gotItem = (Box.Tag as PDList).FindObjectByInfo(info);
                    if (gotItem != null)
                        (Box as ListBox).SelectedItem = gotItem;
                }
                //comboBox
                if (Box is ComboBox)
                {
                    PDBase gotItem = (Box.Tag as PDList).FindObjectByInfo(info);
                    if (gotItem != null)
                        (Box as ComboBox).SelectedItem = gotItem;
                }
                //listview
                if (Box is ListView)
                {
                    List<PDBase> gotItems = (Box.Tag as PDList).FindObjectsByInfo(info);
                    if (gotItems != null)
                    {
                        (Box as ListView).SelectedItems.Clear();
                        foreach (ListViewItem lvt in (Box as ListView).Items)
                            foreach (PDBase gotItem in gotItems)
                                if (lvt.Tag == gotItem)
                                {
                                    lvt.Selected = true;
                                    lvt.Focused = true;
                                    lvt.EnsureVisible();
                                }
                    }
                }
            }
        }

        /// <summary>
        /// Stores the list in lastlist and binds it with events off by default, unlike FillBox's
        /// default. Without a TargetDatabase the list is null, and FillBox only clears the control.
        /// </summary>
        internal PDBList FillControl(Type T, Control LB = null, bool events = false)
        {
            lastlist = CreateListObject(T);
            if (LB != null)
            {
                LB.Tag = lastlist;
                FillBox(LB, events);
            }
            return lastlist;
        }

        /// <summary>
        /// Disposes whichever of the cached library, parameter, error, port, power supply and
        /// modbus lists exist. Message lists, managers and databases are not touched, so Close is
        /// still needed.
        /// </summary>
        public void Dispose()
        {
            if (CanlibDiagnoseItems != null)
                CanlibDiagnoseItems.Dispose();
            if (parameterLijst != null)
                parameterLijst.Dispose();
            if (SPNParameterLijst != null)
                SPNParameterLijst.Dispose();
            if (DiagErrorGroupLijst != null)
                DiagErrorGroupLijst.Dispose();
            if (DiagErrorCodeLijst != null)
                DiagErrorCodeLijst.Dispose();
            if (SPNParameterLijst != null)
                SPNParameterLijst.Dispose();
            if (CanlibrecLijstOut != null)
                CanlibrecLijstOut.Dispose();
            if (labjackPortLijst != null)
                labjackPortLijst.Dispose();
            if (powerSupplyLijst != null)
                powerSupplyLijst.Dispose();
            if (modbusFunctionLijst != null)
                modbusFunctionLijst.Dispose();
        }
    }
}
