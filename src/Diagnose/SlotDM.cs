/*
 * Describes a slot record (name, type, range, scaling and an integer identifier) and maps it to
 * the slotsalt table, with a list type that prints records as text lines. DMSlots loads one row by
 * ID or all rows ordered by SLOTIdentifier. Saving goes through PopulateFields, which writes name,
 * type and identifier into fields found by column name. Loading goes through PopulateObject, which
 * also fills range, scaling and the integer Id and composes info as identifier, type and name.
 * SlotsLijst joins a record's field values into one line.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;

using Base;

namespace Diagnose
{
    public class Slots : PDBase
    {
        public string   SLOTName       { get; set; }
        public string   SLOTType       { get; set; }
        /// <summary>
        /// Range and scaling are held as free text; nothing here parses or checks them.
        /// </summary>
        public string   SLOTRange      { get; set; }
        public string   SLOTScaling    { get; set; }

        /// <summary>
        /// Integer identifier used as the sort key of the full load and as the first part of info.
        /// </summary>
        public int SLOTIdentifier { get; set; }

        public Slots() : base(true) { return; }
    }

    public class DMSlots : DMBase
    {
        protected override void init()
        {
            // The record type and table name are set before any SQL is built from Tablename.
            PDObject  = typeof(Slots);
            // Table name is slotsalt.
            Tablename = "slotsalt";
        }

        public DMSlots(DataBase dbase, bool lijst) : base(dbase, lijst) { }

        public DMSlots(DataBase dbQuery, Slots Slot) : base(dbQuery)
        {
            init();
            // A null slot or an empty Id selects every row. Otherwise the Id's database type is
            // set from the open database before its value goes into the query.
            if (Slot != null && !Slot.Id.nullid())
            {
                Slot.Id.dbaseType = Dbase.dataBaseType;
                ExecuteSql("Select * from " + Tablename + " where ID = " + Slot.Id.Id);
            }
            else
            {
                // A full load is ordered by SLOTIdentifier.
                ExecuteSql("Select * from " + Tablename + " order by SLOTIdentifier");
            }
        }

        public Boolean CreateTable()
        {
            // The table has Scaling and Range columns while the properties are SLOTScaling and
            // SLOTRange; PopulateObject reads them under the column names. Offset, Length, Status
            // and DateModified have no properties.
            String z = "CREATE TABLE IF NOT EXISTS " + Tablename + "(ID VARCHAR(32), SLOTIdentifier INT," +
                                                                   "SLOTName text,SLOTType text,Scaling text, Range text, " +  
                                                                   "Offset text, Length text, Status text ,DateModified text, PRIMARY KEY (id))";

            // The boolean from ExecuteSql is passed straight back, and IF NOT EXISTS leaves an
            // existing table as it is.
            return (ExecuteSql(z));
        }

        /// <summary>
        /// Range and Scaling are only read, never written, so saving a slot leaves those columns
        /// unchanged.
        /// </summary>
        public override void PopulateFields(PDBase pdObject)
        {
            BField fld = null;

            fld = GetField("SLOTName", Fieldtype.Text, -1);
            if (fld != null)
            {
                fld.DisplayName = "SLOTName";
                fld.FieldType = Fieldtype.Text;
                fld.setMyStringValue((pdObject as Slots).SLOTName);
            }

            fld = GetField("SLOTType", Fieldtype.Text, -1);
            if (fld != null)
            {
                fld.DisplayName = "SLOTType";
                fld.FieldType = Fieldtype.Text;
                fld.setMyStringValue((pdObject as Slots).SLOTType);
            }

            // Fetched as a text field, then switched to Integer before the value is set, so the
            // int is stored through setIntValue.
            fld = GetField("SLOTIdentifier", Fieldtype.Text, -1);
            if (fld != null)
            {
                fld.DisplayName = "SLOTIdentifier";
                fld.FieldType = Fieldtype.Integer;
                fld.setIntValue((pdObject as Slots).SLOTIdentifier);

            }
        }

        /// <summary>
        /// The integer Id is taken from an intid column that CreateTable does not define.
        /// </summary>
        public override void PopulateObject(PDBase pdObject)
        {
            (pdObject as Slots).Id.IntId     = GetField("intid", Fieldtype.Text, -1).getIntValue();
            (pdObject as Slots).SLOTName = GetField("SLOTName", Fieldtype.Text, -1).getStringValue();
            (pdObject as Slots).SLOTType = GetField("SLOTType", Fieldtype.Text, -1).getStringValue();

            (pdObject as Slots).SLOTIdentifier = GetField("SLOTIdentifier", Fieldtype.Text, -1).getIntValue();
            (pdObject as Slots).SLOTRange   = GetField("Range", Fieldtype.Text, -1).getStringValue();
            (pdObject as Slots).SLOTScaling = GetField("Scaling", Fieldtype.Text, -1).getStringValue();

            (pdObject as Slots).info = GetField("SLOTIdentifier", Fieldtype.Text, -1).getIntValue() + " " +
                                       GetField("SLOTType", Fieldtype.Text, -1).getStringValue() + " " +
                                       GetField("SLOTName", Fieldtype.Text, -1).getStringValue();

        }
        /// <summary>
        /// Returns false and deletes nothing.
        /// </summary>
        public override bool DeleteFromAllTables(PDBase ObjectToDelete)
        {
            return false;
        }
    }

    public class SlotsLijst : PDBList
    {
        /// <summary>
        /// Hands the record type and both data managers to the base list unchanged.
        /// </summary>
        public SlotsLijst(System.Type t, DMBase dmObject, DMBase dbload) : base(t, dmObject, dbload) { return; }
        /// <summary>
        /// Space-joined field values, always with a trailing space.
        /// </summary>
        public override string makeTextRecord(FieldList Fields, FieldList SelectedFields = null)
        {
            String tmp = "";
            // Values "4", "Out" and "Name" become "4 Out Name ".
            foreach (BField fld in Fields.fieldList)
            {
                tmp = tmp + fld.Value + " ";
            }
            return tmp;
        }
    }
}
