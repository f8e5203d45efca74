/*
 * DMParameter maps Parameter objects to rows of the dbparameter table and back. Each query
 * constructor picks a row set by building a SELECT from its arguments: an id, a lua or
 * spnImplemented flag, a unit, a value type or a device kind. String literals are quoted according
 * to the database type. CreateTable defines the columns. PopulateFields copies a Parameter's
 * properties into named BField entries with their display settings, and PopulateObject reads those
 * fields back into the Parameter, also deriving strValue and info. DeleteFromAllTables deletes or
 * unlinks rows in other tables that refer to the parameter's id.
 */
using Base;
using System;
using System.Linq;
using System.Globalization;

namespace Diagnose
{
    public class DMParameter : DMBase
    {
        /// <summary>
        /// Used in PopulateObject to turn DefaultValue into strValue, so the decimal separator is
        /// always "." whatever the machine culture; 2.5 becomes "2.5", never "2,5". This matches
        /// the "en-US" strings passed to getDoubleValue and setDoubleValue for the stored values.
        /// </summary>
        CultureInfo culture = new CultureInfo("en-US");
        /// <summary>
        /// Sets the object type to Parameter and Tablename to "dbparameter". Every query below
        /// concatenates Tablename, so the constructors that run SQL call this before building their
        /// statement.
        /// </summary>
        protected override void init()
        {
            PDObject = typeof(Parameter);
            base.Tablename = "dbparameter";
        }

        /// <summary>
        /// Doubles every occurrence of the given quote character so the value can sit inside a
        /// literal delimited by that character; a'b with "'" becomes a''b. A null value becomes the
        /// empty string, so the query gets an empty literal.
        /// </summary>
        private static string EscapeSqlLiteral(string value, string quote)
        {
            return (value ?? "").Replace(quote, quote + quote);
        }

        /// <summary>
        /// Only forwards the database and the lijst flag to the base constructor; no query is
        /// issued here.
        /// </summary>
        public DMParameter(DataBase dbase, bool lijst = false):
            base(dbase, lijst)
        {
        }

        /// <summary>
        /// Loads one row by id when a parameter with a non-null id is given, otherwise every row of
        /// the table. The id's dbaseType is set to this database's type before its Id is
        /// concatenated into the WHERE clause, and that Id goes in unquoted.
        /// </summary>
        public DMParameter(DataBase dbQuery, Parameter parameter):
            base(dbQuery)
        {
            init();
            if ((parameter != null) && !parameter.Id.nullid())
            {
                parameter.Id.dbaseType = dbQuery.dataBaseType;
                ExecuteSql("Select * from " + Tablename + " where ID = " + parameter.Id.Id);
            }
            else
                ExecuteSql("Select * from " + Tablename);
        }

        /// <summary>
        /// Calls that pass only a database and a parameter bind to the two-argument constructor
        /// above, because C# prefers the overload that needs no default arguments; this one is
        /// reached only when the third argument is written out. When all is true the parameter is
        /// ignored and every row is read.
        /// </summary>
        public DMParameter(DataBase dbQuery, Parameter parameter, bool all = false) :
            base(dbQuery)
        {
            init();
            if (all)
                ExecuteSql("Select * from " + Tablename);
            else
            {
                // Unlike the two-argument constructor, this branch does not test nullid before
                // querying by id. A null parameter instead selects the rows whose DiagModuleNumber
                // is 0, sorted by ordernummer.
                if (parameter != null)
                {
                    parameter.Id.dbaseType = dbQuery.dataBaseType;
                    ExecuteSql("Select * from " + Tablename + " where ID = " + parameter.Id.Id);
                }
                else
                    ExecuteSql("Select * from " + Tablename + " where DiagModuleNumber = 0 order by ordernummer");
            }
        }

        /// <summary>
        /// The string is matched against the luaControl column when lua is true and against
        /// spnImplemented otherwise. Both branches also require spnnr = 0 and sort by ordernummer.
        /// For example, "1" on MSACCESS yields where (luaControl = '1') and (spnnr = 0).
        /// </summary>
        public DMParameter(DataBase dbQuery, string luaControl, bool lua = true):
            base (dbQuery)
        {
            init();
            // Nothing is queried when Dbase is null. For MSACCESS the literal is wrapped in single
            // quotes, otherwise in double quotes, and EscapeSqlLiteral doubles the same quote
            // character that delimits it.
            if (Dbase != null)
            {
                if (lua)
                {
                    if (Dbase.dataBaseType == DataBaseType.MSACCESS)
                        ExecuteSql("Select * from " + Tablename + " where (luaControl = " + string.Format("'{0}'", EscapeSqlLiteral(luaControl, "'")) + ") and (spnnr = 0) order by ordernummer");
                    else
                        ExecuteSql("Select * from " + Tablename + " where (luaControl = " + string.Format("\"{0}\"", EscapeSqlLiteral(luaControl, "\"")) + ") and (spnnr = 0) order by ordernummer");
                }
                else
                {
                    if (Dbase.dataBaseType == DataBaseType.MSACCESS)
                        ExecuteSql("Select * from " + Tablename + " where (spnImplemented = " + string.Format("'{0}'", EscapeSqlLiteral(luaControl, "'")) + ") and (spnnr = 0) order by ordernummer");
                    else
                        ExecuteSql("Select * from " + Tablename + " where (spnImplemented = " + string.Format("\"{0}\"", EscapeSqlLiteral(luaControl, "\"")) + ") and (spnnr = 0) order by ordernummer");
                }
            }
        }

        /// <summary>
        /// Selects the parameters attached to one unit, in ordernummer order. unit must be
        /// non-null, and its Id is concatenated unquoted.
        /// </summary>
        public DMParameter(DataBase dbQuery, Unit unit) :
            base(dbQuery)
        {
            init();
            ExecuteSql("Select * from " + Tablename + " where IDUnit = " + unit.Id.Id + " order by ordernummer");
        }

        /// <summary>
        /// The enum value's name, not its number, is compared with the IDUnit text column.
        /// Enum.GetName returns null for an undefined value, and concatenating null yields an empty
        /// literal, so such a call matches only rows with an empty IDUnit.
        /// </summary>
        public DMParameter(DataBase dbQuery, ParameterValueType unit) :
            base(dbQuery)
        {
            init();
            if (dbQuery.dataBaseType == DataBaseType.MSACCESS)
                ExecuteSql("Select * from " + Tablename + " where IDUnit = '" + Enum.GetName(typeof(ParameterValueType), unit) + "' order by ordernummer");
            else
                ExecuteSql("Select * from " + Tablename + " where IDUnit = \"" + Enum.GetName(typeof(ParameterValueType), unit) + "\" order by ordernummer");
        }

        /// <summary>
        /// Chooses the filter from the device kind. group is only read for Device.Diagnose, and a
        /// Device value without a case below runs no query.
        /// </summary>
        public DMParameter(DataBase dbQuery, Device device, int group = 0) :
            base(dbQuery)
        {
            init();
            switch (device)
            {
                // Selects parameters whose luacontrol flag column holds "1", quoted to suit the
                // database type.
                case Device.Lua:
                    if (Dbase.dataBaseType == DataBaseType.MSACCESS)
                        ExecuteSql("Select * from " + Tablename + " where luacontrol = '1' order by ordernummer");
                    else
                        ExecuteSql("Select * from " + Tablename + " where luacontrol = \"1\" order by ordernummer");
                    break;
                // Selects parameters flagged as implemented. This literal is written with double
                // quotes for every database type.
                case Device.Implemented:
                    ExecuteSql("Select * from " + Tablename + " where spnimplemented = \"1\" order by ordernummer");
                    break;
                 // Selects the parameters whose id appears as IDParameter in dbmodbusfunction. A
                 // link blanked by DeleteFromAllTables no longer matches.
                 case Device.Modbus:
                    ExecuteSql("Select * from " + Tablename + " where id in (select IDParameter from dbmodbusfunction) order by ordernummer");
                    break;
               // Same subquery pattern against dbpowersupply.
               case Device.Power:
                    ExecuteSql("Select * from " + Tablename + " where id in (select IDParameter from dbpowersupply) order by ordernummer");
                    break;
               // Same subquery pattern against dblabjackport.
               case Device.IODevice:
                    ExecuteSql("Select * from " + Tablename + " where id in (select IDParameter from dblabjackport) order by ordernummer");
                    break;
               // Canbus_in and CanBus_out run the same query, so both return every parameter
               // referenced from dbcanlibrec.
               case Device.Canbus_in:
                    ExecuteSql("Select * from " + Tablename + " where id in (select IDParameter from dbcanlibrec) order by ordernummer");
                    break;
               case Device.CanBus_out:
                    ExecuteSql("Select * from " + Tablename + " where id in (select IDParameter from dbcanlibrec) order by ordernummer");
                    break;
               // With group 0 every diagnose parameter is returned, meaning any DiagModuleNumber
               // other than 0, sorted by ordernummer. Otherwise only that module's rows are
               // returned, sorted by BlockNumber and then BlockParamNumber; group 3 gives where
               // DiagModuleNumber = 3.
               case Device.Diagnose:
                    if (group == 0)
                        ExecuteSql("Select * from " + Tablename + " where DiagModuleNumber <> 0 order by ordernummer");
                    else
                        ExecuteSql("Select * from " + Tablename + " where DiagModuleNumber = " + group.ToString() + " order by BlockNumber, BlockParamNumber");
                    break;
               // Selects parameters whose idunit is the text Command, with the quote style chosen
               // by database type.
               case Device.Command:
                    if (Dbase.dataBaseType == DataBaseType.MSACCESS)
                        ExecuteSql("Select * from " + Tablename + " where idunit = \"Command\" order by ordernummer");
                    else
                        ExecuteSql("Select * from " + Tablename + " where idunit = 'Command' order by ordernummer");
                    break;
                // Selects every row with a non-zero spnnr, sorted by pgn, then spnstartbyte, then
                // spnstartbit.
                case Device.SPN:
                        ExecuteSql("Select * from " + Tablename + " where spnnr <> 0 order by pgn, spnstartbyte, spnstartbit");
                     break;
                    
            }
        }

        /// <summary>
        /// CREATE TABLE IF NOT EXISTS leaves an existing table untouched. A column added to this
        /// statement later will not appear in a table that already exists. Returns ExecuteSql's
        /// result.
        /// </summary>
        public bool CreateTable()
        {
            // Booleans are stored in one-character varchar columns, and numeric values such as
            // Multiplier and the min, max, default and average values in VARCHAR(10). The en-US
            // culture used by the field accessors keeps those strings in one format. ID, a
            // VARCHAR(32), is the primary key.
            string tablestring = "CREATE TABLE IF NOT EXISTS " + Tablename + " (ID VARCHAR(32), Name VARCHAR(255), Eenheid VARCHAR(32), ordernummer int, IDUnit VARCHAR(32), "
                + "Multiplier VARCHAR(10), MaxValue VARCHAR(10), DefaultValue VARCHAR(10), MinValue VARCHAR(10), Average VARCHAR(10), "
                + "X int, Y int, Visual Varchar(1),  Button Varchar(1), Checkbox Varchar(1), Caption Varchar(10), ValueVisible Varchar(1), StayInRange Varchar(1), "
                + "IDType VARCHAR(32),  TimeStamp VARCHAR(25), UpdateTime int, Response Varchar(50), "
                + "TypeResponse int, checkResponse varchar(1),  Responseindex int, ResponseType int, "
                + "BlockNumber int, BlockParamNumber int, DiagModuleNumber int,  "
                + "BlockParamUnit int, BlockParamValueA int, BlockParamValueB int, OpCode VARCHAR(10), Gauge Varchar(1), Discription text, "
                + "spnnr int,  spnStartByte int, spnStartBit int, numberOfBits int, spnOffset VARCHAR(10), spnDatarange Varchar(100), resolution Varchar(50), Transmissionrate text, "
                + " spnImplemented varchar(1), "
                + "Trackbar varchar(1), LuaControl varchar(1), PGN VARCHAR(255), IdMaster VARCHAR(255), " + " PRIMARY KEY (id))";

            return ExecuteSql(tablestring);
        }

        /// <summary>
        /// For each column, GetField looks up the matching BField. A null result skips that block,
        /// so a missing column is simply not filled. pdObject must be a Parameter: with any other
        /// type the as cast yields null and the first property read throws a
        /// NullReferenceException.
        /// </summary>
        public override void PopulateFields(PDBase pdObject)
        {
            BField field = null;

            // The lookup always passes Fieldtype.TEXT, and each block then assigns the column's
            // real FieldType before calling the matching setter.
            field = GetField("OpCode", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "Code";
                field.Report = true;
                field.Displaylength = 13;
                field.FieldType = Fieldtype.TEXT;
                field.setMyStringValue((pdObject as Parameter).OpCode);
            }

            field = GetField("Name", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "Omschrijving";
                field.Report = true;
                field.Displaylength = 24;
                field.FieldLength = 50;
                field.FieldType = Fieldtype.TEXT;
                field.setMyStringValue((pdObject as Parameter).Name);
            }

            field = GetField("Eenheid", Fieldtype.TEXT);
            if (field != null)
            {
                field.Report = true;
                field.FieldType = Fieldtype.TEXT;
                field.setMyStringValue((pdObject as Parameter).Eenheid);
            }

            // ordernummer is looked up as text but shown and stored as a number through
            // setIntValue.
            field = GetField("ordernummer", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "Volgnummer";
                field.FieldType = Fieldtype.NUMERIC;
                field.setIntValue((pdObject as Parameter).Ordernummer);
            }

            field = GetField("BlockNumber", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "Blok";
                field.Report = true;
                field.Displaylength = 4;
                field.FieldType = Fieldtype.NUMERIC;
                field.setIntValue((pdObject as Parameter).BlockNumber);
            }

            field = GetField("BlockParamNumber", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "Nr.";
                field.Report = false;
                field.Displaylength = 2;
                field.FieldType = Fieldtype.NUMERIC;
                field.setIntValue((pdObject as Parameter).BlockParamNumber);
            }

            // Boolean properties are written with setBoolValue onto fields typed BOOLFIELD, which
            // are backed by the one-character columns.
            field = GetField("Visual", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "V";
                field.Report = false;
                field.Displaylength = 2;
                field.FieldType = Fieldtype.BOOLFIELD;
                field.setBoolValue((pdObject as Parameter).Visual);
            }

            field = GetField("Response", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "Val.";
                field.Report = false;
                field.Displaylength = 10;
                field.FieldType = Fieldtype.TEXT;
                field.setMyStringValue((pdObject as Parameter).Response);
            }

            field = GetField("idUnit", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "Type";
                field.Report = true;
                field.Displaylength = 30;
                field.FieldType = Fieldtype.TEXT;
                field.setMyStringValue((pdObject as Parameter).idUnit);
            }


            field = GetField("idType", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "idType";
                field.Report = false;
                field.Displaylength = 32;
                field.FieldType = Fieldtype.COMBOBOX;
                field.setMyStringValue((pdObject as Parameter).idType);
            }

            // Multiplier and the value limits below are written as doubles with "en-US", the same
            // culture PopulateObject passes when reading them back.
            field = GetField("Multiplier", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "Multiplier";
                field.FieldType = Fieldtype.DOUBLE;
                field.setDoubleValue((pdObject as Parameter).Multiplier, "en-US");
            }


            field = GetField("maxValue", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "maxValue";
                field.FieldType = Fieldtype.DOUBLE;
                field.setDoubleValue((pdObject as Parameter).maxValue, "en-US");
            }

            field = GetField("minValue", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "minValue";
                field.FieldType = Fieldtype.DOUBLE;
                field.setDoubleValue((pdObject as Parameter).minValue, "en-US");
            }
            
            field = GetField("Average", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "Average";
                field.FieldType = Fieldtype.DOUBLE;
                field.setDoubleValue((pdObject as Parameter).Average, "en-US");
            }

            field = GetField("DefaultValue", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "DefaultValue";
                field.FieldType = Fieldtype.DOUBLE;
                field.setDoubleValue((pdObject as Parameter).DefaultValue, "en-US");
            }

            field = GetField("Button", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "Button";
                field.FieldType = Fieldtype.BOOLFIELD;
                field.setBoolValue((pdObject as Parameter).Button);
            }

            field = GetField("Checkbox", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "Checkbox";
                field.FieldType = Fieldtype.BOOLFIELD;
                field.setBoolValue((pdObject as Parameter).Checkbox);
            }

            field = GetField("ValueVisible", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "ValueVisible";
                field.FieldType = Fieldtype.BOOLFIELD;
                field.setBoolValue((pdObject as Parameter).ValueVisible);
            }

            field = GetField("StayInRange", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "StayInRange";
                field.FieldType = Fieldtype.BOOLFIELD;
                field.setBoolValue((pdObject as Parameter).StayInRange);
            }

            field = GetField("Caption", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "Caption";
                field.FieldType = Fieldtype.TEXT;
                field.setMyStringValue((pdObject as Parameter).Caption);
            }

            field = GetField("X", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "X";
                field.FieldType = Fieldtype.NUMERIC;
                field.setIntValue((pdObject as Parameter).X);
            }

            field = GetField("Y", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "Y";
                field.FieldType = Fieldtype.NUMERIC;
                field.setIntValue((pdObject as Parameter).Y);
            }


            // UpdateTime is one of the few numeric fields marked for Report.
            field = GetField("UpdateTime", Fieldtype.TEXT);
            if (field != null)
            {
                field.Report = true;
                field.DisplayName = "UpdateTime";
                field.FieldType = Fieldtype.NUMERIC;
                field.setIntValue((pdObject as Parameter).Updatetime);
            }

            // The timestamp is written with the same pattern PopulateObject reads it with. The
            // pattern produces 23 characters (2+1+2+1+4+1+12), which fits the VARCHAR(25)
            // TimeStamp column.
            field = GetField("TimeStamp", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "TimeStamp";
                field.FieldType = Fieldtype.DATETIMEFIELD;
                field.setDateTimeValue((pdObject as Parameter).Timestamp, "dd-MM-yyyy HH.mm.ss.fff");
            }

            field = GetField("checkResponse", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "checkResponse";
                field.FieldType = Fieldtype.BOOLFIELD;
                field.setBoolValue((pdObject as Parameter).checkResponse);
            }

            field = GetField("checkResponse", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "checkResponse";
                field.FieldType = Fieldtype.BOOLFIELD;
                field.setBoolValue((pdObject as Parameter).checkResponse);
            }

 
 
            field = GetField("TypeResponse", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "TypeResponse";
                field.FieldType = Fieldtype.NUMERIC;
                field.setIntValue((pdObject as Parameter).TypeResponse);
            }

            field = GetField("Responseindex", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "Responseindex";
                field.FieldType = Fieldtype.NUMERIC;
                field.setIntValue((pdObject as Parameter).ResponseIndex);
            }

            field = GetField("ResponseType", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "ResponseType";
                field.FieldType = Fieldtype.NUMERIC;
                field.setIntValue((pdObject as Parameter).ResponseType);
            }
            
            field = GetField("TypeResponse", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "TypeResponse";
                field.FieldType = Fieldtype.NUMERIC;
                field.setIntValue((pdObject as Parameter).TypeResponse);
            }
            
            field = GetField("DiagModuleNumber", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "DiagModuleNumber";
                field.FieldType = Fieldtype.NUMERIC;
                field.setIntValue((pdObject as Parameter).DiagModuleNumber);
            }   

            field = GetField("BlockParamUnit", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "BlockParamUnit";
                field.FieldType = Fieldtype.NUMERIC;
                field.setIntValue((pdObject as Parameter).BlockParamUnit);
            }

            field = GetField("BlockParamValueA", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "BlockParamValueA";
                field.FieldType = Fieldtype.NUMERIC;
                field.setIntValue((pdObject as Parameter).BlockParamValueA);
            }

            field = GetField("BlockParamValueB", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "BlockParamValueB";
                field.FieldType = Fieldtype.NUMERIC;
                field.setIntValue((pdObject as Parameter).BlockParamValueB);
            }

            // The Gauge column carries the ShowGraphics flag. Besides the boolean value,
            // DisplayValue is set to the text "Yes" or "No" for display.
            field = GetField("Gauge", Fieldtype.TEXT);
            if (field != null)
            {
                field.Report = true;
                field.DisplayName = "ShowGraphics";
                field.FieldType = Fieldtype.BOOLFIELD;
                field.setBoolValue((pdObject as Parameter).ShowGraphics);
                field.DisplayValue = (pdObject as Parameter).ShowGraphics ? "Yes" : "No";
            }

            field = GetField("discription", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "discription";
                field.FieldLength = 50;
                field.FieldType = Fieldtype.TEXT;
                field.setMyStringValue((pdObject as Parameter).discription);
            }

            field = GetField("spnnr", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "spnnr";
                field.FieldType = Fieldtype.NUMERIC;
                field.setIntValue((pdObject as Parameter).spnnr);
            }

            field = GetField("spnStartByte", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "spnStartByte";
                field.FieldType = Fieldtype.NUMERIC;
                field.setIntValue((pdObject as Parameter).spnStartByte);
            }

            field = GetField("spnStartBit", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "spnStartBit";
                field.FieldType = Fieldtype.NUMERIC;
                field.setIntValue((pdObject as Parameter).spnStartBit);
            }

            // spnOffset is a double written with "en-US", like the other numeric text columns.
            field = GetField("spnOffset", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "spnOffset";
                field.FieldType = Fieldtype.DOUBLE;
                field.setDoubleValue((pdObject as Parameter).spnOffset, "en-US");
            }

            field = GetField("numberOfBits", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "numberOfBits";
                field.FieldType = Fieldtype.NUMERIC;
                field.setIntValue((pdObject as Parameter).numberOfBits);
            }

            field = GetField("spnDatarange", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "spnDatarange";
                field.FieldType = Fieldtype.TEXT;
                field.setMyStringValue((pdObject as Parameter).spnDatarange);
            }

            field = GetField("resolution", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "resolution";
                field.FieldType = Fieldtype.TEXT;
                field.setMyStringValue((pdObject as Parameter).resolution);
            }


            field = GetField("Transmissionrate", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "Transmissionrate";
                field.FieldType = Fieldtype.TEXT;
                field.setMyStringValue((pdObject as Parameter).TransmissionRate);
            }

            field = GetField("spnImplemented", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "spnImplemented";
                field.FieldType = Fieldtype.BOOLFIELD;
                field.setBoolValue((pdObject as Parameter).spnImplemented);
            }


            field = GetField("luaControl", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "luaControl";
                field.FieldType = Fieldtype.BOOLFIELD;
                field.setBoolValue((pdObject as Parameter).luaControl);
            }

            field = GetField("Trackbar", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "Trackbar";
                field.FieldType = Fieldtype.BOOLFIELD;
                field.setBoolValue((pdObject as Parameter).Trackbar);
            }

            field = GetField("PGN", Fieldtype.TEXT);
            if (field != null)
            {
                field.DisplayName = "PGN";
                field.Report = true;
                field.Displaylength = 12;
                field.FieldType = Fieldtype.TEXT;
                field.setMyStringValue((pdObject as Parameter).PGN);
            }

            // The master reference is a COMBOBOX field with HasIndex set. It takes the id of the
            // Master object when one is attached, otherwise the stored IDMaster string if it is
            // not empty, and otherwise an empty string.
            field = GetField("IdMaster", Fieldtype.TEXT);
            if (field != null)
            {
                field.FieldType = Fieldtype.COMBOBOX;
                field.HasIndex = true;
                field.Report = true;
                if ((pdObject as Parameter).Master != null)
                    field.setQuotedStringValue((pdObject as Parameter).Master.Id.strId);
                else
                    if (!string.IsNullOrEmpty((pdObject as Parameter).IDMaster))
                    field.setQuotedStringValue((pdObject as Parameter).IDMaster);
                else
                    field.setMyStringValue("");
            }
        }

        /// <summary>
        /// Reads every field back into the Parameter, using the same cultures and the same date
        /// pattern as PopulateFields. strValue is derived from DefaultValue after that value has
        /// been read. info is built as the PGN text, a space and the Name. intValue is not read
        /// from any field here, so the enum and boolean steps act on the value the Parameter
        /// already holds.
        /// </summary>
        public override void PopulateObject(PDBase pdObject)
        {
            (pdObject as Parameter).OpCode = GetField("OpCode", Fieldtype.TEXT).getStringValue();
            (pdObject as Parameter).Name = GetField("Name", Fieldtype.TEXT).getStringValue();
            (pdObject as Parameter).Eenheid = GetField("Eenheid", Fieldtype.TEXT).getStringValue();
            (pdObject as Parameter).Ordernummer = GetField("ordernummer", Fieldtype.TEXT).getIntValue();
            (pdObject as Parameter).idUnit = GetField("IDUnit", Fieldtype.TEXT).getStringValue();
            (pdObject as Parameter).idType = GetField("IDType", Fieldtype.TEXT).getStringValue();
            (pdObject as Parameter).Multiplier = GetField("Multiplier", Fieldtype.TEXT).getDoubleValue("en-US");
            (pdObject as Parameter).maxValue = GetField("MaxValue", Fieldtype.TEXT).getDoubleValue("en-US");
            (pdObject as Parameter).minValue = GetField("MinValue", Fieldtype.TEXT).getDoubleValue("en-US");
            (pdObject as Parameter).Average = GetField("Average", Fieldtype.TEXT).getDoubleValue("en-US");
            (pdObject as Parameter).DefaultValue = GetField("DefaultValue", Fieldtype.TEXT).getDoubleValue("en-US");
            (pdObject as Parameter).strValue = (pdObject as Parameter).DefaultValue.ToString(culture);
            // For an enum unit, FindTable is called with the current intValue.
            if ((pdObject as Parameter).idUnit == "enum")
            {
                (pdObject as Parameter).FindTable((pdObject as Parameter).intValue);
            }
            // blnValue is true only when intValue is exactly 1; 0 or 2 both give false.
            if ((pdObject as Parameter).idUnit == "boolean")
            {
                (pdObject as Parameter).blnValue = (pdObject as Parameter).intValue == 1 ? true : false;
            }
            (pdObject as Parameter).X = GetField("X", Fieldtype.TEXT).getIntValue();
            (pdObject as Parameter).Y = GetField("Y", Fieldtype.TEXT).getIntValue();
            (pdObject as Parameter).Visual = GetField("Visual", Fieldtype.TEXT).getBoolValue();
            (pdObject as Parameter).Button = GetField("Button", Fieldtype.TEXT).getBoolValue();
            (pdObject as Parameter).Checkbox = GetField("Checkbox", Fieldtype.TEXT).getBoolValue();
            (pdObject as Parameter).ValueVisible = GetField("ValueVisible", Fieldtype.TEXT).getBoolValue();
            (pdObject as Parameter).StayInRange = GetField("StayInRange", Fieldtype.TEXT).getBoolValue();
            (pdObject as Parameter).Caption = GetField("Caption", Fieldtype.TEXT).getStringValue();
            (pdObject as Parameter).Updatetime = GetField("UpdateTime", Fieldtype.TEXT).getIntValue();
            (pdObject as Parameter).Timestamp = GetField("TimeStamp", Fieldtype.TEXT).getDateTimeValue("dd-MM-yyyy HH.mm.ss.fff");
            (pdObject as Parameter).Response = GetField("Response", Fieldtype.TEXT).getStringValue();
            (pdObject as Parameter).TypeResponse = GetField("TypeResponse", Fieldtype.TEXT).getIntValue();
            (pdObject as Parameter).ResponseIndex = GetField("Responseindex", Fieldtype.TEXT).getIntValue();
            (pdObject as Parameter).ResponseType = GetField("ResponseType", Fieldtype.TEXT).getIntValue();
            (pdObject as Parameter).checkResponse = GetField("checkResponse", Fieldtype.TEXT).getBoolValue();
            (pdObject as Parameter).DiagModuleNumber = GetField("DiagModuleNumber", Fieldtype.TEXT).getIntValue();
            (pdObject as Parameter).BlockNumber = GetField("BlockNumber", Fieldtype.TEXT).getIntValue();
            (pdObject as Parameter).BlockParamNumber = GetField("BlockParamNumber", Fieldtype.TEXT).getIntValue();
            (pdObject as Parameter).BlockParamUnit = GetField("BlockParamUnit", Fieldtype.TEXT).getIntValue();
            (pdObject as Parameter).BlockParamValueA = GetField("BlockParamValueA", Fieldtype.TEXT).getIntValue();
            (pdObject as Parameter).BlockParamValueB = GetField("BlockParamValueB", Fieldtype.TEXT).getIntValue();
            (pdObject as Parameter).ShowGraphics = GetField("Gauge", Fieldtype.TEXT).getBoolValue();
            (pdObject as Parameter).discription = GetField("discription", Fieldtype.TEXT).getStringValue();
            (pdObject as Parameter).spnnr = GetField("spnnr", Fieldtype.TEXT).getIntValue();
            (pdObject as Parameter).spnStartByte = GetField("spnStartByte", Fieldtype.TEXT).getIntValue();
            (pdObject as Parameter).spnStartBit = GetField("spnStartBit", Fieldtype.TEXT).getIntValue();
            (pdObject as Parameter).spnOffset = GetField("spnOffset", Fieldtype.TEXT).getDoubleValue("en-US");
            (pdObject as Parameter).numberOfBits = GetField("numberOfBits", Fieldtype.TEXT).getIntValue();
            (pdObject as Parameter).spnDatarange = GetField("spnDatarange", Fieldtype.TEXT).getStringValue();
            (pdObject as Parameter).resolution = GetField("resolution", Fieldtype.TEXT).getStringValue();
            (pdObject as Parameter).TransmissionRate = GetField("Transmissionrate", Fieldtype.TEXT).getStringValue();
            (pdObject as Parameter).spnImplemented = GetField("spnImplemented", Fieldtype.TEXT).getBoolValue();
            (pdObject as Parameter).luaControl = GetField("luaControl", Fieldtype.TEXT).getBoolValue();
            (pdObject as Parameter).Trackbar = GetField("Trackbar", Fieldtype.TEXT).getBoolValue();
            (pdObject as Parameter).info = GetField("PGN", Fieldtype.TEXT).getStringValue() + " " + GetField("Name", Fieldtype.TEXT).getStringValue();
            (pdObject as Parameter).PGN = GetField("PGN", Fieldtype.TEXT).getStringValue();
            (pdObject as Parameter).IDMaster = GetField("IdMaster", Fieldtype.TEXT).getStringValue();

        }

        /// <summary>
        /// Cleans up rows in other tables that point at this parameter's id before that id goes
        /// away. This method itself does not delete the dbparameter row.
        /// </summary>
        public override bool DeleteFromAllTables(PDBase ObjectToDelete)
        {
            // Rows that belong only to the parameter are deleted: here, and in DBEnumTable and
            // dbParameterControl further down.
            ExecuteSql("delete from DBListField where idParameter = " + ObjectToDelete.Id.Id);
            // In the device tables the row is kept and only its idParameter is set to an empty
            // string. After that, the Device subqueries in the constructor no longer return this
            // parameter.
            ExecuteSql("update dbCanLibRec set idParameter = '' where idParameter = " + ObjectToDelete.Id.Id);
            ExecuteSql("update dbLabjackport set idParameter = '' where idParameter = " + ObjectToDelete.Id.Id);
            ExecuteSql("update DBPowerSupply set idParameter = '' where idParameter = " + ObjectToDelete.Id.Id);
            ExecuteSql("update DBModbusFunction set idParameter = '' where idParameter = " + ObjectToDelete.Id.Id);
            ExecuteSql("delete from DBEnumTable where idParameter = " + ObjectToDelete.Id.Id);
            ExecuteSql("delete from dbParameterControl where idParameter = " + ObjectToDelete.Id.Id);
            // The results of the ExecuteSql calls above are not checked, so this method reports
            // true in every case.
            return true;
        }

    }
}
