/*
 * Declares enums in three namespaces, covering diagnosis, J1939 messaging and I/O configuration.
 * Members without explicit values are numbered from 0 in order, so each such enum defaults to its
 * first member, for example DISPLAY_NONE or ENDIANNESS_ERR. The PGN-style enums carry explicit
 * numbers, and several numbers appear in more than one type.
 */
using System.Collections.Generic;
using System.IO.Ports;
using InitDatabase;
using J1939Protocol;

namespace Diagnose
{
	#region Enums

	public enum BaseFrequency
	{
		MHZ1_DIV = 23,
		MHZ4_DIV = 24,
		MHZ12_DIV = 25,
		MHZ48_DIV = 26
	}

	enum CanDisplay
	{
		DISPLAY_NONE,
		DISPLAY_TEXT,
		DISPLAY_SDEC,
		DISPLAY_UDEC,
		DISPLAY_HEX,
		DISPLAY_BIN,
		DISPLAY_BOOL,
		DISPLAY_TABLE
	}

	/// <summary>
	/// ENDIANNESS_ERR is 0, so a value that was never set reads as the error state.
	/// </summary>
	enum CanEndianness
	{
		ENDIANNESS_ERR,
		ENDIANNESS_LSB,
		ENDIANNESS_MSB
	}

	public enum Device
	{
		None,
		Power,
		IODevice,
		Modbus,
		Canbus_in,
		CanBus_out,
		Diagnose,
		SPN,
		List,
		Command,
		Lua,
		Implemented,
        Rest
	}

	public enum IOPortType
	{
		Digital,
		Analog,
		Counter,
		Timer,
		I2C,
		DCOut,
		PWMin,
		Sample,
		DCin,
		Divisor,
		BaseFrequency,
		Frequency,
		TFrequency,
		Sample2,
		Sample3,
		Sample4,
		DutyCycle,
		Pulse
	}

	public enum ParameterValueType
	{
		enumerator,
		boolean,
		value,
		list,
		Command
	}

	public enum PlotLineSerie
	{
		Line,
		Bar,
		Coloumn,
		Dots,
		Aerea,
		Pie,
		None
	}

	enum ResponseUnit
	{
		TRText,
		TRValue
	}

	enum Typeresponse
	{
		ROK,
		RCommaDelimited,
		RValue,
		R10,
		RTrueFalse,
		RDegrees,
		RAdaptValue,
		ROffsetValue
	}

	#endregion
}

namespace InitDatabase
{
	#region Enums

	enum AddressRequest
	{
		RQST = 59904
	}

	enum BrakesPGN
	{
		EBC5 = 64964,
		EBC2 = 65215,
		EBC1 = 61441,
		/// <summary>
		/// TSC1 is 0 here and in EnginePGN.
		/// </summary>
		TSC1 = 0
	}

	enum EnginePGN
	{
		ET1 = 65262,
		AMB = 65269,
		LFC = 65257,
		EEC1 = 61444,
		EEC2 = 61443,
		IC1 = 65270,
		TCO1 = 65132,
		EEC3 = 65247,
		CCVS = 65265,
		TSC1 = 0
	}

	enum TransmissionControlPGN
	{
		TC1 = 256,
		CI = 65259,
		VI = 65260
	}

	enum TransportPGN
	{
		TPCM = 60416,
		TPDT = 60160
	}

	#endregion
}

namespace J1939Protocol
{
	#region Enums

	public enum ECUType
	{
		ECUEngine,
		ECUBreaksystem,
		ECUTransmission,
		ECUAll
	}

	/// <summary>
	/// transportProtocolConnMgt, transportProtocolDataTransfer and requestMessage hold the same
	/// numbers as TransportPGN.TPCM, TransportPGN.TPDT and AddressRequest.RQST, so casts between
	/// these enums keep the number.
	/// </summary>
	public enum PNGMessageType
	{
		transportProtocolConnMgt = 60416,
		transportProtocolDataTransfer = 60160,
		requestMessage = 59904,
		diagnosticErrorCodes = 65226,
		TransmissionConfig = 65250,
		EnigneConfig = 65251
	}

	#endregion
}
