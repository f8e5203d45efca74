/*
 * Holds the settings record of one tester. It covers name, location and serial number; which test
 * kinds are enabled; whether reports print directly; an angle; and the last test number. It also
 * keeps window position, size and state, two CAN devices each with its own bus speed, a Lua init
 * script text and a language flag. As in TurboData, every property is paired with a CST_ and a
 * CST_db constant that both hold the property's name.
 */
using System;
using System.Windows.Forms;

using Base;

namespace TurboActObjects
{
    /// <summary>
    /// Derives from PDBase and calls its constructor with true, the same way TurboData does.
    /// </summary>
    public class TurboTester : PDBase
    {
        public String Name { get; set; }
        public String Location { get; set; }
        public String SerialNumber { get; set; }
        /// <summary>
        /// UnitTest, ProductionTest and CustomerTest are three independent flags, and nothing in
        /// this class stops more than one from being set.
        /// </summary>
        public bool UnitTest { get; set; }
        public bool ProductionTest { get; set; }
        public bool CustomerTest { get; set; }
        public bool PrintReportDirect { get; set; }
        public double Angle { get; set; }
        /// <summary>
        /// LasttestNumber is a plain int that this class never changes by itself.
        /// </summary>
        public int LasttestNumber { get; set; }
        /// <summary>
        /// Window placement is kept as four ints, plus WindowState, which is also an int rather
        /// than a form enum.
        /// </summary>
        public int LocationX { get; set; }
        public int LocationY { get; set; }
        public int SizeX { get; set; }
        public int SizeY { get; set; }
        /// <summary>
        /// Each CAN device string has its own speed int: CANbusSpeed belongs to CANDevice, and
        /// CANbusSpeed2 belongs to CANDevice2.
        /// </summary>
        public String CANDevice { get; set; }
        public int CANbusSpeed { get; set; }
        public String CANDevice2 { get; set; }
        public int CANbusSpeed2 { get; set; }
        public String LuaInitScript { get; set; }
        public int WindowState { get; set; }
        /// <summary>
        /// Language is a bool, so it can hold only two choices.
        /// </summary>
        public bool Language { get; set; }

        public const String CST_Name = "Name";
        public const String CST_dbName = "Name";
        public const String CST_Location = "Location";
        public const String CST_dbLocation = "Location";
        public const String CST_SerialNumber = "SerialNumber";
        public const String CST_dbSerialNumber = "SerialNumber";
        public const String CST_UnitTest = "UnitTest";
        public const String CST_dbUnitTest = "UnitTest";
        public const String CST_ProductionTest = "ProductionTest";
        public const String CST_dbProductionTest = "ProductionTest";
        public const String CST_CustomerTest = "CustomerTest";
        public const String CST_dbCustomerTest = "CustomerTest";
        public const String CST_PrintReportDirect = "PrintReportDirect";
        public const String CST_dbPrintReportDirect = "PrintReportDirect";
        public const String CST_Angle = "Angle"; 
        public const String CST_dbAngle = "Angle";
        public const String CST_LasttestNumber = "LasttestNumber";
        public const String CST_dbLasttestNumber = "LasttestNumber";
        public const String CST_LocationX = "LocationX";
        public const String CST_dbLocationX = "LocationX";
        public const String CST_LocationY = "LocationY";
        public const String CST_dbLocationY = "LocationY";
        public const String CST_SizeX = "SizeX";
        public const String CST_dbSizeX = "SizeX";
        public const String CST_SizeY = "SizeY";
        public const String CST_dbSizeY = "SizeY";
        public const String CST_CANDevice = "CANDevice";
        public const String CST_dbCANDevice = "CANDevice";
        public const String CST_CANbusSpeed = "CANbusSpeed";
        public const String CST_dbCANbusSpeed = "CANbusSpeed";
        public const String CST_CANDevice2 = "CANDevice2";
        public const String CST_dbCANDevice2 = "CANDevice2";
        public const String CST_CANbusSpeed2 = "CANbusSpeed2";
        public const String CST_dbCANbusSpeed2 = "CANbusSpeed2";
        public const String CST_LuaInitScript = "LuaInitScript";
        public const String CST_dbLuaInitScript = "LuaInitScript";
        public const String CST_WindowState = "WindowState";
        public const String CST_dbWindowState = "WindowState";
        public const String CST_Language = "Language";
        public const String CST_dbLanguage = "Language";

        public TurboTester() : base(true) { }
    }
}
