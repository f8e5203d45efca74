/*
 * Stores units that have only a name in the table dbUnit. DMUnit copies Name between a Unit and
 * the field "Name", and its constructor that takes a Unit loads either that unit's row by ID or
 * the whole table. UnitLijst turns a record into a line of text by joining its field values.
 */
using System;
using Base;

namespace Diagnose
{
    public class  Unit : PDBase
    {
        public string Name { get; set; }
        public Unit() 
            : base(true)
        {
        }
    }

    public class DMUnit : DMBase
    {
        protected override void init()
        {
            Tablename = "dbUnit";
        }

        public DMUnit(DataBase dbase, bool lijst)
            : base(dbase, lijst, null)
        {
        }

        public DMUnit(DataBase dbQuery, Unit unit) : base(dbQuery, false, null)
        {
            // Tablename has to be set before the query below is built, because the query text uses
            // it.
            init();
            // If unit is null or this check fails, every row is selected instead of a single one.
            if ((unit != null) && !unit.Id.nullid())
                ExecuteSql("Select * from " + Tablename + " where ID = " + unit.Id.Id);
            else
                ExecuteSql("Select * from " + Tablename);
        }

        public bool CreateTable()
        {
            // IF NOT EXISTS lets repeated calls succeed; ID is the primary key and holds at most
            // 32 characters.
            string Query = "CREATE TABLE IF NOT EXISTS " + Tablename + 
                " (ID VARCHAR(32), Name VARCHAR(255), PRIMARY KEY (id))";
            return ExecuteSql(Query);
        }

        public override void PopulateFields(PDBase pdObject)
        {
            // The as cast yields null for a non-Unit argument, and reading f.Name then throws a
            // NullReferenceException.
            Unit f = pdObject as Unit;
            GetField("Name", Fieldtype.Text).setMyStringValue(f.Name);
        }
        public override void PopulateObject(PDBase pdObject)
        {
            Unit f = pdObject as Unit;
            f.Name = GetField("Name", Fieldtype.Text).getStringValue();
        }
        public override bool DeleteFromAllTables(PDBase ObjectToDelete)
        {
            return false;
        }
    }
    class UnitLijst: PDBList
    {
        public UnitLijst(Type t, DMBase dmObject, DMBase dbload) : base(t, dmObject, dbload)
        {
        }

        public override string makeTextRecord(FieldList Fields, FieldList SelectedFields = null)
        {
            // Each value is followed by one space, so the result ends with a space; SelectedFields
            // is not used.
            string Veldbuffer = "";
            foreach (BField B in Fields.fieldList)
            {
                Veldbuffer += B.Value + " ";
            }
            return Veldbuffer;
        }

    }
}
