/*
 * Byte-level HexPort over one FTD2XX_NET FTDI handle. Open selects the device by serial number,
 * sets a 4 ms latency and a carriage-return event character, and records the serial. Write sends a
 * byte array and throws on any failure. Received bytes are pulled by polling: GetBuffer checks how
 * many are waiting and ReadBuffer takes them all. Separate helpers switch the chip into or out of
 * synchronous bit-bang mode, and Read samples one input pin.
 */
using FTD2XX_NET;
using System;
using System.IO.Ports;

namespace FTDIport
{
    public class FTDIKlinePort : HexPort
    {
        public override event EventHandler HexMessageReceived;

        protected override void OnHexMessagereceived(byte[] message, EventArgs e)
        {
            if (HexMessageReceived != null)
                HexMessageReceived(message, e);
        }

        protected FTDI _ftdi = new FTDI();
        private string _ftdiSerial = "";
        public bool hex = false;

        public int BaudRate = 0;
        public int DataBits = 0;
        public int ReadTimeout = 0;
        public int WriteTimeout = 0;

        public string PortName = "";

        public FTDIKlinePort()
        {
        }

        public override void Reset()
        {
            _ftdi.ResetPort();
        }

        public bool setBaudrate(uint baudrate)
        {
            return _ftdi.SetBaudRate(baudrate) == FTDI.FT_STATUS.FT_OK;
        }

        public override bool IsOpen()
        {
            return _ftdi.IsOpen;
        }

        public string SerialNumber()
        {
            return (_ftdiSerial);
        }

        public bool setBitBang(byte mask)
        {
            return _ftdi.SetBitMode(mask, (byte)FTDI.FT_BIT_MODES.FT_BIT_MODE_SYNC_BITBANG) == FTDI.FT_STATUS.FT_OK;
        }

        /// <summary>
        /// Passes FT_BIT_MODE_RESET with mask 0x1 to leave bit-bang mode. Both bit-mode helpers
        /// return true only when the driver reports FT_OK.
        /// </summary>
        public bool resetBitBang()
        {
            return _ftdi.SetBitMode(0x1, (byte)FTDI.FT_BIT_MODES.FT_BIT_MODE_RESET) == FTDI.FT_STATUS.FT_OK;
        }

        /// <summary>
        /// Tx true purges the transmit buffer and false purges the receive buffer. Returns true
        /// only when the purge reports FT_OK.
        /// </summary>
        public override bool FlushPort(bool Tx)
        {
            FTDI.FT_STATUS ftStatus;

            if (Tx)
            {
                ftStatus = _ftdi.Purge((uint)FTDI.FT_PURGE.FT_PURGE_TX);
            }
            else
            {
                ftStatus = _ftdi.Purge((uint)FTDI.FT_PURGE.FT_PURGE_RX);
            }

            return (ftStatus == FTDI.FT_STATUS.FT_OK);
        }

        /// <summary>
        /// Unlike Open, this always uses the generic open and sends stopBits before parity, with
        /// the enum values cast straight to bytes. It sets neither latency nor event character and
        /// records no serial.
        /// </summary>
        public bool OpenPort(string portName, int baudRate = 9600, int databits = 8, Parity parity = Parity.None, StopBits stopBits = StopBits.None) //"COM1"
        {
            return (_ftdi.OpenBySerialNumber_generic(portName, (uint)baudRate, (byte)databits, (byte)stopBits, (byte)parity) == FTDI.FT_STATUS.FT_OK);
        }

        public override bool Open(string portName, int baudRate = 9600, int databits = 8, Parity parity = Parity.None, StopBits stopBits = StopBits.None) //"COM1"
        {
            bool retVal = false;

            // An empty portName returns false without touching the driver.
            if (portName != "")
            {
                try
                {
                    _ftdi.Purge((uint)FTDI.FT_PURGE.FT_PURGE_TX | (uint)FTDI.FT_PURGE.FT_PURGE_RX);

                    // Any argument that differs from the defaults 9600, 8, None, None selects the
                    // generic open with those values. With all defaults the device is opened by
                    // serial number alone.
                    if (baudRate != 9600 || databits != 8 || parity != Parity.None || stopBits != StopBits.None)
                        _ftdi.OpenBySerialNumber_generic(portName, (uint)baudRate, (byte)databits, (byte)stopBits, (byte)parity);
                    else
                        _ftdi.OpenBySerialNumber(portName);

                    if (_ftdi.IsOpen)
                    {
                        // After a successful open this sets the latency timer to 4 ms, enables
                        // byte 13 as the event character and leaves the error character disabled.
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
                    // Any driver exception clears the stored serial and is rethrown as a plain
                    // Exception with a fixed message.
                    throw new Exception("Call to FTDI DLL caused an exception");
                }
            }
            return retVal;
        }

        /// <summary>
        /// Returns true whenever the handle ends up closed, even if it was never open, and then
        /// clears the stored serial.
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
        /// rxBytes receives the count written. The method never returns false: a non-OK status or a
        /// short write throws, so asking for 10 bytes and writing 8 raises the length error.
        /// </summary>
        public override bool Write(byte[] msgtx)
        {
            bool retVal = false;

            UInt32 rxBytes = 0;

            FTDI.FT_STATUS ftStatus = this._ftdi.Write(msgtx, msgtx.Length, ref rxBytes);
            if (ftStatus != FTDI.FT_STATUS.FT_OK)
                throw new Exception("FTDI Write Status ERROR: " + ftStatus);

            if (rxBytes < msgtx.Length)
                throw new Exception("FTDI Write Length ERROR: " + ftStatus + " length " + msgtx.Length + " written " + rxBytes);
            retVal = true;

            return retVal;
        }

        /// <summary>
        /// Samples the pin states and keeps only bit 1, so the result is 0 or 2 and never 1. Pins
        /// 0x03 give 2.
        /// </summary>
        public byte Read()
        {
            byte pins = 0;
            _ftdi.GetPinStates(ref pins);
            return ((byte)((pins & 0x2)));
        }

        /// <summary>
        /// True only when the query succeeds and at least chars_needed bytes are waiting.
        /// GetBuffer(0) is true whenever the query succeeds.
        /// </summary>
        public bool GetBuffer(uint chars_needed)
        {
            bool Status = false;
            uint recCharsAvailable = 0;

            FTDI.FT_STATUS ftStatus = this._ftdi.GetRxBytesAvailable(ref recCharsAvailable);
            if (ftStatus == FTDI.FT_STATUS.FT_OK)
                Status = (recCharsAvailable >= chars_needed);
            return (Status);
        }

        /// <summary>
        /// Reads everything the driver reports as waiting in one call. Returns null when nothing is
        /// waiting or a status is not FT_OK, and throws if fewer bytes arrive than were reported.
        /// </summary>
        public byte[] ReadBuffer()
        {
            uint recCharsAvailable = 0;

            FTDI.FT_STATUS ftStatus = this._ftdi.GetRxBytesAvailable(ref recCharsAvailable);
            if (ftStatus == FTDI.FT_STATUS.FT_OK)
            {
                byte[] recChars = new byte[recCharsAvailable];
                uint bytesRead = 0;

                ftStatus = this._ftdi.Read(recChars, recCharsAvailable, ref bytesRead);
                if (ftStatus == FTDI.FT_STATUS.FT_OK)
                {
                    if (recCharsAvailable != bytesRead)
                        throw new Exception("Expected=" + recCharsAvailable + ", Actual=" + bytesRead);

                    if (bytesRead > 0)
                        return recChars;
                }
            }
            return null;
        }
    }
}
