/*
 * Maps CAN messages to and from rows of the dbcanmsg table, and selects, deletes and reprioritises
 * those rows per diagnose run. Each query constructor calls init first so Tablename and the object
 * type are set. It then sets the run's or message's Id database type before putting Id.Id into the
 * SQL, and runs the statement through ExecuteSql. PopulateFields copies a CanMess into named
 * BFields and fixes their types and lengths; PopulateObject reads the same field names back. Those
 * names match the columns from CreateTable. GetTextRecord reuses PopulateFields to print one
 * message as a fixed-width line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Base;

namespace Diagnose
{
    public class DMCanMess : DMBase
    {
        /// <summary>
        /// Sets the object type and table name that every SQL string in this class depends on.
        /// Constructors call it before building queries.
        /// </summary>
        protected override void init()
        {
            PDObject = typeof(Diagnose.CanMess);
            Tablename = "dbcanmsg";
        }

        /// <summary>
        /// Passes the list flag to the base constructor. This constructor neither calls init nor
        /// runs a query itself.
        /// </summary>
        public DMCanMess(DataBase dbase, bool lijst) : base(dbase, lijst, null, null)
        {
        }


        public DMCanMess(DataBase dbQuery, CanMess message) : base(dbQuery, false, null, null)
        {
            init();
            // A null message, or one whose Id reports nullid, loads the whole table instead of a
            // single row.
            if ((null != message) && (!message.Id.nullid()))
            {
                // The Id's database type is set before Id.Id is read into the SQL string.
                message.Id.dbaseType = this.Dbase.dataBaseType;
                this.ExecuteSql("Select * from " + Tablename +" where ID = " + message.Id.Id);
            }
            else
            {
                this.ExecuteSql("Select * from " + Tablename);
            }
        }

        public DMCanMess(DataBase dbQuery, Diagnose.DiagnoseRun diagnoseRun) : base(dbQuery, false, null, null)
        {
            init();
            // With a null run, no query is run at all.
            if (null != diagnoseRun)
            {
                diagnoseRun.Id.dbaseType = this.Dbase.dataBaseType;
                // Loads all messages of one run in ordernummer order.
                this.ExecuteSql("Select * from " + Tablename +" where IDDiagnoseRun = " + diagnoseRun.Id.Id +" order by ordernummer");
            }
        }

        public DMCanMess(DataBase dbQuery, List<Diagnose.DiagnoseRun> DiagnoseList) : base(dbQuery, false, null, null)
        {
            init();
            // Builds one OR term per run and closes the chain with (0 = 1), so the last OR stays
            // valid. An empty list leaves just "where (0 = 1)", which matches no rows. Example
            // with two runs: where (IDDiagnoseRun = a) OR (IDDiagnoseRun = b) OR (0 = 1).
            string buffer = "Select * from " + Tablename +" where ";
            foreach (Diagnose.DiagnoseRun run in DiagnoseList)
            {
                run.Id.dbaseType = this.Dbase.dataBaseType;
                buffer = string.Concat(new string[] { buffer, " (IDDiagnoseRun = ", run.Id.Id, ") " +"OR " });
            }
            buffer = buffer + " (0 = 1) ";
            // Across several runs, rows sort by priority first, then ordernummer.
            this.ExecuteSql(buffer + " order by priority, ordernummer");
        }

        public DMCanMess(DataBase dbQuery, Diagnose.DiagnoseRun diagnoseRun, string distinct) : base(dbQuery, false, null, null)
        {
            init();
            if (null != diagnoseRun)
            {
                diagnoseRun.Id.dbaseType = this.Dbase.dataBaseType;
                // Puts the caller's distinct text verbatim inside "distinct (...)", so it must be
                // a valid column expression.
                this.ExecuteSql("Select distinct (" + distinct +") from " + Tablename +" where IDDiagnoseRun = " + diagnoseRun.Id.Id +" order by ordernummer");
            }
        }

        public DMCanMess(DataBase dbQuery, Diagnose.DiagnoseRun diagnoseRun, List<string> ls) : base(dbQuery, false, null, null)
        {
            // The values are joined with commas before anything is checked. A null list therefore
            // throws here, while an empty list just skips the query.
            string str = string.Join(",", ls);
            init();
            if ((null != diagnoseRun) && (ls.Count > 0))
            {
                diagnoseRun.Id.dbaseType = this.Dbase.dataBaseType;
                // The joined values are placed verbatim inside IN (...), so each one must already
                // be written the way the Canid column compares.
                this.ExecuteSql("Select * from " + Tablename +" where IDDiagnoseRun = " + diagnoseRun.Id.Id +" and Canid in (" + str+ ") order by ordernummer");
            }
        }

        public DMCanMess(DataBase dbQuery, Diagnose.DiagnoseRun diagnoseRun, int CanID) : base(dbQuery, false, null, null)
        {
            init();
            if (null != diagnoseRun)
            {
                diagnoseRun.Id.dbaseType = this.Dbase.dataBaseType;
                switch (this.Dbase.dataBaseType)
                {
                    case DataBaseType.MySQL:
                        // The id is formatted as eight upper-case hex digits, for example 0x1A3
                        // becomes 000001A3. MySQL quotes it with single quotes and every other
                        // database type with double quotes.
                        this.ExecuteSql("Select * from " + Tablename +" where IDDiagnoseRun = " + diagnoseRun.Id.Id +" and Canid = " + string.Format("'{0:X8}'", CanID) +" order by ordernummer");
                        break;

                    default:
                        this.ExecuteSql("Select * from " + Tablename +" where IDDiagnoseRun = " + diagnoseRun.Id.Id +" and Canid = " + string.Format("\"{0:X8}\"", CanID) + " order by ordernummer");
                        break;
                }
            }
        }

        /// <summary>
        /// Creates the table with a fixed schema whose column names are the field names that
        /// PopulateFields and PopulateObject use, plus the ID primary key.
        /// </summary>
        public bool CreateTable()
        {
            string strSQL = "CREATE TABLE IF NOT EXISTS " + Tablename + 
                " (ID VARCHAR(32), DeltaTime VARCHAR(25), ExtendedId VARCHAR(6), CanId VARCHAR(10), Rtr VARCHAR(4),"
                + " DataLength VARCHAR(5), Data1 VARCHAR(3), Data2 VARCHAR(3), Data3 VARCHAR(3), Data4 VARCHAR(3), Data5 VARCHAR(3),"
                + " Data6 VARCHAR(3), Data7 VARCHAR(3), Data8 VARCHAR(3), IDDiagnoseRun VARCHAR(32), priority int, " 
                + " ordernummer int, PRIMARY KEY (id))";

            return ExecuteSql(strSQL);
        }

        /// <summary>
        /// Deletes the rows of the run whose canID equals the given text, which is inserted
        /// verbatim. A null run returns false without running SQL.
        /// </summary>
        public bool RemoveRunIdsfromRun(DiagnoseRun run1, string canid)
        {
            if (null != run1)
            {
                String SQLstring = "delete from " + Tablename +" where (iddiagnoserun = ";
                run1.Id.dbaseType = this.Dbase.dataBaseType;
                SQLstring = SQLstring + run1.Id.Id +") and (canID = " + canid + ")";
                return ExecuteSql(SQLstring);
            }
            return false;
        }

        /// <summary>
        /// Deletes every row of the run whose canID is not in the comma-separated canid list, so
        /// only the listed ids remain. A null run returns false.
        /// </summary>
        public bool KeepRunIdsfromRun(DiagnoseRun run1, string canid)
        {
            if (null != run1)
            {
                String SQLstring = "delete from " + Tablename +" where (iddiagnoserun = ";
                run1.Id.dbaseType = this.Dbase.dataBaseType;
                SQLstring = SQLstring + run1.Id.Id +") and (canID not in (" + canid + "))";
                return ExecuteSql(SQLstring);
            }
            return false;
        }

        /// <summary>
        /// Sets the same priority on every row of the run. A null run returns false.
        /// </summary>
        public bool SetPriorityToRun(DiagnoseRun run1, int priority)
        {
            if (null != run1)
            {
                String SQLstring = "update " + Tablename + " set ";
                SQLstring += "priority = " + priority.ToString();
                run1.Id.dbaseType = this.Dbase.dataBaseType;
                SQLstring += " where (iddiagnoserun = " + run1.Id.Id +")";
                return ExecuteSql(SQLstring);
            }
            return false;
        }

        public int GetPriorityFromRun(DiagnoseRun run1)
        {
            return 0;
        }

        /// <summary>
        /// copy the properties from the CAN message object to the Generic Fields
        /// </summary>
        /// <param name="pdObject"></param>
        public override void PopulateFields(PDBase pdObject)
        {
            // Each field is looked up by name. A null lookup skips that field, and the rest are
            // still filled. The FieldType set here later chooses the column type in
            // GetCreateQuery: DateTime gives VARCHAR(25), HexByte VARCHAR(2), HexInt VARCHAR(8)
            // and Integer INT.
            BField mf = null;

            mf = GetField("DeltaTime", Fieldtype.Text, -1);
            if (mf != null)
            {
                mf.Report = true;
                // The timestamp is stored as text in the dd-MM-yyyy HH.mm.ss.fff format.
                // PopulateObject parses it back with that same pattern.
                mf.setDateTimeValue((pdObject as Diagnose.CanMess).timestamp, "dd-MM-yyyy HH.mm.ss.fff");
                mf.Displaylength = 25;
                mf.FieldType = Fieldtype.DateTime;
            }

            mf = GetField("ExtendedId", Fieldtype.Text, -1);
            if (mf != null)
            {
                mf.Report = true;
                mf.setMyStringValue((pdObject as Diagnose.CanMess).Extended);
                mf.Displaylength = 6;
                mf.FieldLength = 6;
                mf.FieldType = Fieldtype.Varchar;
            }

            mf = GetField("Rtr", Fieldtype.Text, -1);
            if (mf != null)
            {
                mf.Report = true;
                mf.setMyStringValue((pdObject as Diagnose.CanMess).strRtr);
                mf.Displaylength = 4;
                mf.FieldLength = 4;
                mf.FieldType = Fieldtype.Varchar;
            }

            mf = GetField("DataLength", Fieldtype.Text, -1);
            if (mf != null)
            {
                mf.Report = true;
                mf.setStrIntValue((pdObject as Diagnose.CanMess).DataLength);
                mf.Displaylength = 5;
                mf.FieldLength = 5;
                mf.FieldType = Fieldtype.Varchar;
            }

            // Ordernumber and Volgorde are stored as integers because the ordernummer and priority
            // columns sort the query results.
            mf = GetField("ordernummer", Fieldtype.Text, -1);
            if (mf != null)
            {
                mf.Report = true;
                mf.setIntValue((pdObject as Diagnose.CanMess).Ordernumber);
                mf.Displaylength = 5;
                mf.FieldType = Fieldtype.Integer;
            }

            mf = GetField("priority", Fieldtype.Text, -1); 
            if (mf != null)
            {
                mf.Report = true;
                mf.setIntValue((pdObject as Diagnose.CanMess).Volgorde);
                mf.Displaylength = 5;
                mf.FieldType = Fieldtype.Integer;

            }

            // Data1 to Data8 come from Data[0] to Data[7], so Data must hold at least eight bytes.
            mf = GetField("Data1", Fieldtype.Text, -1);
            if (mf != null)
            {
                mf.Report = true;
                mf.setHexByteValue((pdObject as Diagnose.CanMess).Data[0]);
                mf.Displaylength = 2;
                mf.FieldType = Fieldtype.HexByte;
            }

            mf = GetField("Data2", Fieldtype.Text, -1);
            if (mf != null)
            {
                mf.Report = true;
                mf.setHexByteValue((pdObject as Diagnose.CanMess).Data[1]);
                mf.Displaylength = 2;
                mf.FieldType = Fieldtype.HexByte;
            }

            mf = GetField("Data3", Fieldtype.Text, -1);
            if (mf != null)
            {
                mf.Report = true;
                mf.setHexByteValue((pdObject as Diagnose.CanMess).Data[2]);
                mf.Displaylength = 2;
                mf.FieldType = Fieldtype.HexByte;
            }

            mf = GetField("Data4", Fieldtype.Text, -1);
            if (mf != null)
            {
                mf.Report = true;
                mf.setHexByteValue((pdObject as Diagnose.CanMess).Data[3]);
                mf.Displaylength = 2;
                mf.FieldType = Fieldtype.HexByte;
            }

            mf = GetField("Data5", Fieldtype.Text, -1);
            if (mf != null)
            {
                mf.Report = true;
                mf.setHexByteValue((pdObject as Diagnose.CanMess).Data[4]);
                mf.Displaylength = 2;
                mf.FieldType = Fieldtype.HexByte;
            }

            mf = GetField("Data6", Fieldtype.Text, -1);
            if (mf != null)
            {
                mf.Report = true;
                mf.setHexByteValue((pdObject as Diagnose.CanMess).Data[5]);
                mf.Displaylength = 2;
                mf.FieldType = Fieldtype.HexByte;
            }

            mf = GetField("Data7", Fieldtype.Text, -1);
            if (mf != null)
            {
                mf.Report = true;
                mf.setHexByteValue((pdObject as Diagnose.CanMess).Data[6]);
                mf.Displaylength = 2;
                mf.FieldType = Fieldtype.HexByte;
            }

            mf = GetField("Data8", Fieldtype.Text, -1);
            if (mf != null)
            {
                mf.Report = true;
                mf.setHexByteValue((pdObject as Diagnose.CanMess).Data[7]);
                mf.Displaylength = 2;
                mf.FieldType = Fieldtype.HexByte;
            }

            // CanId is stored in hex form. The CanID query constructor formats its filter value as
            // eight hex digits.
            mf = GetField("CanId", Fieldtype.Text, -1);
            if (mf != null)
            {
                mf.Report = true;
                mf.setHexIntValue((pdObject as Diagnose.CanMess).CanId);
                mf.Displaylength = 8;
                mf.FieldType = Fieldtype.HexInt;
            }

            // The run link is set as a quoted string and typed Id. It is left out of the report
            // list, and EditList excludes it.
            mf = GetField("IDDiagnoseRun", Fieldtype.Text, -1);
            if (mf != null)
            {
                mf.setQuotedStringValue((pdObject as Diagnose.CanMess).DiagnoseRunId);
                mf.FieldType = Fieldtype.Id;
            }

        }

        /// <summary>
        /// Reads the same named fields back without null checks. Data and AlterData are both filled
        /// from the same columns, so they start out equal. CanIdentifier keeps the raw text, while
        /// CanId gets the parsed hex value. info joins the raw text values with single spaces.
        /// </summary>
        public override void PopulateObject(PDBase pdObject)
        {
            (pdObject as Diagnose.CanMess).timestamp = GetField("DeltaTime", Fieldtype.Text, -1).getDateTimeValue("dd-MM-yyyy HH.mm.ss.fff");
            (pdObject as Diagnose.CanMess).Extended = GetField("ExtendedId", Fieldtype.Text, -1).getStringValue();
            (pdObject as Diagnose.CanMess).CanIdentifier = GetField("CanId", Fieldtype.Text, -1).getStringValue();
            (pdObject as Diagnose.CanMess).strRtr = GetField("Rtr", Fieldtype.Text, -1).getStringValue();
            (pdObject as Diagnose.CanMess).DataLength = GetField("DataLength", Fieldtype.Text, -1).getStrIntValue();
            (pdObject as Diagnose.CanMess).Ordernumber = GetField("ordernummer", Fieldtype.Text, -1).getIntValue();

            (pdObject as Diagnose.CanMess).Data[0] = GetField("Data1", Fieldtype.Text, -1).getHexByteValue();
            (pdObject as Diagnose.CanMess).Data[1] = GetField("Data2", Fieldtype.Text, -1).getHexByteValue();
            (pdObject as Diagnose.CanMess).Data[2] = GetField("Data3", Fieldtype.Text, -1).getHexByteValue();
            (pdObject as Diagnose.CanMess).Data[3] = GetField("Data4", Fieldtype.Text, -1).getHexByteValue();
            (pdObject as Diagnose.CanMess).Data[4] = GetField("Data5", Fieldtype.Text, -1).getHexByteValue();
            (pdObject as Diagnose.CanMess).Data[5] = GetField("Data6", Fieldtype.Text, -1).getHexByteValue();
            (pdObject as Diagnose.CanMess).Data[6] = GetField("Data7", Fieldtype.Text, -1).getHexByteValue();
            (pdObject as Diagnose.CanMess).Data[7] = GetField("Data8", Fieldtype.Text, -1).getHexByteValue();

            (pdObject as Diagnose.CanMess).AlterData[0] = GetField("Data1", Fieldtype.Text, -1).getHexByteValue();
            (pdObject as Diagnose.CanMess).AlterData[1] = GetField("Data2", Fieldtype.Text, -1).getHexByteValue();
            (pdObject as Diagnose.CanMess).AlterData[2] = GetField("Data3", Fieldtype.Text, -1).getHexByteValue();
            (pdObject as Diagnose.CanMess).AlterData[3] = GetField("Data4", Fieldtype.Text, -1).getHexByteValue();
            (pdObject as Diagnose.CanMess).AlterData[4] = GetField("Data5", Fieldtype.Text, -1).getHexByteValue();
            (pdObject as Diagnose.CanMess).AlterData[5] = GetField("Data6", Fieldtype.Text, -1).getHexByteValue();
            (pdObject as Diagnose.CanMess).AlterData[6] = GetField("Data7", Fieldtype.Text, -1).getHexByteValue();
            (pdObject as Diagnose.CanMess).AlterData[7] = GetField("Data8", Fieldtype.Text, -1).getHexByteValue();
            (pdObject as Diagnose.CanMess).CanId = GetField("CanId", Fieldtype.Text, -1).getHexIntValue();
            (pdObject as Diagnose.CanMess).DiagnoseRunId = GetField("IDDiagnoseRun", Fieldtype.Text, -1).getStringValue();
            (pdObject as Diagnose.CanMess).info = GetField("ordernummer", Fieldtype.Text, -1).getStringValue() + " " +
                GetField("CanId", Fieldtype.Text, -1).getStringValue() + " " +
                GetField("ExtendedId", Fieldtype.Text, -1).getStringValue() + " " +
                GetField("DataLength", Fieldtype.Text, -1).getStringValue() + " " +
                GetField("Data1", Fieldtype.Text, -1).getStringValue() + " " +
                GetField("Data2", Fieldtype.Text, -1).getStringValue() + " " +
                GetField("Data3", Fieldtype.Text, -1).getStringValue() + " " +
                GetField("Data4", Fieldtype.Text, -1).getStringValue() + " " +
                GetField("Data5", Fieldtype.Text, -1).getStringValue() + " " +
                GetField("Data6", Fieldtype.Text, -1).getStringValue() + " " +
                GetField("Data7", Fieldtype.Text, -1).getStringValue() + " " +
                GetField("Data8", Fieldtype.Text, -1).getStringValue() + " " +
                GetField("DeltaTime", Fieldtype.Text, -1).getStringValue();


        }

        /// <summary>
        /// Characters from space (32) to 127 pass through unchanged. Anything else becomes a middle
        /// dot: 0x41 gives 'A', 0x0A gives '·'.
        /// </summary>
        private char GetDisplayChar(char cData)
        {
            if ((cData < ' ' ) || (cData > 127))
            {
                return '·';
            }
            return cData;
        }

        /// <summary>
        /// Produces one fixed-width text line for a message, followed by its eight data bytes shown
        /// as characters.
        /// </summary>
        public string GetTextRecord(PDBase pdObject)
        {
            // Fields are refreshed from pdObject first, so the line reflects that object and not
            // whatever was loaded before.
            PopulateFields(pdObject);
            // The column widths match the CREATE TABLE sizes: 25, 6, 10, 4 and 5, then 3 per data
            // byte. PadRight only pads, so a longer value widens the line. The characters come
            // from parsing each data byte and passing it through GetDisplayChar.
            return GetField("DeltaTime", Fieldtype.Text, -1).FValue.PadRight(25) + GetField("ExtendedId", Fieldtype.Text, -1).FValue.PadRight(6) + GetField("CanId", Fieldtype.Text, -1).FValue.PadRight(10) +
            GetField("Rtr", Fieldtype.Text, -1).FValue.PadRight(4) +
                GetField("DataLength", Fieldtype.Text, -1).FValue.PadRight(5) +
                GetField("Data1", Fieldtype.Text, -1).FValue.PadRight(3) +
                GetField("Data2", Fieldtype.Text, -1).FValue.PadRight(3) +
                GetField("Data3", Fieldtype.Text, -1).FValue.PadRight(3) +
                GetField("Data4", Fieldtype.Text, -1).FValue.PadRight(3) +
                GetField("Data5", Fieldtype.Text, -1).FValue.PadRight(3) +
                GetField("Data6", Fieldtype.Text, -1).FValue.PadRight(3) +
                GetField("Data7", Fieldtype.Text, -1).FValue.PadRight(3) +
                GetField("Data8", Fieldtype.Text, -1).FValue.PadRight(3) +
            " " + GetDisplayChar((char)GetField("Data1", Fieldtype.Text, -1).getHexByteValue()) +
            GetDisplayChar((char)GetField("Data2", Fieldtype.Text, -1).getHexByteValue()) +
            GetDisplayChar((char)GetField("Data3", Fieldtype.Text, -1).getHexByteValue()) +
            GetDisplayChar((char)GetField("Data4", Fieldtype.Text, -1).getHexByteValue()) +
            GetDisplayChar((char)GetField("Data5", Fieldtype.Text, -1).getHexByteValue()) +
            GetDisplayChar((char)GetField("Data6", Fieldtype.Text, -1).getHexByteValue()) +
            GetDisplayChar((char)GetField("Data7", Fieldtype.Text, -1).getHexByteValue()) +
            GetDisplayChar((char)GetField("Data8", Fieldtype.Text, -1).getHexByteValue());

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
