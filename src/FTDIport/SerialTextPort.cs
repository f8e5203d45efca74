/*
 * Wraps a System.IO.Ports SerialPort as a line-oriented text port. Open copies the requested line
 * settings onto the one SerialPort instance and opens it, Write sends text on it, and ClosePort
 * and Dispose release it. Open and ClosePort report their outcome twice, as the bool result and as
 * the Status text. Open must succeed before Write, since Write calls SerialPort.Write directly and
 * that throws on a closed port.
 */
using Logging;
using System;
using System.IO.Ports;

namespace FTDIport
{
    /// <summary>
    /// Text port over System.IO.Ports. TextMessageReceived is declared here, but no code shown
    /// raises it.
    /// </summary>
    class SerialTextPort : TextPort, IDisposable
    {
        public override event EventHandler TextMessageReceived;
        /// <summary>
        /// Status holds the text of the latest Open or ClosePort outcome and stays null until one
        /// of them runs.
        /// </summary>
        public string Status;

        protected override void OnTextMessagereceived(string message, EventArgs e)
        {
            if (TextMessageReceived != null)
                TextMessageReceived(message, e);
        }

        /// <summary>
        /// This always returns true; a write failure, such as a closed port or the 1000 ms write
        /// timeout set by Open, surfaces as an exception instead.
        /// </summary>
        public override bool Write(string message)
        {
            // CR is appended to every message; callers pass text without a terminator.
            comport.Write(message + "\r");
            if (logging)
                log.logging("message send: " + message);
            return (true);
        }
        public override bool IsOpen()
        {
            return (comport.IsOpen);
        }

        public override bool Open(string portName, int baudRate = 0, int databits = 0, Parity parity = Parity.None, StopBits stopBits = StopBits.None)
        {
            if (!comport.IsOpen)
            {
                comport.PortName = portName;
                // Values of zero or less keep the current setting, so Open("COM3") on a fresh
                // object keeps SerialPort's 9600 baud and 8 data bits.
                if (baudRate > 0) comport.BaudRate = baudRate;
                if (databits > 0) comport.DataBits = databits;
                comport.Parity = parity;
                // None is used as the skip value because SerialPort does not accept StopBits.None.
                if (stopBits != StopBits.None) comport.StopBits = stopBits;
                comport.ReadTimeout = 1000;
                comport.WriteTimeout = 1000;

                try
                {
                    comport.Open();
                }
                catch (Exception ex)
                {
                    // This open failure is not logged even when logging is on, unlike
                    // SerialHexPort.
                    Status = "Error opening " + portName + ": " + ex.Message;
                    return (false);
                }
                Status = portName + " opened successfully";
                if (logging)
                    log.logging(Status);
                return (true);
            }
            Status = portName + " already opened";
            if (logging)
                log.logging(Status);
            return (false);
        }

        public override bool ClosePort()
        {
            if (comport.IsOpen)
            {
                try
                {
                    comport.Close();
                }
                catch (Exception ex)
                {
                    // Close failures are likewise returned without logging.
                    Status = "Error closing " + comport.PortName + ": " + ex.Message;
                    return (false);
                }
                Status = comport.PortName + " closed successfully";
                if (logging)
                    log.logging(Status);
                return (true);
            }
            // A second ClosePort in a row lands here and returns false.
            Status = comport.PortName + " is not open";
            if (logging)
                log.logging(Status);
            return (false);
        }

        public void Dispose()
        {
            if (comport != null)
            {
                comport.Dispose();
            }
        }

        /// <summary>
        /// One SerialPort lives for the whole object and is reused by each Open and ClosePort pair;
        /// Dispose does not replace it.
        /// </summary>
        private SerialPort comport = new SerialPort();

        public SerialTextPort()
        {
        }
    }
}
