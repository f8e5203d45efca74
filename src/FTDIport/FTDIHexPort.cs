using FTD2XX_NET;
using System;
using System.IO.Ports;
using System.Threading;

namespace FTDIport
{
    /// <summary>
    /// Byte port on an FTDI adapter (the Modbus port): the FTDI K-line port whose received bytes
    /// are raised as HexMessageReceived. A background thread waits for the driver's receive event
    /// and passes all waiting bytes on at once, on that thread.
    /// </summary>
    public class FTDIHexPort : FTDIKlinePort, IDisposable
    {
        AutoResetEvent fdtiRxvdDataEvent;
        readonly Thread parserTask;

        public FTDIHexPort()
        {
            fdtiRxvdDataEvent = new AutoResetEvent(false);

            // The thread starts before any port is opened and blocks on the event until Open
            // registers it with the driver.
            parserTask = new Thread(parserTask_DoWork);
            parserTask.IsBackground = true;
            parserTask.Start();
        }

        void parserTask_DoWork()
        {
            while (true)
            {
                fdtiRxvdDataEvent.WaitOne();

                byte[] recBytes = ReadBuffer();
                if (recBytes != null)
                    OnHexMessagereceived(recBytes, EventArgs.Empty);
            }
        }

        public override bool Open(string portName, int baudRate = 9600, int databits = 8, Parity parity = Parity.None, StopBits stopBits = StopBits.None)
        {
            if (!base.Open(portName, baudRate, databits, parity, stopBits))
                return false;

            // RXCHAR notification sets fdtiRxvdDataEvent, which wakes the parser loop.
            _ftdi.SetEventNotification((uint)FTDI.FT_EVENTS.FT_EVENT_RXCHAR, fdtiRxvdDataEvent);
            PortName = portName;
            return true;
        }

        public void Dispose()
        {
            ClosePort();
        }
    }
}
