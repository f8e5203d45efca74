/*
 * Models an error-code group (a name and a short code) and maps it to the diagerrorgroups table.
 * The data manager's query constructor runs init first, so the table name exists before the select
 * text is built. It then loads either one group by ID or all groups sorted by code. PopulateFields
 * copies Name and Code into the row's fields before saving, and PopulateObject copies them back
 * out and composes the info text.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;

using Base;

namespace Diagnose
{
    /// <summary>
    /// Error code groups
    /// </summary>
    public class DiagErrorGroups : PDBase
    {
        public string Name { get; set; }
        public string Code { get; set; }
        public DiagErrorGroups() : base(true) { return; }
    }

    public class DMDiagErrorGroups : DMBase
    {
        protected override void init()
        {
            PDObject = typeof(DiagErrorGroups);
            Tablename = "diagerrorgroups";
        }

        public DMDiagErrorGroups(DataBase dbase, bool lijst) : base(dbase, lijst) { }

        /// <summary>
        /// A null group, or one whose Id is empty, falls through to the full load below. A set Id
        /// first has its database type set from the open database, and then its value is written
        /// into the SQL.
        /// </summary>
        public DMDiagErrorGroups(DataBase dbQuery, DiagErrorGroups DError) : base(dbQuery)
        {
            init();
            // Without a specific Id all groups are loaded, ordered by their code.
            if (DError != null && !DError.Id.nullid())
            {
                DError.Id.dbaseType = Dbase.dataBaseType;
                ExecuteSql("Select * from " + Tablename + " where ID = " + DError.Id.Id);
            }
            else
            {
                ExecuteSql("Select * from " + Tablename + " Order by code");
            }
        }

        public Boolean CreateTable()
        {
            // Code is a VARCHAR column, so the ordering used by the full load compares text: "10"
            // sorts before "9".
            String z = "CREATE TABLE IF NOT EXISTS " + Tablename + " (ID VARCHAR(32), Code VARCHAR(10), Name VARCHAR(255), PRIMARY KEY (id))";
            return (ExecuteSql(z));
        }

        public override void PopulateFields(PDBase pdObject)
        {
            BField fld = null;

            // Length 50 here although the table column allows 255.
            fld = GetField("Name", Fieldtype.Text, -1);
            if (fld != null)
            {
                fld.Report    = true;
                fld.FieldType = Fieldtype.Text;
                fld.FieldLength = 50;
                fld.setMyStringValue((pdObject as DiagErrorGroups).Name);
            }

            fld = GetField("Code", Fieldtype.Text, -1);
            if (fld != null)
            {
                fld.Report = true;
                fld.FieldType = Fieldtype.Varchar;
                // Length 10 matches the Code column width in CreateTable.
                fld.FieldLength = 10;
                fld.setMyStringValue((pdObject as DiagErrorGroups).Code);
            }
        }


        /// <summary>
        /// Info is "code name", matching the order the groups are listed in.
        /// </summary>
        public override void PopulateObject(PDBase pdObject)
        {
            (pdObject as DiagErrorGroups).Name = GetField("Name", Fieldtype.Text, -1).getStringValue();
            (pdObject as DiagErrorGroups).Code = GetField("Code", Fieldtype.Text, -1).getStringValue();
            (pdObject as DiagErrorGroups).info = GetField("Code", Fieldtype.Text, -1).getStringValue() + " " +
                                                     GetField("Name", Fieldtype.Text, -1).getStringValue() ; 
        }
        /// <summary>
        /// Returns false and removes nothing from any table.
        /// </summary>
        public override bool DeleteFromAllTables(PDBase ObjectToDelete)
        {
            return false;
        }
    }
}
