/*
 * Keeps PGN and SPN description records in the database table spnandpgnalt through the Base
 * data-mapping classes. SPNandPGN is the record. DMSPNandPGN creates the table, loads one row by
 * id or all rows ordered by pgn and pos, and copies values between a row and a record in
 * PopulateFields and PopulateObject. SPNandPGNLijst is the list type whose makeTextRecord turns a
 * row's fields into one space-separated line.
 */
using System;
using System.Linq;
using Base;
using System.ComponentModel;
using FTDIport;

namespace Diagnose
{
    public class SPNandPGN : PDBase
    {
        /// <summary>
        /// PGN and SPN keep the column text, while intPGN and intSPN hold the same columns as
        /// numbers; PopulateFields writes the numeric ones.
        /// </summary>
        public string PGN { get; set; }
        public string SPN { get; set; }
        public string Name { get; set; }
        public int intPGN { get; set; }
        public int intSPN { get; set; }
        public string ParameterGroupLabel { get; set; }
        public string PGNLength { get; set; }
        public string TransmissionRate { get; set; }
        public string Description { get; set; }
        public string PGNDoc { get; set; }
        public string SPNDoc { get; set; }
        public string BitField { get; set; }
        public string Pos { get; set; }

        /// <summary>
        /// Acronym and label joined by " - ", e.g. "AB" and "Speed" give "AB - Speed".
        /// </summary>
        public string SPNInfo
        {
            get { return Acronym + " - " + ParameterGroupLabel; }
        }

        /// <summary>
        /// Acronym, PGN and label joined by single spaces, e.g. "AB 100 Speed".
        /// </summary>
        public string PGNInfo
        {
            get { return Acronym + " " + PGN + " " + ParameterGroupLabel; }
        }

        public int SPNBitLen { get; set; }
        public string DataRange { get; set; }
        public string Resolution { get; set; }
        public double Offset { get; set; }
        public string Acronym { get; set; }
        public Parameter pm { get; set; }

        public SPNandPGN() : base(true)
        { }
        public string Units { get; set; }
    }

    class DMSPNandPGN : DMBase
    {
        /// <summary>
        /// Tells the base class which record type and table this mapper uses; it has to run before
        /// Tablename is read.
        /// </summary>
        protected override void init()
        {
            this.PDObject = typeof(SPNandPGN);
            this.Tablename = "spnandpgnalt";
        }

        public DMSPNandPGN(DataBase dbase, bool lijst) : base(dbase, lijst) { }

        /// <summary>
        /// Runs a query during construction: a non-null record with its Id set loads only that row
        /// by ID, and otherwise every row is loaded ordered by pgn, then pos. init is called first
        /// because the SQL uses Tablename.
        /// </summary>
        public DMSPNandPGN(DataBase dbQuery, SPNandPGN PGN) : base(dbQuery, false)
        {
            init();
            if (PGN != null && !PGN.Id.nullid())
            {
                // Copied from the connection before Id.Id is placed into the query.
                PGN.Id.dbaseType = Dbase.dataBaseType;
                ExecuteSql("Select * from " + Tablename + " where ID = " + PGN.Id.Id);
            }
            else
            {
                ExecuteSql("Select * from " + Tablename + " order by pgn, pos");
            }
        }

        /// <summary>
        /// Uses CREATE TABLE IF NOT EXISTS, so calling it again leaves an existing table as it is.
        /// ID, text of up to 32 characters, is the primary key; PGN, SPN and SPNlength are integer
        /// columns and the rest are text. Returns ExecuteSql's result.
        /// </summary>
        public bool CreateTable()
        {
            string SQL = "";
            SQL = "CREATE TABLE IF NOT EXISTS " + Tablename + "(";
            SQL = SQL + "ID VARCHAR(32), ";
            SQL = SQL + "PGN INT, ";
            SQL = SQL + "ParameterGroupLabel text, ";
            SQL = SQL + "PGNLength text, ";
            SQL = SQL + "TransmissionRate text, ";
            SQL = SQL + "Acronym text, ";
            SQL = SQL + "pos text, ";
            SQL = SQL + "SPNlength INT, ";
            SQL = SQL + "SPN INT, ";
            SQL = SQL + "Name text, ";
            SQL = SQL + "Description text, ";
            SQL = SQL + "DataRange text, ";
            SQL = SQL + "OperationalRange text, ";
            SQL = SQL + "Resolution text, ";
            SQL = SQL + "Offset text, ";
            SQL = SQL + "Units text, ";
            SQL = SQL + "DateSPNAddedToPGN text, ";
            SQL = SQL + "StatusOfSPNAdditionToPGN text, ";
            SQL = SQL + "DateSPNModified text, ";
            SQL = SQL + "StatusSPN text,";
            SQL = SQL + "SPNDoc text,";
            SQL = SQL + "PGNDoc text,";
            SQL = SQL + "BitField text,";
            SQL = SQL + "PRIMARY KEY (id))";
            return ExecuteSql(SQL);
        }

        /// <summary>
        /// Copies the record into the row's fields. Each field is looked up by name and skipped
        /// when GetField returns null, then given its display name, type and value. PGN, SPN and
        /// SPNlength become Int fields taken from intPGN, intSPN and SPNBitLen, and PGN, SPN and
        /// Acronym are marked as indexed.
        /// </summary>
        public override void PopulateFields(Base.PDBase pdObject)
        {
            Base.BField fF = null;

            fF = GetField("PGN", Fieldtype.Char);
            if (fF != null)
            {
                fF.DisplayName = "PGN";
                fF.FieldType = Fieldtype.Int;
                fF.HasIndex = true;
                fF.setIntValue(((SPNandPGN)pdObject).intPGN);
            }

            fF = GetField("SPN", Fieldtype.Char);
            if (fF != null)
            {
                fF.DisplayName = "SPN";
                fF.FieldType = Fieldtype.Int;
                fF.HasIndex = true;
                fF.setIntValue(((SPNandPGN)pdObject).intSPN);
            }

            fF = GetField("ParameterGroupLabel", Fieldtype.Char);
            if (fF != null)
            {
                fF.DisplayName = "ParameterGroupLabel";
                fF.FieldType = Fieldtype.Char;
                fF.setMyStringValue(((SPNandPGN)pdObject).ParameterGroupLabel);
            }

            fF = GetField("Description", Fieldtype.Char);
            if (fF != null)
            {
                fF.DisplayName = "Description";
                fF.FieldType = Fieldtype.Char;
                fF.setMyStringValue(((SPNandPGN)pdObject).Description);
            }

            fF = GetField("PGNDoc", Fieldtype.Char);
            if (fF != null)
            {
                fF.DisplayName = "PGNDoc";
                fF.FieldType = Fieldtype.Char;
                fF.setMyStringValue(((SPNandPGN)pdObject).PGNDoc);
            }

            fF = GetField("SPNDoc", Fieldtype.Char);
            if (fF != null)
            {
                fF.DisplayName = "SPNDoc";
                fF.FieldType = Fieldtype.Char;
                fF.setMyStringValue(((SPNandPGN)pdObject).SPNDoc);
            }

            fF = GetField("pos", Fieldtype.Char);
            if (fF != null)
            {
                fF.DisplayName = "pos";
                fF.FieldType = Fieldtype.Char;
                fF.setMyStringValue(((SPNandPGN)pdObject).Pos);
            }

            fF = GetField("SPNlength", Fieldtype.Char);
            if (fF != null)
            {
                fF.DisplayName = "SPNlength";
                fF.FieldType = Fieldtype.Int;
                fF.setIntValue(((SPNandPGN)pdObject).SPNBitLen);
            }

            fF = GetField("DataRange", Fieldtype.Char);
            if (fF != null)
            {
                fF.DisplayName = "DataRange";
                fF.FieldType = Fieldtype.Char;
                fF.setMyStringValue(((SPNandPGN)pdObject).DataRange);
            }

            fF = GetField("Resolution", Fieldtype.Char);
            if (fF != null)
            {
                fF.DisplayName = "Resolution";
                fF.FieldType = Fieldtype.Char;
                fF.setMyStringValue(((SPNandPGN)pdObject).Resolution);
            }

            fF = GetField("Acronym", Fieldtype.Char);
            if (fF != null)
            {
                fF.DisplayName = "Acronym";
                // Acronym is the only field given an explicit length, 20, and a display length,
                // 10.
                fF.FieldLength = 20;
                fF.FieldType = Fieldtype.Text;
                fF.Displaylength = 10;
                fF.HasIndex = true;
                fF.setMyStringValue(((SPNandPGN)pdObject).Acronym);
            }

            fF = GetField("Offset", Fieldtype.Char);
            if (fF != null)
            {
                fF.DisplayName = "Offset";
                fF.FieldType = Fieldtype.Double;
                // Offset is written and read with the "en-US" culture, so the decimal separator is
                // a point whatever the system locale is.
                fF.setDoubleValue(((SPNandPGN)pdObject).Offset, "en-US");
            }

            fF = GetField("Units", Fieldtype.Char);
            if (fF != null)
            {
                fF.DisplayName = "Units";
                fF.FieldType = Fieldtype.Char;
                fF.setMyStringValue(((SPNandPGN)pdObject).Units);
            }

            fF = GetField("TransmissionRate", Fieldtype.Char);
            if (fF != null)
            {
                fF.DisplayName = "TransmissionRate";
                fF.FieldType = Fieldtype.Char;
                fF.setMyStringValue(((SPNandPGN)pdObject).TransmissionRate);
            } 
        }



        /// <summary>
        /// Fills the record from the current row. There is no null check here, so every column
        /// named below, including intid and BitField, must be present, or the call throws. PGN and
        /// SPN are read twice, once as text and once as int. info becomes Acronym, PGN, label and
        /// SPN joined by single spaces, e.g. "AB 100 Speed 190".
        /// </summary>
        public override void PopulateObject(Base.PDBase pdObject)
        {
            ((SPNandPGN)pdObject).Id.IntId = GetField("intid", Fieldtype.Char).getIntValue();
            ((SPNandPGN)pdObject).PGN = GetField("PGN", Fieldtype.Char).getStringValue();
            ((SPNandPGN)pdObject).SPN = GetField("SPN", Fieldtype.Char).getStringValue();
            ((SPNandPGN)pdObject).intPGN = GetField("PGN", Fieldtype.Char).getIntValue();
            ((SPNandPGN)pdObject).intSPN = GetField("SPN", Fieldtype.Char).getIntValue();
            ((SPNandPGN)pdObject).ParameterGroupLabel = GetField("ParameterGroupLabel", Fieldtype.Char).getStringValue();
            ((SPNandPGN)pdObject).Description = GetField("Description", Fieldtype.Char).getStringValue();
            ((SPNandPGN)pdObject).PGNDoc = GetField("PGNDoc", Fieldtype.Char).getStringValue();
            ((SPNandPGN)pdObject).SPNDoc = GetField("SPNDoc", Fieldtype.Char).getStringValue();
            ((SPNandPGN)pdObject).BitField = GetField("BitField", Fieldtype.Char).getStringValue();
            ((SPNandPGN)pdObject).Pos = GetField("pos", Fieldtype.Char).getStringValue();
            ((SPNandPGN)pdObject).SPNBitLen = GetField("SPNlength", Fieldtype.Char).getIntValue();
            ((SPNandPGN)pdObject).DataRange = GetField("DataRange", Fieldtype.Char).getStringValue();
            ((SPNandPGN)pdObject).Resolution = GetField("Resolution", Fieldtype.Char).getStringValue();
            ((SPNandPGN)pdObject).Acronym = GetField("Acronym", Fieldtype.Char).getStringValue();
            ((SPNandPGN)pdObject).Offset = GetField("Offset", Fieldtype.Char).getDoubleValue("en-US");
            ((SPNandPGN)pdObject).Units = GetField("Units", Fieldtype.Char).getStringValue();
            ((SPNandPGN)pdObject).TransmissionRate = GetField("TransmissionRate", Fieldtype.Char).getStringValue();

            ((SPNandPGN)pdObject).info = GetField("Acronym", Fieldtype.Char).getStringValue() + " " +
                                         GetField("PGN", Fieldtype.Char).getStringValue() + " " +
                                         GetField("ParameterGroupLabel", Fieldtype.Char).getStringValue() + " " +
                                         GetField("SPN", Fieldtype.Char).getStringValue();
        }


        /// <summary>
        /// Returns false and deletes nothing.
        /// </summary>
        public override bool DeleteFromAllTables(PDBase ObjectToDelete)
        {
            return false;
        }

    }

    class SPNandPGNLijst : PDList
    {
        public SPNandPGNLijst(Type t, DMBase dmObject, DMBase dbload) : base(t, dmObject, dbload) { }

        /// <summary>
        /// Appends every field's Value followed by a space, in field order, so values "100" and
        /// "AB" give "100 AB " with a trailing space.
        /// </summary>
        public override string makeTextRecord(FieldList Fields, FieldList SelectedFields = null)
        {
            string result = "";
            foreach(Base.Field fld in Fields.fieldList)
            {
                result = result + fld.Value + " ";
            }
            return result;
        }
    }
}
