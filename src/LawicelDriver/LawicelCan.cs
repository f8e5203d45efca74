namespace LawicelDriver
{
    /// <summary>
    /// The CANUSB adapter as chosen with the Lawicel option. It is the same adapter with the same
    /// command set, reached through the same FTDI driver, so it is a CanUsbOs.
    /// </summary>
    public class LawicelCan : FTDIport.CanUsbOs
    {
    }
}
