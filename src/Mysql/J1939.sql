-- The J1939 database of the embedded MySQL server, as a J1939 bench opens it (setup
-- ActiveDatabase.J1939: the DataBaseControl opens the database named after the setup and hands it
-- to J1939Lists). Built with Turbo.sql into the same data folder (see Database.targets). The
-- tables are the ones J1939Lists reads: spnandpgnalt (parameter groups and their SPNs),
-- sourceaddressesalt, manufacturersalt and slotsalt, and dbparameter for the SPN parameters it
-- couples to them. The rows are the few the components' example uses: EEC1 (engine speed), ET1
-- (coolant temperature), the request and DM1, and the engine and a service tool as addresses.
-- Each statement ends at the end of a line (bootstrap mode).
CREATE DATABASE J1939;
USE J1939;

CREATE TABLE spnandpgnalt (
  `ID` VARCHAR(32),
  `PGN` INT,
  `ParameterGroupLabel` text,
  `PGNLength` text,
  `TransmissionRate` text,
  `Acronym` text,
  `pos` text,
  `SPNlength` INT,
  `SPN` INT,
  `Name` text,
  `Description` text,
  `DataRange` text,
  `OperationalRange` text,
  `Resolution` text,
  `Offset` text,
  `Units` text,
  `DateSPNAddedToPGN` text,
  `StatusOfSPNAdditionToPGN` text,
  `DateSPNModified` text,
  `StatusSPN` text,
  `SPNDoc` text,
  `PGNDoc` text,
  `BitField` text,
  PRIMARY KEY (ID)
) ENGINE=Aria TRANSACTIONAL=0;

CREATE TABLE sourceaddressesalt (
  `ID` VARCHAR(32),
  `AdresId` INT,
  `Name` text,
  `Notes` text,
  `DateModified` text,
  `Status` text,
  PRIMARY KEY (ID)
) ENGINE=Aria TRANSACTIONAL=0;

CREATE TABLE manufacturersalt (
  `ID` VARCHAR(32),
  `IDMAN` INT,
  `MANUFACTURER` text,
  `LOCATION` text,
  `DateLastModified` text,
  `Status` text,
  PRIMARY KEY (ID)
) ENGINE=Aria TRANSACTIONAL=0;

CREATE TABLE slotsalt (
  `ID` VARCHAR(32),
  `SLOTIdentifier` INT,
  `SLOTName` text,
  `SLOTType` text,
  `Scaling` text,
  `Range` text,
  `Offset` text,
  `Length` text,
  `Status` text,
  `DateModified` text,
  PRIMARY KEY (ID)
) ENGINE=Aria TRANSACTIONAL=0;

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

INSERT INTO spnandpgnalt (`ID`, `PGN`, `ParameterGroupLabel`, `PGNLength`, `TransmissionRate`, `Acronym`, `pos`, `SPNlength`, `SPN`, `Name`, `DataRange`, `Resolution`, `Offset`, `Units`) VALUES ('7a000000000000000000000000000001', 61444, 'Electronic Engine Controller 1', '8', '20 ms', 'EEC1', '4-5', 16, 190, 'Engine Speed', '0 to 8031.875 rpm', '0.125 rpm/bit', '0', 'rpm');
INSERT INTO spnandpgnalt (`ID`, `PGN`, `ParameterGroupLabel`, `PGNLength`, `TransmissionRate`, `Acronym`, `pos`, `SPNlength`, `SPN`, `Name`, `DataRange`, `Resolution`, `Offset`, `Units`) VALUES ('7a000000000000000000000000000002', 65262, 'Engine Temperature 1', '8', '1 s', 'ET1', '1', 8, 110, 'Engine Coolant Temperature', '-40 to 210 deg C', '1 deg C/bit', '-40', 'deg C');
INSERT INTO spnandpgnalt (`ID`, `PGN`, `ParameterGroupLabel`, `PGNLength`, `TransmissionRate`, `Acronym`, `pos`, `SPNlength`, `SPN`, `Name`, `DataRange`, `Resolution`, `Offset`, `Units`) VALUES ('7a000000000000000000000000000003', 59904, 'Request', '3', 'On request', 'RQST', '1-3', 24, 2540, 'Parameter Group Number (RQST)', '0 to 16777215', '1 PGN/bit', '0', '');
INSERT INTO spnandpgnalt (`ID`, `PGN`, `ParameterGroupLabel`, `PGNLength`, `TransmissionRate`, `Acronym`, `pos`, `SPNlength`, `SPN`, `Name`, `DataRange`, `Resolution`, `Offset`, `Units`) VALUES ('7a000000000000000000000000000004', 65226, 'Active Diagnostic Trouble Codes', 'Variable', '1 s', 'DM1', '3-6', 32, 1214, 'SPN, FMI, CM and OC of the active DTCs', '', '', '0', '');
INSERT INTO sourceaddressesalt (`ID`, `AdresId`, `Name`) VALUES ('7b000000000000000000000000000001', 0, 'Engine #1');
INSERT INTO sourceaddressesalt (`ID`, `AdresId`, `Name`) VALUES ('7b000000000000000000000000000002', 249, 'Off Board Diagnostic-Service Tool #1');
INSERT INTO dbparameter (`ID`, `Name`, `Eenheid`, `OpCode`, `IDUnit`, `ordernummer`, `Multiplier`, `MaxValue`, `MinValue`, `DefaultValue`, `Average`, `Visual`, `ValueVisible`, `UpdateTime`, `spnnr`, `spnStartByte`, `spnStartBit`, `numberOfBits`, `spnOffset`, `resolution`, `spnImplemented`, `LuaControl`, `DiagModuleNumber`, `PGN`, `IdMaster`, `TimeStamp`) VALUES ('7c000000000000000000000000000001', 'Engine Speed', 'rpm', '190', 'value', '1', '0.125', '0', '0', '800', '0', '1', '1', '100', '190', '4', '1', '16', '0', '0.125 rpm/bit', '1', '0', '0', '61444', 'all', '14-12-2026 12.00.00.000');
INSERT INTO dbparameter (`ID`, `Name`, `Eenheid`, `OpCode`, `IDUnit`, `ordernummer`, `Multiplier`, `MaxValue`, `MinValue`, `DefaultValue`, `Average`, `Visual`, `ValueVisible`, `UpdateTime`, `spnnr`, `spnStartByte`, `spnStartBit`, `numberOfBits`, `spnOffset`, `resolution`, `spnImplemented`, `LuaControl`, `DiagModuleNumber`, `PGN`, `IdMaster`, `TimeStamp`) VALUES ('7c000000000000000000000000000002', 'Engine Coolant Temperature', 'deg C', '110', 'value', '2', '1', '0', '0', '20', '0', '1', '1', '1000', '110', '1', '1', '8', '-40', '1 deg C/bit', '1', '0', '0', '65262', 'all', '14-12-2026 12.00.00.000');
