/*
 * Maps ParameterComponent objects, a needle-and-scale display control with colours, angles,
 * divisions, value limits and a position, to and from rows of the dbparametercontrol table. Each
 * querying constructor calls init and then runs a SELECT through the base ExecuteSql: one row by
 * id, the whole table, or the rows linked to a parameter. PopulateFields copies an object's
 * properties into the base class's BField values, turning colours into hex text, limits into en-US
 * doubles and flags into booleans. PopulateObject reads the same fields back into the object.
 * CreateTable defines the columns, and DeleteFromAllTables returns false without running any SQL.
 */
using System;

using Base;
using System.Drawing;

namespace Diagnose
{
    /// <summary>
    /// Relies on DMBase for ExecuteSql, GetField and Dbase; this class supplies the table name, the
    /// query strings and the handling of each column.
    /// </summary>
    public class DMParameterComponent : Base.DMBase
    {
        #region Private Stuff

        /// <summary>
        /// Writes "#RRGGBB" and drops alpha, so a colour with transparency is stored opaque; red
        /// 255, green 0, blue 16 gives "#FF0010", which fits the varchar(7) colour columns.
        /// </summary>
        static string HexConverter(Color c)
        {
            // X2 pads each channel to two upper-case hex digits, so a channel of 5 becomes 05 and
            // the result is always seven characters long.
            return "#" + c.R.ToString("X2") + c.G.ToString("X2") + c.B.ToString("X2");
        }
        #endregion

#region implementations

        /// <summary>
        /// The constructors that run queries call init first, so the table name is set before the
        /// SQL string is built.
        /// </summary>
        protected override void init()
        {
            // The casts in PopulateFields and PopulateObject assume this same type, so a different
            // PDBase passed to them fails at the cast.
            PDObject = typeof(ParameterComponent);
            // All three query constructors and CreateTable build their SQL from Tablename, so
            // changing this string moves every one of them to another table at once.
            Tablename = "dbparametercontrol";
        }

#endregion

        /// <summary>
        /// Does not call init itself; PDObject and Tablename then depend on what the base
        /// constructor does.
        /// </summary>
        public DMParameterComponent(DataBase dbase, bool lijst)
        : base (dbase, lijst, null, null)
        {
        }

        /// <summary>
        /// Passes false for lijst and null for the last two base arguments, as the parameter-based
        /// constructor does.
        /// </summary>
        public DMParameterComponent(DataBase dbQuery, ParameterComponent Controldim)
            : base(dbQuery, false, null, null)
        {
            // Running init here, after the base constructor, overwrites any PDObject and Tablename
            // values that were present when the base constructor finished.
            init();
            // With a null component or a null id, every row of the table is selected instead of a
            // single one.
            if ((Controldim != null) && (!Controldim.Id.nullid()))
            {
                // This assignment changes the caller's component, not a copy, and it happens
                // before Id.Id is read into the query string.
                Controldim.Id.dbaseType = Dbase.dataBaseType;
                // The id is joined into the SQL without quotes or parameters, so its text goes
                // straight into the statement.
                ExecuteSql("Select * from " + Tablename + " where ID = " + Controldim.Id.Id);
            }
            else
            {
                // A component that exists but has a null id also takes this branch, so asking for
                // it loads the full table rather than no rows.
                ExecuteSql("Select * from " + Tablename);
            }
        }

        /// <summary>
        /// pm must not be null; the result is every control row linked to that parameter.
        /// </summary>
        public DMParameterComponent(DataBase dbQuery, Parameter pm)
            : base(dbQuery, false, null, null)
        {
            init();
            // Unlike the id constructor, this one does not set dbaseType on pm.Id, so Id.Id is
            // read with whatever database type that id already holds.
            ExecuteSql("Select * from " + Tablename + " where IDParameter = " + pm.Id.Id);
        }

        /// <summary>
        /// Returns the result of ExecuteSql; an existing table is left as it is, so columns added
        /// here do not reach tables created earlier.
        /// </summary>
        public bool CreateTable()
        {
            // The initial false is always overwritten by the ExecuteSql result below; it is never
            // returned as is.
            bool rv = false;

            // There is no ControlHeight column, although PopulateFields and PopulateObject both
            // read and write a field with that name.
            string sql = "CREATE TABLE IF NOT EXISTS " + this.Tablename +
                                          " (ID VARCHAR(32), " +
                                              "NAME VARCHAR(32), " +
                                              "IDPARAMETER VARCHAR(32), " +
                                              "IDCONTROL VARCHAR(32), " +
                                              "NeedleBackColor varchar(7), " +
                                              "NeedleColor int, " +
                                              "NeedleType int, " +
                                              "NeedleSize int, " +
                                              "ControlBackColor varchar(7), " +
                                              " ControlRimColor varchar(7), " +
                                              "ControlDigitsColor varchar(7), " +
                                              "ControlScaleColor varchar(7), " +
                                              "ControlScaleNumbersColor varchar(7), " +
                                              "ControlScaleRulerColor varchar(7), " +
                                              " ControlPreRangeColor varchar(7), " +
                                              "ControlPostRangeColor varchar(7), " +
                                              "ControlSize int, " +
                                              "ControlFromAngle int, " +
                                              "ControlToAngle int, " +
                                              "ControlNumberOfDiv int, " +
                                              "ControlNumberOfSubDiv int, " +
                                              " ControlShowdigits varchar(1), " +
                                              "ControlScaleTransparent varchar(1), " +
                                              "ControlDefaultScale varchar(1), " +
                                              "IDUnit VARCHAR(32), " +
                                              "MaxValue VARCHAR(10), " +
                                              "DefaultValue VARCHAR(10), " +
                                              "MinValue VARCHAR(10), " +
                                              " GreenMax VARCHAR(10), " +
                                              "GreenMin VARCHAR(10), " +
                                              "ScriptFileName text, " +
                                              "X int, " +
                                              "Y int, " +
                                              "GlossinessAlpha int, " +
                                              "EnumIndex int, " +
                                              "PRIMARY KEY (id))";

            // Colours are stored as varchar(7) text, the three flags as varchar(1), and the limits
            // and default as VARCHAR(10) text rather than a numeric type; ID is the primary key,
            // so the database rejects a second row with the same id.
            rv = ExecuteSql(sql);
            // The value is whatever ExecuteSql reports, and CREATE TABLE IF NOT EXISTS on an
            // existing table normally succeeds, so true does not show that a new table was made.
            return rv;
        }

        /// <summary>
        /// Each field is filled only when GetField finds it; a missing column is skipped without an
        /// error.
        /// </summary>
        public override void PopulateFields(PDBase pdObject)
        {
            // iedere inherited class moet deze methode overriden

            BField f = null;

            // Every GetField call passes Fieldtype.Char and -1 whatever the column holds; the real
            // type is then set on the returned field before the value is written.
            f = GetField("Name", Fieldtype.Char, -1);
            if (f != null)
            {
                f.DisplayName = "Name";
                // Report and Displaylength are set only for Name, idUnit and ScriptFileName, the
                // three plain text columns in this method, each with a length of 30.
                f.Report = true;
                f.Displaylength = 30;
                f.FieldType = Fieldtype.Char;
                // Plain text goes through setMyStringValue, while the two link ids further down
                // use setQuotedStringValue with the QuotedString type.
                f.setMyStringValue(((ParameterComponent)pdObject).Name);
            }


            f = GetField("NeedleBackColor", Fieldtype.Char, -1);
            if (f != null)
            {
                f.DisplayName = "NeedleBackColor";
                // The field is fetched as Char and then switched to Hex, so the colour is stored
                // as its "#RRGGBB" text.
                f.FieldType = Fieldtype.Hex;
                // setColorValue receives text, not a Color, because the value passes through
                // HexConverter first; PopulateObject turns it back into a Color with
                // getColorValue.
                f.setColorValue(HexConverter(((ParameterComponent)pdObject).NeedleBackColor));
            }

            f = GetField("ControlBackColor", Fieldtype.Char, -1);
            if (f != null)
            {
                f.DisplayName = "ControlBackColor";
                f.FieldType = Fieldtype.Hex;
                f.setColorValue(HexConverter(((ParameterComponent)pdObject).ControlBackColor));
            }

            f = GetField("ControlRimColor", Fieldtype.Char, -1);
            if (f != null)
            {
                f.DisplayName = "ControlRimColor";
                f.FieldType = Fieldtype.Hex;
                f.setColorValue(HexConverter(((ParameterComponent)pdObject).ControlRimColor));
            }

            f = GetField("ControlDigitsColor", Fieldtype.Char, -1);
            if (f != null)
            {
                f.DisplayName = "ControlDigitsColor";
                f.FieldType = Fieldtype.Hex;
                f.setColorValue(HexConverter(((ParameterComponent)pdObject).ControlDigitsColor));
            }


            f = GetField("ControlScaleColor", Fieldtype.Char, -1);
            if (f != null)
            {
                f.DisplayName = "ControlScaleColor";
                f.FieldType = Fieldtype.Hex;
                f.setColorValue(HexConverter(((ParameterComponent)pdObject).ControlScaleColor));
            }

            f = GetField("ControlScaleNumbersColor", Fieldtype.Char, -1);
            if (f != null)
            {
                f.DisplayName = "ControlScaleNumbersColor";
                f.FieldType = Fieldtype.Hex;
                f.setColorValue(HexConverter(((ParameterComponent)pdObject).ControlScaleNumbersColor));
            }

            f = GetField("ControlScaleRulerColor", Fieldtype.Char, -1);
            if (f != null)
            {
                f.DisplayName = "ControlScaleRulerColor";
                f.FieldType = Fieldtype.Hex;
                f.setColorValue(HexConverter(((ParameterComponent)pdObject).ControlScaleRulerColor));
            }

            f = GetField("ControlPreRangeColor", Fieldtype.Char, -1);
            if (f != null)
            {
                f.DisplayName = "ControlPreRangeColor";
                f.FieldType = Fieldtype.Hex;
                f.setColorValue(HexConverter(((ParameterComponent)pdObject).ControlPreRangeColor));
            }

            // This is the last of nine colour blocks, and all of them follow one pattern: fetch as
            // Char, switch to Hex, write the hex text from HexConverter.
            f = GetField("ControlPostRangeColor", Fieldtype.Char, -1);
            if (f != null)
            {
                f.DisplayName = "ControlPostRangeColor";
                f.FieldType = Fieldtype.Hex;
                f.setColorValue(HexConverter(((ParameterComponent)pdObject).ControlPostRangeColor));
            }

            // No ControlHeight column exists in CreateTable, so this block only runs if GetField
            // returns a field for a name outside that table.
            f = GetField("ControlHeight", Fieldtype.Char, -1);
            if (f != null)
            {
                f.DisplayName = "ControlHeight";
                f.FieldType = Fieldtype.Decimal;
                // Stores the scaled value from the getter; reading it back divides by YRes again,
                // so it only round-trips when YRes stays the same.
                f.setIntValue(((ParameterComponent)pdObject).ControlHeight);
            }

            f = GetField("ControlSize", Fieldtype.Char, -1);
            if (f != null)
            {
                f.DisplayName = "ControlSize";
                f.FieldType = Fieldtype.Decimal;
                // Stores the scaled value, ControlSize times XRes, truncated.
                f.setIntValue(((ParameterComponent)pdObject).ControlSize);
            }

            // The angles are written exactly as given, with no scaling and no check on how From
            // and To compare.
            f = GetField("ControlFromAngle", Fieldtype.Char, -1);
            if (f != null)
            {
                f.DisplayName = "ControlFromAngle";
                f.FieldType = Fieldtype.Decimal;
                f.setIntValue(((ParameterComponent)pdObject).ControlFromAngle);
            }


            f = GetField("ControlToAngle", Fieldtype.Char, -1);
            if (f != null)
            {
                f.DisplayName = "ControlToAngle";
                f.FieldType = Fieldtype.Decimal;
                f.setIntValue(((ParameterComponent)pdObject).ControlToAngle);
            }


            // The division counts are stored as whole numbers in int columns; zero or negative
            // counts are written unchanged.
            f = GetField("ControlNumberOfDiv", Fieldtype.Char, -1);
            if (f != null)
            {
                f.DisplayName = "ControlNumberOfDiv";
                f.FieldType = Fieldtype.Decimal;
                f.setIntValue(((ParameterComponent)pdObject).ControlNumberOfDiv);
            }


            f = GetField("ControlNumberOfSubDiv", Fieldtype.Char, -1);
            if (f != null)
            {
                f.DisplayName = "ControlNumberOfSubDiv";
                f.FieldType = Fieldtype.Decimal;
                f.setIntValue(((ParameterComponent)pdObject).ControlNumberOfSubDiv);
            }

            // NeedleColor goes to an int column through setIntValue, not to hex text like the nine
            // colour fields above.
            f = GetField("NeedleColor", Fieldtype.Char, -1);
            if (f != null)
            {
                f.DisplayName = "NeedleColor";
                f.FieldType = Fieldtype.Decimal;
                f.setIntValue(((ParameterComponent)pdObject).NeedleColor);
            }

            f = GetField("NeedleType", Fieldtype.Char, -1);
            if (f != null)
            {
                f.DisplayName = "NeedleType";
                f.FieldType = Fieldtype.Decimal;
                f.setIntValue(((ParameterComponent)pdObject).NeedleType);
            }

            f = GetField("NeedleSize", Fieldtype.Char, -1);
            if (f != null)
            {
                f.DisplayName = "NeedleSize";
                f.FieldType = Fieldtype.Decimal;
                f.setIntValue(((ParameterComponent)pdObject).NeedleSize);
            }

            // The three flags use setBoolValue into varchar(1) columns, and BField decides how
            // true and false are written as that single character.
            f = GetField("ControlShowdigits", Fieldtype.Char, -1);
            if (f != null)
            {
                f.DisplayName = "ControlShowdigits";
                f.FieldType = Fieldtype.Boolean;
                f.setBoolValue(((ParameterComponent)pdObject).ControlShowdigits);
            }

            f = GetField("ControlScaleTransparent", Fieldtype.Char, -1);
            if (f != null)
            {
                f.DisplayName = "ControlScaleTransparent";
                f.FieldType = Fieldtype.Boolean;
                f.setBoolValue(((ParameterComponent)pdObject).ControlScaleTransparent);
            }

            f = GetField("ControlDefaultScale", Fieldtype.Char, -1);
            if (f != null)
            {
                f.DisplayName = "ControlDefaultScale";
                f.FieldType = Fieldtype.Boolean;
                f.setBoolValue(((ParameterComponent)pdObject).ControlDefaultScale);
            }

            // The field name must match the column IDPARAMETER that the constructor query filters
            // on.
            f = GetField("IDParameter", Fieldtype.Char, -1);
            if (f != null)
            {
                f.DisplayName = "IDParameter";
                // Both link ids use the QuotedString type, the only two fields in this method that
                // do.
                f.FieldType = Fieldtype.QuotedString;
                f.setQuotedStringValue(((ParameterComponent)pdObject).ParameterId);
            }

            // The property is named IdControl but the table column is IDCONTROL; whether they
            // match depends on how GetField compares names.
            f = GetField("IdControl", Fieldtype.Char, -1);
            if (f != null)
            {
                f.DisplayName = "IdControl";
                f.FieldType = Fieldtype.QuotedString;
                f.setQuotedStringValue(((ParameterComponent)pdObject).ControlId);
            }

            // PopulateObject reads this column back as IDUnit, so the two spellings differ only in
            // letter case.
            f = GetField("idUnit", Fieldtype.Char, -1);
            if (f != null)
            {
                f.DisplayName = "idUnit";
                f.Report = true;
                f.Displaylength = 30;
                f.FieldType = Fieldtype.Char;
                f.setMyStringValue(((ParameterComponent)pdObject).idUnit);
            }


            // Written with en-US format so the stored text reads back the same whatever culture
            // the machine uses.
            f = GetField("maxValue", Fieldtype.Char, -1);
            if (f != null)
            {
                f.DisplayName = "maxValue";
                f.FieldType = Fieldtype.Double;
                f.setDoubleValue(((ParameterComponent)pdObject).maxValue, "en-US");
            }

            f = GetField("minValue", Fieldtype.Char, -1);
            if (f != null)
            {
                f.DisplayName = "minValue";
                f.FieldType = Fieldtype.Double;
                f.setDoubleValue(((ParameterComponent)pdObject).minValue, "en-US");
            }

            

            // greenMax and greenMin are written as given; nothing here checks their order, or that
            // they lie between minValue and maxValue.
            f = GetField("greenMax", Fieldtype.Char, -1);
            if (f != null)
            {
                f.DisplayName = "greenMax";
                f.FieldType = Fieldtype.Double;
                f.setDoubleValue(((ParameterComponent)pdObject).greenMax, "en-US");
            }

            f = GetField("greenMin", Fieldtype.Char, -1);
            if (f != null)
            {
                f.DisplayName = "greenMin";
                f.FieldType = Fieldtype.Double;
                f.setDoubleValue(((ParameterComponent)pdObject).greenMin, "en-US");
            }

            // With en-US the value 2.5 is written as "2.5", never as "2,5", even on a machine
            // whose culture uses a decimal comma.
            f = GetField("DefaultValue", Fieldtype.Char, -1);
            if (f != null)
            {
                f.DisplayName = "DefaultValue";
                f.FieldType = Fieldtype.Double;
                f.setDoubleValue(((ParameterComponent)pdObject).DefaultValue, "en-US");
            }

            f = GetField("X", Fieldtype.Char, -1);
            if (f != null)
            {
                f.DisplayName = "X";
                f.FieldType = Fieldtype.Decimal;
                // Stores the scaled X from the getter, so changing XRes between save and load
                // moves the control.
                f.setIntValue(((ParameterComponent)pdObject).X);
            }

            f = GetField("Y", Fieldtype.Char, -1);
            if (f != null)
            {
                f.DisplayName = "Y";
                f.FieldType = Fieldtype.Decimal;
                f.setIntValue(((ParameterComponent)pdObject).Y);
            }

            // GlossinessAlpha is written as a plain int; nothing here limits it to the 0 to 255
            // range of a colour's alpha.
            f = GetField("GlossinessAlpha", Fieldtype.Char, -1);
            if (f != null)
            {
                f.DisplayName = "GlossinessAlpha";
                f.FieldType = Fieldtype.Decimal;
                f.setIntValue(((ParameterComponent)pdObject).GlossinessAlpha);
            }

            // The column type is text, so the Displaylength of 30 only sets how the name is shown,
            // not how much can be stored.
            f = GetField("ScriptFileName", Fieldtype.Char, -1);
            if (f != null)
            {
                f.DisplayName = "ScriptFileName";
                f.Report = true;
                f.Displaylength = 30;
                f.FieldType = Fieldtype.Char;
                f.setMyStringValue(((ParameterComponent)pdObject).ScriptFileName);
            }

            // EnumIndex is written as an int and read back with getIntValue in PopulateObject,
            // with no range check either way.
            f = GetField("EnumIndex", Fieldtype.Char, -1);
            if (f != null)
            {
                f.DisplayName = "EnumIndex";
                f.FieldType = Fieldtype.Decimal;
                f.setIntValue(((ParameterComponent)pdObject).EnumIndex);
            }
        }

        /// <summary>
        /// Unlike PopulateFields, no null checks are done here, so a field that GetField does not
        /// find makes the load fail.
        /// </summary>
        public override void PopulateObject(PDBase pdObject)
        {
            // Iedere database klase die van DBFieldsclass overerft moet deze methode implementeren
            // De database velden worden gebruikt om een Object te vullen.

            // 1. fill the PD Object manually from database fields
            ((ParameterComponent)pdObject).Name = GetField("Name", Fieldtype.Char, -1).getStringValue();

            ((ParameterComponent)pdObject).NeedleBackColor = (GetField("NeedleBackColor", Fieldtype.Char, -1) as BField).getColorValue();
            ((ParameterComponent)pdObject).ControlBackColor = (GetField("ControlBackColor", Fieldtype.Char, -1) as BField).getColorValue();
            ((ParameterComponent)pdObject).ControlRimColor = (GetField("ControlRimColor", Fieldtype.Char, -1) as BField).getColorValue();
            ((ParameterComponent)pdObject).ControlDigitsColor = (GetField("ControlDigitsColor", Fieldtype.Char, -1) as BField).getColorValue();
            ((ParameterComponent)pdObject).ControlScaleColor = (GetField("ControlScaleColor", Fieldtype.Char, -1) as BField).getColorValue();
            ((ParameterComponent)pdObject).ControlScaleNumbersColor = (GetField("ControlScaleNumbersColor", Fieldtype.Char, -1) as BField).getColorValue();
            ((ParameterComponent)pdObject).ControlScaleRulerColor = (GetField("ControlScaleRulerColor", Fieldtype.Char, -1) as BField).getColorValue();
            ((ParameterComponent)pdObject).ControlPreRangeColor = (GetField("ControlPreRangeColor", Fieldtype.Char, -1) as BField).getColorValue();
            ((ParameterComponent)pdObject).ControlPostRangeColor = (GetField("ControlPostRangeColor", Fieldtype.Char, -1) as BField).getColorValue();
            ((ParameterComponent)pdObject).ControlSize = GetField("ControlSize", Fieldtype.Char, -1).getIntValue();
            ((ParameterComponent)pdObject).ControlHeight = GetField("ControlHeight", Fieldtype.Char, -1).getIntValue();
            ((ParameterComponent)pdObject).ControlFromAngle = GetField("ControlFromAngle", Fieldtype.Char, -1).getIntValue();
            ((ParameterComponent)pdObject).ControlToAngle = GetField("ControlToAngle", Fieldtype.Char, -1).getIntValue();
            ((ParameterComponent)pdObject).ControlNumberOfDiv = GetField("ControlNumberOfDiv", Fieldtype.Char, -1).getIntValue();
            ((ParameterComponent)pdObject).ControlNumberOfSubDiv = GetField("ControlNumberOfSubDiv", Fieldtype.Char, -1).getIntValue();
            ((ParameterComponent)pdObject).NeedleColor = GetField("NeedleColor", Fieldtype.Char, -1).getIntValue();
            ((ParameterComponent)pdObject).NeedleType = GetField("NeedleType", Fieldtype.Char, -1).getIntValue();
            ((ParameterComponent)pdObject).NeedleSize = GetField("NeedleSize", Fieldtype.Char, -1).getIntValue();
            ((ParameterComponent)pdObject).ControlShowdigits = GetField("ControlShowdigits", Fieldtype.Char, -1).getBoolValue();
            ((ParameterComponent)pdObject).ControlScaleTransparent = GetField("ControlScaleTransparent", Fieldtype.Char, -1).getBoolValue();
            ((ParameterComponent)pdObject).ControlDefaultScale = GetField("ControlDefaultScale", Fieldtype.Char, -1).getBoolValue();
            ((ParameterComponent)pdObject).ParameterId = GetField("IDParameter", Fieldtype.Char, -1).getStringValue();
            ((ParameterComponent)pdObject).ControlId = GetField("IdControl", Fieldtype.Char, -1).getStringValue();
            ((ParameterComponent)pdObject).idUnit = GetField("IDUnit", Fieldtype.Char, -1).getStringValue();
            ((ParameterComponent)pdObject).maxValue = GetField("MaxValue", Fieldtype.Char, -1).getDoubleValue("en-US");
            ((ParameterComponent)pdObject).minValue = GetField("MinValue", Fieldtype.Char, -1).getDoubleValue("en-US");
            ((ParameterComponent)pdObject).greenMax = GetField("greenMax", Fieldtype.Char, -1).getDoubleValue("en-US");
            ((ParameterComponent)pdObject).greenMin = GetField("greenMin", Fieldtype.Char, -1).getDoubleValue("en-US");
            ((ParameterComponent)pdObject).DefaultValue = GetField("DefaultValue", Fieldtype.Char, -1).getDoubleValue("en-US");
            ((ParameterComponent)pdObject).X = GetField("X", Fieldtype.Char, -1).getIntValue();
            ((ParameterComponent)pdObject).Y = GetField("Y", Fieldtype.Char, -1).getIntValue();
            ((ParameterComponent)pdObject).GlossinessAlpha = GetField("GlossinessAlpha", Fieldtype.Char, -1).getIntValue();
            ((ParameterComponent)pdObject).ScriptFileName = GetField("ScriptFileName", Fieldtype.Char, -1).getStringValue();
            ((ParameterComponent)pdObject).EnumIndex = GetField("EnumIndex", Fieldtype.Char, -1).getIntValue();
        }
        /// <summary>
        /// The method runs no SQL and always returns false, so calling it through this mapping
        /// removes no rows from any table.
        /// </summary>
        public override bool DeleteFromAllTables(PDBase ObjectToDelete)
        {
            return false;
        }
    }
}
