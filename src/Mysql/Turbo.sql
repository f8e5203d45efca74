-- The Turbo database of the embedded MySQL server (Mysql/EmbeddedMysql.cs), as the program
-- expects to find it in mysqlembeddeddata/Turbo: nothing on the program's start creates these
-- tables for an embedded database. The build turns this file into that folder with
-- "mariadbd --bootstrap" (see Database.targets). Aria tables with the columns the data mappers
-- (DM* classes) read and write; not transactional, so each statement reaches the files at once
-- (the backup zips the folder) and no redo log is replayed over a restored table. The rows are
-- the ones the start and the turbo jobs need: the CAN library
-- TELBEVO with its records, the parameters Form1 looks up (the list parameters too: InitTurboActData
-- couples only parameters whose IdMaster is the configuration or "all", and gives the ones it
-- creates none), the parameters every script run sets (ALREVEXOK, PASSED, FAILED) or logs to
-- (LOGINFO, DIAGINFO), the components that show the actuator list, the angle and the script
-- result on the Calibration page (dbparametercontrol), and two actuators with their data.
-- Each statement ends at the end of a line (bootstrap mode).
CREATE DATABASE Turbo;
USE Turbo;

CREATE TABLE dbUnit (
  `ID` VARCHAR(32),
  `Name` VARCHAR(255),
  PRIMARY KEY (ID)
) ENGINE=Aria TRANSACTIONAL=0;

CREATE TABLE diagerrorgroups (
  `ID` VARCHAR(32),
  `Code` VARCHAR(10),
  `Name` VARCHAR(255),
  PRIMARY KEY (ID)
) ENGINE=Aria TRANSACTIONAL=0;

CREATE TABLE dbdiagnoserun (
  `Id` VARCHAR(32),
  `Name` VARCHAR(255) NULL,
  `Location` VARCHAR(50),
  `priority` int,
  PRIMARY KEY (Id)
) ENGINE=Aria TRANSACTIONAL=0;

CREATE TABLE dbdiagerrorcodes (
  `ID` VARCHAR(32),
  `Code` int,
  `PCode` VARCHAR(10),
  `NL` VARCHAR(255),
  `D` VARCHAR(255),
  `GB` VARCHAR(255),
  `Symptom` VARCHAR(255),
  `IDErrorGroup` VARCHAR(32),
  PRIMARY KEY (ID)
) ENGINE=Aria TRANSACTIONAL=0;

CREATE TABLE dbcanlibrary (
  `Id` VARCHAR(32),
  `Name` VARCHAR(255),
  PRIMARY KEY (Id)
) ENGINE=Aria TRANSACTIONAL=0;

CREATE TABLE dbcanmsg (
  `ID` VARCHAR(32),
  `DeltaTime` VARCHAR(25),
  `ExtendedId` VARCHAR(6),
  `CanId` VARCHAR(10),
  `Rtr` VARCHAR(4),
  `DataLength` VARCHAR(5),
  `Data1` VARCHAR(3),
  `Data2` VARCHAR(3),
  `Data3` VARCHAR(3),
  `Data4` VARCHAR(3),
  `Data5` VARCHAR(3),
  `Data6` VARCHAR(3),
  `Data7` VARCHAR(3),
  `Data8` VARCHAR(3),
  `IDDiagnoseRun` VARCHAR(32),
  `priority` int,
  `ordernummer` int,
  PRIMARY KEY (ID)
) ENGINE=Aria TRANSACTIONAL=0;

CREATE TABLE dbmodule (
  `ID` VARCHAR(32),
  `Name` VARCHAR(255),
  `Description` VARCHAR(255),
  `ModuleType` VARCHAR(255),
  `Communication` VARCHAR(255),
  `Protocol` VARCHAR(255),
  PRIMARY KEY (ID)
) ENGINE=Aria TRANSACTIONAL=0;

CREATE TABLE ChannelTranslate (
  `ID` VARCHAR(32),
  `ZifPin` VARCHAR(255),
  `V5Usage` VARCHAR(255),
  `V5NIPCBChannelName` VARCHAR(255),
  `V5NILabVChannelName` VARCHAR(255),
  `V6Usage` VARCHAR(255),
  `V6NIPCBChannelName` VARCHAR(255),
  `V6NILabVChannelName` VARCHAR(255),
  PRIMARY KEY (ID)
) ENGINE=Aria TRANSACTIONAL=0;

CREATE TABLE dbturboact (
  `ID` VARCHAR(32),
  `Name` VARCHAR(255),
  `ActType` VARCHAR(255),
  `Gnummer` VARCHAR(255),
  `Versie1` VARCHAR(255),
  `Versie2` VARCHAR(255),
  `Versie3` VARCHAR(255),
  `TTTSN` VARCHAR(255),
  `GnummerVoorloop` VARCHAR(255),
  `IdCommunication` VARCHAR(255),
  `CableConfig` VARCHAR(255),
  `Treelevel` VARCHAR(255),
  `PwmFrequency` VARCHAR(255),
  `AngleTolerance` VARCHAR(255),
  `TorqueTolerance` VARCHAR(255),
  `MaxDutycycle` VARCHAR(255),
  `MinDutycycle` VARCHAR(255),
  `BaseAddress` VARCHAR(255),
  `RequestAddress` VARCHAR(255),
  `DataAddress` VARCHAR(255),
  `BaseAddressLen` VARCHAR(255),
  `RequestAddressLen` VARCHAR(255),
  `DataAddressLen` VARCHAR(255),
  `AngleDiff` VARCHAR(255),
  `MeanDiff` VARCHAR(255),
  `CloseAngle` VARCHAR(255),
  `OpenAngle` VARCHAR(255),
  `WorkAngle` VARCHAR(255),
  `LeverAngle` VARCHAR(255),
  `GLeverAngle` VARCHAR(255),
  `StopAngle` VARCHAR(255),
  `SweepStartAngle` VARCHAR(255),
  `SweepStopAngle` VARCHAR(255),
  `SweepStartDc` VARCHAR(255),
  `SweepStopDc` VARCHAR(255),
  `LeverDiffAngle` VARCHAR(255),
  `TorqueDiff` VARCHAR(255),
  `LeverAngleTol` VARCHAR(255),
  `PWMActive` VARCHAR(255),
  `TestResult` VARCHAR(255),
  `TestOK` VARCHAR(255),
  `DirectionCw` VARCHAR(255),
  `Line0` VARCHAR(255),
  `Line2` VARCHAR(255),
  `Line3` VARCHAR(255),
  `Line5` VARCHAR(255),
  `Line7` VARCHAR(255),
  `TimeStamp` VARCHAR(255),
  `JsonInfo` VARCHAR(255),
  `IdMaster` VARCHAR(255),
  `ClearanceFault` VARCHAR(255),
  `TorqueFault` VARCHAR(255),
  `LeverFault` VARCHAR(255),
  PRIMARY KEY (ID)
) ENGINE=Aria TRANSACTIONAL=0;

CREATE TABLE dbturbodata (
  `Id` VARCHAR(32),
  `Angle` VARCHAR(255),
  `GoldAngle` VARCHAR(255),
  `DutyCycle` VARCHAR(255),
  `Torque` VARCHAR(255),
  `GoldTorque` VARCHAR(255),
  `MeasureIndex` VARCHAR(255),
  `ClockWise` VARCHAR(255),
  `TorqueTest` VARCHAR(255),
  `Diff` VARCHAR(255),
  `Gdiff` VARCHAR(255),
  `GTdiff` VARCHAR(255),
  `Clearance` VARCHAR(255),
  `IdMaster` VARCHAR(255),
  PRIMARY KEY (Id)
) ENGINE=Aria TRANSACTIONAL=0;

CREATE TABLE dbturbotester (
  `Id` VARCHAR(32),
  `Name` VARCHAR(255),
  `Location` VARCHAR(255),
  `SerialNumber` VARCHAR(255),
  `UnitTest` VARCHAR(255),
  `ProductionTest` VARCHAR(255),
  `CustomerTest` VARCHAR(255),
  `PrintReportDirect` VARCHAR(255),
  `Angle` VARCHAR(255),
  `LasttestNumber` VARCHAR(255),
  `CANDevice` VARCHAR(255),
  `CANbusSpeed` VARCHAR(255),
  `CANDevice2` VARCHAR(255),
  `CANbusSpeed2` VARCHAR(255),
  `SizeX` VARCHAR(255),
  `SizeY` VARCHAR(255),
  `LocationX` VARCHAR(255),
  `LocationY` VARCHAR(255),
  `LuaInitScript` VARCHAR(255),
  `WindowState` VARCHAR(255),
  `Language` VARCHAR(255),
  PRIMARY KEY (Id)
) ENGINE=Aria TRANSACTIONAL=0;

CREATE TABLE dbpowersupply (
  `Id` VARCHAR(32),
  `name` VARCHAR(255) NULL,
  `IDParameter` VARCHAR(32) NULL,
  `code` VARCHAR(6),
  `Command` VARCHAR(12),
  `Response` VARCHAR(50),
  `OKResponse` VARCHAR(1),
  PRIMARY KEY (Id)
) ENGINE=Aria TRANSACTIONAL=0;

CREATE TABLE dblistfield (
  `Id` VARCHAR(32),
  `Discription` VARCHAR(100),
  `Unit` VARCHAR(50),
  `Position` int,
  `Mask` int,
  `Waarde` VARCHAR(20),
  `WaardeTo` VARCHAR(20),
  `WaardeRust` VARCHAR(20),
  `IDParameter` VARCHAR(32),
  `Color` VARCHAR(255),
  `OORColor` VARCHAR(255),
  `MarkerColor` VARCHAR(255),
  `HasIndex` VARCHAR(255),
  `Report` VARCHAR(255),
  `Readonly` VARCHAR(255),
  `Filter` VARCHAR(255),
  `FilterValue` VARCHAR(255),
  `PropName` VARCHAR(255),
  `Displaylength` VARCHAR(255),
  `ReportWidth` VARCHAR(255),
  `Marker` VARCHAR(255),
  `TabOrder` VARCHAR(255),
  `Decimals` VARCHAR(255),
  `LineSerie` VARCHAR(255),
  `FieldType` VARCHAR(255),
  `Idxaxis` VARCHAR(255),
  `ShowGraph` VARCHAR(255),
  `ShowList` VARCHAR(255),
  `ShowReport` VARCHAR(255),
  `Editable` VARCHAR(255),
  `CloneField` VARCHAR(255),
  `GraphXaxis` VARCHAR(255),
  `GraphXValue` VARCHAR(255),
  `XMeasureOnly` VARCHAR(255),
  PRIMARY KEY (Id)
) ENGINE=Aria TRANSACTIONAL=0;

CREATE TABLE dblabjackport (
  `Id` VARCHAR(32),
  `name` VARCHAR(255) NULL,
  `port` VARCHAR(4) NULL,
  `direction` VARCHAR(1) NULL,
  `porttype` int NULL,
  `channel` int NULL,
  `devider` int NULL,
  `portnr` int NULL,
  `IDParameter` VARCHAR(32) NULL,
  `IDConfig` VARCHAR(255),
  PRIMARY KEY (Id)
) ENGINE=Aria TRANSACTIONAL=0;

-- DMCanLibRec.CreateTable declares Code VARCHAR(6), too short for the codes Form1 looks up, and a
-- column Inout, a reserved word the mapper never writes (it writes In_out).
CREATE TABLE dbcanlibrec (
  `ID` VARCHAR(32),
  `IDlen` VARCHAR(6),
  `CanId` VARCHAR(8),
  `Size` VARCHAR(5),
  `dByte` VARCHAR(4),
  `dBit` VARCHAR(3),
  `Multiplier` VARCHAR(10),
  `Offset` VARCHAR(10),
  `Display` VARCHAR(7),
  `Endianness` VARCHAR(3),
  `Conditional` VARCHAR(11),
  `Name` VARCHAR(40),
  `Code` VARCHAR(20),
  `Comment` VARCHAR(50),
  `Tabel` VARCHAR(255),
  `ordernummer` int,
  `messageLength` int,
  `IDLibrary` VARCHAR(32),
  `IDParameter` VARCHAR(32),
  `In_out` VARCHAR(255),
  PRIMARY KEY (ID)
) ENGINE=Aria TRANSACTIONAL=0;

CREATE TABLE dbmodbusfunction (
  `Id` VARCHAR(32),
  `address` VARCHAR(3),
  `code` VARCHAR(6),
  `name` VARCHAR(255) NULL,
  `Parameter` VARCHAR(4),
  `Value` VARCHAR(4),
  `functie` VARCHAR(15) NULL,
  `IDParameter` VARCHAR(32) NULL,
  PRIMARY KEY (Id)
) ENGINE=Aria TRANSACTIONAL=0;

-- OpCode is wider than in DMParameter.CreateTable: the list codes (TURBOACTLST ...) are longer.
CREATE TABLE dbparameter (
  `ID` VARCHAR(32),
  `Name` VARCHAR(255),
  `Eenheid` VARCHAR(32),
  `ordernummer` int,
  `IDUnit` VARCHAR(32),
  `Multiplier` VARCHAR(10),
  `MaxValue` VARCHAR(10),
  `DefaultValue` VARCHAR(10),
  `MinValue` VARCHAR(10),
  `Average` VARCHAR(10),
  `X` int,
  `Y` int,
  `Visual` VARCHAR(1),
  `Button` VARCHAR(1),
  `Checkbox` VARCHAR(1),
  `Caption` VARCHAR(10),
  `ValueVisible` VARCHAR(1),
  `StayInRange` VARCHAR(1),
  `IDType` VARCHAR(32),
  `TimeStamp` VARCHAR(25),
  `UpdateTime` int,
  `Response` VARCHAR(50),
  `TypeResponse` int,
  `checkResponse` VARCHAR(1),
  `Responseindex` int,
  `ResponseType` int,
  `BlockNumber` int,
  `BlockParamNumber` int,
  `DiagModuleNumber` int,
  `BlockParamUnit` int,
  `BlockParamValueA` int,
  `BlockParamValueB` int,
  `OpCode` VARCHAR(20),
  `Gauge` VARCHAR(1),
  `Discription` text,
  `spnnr` int,
  `spnStartByte` int,
  `spnStartBit` int,
  `numberOfBits` int,
  `spnOffset` VARCHAR(10),
  `spnDatarange` VARCHAR(100),
  `resolution` VARCHAR(50),
  `Transmissionrate` text,
  `spnImplemented` VARCHAR(1),
  `Trackbar` VARCHAR(1),
  `LuaControl` VARCHAR(1),
  `PGN` VARCHAR(255),
  `IdMaster` VARCHAR(255),
  PRIMARY KEY (ID)
) ENGINE=Aria TRANSACTIONAL=0;

CREATE TABLE dbenumtable (
  `Id` VARCHAR(32),
  `Discription` VARCHAR(100),
  `Unit` VARCHAR(50),
  `Position` int,
  `Mask` int,
  `Waarde` VARCHAR(20),
  `WaardeTo` VARCHAR(20),
  `WaardeRust` VARCHAR(20),
  `IDParameter` VARCHAR(32),
  `Color` VARCHAR(255),
  `OORColor` VARCHAR(255),
  PRIMARY KEY (Id)
) ENGINE=Aria TRANSACTIONAL=0;

CREATE TABLE dbparametercontrol (
  `ID` VARCHAR(32),
  `NAME` VARCHAR(32),
  `IDPARAMETER` VARCHAR(32),
  `IDCONTROL` VARCHAR(32),
  `NeedleBackColor` VARCHAR(7),
  `NeedleColor` int,
  `NeedleType` int,
  `NeedleSize` int,
  `ControlBackColor` VARCHAR(7),
  `ControlRimColor` VARCHAR(7),
  `ControlDigitsColor` VARCHAR(7),
  `ControlScaleColor` VARCHAR(7),
  `ControlScaleNumbersColor` VARCHAR(7),
  `ControlScaleRulerColor` VARCHAR(7),
  `ControlPreRangeColor` VARCHAR(7),
  `ControlPostRangeColor` VARCHAR(7),
  `ControlSize` int,
  `ControlFromAngle` int,
  `ControlToAngle` int,
  `ControlNumberOfDiv` int,
  `ControlNumberOfSubDiv` int,
  `ControlShowdigits` VARCHAR(1),
  `ControlScaleTransparent` VARCHAR(1),
  `ControlDefaultScale` VARCHAR(1),
  `IDUnit` VARCHAR(32),
  `MaxValue` VARCHAR(10),
  `DefaultValue` VARCHAR(10),
  `MinValue` VARCHAR(10),
  `GreenMax` VARCHAR(10),
  `GreenMin` VARCHAR(10),
  `ScriptFileName` text,
  `X` int,
  `Y` int,
  `GlossinessAlpha` int,
  `EnumIndex` int,
  `ControlHeight` VARCHAR(255),
  PRIMARY KEY (ID)
) ENGINE=Aria TRANSACTIONAL=0;

INSERT INTO dbcanlibrary (`Id`, `Name`) VALUES ('1c2d3e4f5a6b7c8d9e0f1a2b3c4d5e6f', 'TELBEVO');
INSERT INTO dbparameter (`ID`, `Name`, `OpCode`, `IDUnit`, `ordernummer`, `Multiplier`, `MaxValue`, `MinValue`, `DefaultValue`, `Average`, `Visual`, `ValueVisible`, `LuaControl`, `spnnr`, `spnImplemented`, `DiagModuleNumber`, `IdMaster`, `TimeStamp`, `Gauge`) VALUES ('2a000000000000000000000000000001', 'Turbo angle', 'TURBOANGLE', 'can', '1', '1.000000', '0', '0', '0', '0', '1', '1', '0', '0', '0', '0', 'all', '14-12-2026 12.00.00.000', '1');
INSERT INTO dbparameter (`ID`, `Name`, `OpCode`, `IDUnit`, `ordernummer`, `Multiplier`, `MaxValue`, `MinValue`, `DefaultValue`, `Average`, `Visual`, `ValueVisible`, `LuaControl`, `spnnr`, `spnImplemented`, `DiagModuleNumber`, `IdMaster`, `TimeStamp`) VALUES ('2a000000000000000000000000000002', 'Turbo duty cycle', 'TURBOSND', 'can', '2', '1.000000', '0', '0', '0', '0', '1', '1', '0', '0', '0', '0', 'all', '14-12-2026 12.00.00.000');
INSERT INTO dbparameter (`ID`, `Name`, `OpCode`, `IDUnit`, `ordernummer`, `Multiplier`, `MaxValue`, `MinValue`, `DefaultValue`, `Average`, `Visual`, `ValueVisible`, `LuaControl`, `spnnr`, `spnImplemented`, `DiagModuleNumber`, `IdMaster`, `TimeStamp`) VALUES ('2a000000000000000000000000000003', 'Cable id 1', 'CABLEID1', 'value', '3', '1.000000', '0', '0', '0', '0', '1', '1', '1', '0', '0', '0', 'all', '14-12-2026 12.00.00.000');
INSERT INTO dbparameter (`ID`, `Name`, `OpCode`, `IDUnit`, `ordernummer`, `Multiplier`, `MaxValue`, `MinValue`, `DefaultValue`, `Average`, `Visual`, `ValueVisible`, `LuaControl`, `spnnr`, `spnImplemented`, `DiagModuleNumber`, `IdMaster`, `TimeStamp`) VALUES ('2a000000000000000000000000000004', 'Cable id 2', 'CABLEID2', 'value', '4', '1.000000', '0', '0', '0', '0', '1', '1', '1', '0', '0', '0', 'all', '14-12-2026 12.00.00.000');
INSERT INTO dbparameter (`ID`, `Name`, `OpCode`, `IDUnit`, `ordernummer`, `Multiplier`, `MaxValue`, `MinValue`, `DefaultValue`, `Average`, `Visual`, `ValueVisible`, `LuaControl`, `spnnr`, `spnImplemented`, `DiagModuleNumber`, `IdMaster`, `TimeStamp`) VALUES ('2a000000000000000000000000000010', 'Turbotester list', 'TTT', 'list', '5', '1.000000', '0', '0', '0', '0', '1', '1', '0', '0', '0', '0', 'all', '14-12-2026 12.00.00.000');
INSERT INTO dbparameter (`ID`, `Name`, `OpCode`, `IDUnit`, `ordernummer`, `Multiplier`, `MaxValue`, `MinValue`, `DefaultValue`, `Average`, `Visual`, `ValueVisible`, `LuaControl`, `spnnr`, `spnImplemented`, `DiagModuleNumber`, `IdMaster`, `TimeStamp`, `Gauge`) VALUES ('2a000000000000000000000000000011', 'Turboactuator list', 'TURBOACTLST', 'list', '6', '1.000000', '0', '0', '0', '0', '1', '1', '0', '0', '0', '0', 'all', '14-12-2026 12.00.00.000', '1');
INSERT INTO dbparameter (`ID`, `Name`, `OpCode`, `IDUnit`, `ordernummer`, `Multiplier`, `MaxValue`, `MinValue`, `DefaultValue`, `Average`, `Visual`, `ValueVisible`, `LuaControl`, `spnnr`, `spnImplemented`, `DiagModuleNumber`, `IdMaster`, `TimeStamp`) VALUES ('2a000000000000000000000000000012', 'Turbo angle list', 'TURBOANGLLST', 'list', '7', '1.000000', '0', '0', '0', '0', '1', '1', '0', '0', '0', '0', 'all', '14-12-2026 12.00.00.000');
INSERT INTO dbparameter (`ID`, `Name`, `OpCode`, `IDUnit`, `ordernummer`, `Multiplier`, `MaxValue`, `MinValue`, `DefaultValue`, `Average`, `Visual`, `ValueVisible`, `LuaControl`, `spnnr`, `spnImplemented`, `DiagModuleNumber`, `IdMaster`, `TimeStamp`) VALUES ('2a000000000000000000000000000013', 'Turbo torque list', 'TURBOTRQLST', 'list', '8', '1.000000', '0', '0', '0', '0', '1', '1', '0', '0', '0', '0', 'all', '14-12-2026 12.00.00.000');
INSERT INTO dbparameter (`ID`, `Name`, `OpCode`, `IDUnit`, `ordernummer`, `Multiplier`, `MaxValue`, `MinValue`, `DefaultValue`, `Average`, `Visual`, `ValueVisible`, `LuaControl`, `spnnr`, `spnImplemented`, `DiagModuleNumber`, `IdMaster`, `TimeStamp`) VALUES ('2a000000000000000000000000000014', 'Turbo diff list', 'TURBODIFFLST', 'list', '9', '1.000000', '0', '0', '0', '0', '1', '1', '0', '0', '0', '0', 'all', '14-12-2026 12.00.00.000');
INSERT INTO dbparameter (`ID`, `Name`, `OpCode`, `IDUnit`, `ordernummer`, `Multiplier`, `MaxValue`, `MinValue`, `DefaultValue`, `Average`, `Visual`, `ValueVisible`, `LuaControl`, `spnnr`, `spnImplemented`, `DiagModuleNumber`, `IdMaster`, `TimeStamp`, `Gauge`) VALUES ('2a000000000000000000000000000015', 'Script result', 'ALREVEXOK', 'boolean', '10', '1.000000', '0', '0', '0', '1', '1', '1', '1', '0', '0', '0', 'all', '14-12-2026 12.00.00.000', '1');
INSERT INTO dbparameter (`ID`, `Name`, `OpCode`, `IDUnit`, `ordernummer`, `Multiplier`, `MaxValue`, `MinValue`, `DefaultValue`, `Average`, `Visual`, `ValueVisible`, `LuaControl`, `spnnr`, `spnImplemented`, `DiagModuleNumber`, `IdMaster`, `TimeStamp`, `Gauge`) VALUES ('2a000000000000000000000000000016', 'Test passed', 'PASSED', 'boolean', '11', '1.000000', '0', '0', '0', '0', '1', '1', '1', '0', '0', '0', 'all', '14-12-2026 12.00.00.000', '0');
INSERT INTO dbparameter (`ID`, `Name`, `OpCode`, `IDUnit`, `ordernummer`, `Multiplier`, `MaxValue`, `MinValue`, `DefaultValue`, `Average`, `Visual`, `ValueVisible`, `LuaControl`, `spnnr`, `spnImplemented`, `DiagModuleNumber`, `IdMaster`, `TimeStamp`, `Gauge`) VALUES ('2a000000000000000000000000000017', 'Test failed', 'FAILED', 'boolean', '12', '1.000000', '0', '0', '0', '0', '1', '1', '1', '0', '0', '0', 'all', '14-12-2026 12.00.00.000', '0');
INSERT INTO dbparameter (`ID`, `Name`, `OpCode`, `IDUnit`, `ordernummer`, `Multiplier`, `MaxValue`, `MinValue`, `DefaultValue`, `Average`, `Visual`, `ValueVisible`, `LuaControl`, `spnnr`, `spnImplemented`, `DiagModuleNumber`, `IdMaster`, `TimeStamp`, `Gauge`) VALUES ('2a000000000000000000000000000018', 'Log info', 'LOGINFO', 'value', '13', '1.000000', '0', '0', '0', '0', '1', '1', '1', '0', '0', '0', 'all', '14-12-2026 12.00.00.000', '0');
INSERT INTO dbparameter (`ID`, `Name`, `OpCode`, `IDUnit`, `ordernummer`, `Multiplier`, `MaxValue`, `MinValue`, `DefaultValue`, `Average`, `Visual`, `ValueVisible`, `LuaControl`, `spnnr`, `spnImplemented`, `DiagModuleNumber`, `IdMaster`, `TimeStamp`, `Gauge`) VALUES ('2a000000000000000000000000000019', 'Diagnose info', 'DIAGINFO', 'value', '14', '1.000000', '0', '0', '0', '0', '1', '1', '1', '0', '0', '0', 'all', '14-12-2026 12.00.00.000', '0');
INSERT INTO dbcanlibrec (`ID`, `IDlen`, `CanId`, `Size`, `dByte`, `dBit`, `Multiplier`, `Offset`, `Display`, `Endianness`, `Conditional`, `Name`, `Code`, `Comment`, `Tabel`, `ordernummer`, `messageLength`, `IDLibrary`, `IDParameter`, `In_out`) VALUES ('3b000000000000000000000000000001', '11', '00000301', '16', '0', '0', '0.100000', '0.000000', 'udec', 'lsb', '', 'Turbo angle', 'TURBOANGLE', '', '', '1', '8', '1c2d3e4f5a6b7c8d9e0f1a2b3c4d5e6f', '2a000000000000000000000000000001', '0');
INSERT INTO dbcanlibrec (`ID`, `IDlen`, `CanId`, `Size`, `dByte`, `dBit`, `Multiplier`, `Offset`, `Display`, `Endianness`, `Conditional`, `Name`, `Code`, `Comment`, `Tabel`, `ordernummer`, `messageLength`, `IDLibrary`, `IDParameter`, `In_out`) VALUES ('3b000000000000000000000000000002', '11', '00000300', '8', '0', '0', '1.000000', '0.000000', 'udec', 'lsb', '', 'Duty cycle', 'DUTYCYCLE', '', '', '2', '8', '1c2d3e4f5a6b7c8d9e0f1a2b3c4d5e6f', '2a000000000000000000000000000002', '1');
INSERT INTO dbcanlibrec (`ID`, `IDlen`, `CanId`, `Size`, `dByte`, `dBit`, `Multiplier`, `Offset`, `Display`, `Endianness`, `Conditional`, `Name`, `Code`, `Comment`, `Tabel`, `ordernummer`, `messageLength`, `IDLibrary`, `IDParameter`, `In_out`) VALUES ('3b000000000000000000000000000003', '11', '00000301', '8', '2', '0', '1.000000', '-40.000000', 'udec', 'lsb', '', 'Temperature', 'TEMP', '', '', '3', '8', '1c2d3e4f5a6b7c8d9e0f1a2b3c4d5e6f', '', '0');
INSERT INTO dbcanlibrec (`ID`, `IDlen`, `CanId`, `Size`, `dByte`, `dBit`, `Multiplier`, `Offset`, `Display`, `Endianness`, `Conditional`, `Name`, `Code`, `Comment`, `Tabel`, `ordernummer`, `messageLength`, `IDLibrary`, `IDParameter`, `In_out`) VALUES ('3b000000000000000000000000000004', '11', '00000301', '16', '3', '0', '0.100000', '0.000000', 'udec', 'lsb', '', 'Extra duty cycle', 'EXTRADC', '', '', '4', '8', '1c2d3e4f5a6b7c8d9e0f1a2b3c4d5e6f', '', '0');
INSERT INTO dbturboact (`ID`, `Name`, `ActType`, `IdCommunication`, `CableConfig`, `Treelevel`, `PwmFrequency`, `AngleTolerance`, `TorqueTolerance`, `MaxDutycycle`, `MinDutycycle`, `BaseAddress`, `RequestAddress`, `DataAddress`, `BaseAddressLen`, `RequestAddressLen`, `DataAddressLen`, `CloseAngle`, `OpenAngle`, `WorkAngle`, `PWMActive`, `TestOK`, `DirectionCw`, `TimeStamp`, `IdMaster`) VALUES ('5f0c1a7e2b3d4c5e6f708192a3b4c5d6', 'Golden unit', '', '1', '', '0', '140', '2.000000', '5.000000', '900', '100', '0', '768', '769', '11', '11', '11', '12.000000', '12.000000', '96.000000', '1', '0', '1', '14-12-2026 12.00.00.000', '');
INSERT INTO dbturboact (`ID`, `Name`, `ActType`, `IdCommunication`, `CableConfig`, `Treelevel`, `PwmFrequency`, `AngleTolerance`, `TorqueTolerance`, `MaxDutycycle`, `MinDutycycle`, `BaseAddress`, `RequestAddress`, `DataAddress`, `BaseAddressLen`, `RequestAddressLen`, `DataAddressLen`, `CloseAngle`, `OpenAngle`, `WorkAngle`, `PWMActive`, `TestOK`, `DirectionCw`, `TimeStamp`, `IdMaster`) VALUES ('6a1b2c3d4e5f60718293a4b5c6d7e8f9', 'Actuator 1', '', '1', '', '1', '140', '2.000000', '5.000000', '900', '100', '0', '768', '769', '11', '11', '11', '12.000000', '12.000000', '96.000000', '1', '0', '1', '14-12-2026 12.10.00.000', '5f0c1a7e2b3d4c5e6f708192a3b4c5d6');
INSERT INTO dbturbodata (`Id`, `Angle`, `DutyCycle`, `Torque`, `MeasureIndex`, `ClockWise`, `TorqueTest`, `IdMaster`) VALUES ('4c000000000000000000000000000001', '0.000000', '10.000000', '0.000000', '0', '1', '0', '5f0c1a7e2b3d4c5e6f708192a3b4c5d6');
INSERT INTO dbturbodata (`Id`, `Angle`, `DutyCycle`, `Torque`, `MeasureIndex`, `ClockWise`, `TorqueTest`, `IdMaster`) VALUES ('4c000000000000000000000000000002', '48.000000', '50.000000', '0.000000', '1', '1', '0', '5f0c1a7e2b3d4c5e6f708192a3b4c5d6');
INSERT INTO dbturbodata (`Id`, `Angle`, `DutyCycle`, `Torque`, `MeasureIndex`, `ClockWise`, `TorqueTest`, `IdMaster`) VALUES ('4c000000000000000000000000000003', '96.000000', '90.000000', '0.000000', '2', '1', '0', '5f0c1a7e2b3d4c5e6f708192a3b4c5d6');
INSERT INTO dbturbodata (`Id`, `Angle`, `DutyCycle`, `Torque`, `MeasureIndex`, `ClockWise`, `TorqueTest`, `IdMaster`) VALUES ('4c000000000000000000000000000004', '1.000000', '10.000000', '0.000000', '0', '1', '0', '6a1b2c3d4e5f60718293a4b5c6d7e8f9');
INSERT INTO dbturbodata (`Id`, `Angle`, `DutyCycle`, `Torque`, `MeasureIndex`, `ClockWise`, `TorqueTest`, `IdMaster`) VALUES ('4c000000000000000000000000000005', '49.000000', '50.000000', '0.000000', '1', '1', '0', '6a1b2c3d4e5f60718293a4b5c6d7e8f9');
INSERT INTO dbturbodata (`Id`, `Angle`, `DutyCycle`, `Torque`, `MeasureIndex`, `ClockWise`, `TorqueTest`, `IdMaster`) VALUES ('4c000000000000000000000000000006', '95.000000', '90.000000', '0.000000', '2', '1', '0', '6a1b2c3d4e5f60718293a4b5c6d7e8f9');
INSERT INTO dbparametercontrol (`ID`, `NAME`, `IDPARAMETER`, `IDCONTROL`, `NeedleBackColor`, `NeedleColor`, `NeedleType`, `NeedleSize`, `ControlBackColor`, `ControlRimColor`, `ControlDigitsColor`, `ControlScaleColor`, `ControlScaleNumbersColor`, `ControlScaleRulerColor`, `ControlPreRangeColor`, `ControlPostRangeColor`, `ControlSize`, `ControlHeight`, `ControlFromAngle`, `ControlToAngle`, `ControlNumberOfDiv`, `ControlNumberOfSubDiv`, `ControlShowdigits`, `ControlScaleTransparent`, `ControlDefaultScale`, `IDUnit`, `MaxValue`, `DefaultValue`, `MinValue`, `GreenMax`, `GreenMin`, `ScriptFileName`, `X`, `Y`, `GlossinessAlpha`, `EnumIndex`) VALUES ('7d000000000000000000000000000001', 'Actuators', '2a000000000000000000000000000011', '1ffdf19e981d49cc928c5e7daed2f834', '#FFFFFF', '0', '0', '2', '#FFFFFF', '#000000', '#000000', '#008000', '#000000', '#000000', '#FFFF00', '#FF0000', '260', '340', '0', '270', '12', '3', '1', '0', '0', '', '0', '0', '0', '0', '0', '', '3', '640', '40', '0');
INSERT INTO dbparametercontrol (`ID`, `NAME`, `IDPARAMETER`, `IDCONTROL`, `NeedleBackColor`, `NeedleColor`, `NeedleType`, `NeedleSize`, `ControlBackColor`, `ControlRimColor`, `ControlDigitsColor`, `ControlScaleColor`, `ControlScaleNumbersColor`, `ControlScaleRulerColor`, `ControlPreRangeColor`, `ControlPostRangeColor`, `ControlSize`, `ControlHeight`, `ControlFromAngle`, `ControlToAngle`, `ControlNumberOfDiv`, `ControlNumberOfSubDiv`, `ControlShowdigits`, `ControlScaleTransparent`, `ControlDefaultScale`, `IDUnit`, `MaxValue`, `DefaultValue`, `MinValue`, `GreenMax`, `GreenMin`, `ScriptFileName`, `X`, `Y`, `GlossinessAlpha`, `EnumIndex`) VALUES ('7d000000000000000000000000000002', 'Turbo angle', '2a000000000000000000000000000001', '9c1d3e675b0a4f2e8d612a7c4b9e0f11', '#FFFFFF', '0', '0', '2', '#FFFFFF', '#000000', '#000000', '#008000', '#000000', '#000000', '#FFFF00', '#FF0000', '200', '200', '0', '270', '12', '3', '1', '0', '0', '', '120', '0', '0', '120', '0', '', '3', '920', '40', '0');
INSERT INTO dbparametercontrol (`ID`, `NAME`, `IDPARAMETER`, `IDCONTROL`, `NeedleBackColor`, `NeedleColor`, `NeedleType`, `NeedleSize`, `ControlBackColor`, `ControlRimColor`, `ControlDigitsColor`, `ControlScaleColor`, `ControlScaleNumbersColor`, `ControlScaleRulerColor`, `ControlPreRangeColor`, `ControlPostRangeColor`, `ControlSize`, `ControlHeight`, `ControlFromAngle`, `ControlToAngle`, `ControlNumberOfDiv`, `ControlNumberOfSubDiv`, `ControlShowdigits`, `ControlScaleTransparent`, `ControlDefaultScale`, `IDUnit`, `MaxValue`, `DefaultValue`, `MinValue`, `GreenMax`, `GreenMin`, `ScriptFileName`, `X`, `Y`, `GlossinessAlpha`, `EnumIndex`) VALUES ('7d000000000000000000000000000003', 'Script result', '2a000000000000000000000000000015', '4a317102a6e54e03881340da6ca64a17', '#FFFFFF', '0', '0', '2', '#FFFFFF', '#000000', '#000000', '#008000', '#000000', '#000000', '#FF0000', '#FF0000', '80', '80', '0', '270', '12', '3', '0', '0', '1', '', '1', '0', '0', '1', '0', '', '215', '920', '40', '0');
