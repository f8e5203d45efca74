/*
 * Normal and mastertype are aliases of Master (0); Sub is 1 and detail is 2.
 */
namespace Diagnose
{
	public enum ListType
	{
		Master,
		Sub,
		detail,
		Normal = Master,
		mastertype = Master
	};
}
