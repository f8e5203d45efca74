/*
 * Device filters: FtdiList passes RS232 for K-line and CANUSB for CAN.
 */
namespace FTDIport
{
    public enum FTDIID
    {
        ALL = 0,
        RS232 = 1,
        CANUSB = 2,
        ROSSTECH = 3
    }
}
