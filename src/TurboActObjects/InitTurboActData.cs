/*
 * Sets up turbo actuator data on top of InitData. CreateListst builds data managers for actuator,
 * data and tester records on TargetDatabase, makes and populates one prototype object of each,
 * creates tables when the database is empty, and builds the actuator and tester lists. It then
 * finds or creates five list parameters ("TTT", "TURBOACTLST", "TURBOANGLLST", "TURBOTRQLST",
 * "TURBODIFFLST") and gives each a ListField for every qualifying report field of a prototype. The
 * New* and Create*List methods pass on the data managers that CreateListst assigns, so
 * CreateListst has to run before them. The Fill and Report methods put one of the lists on a
 * control's Tag and call FillBox.
 */
using System;

namespace TurboActObjects
{
    public class InitTurboActData : InitDatabase.InitData
    {
        /// <summary>
        /// Both actuator lists hold TurboAct rows. turboActGList's DMTurboAct gets true as its
        /// second argument and turboActList's gets false. ReportValvetypes shows the G list, while
        /// FillValvetypes, ReportActuatorData and four of the list parameters use turboActList.
        /// </summary>
        TurboActLijst turboActGList;
        TurboActLijst turboActList;
        TurboTesterLijst turboTesterList;

        /// <summary>
        /// Data managers bound to TargetDatabase. They are assigned in CreateListst and registered
        /// in localDatamanagers, and stay null until then, so earlier New* or Create*List calls
        /// receive null.
        /// </summary>
        DMTurboAct TurboActld;
        DMTurboData TurboDatald;
        DMTurboTester TurboTesterld;

        /// <summary>
        /// Prototype objects made in CreateListst. Their report field lists are the source of the
        /// ListFields for the list parameters, and createTables calls Create on them.
        /// </summary>
        TurboAct dummyActuator;
        TurboData dummyTurboData;
        TurboTester dummyTurboTester;

        /// <summary>
        /// The true, true and "TELBEVO" arguments are handed to InitData unchanged; their meaning lives
        /// in the base class.
        /// </summary>
        public InitTurboActData()
            : base(true, true, "TELBEVO")
        {
        }

        /// <summary>
        /// Returns null when the list has not been built, when nothing is selected, or when the
        /// selected item is not a TurboAct, because the "as" cast yields null.
        /// </summary>
        public TurboAct SelectedTurboActuator()                    // huidige geselecteerde valve
        {
            if (turboActList != null && turboActList.SelectedItem != null)
            {
                return turboActList.SelectedItem as TurboAct;
            }
            else
                return null;
        }

        /// <summary>
        /// Builds a TurboAct through the base factory with TurboActld, which is only set once
        /// CreateListst has run.
        /// </summary>
        public TurboAct NewTurboActuator()
        {
            return (TurboAct)CreatePdObject(typeof(TurboAct), TurboActld);
        }

        public TurboData NewTurboData()
        {
            return (TurboData)CreatePdObject(typeof(TurboData), TurboDatald);
        }

        public TurboTester NewTurboTester()
        {
            return (TurboTester)CreatePdObject(typeof(TurboTester), TurboTesterld);
        }


        /// <summary>
        /// get all valve elements of specific valveType not deleted
        /// </summary>
        public void CreateTurboActList()
        {
            // The manager runs on Database rather than TargetDatabase, with false as its second
            // argument. The first call constructs the list and later calls Rebuild it in place.
            // The list parameters and control Tags keep the reference they were given, so they see
            // the refreshed contents.
            DMTurboAct dM = new DMTurboAct(Database, false);
            if (turboActList == null)
                turboActList = new TurboActLijst(typeof(TurboAct), dM, TurboActld);
            else
                turboActList.Rebuild(typeof(TurboAct), dM, TurboActld);
        }

        /// <summary>
        /// get all valve elements of specific valveType not deleted
        /// </summary>
        public void CreateTurboActGList()
        {
            // Same construct-or-rebuild pattern as CreateTurboActList, but the manager gets true,
            // and the result goes to turboActGList.
            DMTurboAct dM = new DMTurboAct(Database, true);
            if (turboActGList == null)
                turboActGList = new TurboActLijst(typeof(TurboAct), dM, TurboActld);
            else
                turboActGList.Rebuild(typeof(TurboAct), dM, TurboActld);
        }

        public void CreateTurboTesterList()
        {
            // The cast makes the compiler pick the DMTurboTester constructor overload whose second
            // parameter is a TurboTester, here passed as null. The list then follows the same
            // construct-or-rebuild pattern.
            DMTurboTester dM = new DMTurboTester(Database, (TurboTester)null);
            if (turboTesterList == null)
                turboTesterList = new TurboTesterLijst(typeof(TurboTester), dM, TurboTesterld);
            else
                turboTesterList.Rebuild(typeof(TurboTester), dM, TurboTesterld);
        }

        public void CreateTurboDatalistByValve(TurboAct turboAct)           // list detail
        {
            // A null actuator is ignored. The detail list is stored on the actuator itself and
            // read back through its getTurboDataList.
            if(turboAct != null)
                turboAct.CreateTurboDatalijst();                      // hierin komen alle valve data elementen van de valve te staan
        }

        /// <summary>
        /// Called only from CreateListst, when db is given and its type is Empty. The prototypes
        /// must already exist, because Create is called on them here.
        /// </summary>
        void createTables()
        {
            NewDiagnoseRun().Create();
            NewCanmess().Create();
            dummyActuator.Create();
            dummyTurboData.Create();
            dummyTurboTester.Create();
        }

        /// <summary>
        /// The base lists are built first. If TargetDatabase is not active, nothing turbo-specific
        /// is set up and an exception is thrown. Otherwise managers, prototypes, optional tables,
        /// lists, Labjack and other parameter data, and the five list parameters are set up in that
        /// order.
        /// </summary>
        public override void CreateListst(Base.DataBase db = null, string config = "all")
        {
            base.CreateListst(db,config);
            if (TargetDatabase.Active)       // kan zijn dat alleen lokale setting bestaat maar nog niet gemaakt wordt in db
            {
                // Each manager is added to localDatamanagers as soon as it is made.
                TurboActld = new DMTurboAct(TargetDatabase);           // has a fixed connection
                localDatamanagers.Add(TurboActld);
                TurboDatald = new DMTurboData(TargetDatabase);
                localDatamanagers.Add(TurboDatald);
                TurboTesterld = new DMTurboTester(TargetDatabase);
                localDatamanagers.Add(TurboTesterld);

                // The prototypes can only be made now, because NewTurboActuator and its siblings
                // need the managers assigned just above.
                dummyActuator = NewTurboActuator();             // workman voor list
                dummyTurboData = NewTurboData();            
                dummyTurboTester = NewTurboTester();            
                // Their report fields, which the list-field loops below read, exist once populated.
                dummyActuator.populate();
                dummyTurboData.populate();
                dummyTurboTester.populate();

                // With db null, no tables are created here, even if the target database is empty.
                if (db != null && db.dataBaseType == Base.DataBaseType.Empty)
                    createTables();

                // The lists are built before the parameter section, because each list parameter
                // below stores one of these list objects in ParameterList.
                CreateTurboActList();
                CreateTurboActGList();
                CreateTurboTesterList();

                // A Labjack port object is created with Create, then the config argument is passed
                // on to FillLabjackPorts just as it was to base.CreateListst.
                NewLabjackport().Create();
                FillLabjackPorts(null,config);
                FillCanlibitemsOut();
                FillLuaParameters();
                FillListParameters();

                CoupleMasterParameters();

                // Turbo

                Diagnose.Parameter listpar = ParameterByCode("TTT");
                // When no "TTT" parameter exists, one is created, saved and registered with
                // UpdateParameterList, and it gets a ListField for every qualifying report field
                // of the tester prototype. When it does exist, only fields whose property name is
                // missing are added. Repeated starts therefore add no duplicates, and existing
                // fields are never updated or removed.
                if (listpar == null)
                {
                    listpar = NewParameter();
                    listpar.Name = "Turbotester list";
                    listpar.info = "Turbotester list";
                    listpar.OpCode = "TTT";
                    listpar.idUnit = "list";
                    listpar.Visual = true;
                    listpar.ValueVisible = true;
                    listpar.IsList = true;
                    listpar.Save();
                    UpdateParameterList(listpar);

                    foreach (Base.BField bf in this.dummyTurboTester.DmObject.Query.fieldlist.ReportList())
                    {
                        // Only string, enum, int, bool and double fields become ListFields. Report
                        // fields of any other type are skipped.
                        if (bf.FieldType == Base.Fieldtype.Stringfield || 
                            bf.FieldType == Base.Fieldtype.Enumfield || 
                            bf.FieldType == Base.Fieldtype.Intfield || 
                            bf.FieldType == Base.Fieldtype.BoolField || 
                            bf.FieldType == Base.Fieldtype.Doublefield)
                        {
                            Diagnose.ListField lf = NewListField();
                            // The field is linked to the parameter through its string id, and
                            // listpar was saved before this loop. The remaining properties are
                            // copied one-to-one from the BField.
                            lf.ParameterId = listpar.Id.strId;
                            lf.Discription = bf.DisplayName;
                            lf.PropName = bf.PropertyName;
                            lf.FieldType = bf.FieldType;
                            lf.Displaylength = bf.Displaylength;
                            lf.HasIndex = bf.HasIndex;
                            lf.Report = bf.Report;
                            lf.ReportWidth = bf.ReportWidth;
                            lf.Save();
                        }
                    }
                }
                else
                {
                    foreach (Base.BField bf in this.dummyTurboTester.DmObject.Query.fieldlist.ReportList())
                    {
                        if (bf.FieldType == Base.Fieldtype.Stringfield ||
                            bf.FieldType == Base.Fieldtype.Enumfield ||
                            bf.FieldType == Base.Fieldtype.Intfield ||
                            bf.FieldType == Base.Fieldtype.BoolField ||
                            bf.FieldType == Base.Fieldtype.Doublefield)
                        {
                            // The match is by PropertyName only. If the prototype gains a new
                            // double report field, the next start adds exactly one ListField for
                            // it. A changed DisplayName on a field that already exists is not
                            // copied.
                            if (listpar.GetFieldByName(bf.PropertyName) == null)
                            {
                                Diagnose.ListField lf = NewListField();
                                lf.ParameterId = listpar.Id.strId;
                                lf.Discription = bf.DisplayName;
                                lf.PropName = bf.PropertyName;
                                lf.FieldType = bf.FieldType;
                                lf.Displaylength = bf.Displaylength;
                                lf.HasIndex = bf.HasIndex;
                                lf.Report = bf.Report;
                                lf.ReportWidth = bf.ReportWidth;
                                lf.Save();
                            }
                        }
                    }
                }
                // These two assignments follow both branches, so they are made on every run,
                // whether the parameter was new or found. No Save follows them here.
                listpar.ParameterList = this.turboTesterList;
                listpar.TypeList = Diagnose.ListType.Master;

   // Turboactuator list

                Diagnose.Parameter listpar1 = ParameterByCode("TURBOACTLST");
                // The actuator list parameter repeats the "TTT" pattern, but its fields come from
                // the actuator prototype and its code is "TURBOACTLST".
                if (listpar1 == null)
                {
                    listpar1 = NewParameter();
                    listpar1.Name = "Turboactuator list";
                    listpar1.info = "Turboactuator list";
                    listpar1.OpCode = "TURBOACTLST";
                    listpar1.idUnit = "list";
                    listpar1.Visual = true;
                    listpar1.ValueVisible = true;
                    listpar1.IsList = true;
                    listpar1.Save();
                    UpdateParameterList(listpar1);

                    foreach (Base.BField bf in this.dummyActuator.DmObject.Query.fieldlist.ReportList())
                    {
                        if (bf.FieldType == Base.Fieldtype.Stringfield ||
                            bf.FieldType == Base.Fieldtype.Enumfield ||
                            bf.FieldType == Base.Fieldtype.Intfield ||
                            bf.FieldType == Base.Fieldtype.BoolField ||
                            bf.FieldType == Base.Fieldtype.Doublefield)
                        {
                            Diagnose.ListField lf = NewListField();
                            lf.ParameterId = listpar1.Id.strId;
                            lf.Discription = bf.DisplayName;
                            lf.PropName = bf.PropertyName;
                            lf.FieldType = bf.FieldType;
                            lf.Displaylength = bf.Displaylength;
                            lf.HasIndex = bf.HasIndex;
                            lf.Report = bf.Report;
                            lf.ReportWidth = bf.ReportWidth;
                            lf.Save();
                        }
                    }
                }
                else
                {
                    foreach (Base.BField bf in this.dummyActuator.DmObject.Query.fieldlist.ReportList())
                    {
                        if (bf.FieldType == Base.Fieldtype.Stringfield ||
                            bf.FieldType == Base.Fieldtype.Enumfield ||
                            bf.FieldType == Base.Fieldtype.Intfield ||
                            bf.FieldType == Base.Fieldtype.BoolField ||
                            bf.FieldType == Base.Fieldtype.Doublefield)
                        {
                            if (listpar1.GetFieldByName(bf.PropertyName) == null)
                            {
                                Diagnose.ListField lf = NewListField();
                                lf.ParameterId = listpar1.Id.strId;
                                lf.Discription = bf.DisplayName;
                                lf.PropName = bf.PropertyName;
                                lf.FieldType = bf.FieldType;
                                lf.Displaylength = bf.Displaylength;
                                lf.HasIndex = bf.HasIndex;
                                lf.Report = bf.Report;
                                lf.ReportWidth = bf.ReportWidth;
                                lf.Save();
                            }
                        }
                    }
                }
                // Like the tester parameter, this one is a Master list, bound to turboActList.
                listpar1.ParameterList = this.turboActList;
                listpar1.TypeList = Diagnose.ListType.Master;

            // Turboactuator angle list

                Diagnose.Parameter listpar2 = ParameterByCode("TURBOANGLLST");
                // The angle list takes its fields from the TurboData prototype, not the actuator
                // prototype, and otherwise follows the same find-or-create and add-missing-fields
                // pattern.
                if (listpar2 == null)
                {
                    listpar2 = NewParameter();
                    listpar2.Name = "Turbo angle list";
                    listpar2.info = "Turbo angle list";
                    listpar2.OpCode = "TURBOANGLLST";
                    listpar2.idUnit = "list";
                    listpar2.Visual = true;
                    listpar2.ValueVisible = true;
                    listpar2.IsList = true;
                    listpar2.Save();
                    UpdateParameterList(listpar2);

                    foreach (Base.BField bf in this.dummyTurboData.DmObject.Query.fieldlist.ReportList())
                    {
                        if (bf.FieldType == Base.Fieldtype.Stringfield ||
                            bf.FieldType == Base.Fieldtype.Enumfield ||
                            bf.FieldType == Base.Fieldtype.Intfield ||
                            bf.FieldType == Base.Fieldtype.BoolField ||
                            bf.FieldType == Base.Fieldtype.Doublefield)
                        {
                            Diagnose.ListField lf = NewListField();
                            lf.ParameterId = listpar2.Id.strId;
                            lf.Discription = bf.DisplayName;
                            lf.PropName = bf.PropertyName;
                            lf.FieldType = bf.FieldType;
                            lf.Displaylength = bf.Displaylength;
                            lf.HasIndex = bf.HasIndex;
                            lf.Report = bf.Report;
                            lf.ReportWidth = bf.ReportWidth;
                            lf.Save();
                        }
                    }
                }
                else
                {
                    foreach (Base.BField bf in this.dummyTurboData.DmObject.Query.fieldlist.ReportList())
                    {
                        if (bf.FieldType == Base.Fieldtype.Stringfield ||
                            bf.FieldType == Base.Fieldtype.Enumfield ||
                            bf.FieldType == Base.Fieldtype.Intfield ||
                            bf.FieldType == Base.Fieldtype.BoolField ||
                            bf.FieldType == Base.Fieldtype.Doublefield)
                        {
                            if (listpar2.GetFieldByName(bf.PropertyName) == null)
                            {
                                Diagnose.ListField lf = NewListField();
                                lf.ParameterId = listpar2.Id.strId;
                                lf.Discription = bf.DisplayName;
                                lf.PropName = bf.PropertyName;
                                lf.FieldType = bf.FieldType;
                                lf.Displaylength = bf.Displaylength;
                                lf.HasIndex = bf.HasIndex;
                                lf.Report = bf.Report;
                                lf.ReportWidth = bf.ReportWidth;
                                lf.Save();
                            }
                        }
                    }
                }
                // The three TurboData-based parameters are all bound to the actuator list with
                // TypeList detail, while their ListFields describe TurboData properties.
                listpar2.ParameterList = this.turboActList;
                listpar2.TypeList = Diagnose.ListType.detail;

                // Turboactuator torque list

                Diagnose.Parameter listpar3 = ParameterByCode("TURBOTRQLST");
                // The torque list has the same field source and steps as the angle list. Only its
                // code and names differ.
                if (listpar3 == null)
                {
                    listpar3 = NewParameter();
                    listpar3.Name = "Turbo torque list";
                    listpar3.info = "Turbo torque list";
                    listpar3.OpCode = "TURBOTRQLST";
                    listpar3.idUnit = "list";
                    listpar3.Visual = true;
                    listpar3.ValueVisible = true;
                    listpar3.IsList = true;
                    listpar3.Save();
                    UpdateParameterList(listpar3);

                    foreach (Base.BField bf in this.dummyTurboData.DmObject.Query.fieldlist.ReportList())
                    {
                        if (bf.FieldType == Base.Fieldtype.Stringfield ||
                            bf.FieldType == Base.Fieldtype.Enumfield ||
                            bf.FieldType == Base.Fieldtype.Intfield ||
                            bf.FieldType == Base.Fieldtype.BoolField ||
                            bf.FieldType == Base.Fieldtype.Doublefield)
                        {
                            Diagnose.ListField lf = NewListField();
                            lf.ParameterId = listpar3.Id.strId;
                            lf.Discription = bf.DisplayName;
                            lf.PropName = bf.PropertyName;
                            lf.FieldType = bf.FieldType;
                            lf.Displaylength = bf.Displaylength;
                            lf.HasIndex = bf.HasIndex;
                            lf.Report = bf.Report;
                            lf.ReportWidth = bf.ReportWidth;
                            lf.Save();
                        }
                    }
                }
                else
                {
                    foreach (Base.BField bf in this.dummyTurboData.DmObject.Query.fieldlist.ReportList())
                    {
                        if (bf.FieldType == Base.Fieldtype.Stringfield ||
                            bf.FieldType == Base.Fieldtype.Enumfield ||
                            bf.FieldType == Base.Fieldtype.Intfield ||
                            bf.FieldType == Base.Fieldtype.BoolField ||
                            bf.FieldType == Base.Fieldtype.Doublefield)
                        {
                            if (listpar3.GetFieldByName(bf.PropertyName) == null)
                            {
                                Diagnose.ListField lf = NewListField();
                                lf.ParameterId = listpar3.Id.strId;
                                lf.Discription = bf.DisplayName;
                                lf.PropName = bf.PropertyName;
                                lf.FieldType = bf.FieldType;
                                lf.Displaylength = bf.Displaylength;
                                lf.HasIndex = bf.HasIndex;
                                lf.Report = bf.Report;
                                lf.ReportWidth = bf.ReportWidth;
                                lf.Save();
                            }
                        }
                    }
                }
                listpar3.ParameterList = this.turboActList;
                listpar3.TypeList = Diagnose.ListType.detail;

                // Turboactuator diff list

                Diagnose.Parameter listpar4 = ParameterByCode("TURBODIFFLST");
                // The diff list again uses the TurboData prototype. Like the angle and torque
                // lists, it ends as a detail list on turboActList.
                if (listpar4 == null)
                {
                    listpar4 = NewParameter();
                    listpar4.Name = "Turbo diff list";
                    listpar4.info = "Turbo diff list";
                    listpar4.OpCode = "TURBODIFFLST";
                    listpar4.idUnit = "list";
                    listpar4.Visual = true;
                    listpar4.ValueVisible = true;
                    listpar4.IsList = true;
                    listpar4.Save();
                    UpdateParameterList(listpar4);

                    foreach (Base.BField bf in this.dummyTurboData.DmObject.Query.fieldlist.ReportList())
                    {
                        if (bf.FieldType == Base.Fieldtype.Stringfield ||
                            bf.FieldType == Base.Fieldtype.Enumfield ||
                            bf.FieldType == Base.Fieldtype.Intfield ||
                            bf.FieldType == Base.Fieldtype.BoolField ||
                            bf.FieldType == Base.Fieldtype.Doublefield)
                        {
                            Diagnose.ListField lf = NewListField();
                            lf.ParameterId = listpar4.Id.strId;
                            lf.Discription = bf.DisplayName;
                            lf.PropName = bf.PropertyName;
                            lf.FieldType = bf.FieldType;
                            lf.Displaylength = bf.Displaylength;
                            lf.HasIndex = bf.HasIndex;
                            lf.Report = bf.Report;
                            lf.ReportWidth = bf.ReportWidth;
                            lf.Save();
                        }
                    }
                }
                else
                {
                    foreach (Base.BField bf in this.dummyTurboData.DmObject.Query.fieldlist.ReportList())
                    {
                        if (bf.FieldType == Base.Fieldtype.Stringfield ||
                            bf.FieldType == Base.Fieldtype.Enumfield ||
                            bf.FieldType == Base.Fieldtype.Intfield ||
                            bf.FieldType == Base.Fieldtype.BoolField ||
                            bf.FieldType == Base.Fieldtype.Doublefield)
                        {
                            if (listpar4.GetFieldByName(bf.PropertyName) == null)
                            {
                                Diagnose.ListField lf = NewListField();
                                lf.ParameterId = listpar4.Id.strId;
                                lf.Discription = bf.DisplayName;
                                lf.PropName = bf.PropertyName;
                                lf.FieldType = bf.FieldType;
                                lf.Displaylength = bf.Displaylength;
                                lf.HasIndex = bf.HasIndex;
                                lf.Report = bf.Report;
                                lf.ReportWidth = bf.ReportWidth;
                                lf.Save();
                            }
                        }
                    }
                }
                listpar4.ParameterList = this.turboActList;
                listpar4.TypeList = Diagnose.ListType.detail;
            }
            else
                throw (new Exception("Turbo database not active!"));
        }
        /// <summary>
        /// Checks Database, not TargetDatabase, together with the destination, and throws unless
        /// both are active. MoveData does the copying.
        /// </summary>
        public override void TransferData(Base.DataBase to)    
        {    
            if (Database.Active && to.Active)
            {
                MoveData(to);       
            }
            else
                throw (new Exception("Valve database not active!"));
        }

        /// <summary>
        /// A null control is ignored. The control's Tag is set to turboActList and FillBox is
        /// called. Events default to false here, while the ListView variants default to true.
        /// </summary>
        internal void FillValvetypes(System.Windows.Forms.ListBox LB, bool events = false)
        {
            if (LB != null)
            {
                LB.Tag = turboActList;
                FillBox(LB, events);
            }
        }
        /// <summary>
        /// Same Tag-then-FillBox steps, but with turboActGList.
        /// </summary>
        internal void ReportValvetypes(System.Windows.Forms.ListView LB, bool events = true)
        {
            if (LB != null)
            {
                LB.Tag = turboActGList;
                FillBox(LB, events);
            }
        }
        /// <summary>
        /// Same Tag-then-FillBox steps, with the tester list.
        /// </summary>
        internal void ReportTTT(System.Windows.Forms.ListView LB, bool events = true)
        {
            if (LB != null)
            {
                LB.Tag = turboTesterList;
                FillBox(LB, events);
            }
        }

        /// <summary>
        /// Runs only when an actuator is selected. It rebuilds that actuator's TurboData detail
        /// list on every call, so the control shows current rows, then puts the list on the Tag and
        /// fills the control.
        /// </summary>
        internal void ReportActuatorData(System.Windows.Forms.ListView LB, bool events = true)
        {
            if (LB != null && turboActList != null && turboActList.SelectedItem != null)
            {
                TurboAct ta = SelectedTurboActuator();
                CreateTurboDatalistByValve(ta);                      // hierin komen alle valve data elementen van de valve te staan
                LB.Tag = ta.getTurboDataList();
                FillBox(LB, events);
            }
        }
    }
}
