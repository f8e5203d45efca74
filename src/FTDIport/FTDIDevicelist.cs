using FTD2XX_NET;
using System;
using System.Collections.Generic;

namespace FTDIport
{
    /// <summary>
    /// The FTDI devices present when it is made; the constructor throws when the driver cannot
    /// list them. A device is of an FTDIID kind when its description holds the kind's name (a
    /// CANUSB adapter describes itself as "CANUSB", a serial cable as "USB-RS232 Cable").
    /// </summary>
    public class FTDIDevicelist
    {
        private FTDI.FT_DEVICE_INFO_NODE[] devices;

        public FTDIDevicelist()
        {
            FTDI ftdi = new FTDI();
            uint count = 0;

            FTDI.FT_STATUS ftStatus = ftdi.GetNumberOfDevices(ref count);
            if (ftStatus != FTDI.FT_STATUS.FT_OK)
                throw new Exception("FTDI device count failed: " + ftStatus);

            devices = new FTDI.FT_DEVICE_INFO_NODE[count];
            ftStatus = ftdi.GetDeviceList(devices);
            if (ftStatus != FTDI.FT_STATUS.FT_OK)
                throw new Exception("FTDI device list failed: " + ftStatus);
        }

        /// <summary>
        /// Serial numbers of the devices of FTDIID type; FTDIID.ALL (0) gives every device.
        /// </summary>
        public string[] GetSerialnumbers(int type)
        {
            List<string> serialnrs = new List<string>();
            string kind = Enum.GetName(typeof(FTDIID), type);

            foreach (FTDI.FT_DEVICE_INFO_NODE device in devices)
            {
                if (device == null)
                    continue;
                if (type == (int)FTDIID.ALL || (kind != null && device.Description.ToUpper().Contains(kind)))
                    serialnrs.Add(device.SerialNumber);
            }
            return serialnrs.ToArray();
        }
    }
}
