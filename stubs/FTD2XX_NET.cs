// Stand-in for FTD2XX_NET.FTDI, FTDI's managed wrapper of the D2XX driver (FTD2XX_NET.dll with
// ftd2xx.dll, not served by any package registry), with the members the program calls. Instead of
// USB devices it holds virtual devices listed in the environment variable FTD2XX_DEVICES as
// "serial:kind" items separated by commas, e.g. "LWAC0001:CANUSB,LWAC0002:CANUSB,FT000001:RS232"
// (without ":kind" a device is a CANUSB). The kind is the device description.
// * CANUSB: answers the adapter's ASCII commands (Sn, O, C, F, E, N, t/T/r/R frames; CR done, BEL
//   refused) and hands every frame sent on one device to the other devices with an open CAN
//   channel and to the actuators as a received t/T line (a virtual bus). A frame that nothing else
//   takes is not acknowledged, which sets the bus error flag (0x80) that F reports and clears.
//   "Ei" (CanUsbOs's own extended status request) answers the extended status byte i (0..3) as
//   "Exx": index 3 bit 0 (PWM fault) is set while no actuator is on the bus, every other bit is
//   clear.
// * RS232: the 1st and 2nd RS232 device listed form a null-modem pair (and the 3rd and 4th ...):
//   bytes written on one go to the other while it is open.
// * ACTUATOR: no FTDI device but a turbo actuator on the virtual CAN bus (Actuator.cs); it takes
//   every frame, so frames are acknowledged while one is listed.
// Nothing else: line settings, latency, bit modes and pins have no effect.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

namespace FTD2XX_NET
{
    /// <summary>
    /// One FTDI device handle.
    /// </summary>
    public class FTDI
    {
        public enum FT_STATUS
        {
            FT_OK = 0,
            FT_INVALID_HANDLE,
            FT_DEVICE_NOT_FOUND,
            FT_DEVICE_NOT_OPENED,
            FT_IO_ERROR,
            FT_INSUFFICIENT_RESOURCES,
            FT_INVALID_PARAMETER
        }

        public class FT_PURGE
        {
            public const byte FT_PURGE_RX = 0x01;
            public const byte FT_PURGE_TX = 0x02;
        }

        public class FT_EVENTS
        {
            public const uint FT_EVENT_RXCHAR = 0x00000001;
        }

        public class FT_BIT_MODES
        {
            public const byte FT_BIT_MODE_RESET = 0x00;
            public const byte FT_BIT_MODE_SYNC_BITBANG = 0x04;
        }

        public class FT_DEVICE_INFO_NODE
        {
            public string SerialNumber;
            public string Description;
        }

        private const string DevicesVariable = "FTD2XX_DEVICES";

        private static readonly object bus = new object();
        private static readonly List<FTDI> openDevices = new List<FTDI>();

        private string serial;
        private string kind;
        private readonly Queue<byte> rxBuffer = new Queue<byte>();
        private EventWaitHandle rxEvent;
        private readonly StringBuilder command = new StringBuilder();
        private int speed = -1;
        private bool channelOpen;
        private byte statusFlags;

        /// <summary>
        /// The listed FTDI devices or, with actuators set, the listed actuators (no FTDI devices).
        /// </summary>
        private static List<FT_DEVICE_INFO_NODE> Devices(bool actuators = false)
        {
            List<FT_DEVICE_INFO_NODE> devices = new List<FT_DEVICE_INFO_NODE>();
            string list = Environment.GetEnvironmentVariable(DevicesVariable) ?? "";
            foreach (string item in list.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = item.Trim().Split(':');
                FT_DEVICE_INFO_NODE device = new FT_DEVICE_INFO_NODE { SerialNumber = parts[0].Trim(), Description = parts.Length > 1 ? parts[1].Trim().ToUpper() : "CANUSB" };
                if ((device.Description == Actuator.Kind) == actuators)
                    devices.Add(device);
            }
            return devices;
        }

        public FT_STATUS GetNumberOfDevices(ref uint devcount)
        {
            devcount = (uint)Devices().Count;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS GetDeviceList(FT_DEVICE_INFO_NODE[] devicelist)
        {
            List<FT_DEVICE_INFO_NODE> devices = Devices();
            if (devicelist.Length < devices.Count)
                return FT_STATUS.FT_INVALID_PARAMETER;
            devices.CopyTo(devicelist);
            return FT_STATUS.FT_OK;
        }

        public bool IsOpen
        {
            get { lock (bus) { return openDevices.Contains(this); } }
        }

        public FT_STATUS OpenBySerialNumber(string serialnumber)
        {
            FT_DEVICE_INFO_NODE device = Devices().Find(d => d.SerialNumber == serialnumber);
            if (device == null)
                return FT_STATUS.FT_DEVICE_NOT_FOUND;
            lock (bus)
            {
                if (openDevices.Contains(this) || openDevices.Any(d => d.serial == serialnumber))
                    return FT_STATUS.FT_DEVICE_NOT_OPENED;
                serial = device.SerialNumber;
                kind = device.Description;
                rxBuffer.Clear();
                command.Length = 0;
                speed = -1;
                channelOpen = false;
                statusFlags = 0;
                openDevices.Add(this);
            }
            return FT_STATUS.FT_OK;
        }

        /// <summary>
        /// Opens with line settings; a virtual device has none.
        /// </summary>
        public FT_STATUS OpenBySerialNumber_generic(string serialnumber, uint baudrate, byte databits, byte stopbits, byte parity)
        {
            return OpenBySerialNumber(serialnumber);
        }

        public FT_STATUS Close()
        {
            lock (bus)
            {
                if (!openDevices.Remove(this))
                    return FT_STATUS.FT_INVALID_HANDLE;
                rxEvent = null;
            }
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS Purge(uint purgemask)
        {
            lock (bus)
            {
                if (!openDevices.Contains(this))
                    return FT_STATUS.FT_INVALID_HANDLE;
                if ((purgemask & FT_PURGE.FT_PURGE_RX) != 0)
                    rxBuffer.Clear();
            }
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS SetEventNotification(uint eventmask, EventWaitHandle eventhandle)
        {
            lock (bus)
            {
                if (!openDevices.Contains(this))
                    return FT_STATUS.FT_INVALID_HANDLE;
                rxEvent = (eventmask & FT_EVENTS.FT_EVENT_RXCHAR) != 0 ? eventhandle : null;
            }
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS GetRxBytesAvailable(ref uint rxqueue)
        {
            lock (bus)
            {
                if (!openDevices.Contains(this))
                    return FT_STATUS.FT_INVALID_HANDLE;
                rxqueue = (uint)rxBuffer.Count;
            }
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS Read(byte[] dataBuffer, uint numBytesToRead, ref uint numBytesRead)
        {
            lock (bus)
            {
                if (!openDevices.Contains(this))
                    return FT_STATUS.FT_INVALID_HANDLE;
                numBytesRead = 0;
                while (numBytesRead < numBytesToRead && numBytesRead < dataBuffer.Length && rxBuffer.Count > 0)
                    dataBuffer[numBytesRead++] = rxBuffer.Dequeue();
            }
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS Read(out string dataBuffer, uint numBytesToRead, ref uint numBytesRead)
        {
            byte[] bytes = new byte[numBytesToRead];
            FT_STATUS status = Read(bytes, numBytesToRead, ref numBytesRead);
            dataBuffer = Encoding.ASCII.GetString(bytes, 0, (int)numBytesRead);
            return status;
        }

        public FT_STATUS Write(string dataBuffer, int numBytesToWrite, ref uint numBytesWritten)
        {
            return Write(Encoding.ASCII.GetBytes(dataBuffer), numBytesToWrite, ref numBytesWritten);
        }

        public FT_STATUS Write(byte[] dataBuffer, int numBytesToWrite, ref uint numBytesWritten)
        {
            lock (bus)
            {
                if (!openDevices.Contains(this))
                    return FT_STATUS.FT_INVALID_HANDLE;
                byte[] bytes = dataBuffer.Take(numBytesToWrite).ToArray();
                numBytesWritten = (uint)bytes.Length;
                if (kind == "CANUSB")
                {
                    foreach (byte b in bytes)
                    {
                        if (b == '\r')
                        {
                            Execute(command.ToString());
                            command.Length = 0;
                        }
                        else
                        {
                            command.Append((char)b);
                        }
                    }
                }
                else if (kind == "RS232")
                {
                    List<string> pairs = Devices().Where(d => d.Description == "RS232").Select(d => d.SerialNumber).ToList();
                    int index = pairs.IndexOf(serial);
                    string partner = index >= 0 && (index ^ 1) < pairs.Count ? pairs[index ^ 1] : null;
                    FTDI other = openDevices.Find(d => d.serial == partner);
                    if (other != null)
                        other.Receive(bytes);
                }
            }
            return FT_STATUS.FT_OK;
        }

        /// <summary>
        /// One CANUSB command line (without its CR). Called under the bus lock.
        /// </summary>
        private void Execute(string line)
        {
            string reply = "\a";
            char cmd = line.Length > 0 ? line[0] : ' ';
            int length;

            if (cmd == 'S' && line.Length == 2 && line[1] >= '0' && line[1] <= '8' && !channelOpen)
            {
                speed = line[1] - '0';
                reply = "\r";
            }
            else if (cmd == 'O' && line.Length == 1 && !channelOpen && speed >= 0)
            {
                channelOpen = true;
                reply = "\r";
            }
            else if (cmd == 'C' && line.Length == 1 && channelOpen)
            {
                channelOpen = false;
                reply = "\r";
            }
            else if (cmd == 'F' && line.Length == 1 && channelOpen)
            {
                reply = "F" + statusFlags.ToString("X2") + "\r";
                statusFlags = 0;
            }
            else if (cmd == 'E' && line.Length == 2 && line[1] >= '0' && line[1] <= '3' && channelOpen)
            {
                reply = "E" + (line[1] == '3' && Devices(true).Count == 0 ? "01" : "00") + "\r";
            }
            else if (cmd == 'N' && line.Length == 1)
            {
                reply = "N" + serial.Substring(Math.Max(0, serial.Length - 4)) + "\r";
            }
            else if ("tTrR".IndexOf(cmd) >= 0 && channelOpen)
            {
                int idLength = char.IsUpper(cmd) ? 8 : 3;
                bool rtr = char.ToLower(cmd) == 'r';
                if (line.Length > idLength + 1 && int.TryParse(line.Substring(idLength + 1, 1), out length) && length <= 8
                    && line.Length == idLength + 2 + (rtr ? 0 : 2 * length)
                    && line.Substring(1).All(c => Uri.IsHexDigit(c)))
                {
                    List<FTDI> listeners = openDevices.FindAll(d => d != this && d.kind == "CANUSB" && d.channelOpen);
                    foreach (FTDI other in listeners)
                        other.Receive(Encoding.ASCII.GetBytes(line + "\r"));
                    List<FT_DEVICE_INFO_NODE> actuators = Devices(true);
                    foreach (FT_DEVICE_INFO_NODE actuator in actuators)
                    {
                        foreach (string answer in Actuator.Get(actuator.SerialNumber).Take(line))
                            foreach (FTDI device in openDevices.FindAll(d => d.kind == "CANUSB" && d.channelOpen))
                                device.Receive(Encoding.ASCII.GetBytes(answer + "\r"));
                    }
                    if (listeners.Count == 0 && actuators.Count == 0)
                        statusFlags |= 0x80;
                    reply = (char.IsUpper(cmd) ? "Z" : "z") + "\r";
                }
            }
            Receive(Encoding.ASCII.GetBytes(reply));
        }

        /// <summary>
        /// Bytes arriving at this device. Called under the bus lock.
        /// </summary>
        private void Receive(byte[] bytes)
        {
            foreach (byte b in bytes)
                rxBuffer.Enqueue(b);
            if (rxEvent != null)
                rxEvent.Set();
        }

        public FT_STATUS ResetPort()
        {
            return IsOpen ? FT_STATUS.FT_OK : FT_STATUS.FT_INVALID_HANDLE;
        }

        public FT_STATUS SetBaudRate(uint baudRate)
        {
            return IsOpen ? FT_STATUS.FT_OK : FT_STATUS.FT_INVALID_HANDLE;
        }

        public FT_STATUS SetLatency(byte latency)
        {
            return IsOpen ? FT_STATUS.FT_OK : FT_STATUS.FT_INVALID_HANDLE;
        }

        public FT_STATUS SetCharacters(byte eventChar, bool eventCharEnable, byte errorChar, bool errorCharEnable)
        {
            return IsOpen ? FT_STATUS.FT_OK : FT_STATUS.FT_INVALID_HANDLE;
        }

        public FT_STATUS SetBitMode(byte mask, byte bitMode)
        {
            return IsOpen ? FT_STATUS.FT_OK : FT_STATUS.FT_INVALID_HANDLE;
        }

        /// <summary>
        /// Nothing drives the pins of a virtual device, so they read high (idle).
        /// </summary>
        public FT_STATUS GetPinStates(ref byte bitMode)
        {
            bitMode = 0xFF;
            return IsOpen ? FT_STATUS.FT_OK : FT_STATUS.FT_INVALID_HANDLE;
        }
    }
}
