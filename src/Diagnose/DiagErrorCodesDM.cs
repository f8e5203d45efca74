/*
 * Maps diagnostic error codes to and from the dbdiagerrorcodes table. DiagErrorCodes holds one
 * row, and DMDiagErrorCodes picks the rows to load through its constructors: one by Id or all
 * rows, one error group ordered by code, or a comma-separated list of codes or P-codes. It also
 * creates the table and copies values between the object and its fields. The query constructors
 * call init first, because the SQL text is built from Tablename.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Transactions;
using System.Windows.Forms;

using Base;

namespace Diagnose
{
    /// <summary>
    /// Error codes
    /// </summary>
    public class DiagErrorCodes : PDBase
    {
        /// <summary>
        /// code is read and written through the field named Code and OBDcode through the field
        /// named Pcode.
        /// </summary>
        public int    code    { get; set; }
        public string OBDcode { get; set; }
        public string NL      { get; set; }
        public string D       { get; set; }
        public string GB      { get; set; }
        public string Symptom { get; set; }
        public string IdErrorGroup { get; set; }
        private string _InfoGB = "";
        /// <summary>
        /// Rebuilt on every read from code, OBDcode and GB joined by single spaces, and the backing
        /// field only keeps the last result. For example, code 12, OBDcode "P0100" and GB "Air
        /// flow" give "12 P0100 Air flow". InfoNL and InfoDE follow the same pattern with NL and D.
        /// </summary>
        public string InfoGB { get { _InfoGB = code.ToString() + " " + OBDcode + " " + GB; return _InfoGB; } }
        private string _InfoNL = "";
        public string InfoNL { get { _InfoNL = code.ToString() + " " + OBDcode + " " + NL; return _InfoNL; } }
        private string _InfoDE = "";
        public string InfoDE { get { _InfoDE = code.ToString() + " " + OBDcode + " " + D; return _InfoDE; } }

        public DiagErrorCodes() : base(true) { return; }
    }

    public class DMDiagErrorCodes : DMBase
    {
        protected override void init()
        {
            PDObject = typeof(DiagErrorCodes);
            Tablename = "dbdiagerrorcodes";
        }

        public DMDiagErrorCodes(DataBase dbase, bool lijst) : base(dbase, lijst) {}

        public DMDiagErrorCodes(DataBase dbQuery, DiagErrorCodes DError) : base(dbQuery)
        {
            init();
            // Sets the Id's dbaseType from the connected database before the Id value is placed in
            // the query. A null object or a null Id loads every row instead.
            if (DError != null && ! DError.Id.nullid())
            {
                DError.Id.dbaseType = Dbase.dataBaseType;
                ExecuteSql("Select * from " + Tablename + " where ID = " + DError.Id.Id);
            }
            else 
            {
                ExecuteSql("Select * from " + Tablename);
            }
        }

        public DMDiagErrorCodes(DataBase dbQuery, DiagErrorGroups DiagErrorGroup) : base(dbQuery)
        {
            init();
            // A null group runs no query at all, whereas the Id constructor falls back to loading
            // every row.
            if (DiagErrorGroup != null)
            {
                DiagErrorGroup.Id.dbaseType = Dbase.dataBaseType;
                ExecuteSql("Select * from " + Tablename + " where IDErrorGroup = " + DiagErrorGroup.Id.Id + " order by code");
            }
        }

        public DMDiagErrorCodes(DataBase dbQuery,string errors, bool pcode = false) : base(dbQuery)
        {
            init();
            // pcode decides the column: PCode is matched against quoted strings, code against
            // integers. BuildInList filters the input first.
            if (pcode)    // code in list is pcode
                ExecuteSql("Select * from " + Tablename + " where PCode in ( " + BuildInList(errors, true) + " ) order by code");
            else
                ExecuteSql("Select * from " + Tablename + " where code in ( " + BuildInList(errors, false) + " ) order by code");
        }

        /// <summary>
        /// Builds the contents of an SQL IN list. Each item is trimmed and loses one pair of
        /// surrounding single quotes. When quoted, items containing a quote or backslash are
        /// dropped and the rest are wrapped in quotes. Otherwise, items that don't parse as
        /// invariant-culture integers are dropped. For example, "'12', x, 7" unquoted gives "12,7".
        /// A null input counts as empty, and if no item survives the result is an empty string.
        /// </summary>
        private static string BuildInList(string errors, bool quoted)
        {
            var items = new System.Collections.Generic.List<string>();
            foreach (string part in (errors ?? "").Split(','))
            {
                string item = part.Trim();
                // Requiring two characters keeps a lone "'" from reaching Substring with a length
                // of -1, which would throw.
                if (item.Length >= 2 && item[0] == '\'' && item[item.Length - 1] == '\'')
                    item = item.Substring(1, item.Length - 2);
                if (quoted)
                {
                    if (item.IndexOfAny(new[] { '\'', '\\' }) < 0)
                        items.Add("'" + item + "'");
                }
                else
                {
                    int value;
                    if (int.TryParse(item, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out value))
                        items.Add(value.ToString(System.Globalization.CultureInfo.InvariantCulture));
                }
            }
            return string.Join(",", items);
        }

        public Boolean CreateTable()
        {
	    // Creates the table only if it is missing, with ID as the primary key, and returns the
	    // ExecuteSql result.
	    string z = "CREATE TABLE IF NOT EXISTS " + Tablename + " (ID VARCHAR(32), Code int, PCode VARCHAR(10), NL VARCHAR(255), D VARCHAR(255), GB VARCHAR(255), Symptom VARCHAR(255), IDErrorGroup VARCHAR(32), PRIMARY KEY (id))";
            return (ExecuteSql(z));
        }

        public override void PopulateFields(PDBase pdObject)
        {
            BField fld = null;

            // Each block is skipped when GetField returns null. Code is fetched as Text and then
            // retyped to Integer before its value is set.
            fld = GetField("Code", Fieldtype.Text, -1);
            if (fld != null) 
            {
                fld.Report = true;
                fld.FieldType = Fieldtype.Integer;
                fld.setIntValue((pdObject as DiagErrorCodes).code);
            }

            fld = GetField("Pcode", Fieldtype.Text, -1);
            if (fld != null)
            {
                fld.Report = true;
                fld.FieldLength = 10;
                fld.FieldType = Fieldtype.Varchar;
                fld.setMyStringValue((pdObject as DiagErrorCodes).OBDcode);
            }
            // GB, NL, D and Symptom each get a display length and field length of 80, and of these
            // four only GB sets Report.
            fld = GetField("GB", Fieldtype.Text, -1);
            if (fld != null)
            {
                fld.Displaylength = 80;
                fld.FieldLength = 80;
                fld.FieldType = Fieldtype.Varchar;
                fld.Report = true;
                fld.setMyStringValue((pdObject as DiagErrorCodes).GB);
            }

            fld = GetField("NL", Fieldtype.Text, -1);
            if (fld != null)
            {
                fld.Displaylength = 80;
                fld.FieldLength = 80;
                fld.setMyStringValue((pdObject as DiagErrorCodes).NL);
                fld.FieldType = Fieldtype.Varchar;
            }

            fld = GetField("D", Fieldtype.Text, -1);
            if (fld != null)
            {
                fld.Displaylength = 80;
                fld.FieldLength = 80;
                fld.setMyStringValue((pdObject as DiagErrorCodes).D);
                fld.FieldType = Fieldtype.Varchar;
            }

            fld = GetField("Symptom", Fieldtype.Text, -1);
            if (fld != null)
            {
                fld.Displaylength = 80;
                fld.FieldLength = 80;
                fld.setMyStringValue((pdObject as DiagErrorCodes).Symptom);
                fld.FieldType = Fieldtype.Varchar;
            }

            // The group Id is typed as an Id field and left out of reports.
            fld = GetField("IdErrorGroup", Fieldtype.Text, -1);
            if (fld != null)
            {
                fld.DisplayName = "IdErrorGroup";
                fld.Report = false;
                fld.Displaylength = 32;
                fld.FieldType = Fieldtype.Id;
                fld.setMyStringValue((pdObject as DiagErrorCodes).IdErrorGroup);
            }
        }

         /// <summary>
         /// Reads each field back without null checks, so all seven fields must exist. info joins
         /// the Code, Pcode and NL values with spaces.
         /// </summary>
         public override void PopulateObject(PDBase pdObject)
        {
            (pdObject as DiagErrorCodes).code     = GetField("Code", Fieldtype.Text, -1).getIntValue();
            (pdObject as DiagErrorCodes).OBDcode  = GetField("Pcode", Fieldtype.Text, -1).getStringValue();
            (pdObject as DiagErrorCodes).NL       = GetField("NL", Fieldtype.Text, -1).getStringValue();
            (pdObject as DiagErrorCodes).D        = GetField("D", Fieldtype.Text, -1).getStringValue();
            (pdObject as DiagErrorCodes).GB       = GetField("GB", Fieldtype.Text, -1).getStringValue();
            (pdObject as DiagErrorCodes).Symptom  = GetField("Symptom", Fieldtype.Text, -1).getStringValue();
            (pdObject as DiagErrorCodes).IdErrorGroup = GetField("IdErrorGroup", Fieldtype.Text, -1).getStringValue();
            (pdObject as DiagErrorCodes).info     = GetField("Code", Fieldtype.Text, -1).getStringValue() + " " + 
                                                    GetField("Pcode", Fieldtype.Text, -1).getStringValue() + " " +
                                                    GetField("NL", Fieldtype.Text, -1).getStringValue();
        }
        /// <summary>
        /// Returns false without running any SQL.
        /// </summary>
        public override bool DeleteFromAllTables(PDBase ObjectToDelete)
        {
            return false;
        }
    }
}
