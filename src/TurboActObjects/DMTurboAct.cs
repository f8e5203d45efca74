/*
 * Maps TurboAct objects to and from rows of the dbturboact table, on top of the DMBase base class.
 * Each constructor first calls init to set Tablename and then, depending on its arguments, runs at
 * most one SELECT built by string concatenation and passed to ExecuteSql. PopulateFields copies
 * the object's properties into named BField entries and sets their display settings.
 * PopulateObject reads the same field names back into the object, using the same "en-US" culture
 * for doubles and the same timestamp pattern, so values keep one text form in both directions.
 * Both methods end by rebuilding the object's info label from Name and, for golden units, the
 * communication type.
 */
using Base;

namespace TurboActObjects
{
    /// <summary>
    /// Data-access class for TurboAct records. Its constructors choose which rows are loaded, and
    /// its overrides translate between TurboAct properties and the field collection that GetField
    /// returns.
    /// </summary>
    public class DMTurboAct : DMBase
    {
        /// <summary>
        /// Sets the table name that the SQL in this class is built from. Every constructor calls
        /// this before building a query, so the SELECT text assembled right after it reads from
        /// dbturboact.
        /// </summary>
        protected override void init()
        {
            // Lower-case table name. DeleteFromAllTables does not use this value; it names its
            // table directly.
            Tablename = "dbturboact";
        }

        /// <summary>
        /// Only prepares the table name and runs no query. Use this overload when the caller will
        /// run CreateTable or its own SQL.
        /// </summary>
        public DMTurboAct(DataBase dbQuery)
            : base(dbQuery)
        {
            // Kept in every overload so Tablename is set before any later use of this instance.
            init();
        }

        /// <summary>
        /// Loads one record by its id, or the top-level rows when no object is given. For example,
        /// a turboAct whose Id.Id is 7 produces "Select * from dbturboact where id = 7". A null
        /// turboAct produces a query for every row whose treelevel is 0.
        /// </summary>
        public DMTurboAct(DataBase dbQuery, TurboAct turboAct)
            : base(dbQuery)
        {
            init();
            // The id is appended as it stands, with no quotes, so the generated SQL compares the
            // column with whatever text Id.Id turns into.
            if (turboAct != null)
                ExecuteSql("Select * from " + Tablename + " where id = " + turboAct.Id.Id);
            else
                ExecuteSql("Select * from " + Tablename + " where treelevel = 0");

        }

        /// <summary>
        /// Loads the children of a master record at one tree level. For a master with Id.Id 7 and
        /// level 1, the query ends "where idmaster = 7 and treelevel = 1". With a null turboAct the
        /// level argument is ignored and the whole table is selected.
        /// </summary>
        public DMTurboAct(DataBase dbQuery, TurboAct turboAct, int level)
            : base(dbQuery)
        {
            init();
            // The null branch applies no filter at all, unlike the two-argument constructor, which
            // falls back to treelevel = 0.
            if (turboAct != null)
                ExecuteSql("Select * from " + Tablename + " where idmaster = " + turboAct.Id.Id + " and treelevel = " + level);
            else
                ExecuteSql("Select * from " + Tablename);
        }
      

        /// <summary>
        /// Same child selection as the level overload, narrowed to rows whose `timestamp` text
        /// starts with the given day and sorted by `name`. With a null turboAct both the level and
        /// the date are ignored and the whole table is selected unsorted.
        /// </summary>
        public DMTurboAct(DataBase dbQuery, TurboAct turboAct, int level, System.DateTime date)
            : base(dbQuery)
        {
            init();
            // Holds the LIKE pattern for the date filter, including its surrounding double quotes.
            string strDate;
            // Formats only the date part of the DateTime, so its time of day is dropped. The
            // pattern is a two-digit day, a two-digit month and a four-digit year joined by
            // hyphens, wrapped in double quotes, with a trailing % wildcard. In a custom format
            // string the hyphens are literal characters, so the prefix does not depend on the
            // current culture's date separator. This day-first layout is the same as the start of
            // the pattern the TimeStamp field uses in PopulateFields, which lets the prefix match
            // stored values.
            strDate = string.Format("\"{0}%\"", date.ToString("dd-MM-yyyy"));

            // Backticks quote the `timestamp` and `name` column names in the generated SQL, and
            // the date pattern is inserted after LIKE with its own quotes.
            if (turboAct != null)
                ExecuteSql("Select * from " + Tablename + " where idmaster = " + turboAct.Id.Id + " and treelevel = " + level + " and `timestamp` like " + strDate + " order by `name` ");
            else
                ExecuteSql("Select * from " + Tablename);
        }
       

        /// <summary>
        /// Chooses between golden units and everything. True selects the rows with treelevel 0, the
        /// same filter the id constructor uses for a null object. False selects the whole table.
        /// </summary>
        public DMTurboAct(DataBase dbQuery, bool GoldenUnit)
            : base(dbQuery)
        {
            // Sets Tablename before either query string below is built.
            init();
            // The parameter is used only to pick the query; this instance stores no value from it.
            if (GoldenUnit)
                ExecuteSql("Select * from " + Tablename + " where treelevel = 0");
            else
                ExecuteSql("Select * from " + Tablename);

        }


        /// <summary>
        /// Creates the table when it does not exist yet and returns the bool result of ExecuteSql.
        /// Because of IF NOT EXISTS, calling it on an existing table leaves that table as it is.
        /// The statement declares only the Id, Name, Location and priority columns.
        /// </summary>
        public bool CreateTable()
        {
            // Id is a VARCHAR(32) and is the primary key, so each Id value can appear in only one
            // row. Name is the only column that is explicitly declared NULL.
            string strSql = "CREATE TABLE IF NOT EXISTS " + Tablename + "(" +
                            "Id VARCHAR (32), " +
                            "Name  VARCHAR (255) NULL, " +
                            "Location VARCHAR (50), " +
                            "priority int, " +
                            "PRIMARY KEY (id))";
            // The caller learns whether the statement succeeded only from this returned flag.
            return ExecuteSql(strSql);
        }

        /// <summary>
        /// Copies every TurboAct property into the field with the matching column name and sets how
        /// each field is labelled and shown. The incoming PDBase is cast to TurboAct on each
        /// access, so the object passed in must be a TurboAct. Each block runs only when GetField
        /// returns a field; a name with no field is skipped without an error. At the end the method
        /// also rewrites the object's info label.
        /// </summary>
        public override void PopulateFields(PDBase pdObject)
        {
            // One variable is reused for every lookup, and each assignment replaces the previous
            // field.
            BField bField = null;

            // Every lookup in this class passes Fieldtype.STRING and -1, whatever the column
            // holds. Each block then sets the real FieldType on the field itself, for example INT,
            // DOUBLE, BOOL, ENUM or TIMESTAMP.
            bField = GetField("Name", Fieldtype.STRING, -1);
            // This null check guards the block, so PopulateFields works even when only part of the
            // columns is present.
            if (bField != null)
            {
                // Report true and Report false split the fields into two groups. Here the version
                // fields, TTTSN, Treelevel, PwmFrequency, TestResult, the Line fields and JsonInfo
                // are set false, and most others are set true.
                bField.Report = true;
                // Display width for Name. It is the same as CableConfig, TestResult, the Line
                // fields and JsonInfo at 40, wider than the numeric fields at 15 and the bool
                // fields at 20.
                bField.Displaylength = 40;
                bField.DisplayName = "Name";
                bField.FieldType = Fieldtype.STRING;
                // When Name is null or empty, the current info label is stored in its place. For a
                // non-golden unit with an empty Name and info "X", the field gets "X". The end of
                // this method then resets info to the empty Name.
                if (string.IsNullOrEmpty((pdObject as TurboAct).Name))
                    bField.setMyStringValue((pdObject as TurboAct).info);
                else
                    bField.setMyStringValue((pdObject as TurboAct).Name);
            }

            // The column is named ActType, but its DisplayName is the shorter "Type".
            bField = GetField("ActType", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.Report = true;
                bField.DisplayName = "Type";
                bField.FieldType = Fieldtype.STRING;
                bField.setMyStringValue((pdObject as TurboAct).ActType);
            }

            bField = GetField("Gnummer", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.Report = true;
                bField.DisplayName = "Gnummer";
                bField.FieldType = Fieldtype.STRING;
                bField.setMyStringValue((pdObject as TurboAct).Gnummer);
            }

            // Versie1, Versie2, Versie3 and TTTSN are copied as strings with Report false and no
            // Displaylength set here.
            bField = GetField("Versie1", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.Report = false;
                bField.DisplayName = "Versie1";
                bField.FieldType = Fieldtype.STRING;
                bField.setMyStringValue((pdObject as TurboAct).Versie1);
            }

            bField = GetField("Versie2", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.Report = false;
                bField.DisplayName = "Versie2";
                bField.FieldType = Fieldtype.STRING;
                bField.setMyStringValue((pdObject as TurboAct).Versie2);
            }

            bField = GetField("Versie3", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.Report = false;
                bField.DisplayName = "Versie3";
                bField.FieldType = Fieldtype.STRING;
                bField.setMyStringValue((pdObject as TurboAct).Versie3);
            }

            bField = GetField("TTTSN", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.Report = false;
                bField.DisplayName = "TTTSN";
                bField.FieldType = Fieldtype.STRING;
                bField.setMyStringValue((pdObject as TurboAct).TTTSN);
            }

             // GnummerVoorloop is set up like Gnummer, as a reported string field.
             bField = GetField("GnummerVoorloop", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.Report = true;
                bField.DisplayName = "GnummerVoorloop";
                bField.FieldType = Fieldtype.STRING;
                bField.setMyStringValue((pdObject as TurboAct).GnummerVoorloop);
            }
            // The IdCommunication column holds the CommunicationType enum. PropertyName is set
            // because the column name and the property name differ.
            bField = GetField("IdCommunication", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.Report = true;
                bField.DisplayName = "CommunicationType";
                bField.PropertyName = "CommunicationType";
                bField.Displaylength = 20;
                // Retyped from the STRING lookup to ENUM, with EnumTypeField telling the field
                // which enum type its number belongs to.
                bField.FieldType = Fieldtype.ENUM;
                bField.EnumTypeField = typeof(TurboCommunicationType);
                // Stores the enum's underlying integer. PopulateObject casts the same integer back
                // to TurboCommunicationType.
                bField.setEnumerableValue((int)(pdObject as TurboAct).CommunicationType);
                // DisplayValue is the enum member's name from Enum.GetName, which returns null
                // when the integer matches no named member.
                bField.DisplayValue = System.Enum.GetName(typeof(TurboCommunicationType), (pdObject as TurboAct).CommunicationType);

            }
            // CableConfig is a reported string shown 40 wide.
            bField = GetField("CableConfig", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.DisplayName = "CableConfig";
                bField.Report = true;
                bField.Displaylength = 40;
                bField.FieldType = Fieldtype.STRING;
                bField.setMyStringValue((pdObject as TurboAct).CableConfig);
            }

            // Treelevel is looked up as STRING and stored as an integer. The constructors filter
            // on this value: 0 for golden units, or the requested level for children.
            bField = GetField("Treelevel", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.DisplayName = "Treelevel";
                bField.Report = false;
                bField.Displaylength = 10;
                bField.FieldType = Fieldtype.INT;
                // Written with setIntValue to match FieldType INT, and read back in PopulateObject
                // with getIntValue.
                bField.setIntValue((pdObject as TurboAct).TreeLevel);
            }

            // PwmFrequency is an integer field with Report false.
            bField = GetField("PwmFrequency", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.DisplayName = "PwmFrequency";
                bField.Report = false;
                bField.Displaylength = 15;
                bField.FieldType = Fieldtype.INT;
                bField.setIntValue((pdObject as TurboAct).PwmFrequency);
            }

            // Start of the double-valued fields. Each one uses FieldType DOUBLE and a display
            // width of 15.
            bField = GetField("AngleTolerance", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.DisplayName = "AngleTolerance";
                bField.Report = true;
                bField.Displaylength = 15;
                bField.FieldType = Fieldtype.DOUBLE;
                // Passes the "en-US" culture name with the value. PopulateObject reads every
                // double with the same culture, so writing and reading use one number format, with
                // a period as the decimal separator.
                bField.setDoubleValue((pdObject as TurboAct).AngleTolerance, "en-US");
            }

            bField = GetField("TorqueTolerance", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.DisplayName = "TorqueTolerance";
                bField.Report = true;
                bField.Displaylength = 15;
                bField.FieldType = Fieldtype.DOUBLE;
                bField.setDoubleValue((pdObject as TurboAct).TorqueTolerance, "en-US");
            }

            // The duty-cycle limits are plain integers shown 15 wide.
            bField = GetField("MaxDutycycle", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.DisplayName = "MaxDutycycle";
                bField.Report = true;
                bField.Displaylength = 15;
                bField.FieldType = Fieldtype.INT;
                bField.setIntValue((pdObject as TurboAct).MaxDutycycle);
            }

            bField = GetField("MinDutycycle", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.DisplayName = "MinDutycycle";
                bField.Report = true;
                bField.Displaylength = 15;
                bField.FieldType = Fieldtype.INT;
                bField.setIntValue((pdObject as TurboAct).MinDutycycle);
            }

            // The three address values and their three lengths follow, all as reported integers
            // shown 15 wide.
            bField = GetField("BaseAddress", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.DisplayName = "BaseAddress";
                bField.Report = true;
                bField.Displaylength = 15;
                bField.FieldType = Fieldtype.INT;
                bField.setIntValue((pdObject as TurboAct).BaseAddress);
            }

            bField = GetField("RequestAddress", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.DisplayName = "RequestAddress";
                bField.Report = true;
                bField.Displaylength = 15;
                bField.FieldType = Fieldtype.INT;
                bField.setIntValue((pdObject as TurboAct).RequestAddress);
            }

            bField = GetField("DataAddress", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.DisplayName = "DataAddress";
                bField.Report = true;
                bField.Displaylength = 15;
                bField.FieldType = Fieldtype.INT;
                bField.setIntValue((pdObject as TurboAct).DataAddress);
            }

            bField = GetField("BaseAddressLen", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.DisplayName = "BaseAddressLen";
                bField.Report = true;
                bField.Displaylength = 15;
                bField.FieldType = Fieldtype.INT;
                bField.setIntValue((pdObject as TurboAct).BaseAddressLen);
            }

            bField = GetField("RequestAddressLen", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.DisplayName = "RequestAddressLen";
                bField.Report = true;
                bField.Displaylength = 15;
                bField.FieldType = Fieldtype.INT;
                bField.setIntValue((pdObject as TurboAct).RequestAddressLen);
            }

            bField = GetField("DataAddressLen", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.DisplayName = "DataAddressLen";
                bField.Report = true;
                bField.Displaylength = 15;
                bField.FieldType = Fieldtype.INT;
                bField.setIntValue((pdObject as TurboAct).DataAddressLen);
            }
           
            // From here to LeverAngleTol every field is a reported double shown 15 wide, written
            // with the "en-US" culture.
            bField = GetField("AngleDiff", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.Report = true;
                bField.Displaylength = 15;
                bField.DisplayName = "AngleDiff";
                bField.FieldType = Fieldtype.DOUBLE;
                bField.setDoubleValue((pdObject as TurboAct).AngleDiff, "en-US");
            }

            bField = GetField("MeanDiff", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.Report = true;
                bField.Displaylength = 15;
                bField.DisplayName = "MeanDiff";
                bField.FieldType = Fieldtype.DOUBLE;
                bField.setDoubleValue((pdObject as TurboAct).MeanDiff, "en-US");
            }

            bField = GetField("CloseAngle", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.Report = true;
                bField.Displaylength = 15;
                bField.DisplayName = "CloseAngle";
                bField.FieldType = Fieldtype.DOUBLE;
                bField.setDoubleValue((pdObject as TurboAct).CloseAngle, "en-US");
            }

            bField = GetField("OpenAngle", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.Report = true;
                bField.Displaylength = 15;
                bField.DisplayName = "OpenAngle";
                bField.FieldType = Fieldtype.DOUBLE;
                bField.setDoubleValue((pdObject as TurboAct).OpenAngle, "en-US");
            }

            bField = GetField("WorkAngle", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.Report = true;
                bField.Displaylength = 15;
                bField.DisplayName = "WorkAngle";
                bField.FieldType = Fieldtype.DOUBLE;
                bField.setDoubleValue((pdObject as TurboAct).WorkAngle, "en-US");
            }

            bField = GetField("LeverAngle", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.Report = true;
                bField.Displaylength = 15;
                bField.DisplayName = "LeverAngle";
                bField.FieldType = Fieldtype.DOUBLE;
                bField.setDoubleValue((pdObject as TurboAct).LeverAngle, "en-US");
            }
            // GLeverAngle is its own column, kept separate from LeverAngle.
            bField = GetField("GLeverAngle", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.Report = true;
                bField.Displaylength = 15;
                bField.DisplayName = "GLeverAngle";
                bField.FieldType = Fieldtype.DOUBLE;
                bField.setDoubleValue((pdObject as TurboAct).GLeverAngle, "en-US");
            }
            bField = GetField("StopAngle", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.Report = true;
                bField.Displaylength = 15;
                bField.DisplayName = "StopAngle";
                bField.FieldType = Fieldtype.DOUBLE;
                bField.setDoubleValue((pdObject as TurboAct).StopAngle, "en-US");
            }
            bField = GetField("SweepStartAngle", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.Report = true;
                bField.Displaylength = 15;
                bField.DisplayName = "SweepStartAngle";
                bField.FieldType = Fieldtype.DOUBLE;
                bField.setDoubleValue((pdObject as TurboAct).SweepStartAngle, "en-US");
            }
            bField = GetField("SweepStopAngle", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.Report = true;
                bField.Displaylength = 15;
                bField.DisplayName = "SweepStopAngle";
                bField.FieldType = Fieldtype.DOUBLE;
                bField.setDoubleValue((pdObject as TurboAct).SweepStopAngle, "en-US");
            }
            // SweepStartDc and SweepStopDc are stored as doubles, while MaxDutycycle and
            // MinDutycycle above are integers.
            bField = GetField("SweepStartDc", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.Report = true;
                bField.Displaylength = 15;
                bField.DisplayName = "SweepStartDc";
                bField.FieldType = Fieldtype.DOUBLE;
                bField.setDoubleValue((pdObject as TurboAct).SweepStartDc, "en-US");
            }
            bField = GetField("SweepStopDc", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.Report = true;
                bField.Displaylength = 15;
                bField.DisplayName = "SweepStopDc";
                bField.FieldType = Fieldtype.DOUBLE;
                bField.setDoubleValue((pdObject as TurboAct).SweepStopDc, "en-US");
            }
            bField = GetField("LeverDiffAngle", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.Report = true;
                bField.Displaylength = 15;
                bField.DisplayName = "LeverDiffAngle";
                bField.FieldType = Fieldtype.DOUBLE;
                bField.setDoubleValue((pdObject as TurboAct).LeverDiffAngle, "en-US");
            }
            bField = GetField("TorqueDiff", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.Report = true;
                bField.Displaylength = 15;
                bField.DisplayName = "TorqueDiff";
                bField.FieldType = Fieldtype.DOUBLE;
                bField.setDoubleValue((pdObject as TurboAct).TorqueDiff, "en-US");
            }
            bField = GetField("LeverAngleTol", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.Report = true;
                bField.Displaylength = 15;
                bField.DisplayName = "LeverAngleTol";
                bField.FieldType = Fieldtype.DOUBLE;
                bField.setDoubleValue((pdObject as TurboAct).LeverAngleTol, "en-US");
            }
            // Start of the bool flags, each reported and shown 20 wide.
            bField = GetField("PWMActive", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.Report = true;
                bField.Displaylength = 20;
                bField.DisplayName = "PWMActive";
                // Written with setBoolValue and read back in PopulateObject with getBoolValue.
                bField.FieldType = Fieldtype.BOOL;
                bField.setBoolValue((pdObject as TurboAct).PWMActive);
            }

            // TestResult is long text with Report false, while the TestOK flag below is reported.
            bField = GetField("TestResult", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.DisplayName = "TestResult";
                bField.Report = false;
                bField.Displaylength = 40;
                bField.FieldType = Fieldtype.STRING;
                bField.setMyStringValue((pdObject as TurboAct).TestResult);
            }
            bField = GetField("TestOK", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.Report = true;
                bField.Displaylength = 20;
                bField.DisplayName = "TestOK";
                bField.FieldType = Fieldtype.BOOL;
                bField.setBoolValue((pdObject as TurboAct).TestOK);
            }
            bField = GetField("DirectionCw", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.Report = true;
                bField.Displaylength = 20;
                bField.DisplayName = "DirectionCw";
                bField.FieldType = Fieldtype.BOOL;
                bField.setBoolValue((pdObject as TurboAct).DirectionCw);
            }

            // Only Line0, Line2, Line3, Line5 and Line7 are mapped. Each is a string with Report
            // false, shown 40 wide.
            bField = GetField("Line0", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.DisplayName = "Line0";
                bField.Report = false;
                bField.Displaylength = 40;
                bField.FieldType = Fieldtype.STRING;
                bField.setMyStringValue((pdObject as TurboAct).Line0);
            }

            bField = GetField("Line2", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.DisplayName = "Line2";
                bField.Report = false;
                bField.Displaylength = 40;
                bField.FieldType = Fieldtype.STRING;
                bField.setMyStringValue((pdObject as TurboAct).Line2);
            }

            bField = GetField("Line3", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.DisplayName = "Line3";
                bField.Report = false;
                bField.Displaylength = 40;
                bField.FieldType = Fieldtype.STRING;
                bField.setMyStringValue((pdObject as TurboAct).Line3);
            }

            bField = GetField("Line5", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.DisplayName = "Line5";
                bField.Report = false;
                bField.Displaylength = 40;
                bField.FieldType = Fieldtype.STRING;
                bField.setMyStringValue((pdObject as TurboAct).Line5);
            }

            bField = GetField("Line7", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.DisplayName = "Line7";
                bField.Report = false;
                bField.Displaylength = 40;
                bField.FieldType = Fieldtype.STRING;
                bField.setMyStringValue((pdObject as TurboAct).Line7);
            }

            // TimeStamp is filled from BaseTimestamp. Unlike most other blocks, it sets neither
            // Report nor Displaylength.
            bField = GetField("TimeStamp", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.DisplayName = "TimeStamp";
                bField.FieldType = Fieldtype.TIMESTAMP;
                // Written with the pattern "dd-MM-yyyy HH.mm.ss.fff", a day-first date followed by
                // dot-separated hours, minutes, seconds and milliseconds. PopulateObject parses
                // with the same pattern. The dated constructor's LIKE prefix matches the date part
                // of this layout.
                bField.setDateTimeValue((pdObject as TurboAct).BaseTimestamp, "dd-MM-yyyy HH.mm.ss.fff");
            }

            // JsonInfo is copied as a plain string with Report false.
            bField = GetField("JsonInfo", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.DisplayName = "JsonInfo";
                bField.Report = false;
                bField.Displaylength = 40;
                bField.FieldType = Fieldtype.STRING;
                bField.setMyStringValue((pdObject as TurboAct).JsonInfo);
            }

            // Links the row to its parent record. It uses QUOTEDSTRING, unlike the other string
            // fields, and sets no display settings.
            bField = GetField("IdMaster", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.FieldType = Fieldtype.QUOTEDSTRING;
                // HasIndex is true only for this field in this class.
                bField.HasIndex = true;
                // Sets the parent id in this order: the Master object's strId if Master is set,
                // otherwise the IDMaster string if it is not empty, otherwise an empty string
                // through the unquoted setter. For example, a null Master with IDMaster "A1"
                // stores "A1" as a quoted string.
                if ((pdObject as TurboAct).Master != null)
                    bField.setQuotedStringValue((pdObject as TurboAct).Master.Id.strId);
                else
                    if (!string.IsNullOrEmpty((pdObject as TurboAct).IDMaster))
                        bField.setQuotedStringValue((pdObject as TurboAct).IDMaster);
                    else
                        bField.setMyStringValue("");
            }
            // The three fault flags are reported bools, set up like TestOK.
            bField = GetField("ClearanceFault", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.Report = true;
                bField.Displaylength = 20;
                bField.DisplayName = "ClearanceFault";
                bField.FieldType = Fieldtype.BOOL;
                bField.setBoolValue((pdObject as TurboAct).ClearanceFault);
            }
            bField = GetField("TorqueFault", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.Report = true;
                bField.Displaylength = 20;
                bField.DisplayName = "TorqueFault";
                bField.FieldType = Fieldtype.BOOL;
                bField.setBoolValue((pdObject as TurboAct).TorqueFault);
            }
            bField = GetField("LeverFault", Fieldtype.STRING, -1);
            if (bField != null)
            {
                bField.Report = true;
                bField.Displaylength = 20;
                bField.DisplayName = "LeverFault";
                bField.FieldType = Fieldtype.BOOL;
                bField.setBoolValue((pdObject as TurboAct).LeverFault);
            }

            // Rebuilds the info label after all fields are set. A golden unit gets Name, " - " and
            // the CommunicationType member name, for example "Unit - " followed by that name. Any
            // other unit gets Name alone. PopulateObject ends with the same rule.
            if ((pdObject as TurboAct).GoldenUnit)
                (pdObject as TurboAct).info = (pdObject as TurboAct).Name + " - " + (pdObject as TurboAct).CommunicationType;
            else
                (pdObject as TurboAct).info = (pdObject as TurboAct).Name;
        }

        /// <summary>
        /// Reverse of PopulateFields: reads each named field and assigns it to the matching
        /// TurboAct property, using getIntValue, getDoubleValue("en-US"), getBoolValue,
        /// getEnumerableValue or getDateTimeValue with the same pattern used to write it. There is
        /// no null check here, so every listed field must be available; a null from GetField would
        /// throw. RootObject is copied from GoldenUnit. Only the IDMaster string is read, so Master
        /// is not set here. Location is not read.
        /// </summary>
        public override void PopulateObject(PDBase pdObject)
        {
             (pdObject as TurboAct).Name = GetField("Name", Fieldtype.STRING, -1).getStringValue();
             (pdObject as TurboAct).ActType = GetField("ActType", Fieldtype.STRING, -1).getStringValue();
             (pdObject as TurboAct).Gnummer = GetField("Gnummer", Fieldtype.STRING, -1).getStringValue();
             (pdObject as TurboAct).GnummerVoorloop = GetField("GnummerVoorloop", Fieldtype.STRING, -1).getStringValue();
             (pdObject as TurboAct).Versie1 = GetField("Versie1", Fieldtype.STRING, -1).getStringValue();
             (pdObject as TurboAct).Versie2 = GetField("Versie2", Fieldtype.STRING, -1).getStringValue();
             (pdObject as TurboAct).Versie3 = GetField("Versie3", Fieldtype.STRING, -1).getStringValue();
             (pdObject as TurboAct).TTTSN = GetField("TTTSN", Fieldtype.STRING, -1).getStringValue();
             (pdObject as TurboAct).CommunicationType = (TurboCommunicationType)GetField("IdCommunication", Fieldtype.STRING,-1).getEnumerableValue();
             (pdObject as TurboAct).CableConfig = GetField("CableConfig", Fieldtype.STRING, -1).getStringValue();
             (pdObject as TurboAct).TreeLevel = GetField("Treelevel", Fieldtype.STRING, -1).getIntValue();
             (pdObject as TurboAct).PwmFrequency = GetField("PwmFrequency", Fieldtype.STRING, -1).getIntValue();
             (pdObject as TurboAct).AngleTolerance = GetField("AngleTolerance", Fieldtype.STRING, -1).getDoubleValue("en-US");
             (pdObject as TurboAct).TorqueTolerance = GetField("TorqueTolerance", Fieldtype.STRING, -1).getDoubleValue("en-US");
             (pdObject as TurboAct).MaxDutycycle = GetField("MaxDutycycle", Fieldtype.STRING, -1).getIntValue();
             (pdObject as TurboAct).MinDutycycle = GetField("MinDutycycle", Fieldtype.STRING, -1).getIntValue();
             (pdObject as TurboAct).BaseAddress = GetField("BaseAddress", Fieldtype.STRING, -1).getIntValue();
             (pdObject as TurboAct).RequestAddress = GetField("RequestAddress", Fieldtype.STRING, -1).getIntValue();
             (pdObject as TurboAct).DataAddress = GetField("DataAddress", Fieldtype.STRING, -1).getIntValue();
             (pdObject as TurboAct).BaseAddressLen = GetField("BaseAddressLen", Fieldtype.STRING, -1).getIntValue();
             (pdObject as TurboAct).RequestAddressLen = GetField("RequestAddressLen", Fieldtype.STRING, -1).getIntValue();
             (pdObject as TurboAct).DataAddressLen = GetField("DataAddressLen", Fieldtype.STRING, -1).getIntValue();
             (pdObject as TurboAct).RootObject = (pdObject as TurboAct).GoldenUnit;
             (pdObject as TurboAct).IDMaster = GetField("IdMaster", Fieldtype.STRING, -1).getStringValue();

             (pdObject as TurboAct).AngleDiff = GetField("AngleDiff", Fieldtype.STRING, -1).getDoubleValue("en-US");
             (pdObject as TurboAct).MeanDiff = GetField("MeanDiff", Fieldtype.STRING, -1).getDoubleValue("en-US");
             (pdObject as TurboAct).CloseAngle = GetField("CloseAngle", Fieldtype.STRING, -1).getDoubleValue("en-US");
             (pdObject as TurboAct).OpenAngle = GetField("OpenAngle", Fieldtype.STRING, -1).getDoubleValue("en-US");
             (pdObject as TurboAct).WorkAngle = GetField("WorkAngle", Fieldtype.STRING, -1).getDoubleValue("en-US");
             (pdObject as TurboAct).PWMActive = GetField("PWMActive", Fieldtype.STRING, -1).getBoolValue();
             (pdObject as TurboAct).TestOK = GetField("TestOK", Fieldtype.STRING, -1).getBoolValue();
             (pdObject as TurboAct).DirectionCw = GetField("DirectionCw", Fieldtype.STRING, -1).getBoolValue();
             (pdObject as TurboAct).TestResult = GetField("TestResult", Fieldtype.STRING, -1).getStringValue();
             (pdObject as TurboAct).LeverAngle = GetField("LeverAngle", Fieldtype.STRING, -1).getDoubleValue("en-US");
             (pdObject as TurboAct).GLeverAngle = GetField("GLeverAngle", Fieldtype.STRING, -1).getDoubleValue("en-US");
             (pdObject as TurboAct).StopAngle = GetField("StopAngle", Fieldtype.STRING, -1).getDoubleValue("en-US");
             (pdObject as TurboAct).SweepStartAngle = GetField("SweepStartAngle", Fieldtype.STRING, -1).getDoubleValue("en-US");
             (pdObject as TurboAct).SweepStopAngle = GetField("SweepStopAngle", Fieldtype.STRING, -1).getDoubleValue("en-US");
             (pdObject as TurboAct).SweepStartDc = GetField("SweepStartDc", Fieldtype.STRING, -1).getDoubleValue("en-US");
             (pdObject as TurboAct).SweepStopDc = GetField("SweepStopDc", Fieldtype.STRING, -1).getDoubleValue("en-US");
             (pdObject as TurboAct).LeverDiffAngle = GetField("LeverDiffAngle", Fieldtype.STRING, -1).getDoubleValue("en-US");
             (pdObject as TurboAct).TorqueDiff = GetField("TorqueDiff", Fieldtype.STRING, -1).getDoubleValue("en-US");
             (pdObject as TurboAct).LeverAngleTol = GetField("LeverAngleTol", Fieldtype.STRING, -1).getDoubleValue("en-US");
             (pdObject as TurboAct).Line0 = GetField("Line0", Fieldtype.STRING, -1).getStringValue();
             (pdObject as TurboAct).Line2 = GetField("Line2", Fieldtype.STRING, -1).getStringValue();
             (pdObject as TurboAct).Line3 = GetField("Line3", Fieldtype.STRING, -1).getStringValue();
             (pdObject as TurboAct).Line5 = GetField("Line5", Fieldtype.STRING, -1).getStringValue();
             (pdObject as TurboAct).Line7 = GetField("Line7", Fieldtype.STRING, -1).getStringValue();
             (pdObject as TurboAct).BaseTimestamp = GetField("TimeStamp", Fieldtype.STRING, -1).getDateTimeValue("dd-MM-yyyy HH.mm.ss.fff");
             (pdObject as TurboAct).JsonInfo = GetField("JsonInfo", Fieldtype.STRING, -1).getStringValue();
             (pdObject as TurboAct).ClearanceFault = GetField("ClearanceFault", Fieldtype.STRING, -1).getBoolValue();
             (pdObject as TurboAct).TorqueFault = GetField("TorqueFault", Fieldtype.STRING, -1).getBoolValue();
             (pdObject as TurboAct).LeverFault = GetField("LeverFault", Fieldtype.STRING, -1).getBoolValue();


             // Runs after Name and CommunicationType have been loaded above, so the label uses the
             // values just read. It applies the same golden-unit rule as the end of
             // PopulateFields. Moving this above those assignments would build the label from the
             // object's old values.
             if ((pdObject as TurboAct).GoldenUnit)
                 (pdObject as TurboAct).info = (pdObject as TurboAct).Name + " - " + (pdObject as TurboAct).CommunicationType;
             else
                 (pdObject as TurboAct).info = (pdObject as TurboAct).Name;

        }


        /// <summary>
        /// Deletes rows whose Idmaster equals the given object's id, and returns the bool result of
        /// ExecuteSql. The table is named directly in the SQL, and Tablename is not used.
        /// </summary>
        public override bool DeleteFromAllTables(PDBase ObjectToDelete)
        {
            // For an object whose Id.Id is 7, this runs "delete from dbTurboData where Idmaster =
            // 7". This statement does not touch the dbturboact row for that object.
            return ExecuteSql("delete from dbTurboData where Idmaster = " + ObjectToDelete.Id.Id);
        }
    }
}
