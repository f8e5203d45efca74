/*
 * Describes a manufacturer record and maps it to the manufacturersalt table, with a list type that
 * renders records as text lines. DMManufacturers loads either one row by ID or every row ordered
 * by idman. On save, PopulateFields copies the four text properties into fields looked up by
 * column name. On load, PopulateObject copies all five values back and builds info from idman and
 * the manufacturer name. ManufacturersLijst turns a record's field list into one space-separated
 * line.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;

using Base;

namespace Diagnose
{
    public class Manufacturers : PDBase
    {
        /// <summary>
        /// Integer number kept apart from the inherited record Id, which is what the ID lookups
        /// use.
        /// </summary>
        public int    Idman { get; set; }
        public string manufacturer { get; set; }
        public string LOCATION { get; set; }
        /// <summary>
        /// Stored and read as plain text; no date parsing or formatting happens here.
        /// </summary>
        public string DateLastModified { get; set; }
        public string Status { get; set; }

        public Manufacturers() : base(true) { return; }
    }

    public class DMManufacturers : DMBase
    {
        protected override void init()
        {
            // init supplies the record type and table name that every query string and CreateTable
            // concatenate, so the query constructor calls it before building SQL.
            PDObject = typeof(Manufacturers);
            // Table name is manufacturersalt, not manufacturers.
            Tablename = "manufacturersalt";
        }

        public DMManufacturers(DataBase dbase, bool lijst) : base(dbase, lijst) { }

        public DMManufacturers(DataBase dbQuery, Manufacturers Manufacturer) : base(dbQuery)
        {
            init();
            // A null manufacturer, or one with an empty Id, loads the whole table instead of a
            // single row.
            if (Manufacturer != null && !Manufacturer.Id.nullid())
            {
                Manufacturer.Id.dbaseType = Dbase.dataBaseType;
                ExecuteSql("Select * from " + Tablename + " where ID = " + Manufacturer.Id.Id);
            }
            else
            {
                // A full load is ordered by the idman number.
                ExecuteSql("Select * from " + Tablename + " Order by idman");
            }
        }

        public Boolean CreateTable()
        {
            // IF NOT EXISTS makes repeated calls leave an existing table as it is, and
            // ExecuteSql's result is returned as the success flag.
            String z = "CREATE TABLE IF NOT EXISTS " + Tablename + " (ID VARCHAR(32), IDMAN integer, MANUFACTURER text, LOCATION text, DateLastModified text, Status text, PRIMARY KEY (id))";
            return (ExecuteSql(z));
        }

        /// <summary>
        /// Idman is read back in PopulateObject but never written here, so saving an object does
        /// not update IDMAN.
        /// </summary>
        public override void PopulateFields(PDBase pdObject)
        {
            BField fld = null;

            // Each column is looked up by name and skipped when GetField returns null, so a
            // missing column means that property is simply not written.
            fld = GetField("MANUFACTURER", Fieldtype.Text, -1);
            if (fld != null)
            {
                fld.DisplayName = "MANUFACTURER";
                fld.FieldType = Fieldtype.Text;
                fld.setMyStringValue((pdObject as Manufacturers).manufacturer);
            }

            fld = GetField("LOCATION", Fieldtype.Text, -1);
            if (fld != null)
            {
                fld.DisplayName = "LOCATION";
                fld.FieldType = Fieldtype.Text;
                fld.setMyStringValue((pdObject as Manufacturers).LOCATION);
            }

            fld = GetField("DateLastModified", Fieldtype.Text, -1);
            if (fld != null)
            {
                fld.DisplayName = "DateLastModified";
                fld.FieldType = Fieldtype.Text;
                fld.setMyStringValue((pdObject as Manufacturers).DateLastModified);
            }

            fld = GetField("Status", Fieldtype.Text, -1);
            if (fld != null)
            {
                fld.DisplayName = "Status";
                fld.FieldType = Fieldtype.Text;
                fld.setMyStringValue((pdObject as Manufacturers).Status);
            }
        }

        /// <summary>
        /// Info is "idman manufacturer"; Idman is read from the idman column, which this class
        /// never fills in PopulateFields.
        /// </summary>
        public override void PopulateObject(PDBase pdObject)
        {
            (pdObject as Manufacturers).Idman   = GetField("idman", Fieldtype.Text, -1).getIntValue();
            (pdObject as Manufacturers).manufacturer = GetField("MANUFACTURER", Fieldtype.Text, -1).getStringValue();
            (pdObject as Manufacturers).LOCATION = GetField("LOCATION", Fieldtype.Text, -1).getStringValue();
            (pdObject as Manufacturers).DateLastModified = GetField("DateLastModified", Fieldtype.Text, -1).getStringValue();
            (pdObject as Manufacturers).Status = GetField("Status", Fieldtype.Text, -1).getStringValue();
            (pdObject as Manufacturers).info = GetField("idman", Fieldtype.Text, -1).getStringValue() + " " +
                                                     GetField("MANUFACTURER", Fieldtype.Text, -1).getStringValue();
        }
        /// <summary>
        /// Returns false and deletes nothing.
        /// </summary>
        public override bool DeleteFromAllTables(PDBase ObjectToDelete)
        {
            return false;
        }
    }

    public class ManufacturersLijst : PDBList
    {
        /// <summary>
        /// Passes the record type and both data managers straight to the base list.
        /// </summary>
        public ManufacturersLijst(System.Type t, DMBase dmObject, DMBase dbload) : base(t, dmObject, dbload) { return; }
        /// <summary>
        /// Space-joined field values, always with a trailing space.
        /// </summary>
        public override string makeTextRecord(FieldList Fields, FieldList SelectedFields = null)
        {
            String tmp = "";
            // Fields are visited in list order, so values "7" and "X" give "7 X ".
            foreach (BField fld in Fields.fieldList)
            {
                tmp = tmp + fld.Value + " ";
            }
            return tmp;
        }
    }
}    
