/*
 * Maps modules to the dbmodule table and lists them as text. DMModule loads one module by Id or
 * all modules, creates the table, and passes field mapping to the base PopulateSimpleFields and
 * PopulateSimpleObject helpers with the Module type. ModuleLijst joins each record's field values
 * into one line.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;

using Base;

namespace Diagnose
{
    /// <summary>
    /// Name exists as a table column but not as a property; the four properties here have
    /// columns in the created table.
    /// </summary>
    public class Module : PDBase
    {
        public string Description    { get; set; }
        public string ModuleType     { get; set; }
        public string Communication  { get; set; }
        public string Protocol       { get; set; }

        public Module() : base(true) { return; }

    }

    public class DMModule : DMBase
    {
        protected override void init()
        {
            Tablename = "dbmodule";
        }

        public DMModule(DataBase dbase, bool lijst) : base(dbase, lijst) { }

        public DMModule(DataBase dbQuery, Module module) : base(dbQuery)
        {
            init();
            // A null module or a null Id loads every row.
            if (module != null && !module.Id.nullid())
            {
                ExecuteSql("Select * from " + Tablename + " where ID = " + module.Id.Id);
            }
            else
            {
                ExecuteSql("Select * from " + Tablename );
            }
        }

        public Boolean CreateTable()
        {
            // Every column is a 255-character string except ID, which is 32 characters and the
            // primary key.
            String z = "CREATE TABLE IF NOT EXISTS " + Tablename + " (ID VARCHAR(32), Name VARCHAR(255), Description VARCHAR(255), ModuleType VARCHAR(255), Communication VARCHAR(255), Protocol VARCHAR(255), PRIMARY KEY (id))";
            return (ExecuteSql(z));
        }

        public override void PopulateFields(PDBase pdObject)
        {
            PopulateSimpleFields(pdObject, typeof(Module));
        }

        public override void PopulateObject(PDBase pdObject)
        {
            PopulateSimpleObject(pdObject, typeof(Module));
        }
        /// <summary>
        /// Returns false without deleting anything.
        /// </summary>
        public override bool DeleteFromAllTables(PDBase ObjectToDelete)
        {
            return false;
        }
    }

    public class ModuleLijst : PDBList
    {
        public ModuleLijst(System.Type t, DMBase dmObject, DMBase dbload) : base(t, dmObject, dbload) { return; }
        public override string makeTextRecord(FieldList Fields, FieldList SelectedFields = null)
        {
            String tmp = "";
            foreach (BField fld in Fields.fieldList)
            {
                // Each value is followed by a space, which leaves a trailing space at the end of
                // the line.
                tmp = tmp + fld.Value + " ";
            }
            return tmp;
        }
    }
}
