using System;
using System.Text;
using Base;

namespace Diagnose
{
    /// <summary>
    /// One CAN frame as the program keeps it (table dbcanmsg through DMCanMess). Data holds the
    /// original (received) bytes and AlterData the bytes to send; both start out identical. For
    /// 29-bit J1939 frames the identifier is read and written through Priority, PF, PS and SA.
    /// </summary>
    public class CanMess : PDBase
    {
        public byte[] Data { get; set; }

        public byte[] AlterData { get; set; }

        public int CanId { get; set; }

        /// <summary>
        /// Text of column CanId (hexadecimal).
        /// </summary>
        public string CanIdentifier
        {
            get { return CanId.ToString("X8"); }
            set { CanId = int.Parse(value.Trim(), System.Globalization.NumberStyles.HexNumber); }
        }

        public int DataLength { get; set; }

        public bool ExtendedId { get; set; }

        /// <summary>
        /// "29" for an extended identifier, "11" otherwise.
        /// </summary>
        public string Extended
        {
            get { return ExtendedId ? "29" : "11"; }
            set { ExtendedId = (value != null && value.Trim() == "29"); }
        }

        public bool Rtr { get; set; }

        /// <summary>
        /// "1" for a remote frame, "0" otherwise.
        /// </summary>
        public string strRtr
        {
            get { return Rtr ? "1" : "0"; }
            set { Rtr = (value != null && value.Trim() == "1"); }
        }

        public DateTime timestamp { get; set; }

        /// <summary>
        /// Time in milliseconds since the previous message of a run.
        /// </summary>
        public int DeltaTime { get; set; }

        public int Ordernumber { get; set; }

        public int Volgorde { get; set; }

        public string DiagnoseRunId { get; set; }

        private int count = 1;

        /// <summary>
        /// How often the frame was seen: 1 for a new frame. A monitor row takes over the info text
        /// of each newer frame of its kind and then counts it, so info ends in the count from 2 on,
        /// e.g. "12:00:00.000 3C0 2 01 02 (3)".
        /// </summary>
        public int Count
        {
            get { return count; }
            set
            {
                if (count > 1 && info.EndsWith(CountText()))
                    info = info.Remove(info.Length - CountText().Length);
                count = value;
                info += CountText();
            }
        }

        /// <summary>
        /// The end of the info text that shows the count: " (n)" from 2 on, else empty.
        /// </summary>
        private string CountText()
        {
            return count > 1 ? " (" + count.ToString() + ")" : "";
        }

        public bool MessSend { get; set; }

        /// <summary>
        /// J1939 priority, bits 26..28 of the identifier.
        /// </summary>
        public int Priority
        {
            get { return (CanId >> 26) & 0x07; }
            set { CanId = (CanId & ~(0x07 << 26)) | ((value & 0x07) << 26); }
        }

        /// <summary>
        /// J1939 PDU format, bits 16..23 of the identifier.
        /// </summary>
        public byte PF
        {
            get { return (byte)(CanId >> 16); }
            set { CanId = (CanId & ~(0xFF << 16)) | (value << 16); }
        }

        /// <summary>
        /// J1939 PDU specific (destination address or group extension), bits 8..15.
        /// </summary>
        public byte PS
        {
            get { return (byte)(CanId >> 8); }
            set { CanId = (CanId & ~(0xFF << 8)) | (value << 8); }
        }

        /// <summary>
        /// J1939 source address, bits 0..7.
        /// </summary>
        public byte SA
        {
            get { return (byte)CanId; }
            set { CanId = (CanId & ~0xFF) | value; }
        }

        /// <summary>
        /// A PDU1 frame (PF below 240) is addressed to PS, so PS is no part of its PGN.
        /// </summary>
        public bool J1939Command
        {
            get { return PF < 240; }
        }

        /// <summary>
        /// Parameter group number: data page, PF and (PDU2 only) PS. Setting it writes data page,
        /// PF and PS.
        /// </summary>
        public int PGN
        {
            get
            {
                if (J1939Command)
                    return (CanId >> 8) & 0x3FF00;
                return (CanId >> 8) & 0x3FFFF;
            }
            set { CanId = (CanId & ~(0x3FFFF << 8)) | ((value & 0x3FFFF) << 8); }
        }

        public CanMess()
            : base(true)
        {
            Data = new byte[8];
            AlterData = new byte[8];
            DiagnoseRunId = "";
            timestamp = DateTime.Now;
        }

        /// <summary>
        /// Builds the info text: time, identifier, length, data bytes and the count (see Count).
        /// </summary>
        public void makeInfo()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(timestamp.ToString("HH:mm:ss.fff"));
            sb.Append(" ");
            sb.Append(ExtendedId ? CanId.ToString("X8") : CanId.ToString("X3"));
            sb.Append(" ");
            sb.Append(DataLength.ToString());
            for (int i = 0; i < DataLength && i < Data.Length; i++)
                sb.Append(" " + Data[i].ToString("X2"));
            info = sb.ToString() + CountText();
        }

        /// <summary>
        /// Fill original data bytes (Data) with the bytes to send, to check for change.
        /// </summary>
        public void MakeOrgData()
        {
            Array.Copy(AlterData, Data, Data.Length);
        }

        public void CopyData2AlterData()
        {
            Array.Copy(Data, AlterData, AlterData.Length);
        }

        /// <summary>
        /// True when mess holds the same length and data bytes; otherwise its frame is copied in
        /// and false is returned.
        /// </summary>
        public bool CmpAndCopy(CanMess mess)
        {
            bool same = DataLength == mess.DataLength && ExtendedId == mess.ExtendedId && Rtr == mess.Rtr;
            for (int i = 0; same && i < Data.Length; i++)
                same = Data[i] == mess.Data[i];
            if (!same)
            {
                DataLength = mess.DataLength;
                ExtendedId = mess.ExtendedId;
                Rtr = mess.Rtr;
                Array.Copy(mess.Data, Data, Data.Length);
                Array.Copy(mess.AlterData, AlterData, AlterData.Length);
            }
            return same;
        }

        /// <summary>
        /// Takes over the received frame of mess (time, length, data) and its info text.
        /// </summary>
        public void Copyinfo(CanMess mess)
        {
            timestamp = mess.timestamp;
            DataLength = mess.DataLength;
            Array.Copy(mess.Data, Data, Data.Length);
            info = mess.info;
        }

        /// <summary>
        /// The 8 data bytes as one value, byte 0 least significant.
        /// </summary>
        public ulong CanData()
        {
            return BitConverter.ToUInt64(Data, 0);
        }

        public void ClearData()
        {
            Array.Clear(Data, 0, Data.Length);
            Array.Clear(AlterData, 0, AlterData.Length);
        }

        /// <summary>
        /// Opcode of a channel setup frame (C0 request, D0 positive reply): byte 1.
        /// </summary>
        public byte DiagSetupOpcode()
        {
            return Data[1];
        }

        /// <summary>
        /// The CAN id offered in bytes 4 (low) and 5 (high) of a setup frame; bit 4 of byte 5 set
        /// marks it invalid.
        /// </summary>
        public bool SetupCanIdValid()
        {
            return (Data[5] & 0x10) == 0;
        }

        public int DiagSetupCanId()
        {
            return Data[4] | ((Data[5] & 0x0F) << 8);
        }

        /// <summary>
        /// Timing byte of a parameter frame in milliseconds: bits 6..7 give the unit (0.1, 1, 10
        /// or 100 ms), bits 0..5 the count.
        /// </summary>
        public int DiagTime(int index)
        {
            int count = Data[index] & 0x3F;
            switch (Data[index] >> 6)
            {
                case 0:
                    return count / 10;
                case 1:
                    return count;
                case 2:
                    return count * 10;
                default:
                    return count * 100;
            }
        }
    }
}
