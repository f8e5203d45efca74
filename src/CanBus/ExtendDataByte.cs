/*
 * Selects one of eight data bytes, D0 to D7 with values 0 to 7, or None with value 8.
 */
using System.Windows.Forms;

namespace CanBus
{
	public enum ExtendDataByte
	{
		D0,D1,D2,D3,D4,D5,D6,D7,None
	}
}
