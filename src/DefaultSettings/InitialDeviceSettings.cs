/*
 * Holds the settings for one bench unit: hardware library names, serial numbers of the power,
 * Modbus and I/O adapters, motor reference values, I2C and PWM flags, Lua script and log folders,
 * and database connection details. A caller picks the unit with Init or TestDevice, then reads
 * derived properties such as Host, UserName, PasWord, IODevice, LuaLocation or FTDISnPower. Each
 * of these resolves the answer by walking a fixed chain of if tests on TestDevice, and sometimes
 * on DbType or ExternalConfig, against the raw per-device fields. Nothing is cached, so a change
 * to TestDevice, DbType, ExternalConfig or any raw field shows up on the next read.
 * BackupCurrentDatabase and RestoreCurrentDatabase pass the derived connection values to the
 * Base.DataBase object held in Dbase, so that object has to be assigned before either call does
 * anything.
 */
using System;
using System.IO;
using Base;
using System.Collections.Generic;
using System.Reflection;
using Logging;

namespace DefaultSettings
{
    /// <summary>
    /// Settings for one bench unit: every per-device getter below switches on TestDevice, so a new
    /// ActiveDatabase value needs a branch in each of them or it falls through to the default
    /// (empty string, "None", 0, false or the executable folder).
    /// </summary>
    public class InitialDeviceSettings
    {  // edit need for new device (add he function in InitialDeviceSettings)
        #region Variables
        /// <summary>
        /// Override that Host returns whenever it is non-empty. It starts empty, so the per-device
        /// table in Host is used by default.
        /// </summary>
        private string externalHost = "";
        /// <summary>
        /// Read only by IODevice and LogLocation for dbacu, where it is compared case-sensitively
        /// with "Needle". The empty default, or any other text, selects the PCOMM branch and the
        /// Turbo folder.
        /// </summary>
        private string externalConfig = "";
        /// <summary>
        /// Created at construction for every instance; no method shown here writes to it.
        /// </summary>
        private Log log = new Log("", true);
        /// <summary>
        /// The Enable*Dbase and SelectDatabase flags are only stored here; nothing in this class
        /// reads them back.
        /// </summary>
        private bool enableMySQLDbase  = true;
        private bool enableNetMySQLDbase  = true;
        private bool enableEmbeddedMySQLDbase  = true;
        private bool enableMsSQLDbase  = true;
        private bool enableSQLiteDbase  = true;
        private bool selectDatabase  = true;
        #endregion

        //******************  local data
        public String netmySqlLocation = "";
        /// <summary>
        /// Relative path, so it resolves against the process working directory, not the executable
        /// folder.
        /// </summary>
        public String mySqlLocation = @"TurboActObjects\mysqlembeddeddata";
        /// <summary>
        /// Not read by any member of this class.
        /// </summary>
        public String Sharepath = @"\share\english\errmsg.sys";
        //*********************************
        private Base.DataBaseType _dbType = Base.DataBaseType.MySql;
        /// <summary>
        /// Public field rather than a property, so setting it triggers nothing.
        /// </summary>
        public bool Expertmode = true;
        //*********************************
        private String _DSG6Lib = "TELBEVO";
        /// <summary>
        /// Starts with the same library name as DSG6Lib. DeviceLib picks between the two by
        /// TestDevice, and J1939 and Diagnose also read the DSG6 value.
        /// </summary>
        private String _DSG7Lib = "TELBEVO";
        /// <summary>
        /// Returned by DeviceLib only when TestDevice is ASTronic.
        /// </summary>
        private String _ASTronicLib = "AS-tronic";
        /// <summary>
        /// Empty by default, so DeviceLib for Turbo is "" until TurboLib is set.
        /// </summary>
        private String _TurboLib = "";
        /// <summary>
        /// DeviceLib returns this name for both Valve and dbacu.
        /// </summary>
        private String _ValveLib = "TELBEVO";
        //************ motor speed
        private int _MotorRefDSG6 = 2500;
        /// <summary>
        /// MotorReference returns MotorRefDSG6 for J1939, DSG6, Diagnose, Turbo, Valve and dbacu.
        /// Only DSG7 and ASTronic read their own values.
        /// </summary>
        private int _MotorRefDSG7 = 2500;
        /// <summary>
        /// MotorReference reads this value only when TestDevice is ASTronic.
        /// </summary>
        private int _MotorRefAStronic = 1500;
        //****************
        private bool turboPWM140Hz = true;
        //********* I2C
        private bool i2CActiveDSG6 = true;
        /// <summary>
        /// I2CActive returns I2CActiveDSG6 for J1939, DSG6 and Diagnose, and this flag only for
        /// DSG7.
        /// </summary>
        private bool i2CActiveDSG7 = true;

        /// <summary>
        /// Backing field of the lower-case logging property. Nothing else in this class reads it.
        /// </summary>
        private bool _logging = false;
        //********** Port
        public int PortConfig = 15;
        /// <summary>
        /// Null until Dbase is assigned. While it is null, BackupCurrentDatabase and
        /// RestoreCurrentDatabase return without doing anything and without reporting it.
        /// </summary>
        private Base.DataBase database;

        /// <summary>
        /// Setting DbType calls changeDataBaseType, which is empty, so changing the type only takes
        /// effect the next time Host, UserName, PasWord or the Lua paths are read.
        /// </summary>
        public Base.DataBaseType DbType
        {
            get { return _dbType; }
            set
            { _dbType = value;
              // The new value is stored before changeDataBaseType runs, and there is no equality
              // check, so assigning the same type again still makes the call.
              changeDataBaseType();
            }
        }
        // ************



        //************************
        public String DSG6Lib
        {
            get { return _DSG6Lib; }
            set
            {
                _DSG6Lib = value;
            }
        }
        public String DSG7Lib
        {
            get { return _DSG7Lib; }
            set
            {
                _DSG7Lib = value;
            }
        }
        public String ASTronicLib
        {
            get { return _ASTronicLib; }
            set
            {
                _ASTronicLib = value;
            }
        }
        public String TurboLib
        {
            get { return _TurboLib; }
            set
            {
                _TurboLib = value;
            }
        }
        public String ValveLib
        {
            get { return _ValveLib; }
            set
            {
                _ValveLib = value;
            }
        }
        /// <summary>
        /// Auto-property with no initial value, so it is null until set. DeviceLib never returns
        /// it: Diagnose reads DSG6Lib instead.
        /// </summary>
        public String DiagLib { set; get; }
        // **********************
        public String SnPowerDSG6 { set; get; }
        /// <summary>
        /// These serial properties start as null. FTDISnPower returns them unchanged, so a known
        /// device whose serial was never assigned yields null rather than "None".
        /// </summary>
        public String SnPowerDSG7 { set; get; }
        public String SnPowerASTRONIC { set; get; }
        /// <summary>
        /// No getter in this class returns SnPowerDiag; Diagnose uses SnPowerDSG6.
        /// </summary>
        public String SnPowerDiag { set; get; }

        /// <summary>
        /// FTDISnModbus returns these values unchanged, so an unset serial comes back as null. Only
        /// an unknown device gets "None".
        /// </summary>
        public String SnModbusDSG6 { set; get; }
        public String SnModbusDSG7 { set; get; }
        public String SnModbusASTRONIC { set; get; }

        /// <summary>
        /// No separate I/O serial exists for J1939, Diagnose or dbacu. SnIODevice sends J1939 and
        /// Diagnose to SnIODSG6 and dbacu to SnIOValve.
        /// </summary>
        public String SnIODSG6 { set; get; }
        public String SnIODSG7 { set; get; }
        public String SnIOASTRONIC { set; get; }
        public String SnIOTurbo { set; get; }
        public String SnIOValve { set; get; }
        //***********************
        public Base.DataBase Dbase
        {
            get { return database; }
            set { database = value; }
        }
        
        /// <summary>
        /// Lower-case property that only wraps _logging, with no side effects on get or set.
        /// </summary>
        public bool logging
        {
            get { return _logging; }
            set { _logging = value; }
        }

        public bool EnableMySQLDbase
        {
            get { return enableMySQLDbase; }
            set
            {
                enableMySQLDbase = value;
            }
        }
        public bool EnableNetMySQLDbase
        {
            get { return enableNetMySQLDbase; }
            set
            {
                enableNetMySQLDbase = value;
            }
        }
        public bool EnableEmbeddedMySQLDbase
        {
            get { return enableEmbeddedMySQLDbase; }
            set
            {
                enableEmbeddedMySQLDbase = value;
            }
        }
        public bool EnableMsSQLDbase
        {
            get { return enableMsSQLDbase; }
            set
            {
                enableMsSQLDbase = value;
            }
        }
         public bool EnableSQLiteDbase
        {
            get { return enableSQLiteDbase; }
            set
            {
                enableSQLiteDbase = value;
            }
        }

        public bool SelectDatabase
        {
            get { return selectDatabase; }
            set
            {
                selectDatabase = value;
            }
        }

        

        //*************************
        public int MotorRefDSG6
        {
            get { return _MotorRefDSG6; }
            set { _MotorRefDSG6 = value; ; }
        }
        //*************************
        public int MotorRefDSG7
        {
            get { return _MotorRefDSG7; }
            set { _MotorRefDSG7 = value; ; }
        }
        //*************************
        public int MotorRefAStronic
        {
            get { return _MotorRefAStronic; }
            set { _MotorRefAStronic = value; ; }
        }
        //****************

        public bool TurboPWM140Hz
        {
            get { return turboPWM140Hz; }
            set { turboPWM140Hz = value; ; }
        }

        //***********************
        public bool I2CActiveDSG6
        {
            get { return i2CActiveDSG6; }
            set { i2CActiveDSG6 = value; }
        }
        public bool I2CActiveDSG7
        {
            get { return i2CActiveDSG7; }
            set { i2CActiveDSG7 = value; }
        }
       

        /// <summary>
        /// Unlike the DSG6 and DSG7 flags, the AStronic, Diag, Turbo and Valve flags default to
        /// false. I2CActive therefore reports false for those devices until a caller sets them.
        /// </summary>
        public bool I2CActiveAStronic
        { set { i2CActiveAStronic = value; } get { return i2CActiveAStronic; } }
        /// <summary>
        /// The backing fields from here on sit after their properties; C# initialises fields before
        /// any constructor code runs, so the order has no effect.
        /// </summary>
        private bool i2CActiveAStronic = false;

        /// <summary>
        /// I2CActive never reads this flag. Diagnose follows I2CActiveDSG6 instead.
        /// </summary>
        public bool I2CActiveDiag
        { set { i2CActiveDiag = value; } get { return i2CActiveDiag; } }
        private bool i2CActiveDiag = false;

        /// <summary>
        /// I2CActive returns this flag for both Turbo and dbacu.
        /// </summary>
        public bool I2CActiveTurbo
        { set { i2CActiveTurbo = value; } get { return i2CActiveTurbo; } }
        private bool i2CActiveTurbo = false;

        /// <summary>
        /// Read by I2CActive only when TestDevice is Valve.
        /// </summary>
        public bool I2CActiveValve
        { set { i2CActiveValve = value; } get { return i2CActiveValve; } }
        private bool i2CActiveValve = false;

        /// <summary>
        /// Stored only; nothing in this class reads it.
        /// </summary>
        public bool DiagHasPower{ set; get; }
        

        /**********database_config*************/
        
        private String GetDatabaseName(ActiveDatabase database)
        {
            // The parameter named database hides the field of the same name inside this method.
            // Enum.GetName returns null for a value not defined in ActiveDatabase, and null is not
            // equal to "None", so such a value gets past the checks in the backup and restore
            // methods.
            return Enum.GetName(typeof(ActiveDatabase),database);
        }
        /// <summary>
        /// Does nothing when no database object is set or when TestDevice is None. The Lua folder
        /// of the current device is passed to Backup as the fourth argument.
        /// </summary>
        public void BackupCurrentDatabase()
        {
            if (database != null)
            {
                // The test compares the enum name as text, and the same name becomes the database
                // name passed to Backup. For example, TestDevice DSG7 backs up "DSG7" using the
                // Host, UserName and PasWord resolved for DSG7 under the current DbType.
                if (GetDatabaseName(databaseName) != "None")
                    database.Backup(GetDatabaseName(databaseName), Host, UserName, PasWord, LuaLocation);
            }
        }
        /// <summary>
        /// The database name comes from the backup file name, not from TestDevice; TestDevice only
        /// has to be something other than None. A null or empty backupFile is ignored.
        /// </summary>
        public void RestoreCurrentDatabase(String backupFile)
        {
            // Same guard as the backup path: with no database object assigned, the call returns
            // without any effect.
            if (database != null)
            {
                // This if has no braces, so it governs the whole block that follows, including the
                // empty-name check.
                if (GetDatabaseName(databaseName) != "None")
                        if (!String.IsNullOrEmpty(backupFile))
                    {
                        // remove path and extensions we need only the name
                        String strDbaseName = Path.GetFileName(backupFile);
                        // Path.ChangeExtension with "" keeps the dot, so a trailing "." has to be
                        // removed. For example "C:\bak\dsg7.sql" becomes "dsg7." and then "dsg7".
                        // A name with no extension has no trailing dot and stays as it is.
                        strDbaseName = Path.ChangeExtension(strDbaseName, "");
                        // Only the last extension is stripped. For example, "dsg7.old.sql" becomes
                        // "dsg7.old." and then "dsg7.old", which is passed on as the database
                        // name.
                        if (strDbaseName.EndsWith("."))
                            strDbaseName = strDbaseName.Remove(strDbaseName.Length - 1, 1);
                        // Restore receives the bare name as the database name and the full
                        // original path as the file. Host, UserName and PasWord are resolved for
                        // the current TestDevice and DbType, not for the name taken from the file.
                        database.Restore(strDbaseName, Host, UserName, PasWord, backupFile);
                    }
            }
        }

        /// <summary>
        /// Left empty; the DbType setter calls it on every assignment.
        /// </summary>
        private void changeDataBaseType()
        {
        }

        /******************** J1939  (PERMTFDBS0) ********************/
        public String luaLocationJ1939 = @"C:\lua\script\J1939\";
        /******************** DSG6 (PERMTDSG6FDBS0) ********************/
        public String luaLocationDSG6 = @"C:\lua\script\Dsg6\";
        /// <summary>
        /// Used instead of luaLocationDSG6 when TestDevice is DSG6 and DbType is MySql.
        /// </summary>
        public String luaLocationDSG61 = @"C:\lua\script\Dsg61\";
        /******************** DSG7 (PERMTDSG7FDBS0) ********************/
        public String luaLocationDSG7 = @"C:\lua\script\Dsg7\";
        /******************** ASTronic (PERMTASTC31) ********************/
        public String luaLocationAStronic = @"C:\lua\script\AStronic\";
        /******************** Diagnose (PERMTDIAG002) ********************/
        public String luaLocationDiag = @"C:\lua\script\Diagnose\";
        /******************** Turbo (PERMTTV1.11) ********************/
        public String luaLocationTurbo = @"C:\lua\script\Turbo\";
        /******************** Valve (PERMTTV1.11) ********************/
        public String luaLocationValve = @"C:\lua\script\Valve\";
        /******************** Needle (PERMTTV1.12) ********************/
        public String luaLocationAcu = @"C:\lua\script\Acu\";
        /// <summary>
        /// Every known device gets this same root from InitLuaLocation; only an unknown device gets
        /// the executable folder instead.
        /// </summary>
        public String initluaLocationDefault = @"C:\lua\script\";
        /// <summary>
        /// LuaLocation and LogLocation return this folder when TestDevice is J1939.
        /// </summary>
        public String LuaLocationJ1939
        {
            get { return luaLocationJ1939; }
            set
            {
                luaLocationJ1939 = value;
            }
        }
        /// <summary>
        /// Setting this has no effect on LuaLocation or LogLocation while DbType is MySql. In that
        /// case DSG6 reads LuaLocationDSG61.
        /// </summary>
        public String LuaLocationDSG6
        {
            get { return luaLocationDSG6; }
            set
            {
                luaLocationDSG6 = value;
            }
        }
        /// <summary>
        /// LuaLocation and LogLocation read this only for the DSG6 and MySql combination.
        /// </summary>
        public String LuaLocationDSG61
        {
            get { return luaLocationDSG61; }
            set
            {
                luaLocationDSG61 = value;
            }
        }
        public String LuaLocationDSG7
        {
            get { return luaLocationDSG7; }
            set
            {
                luaLocationDSG7 = value;
            }
        }
        public String LuaLocationAStronic
        {
            get { return luaLocationAStronic; }
            set
            {
                luaLocationAStronic = value;
            }
        }

        public String LuaLocationDiag
        {
            get { return luaLocationDiag; }
            set
            {
                luaLocationDiag = value;
            }
        }



        /// <summary>
        /// Also the script folder for dbacu, and the dbacu log folder unless ExternalConfig is
        /// "Needle".
        /// </summary>
        public String LuaLocationTurbo
        {
            get { return luaLocationTurbo; }
            set
            {
                luaLocationTurbo = value;
            }
        }
        /// <summary>
        /// Also the dbacu log folder when ExternalConfig is exactly "Needle".
        /// </summary>
        public String LuaLocationValve
        {
            get { return luaLocationValve; }
            set
            {
                luaLocationValve = value;
            }
        }

        /// <summary>
        /// Neither LuaLocation nor LogLocation returns this folder. dbacu reads the Turbo or Valve
        /// folder instead.
        /// </summary>
        public String LuaLocationAcu
        {
            get { return luaLocationAcu; }
            set
            {
                luaLocationAcu = value;
            }
        }

        /// get/set User, Database and Device
        private ActiveDatabase databaseName;

        /// <summary>
        /// The setter stores any ActiveDatabase value without checking it. A value that none of the
        /// getters test falls through to each getter's fallback.
        /// </summary>
        public ActiveDatabase TestDevice
        {
            get { return databaseName; }
            set
            {
               
                databaseName = value;
                
            }
        }
        /// <summary>
        /// Lookup order matters: a non-empty host set through the setter overrides everything, then
        /// the remote entries are checked before the local ones. VoorraadTest matches a remote
        /// branch for both MySql/External and MsSql. A device/type pair that matches nothing
        /// returns "".
        /// </summary>
        public String Host
        {
            get
            {
                // The setter writes only this override, so assigning "" or null brings back the
                // per-device lookup.
                if (!String.IsNullOrEmpty( externalHost))
                    return externalHost;
                if ((DbType == Base.DataBaseType.MySql) || (DbType == Base.DataBaseType.External))
                {
                    // acintegrate2 appears only in the MySql/External blocks. Under MsSql it
                    // reaches the final "" in Host, UserName and PasWord alike.
                    if (TestDevice == ActiveDatabase.acintegrate2)
                        return @"db-server.example";
                    if (TestDevice == ActiveDatabase.VoorraadTest)
                        return @"db-server.example";
                }
                // Voorraad is matched only under MsSql. With MySql or External, all three
                // connection getters return "" for it.
                if (DbType == Base.DataBaseType.MsSql)
                {
                    if (TestDevice == ActiveDatabase.Voorraad)
                        return @"db-server.example";
                    if (TestDevice == ActiveDatabase.VoorraadTest)
                        return @"db-server.example";
                }
                // A second MsSql block that only covers the local devices; it is reached only when
                // the remote block above did not return.
                if (DbType == Base.DataBaseType.MsSql)
                {
                    // For example, DbType MsSql with TestDevice DSG7 passes the remote block
                    // without a match and returns the local SQLEXPRESS instance.
                    if (TestDevice == ActiveDatabase.DSG7)
                        return @"localhost\SQLEXPRESS";
                    if (TestDevice == ActiveDatabase.DSG6)
                        return @"localhost\SQLEXPRESS";
                    if (TestDevice == ActiveDatabase.ASTronic)
                        return @"localhost\SQLEXPRESS";
                    if (TestDevice == ActiveDatabase.vision)
                        return @"localhost\SQLEXPRESS";
                    if (TestDevice == ActiveDatabase.Valve)
                        return @"localhost\SQLEXPRESS";
                    if (TestDevice == ActiveDatabase.dbacu)
                        return @"localhost\SQLEXPRESS";
                }
                //***************************
                if ((DbType == Base.DataBaseType.MySql) || (DbType == Base.DataBaseType.External))
                {
                    // The local MySql/External list is wider than the MsSql one: DSGData,
                    // dsgSearch, Turbo, Diagnose and DSGbinData resolve only here. J1939 is in
                    // neither list, so its Host is "" for every DbType unless the override is set.
                    if (TestDevice == ActiveDatabase.DSG7)
                        return "localhost";
                    if (TestDevice == ActiveDatabase.DSG6)
                        return "localhost";
                    if (TestDevice == ActiveDatabase.ASTronic)
                        return "localhost";
                    if (TestDevice == ActiveDatabase.DSGData)
                        return "localhost";
                    if (TestDevice == ActiveDatabase.dsgSearch)
                        return "localhost";
                    if (TestDevice == ActiveDatabase.Turbo)
                        return "localhost";
                    if (TestDevice == ActiveDatabase.Valve)
                        return "localhost";
                    if (TestDevice == ActiveDatabase.Diagnose)
                        return "localhost";
                    if (TestDevice == ActiveDatabase.vision)
                        return "localhost";
                  
                    if (TestDevice == ActiveDatabase.dbacu)
                        return "localhost";
                  
                    if (TestDevice == ActiveDatabase.DSGbinData)
                        return "localhost";
                }

                    // Reached for None, for J1939, and for any DbType other than MySql, External
                    // or MsSql.
                    return "";
            }
            // Stores only the override. UserName and PasWord have no counterpart and keep
            // following the device table.
            set { externalHost=value; }
        }
        /// <summary>
        /// Free-form text. The only value this class acts on is "Needle", and only when TestDevice
        /// is dbacu.
        /// </summary>
        public String ExternalConfig 
        {
            get { return externalConfig; }
            set {externalConfig=value; }
        }
        /// <summary>
        /// Follows the same device/type table as Host but has no external override, so setting Host
        /// does not change the user. The combinations that return "" here should line up with the
        /// ones in Host and PasWord.
        /// </summary>
        public String UserName
        {
            get
            {
                if ((DbType == Base.DataBaseType.MySql)|| (DbType == Base.DataBaseType.External))
                {
                    if (TestDevice == ActiveDatabase.acintegrate2)
                        return @"acviewer";
                    if (TestDevice == ActiveDatabase.VoorraadTest)
                        return @"acviewer";
                }
                // Voorraad and VoorraadTest share one MsSql user. VoorraadTest also has a
                // MySql/External user in the block above, so its user depends on DbType.
                if (DbType == Base.DataBaseType.MsSql)
                {
                    if (TestDevice == ActiveDatabase.Voorraad)
                        return "Voorraad";
                    if (TestDevice == ActiveDatabase.VoorraadTest)
                        return "Voorraad";
                }
                // The local MsSql user covers the same six devices as the local MsSql entries in
                // Host. Every other device gets "" under MsSql.
                if (DbType == Base.DataBaseType.MsSql)
                {
                    if (TestDevice == ActiveDatabase.DSG7)
                        return "sa";
                    if (TestDevice == ActiveDatabase.DSG6)
                        return "sa";
                    if (TestDevice == ActiveDatabase.ASTronic)
                        return "sa";
                    if (TestDevice == ActiveDatabase.vision)
                        return "sa";
                    if (TestDevice == ActiveDatabase.Valve)
                        return "sa";
                    if (TestDevice == ActiveDatabase.dbacu)
                        return "sa";
                }
                //***************************
                if ((DbType == Base.DataBaseType.MySql)|| (DbType == Base.DataBaseType.External))
                {
                    // These eleven devices match the local MySql/External list in Host one for
                    // one.
                    if (TestDevice == ActiveDatabase.DSG7)
                        return "dbacu";
                    if (TestDevice == ActiveDatabase.DSG6)
                        return "dbacu";
                    if (TestDevice == ActiveDatabase.ASTronic)
                        return "dbacu";
                    if (TestDevice == ActiveDatabase.DSGData)
                        return "dbacu";
                    if (TestDevice == ActiveDatabase.Turbo)
                        return "dbacu";
                    if (TestDevice == ActiveDatabase.Valve)
                        return "dbacu";
                    if (TestDevice == ActiveDatabase.Diagnose)
                        return "dbacu";
                    if (TestDevice == ActiveDatabase.dsgSearch)
                        return "dbacu";
                    if (TestDevice == ActiveDatabase.vision)
                        return "dbacu";
                    if (TestDevice == ActiveDatabase.dbacu)
                        return "dbacu";
                    if (TestDevice == ActiveDatabase.DSGbinData)
                        return "dbacu";
                }
                // When externalHost is set for a device missing from this table, Host returns the
                // override while this getter and PasWord still return "".
                return "";
            }
        }
        /// <summary>
        /// Same device/type table as UserName; both getters must stay in step for every
        /// combination.
        /// </summary>
        public String PasWord
        {
            get
            {
                if ((DbType == Base.DataBaseType.MySql) || (DbType == Base.DataBaseType.External))
                {
                    if (TestDevice == ActiveDatabase.acintegrate2)
                        return "<viewer-password>";
                    if (TestDevice == ActiveDatabase.VoorraadTest)
                        return "<viewer-password>";
                }
                
                // VoorraadTest is listed under both the MySql/External block and this MsSql block,
                // so its password depends on DbType, in the same way as its user and host.
                if (DbType == Base.DataBaseType.MsSql)
                {
                    if (TestDevice == ActiveDatabase.Voorraad)
                        return "<stock-password>";
                    if (TestDevice == ActiveDatabase.VoorraadTest)
                        return "<stock-password>";
                }
                //*******************
                if (DbType == Base.DataBaseType.MsSql)
                {
                    if (TestDevice == ActiveDatabase.DSG7)
                        return "<sa-password>";
                    if (TestDevice == ActiveDatabase.DSG6)
                        return "<sa-password>";
                    if (TestDevice == ActiveDatabase.ASTronic)
                        return "<sa-password>";
                    if (TestDevice == ActiveDatabase.vision)
                        return "<sa-password>";
                    if (TestDevice == ActiveDatabase.Valve)
                        return "<sa-password>";
                    if (TestDevice == ActiveDatabase.dbacu)
                        return "<sa-password>";
                }
                
                if ((DbType == Base.DataBaseType.MySql)|| (DbType == Base.DataBaseType.External))
                {
                    if (TestDevice == ActiveDatabase.DSG7)
                        return "<db-password>";
                    if (TestDevice == ActiveDatabase.DSG6)
                        return "<db-password>";
                    if (TestDevice == ActiveDatabase.ASTronic)
                        return "<db-password>";
                    if (TestDevice == ActiveDatabase.DSGData)
                        return "<db-password>";
                    if (TestDevice == ActiveDatabase.Turbo)
                        return "<db-password>";
                    if (TestDevice == ActiveDatabase.Valve)
                        return "<db-password>";
                    if (TestDevice == ActiveDatabase.Diagnose)
                        return "<db-password>";
                    if (TestDevice == ActiveDatabase.dsgSearch)
                        return "<db-password>";
                    if (TestDevice == ActiveDatabase.vision)
                        return "<db-password>";
                    if (TestDevice == ActiveDatabase.dbacu)
                        return "<db-password>";
                    if (TestDevice == ActiveDatabase.DSGbinData)
                        return "<db-password>";
                }
                    // Returns "" for exactly the combinations where UserName does.
                    return "";
            }
        }

        /*********************** device ***********************/

        public Base.IODeviceType IODevice
        {
            // Chooses the interface type for the I/O board. J1939, DSG6, DSG7, ASTronic and Valve
            // get FTDI, Diagnose and Turbo get PCOMM, and dbacu depends on ExternalConfig.
            get
            {
                if (TestDevice == ActiveDatabase.J1939)
                    return Base.IODeviceType.FTDI;
                if (TestDevice == ActiveDatabase.DSG6)
                    return Base.IODeviceType.FTDI;
                if (TestDevice == ActiveDatabase.DSG7)
                    return Base.IODeviceType.FTDI;
                if (TestDevice == ActiveDatabase.ASTronic)
                    return Base.IODeviceType.FTDI;
                if (TestDevice == ActiveDatabase.Diagnose)
                    return Base.IODeviceType.PCOMM;
                if (TestDevice == ActiveDatabase.Turbo)
                    return Base.IODeviceType.PCOMM;
                if (TestDevice == ActiveDatabase.Valve)
                    return Base.IODeviceType.FTDI;
                if (TestDevice == ActiveDatabase.dbacu)
                {
                    // The comparison is exact, so "needle" or "" gives PCOMM. dbacu's I/O type
                    // follows the same switch that LogLocation uses to pick its log folder.
                    if(externalConfig=="Needle") { return Base.IODeviceType.FTDI; } else { return Base.IODeviceType.PCOMM; };
                }
                    // None covers TestDevice None and any value not tested above.
                    return Base.IODeviceType.None;
            }
        }
        /// <summary>
        /// MotorDevice and PowerDevice return the same mapping: every known device except None gets
        /// KMDriver.
        /// </summary>
        public Base.IODeviceType MotorDevice
        {
            get
            {
                if (TestDevice == ActiveDatabase.J1939)
                    return Base.IODeviceType.KMDriver;
                if (TestDevice == ActiveDatabase.DSG6)
                    return Base.IODeviceType.KMDriver;
                if (TestDevice == ActiveDatabase.DSG7)
                    return Base.IODeviceType.KMDriver;
                if (TestDevice == ActiveDatabase.ASTronic)
                    return Base.IODeviceType.KMDriver;
                if (TestDevice == ActiveDatabase.Diagnose)
                    return Base.IODeviceType.KMDriver;
                if (TestDevice == ActiveDatabase.Turbo)
                    return Base.IODeviceType.KMDriver;
                if (TestDevice == ActiveDatabase.Valve)
                    return Base.IODeviceType.KMDriver;
                if (TestDevice == ActiveDatabase.dbacu)
                    return Base.IODeviceType.KMDriver;
                // Only None and untested values get IODeviceType.None here.
                return Base.IODeviceType.None;
            }
        }
        public Base.IODeviceType PowerDevice
        {
            get
            {
                if (TestDevice == ActiveDatabase.J1939)
                    return Base.IODeviceType.KMDriver;
                if (TestDevice == ActiveDatabase.DSG6)
                    return Base.IODeviceType.KMDriver;
                if (TestDevice == ActiveDatabase.DSG7)
                    return Base.IODeviceType.KMDriver;
                if (TestDevice == ActiveDatabase.ASTronic)
                    return Base.IODeviceType.KMDriver;
                if (TestDevice == ActiveDatabase.Diagnose)
                    return Base.IODeviceType.KMDriver;
                if (TestDevice == ActiveDatabase.Turbo)
                    return Base.IODeviceType.KMDriver;
                if (TestDevice == ActiveDatabase.Valve)
                    return Base.IODeviceType.KMDriver;
                if (TestDevice == ActiveDatabase.dbacu)
                    return Base.IODeviceType.KMDriver;
                return Base.IODeviceType.None;
            }
        }

        /********************** free USB connection  ************************/

        public string SnIODevice
        {
            // Returns the stored serial as it is, so a device whose serial was never set gets
            // null. J1939 and Diagnose share SnIODSG6, and dbacu shares SnIOValve.
            get
            {
                if (TestDevice == ActiveDatabase.J1939)
                    return SnIODSG6;
                if (TestDevice == ActiveDatabase.DSG6)
                    return SnIODSG6;
                if (TestDevice == ActiveDatabase.DSG7)
                    return SnIODSG7;
                if (TestDevice == ActiveDatabase.ASTronic)
                    return SnIOASTRONIC;
                if (TestDevice == ActiveDatabase.Diagnose)
                    return SnIODSG6;
                if (TestDevice == ActiveDatabase.Turbo)
                    return SnIOTurbo;
                if (TestDevice == ActiveDatabase.Valve)
                    return SnIOValve;
                if (TestDevice == ActiveDatabase.dbacu)
                    return SnIOValve;
                // Unknown devices get "" here, unlike the "None" returned by FTDISnModbus and
                // FTDISnPower.
                return "";
            }
        }
        public String DeviceLib
        {
            get
            {
                if (TestDevice == ActiveDatabase.J1939)
                    return DSG6Lib;
                if (TestDevice == ActiveDatabase.DSG6)
                    return DSG6Lib;
                if (TestDevice == ActiveDatabase.DSG7)
                    return DSG7Lib;
                if (TestDevice == ActiveDatabase.ASTronic)
                    return ASTronicLib;
                if (TestDevice == ActiveDatabase.Diagnose)
                    return DSG6Lib;
                if (TestDevice == ActiveDatabase.Turbo)
                    return TurboLib;
                if (TestDevice == ActiveDatabase.Valve)
                    return ValveLib;
                // dbacu has no library name of its own and uses ValveLib.
                if (TestDevice == ActiveDatabase.dbacu)
                    return ValveLib;
                    return "";
            }
        }

        /// <summary>
        /// The DSG6+MySql branch gives the same result as the plain DSG6 branch below it.
        /// </summary>
        public String InitLuaLocation
        {
            get
            {
                if (TestDevice == ActiveDatabase.J1939)
                    return initluaLocationDefault;
                if ((TestDevice == ActiveDatabase.DSG6)&&(DbType==DataBaseType.MySql))
                    return initluaLocationDefault;
                if (TestDevice == ActiveDatabase.DSG6)
                    return initluaLocationDefault;
                if (TestDevice == ActiveDatabase.DSG7)
                    return initluaLocationDefault;
                if (TestDevice == ActiveDatabase.ASTronic)
                    return initluaLocationDefault;
                if (TestDevice == ActiveDatabase.Diagnose)
                    return initluaLocationDefault;
                if (TestDevice == ActiveDatabase.Turbo)
                    return initluaLocationDefault;
                if (TestDevice == ActiveDatabase.Valve)
                    return initluaLocationDefault;
                if (TestDevice == ActiveDatabase.dbacu)
                    return initluaLocationDefault;
                return Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
            }
        }

        public String LuaLocation
        {
            get
            {
                if (TestDevice == ActiveDatabase.J1939)
                    return luaLocationJ1939;
                
                // Must stay above the plain DSG6 test, otherwise MySql DSG6 would never reach the
                // Dsg61 folder.
                if ((TestDevice == ActiveDatabase.DSG6) && (DbType == DataBaseType.MySql))
                    return LuaLocationDSG61;
                if (TestDevice == ActiveDatabase.DSG6)
                    return LuaLocationDSG6;
                if (TestDevice == ActiveDatabase.DSG7)
                    return LuaLocationDSG7;
                if (TestDevice == ActiveDatabase.ASTronic)
                    return LuaLocationAStronic;
                // Diagnose, Turbo and Valve read the fields directly while the earlier cases read
                // the properties. The properties only return those fields, so both give the same
                // folder.
                if (TestDevice == ActiveDatabase.Diagnose)
                    return luaLocationDiag;
                if (TestDevice == ActiveDatabase.Turbo)
                    return luaLocationTurbo;
                if (TestDevice == ActiveDatabase.Valve)
                    return luaLocationValve;
                // dbacu always runs scripts from the Turbo folder, while LogLocation below sends
                // its logs to the Valve folder when ExternalConfig is "Needle".
                if (TestDevice == ActiveDatabase.dbacu)
                    return luaLocationTurbo;
                // Same fallback as InitLuaLocation: the folder of the assembly holding this class.
                return Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
            }
        }

        /// <summary>
        /// Logs go into the same folders as the scripts; it differs from LuaLocation only for
        /// dbacu.
        /// </summary>
        public String LogLocation
        {
            get
            {
                if (TestDevice == ActiveDatabase.J1939)
                    return luaLocationJ1939;

              
                // Mirrors LuaLocation, so DSG6 under MySql also writes its logs to the Dsg61
                // folder.
                if ((TestDevice == ActiveDatabase.DSG6) && (DbType == DataBaseType.MySql))
                    return LuaLocationDSG61;
                if (TestDevice == ActiveDatabase.DSG6)
                    return LuaLocationDSG6;
                if (TestDevice == ActiveDatabase.DSG7)
                    return LuaLocationDSG7;
                if (TestDevice == ActiveDatabase.ASTronic)
                    return LuaLocationAStronic;
                if (TestDevice == ActiveDatabase.Diagnose)
                    return luaLocationDiag;
                if (TestDevice == ActiveDatabase.Turbo)
                    return luaLocationTurbo;
                if (TestDevice == ActiveDatabase.Valve)
                    return luaLocationValve;
                // For example, with ExternalConfig "Needle", dbacu logs to the Valve folder and
                // uses an FTDI I/O device, but LuaLocation still gives the Turbo folder.
                if (TestDevice == ActiveDatabase.dbacu)
                { if (externalConfig == "Needle") { return luaLocationValve; } else { return luaLocationTurbo; }; }

                // Unknown devices log to the folder of the assembly holding this class.
                return Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
            }
        }

        /// <summary>
        /// Unknown devices return "None" rather than "", unlike SnIODevice.
        /// </summary>
        public String FTDISnModbus
        {
            // Only DSG7 and ASTronic have Modbus serials of their own. Every other known device,
            // including Turbo and Valve, uses SnModbusDSG6.
            get
            {
                if (TestDevice == ActiveDatabase.J1939)
                    return SnModbusDSG6;
                if (TestDevice == ActiveDatabase.DSG6)
                    return SnModbusDSG6;
                if (TestDevice == ActiveDatabase.DSG7)
                    return SnModbusDSG7;
                if (TestDevice == ActiveDatabase.ASTronic)
                    return SnModbusASTRONIC;
                if (TestDevice == ActiveDatabase.Diagnose)
                    return SnModbusDSG6;
                if (TestDevice == ActiveDatabase.Turbo)
                    return SnModbusDSG6;
                if (TestDevice == ActiveDatabase.Valve)
                    return SnModbusDSG6;
                if (TestDevice == ActiveDatabase.dbacu)
                    return SnModbusDSG6;
                return "None";
            }
        }
        /// <summary>
        /// Uses the same routing as FTDISnModbus: DSG7 and ASTronic have their own values, the
        /// other known devices use SnPowerDSG6, and unknown devices get "None".
        /// </summary>
        public String FTDISnPower
        {
            get
            {
                if (TestDevice == ActiveDatabase.J1939)
                    return SnPowerDSG6;
                if (TestDevice == ActiveDatabase.DSG6)
                    return SnPowerDSG6;
                if (TestDevice == ActiveDatabase.DSG7)
                    return SnPowerDSG7;
                if (TestDevice == ActiveDatabase.ASTronic)
                    return SnPowerASTRONIC;
                if (TestDevice == ActiveDatabase.Diagnose)
                    return SnPowerDSG6;
                if (TestDevice == ActiveDatabase.Turbo)
                    return SnPowerDSG6;
                if (TestDevice == ActiveDatabase.Valve)
                    return SnPowerDSG6;
                if (TestDevice == ActiveDatabase.dbacu)
                    return SnPowerDSG6;
                return "None";
            }
        }

        /// <summary>
        /// With the defaults, DSG7 gives 2500, ASTronic gives 1500, and None gives 0.
        /// </summary>
        public int MotorReference
        {
            get
            {
                if (TestDevice == ActiveDatabase.J1939)
                    return MotorRefDSG6;
                if (TestDevice == ActiveDatabase.DSG6)
                    return MotorRefDSG6;
                if (TestDevice == ActiveDatabase.DSG7)
                    return MotorRefDSG7;
                if (TestDevice == ActiveDatabase.ASTronic)
                    return MotorRefAStronic;
                if (TestDevice == ActiveDatabase.Diagnose)
                    return MotorRefDSG6;
                if (TestDevice == ActiveDatabase.Turbo)
                    return MotorRefDSG6;
                if (TestDevice == ActiveDatabase.Valve)
                    return MotorRefDSG6;
                if (TestDevice == ActiveDatabase.dbacu)
                    return MotorRefDSG6;
                return 0;
            }
        }

        /// <summary>
        /// With the defaults, J1939, DSG6, DSG7 and Diagnose give true, while ASTronic, Turbo,
        /// Valve and dbacu give false until their flags are set.
        /// </summary>
        public bool I2CActive
        {
            get
            {
                if (TestDevice == ActiveDatabase.J1939)
                    return I2CActiveDSG6;
                if (TestDevice == ActiveDatabase.DSG6)
                    return I2CActiveDSG6;
                if (TestDevice == ActiveDatabase.DSG7)
                    return I2CActiveDSG7;
                if (TestDevice == ActiveDatabase.ASTronic)
                    return I2CActiveAStronic;
                if (TestDevice == ActiveDatabase.Diagnose)
                    return I2CActiveDSG6;
                if (TestDevice == ActiveDatabase.Turbo)
                    return I2CActiveTurbo;
                if (TestDevice == ActiveDatabase.Valve)
                    return I2CActiveValve;
                if (TestDevice == ActiveDatabase.dbacu)
                    return I2CActiveTurbo;
                    return false;
            }
        }

        /// <summary>
        /// Always true except for Turbo and dbacu, which follow TurboPWM140Hz, and for unknown
        /// devices, which get false.
        /// </summary>
        public bool PWM144Hz
        {
            get
            {
                if (TestDevice == ActiveDatabase.J1939)
                    return true;
                if (TestDevice == ActiveDatabase.DSG6)
                    return true;
                if (TestDevice == ActiveDatabase.DSG7)
                    return true;
                if (TestDevice == ActiveDatabase.ASTronic)
                    return true;
                if (TestDevice == ActiveDatabase.Diagnose)
                    return true;
                // For example, setting TurboPWM140Hz to false makes this property false for Turbo
                // and dbacu only.
                if (TestDevice == ActiveDatabase.Turbo)
                    return turboPWM140Hz;
                if (TestDevice == ActiveDatabase.Valve)
                    return true;
                if (TestDevice == ActiveDatabase.dbacu)
                    return turboPWM140Hz;
                return false;
            }
        }
        /// <summary>
        /// Only ASTronic returns true, even when the device itself is J1939.
        /// </summary>
        public bool J1939Active
        {
            get
            {
                if (TestDevice == ActiveDatabase.J1939)
                    return false;
                if (TestDevice == ActiveDatabase.DSG6)
                    return false;
                if (TestDevice == ActiveDatabase.DSG7)
                    return false;
                if (TestDevice == ActiveDatabase.ASTronic)
                    return true;
                if (TestDevice == ActiveDatabase.Diagnose)
                    return false;
                if (TestDevice == ActiveDatabase.Turbo)
                    return false;
                if (TestDevice == ActiveDatabase.Valve)
                    return false;
                if (TestDevice == ActiveDatabase.dbacu)
                    return false;
                return false;
            }
        }

        /// <summary>
        /// Starts with TestDevice set to None, so until Init is called every per-device getter
        /// returns its fallback.
        /// </summary>
        public InitialDeviceSettings()
        {
            // Init goes through the TestDevice setter, so construction and later calls to Init
            // store the device the same way.
            Init(ActiveDatabase.None);
        }


        /// <summary>
        /// Changes only TestDevice. Serials, library names, flags, folders, DbType, ExternalConfig
        /// and the Host override all stay as they were, so values set for one device are read by
        /// the next device wherever getters share fields.
        /// </summary>
        public void Init(ActiveDatabase Device)
        {
            TestDevice = Device;
        }
        
    }

}
