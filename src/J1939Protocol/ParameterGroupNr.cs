/*
 * Holds one J1939 parameter group built from a received CanMess: its decoded parameters, the CAN
 * frames that carry it and, for fault groups, a list of decoded DTCs. Incoming frames go through
 * Digest into the shared MessageData buffer, and AnalyseData then decodes every parameter either
 * from that buffer (transport groups) or from the single frame's 64-bit payload. The reverse path
 * runs through MakeData or MakeTransport, which encode parameter values back into the frames, and
 * SendNextMessage, which hands the frames out one per call. The _DataChanged flag is set by
 * parameter change events and cleared by each encode, so parameter values are re-encoded only when
 * flagged. Data frames with PGN 60160 carry a sequence number in byte 0 that places their 7
 * payload bytes in the buffer.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using Buffer;
using Diagnose;
using InitDatabase;
using System.Globalization;
using Base;
using Logging;

namespace J1939Protocol
{
    class ParameterGroupNr 
    {
        /// <summary>
        /// Used only to format decoded scaled values, so they use a dot as decimal separator
        /// whatever the machine's locale.
        /// </summary>
        CultureInfo culture = new CultureInfo("en-US");
        /// <summary>
        /// Buffer shared by Digest for reassembly, AnalyseData for decoding and MakeTransport for
        /// encoding; the constructor sizes it at (NumberOfPackages + 1) * 8 + 1 bytes, e.g. 33
        /// bytes for 3 packages.
        /// </summary>
        public ReadWriteBuffer MessageData;
        protected Log log = new Log("", false);

        /// <summary>
        /// One frame for a single-frame group. For a transport group it holds the data frames (PGN
        /// 60160), found by the sequence number in byte 0, plus the header frame when the group was
        /// built with create set.
        /// </summary>
        private List<CanMess> LocalCanMessList = new List<CanMess>();
        public ContextMenu contextMenu;
        public List<Parameter> ParameterList = new List<Parameter>();
        /// <summary>
        /// Filled only by ConvertErrorMessageListToDtc, which clears it first, so it reflects the
        /// last conversion only.
        /// </summary>
        private List<Dtc> LocalDtcList = new List<Dtc>();

        public List<CanMess> CanMessList
        {
            get
            {
                return LocalCanMessList;
            }
        }

        public List<Dtc> DtcList
        {
            get
            {
                return LocalDtcList;
            }
        }

        private string _Name = "";
        /// <summary>
        /// Raw lamp byte taken from byte 1 of the lowest-sequence frame in
        /// ConvertErrorMessageListToDtc.
        /// </summary>
        private byte Lamps;
        /// <summary>
        /// Assembled payload for DTC decoding; the MessageLength setter replaces it with a new
        /// zeroed array of that size.
        /// </summary>
        private byte[] data;
        private int _PGN;
        private int _MessageLength;
        private int deltaTime;
        private int _orderNr;
        private int _Updatetime;

        /// <summary>
        /// The lamp getters mask two bits each but do not shift them down: with Lamps = 0x5A they
        /// return 0x02, 0x08, 0x10 and 0x40, so compare against bit-position values, not 0 to 3.
        /// </summary>
        public int Lamp0 { get { return Lamps & 0x3; } }
        public int Lamp1 { get { return Lamps & 0xc; } }
        public int Lamp2 { get { return Lamps & 0x30; } }
        public int Lamp3 { get { return Lamps & 0xc0; } }

        public string Name
        {
            // Each read prefixes ORDERNR and PGN to the stored text, while the setter stores only
            // the text, so assigning Name its own value repeats the prefix.
            get { return ORDERNR + " " + PGN + " " + _Name; }
            set { _Name = value; }
        }
        public int PGN { get { return _PGN; } }
        public int SA
        {
            get;
        }

        /// <summary>
        /// Taken from the received frame, but for a transport group the constructor overwrites it
        /// with the carried PGN; SendNextMessage tests it against 65251.
        /// </summary>
        public int CanId
        {
            get;
            set;
        }

        public int MessageLength
        {
            get { return _MessageLength; }
            // Setting the length also allocates a fresh data array, dropping any bytes assembled
            // before.
            set
            {
                _MessageLength = value;
                data = new byte[_MessageLength];
            }
        }

        public int NumberOfPackages { get; set; }
        public DateTime TimeStamp
        {
            get
            {
                return _TimeStamp;
            }
            set
            {
                _TimeStamp = value;
            }
        }
        public int DeltaTime
        {
            get
            {
                return deltaTime;
            }
            set { deltaTime = value; }
        }

        /// <summary>
        /// True only for groups built from a PGN 60416 frame whose byte 0 is 32; it switches
        /// AnalyseData, MakeData, MakeTransport and decodeData between the buffer path and the
        /// single-frame path.
        /// </summary>
        public bool transport
        {
            get;
            set;
        }

        /// <summary>
        /// Interval in milliseconds between true results of Update, where 0 disables it.
        /// FillParameterList raises it to the largest positive update time among the parameters.
        /// </summary>
        public int Updatetime
        {
            get { return _Updatetime; }
            set { _Updatetime = value; }
        }

        public bool Add = true;
        private string acronym = "";
        public string Acronym
        {
            get { return acronym; }
            set { acronym = value; }
        }

        private bool send = false;
        public bool Send
        {
            get { return send; }
            set { send = value; }
        }

        /// <summary>
        /// Estimates written by FillParameterList: payload bytes plus packet count, and the packet
        /// count. The constructor's create path patches both into the header frame.
        /// </summary>
        private int transportMessagelen = 0;
        private int transportPackageNbr = 0;
        public int TransportMessagelen
        {
            get { return transportMessagelen; }
            set { transportMessagelen = value; }
        }
        public int TransportPackageNbr
        {
            get { return transportPackageNbr; }
            set { transportPackageNbr = value; }
        }

        private bool _Selected = false;
        public bool Selected
        {
            get { return _Selected; }
            set { _Selected = value; }
        }
        /// <summary>
        /// Starts true so the first MakeData or MakeTransport call encodes; parameter change events
        /// and SendNextMessage set it again.
        /// </summary>
        private bool _DataChanged = true;

        public bool DataChanged
        {
            get
            {
                return _DataChanged;
            }

            set
            {
                _DataChanged = value;
            }
        }

        public int ORDERNR
        {
            get
            {
                return _orderNr;
            }

            set
            {
                _orderNr = value;
            }
        }

        private DateTime _TimeStamp = DateTime.Now;
        InitDatabase.J1939Lists J1939Lijst;

        /// <summary>
        /// Returns true at most once per Updatetime milliseconds and restarts the interval from now
        /// when it does; with Updatetime 0 it always returns false.
        /// </summary>
        public bool Update()
        {
            bool update = false;
            if (Updatetime != 0)
            {
                int delta = (int)((DateTime.Now) - TimeStamp).TotalMilliseconds;
                // Example with Updatetime 100: 150 ms after TimeStamp it returns true and resets
                // TimeStamp, after 80 ms it returns false. A negative delta, with TimeStamp in the
                // future, also fires; otherwise updates would stall until the clock caught up.
                if (delta > Updatetime || delta < 0)
                {
                    update = true;
                    TimeStamp = DateTime.Now;
                }
            }
            return update;
        }

        /// <summary>
        /// Sets the parameter whose OpCode equals spnNr and returns true; with no match it returns
        /// false and changes nothing. If OpCodes repeat, only the first match is set.
        /// </summary>
        public bool SetParameterValue(string spnNr, double value)
        {
            {
                Parameter par = ParameterList.Find(cm => cm.OpCode == spnNr);
                if (par != null)
                {
                    par.Value = value;
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Hands out the group's frames one per call and re-encodes the payload around each round;
        /// null means nothing is sent on this call.
        /// </summary>
        public CanMess SendNextMessage()
        {
            // Single frame: every call goes through MakeData, which rebuilds only when
            // _DataChanged is set, and returns the same frame.
            if (CanMessList.Count == 1)
            {
                Send = false;
                MakeData();
                return CanMessList[0];
            }
            else if (CanMessList.Count > 1)
            {
                // For CanId 65251 the first call of a round forces a re-encode. MakeTransport also
                // clears every MessSend flag, and the first frame is then marked and returned.
                if (CanId == 65251 && !CanMessList[0].MessSend)
                {
                    _DataChanged = true;
                    MakeTransport();
                    CanMessList[0].MessSend = true;
                    return CanMessList[0];
                }
                else
                {
                    // Finds the first frame not yet marked sent and notes whether any frame before
                    // it was already sent.
                    CanMess nextSendMess = null;
                    bool SendAtleastOne = false;
                    foreach (CanMess cm in CanMessList)
                    {
                        if (!cm.MessSend)
                        {
                            nextSendMess = cm;
                            break;
                        }
                        else
                        {
                            SendAtleastOne = true;
                        }
                    }
                    // A frame is returned only when an earlier frame is already marked sent. With
                    // the first frame still unmarked neither branch runs, and the call returns
                    // null.
                    if (SendAtleastOne && nextSendMess != null)
                    {
                        nextSendMess.MessSend = true;
                        return nextSendMess;
                    }
                    else if (SendAtleastOne && nextSendMess == null)
                    {
                        // All frames sent: the round ends by clearing Send, and MakeTransport
                        // resets every MessSend flag so the next round starts from the first
                        // frame.
                        Send = false;
                        MakeTransport();
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Extracts a NumberOfBits-wide field from a 64-bit payload. StartByte is 1-based;
        /// startBit, when above 0, is a 1-based bit inside that byte, and 0 or less means bit 1.
        /// </summary>
        private ulong GetValue(ulong Data, int StartByte, int startBit, int NumberOfBits)
        {
            ulong mask = ulong.MaxValue;

            if (NumberOfBits > 0)
            {
                // NumberOfBits low ones; a zero or negative width gives an empty mask and a result
                // of 0.
                mask = mask >> (64 - NumberOfBits);
            }
            else
            {
                mask = 0;
            }
            int startbit = 0;
            if (startBit > 0)
            {
                // Example: StartByte 2 and startBit 3 give bit offset 8 + 2 = 10; with 4 bits the
                // mask is 0xF << 10, and bits 10 to 13 come back as 0 to 15.
                startbit = ((StartByte - 1) * 8) + (startBit - 1);
            }
            else
            {
                startbit = (StartByte - 1) * 8;
            }
            int shiftsize = startbit;
            // StartByte 0 or less would give a negative shift, so it is clamped to bit 0.
            if (shiftsize < 0)
            {
                shiftsize = 0;
            }
            mask = mask << shiftsize;
            return (Data & mask) >> shiftsize;
        }

        /// <summary>
        /// Writes paramValue into a field addressed as in GetValue: the field's bits in Data are
        /// cleared, then the shifted value is ORed in.
        /// </summary>
        private ulong SetValue(ulong Data, int StartByte, int startBit, int NumberOfBits, ulong paramValue)
        {
            ulong mask = ulong.MaxValue;

            if (NumberOfBits > 0)
            {
                mask = mask >> (64 - NumberOfBits);
            }
            else
            {
                mask = 0;
            }
            int startbit = 0;
            if (startBit > 0)
            {
                startbit = ((StartByte - 1) * 8) + (startBit - 1);
            }
            else
            {
                startbit = (StartByte - 1) * 8;
            }
            int shiftsize = startbit;
            if (shiftsize < 0)
            {
                shiftsize = 0;
            }
            mask = mask << shiftsize;

            mask = ~mask;
            // paramValue is not trimmed to NumberOfBits, so it must fit the field: 0x1F written to
            // a 4-bit field at offset 10 also sets bit 14 of the neighbouring field.
            paramValue = paramValue << shiftsize;
            ulong Value = Data & mask;
            Value |= paramValue;
            return Value;
        }

        /// <summary>
        /// Returns Data with every bit of the addressed field set to one, using GetValue's
        /// addressing.
        /// </summary>
        private ulong SetValueNotImplemented(ulong Data, int StartByte, int startBit, int NumberOfBits)
        {
            ulong mask = ulong.MaxValue;

            if (NumberOfBits > 0)
            {
                mask = mask >> (64 - NumberOfBits);
            }
            else
            {
                mask = 0;
            }
            int startbit = 0;
            if (startBit > 0)
            {
                startbit = ((StartByte - 1) * 8) + (startBit - 1);
            }
            else
            {
                startbit = (StartByte - 1) * 8;
            }
            int shiftsize = startbit;
            if (shiftsize < 0)
            {
                shiftsize = 0;
            }
            mask = mask << shiftsize;
            return Data | mask;
        }

        /// <summary>
        /// Returns the first frame whose byte 0 equals ordernr, or null.
        /// </summary>
        private CanMess GetTransportMessage(byte ordernr)
        {
            return LocalCanMessList.Find(cm => cm.Data[0] == ordernr);
        }

        /// <summary>
        /// Adds an empty data frame (PGN 60160, PS 255, priority 6, 8 bytes). It has the sequence
        /// number in byte 0 and 0xFF in bytes 1 to 7 of Data and AlterData, and MakeTransport later
        /// fills bytes 1 to 7 from MessageData.
        /// </summary>
        private void AddTransportmessage(byte ordernr)
        {
            CanMess cm = new CanMess();
            cm.PGN = 60160;
            cm.PS = 255;
            cm.Priority = 6;
            cm.DataLength = 8;
            cm.Extended = "29";
            cm.timestamp = DateTime.Now;
            cm.Data[0] = ordernr;
            cm.Data[1] = 255;
            cm.Data[2] = 255;
            cm.Data[3] = 255;
            cm.Data[4] = 255;
            cm.Data[5] = 255;
            cm.Data[6] = 255;
            cm.Data[7] = 255;
            cm.AlterData[0] = ordernr;
            cm.AlterData[1] = 255;
            cm.AlterData[2] = 255;
            cm.AlterData[3] = 255;
            cm.AlterData[4] = 255;
            cm.AlterData[5] = 255;
            cm.AlterData[6] = 255;
            cm.AlterData[7] = 255;
            LocalCanMessList.Add(cm);
        }

        /// <summary>
        /// Low byte of an int, used here for lengths as well as PGNs: 300 gives 0x2C here and 0x01
        /// from PGNmsb. Bits above 16 are dropped.
        /// </summary>
        private byte PGNlsb(int PGN)
        {
            return (byte)(PGN & 0x00FF);
        }

        private byte PGNmsb(int PGN)
        {
            return (byte)((PGN & 0xFF00) >> 8);
        }

        /// <summary>
        /// Builds the group from one received frame; its PGN and command flag choose between a
        /// request, an ordinary single frame and a transport header. With create, a transport group
        /// stores its own header and empty data frames for sending.
        /// </summary>
        public ParameterGroupNr(J1939Lists J1939Data, CanMess readMess, bool create = false)
        {
            J1939Lijst = J1939Data;
            _PGN = readMess.PGN;
            SA = readMess.SA;
            // This first fill uses the received frame's PGN. The transport branch fills again with
            // the carried PGN, appending to the same list.
            FillParameterList(_PGN);
            acronym = J1939Data.GetParameterGroupAcronym(_PGN);
            string sourceAddress = "";
            sourceAddress = J1939Lijst.GetSoureAddressModuleName(readMess.SA);
            CanId = readMess.CanId;
            string destinationAddress = "";
            // PS 255 is named Everyone; any other PS is looked up as a module address.
            if (readMess.PS == 255)
            {
                destinationAddress = "Everyone";
            }
            else
            {
                destinationAddress = J1939Lijst.GetSoureAddressModuleName(readMess.PS);
            }
            _TimeStamp = DateTime.Now;
            deltaTime = readMess.DeltaTime;

            if (readMess.J1939Command)
            {
                // Request frame: the requested PGN sits in bytes 0 to 2, lowest first, so 0x34,
                // 0x12, 0x01 gives 0x011234 = 70196. Its label is added to the name.
                if (readMess.PGN == 59904)
                {
                    transport = false;
                    string reqPgnName = "";
                    int reqPgn = readMess.Data[2] * 65536 + readMess.Data[1] * 256 + readMess.Data[0];
                    reqPgnName = J1939Lijst.GetParameterGroupLabel(reqPgn);
                    MessageLength = readMess.DataLength;
                    NumberOfPackages = 1;
                    // In the constructor the frame list is still empty, so this branch and its two
                    // twins below always store readMess itself after makeInfo.
                    if (CanMessList.Count > 0)
                    {
                        CanMess cm = CanMessList[0];
                        if (cm != null)
                        {
                            cm.Copyinfo(readMess);
                        }
                    }
                    else
                    {
                        readMess.makeInfo();
                        CanMessList.Add(readMess);
                    }
                    Name = sourceAddress + " to " + destinationAddress + " " + ((PDBase)readMess).info + " " + J1939Lijst.GetParameterGroupLabel(PGN) + " " + reqPgnName;
                }
                // Any other command frame except a transport header is a single frame; PGN 59904
                // is excluded because the branch above already handled it.
                if (readMess.PGN != 60416 && readMess.PGN != 59904)
                {
                    transport = false;
                    MessageLength = readMess.DataLength;
                    NumberOfPackages = 1;
                    if (CanMessList.Count > 0)
                    {
                        CanMess cm = CanMessList[0];
                        if (cm != null)
                        {
                            cm.Copyinfo(readMess);
                        }
                    }
                    else
                    {
                        readMess.makeInfo();
                        CanMessList.Add(readMess);
                    }
                    Name = sourceAddress + " to " + destinationAddress + " " + ((PDBase)readMess).info + " " + J1939Lijst.GetParameterGroupLabel(PGN);
                }
                // Transport header: bytes 5 to 7 give the carried PGN, bytes 1 and 2 the total
                // length and byte 3 the packet count. A 60416 frame with another byte 0 matches no
                // branch and keeps no frames, MessageLength 0 and an empty stored name.
                if (readMess.PGN == 60416 && readMess.Data[0] == 32)
                {
                    _PGN = readMess.Data[7] * 65536 + readMess.Data[6] * 256 + readMess.Data[5];
                    CanId = _PGN;
                    transport = true;
                    MessageLength = readMess.Data[2] * 256 + readMess.Data[1];
                    NumberOfPackages = readMess.Data[3];
                    // For carried PGN 65226 the list is not refilled and no frames are created,
                    // even with create set.
                    if (_PGN != 65226)
                    {
                        FillParameterList(_PGN);
                        // create replaces the received sizes with FillParameterList's estimate,
                        // patches them into the header, stores it, then appends one data frame per
                        // packet numbered from 1. Without create the header is not stored, and
                        // data frames arrive later through Digest.
                        if (create == true)
                        {
                            MessageLength = TransportMessagelen;
                            NumberOfPackages = TransportPackageNbr;
                            readMess.Data[1] = PGNlsb(TransportMessagelen);
                            readMess.Data[2] = PGNmsb(TransportMessagelen);
                            readMess.Data[3] = (byte)TransportPackageNbr;
                            readMess.CopyData2AlterData();
                            CanMessList.Add(readMess);
                            for (int x = 0; x < TransportPackageNbr; x++)
                            {
                                AddTransportmessage((byte)(x + 1));
                            }
                        }
                    }
                    Name = "**Transport**: " + sourceAddress + " to " + destinationAddress + " " + ((PDBase)readMess).info + " " + J1939Lijst.GetParameterGroupLabel(PGN);
                }
            }
            else
            {
                // Non-command frames are stored as a single frame and named without a destination.
                transport = false;
                MessageLength = readMess.DataLength;
                NumberOfPackages = 1;
                if (CanMessList.Count > 0)
                {
                    CanMess cm = CanMessList[0];
                    if (cm != null)
                    {
                        cm.Copyinfo(readMess);
                    }
                }
                else
                {
                    readMess.makeInfo();
                    CanMessList.Add(readMess);
                }
                Name = sourceAddress + " " + ((PDBase)readMess).info + " " + J1939Lijst.GetParameterGroupLabel(PGN);
            }
            // MessageData is still null here, so every group gets a buffer sized from
            // NumberOfPackages: 17 bytes for a single frame, (n + 1) * 8 + 1 for n packets.
            if (MessageData == null)
            {
                MessageData = new ReadWriteBuffer((NumberOfPackages + 1) * 8 + 1);
            }
        }

        /// <summary>
        /// Appends the parameters of pgn and estimates the transport size. It does not clear
        /// ParameterList; parameters already present are not added again and keep one ChangeTrue handler.
        /// </summary>
        private void FillParameterList(int pgn)
        {
            if (J1939Lijst != null)
            {
                LocalPNGList = J1939Lijst.GetPNGList(pgn);
                transportMessagelen = 0;
                transportPackageNbr = 1;
                // The foreach casts each PDBase element to SPNandPGN; entries whose pm is null add
                // nothing to the list or the size.
                foreach (SPNandPGN spn in LocalPNGList)
                {
                    if (spn.pm != null)
                    {
                        if (spn.pm.Updatetime > 0 && spn.pm.Updatetime > Updatetime)
                        {
                            Updatetime = spn.pm.Updatetime;
                        }
                        spn.pm.ChangeTrue -= pm_ChangeTrue;
                        spn.pm.ChangeTrue += pm_ChangeTrue;
                        transportMessagelen += spn.pm.numberOfBits;
                        if (!ParameterList.Contains(spn.pm))
                            ParameterList.Add(spn.pm);
                    }
                }
                // Bits become whole bytes, rounded down, and more than 7 bytes need ceil(bytes /
                // 7) packets. Example: 160 bits give 20 bytes and 3 packets, stored as 23; 40 bits
                // give 5 bytes and 1 packet, stored as 6.
                transportMessagelen = transportMessagelen / 8;
                if (transportMessagelen > 7)
                {
                    int pkgs = (int)Math.Ceiling((double)transportMessagelen / 7.0);
                    transportPackageNbr = pkgs;
                }
                transportMessagelen = transportMessagelen + transportPackageNbr;
            }
        }

        /// <summary>
        /// Raised by any subscribed parameter; marks the group so the next MakeData or
        /// MakeTransport re-encodes.
        /// </summary>
        private void pm_ChangeTrue(object sender, EventArgs e)
        {
            _DataChanged = true;
        }

        /// <summary>
        /// Last SPN list fetched by FillParameterList; null until a fill runs with a non-null
        /// J1939Lijst.
        /// </summary>
        public List<PDBase> LocalPNGList = null;
        /// <summary>
        /// Returns the first frame whose byte 0 equals OrderNr, or null; in data frames byte 0 is
        /// the sequence number.
        /// </summary>
        public CanMess FindMessage(int OrderNr)
        {
            return LocalCanMessList.Find(CMsg => CMsg.Data[0] == OrderNr);
        }

        /// <summary>
        /// Feeds one received frame into the group; a null Message is ignored. Data frames are
        /// added to MessageData and kept by sequence number, while any other frame replaces buffer
        /// and frame list and is decoded at once when update is true.
        /// </summary>
        public void Digest(CanMess Message, bool update = false)
        {
            if (Message != null)
            {
                Message.makeInfo();
                if (Message.PGN == 60160)
                {
                    if (Message.Data[0] <= 1)
                    {
                        // A new transfer starts at sequence number 1 (or 0), so the buffer is
                        // emptied before its first payload is appended.
                        MessageData.Reset();
                    }
                    // A repeated sequence number refreshes the stored frame through Copyinfo and a
                    // new one is appended, so the list holds one frame per sequence number.
                    CanMess cm = FindMessage(Message.Data[0]);
                    try
                    {
                        MessageData.WriteOffset(Message.Data, 1);
                    }
                    catch (Exception e)
                    {
                        // On a write failure the partial transfer is logged and discarded; the
                        // frame is still stored below.
                        log.logging("WriteOffset: " + e.Message);
                        MessageData.Reset();
                    }
                    // Data frames are not decoded here, even with update set; their parameters
                    // change only when AnalyseData runs.
                    if (cm != null)
                    {
                        cm.Copyinfo(Message);
                    }
                    else
                    {
                        CanMessList.Add(Message);
                    }
                }
                else
                {
                    // Single frame: the buffer is emptied and then holds only this frame's data.
                    MessageData.Reset();
                    try
                    {
                        MessageData.Write(Message.Data);
                    }
                    catch (Exception e)
                    {
                        // A write failure here opens a modal message box, which blocks the calling
                        // thread until it is dismissed.
                        System.Windows.Forms.MessageBox.Show("Write: " + e.Message);
                    }
                    // The list is replaced, not merged, so only the latest frame is kept.
                    CanMessList.Clear();
                    CanMessList.Add(Message);
                    if (update)
                        AnalyseData(update);
                }
            }
        }

        /// <summary>
        /// Turns the stored frames into DTC entries. Their bytes 1 to 7, in sequence order, are
        /// joined into data up to MessageLength. From the third byte on, each 4 bytes become one
        /// Dtc, and a trailing group of fewer than 4 bytes is dropped.
        /// </summary>
        public void ConvertErrorMessageListToDtc()
        {
            byte[] DTCByte = new byte[4];
            // Appends parameters of the current PGN, which for transport groups is the carried
            // one.
            FillParameterList(_PGN);
            LocalDtcList.Clear();
            // Sorting by byte 0 puts data frames into sequence order whatever their arrival order.
            List<CanMess> OrderedCanMessList = LocalCanMessList.OrderBy(o => o.Data[0]).ToList();
            if (OrderedCanMessList.Count > 0)
            {
                CanMess mess = OrderedCanMessList[0];
                // Byte 1 of the lowest-sequence frame is also data[0].
                Lamps = mess.Data[1];
                int index = 0;
                // Each frame contributes 7 bytes; bytes past MessageLength are skipped, but index
                // still advances.
                foreach (CanMess cm in OrderedCanMessList)
                {
                    for (int startByte = 0; startByte < 7; startByte++)
                    {
                        if (index < MessageLength)
                            data[index] = cm.Data[startByte + 1];
                        index++;
                    }
                }
                index = 0;
                int ordernr = 0;
                // data[0] and data[1] are skipped. Example: MessageLength 14 covers bytes 2 to 13,
                // three DTCs.
                for (int startByte = 2; startByte < MessageLength; startByte++)
                {
                    DTCByte[index] = data[startByte];
                    index++;
                    if (index == DTCByte.Length)
                    {
                        Dtc DA = new Dtc();
                        for (int k = 0; k < DTCByte.Length; k++)
                            DA.DTCArray[k] = DTCByte[k];
                        DA.convertDtcToString();
                        DA.ordernr = ordernr;
                        ordernr++;
                        // raw is the 4 bytes read as one 32-bit value by BitConverter.
                        DA.raw = (uint)BitConverter.ToInt32(DTCByte, 0);
                        // SPN has 19 bits: byte 0, byte 1 and the top 3 bits of byte 2. FMI is the
                        // low 5 bits of byte 2, CM the top bit of byte 3 and OC its low 7 bits.
                        // Example: 0x64, 0x00, 0x23, 0x05 give SPN 100 + 65536 = 65636, FMI 3, CM
                        // 0, OC 5.
                        DA.SPN = (int)(DTCByte[0] + DTCByte[1] * 256 + (DTCByte[2] >> 5) * 65536);
                        DA.FMI = (int)(DTCByte[2] & 0x1F);
                        DA.CM = DTCByte[3] >> 7;
                        DA.OC = DTCByte[3] & 0x7F;
                        LocalDtcList.Add(DA);
                        index = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Encodes parameter values into MessageData and copies it into the data frames. With
        /// setdefault, enum, scaled and boolean parameters take DefaultValue, while ASCII, Binary
        /// and count parameters keep their current value.
        /// </summary>
        internal void MakeTransport(bool setdefault = false)
        {
            if (ParameterList != null && LocalCanMessList != null)
            {
                if (_DataChanged)
                {
                    MessageData.Reset();
                    if (transport && LocalCanMessList.Count > 0)
                    {
                        // The buffer is rebuilt with 7 bytes of 0xFF per stored frame, so
                        // unwritten bytes stay 0xFF; a stored header adds 7 unused bytes at the
                        // end.
                        byte[] defaultarray = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
                        for (int pkgnr = 0; pkgnr <= LocalCanMessList.Count - 1; pkgnr++)
                        {
                            MessageData.Write(defaultarray);
                        }
                        foreach (Parameter par in ParameterList)
                        {
                            if (par.spnImplemented)
                            {
                                byte[] blockdata = new byte[8];
                                // SpnLength bytes from the 1-based spnStartByte go into a
                                // zero-padded 8-byte block. SetValue then works inside the block
                                // with StartByte 1, leaving spnStartBit as the only offset.
                                Array.Copy(MessageData.Read(par.spnStartByte - 1, par.SpnLength()), 0, blockdata, 0, par.SpnLength());
                                ulong value = (ulong)BitConverter.ToInt64(blockdata, 0);

                                if (par.idUnit == "enum")
                                {
                                    ulong spnvalue = 0;
                                    if (par.SelectedEnumTable != null)
                                    {
                                        EnumTable table = par.SelectedEnumTable;
                                        if (setdefault)
                                            spnvalue = (ulong)par.DefaultValue;
                                        else
                                            spnvalue = (ulong)par.SelectedEnumTable.Index;
                                    }
                                    // Enum parameters without a selected table are written as 0.
                                    value = SetValue(value, 1, par.spnStartBit, par.numberOfBits, spnvalue);
                                }
                                else
                                    if (par.idUnit == "value")
                                {
                                    if (par.resolution.Contains("ASCII"))
                                    {
                                        UInt64 write = 0;
                                        // ASCII: the first numberOfBits / 8 characters are packed
                                        // lowest byte first; a shorter CurrentValue writes 0.
                                        int numberofBytes = par.numberOfBits / 8;
                                        if (par.CurrentValue.Length >= numberofBytes)
                                        {
                                            for (int i = 0; i < numberofBytes; i++)
                                            {
                                                UInt64 c = par.CurrentValue[i];
                                                c = (UInt64)(c << (i * 8));
                                                write |= c;
                                            }
                                        }
                                        value = SetValue(value, 1, par.spnStartBit, par.numberOfBits, write);
                                    }
                                    else
                                        if (par.resolution.Contains("Binary") || par.resolution.Contains("count"))
                                    {
                                        // Binary and count values are written as the truncated
                                        // dblValue, unscaled.
                                        UInt64 c = (UInt64)par.dblValue;
                                        value = SetValue(value, 1, par.spnStartBit, par.numberOfBits, c);
                                    }
                                    else
                                    {
                                        double spnvalue = 0;
                                        if (setdefault)
                                            spnvalue = par.DefaultValue;
                                        else
                                            spnvalue = par.dblValue;
                                        // Scaling inverts decodeData: raw = (value - offset) /
                                        // Multiplier, truncated. Example: 1500 with offset -125
                                        // and Multiplier 0.125 gives 13000.
                                        if (par.spnOffset != 0)
                                            spnvalue -= par.spnOffset;
                                        if (par.Multiplier > 0)
                                            spnvalue = spnvalue / par.Multiplier;
                                        value = SetValue(value, 1, par.spnStartBit, par.numberOfBits, (ulong)(spnvalue));
                                    }
                                }
                                else
                                    if (par.idUnit == "boolean")
                                {
                                    ulong spnvalue = 0;
                                    if (par.blnValue)
                                        spnvalue = 1;
                                    // With setdefault the current boolean is ignored, and any
                                    // positive DefaultValue writes 1.
                                    if (setdefault)
                                    {
                                        spnvalue = 0;
                                        if (par.DefaultValue > 0.0)
                                            spnvalue = 1;
                                    }
                                    value = SetValue(value, 1, par.spnStartBit, par.numberOfBits, spnvalue);
                                }
                                for (int i = 0; i < blockdata.Length; i++)
                                {
                                    blockdata[i] = (byte)(value >> (i * 8));
                                }
                                // The edited window is written back at the zero-based position of
                                // spnStartByte, the same position it was read from.
                                MessageData.ReplaceOffset(blockdata, par.SpnLength(), (par.spnStartByte - 1));
                            }
                        }
                    }
                    // Cleared only when encoding ran; the block below runs on every call.
                    _DataChanged = false;
                }
                {
                    // Every MessSend flag is cleared, which SendNextMessage uses to restart a
                    // round, and each data frame is refreshed from the buffer.
                    foreach (CanMess cm in LocalCanMessList)
                    {
                        cm.MessSend = false;
                        if (cm.PGN == 60160)
                        {
                            // Sequence n takes buffer bytes (n - 1) * 7 to (n - 1) * 7 + 6 into
                            // frame bytes 1 to 7, e.g. sequence 3 takes bytes 14 to 20; frames of
                            // other PGNs, such as the header, keep their data.
                            int startB = (cm.Data[0] - 1) * 7;
                            byte[] b = MessageData.Read(startB, 7);
                            Array.Copy(b, 0, cm.Data, 1, 7);
                            Array.Copy(b, 0, cm.AlterData, 1, 7);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Encodes parameter values into the single frame. It starts from the frame's AlterData, so
        /// bits outside every written field keep their value, and overrideImplemented also writes
        /// parameters not marked implemented.
        /// </summary>
        internal void MakeData(bool setdefault = false, bool overrideImplemented = false)
        {
            if (ParameterList != null && LocalCanMessList != null && _DataChanged)
            {
                if (!transport && LocalCanMessList.Count > 0)
                {
                    CanMess cm = LocalCanMessList[0];
                    // The 8 bytes of AlterData become one 64-bit value; each field uses its own
                    // spnStartByte and spnStartBit.
                    ulong Value = (ulong)BitConverter.ToInt64(cm.AlterData, 0);
                    foreach (Parameter par in ParameterList)
                    {
                        if (par.spnImplemented | overrideImplemented)
                        {
                            if (par.idUnit == "enum")
                            {
                                ulong spnvalue = 0;
                                if (par.SelectedEnumTable != null)
                                {
                                    EnumTable table = par.SelectedEnumTable;
                                    if (setdefault)
                                        spnvalue = (ulong)par.DefaultValue;
                                    else
                                        spnvalue = (ulong)par.SelectedEnumTable.Index;
                                }
                                Value = SetValue(Value, par.spnStartByte, par.spnStartBit, par.numberOfBits, spnvalue);
                            }
                            else
                                if (par.idUnit == "value")
                            {
                                if (par.resolution.Contains("ASCII"))
                                {
                                    UInt64 write = 0;
                                    int numberofBytes = par.numberOfBits / 8;
                                    if (par.CurrentValue.Length >= numberofBytes)
                                    {
                                        for (int i = 0; i < numberofBytes; i++)
                                        {
                                            UInt64 c = par.CurrentValue[i];
                                            c = (UInt64)(c << (i * 8));
                                            write |= c;
                                        }
                                    }
                                    Value = SetValue(Value, par.spnStartByte, par.spnStartBit, par.numberOfBits, write);
                                }
                                else
                                    if (par.resolution.Contains("Binary") || par.resolution.Contains("count"))
                                {
                                    UInt64 c = (UInt64)par.dblValue;
                                    Value = SetValue(Value, par.spnStartByte, par.spnStartBit, par.numberOfBits, c);
                                }
                                else
                                {
                                    double spnvalue = 0;
                                    if (setdefault)
                                        spnvalue = par.DefaultValue;
                                    else
                                        spnvalue = par.dblValue;
                                    if (par.spnOffset != 0)
                                        spnvalue -= par.spnOffset;
                                    if (par.Multiplier > 0)
                                        spnvalue = spnvalue / par.Multiplier;
                                    Value = SetValue(Value, par.spnStartByte, par.spnStartBit, par.numberOfBits, (ulong)(spnvalue));
                                }
                            }
                            else
                                if (par.idUnit == "boolean")
                            {
                                ulong spnvalue = 0;
                                if (par.blnValue)
                                    spnvalue = 1;
                                if (setdefault)
                                {
                                    spnvalue = 0;
                                    if (par.DefaultValue > 0.0)
                                        spnvalue = 1;
                                }
                                Value = SetValue(Value, par.spnStartByte, par.spnStartBit, par.numberOfBits, spnvalue);
                            }
                        }
                    }
                    // Written back lowest byte first for DataLength bytes, and Data mirrors
                    // AlterData.
                    for (int i = 0; i < cm.DataLength; i++)
                    {
                        cm.AlterData[i] = (byte)(Value >> (i * 8));
                        cm.Data[i] = cm.AlterData[i];
                    }
                    cm.makeInfo();
                }
                // Also cleared for transport groups, where nothing was encoded, so a following
                // MakeTransport skips re-encoding until another change sets the flag.
                _DataChanged = false;
            }
        }

        /// <summary>
        /// Decodes one parameter into strValue or blnValue. Single-frame groups pass the whole
        /// payload, which GetValue cuts down; transport groups pass the field's own bytes, so no
        /// shift or mask is applied.
        /// </summary>
        private void decodeData(Parameter pm, ulong data, bool update)
        {
            ulong Value = data;
            if (!transport)
                Value = GetValue(data, pm.spnStartByte, pm.spnStartBit, pm.numberOfBits);
            // Enum and scaled paths use the value truncated to int.
            int value = (int)Value;
            if (pm.idUnit == "enum")
            {
                EnumTable table = null;
                // The selected table is reused when its Index matches; otherwise FindTable looks
                // one up, and with none found strValue keeps its previous text.
                if (pm.SelectedEnumTable != null && pm.SelectedEnumTable.Index == value)
                    table = pm.SelectedEnumTable;
                else
                    table = pm.FindTable(value);
                if (table != null)
                    pm.strValue = table.Discription;
            }
            else
                    if (pm.idUnit == "value")
            {
                if (pm.resolution.Contains("ASCII"))
                {
                    // Each byte, lowest first, becomes one character, numberOfBits / 8 in all.
                    int NoBytes = pm.numberOfBits / 8;
                    char[] s = new char[NoBytes];
                    for (int i = 0; i < NoBytes; i++)
                    {
                        byte c = (byte)(Value >> (i * 8));
                        s[i] = (char)c;
                    }
                    string str = new string(s);
                    pm.strValue = str;
                }
                else
                        if (pm.resolution.Contains("Binary") || pm.resolution.Contains("count"))
                {
                    pm.strValue = Value.ToString();
                }
                else
                {
                    // physical = raw * Multiplier + offset, where each step is skipped when
                    // Multiplier is not positive or offset is 0. Example: raw 13000, Multiplier
                    // 0.125 and offset -125 give 1500.
                    double spnvalue = value;
                    if (pm.Multiplier > 0)
                        spnvalue = spnvalue * pm.Multiplier;
                    if (pm.spnOffset != 0)
                        spnvalue = spnvalue + pm.spnOffset;

                    pm.strValue = spnvalue.ToString(this.culture);
                }
            }
            else
                        if (pm.idUnit == "boolean")
            {
                // Only a raw value of exactly 1 is true; 0, 2 and 3 all give false.
                pm.blnValue = (Value == 1);
            }
            // With update set, the parameter's binding is triggered after each decode.
            if (update)
                pm.TriggerThreadsaveBinding();
        }

        /// <summary>
        /// Decodes every parameter: transport groups read from MessageData, single-frame groups
        /// from the first stored frame. Nothing happens when no frame is stored.
        /// </summary>
        internal void AnalyseData(bool update = false)
        {
            if (ParameterList != null && LocalCanMessList != null && (LocalCanMessList.Count > 0))
            {
                if (transport)
                {
                    foreach (Parameter par in ParameterList)
                    {
                        byte[] blockdata = new byte[8];
                        // Width in whole bytes, rounded down, with a minimum of 1: a 12-bit field
                        // reads 1 byte.
                        int length_bytes = par.numberOfBits / 8;
                        if (length_bytes == 0)
                        {
                            length_bytes = 1;
                        }
                        byte[] data = new byte[length_bytes];
                        // Parameters that would run past MessageData.Count are skipped and keep
                        // their old values.
                        if (par.spnStartByte + (length_bytes - 1) <= MessageData.Count)
                        {
                            data = MessageData.Read(par.spnStartByte - 1, length_bytes);
                        }
                        else
                        {
                            continue;
                        }
                        // Fields wider than 8 bytes cannot fit the 64-bit block and are skipped.
                        if (length_bytes > 8)
                        {
                            continue;
                        }
                        for (int i = 0; i < length_bytes; i++)
                        {
                            blockdata[i] = data[i];
                        }
                        ulong Value = (ulong)BitConverter.ToInt64(blockdata, 0);
                        decodeData(par, Value, update);
                    }
                }
                else
                {
                    foreach (Parameter par in ParameterList)
                    {
                        // Each parameter's Time is stamped with the frame's Ordernumber before
                        // decoding.
                        CanMess cm = LocalCanMessList[0];
                        par.Time = cm.Ordernumber;
                        decodeData(par, cm.CanData(), update);
                    }
                }
            }
        }
    }
}
