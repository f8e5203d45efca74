/*
 * HexPort over a System.IO.Ports.SerialPort. The DataReceived handler reads all received bytes and
 * passes them to HexMessageReceived as a byte array. Open and ClosePort record their outcome as
 * text in Status and also log it when logging is on. Reset and FlushPort do no work.
 */
using System;
using System.IO.Ports;

namespace FTDIport
{
    class SerialHexPort : HexPort, IDisposable
    {
        public override event EventHandler HexMessageReceived;

        public string Status;

        public override void Reset()
        {
        }

        protected override void OnHexMessagereceived(byte[] message, EventArgs e)
        {
            if (HexMessageReceived != null)
                HexMessageReceived(message, e);
        }

        private SerialPort comport = new SerialPort();

        public SerialHexPort()
        {
            comport.DataReceived += comport_DataReceived;
        }

        /// <summary>
        /// SerialPort raises this on its own worker thread, so subscribers run off the caller's
        /// thread. The handler exits if the port has closed in the meantime. Otherwise it reads
        /// BytesToRead bytes, which may be zero and give an empty array.
        /// </summary>
        void comport_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            if (!comport.IsOpen)
                return;

            int nDataBytes = comport.BytesToRead;
            byte[] nDataEl = new byte[nDataBytes];
            comport.Read(nDataEl, 0, nDataBytes);

            OnHexMessagereceived(nDataEl, e);
        }

        /// <summary>
        /// Returns false only for a null array. Otherwise it writes every byte, and SerialPort
        /// throws TimeoutException if that takes longer than the 1000 ms set in Open.
        /// </summary>
        public override bool Write(byte[] msgtx)
        {
            if (msgtx != null)
            {
                comport.Write(msgtx, 0, msgtx.Length);
                return (true);
            }
            else
            {
                return (false);
            }
        }

        /// <summary>
        /// The arguments go to SerialPort; the defaults of 0 for baudRate and databits and no stop
        /// bits keep SerialPort's own settings.
        /// </summary>
        public override bool Open(string portName, int baudRate = 0, int databits = 0, Parity parity = Parity.None, StopBits stopBits = StopBits.None)
        {
            // Settings are applied only while the port is closed. An already open port returns
            // false, with Status saying so, and keeps its settings.
            if (!comport.IsOpen)
            {
                comport.PortName = portName;
                if (baudRate > 0) comport.BaudRate = baudRate;
                if (databits > 0) comport.DataBits = databits;
                comport.Parity = parity;
                if (stopBits != StopBits.None) comport.StopBits = stopBits;
                // Read and write timeouts are fixed at 1000 ms whatever the arguments are.
                comport.ReadTimeout = 1000;
                comport.WriteTimeout = 1000;

                try
                {
                    comport.Open();
                }
                catch (Exception ex)
                {
                    Status = "Error opening " + portName + ": " + ex.Message;
                    if (logging)
                        log.logging(Status);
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

        /// <summary>
        /// Returns true without purging either buffer.
        /// </summary>
        public override bool FlushPort(bool Tx)
        {
            return true;
        }
        public override bool IsOpen()
        {
            return (comport.IsOpen);
        }

        /// <summary>
        /// Returns false when the port is not open or Close throws, and true only after a
        /// successful close.
        /// </summary>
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
                    Status = "Error closing " + comport.PortName + ": " + ex.Message;
                    if (logging)
                        log.logging(Status);
                    return (false);
                }
                Status = comport.PortName + " closed successfully";
                if (logging)
                    log.logging(Status);
                return (true);
            }
            Status = comport.PortName + " is not open";
            if (logging)
                log.logging(Status);
            return (false);
        }

        /// <summary>
        /// Disposing the SerialPort also closes it if it is still open.
        /// </summary>
        public void Dispose()
        {
            if (comport != null)
            {
                comport.Dispose();
            }
        }
    }
}
