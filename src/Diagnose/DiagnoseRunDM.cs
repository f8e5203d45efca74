 /*
  * Maps diagnose runs to the dbdiagnoserun table and lists them as text. DMDiagnoseRun loads one
  * run by Id or all runs, creates the table, and copies Name, Location and priority between a
  * DiagnoseRun and its fields. DiagnoseRunLijst turns each record's fields into one line.
  */
 using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;

using Base;

namespace Diagnose
{
    public class DMDiagnoseRun : DMBase
    {
        protected override void init()
        {
            PDObject = typeof(DiagnoseRun);
            Tablename = "dbdiagnoserun";
        }

        public DMDiagnoseRun(DataBase dbase, bool lijst) : base(dbase,lijst){}

        public DMDiagnoseRun(DataBase dbQuery, DiagnoseRun diagnoserun) : base (dbQuery)
        {
            init();
            // Sets the Id's database type before its value goes into the query. A null run or a
            // null Id loads every row.
            if (diagnoserun != null && !diagnoserun.Id.nullid())
            {
                diagnoserun.Id.dbaseType = Dbase.dataBaseType;
                ExecuteSql("Select * from " + Tablename + " where ID = " + diagnoserun.Id.Id);
            }
            else
            {
                ExecuteSql("Select * from " + Tablename);
            }
        }

        public Boolean CreateTable()
        {
            // Name may be NULL, priority is an int column and Id is the primary key.
            String z = "CREATE TABLE IF NOT EXISTS " + Tablename + "(Id VARCHAR (32), Name  VARCHAR (255) NULL, Location VARCHAR (50), priority int, PRIMARY KEY (id))";
            return (ExecuteSql(z));
        }

        public void CreateAll()
        {
            // Loads all rows, which is the same query the constructor issues when given no run.
            ExecuteSql("Select * from " + Tablename);
        }

        public override void PopulateFields(PDBase pdObject)
        {
            BField fld = null;

            fld = GetField("Name", Fieldtype.Text, -1);
            if (fld != null)
            {
                fld.Report = true;
                fld.Displaylength = 20;
                fld.DisplayName = "Name";
                fld.FieldType = Fieldtype.Text;
                fld.setMyStringValue((pdObject as DiagnoseRun).Name);
            }

            fld = GetField("Location", Fieldtype.Text, -1);
            if (fld != null)
            {
                fld.Report = true;
                fld.Displaylength = 20;
                fld.DisplayName = "Location";
                fld.FieldType = Fieldtype.Text;
                fld.setMyStringValue((pdObject as DiagnoseRun).Location);
            }

            // priority is stored as an integer field and is left out of reports.
            fld = GetField("priority", Fieldtype.Text, -1);
            if (fld != null)
            {
                fld.Report = false;
                fld.DisplayName = "priority";
                fld.FieldType = Fieldtype.Integer;
                fld.setIntValue((pdObject as DiagnoseRun).priority);
            }
        }

        /// <summary>
        /// There are no null checks here, so the Name, Location and priority fields must all be
        /// present. info repeats the Name value.
        /// </summary>
        public override void PopulateObject(PDBase pdObject)
        {
            (pdObject as DiagnoseRun).Name = GetField("Name", Fieldtype.Text, -1).getStringValue();
            (pdObject as DiagnoseRun).Location = GetField("Location", Fieldtype.Text, -1).getStringValue();
            (pdObject as DiagnoseRun).priority = GetField("priority", Fieldtype.Text, -1).getIntValue();
            (pdObject as DiagnoseRun).info = GetField("Name", Fieldtype.Text, -1).getStringValue();
        }

        public override Boolean DeleteFromAllTables(PDBase ObjectToDelete)
        {
            // Deletes only the dbcanmsg rows whose iddiagnoserun equals this run's Id and returns
            // the ExecuteSql result. The dbdiagnoserun row itself is not deleted here.
            return(ExecuteSql("delete from dbcanmsg where iddiagnoserun = " + ObjectToDelete.Id.Id));
        }

    }

    public class DiagnoseRunLijst : PDBList
    {
        public DiagnoseRunLijst(System.Type t, DMBase dmObject, DMBase dbload) : base(t, dmObject, dbload){ return;}
        public override string makeTextRecord(FieldList Fields, FieldList SelectedFields = null)
        {
            String tmp = "";
            foreach (BField fld in Fields.fieldList)
            {
                // Each field value is followed by one space, so the line ends with a trailing
                // space; two fields "A" and "B" give "A B ".
                tmp = tmp + fld.Value + " ";
            }
            return tmp;
        }
    }
}
