/*
 * Each value equals its Modbus function code, so a cast gives the code byte.
 */
namespace Devices
{
	internal enum ModbusFunctionType
	{
		Function3 = 3,
		Function6 = 6,
		Function16 = 16
	}
}
