using System;

namespace ComponentsExample
{
    /// <summary>
    /// The library components of the Diagnose part as another bench program would host them: the J1939
    /// simulator and monitor, then CAN record and replay. Prints what they show and ends.
    /// </summary>
    public class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            // The adapters are the FTDI stand-in's.
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("FTD2XX_DEVICES")))
                Environment.SetEnvironmentVariable("FTD2XX_DEVICES", "LWAC0001:CANUSB,LWAC0002:CANUSB");
            J1939Demo.Run();
            PlayDemo.Run();
        }
    }
}
