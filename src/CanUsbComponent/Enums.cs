/*
 * Adapter state, CAN frame mode and bit-rate codes; ECanBps numbers 0 to 9 match those of
 * CanBus.ECBps.
 */
namespace CanUsbComponent
{
    public enum AdaptorState
    {
        Closed = 0,
        ConnectedToInterface = 1,
        CanBusOpen = 2
    }

    public enum CanMode
    {
        CAN2A = 1,
        CAN2B = 2
    }

    public enum ECanBps
    {
        Baud10kBps = 0,
        Baud20kBps = 1,
        Baud50kBps = 2,
        Baud100kBps = 3,
        Baud125kBps = 4,
        Baud250kBps = 5,
        Baud500kBps = 6,
        Baud800kBps = 7,
        Baud1MBps = 8,
        BaudNotSetup = 9
    }
}
