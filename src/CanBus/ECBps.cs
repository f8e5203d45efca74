namespace CanBus
{
    /// <summary>
    /// Values 0–8 run from the slowest to the fastest rate, and 9 marks an unset rate.
    /// </summary>
    public enum ECBps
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
        BaudNotSetup = 9,

        // The adapter's own speed codes and the names the components use for them.
        S5 = Baud250kBps, CAN_SPEED_250K = Baud250kBps,
        S6 = Baud500kBps, CAN_SPEED_500K = Baud500kBps
    }
}
