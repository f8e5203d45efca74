/*
 * Maps TurboTester bench objects to the dbturbotester table through the DMBase field machinery.
 * Each constructor calls init first so that Tablename is set before any SQL text is built. The
 * two-argument constructor then selects either one bench by its id or the whole table. CreateTable
 * issues the schema. PopulateFields copies a TurboTester into the named fields with their report
 * and display settings. PopulateObject reads the same fields back into the object, so both methods
 * rely on the same TurboTester column-name constants. DeleteFromAllTables does not delete here and
 * reports false.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Base;

namespace TurboActObjects
{
    /// <summary>
    /// Data mapper for the bench table.
    /// </summary>
    public class DMTurboTester : DMBase
    {
        /// <summary>
        /// Sets the only table name this mapper uses; every statement below concatenates it, so it
        /// must be set before any query string is built.
        /// </summary>
        protected override void init()
        {
            Tablename = "dbturbotester";
        }

        /// <summary>
        /// This constructor runs no select of its own; it only fixes the table name for later
        /// calls.
        /// </summary>
        public DMTurboTester(DataBase dbQuery) : base(dbQuery)
        {
            init();
        }

        /// <summary>
        /// Unlike DMTurboData, there is no null-id check, so a bench with an empty id yields a
        /// query with no value after the equals sign.
        /// </summary>
        public DMTurboTester(DataBase dbQuery, TurboTester turboData) : base(dbQuery)
        {
            // The select below is built from Tablename, so init has to come first or the statement
            // would name no table.
            init();
            // A null bench does not select nothing: it falls back to loading every row of the
            // table.
            if (turboData != null)
            {
                // ID is the primary key column in CreateTable, so this select returns at most one
                // bench.
                ExecuteSql("Select * from " + Tablename + " where ID = " + turboData.Id.Id);
            }
            else
            {
                ExecuteSql("Select * from " + Tablename);
            }
        }

        /// <summary>
        /// Because of IF NOT EXISTS, running this on a table that already exists changes nothing,
        /// even when that table's columns differ from the list here; the return value is whatever
        /// ExecuteSql reports for the statement.
        /// </summary>
        public bool CreateTable()
        {
            // The bench columns mapped below, beside the measurement columns DutyCycle, Torque,
            // ClockWise and priority that the schema has always held.
            String stringQuery = "CREATE TABLE IF NOT EXISTS " + Tablename + "(" + "Id" + " VARCHAR (32), " +
                                                                                "Angle VARCHAR (20) NULL, " +
                                                                                "Name VARCHAR (255), Location VARCHAR (255), SerialNumber VARCHAR (255), " +
                                                                                "UnitTest VARCHAR (1), ProductionTest VARCHAR (1), CustomerTest VARCHAR (1), PrintReportDirect VARCHAR (1), " +
                                                                                "LasttestNumber int, CANDevice VARCHAR (255), CANbusSpeed int, CANDevice2 VARCHAR (255), CANbusSpeed2 int, " +
                                                                                "SizeX int, SizeY int, LocationX int, LocationY int, LuaInitScript VARCHAR (255), WindowState int, Language VARCHAR (1), " +
                                                                                "DutyCycle VARCHAR (20), " +
                                                                                "Torque VARCHAR (20), " +
                                                                                "ClockWise VARCHAR (1), " +
                                                                                "priority int, " +
                                                                                "PRIMARY KEY (id))";
            return ExecuteSql(stringQuery);
        }

        /// <summary>
        /// Writes the bench into the database fields. Missing columns are skipped, and each bool
        /// gets a Yes/No display value next to its stored value.
        /// </summary>
        public override void PopulateFields(PDBase pdObject)
        {
            // Each block below has the same shape: look up the column by its database name, skip
            // it when the table has no such field, then set the report flag, display width,
            // display name, field type and value. pdObject must be a TurboTester, since otherwise
            // each as-cast yields null and reading a property from it throws once a field is
            // found.
            BField bf = null; ;

            bf = GetField(TurboTester.CST_dbName);
            if (bf != null)
            {
                bf.Report = true;
                bf.Displaylength = 40;
                bf.DisplayName = TurboTester.CST_Name;
                bf.FieldType = Fieldtype.FTstring;
                bf.setMyStringValue((pdObject as TurboTester).Name);
            }

            // Name and Location are plain string columns of 255 characters in the schema; the
            // display length of 40 only limits how they are shown.
            bf = GetField(TurboTester.CST_dbLocation);
            if (bf != null)
            {
                bf.Report = true;
                bf.Displaylength = 40;
                bf.DisplayName = TurboTester.CST_Location;
                bf.FieldType = Fieldtype.FTstring;
                bf.setMyStringValue((pdObject as TurboTester).Location);
            }

            bf = GetField(TurboTester.CST_dbSerialNumber);
            if (bf != null)
            {
                bf.Report = true;
                bf.Displaylength = 40;
                bf.DisplayName = TurboTester.CST_SerialNumber;
                bf.FieldType = Fieldtype.FTstring;
                // An empty serial number falls back to info, which PopulateObject also fills from
                // the serial number, so a reloaded serial is written back unchanged.
                if (String.IsNullOrEmpty((pdObject as TurboTester).SerialNumber))
                {
                    bf.setMyStringValue((pdObject as TurboTester).info);
                }
                else
                {
                    bf.setMyStringValue((pdObject as TurboTester).SerialNumber);
                }
            }

            bf = GetField(TurboTester.CST_dbUnitTest);
            if (bf != null)
            {
                bf.Report = true;
                bf.Displaylength = 20;
                bf.DisplayName = TurboTester.CST_UnitTest;
                bf.FieldType = Fieldtype.FTbool;
                bf.setBoolValue((pdObject as TurboTester).UnitTest);
                bf.DisplayValue = (pdObject as TurboTester).UnitTest ? "Yes" : "No";
            }

            bf = GetField(TurboTester.CST_dbProductionTest);
            if (bf != null)
            {
                bf.Report = true;
                bf.Displaylength = 20;
                bf.DisplayName = TurboTester.CST_ProductionTest;
                bf.FieldType = Fieldtype.FTbool;
                bf.setBoolValue((pdObject as TurboTester).ProductionTest);
                bf.DisplayValue = (pdObject as TurboTester).ProductionTest ? "Yes" : "No";
            }

            bf = GetField(TurboTester.CST_dbCustomerTest);
            if (bf != null)
            {
                bf.Report = true;
                bf.Displaylength = 20;
                bf.DisplayName = TurboTester.CST_CustomerTest;
                bf.FieldType = Fieldtype.FTbool;
                bf.setBoolValue((pdObject as TurboTester).CustomerTest);
                bf.DisplayValue = (pdObject as TurboTester).CustomerTest ? "Yes" : "No";
            }

            bf = GetField(TurboTester.CST_dbPrintReportDirect);
            if (bf != null)
            {
                bf.Report = true;
                bf.Displaylength = 20;
                bf.DisplayName = TurboTester.CST_PrintReportDirect;
                bf.FieldType = Fieldtype.FTbool;
                bf.setBoolValue((pdObject as TurboTester).PrintReportDirect);
                bf.DisplayValue = (pdObject as TurboTester).PrintReportDirect ? "Yes" : "No";
            }

            bf = GetField(TurboTester.CST_dbAngle);
            if (bf != null)
            {
                // Angle is kept in storage but left out of reports.
                bf.Report = false;
                bf.Displaylength = 20;
                bf.DisplayName = TurboTester.CST_Angle;
                bf.FieldType = Fieldtype.FTdouble;
                // The en-US format keeps a dot decimal separator in storage.
                bf.setDoubleValue((pdObject as TurboTester).Angle, "en-US");
            }

            // LasttestNumber is an int column, so it goes through setIntValue rather than a string
            // setter.
            bf = GetField(TurboTester.CST_dbLasttestNumber);
            if (bf != null)
            {
                bf.Report = true;
                bf.Displaylength = 20;
                bf.DisplayName = TurboTester.CST_LasttestNumber;
                bf.FieldType = Fieldtype.FTint;
                bf.setIntValue((pdObject as TurboTester).LasttestNumber);
            }

            // The first and second CAN device and bus speed are mapped the same way, each to its
            // own column pair, so one bench can describe two CAN connections.
            bf = GetField(TurboTester.CST_dbCANDevice);
            if (bf != null)
            {
                bf.Report = true;
                bf.Displaylength = 40;
                bf.DisplayName = TurboTester.CST_CANDevice;
                bf.FieldType = Fieldtype.FTstring;
                bf.setMyStringValue((pdObject as TurboTester).CANDevice);
            }

            bf = GetField(TurboTester.CST_dbCANbusSpeed);
            if (bf != null)
            {
                bf.Report = true;
                bf.Displaylength = 20;
                bf.DisplayName = TurboTester.CST_CANbusSpeed;
                bf.FieldType = Fieldtype.FTint;
                bf.setIntValue((pdObject as TurboTester).CANbusSpeed);
            }

            bf = GetField(TurboTester.CST_dbCANDevice2);
            if (bf != null)
            {
                bf.Report = true;
                bf.Displaylength = 40;
                bf.DisplayName = TurboTester.CST_CANDevice2;
                bf.FieldType = Fieldtype.FTstring;
                bf.setMyStringValue((pdObject as TurboTester).CANDevice2);
            }

            bf = GetField(TurboTester.CST_dbCANbusSpeed2);
            if (bf != null)
            {
                bf.Report = true;
                bf.Displaylength = 20;
                bf.DisplayName = TurboTester.CST_CANbusSpeed2;
                bf.FieldType = Fieldtype.FTint;
                bf.setIntValue((pdObject as TurboTester).CANbusSpeed2);
            }

            // SizeX, SizeY, LocationX, LocationY and WindowState match the int columns declared in
            // CreateTable and are stored as plain integers.
            bf = GetField(TurboTester.CST_dbSizeX);
            if (bf != null)
            {
                bf.Report = true;
                bf.Displaylength = 20;
                bf.DisplayName = TurboTester.CST_SizeX;
                bf.FieldType = Fieldtype.FTint;
                bf.setIntValue((pdObject as TurboTester).SizeX);
            }

            bf = GetField(TurboTester.CST_dbSizeY);
            if (bf != null)
            {
                bf.Report = true;
                bf.Displaylength = 20;
                bf.DisplayName = TurboTester.CST_SizeY;
                bf.FieldType = Fieldtype.FTint;
                bf.setIntValue((pdObject as TurboTester).SizeY);
            }

            bf = GetField(TurboTester.CST_dbLocationX);
            if (bf != null)
            {
                bf.Report = true;
                bf.Displaylength = 20;
                bf.DisplayName = TurboTester.CST_LocationX;
                bf.FieldType = Fieldtype.FTint;
                bf.setIntValue((pdObject as TurboTester).LocationX);
            }

            bf = GetField(TurboTester.CST_dbLocationY);
            if (bf != null)
            {
                bf.Report = true;
                bf.Displaylength = 20;
                bf.DisplayName = TurboTester.CST_LocationY;
                bf.FieldType = Fieldtype.FTint;
                bf.setIntValue((pdObject as TurboTester).LocationY);
            }

            // The whole init script is stored as one string field; Displaylength only limits how
            // it is shown.
            bf = GetField(TurboTester.CST_dbLuaInitScript);
            if (bf != null)
            {
                bf.Report = true;
                bf.Displaylength = 40;
                bf.DisplayName = TurboTester.CST_LuaInitScript;
                bf.FieldType = Fieldtype.FTstring;
                bf.setMyStringValue((pdObject as TurboTester).LuaInitScript);
            }

            bf = GetField(TurboTester.CST_dbWindowState);
            if (bf != null)
            {
                bf.Report = true;
                bf.Displaylength = 20;
                bf.DisplayName = TurboTester.CST_WindowState;
                bf.FieldType = Fieldtype.FTint;
                bf.setIntValue((pdObject as TurboTester).WindowState);
            }

            // Language is handled like the test flags: a bool value with a Yes/No display, stored
            // in its one-character column.
            bf = GetField(TurboTester.CST_dbLanguage);
            if (bf != null)
            {
                bf.Report = true;
                bf.Displaylength = 20;
                bf.DisplayName = TurboTester.CST_Language;
                bf.FieldType = Fieldtype.FTbool;
                bf.setBoolValue((pdObject as TurboTester).Language);
                bf.DisplayValue = (pdObject as TurboTester).Language ? "Yes" : "No";
            }
        }

        /// <summary>
        /// Every GetField here except PrintReportDirect lacks a null check, so the table must have
        /// all the other columns. PrintReportDirect keeps its default when its column is missing.
        /// </summary>
        public override void PopulateObject(PDBase pdObject)
        {
            (pdObject as TurboTester).Name = GetField(TurboTester.CST_dbName).getStringValue();
            (pdObject as TurboTester).Location = GetField(TurboTester.CST_dbLocation).getStringValue();
            (pdObject as TurboTester).SerialNumber = GetField(TurboTester.CST_dbSerialNumber).getStringValue();
            (pdObject as TurboTester).info = GetField(TurboTester.CST_dbSerialNumber).getStringValue();
            (pdObject as TurboTester).UnitTest = GetField(TurboTester.CST_dbUnitTest).getBoolValue();
            (pdObject as TurboTester).ProductionTest = GetField(TurboTester.CST_dbProductionTest).getBoolValue();
            (pdObject as TurboTester).CustomerTest = GetField(TurboTester.CST_dbCustomerTest).getBoolValue();
            // The field is held in a variable so it can be tested for null once and then read;
            // this is the only column whose absence PopulateObject tolerates.
            BField bfPrintReportDirect = GetField(TurboTester.CST_dbPrintReportDirect);
            if (bfPrintReportDirect != null)
            {
                (pdObject as TurboTester).PrintReportDirect = bfPrintReportDirect.getBoolValue();
            }
            (pdObject as TurboTester).Angle = GetField(TurboTester.CST_dbAngle).getDoubleValue("en-US");
            (pdObject as TurboTester).LasttestNumber = GetField(TurboTester.CST_dbLasttestNumber).getIntValue();
            (pdObject as TurboTester).CANDevice = GetField(TurboTester.CST_dbCANDevice).getStringValue();
            (pdObject as TurboTester).CANbusSpeed = GetField(TurboTester.CST_dbCANbusSpeed).getIntValue();
            (pdObject as TurboTester).CANDevice2 = GetField(TurboTester.CST_dbCANDevice2).getStringValue();
            (pdObject as TurboTester).CANbusSpeed2 = GetField(TurboTester.CST_dbCANbusSpeed2).getIntValue();
            (pdObject as TurboTester).SizeX = GetField(TurboTester.CST_dbSizeX).getIntValue();
            (pdObject as TurboTester).SizeY = GetField(TurboTester.CST_dbSizeY).getIntValue();
            (pdObject as TurboTester).LocationX = GetField(TurboTester.CST_dbLocationX).getIntValue();
            (pdObject as TurboTester).LocationY = GetField(TurboTester.CST_dbLocationY).getIntValue();
            (pdObject as TurboTester).LuaInitScript = GetField(TurboTester.CST_dbLuaInitScript).getStringValue();
            (pdObject as TurboTester).WindowState = GetField(TurboTester.CST_dbWindowState).getIntValue();
            (pdObject as TurboTester).Language = GetField(TurboTester.CST_dbLanguage).getBoolValue();
        }
        /// <summary>
        /// Returns false and removes nothing, so a caller deleting a bench through this mapper
        /// always gets a failure result from it.
        /// </summary>
        public override bool DeleteFromAllTables(PDBase ObjectToDelete)
        {
            return false;
        }
    }
}
