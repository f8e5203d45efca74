/*
 * Abstract base for string ports. Subclasses supply the received-text event and its raise method,
 * Write, IsOpen, Open and ClosePort. The base keeps a logging switch that starts false and a Log
 * built with an empty string and false for subclasses to use.
 */
using Logging;
using System;
using System.IO.Ports;

namespace FTDIport
{
    public abstract class TextPort
    {
        public abstract event EventHandler TextMessageReceived;
        protected abstract void OnTextMessagereceived(string message, EventArgs e);

        public abstract bool Write(string message);
        public abstract bool IsOpen();
        public abstract bool Open(string portName, int baudRate = 0, int databits = 0, Parity parity = Parity.None, StopBits stopBits = StopBits.None);
        public abstract bool ClosePort();

        private bool _logging = false;

        public bool logging
        {
            get { return _logging; }
            set { _logging = value; }
        }

        protected Log log = new Log("", false);
    }
}
