using Buffer;
using CanBus;
using CanUsbComponent;
using Diagnose;
using FTD2XX_NET;
using System;
using System.Globalization;
using System.Text;
using System.Threading;

namespace FTDIport
{
    /// <summary>
    /// CANUSB adapter (FTDIID.CANUSB) on an FTDI chip, driven by its ASCII command set. Every
    /// command ends in CR: "Sn" sets speed code n (the ECBps value 0..8), "O" opens and "C" closes
    /// the CAN channel, "F" reads the status flags, "tiiildd.." and "Tiiiiiiiildd.." send a
    /// standard or extended frame of l bytes. The adapter answers CR for done (z or Z before the CR
    /// for a frame sent) and BEL for refused. Received frames come as t/T lines; a background
    /// thread turns them into CanMess and raises MessageReceived on it.
    /// </summary>
    public class CanUsbOs : CanBusDongle
    {
        private const char CR = '\r';
        private const char BEL = '\a';

        #region protocol
        // The CANUSB command set has no extended status; this class's own convention asks for
        // status byte i (0..3) with "Ei" and takes the answer "Exx" (xx hexadecimal), as "F" is
        // answered "Fxx". Byte 3 bit 0 is the PWM fault.
        private const char ExtStatusCommand = 'E';
        #endregion protocol

        private FTDI _ftdi = new FTDI();
        private AdaptorState state = AdaptorState.Closed;
        private ECBps speed = ECBps.BaudNotSetup;
        private uint baudrate = 1000000;

        SizeQueue<string> replyQueue = new SizeQueue<string>(100);
        AutoResetEvent fdtiRxvdDataEvent = new AutoResetEvent(false);
        Thread parserTask;
        private StringBuilder rxLine = new StringBuilder();

        private string[] adapters = new string[0];
        private int adapterIndex = 0;

        /// <summary>
        /// Time in milliseconds the adapter gets to answer a command.
        /// </summary>
        private const int ReplyTimeout = 1000;

        public CanUsbOs()
        {
        }

        public override bool active
        {
            get { return state == AdaptorState.CanBusOpen; }
        }

        public override int getFirstAdapter(StringBuilder buf, int size)
        {
            adapters = new FTDIDevicelist().GetSerialnumbers((int)FTDIID.CANUSB);
            adapterIndex = -1;
            getNextAdapter(buf, size);
            return adapters.Length;
        }

        public override int getNextAdapter(StringBuilder buf, int size)
        {
            buf.Length = 0;
            adapterIndex++;
            if (adapterIndex >= adapters.Length)
                return 0;

            string serial = adapters[adapterIndex];
            buf.Append(serial.Length > size ? serial.Substring(0, size) : serial);
            return 1;
        }

        /// <summary>
        /// Connects to the adapter with SerialNumber (once) and sets the speed; the CAN channel is
        /// closed first, so a channel left open is taken off the bus. Calling it again while
        /// connected only sets the speed again.
        /// </summary>
        public override bool Open(ECBps speed, uint rs232Baudrate)
        {
            if (state == AdaptorState.CanBusOpen)
                return false;

            this.speed = speed;
            this.baudrate = rs232Baudrate;

            if (!_ftdi.IsOpen)
            {
                _ftdi.OpenBySerialNumber_generic(SerialNumber, rs232Baudrate, 8, 1, 0);
                if (!_ftdi.IsOpen)
                {
                    if (logging)
                        log.logging("CANUSB " + SerialNumber + " not found");
                    return false;
                }
                _ftdi.Purge((uint)FTDI.FT_PURGE.FT_PURGE_TX | (uint)FTDI.FT_PURGE.FT_PURGE_RX);
                // RXCHAR notification sets fdtiRxvdDataEvent, which wakes the parser loop.
                _ftdi.SetEventNotification((uint)FTDI.FT_EVENTS.FT_EVENT_RXCHAR, fdtiRxvdDataEvent);
                _ftdi.SetLatency(4);
                rxLine.Length = 0;

                // A reading thread still running from an earlier connection reads for this one too.
                if (parserTask == null || !parserTask.IsAlive)
                {
                    parserTask = new Thread(parserTask_DoWork);
                    parserTask.IsBackground = true;
                    parserTask.Start();
                }

                Command("C");
            }
            state = AdaptorState.ConnectedToInterface;

            bool result = Command("S" + ((int)speed).ToString()) == "";
            if (logging)
                log.logging("CANUSB " + SerialNumber + " speed " + BaudRate() + (result ? " set" : " refused"));
            return result;
        }

        public override bool ReOpen()
        {
            return Open(speed, baudrate);
        }

        public override bool Start()
        {
            if (state == AdaptorState.CanBusOpen)
                return true;
            if (state == AdaptorState.Closed)
                return false;

            if (Command("O") != "")
                return false;
            state = AdaptorState.CanBusOpen;
            return true;
        }

        public override bool Stop()
        {
            if (state != AdaptorState.CanBusOpen)
                return false;

            if (Command("C") != "")
                return false;
            state = AdaptorState.ConnectedToInterface;
            return true;
        }

        public override bool Close()
        {
            Stop();
            lock (_ftdi)
            {
                _ftdi.Close();
            }
            state = AdaptorState.Closed;
            return true;
        }

        /// <summary>
        /// Sends message as a t/T frame (r/R without data for a remote frame). The adapter's
        /// acknowledgement is not waited for, so a receive handler may send too.
        /// </summary>
        public override bool SendMsg(CanMess message)
        {
            if (state != AdaptorState.CanBusOpen)
                return false;

            int length = Math.Max(0, Math.Min(8, message.DataLength));
            StringBuilder frame = new StringBuilder();
            if (message.ExtendedId)
            {
                frame.Append(message.Rtr ? 'R' : 'T');
                frame.Append((message.CanId & 0x1FFFFFFF).ToString("X8"));
            }
            else
            {
                frame.Append(message.Rtr ? 'r' : 't');
                frame.Append((message.CanId & 0x7FF).ToString("X3"));
            }
            frame.Append(length);
            if (!message.Rtr)
            {
                for (int i = 0; i < length; i++)
                    frame.Append(message.AlterData[i].ToString("X2"));
            }
            frame.Append(CR);

            if (logging)
                log.logging("CANUSB send " + frame.ToString().TrimEnd(CR));
            return Write(frame.ToString());
        }

        public override byte GetStatusInfo()
        {
            byte flags = StatusByte("F");
            if (logging)
                log.logging("CANUSB status " + new CanStatusFlags(flags).ToString());
            return flags;
        }

        /// <summary>
        /// Extended status byte index (0..3), 0 when the adapter does not answer.
        /// </summary>
        public override byte GetExtStatusInfo(int index)
        {
            return StatusByte(ExtStatusCommand.ToString() + index);
        }

        /// <summary>
        /// The byte xx of the answer to cmd, which starts with cmd's letter ("Fxx" to "F"); 0 when
        /// the adapter does not answer so.
        /// </summary>
        private byte StatusByte(string cmd)
        {
            byte value = 0;
            string reply = Command(cmd);
            if (reply != null && reply.Length == 3 && reply[0] == cmd[0])
                byte.TryParse(reply.Substring(1), NumberStyles.HexNumber, null, out value);
            return value;
        }

        /// <summary>
        /// "500 kBit/s" for ECBps.Baud500kBps, "not set" for BaudNotSetup.
        /// </summary>
        public override string BaudRate()
        {
            int[] kBitRates = { 10, 20, 50, 100, 125, 250, 500, 800, 1000 };
            if ((int)speed < 0 || (int)speed >= kBitRates.Length)
                return "not set";
            return kBitRates[(int)speed] + " kBit/s";
        }

        /// <summary>
        /// Sends cmd and returns the answer without its CR: "" for done, the text of an answer
        /// such as "F00", or null when the adapter refused (BEL) or did not answer in time.
        /// </summary>
        private string Command(string cmd)
        {
            string reply = null;
            lock (_ftdi)
            {
                replyQueue.Clear();
                if (!Write(cmd + CR))
                    return null;
                if (!replyQueue.Dequeue(out reply, ReplyTimeout))
                    return null;
            }
            if (reply == BEL.ToString())
            {
                if (logging)
                    log.logging("CANUSB " + SerialNumber + " refused " + cmd);
                return null;
            }
            return reply;
        }

        private bool Write(string text)
        {
            if (!_ftdi.IsOpen)
                return false;
            uint written = 0;
            FTDI.FT_STATUS ftStatus = _ftdi.Write(text, text.Length, ref written);
            return ftStatus == FTDI.FT_STATUS.FT_OK && written == text.Length;
        }

        /// <summary>
        /// Reads while the device is open and splits what arrives into answers and frames. The
        /// thread ends after Close.
        /// </summary>
        void parserTask_DoWork()
        {
            while (_ftdi.IsOpen)
            {
                fdtiRxvdDataEvent.WaitOne(100);

                uint recCharsAvailable = 0;
                if (_ftdi.GetRxBytesAvailable(ref recCharsAvailable) != FTDI.FT_STATUS.FT_OK || recCharsAvailable == 0)
                    continue;

                string recChars;
                uint bytesRead = 0;
                if (_ftdi.Read(out recChars, recCharsAvailable, ref bytesRead) != FTDI.FT_STATUS.FT_OK)
                    continue;

                foreach (char c in recChars)
                {
                    if (c == BEL)
                    {
                        replyQueue.Enqueue(BEL.ToString());
                    }
                    else if (c == CR)
                    {
                        string line = rxLine.ToString();
                        rxLine.Length = 0;
                        if (line.Length > 0 && "tTrR".IndexOf(line[0]) >= 0)
                        {
                            CanMess message = ParseFrame(line);
                            if (message != null)
                                OnMessageReceived(message, EventArgs.Empty);
                        }
                        else if (line != "z" && line != "Z")
                        {
                            // z and Z acknowledge a sent frame; SendMsg does not wait for them.
                            replyQueue.Enqueue(line);
                        }
                    }
                    else
                    {
                        rxLine.Append(c);
                    }
                }
            }
        }

        /// <summary>
        /// Turns a t, T, r or R line into a CanMess with Data and AlterData alike; a line that is
        /// too short or not hexadecimal gives null. Characters after the data (a time stamp) are
        /// ignored.
        /// </summary>
        private CanMess ParseFrame(string line)
        {
            bool extended = char.IsUpper(line[0]);
            bool rtr = char.ToLower(line[0]) == 'r';
            int idLength = extended ? 8 : 3;
            int id;
            int length;

            if (line.Length < idLength + 2
                || !int.TryParse(line.Substring(1, idLength), NumberStyles.HexNumber, null, out id)
                || !int.TryParse(line.Substring(idLength + 1, 1), out length)
                || length > 8
                || (!rtr && line.Length < idLength + 2 + 2 * length))
                return null;

            CanMess message = new CanMess();
            message.CanId = id;
            message.ExtendedId = extended;
            message.Rtr = rtr;
            message.DataLength = length;
            for (int i = 0; i < length && !rtr; i++)
            {
                if (!byte.TryParse(line.Substring(idLength + 2 + 2 * i, 2), NumberStyles.HexNumber, null, out message.Data[i]))
                    return null;
            }
            message.CopyData2AlterData();
            makeinfo(message);
            if (logging)
                log.logging("CANUSB received " + line);
            return message;
        }
    }
}
