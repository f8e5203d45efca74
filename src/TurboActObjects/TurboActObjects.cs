/*
 * Declares enums for actuator control, memory map areas and communication modes; ACTtype carries
 * explicit codes listed out of numeric order.
 */
namespace TurboActObjects
{
	public enum ACTtype
	{
		CAN = 128,
		RPM = 0,
		AnalogPwm = 1,
		Analog = 2,
		internalPWM = 248,
		internalCAN = 252,
		Sweep = 255,
		UnstuckLeft = 224,
		UnstuckRight = 240,
		MotorOff = 254,
		Frequency = 3
	}

	public enum AtmelInfo
	{
		NEXTPAGE,
		SIGNATURE,
		WRITEFLASH,
		WRITEPAGE,
		ERASEFLASH,
		VERIFYFLASH,
		READFLASH,
		ENDREADFLASH,
		ACU
	}

	public enum Byte29
	{
		Direction,
		Diagnostic,
		RangeSweep,
		PWMorCAN,
		TestMode,
		EepromCheck,
		CanStatus,
		WriteInhibit
	}

	public enum MemoryMapRange
	{
		EEprom,
		Code,
		Ram,
		Stack,
		Data,
		Vectors,
		GNumber,
		Line0,
		Line2,
		Line3,
		Line5,
		Line7,
		Table,
		/// <summary>
		/// None is 13, so Line4 (14) and Line6 (15) come after it numerically.
		/// </summary>
		None,
		Line4,
		Line6
	}

	public enum TurboCommunicationType
	{
		None,
		Can,
		PWM,
		Analog,
		AnalogPwm
	}
}
