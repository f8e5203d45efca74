using Logging;
using System;
using System.IO.Ports;

namespace FTDIport
{
    /// <summary>
    /// Common base for byte ports, the twin of TextPort. HexMessageReceived passes the received
    /// bytes as the sender. Logging is off by default, and log is shared by subclasses for status
    /// messages.
    /// </summary>
    public abstract class HexPort
    {
        public abstract event EventHandler HexMessageReceived;
        protected abstract void OnHexMessagereceived(byte[] message, EventArgs e);

        public abstract void Reset();
        public abstract bool Write(byte[] msgtx);
        public abstract bool IsOpen();
        public abstract bool FlushPort(bool Tx);
        public abstract bool Open(string portName, int baudRate = 0, int databits = 0, Parity parity = Parity.None, StopBits stopBits = StopBits.None);
        public abstract bool ClosePort();

        private bool _logging = false;

        public bool logging
        {
            get { return _logging; }
            set { _logging = value; }
        }

        /// <summary>
        /// This log is created with an empty name and with logging off.
        /// </summary>
        protected Log log = new Log("", false);
    }
}
