/*
 * Describes a source-address record (an integer AdresId, a name, notes, a modification date and a
 * status) and maps it to the sourceaddressesalt table, with a list type that prints records as
 * text lines. DMSourceAddresses loads one row by ID or every row ordered by adresid.
 * PopulateFields writes all five properties into fields looked up by column name before saving.
 * PopulateObject reads them back, together with the integer Id, and builds info from AdresId and
 * Name. SourceAddressesLijst joins a record's field values into one line.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;

using Base;

namespace Diagnose
{
    public class SourceAddresses : PDBase
    { 
        /// <summary>
        /// Integer address number, separate from the inherited record Id. It is the sort key of the
        /// full load and the first part of info.
        /// </summary>
        public int    AdresId { get; set; }
        public string Name     { get; set; }
        public string Notes       { get; set; }
        /// <summary>
        /// DateModified and Status are plain strings, matching their text columns; no parsing
        /// happens here.
        /// </summary>
        public string DateModified { get; set; }
        public string Status       { get; set; }

        public SourceAddresses() : base(true) { return; }
    }

    public class DMSourceAddresses : DMBase
    {
        protected override void init()
        {
            // init must run before SQL is built, because the query strings concatenate Tablename.
            PDObject = typeof(SourceAddresses);
            // Table name is sourceaddressesalt.
            Tablename = "sourceaddressesalt";
        }

        public DMSourceAddresses(DataBase dbase, bool lijst) : base(dbase, lijst) { }

        public DMSourceAddresses(DataBase dbQuery, SourceAddresses SourceAddres) : base(dbQuery)
        {
            init();
            // A null record or empty Id loads the whole table. A set Id first gets its database
            // type from the open database.
            if (SourceAddres != null && !SourceAddres.Id.nullid())
            {
                SourceAddres.Id.dbaseType = Dbase.dataBaseType;
                ExecuteSql("Select * from " + Tablename + " where ID = " + SourceAddres.Id.Id);
            }
            else
            {
                // A full load is ordered by adresid.
                ExecuteSql("Select * from " + Tablename + " order by adresid");
            }
        }

        public Boolean CreateTable()
        {
            // AdresId is the only integer column, and ID, a 32-character string, is the primary
            // key.
            String z = "CREATE TABLE IF NOT EXISTS " + Tablename + " (ID VARCHAR(32), AdresId INT, Name text, Notes text, DateModified text, Status text, PRIMARY KEY (id))";
            return (ExecuteSql(z));
        }

        public override void PopulateFields(PDBase pdObject)
        {
            BField fld = null;

            // AdresId is the only field here marked for an index.
            fld = GetField("AdresId", Fieldtype.Text, -1);
            // The field is fetched as Text and switched to Integer before setIntValue stores the
            // number.
            if (fld != null)
            {
                fld.DisplayName = "AdresId";
                fld.FieldType = Fieldtype.Integer;
                fld.HasIndex = true;
                fld.setIntValue((pdObject as SourceAddresses).AdresId);

            }

            fld = GetField("Name", Fieldtype.Text, -1);
            if (fld != null)
            {
                fld.DisplayName = "Name";
                fld.FieldType   = Fieldtype.Text;
                fld.setMyStringValue((pdObject as SourceAddresses).Name);
            }

            // Each remaining column is skipped if GetField returns null, leaving that property
            // unwritten without an error.
            fld = GetField("Notes", Fieldtype.Text, -1);
            if (fld != null)
            {
                fld.DisplayName = "Notes";
                fld.FieldType = Fieldtype.Text;
                fld.setMyStringValue((pdObject as SourceAddresses).Notes);
            }

            fld = GetField("DateModified", Fieldtype.Text, -1);
            if (fld != null)
            {
                fld.DisplayName = "DateModified";
                fld.FieldType = Fieldtype.Text;
                fld.setMyStringValue((pdObject as SourceAddresses).DateModified);
            }

            fld = GetField("Status", Fieldtype.Text, -1);
            if (fld != null)
            {
                fld.DisplayName = "Status";
                fld.FieldType = Fieldtype.Text;
                fld.setMyStringValue((pdObject as SourceAddresses).Status);
            }
        }

        /// <summary>
        /// The integer Id is read from an intid column that the created table does not contain;
        /// info is "adresid name".
        /// </summary>
        public override void PopulateObject(PDBase pdObject)
        {
            (pdObject as SourceAddresses).Id.IntId  = GetField("intid", Fieldtype.Text, -1).getIntValue();
            (pdObject as SourceAddresses).AdresId   = GetField("AdresId", Fieldtype.Text, -1).getIntValue();
            (pdObject as SourceAddresses).Name  = GetField("Name", Fieldtype.Text, -1).getStringValue();
            (pdObject as SourceAddresses).Notes = GetField("Notes", Fieldtype.Text, -1).getStringValue();
            (pdObject as SourceAddresses).DateModified = GetField("DateModified", Fieldtype.Text, -1).getStringValue();
            (pdObject as SourceAddresses).Status = GetField("Status", Fieldtype.Text, -1).getStringValue();
            (pdObject as SourceAddresses).info = GetField("AdresId", Fieldtype.Text, -1).getIntValue() + " " +
                                                     GetField("Name", Fieldtype.Text, -1).getStringValue();
        }
        /// <summary>
        /// Returns false and removes nothing.
        /// </summary>
        public override bool DeleteFromAllTables(PDBase ObjectToDelete)
        {
            return false;
        }
    }

    public class SourceAddressesLijst : PDBList
    {
        /// <summary>
        /// Passes the record type and both data managers to the base list unchanged.
        /// </summary>
        public SourceAddressesLijst(System.Type t, DMBase dmObject, DMBase dbload) : base(t, dmObject, dbload) { return; }
        /// <summary>
        /// Space-joined field values, always with a trailing space.
        /// </summary>
        public override string makeTextRecord(FieldList Fields, FieldList SelectedFields = null)
        {
            String tmp = "";
            // Values "12" and "Gateway" give "12 Gateway ", and an empty value adds a second
            // space.
            foreach (BField fld in Fields.fieldList)
            {
                tmp = tmp + fld.Value + " ";
            }
            return tmp;
        }
    }
}  
