/*
 * Selects IODevice (0), Motor (1) or PowerSupply (2).
 */
namespace parameterDevice
{
	enum SteerDevice
	{
		IODevice,
		Motor,
		PowerSupply
	}
}
