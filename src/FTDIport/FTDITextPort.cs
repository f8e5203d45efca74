/*
 * Text port that reads an FTDI device on a background worker. The constructor starts the worker,
 * which blocks on fdtiRxvdDataEvent. Open registers that event for receive-character
 * notifications, so each arrival wakes the worker to read all waiting characters as one string,
 * push it into a 1000-entry SizeQueue and report progress. The progress handler then takes one
 * string and raises TextMessageReceived, while ReadExisting lets callers poll the same queue.
 * Dispose closes the port, then cancels the worker and sets the event so the loop can exit.
 */
using Buffer;
using FTD2XX_NET;
using Logging;
using System;
using System.ComponentModel;
using System.IO.Ports;
using System.Threading;

namespace FTDIport
{
    public class FTDITextPort : TextPort, IDisposable
    {
        public override event EventHandler TextMessageReceived;

        SizeQueue<string> AsyncMsgRxvdQueue;
        AutoResetEvent fdtiRxvdDataEvent;
        readonly BackgroundWorker parserTask;

        protected override void OnTextMessagereceived(string message, EventArgs e)
        {
            if (TextMessageReceived != null)
                TextMessageReceived(message, e);
        }

        private FTDI _ftdi = new FTDI();
        private string _ftdiSerial = "";
        public bool hex = false;

        public int BaudRate = 0;
        public int DataBits = 0;
        public int ReadTimeout = 0;
        public int WriteTimeout = 0;

        public string PortName = "";

        public FTDITextPort()
        {
            AsyncMsgRxvdQueue = new SizeQueue<string>(1000);
            fdtiRxvdDataEvent = new AutoResetEvent(false);

            //Add the BackgroundWorker which continuously copies serial data 
            parserTask = new BackgroundWorker();
            parserTask.WorkerReportsProgress = true;
            parserTask.WorkerSupportsCancellation = true;
            parserTask.DoWork += new DoWorkEventHandler(parserTask_DoWork);
            parserTask.ProgressChanged += parserTask_ProgressChanged;

            if (!parserTask.IsBusy)
            {
                parserTask.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Runs through the SynchronizationContext captured when the constructor called
        /// RunWorkerAsync. With no subscriber the string stays queued for ReadExisting. If the
        /// queue is already empty, subscribers receive null.
        /// </summary>
        void parserTask_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (TextMessageReceived != null)
            {
                string nDataEl = "";
                bool res = AsyncMsgRxvdQueue.Dequeue(out nDataEl, 0);
                OnTextMessagereceived(nDataEl, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Does not block. Returns the oldest queued string, or null when the queue is empty,
        /// because Dequeue resets the out value to default.
        /// </summary>
        public string ReadExisting()
        {
            string result = "";
            AsyncMsgRxvdQueue.Dequeue(out result, 0);
            return (result);
        }

        void parserTask_DoWork(object sender, DoWorkEventArgs e)
        {
            uint recCharsAvailable = 0;
            // The loop runs until Dispose cancels the worker and signals the event.
            while (!parserTask.CancellationPending)
            {
                // Blocks until the driver signals received characters or Dispose sets the event.
                fdtiRxvdDataEvent.WaitOne();
                // Checked again after waking, so a wake from Dispose exits without reading the
                // device.
                if (parserTask.CancellationPending)
                    break;

                FTDI.FT_STATUS ftStatus = this._ftdi.GetRxBytesAvailable(ref recCharsAvailable);
                if (ftStatus == FTDI.FT_STATUS.FT_OK)
                {
                    string recChars;
                    uint bytesRead = 0;

                    ftStatus = this._ftdi.Read(out recChars, recCharsAvailable, ref bytesRead);
                    if (ftStatus == FTDI.FT_STATUS.FT_OK)
                    {
                        // A mismatch throws inside DoWork, which ends the loop, and no further
                        // text is read after that.
                        if (recCharsAvailable != bytesRead)
                            throw new Exception("Expected=" + recCharsAvailable + ", Actual=" + bytesRead);

                        if (bytesRead > 0)
                        {
                            // If 1000 strings are already waiting, SizeQueue empties them all
                            // before adding this one.
                            AsyncMsgRxvdQueue.Enqueue(recChars);
                            parserTask.ReportProgress(0);
                        }
                    }
                }
            }
        }

        public override bool IsOpen()
        {
            return _ftdi.IsOpen;
        }

        public string SerialNumber()
        {
            return (_ftdiSerial);
        }

        /// <summary>
        /// baudRate goes to the driver as given, including the default of 0. The device is always
        /// opened with 8 data bits and fixed stop and parity values of 1 and 0, whatever databits,
        /// parity and stopBits are passed.
        /// </summary>
        public override bool Open(string portName, int baudRate = 0, int databits = 0, Parity parity = Parity.None, StopBits stopBits = StopBits.None)
        {
            bool retVal = false;

            if (portName != "")
            {
                try
                {
                    _ftdi.Purge((uint)FTDI.FT_PURGE.FT_PURGE_TX | (uint)FTDI.FT_PURGE.FT_PURGE_RX);
                    _ftdi.OpenBySerialNumber_generic(portName, (uint)baudRate, 8, 1, 0);
                    if (_ftdi.IsOpen)
                    {
                        // Ties receive-character events to fdtiRxvdDataEvent. Without this, the
                        // worker stays blocked while data arrives.
                        _ftdi.SetEventNotification((uint)FTDI.FT_EVENTS.FT_EVENT_RXCHAR, fdtiRxvdDataEvent);
                        _ftdi.SetLatency(4);
                        _ftdi.SetCharacters(13, true, 0, false);

                        _ftdiSerial = portName;
                        retVal = true;
                    }
                    else
                    {
                        _ftdiSerial = "";
                    }
                }
                catch (Exception ex)
                {
                    _ftdiSerial = "";
                    throw new Exception("Call to FTDI DLL caused an exception");
                }
            }
            return retVal;
        }

        /// <summary>
        /// Returns true whenever the handle ends up closed, even if it was never open.
        /// </summary>
        public override bool ClosePort()
        {
            bool retVal = false;
            if (_ftdi.IsOpen == true)
            {
                lock (_ftdi)
                {
                    _ftdi.Purge((uint)FTDI.FT_PURGE.FT_PURGE_TX | (uint)FTDI.FT_PURGE.FT_PURGE_RX);
                    _ftdi.Close();
                }
            }
            if (_ftdi.IsOpen == false)
            {
                _ftdiSerial = "";
                retVal = true;
            }
            return retVal;
        }

        /// <summary>
        /// Sends message.Length characters. A non-OK status or a short write throws, so the method
        /// either returns true or throws.
        /// </summary>
        public override bool Write(string message)
        {
            bool retVal = false;

            uint rxBytes = 0;

            FTDI.FT_STATUS ftStatus = this._ftdi.Write(message, message.Length, ref rxBytes);
            if (ftStatus != FTDI.FT_STATUS.FT_OK)
                throw new Exception("FTDI Write Status ERROR: " + ftStatus);
            if (rxBytes < message.Length)
                throw new Exception("FTDI Write Length ERROR: " + ftStatus + " length " + message.Length + " written " + rxBytes);
            retVal = true;

            return retVal;
        }

        /// <summary>
        /// CancelAsync comes before Set, so the woken worker sees CancellationPending and leaves
        /// the loop instead of reading the closed device.
        /// </summary>
        public void Dispose()
        {
            ClosePort();

            if (parserTask != null)
            {
                parserTask.CancelAsync();
                if (fdtiRxvdDataEvent != null)
                    fdtiRxvdDataEvent.Set();
                parserTask.Dispose();
            }

            if (fdtiRxvdDataEvent != null)
            {
                fdtiRxvdDataEvent.Dispose();
            }
        }
    }
}
