/*
 * Runs a diagnostic session with a vehicle module over a CAN dongle, as a subclass of DIAGModule.
 * SetUpCommunication sends a setup frame, and the dongle's MessageReceived event feeds
 * Dongle_MessageReceived. That handler routes setup replies to HandleSetupReplyMsg and other
 * traffic to HandleAnswer, where the high nibble of the first data byte selects parameter,
 * multi-frame or last-frame handling. Requests go out through Send, which stamps each frame with
 * an opcode nibble and a per-opcode 4-bit sequence number, and records the pending service id the
 * receive side uses to decide when a reply is complete. The receive handlers share DataBuffer,
 * MessagePending and the StartOfSession, ReadFirstData and CollectData flags, and report results
 * through the On... event methods, while HandleModuleReply and HandleAnswerSetupReplyMsg answer
 * from the module's side with fixed frames.
 */
using System;
using CanBus;
using System.Globalization;
using System.Threading;

namespace CarDiagnose
{
    using Diagnose;

    /// <summary>
    /// Outgoing data frames share one layout: byte 0 holds an opcode in the high nibble and a
    /// sequence number in the low nibble, byte 1 a second header byte, byte 2 a length, then the
    /// service id and its payload.
    /// </summary>
    public class DIAGCANModule : DIAGModule
    {
        private CanBusDongle dongle;
        /// <summary>
        /// Created in HandleSetupReplyMsg once the module names its CAN id, then cleared and reused
        /// for every acknowledgement, keep-alive, error and disconnect frame; each of those senders
        /// does nothing while it is still null.
        /// </summary>
        private CanMess AlreVexDiagMsg;
        /// <summary>
        /// Frame reused by the module-side replies; it is set only by HandleAnswerSetupReplyMsg, so
        /// HandleModuleReply sends nothing until that has run.
        /// </summary>
        private CanMess AlreVexReplyMsg;

        public CanBusDongle Dongle
        {
            get
            {
                return dongle;
            }
            set
            {
                // Incoming frames reach this class only through this subscription, so the dongle
                // must be set before SetUpCommunication for the setup reply to be seen.
                dongle = value;
                if (dongle != null)
                {
                    dongle.MessageReceived += Dongle_MessageReceived;
                    dongle.logging = logging;
                }
            }
        }

        /// <summary>
        /// Reports the dongle's BaudRate string, or a fixed message when no dongle is set.
        /// </summary>
        public override string Communication()
        {
            if (Dongle != null)
                return Dongle.BaudRate();
            else
                return "No Can interface!";
        }         

        /// <summary>
        /// Steps a 4-bit sequence number: -1 becomes 0, 14 becomes 15 and 15 wraps to 0. The
        /// counters only ever hold -1 or values returned here, so the result stays within 0 to 15
        /// and fits the low nibble.
        /// </summary>
        private int LastCounter(int counter)
        {
            if (counter < 15)
                return counter + 1;
            return 0;
        }

        /// <summary>
        /// Advances the counter that belongs to the given opcode and returns opcode nibble OR
        /// counter, so each call has a side effect even when the byte is never sent. Example: after
        /// SetUpCommunication the first Waiting_For_Ack_LastPacket call gives 0x10, the next 0x11,
        /// and the seventeenth wraps back to 0x10. Opcodes not listed return 0 and advance nothing.
        /// </summary>
        private byte GetLastDataTransmissionValue(DiagDataTransmissionOpcode Opcode)
        {
            switch (Opcode)
            {
                case DiagDataTransmissionOpcode.Waiting_For_Ack:
                    Waiting_For_Ack_cnt = LastCounter(Waiting_For_Ack_cnt);
                    return (byte)(0x00 | (byte)Waiting_For_Ack_cnt);
                case DiagDataTransmissionOpcode.Waiting_For_Ack_LastPacket:
                    Waiting_For_Ack_LastPacket_cnt = LastCounter(Waiting_For_Ack_LastPacket_cnt);
                    return (byte)(0x10 | (byte)Waiting_For_Ack_LastPacket_cnt);
                case DiagDataTransmissionOpcode.Not_Waiting_For_Ack_MoreToFollow:
                    Not_Waiting_For_Ack_MoreToFollow_cnt = LastCounter(Not_Waiting_For_Ack_MoreToFollow_cnt);
                    return (byte)(0x20 | (byte)Not_Waiting_For_Ack_MoreToFollow_cnt);
                case DiagDataTransmissionOpcode.Not_Waiting_For_Ack_LastPacket:
                    Not_Waiting_For_Ack_LastPacket_cnt = LastCounter(Not_Waiting_For_Ack_LastPacket_cnt);
                    return (byte)(0x30 | (byte)Not_Waiting_For_Ack_LastPacket_cnt);
                case DiagDataTransmissionOpcode.Ack:
                    Ack_cnt = LastCounter(Ack_cnt);
                    return (byte)(0xB0 | (byte)Ack_cnt);
                case DiagDataTransmissionOpcode.Ack_NotReady:
                    Ack_NotReady_cnt = LastCounter(Ack_NotReady_cnt);
                    return (byte)(0x90 | (byte)Ack_NotReady_cnt);
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Builds one request frame to TransmitCanId and sends it without waiting; the answer
        /// arrives later through Dongle_MessageReceived. Returns "ERROR" without sending when no
        /// dongle is set or the connection is not open, otherwise "OK". With cmd 0 the message
        /// bytes are sent as they are, beginning with their own service id; otherwise cmd is
        /// inserted in front of them.
        /// </summary>
        public override string Send(string message, int cmd, bool hexReply = true)
        {
            replyHex = hexReply;
            if (Dongle == null || !ConnectionIsOpen)
                return "ERROR";

            CanMess RequestMsg = new CanMess();
            RequestMsg.CanId = TransmitCanId;
            // Each request goes out as a single frame with the Waiting_For_Ack_LastPacket opcode
            // and its next sequence number in byte 0.
            RequestMsg.AlterData[0] = GetLastDataTransmissionValue(DiagDataTransmissionOpcode.Waiting_For_Ack_LastPacket);
            RequestMsg.AlterData[1] = 0x00;

            byte[] Payload = DIAGModule.StringToByteArray(message);
            byte PayloadLength = (byte)Payload.Length;

            // Example: bytes 22 F1 90 with cmd 0 give data 1n 00 03 22 F1 90 with DataLength 6,
            // and MessagePending becomes 0x22. An empty message throws when Payload[0] is read.
            if (cmd == 0)
            {
                // Custom request: the service id is the first payload byte
                MessagePending = Payload[0];
                for (int i = 0; i < PayloadLength; i++)
                    RequestMsg.AlterData[3 + i] = Payload[i];
                RequestMsg.AlterData[2] = PayloadLength;
                RequestMsg.DataLength = PayloadLength + 3;
            }
            else
            {
                // Example: ReadDataByLocalId(0x05) sends payload 05 with cmd 0x21, giving 1n 00 02
                // 21 05 and DataLength 5; here the length byte counts the service id plus the
                // payload.
                for (int i = 0; i < PayloadLength; i++)
                    RequestMsg.AlterData[4 + i] = Payload[i];
                RequestMsg.AlterData[2] = (byte)(PayloadLength + 1);
                RequestMsg.AlterData[3] = (byte)cmd;
                RequestMsg.DataLength = PayloadLength + 4;
            }

            // Sending restarts the KeepAlive timer, so a keep-alive frame follows only after
            // DiagKeepAliveInterval milliseconds without a request.
            LastTime = DateTime.Now;
            Dongle.SendMsg(RequestMsg);

            string RequestName = "";
            // Runs after the frame is sent and records which reply the receive handlers should
            // expect: ReadFirstData makes the next 0x2n frame allocate a fresh DataBuffer, and
            // CollectData decides whether reply bytes are stored at all.
            switch (cmd)
            {
                case 0x21:
                    MessagePending = 0x21;
                    RequestName = Enum.GetName(typeof(SID), SID.ReadDataByLocalId);
                    ReadFirstData = true;
                    CollectData = true;
                    break;
                case 0x3B:
                    MessagePending = 0x3B;
                    RequestName = Enum.GetName(typeof(SID), SID.WriteDataByLocalId);
                    ReadFirstData = true;
                    CollectData = true;
                    break;
                case 0x31:
                    MessagePending = 0x31;
                    RequestName = Enum.GetName(typeof(SID), SID.StartRoutineByLocalId);
                    ReadFirstData = true;
                    CollectData = true;
                    break;
                case 0x18:
                    MessagePending = 0x18;
                    RequestName = Enum.GetName(typeof(SID), SID.ReqReadErrors);
                    ReadFirstData = true;
                    CollectData = true;
                    break;
                case 0x14:
                    MessagePending = 0x14;
                    RequestName = Enum.GetName(typeof(SID), SID.EraseErrors);
                    ReadFirstData = true;
                    // With CollectData false, no reply bytes are stored for this service.
                    CollectData = false;
                    break;
                case 0x1A:
                    MessagePending = 0x1A;
                    RequestName = Enum.GetName(typeof(SID), SID.ECUinfo);
                    ReadFirstData = true;
                    CollectData = true;
                    break;
                case 0x10:
                    MessagePending = 0x10;
                    RequestName = Enum.GetName(typeof(SID), SID.StartDiagnosticSession_Request);
                    // A session start sets StartOfSession instead of the data flags, so the next
                    // 0x1n frame must carry 0x50 at byte 3 or ReceiveDiagInitComm throws.
                    StartOfSession = true;
                    break;
                case 0x82:
                    // The 0x82 frame has already been sent when the connection is closed here, and
                    // RequestName stays empty in the log line.
                    CloseConnection();
                    break;
                // Other cmd values, including 0, leave MessagePending as it was set earlier, which
                // for cmd 0 is the first payload byte.
                default:
                    RequestName = Enum.GetName(typeof(SID), SID.Custom);
                    ReadFirstData = true;
                    CollectData = true;
                    break;
            }

            if (logging)
            {
                Dongle.makeinfo(RequestMsg);
                log.logging("Send " + RequestName + ": " + RequestMsg.info);
            }
            return "OK";
        }

        /// <summary>
        /// Called by ReceiveParameterDiag after the first parameter response; sends service 0x10
        /// with payload 0x89, the value HandleModuleReply echoes back after 0x50.
        /// </summary>
        public void StartDiagSession()
        {
            Send("89", 0x10, true);
        }

        public override bool ReadDataByLocalId(byte BlockNumber)
        {
            // The block number becomes a two-digit hex string, for example 5 gives "05", which
            // Send hands to StringToByteArray. True only means the frame was sent; the data
            // arrives later through the data events.
            return Send(BlockNumber.ToString("X2"), 0x21, true) == "OK";
        }

        public override bool StartRoutineByLocalId(byte BlockNumber)
        {
            return Send(BlockNumber.ToString("X2"), 0x31, true) == "OK";
        }

        public override bool WriteDataByLocalId(byte BlockNumber)
        {
            return Send(BlockNumber.ToString("X2"), 0x3B, true) == "OK";
        }

        public override void GetModuleErrors()
        {
            // Both variants use service 0x18 with an FF 00 tail; only the first payload byte
            // depends on CurrentProtocol.
            if (CurrentProtocol == ProtocolType.kw1281)
                Send("02FF00", 0x18, true);
            else
                Send("00FF00", 0x18, true);
        }

        public override void ClrModuleErrors()
        {
            Send("FF00", 0x14, true);
        }

        public override void GetModuleInfo()
        {
            Send("9B", 0x1A, true);
        }

        /// <summary>
        /// Each received frame arrives as the sender argument. A frame on DiagReplyAddress goes to
        /// the setup handler and one on a nonzero RecieveCanId goes to HandleAnswer; the two tests
        /// are independent, so a frame matching both runs both.
        /// </summary>
        private void Dongle_MessageReceived(object sender, EventArgs e)
        {
            // Exceptions from the handlers, such as the setup and session-start checks, end here
            // as a log line and a status event. If sender is not a CanMess, Received is null and
            // the resulting NullReferenceException is caught here as well.
            try
            {
                CanMess Received = sender as CanMess;
                if (DiagReplyAddress == Received.CanId)
                    HandleSetupReplyMsg(Received);
                if (RecieveCanId != 0 && Received.CanId == RecieveCanId)
                    HandleAnswer(Received);
            }
            catch (Exception ex)
            {
                log.logging("Can dongle: " + ex.Message);
                OnStatusChange("Can dongle: " + ex.Message, e);
            }

            // Any error code left by the handlers is reported once and then cleared, so the next
            // frame starts from NoError.
            if (LastError != ErrorResponse.NoError)
            {
                OnStatusChange(Enum.GetName(typeof(ErrorResponse), LastError), e);
                LastError = ErrorResponse.NoError;
            }
        }

        public int DiagReplyAddress
        {
            get
            {
                // Computed on every read by OR-ing DiagnoseAddress with Id; for example 0x200 |
                // 0x1F gives 0x21F.
                return DiagnoseAddress | Id;
            }
            set
            {
                _DiagReplyAddress = value;
            }
        }

        /// <summary>
        /// Per-opcode sequence counters; -1 means the next LastCounter call yields 0.
        /// </summary>
        private int Waiting_For_Ack_cnt = -1;
        private int Waiting_For_Ack_LastPacket_cnt = -1;
        private int Not_Waiting_For_Ack_MoreToFollow_cnt = -1;
        private int Not_Waiting_For_Ack_LastPacket_cnt = -1;
        private int Ack_cnt = -1;
        private int Ack_NotReady_cnt = -1;
        /// <summary>
        /// Low nibble of the last 0x2n and 0x1n frame received. -1 never equals a nibble, so the
        /// first frame of each kind counts as new; a repeated nibble marks a duplicate whose data
        /// is not stored.
        /// </summary>
        private int intermReceiveMsgCnt = -1;
        private int lastReceiveMsgCnt = -1;
        /// <summary>
        /// Fallback DataBuffer size for a first frame that states length 0; replaced by
        /// MaxNumbOfPackets * 7 on each parameter response.
        /// </summary>
        private int maxBufferSize = 128;
        private bool replyHex = true;
        /// <summary>
        /// Reply id announced to the module in the setup frame and the id HandleAnswer listens on;
        /// a value of 0 makes Dongle_MessageReceived skip HandleAnswer.
        /// </summary>
        public int RecieveCanId = 0x300;
        /// <summary>
        /// Replaced by the module's CAN id when the setup reply is accepted.
        /// </summary>
        public int TransmitCanId = 0x740;
        /// <summary>
        /// Milliseconds between keep-alives in KeepAlive; 0 or less turns them off.
        /// </summary>
        private int DiagKeepAliveInterval = 35;
        private DateTime LastTime = DateTime.Now;

        public DIAGCANModule(byte id = 0, string name = "", bool AckOnErrors = false)
        {
            NeedAckOnErrors = AckOnErrors;
            Id = id;
            Name = name;
            // For example id 0x01 and name "Engine" give "01 Engine".
            _Info = Id.ToString("X2") + " " + Name;
            // kwp2000 selects the 0xA3 keep-alive frame in KeepAlive and the 00FF00 error query.
            CurrentProtocol = ProtocolType.kwp2000;
        }

        /// <summary>
        /// Sends at most one keep-alive per call: once the interval has passed since the last
        /// request or keep-alive, it restarts the timer and sends an Ack for kw1281 or an 0xA3
        /// frame otherwise. Returns true whenever the interval had elapsed, even if no frame left
        /// because AlreVexDiagMsg does not exist yet.
        /// </summary>
        public bool KeepAlive()
        {
            bool attention = false;
            if (DiagKeepAliveInterval > 0)
            {
                if ((DateTime.Now - LastTime).TotalMilliseconds >= DiagKeepAliveInterval)
                {
                    LastTime = DateTime.Now;
                    attention = true;
                    if (CurrentProtocol == ProtocolType.kw1281)
                        SendAck(DiagDataTransmissionOpcode.Ack);
                    else
                        SendKeepAliveMsg();
                }
            }
            return attention;
        }

        /// <summary>
        /// Starts a fresh connection attempt: clears all counters and session flags, then sends the
        /// setup frame. True only means the frame was sent; negotiation continues as replies arrive
        /// in HandleSetupReplyMsg and ReceiveParameterDiag.
        /// </summary>
        public override bool SetUpCommunication(int Speed)
        {
            Waiting_For_Ack_cnt = -1;
            Waiting_For_Ack_LastPacket_cnt = -1;
            Not_Waiting_For_Ack_MoreToFollow_cnt = -1;
            Not_Waiting_For_Ack_LastPacket_cnt = -1;
            Ack_cnt = -1;
            Ack_NotReady_cnt = -1;
            lastReceiveMsgCnt = -1;
            intermReceiveMsgCnt = -1;
            ConnectionIsOpen = false;
            StartOfSession = false;
            ReadFirstData = false;
            CollectData = false;
            FirstParamRequest = false;
            FirstLiveReply = false;

            // Without a dongle the state is still cleared, and LastError records the reason.
            if (Dongle == null)
            {
                LastError = ErrorResponse.No_Can_Dongle;
                return false;
            }

            LastError = ErrorResponse.NoError;

            // ConnectionIsOpen was just cleared, so with a dongle present this block runs.
            if (!ConnectionIsOpen)
            {
                CanMess DiagSetupMsg = new CanMess();

                // Setup frame: Id, 0xC0, 0x00, 0x10, RecieveCanId low byte then high byte, 0x01.
                // With the default 0x300, bytes 4 and 5 are 0x00 and 0x03.
                DiagSetupMsg.CanId = DiagnoseAddress;
                DiagSetupMsg.AlterData[0] = Id;
                DiagSetupMsg.AlterData[1] = 0xC0;

                DiagSetupMsg.AlterData[2] = 0x00;
                DiagSetupMsg.AlterData[3] = 0x10;
                DiagSetupMsg.AlterData[4] = (byte)(RecieveCanId & 0xFF);
                DiagSetupMsg.AlterData[5] = (byte)(RecieveCanId >> 8);

                DiagSetupMsg.AlterData[6] = 0x01;
                DiagSetupMsg.DataLength = 7;

                // Marked open before sending, so a setup reply that arrives at once already passes
                // the ConnectionIsOpen check in HandleSetupReplyMsg.
                ConnectionIsOpen = true;

                // Send diag negotioation message
                Dongle.SendMsg(DiagSetupMsg);
                if (logging)
                {
                    Dongle.makeinfo(DiagSetupMsg);
                    log.logging("Send: " + DiagSetupMsg.info);
                }
                DiagModule = false;
            }
            return true;
        }

        /// <summary>
        /// Accepts only a 0xD0 reply whose CAN id check passes; the module's id becomes
        /// TransmitCanId for requests and the target of AlreVexDiagMsg. Any other reply throws,
        /// which Dongle_MessageReceived turns into a status message.
        /// </summary>
        public void HandleSetupReplyMsg(CanMess Receive)
        {
            if (Receive.CanId == DiagReplyAddress && ConnectionIsOpen)
            {
                if (Receive.DiagSetupOpcode() == 0xD0)
                {
                    if (Receive.SetupCanIdValid())
                    {
                        TransmitCanId = Receive.DiagSetupCanId();

                        // Parameter request: 0xA0, Blocksize, MyMaxAckTime, 0xFF,
                        // MyTimeBetweenPackets, 0xFF; DataLength 6 covers only these first six
                        // bytes.
                        AlreVexDiagMsg = new CanMess();
                        AlreVexDiagMsg.CanId = Receive.DiagSetupCanId();
                        AlreVexDiagMsg.AlterData[0] = 0xA0;
                        AlreVexDiagMsg.AlterData[1] = Blocksize;
                        AlreVexDiagMsg.AlterData[2] = MyMaxAckTime;
                        AlreVexDiagMsg.AlterData[3] = 0xFF;
                        AlreVexDiagMsg.AlterData[4] = MyTimeBetweenPackets;
                        AlreVexDiagMsg.AlterData[5] = 0xFF;
                        AlreVexDiagMsg.AlterData[6] = 0;
                        AlreVexDiagMsg.AlterData[7] = 0;
                        AlreVexDiagMsg.DataLength = 6;

                        // Marks the first parameter exchange, so the matching 0xA1 reply starts
                        // the diagnostic session.
                        FirstParamRequest = true;

                        // Send diag negotium message
                        Dongle.SendMsg(AlreVexDiagMsg);
                        if (logging)
                        {
                            Dongle.makeinfo(AlreVexDiagMsg);
                            log.logging("Module Can Id: " + TransmitCanId.ToString("X4"));
                            log.logging("DiagReplyAddress: " + DiagReplyAddress.ToString("X4"));
                            log.logging("Send: " + AlreVexDiagMsg.info);
                        }
                    }
                    else
                        throw new Exception("Setup CAN ID invalid! Check if another diagnostic tool is running...");
                }
                else
                    throw new Exception("Error in Setup response! Check if another diagnostic tool is running...");
            }
        }

        public void HandleAnswer(CanMess Received)
        {
            // The three handlers test different high nibbles of Data[0] (0xA, 0x2 and 0x1), so
            // each frame is acted on by at most one of them.
            ReceiveParameterDiag(Received);
            ReceiveDiagDataById(Received);
            ReceiveDiagInitComm(Received);

            // While a request is pending and acknowledgements on errors are wanted, KeepAlive also
            // gets a chance to send.
            if (MessagePending != 0 && NeedAckOnErrors)
                KeepAlive();
        }

        /// <summary>
        /// Handles 0xAn channel frames while the connection is open: 0xA1 carries the module's
        /// timing parameters, 0xA3 asks for ours, and 0xA8 ends the connection; other 0xAn values
        /// are only logged.
        /// </summary>
        public void ReceiveParameterDiag(CanMess Received)
        {
            if ((Received.Data[0] & 0xF0) == 0xA0 && ConnectionIsOpen)
            {
                if (logging)
                {
                    Dongle.makeinfo(Received);
                    log.logging("Receive parameter info: " + Received.info);
                }                    

                switch (Received.Data[0])
                {
                    case 0xA1:
                        {
                            // Time fields are read at offsets 2 and 4, and Data[1] gives the
                            // module's packet limit.
                            MaxAckTime = Received.DiagTime(2);
                            TimeBetweenPackets = Received.DiagTime(4);
                            MaxNumbOfPackets = Received.Data[1];

                            // Seven data bytes fit per frame after byte 0, so for example 15
                            // packets allow 105 bytes; this value is used only when a first frame
                            // states length 0.
                            maxBufferSize = MaxNumbOfPackets * 7;

                            if (logging)
                                log.logging("Parameter negotiation response: MaxAckTime = " + MaxAckTime.ToString() + " msec TimeBetweenPackets = " + TimeBetweenPackets.ToString() + " msec MaxNumbOfPackets = " + MaxNumbOfPackets.ToString());

                            // Only the first 0xA1 after setup raises the event and starts the
                            // session; later 0xA1 frames just update the timing values.
                            if (FirstParamRequest)
                            {
                                FirstParamRequest = false;
                                OnParametersreceived(EventArgs.Empty);
                                StartDiagSession();
                            }
                        }
                        break;
                    case 0xA3:
                        if (logging)
                            log.logging("Keep alive request");
                        // Answers with our own parameters as 0xA1 and raises OnConnected on every
                        // such request, so listeners can see it more than once per connection.
                        if (AlreVexDiagMsg != null && Dongle != null)
                        {
                            AlreVexDiagMsg.ClearData();
                            AlreVexDiagMsg.AlterData[0] = 0xA1;
                            AlreVexDiagMsg.AlterData[1] = Blocksize;
                            AlreVexDiagMsg.AlterData[2] = MyMaxAckTime;
                            AlreVexDiagMsg.AlterData[3] = 0xFF;
                            AlreVexDiagMsg.AlterData[4] = MyTimeBetweenPackets;
                            AlreVexDiagMsg.AlterData[5] = 0xFF;
                            AlreVexDiagMsg.DataLength = 6;

                            Dongle.SendMsg(AlreVexDiagMsg);

                            if (logging)
                            {
                                Dongle.makeinfo(AlreVexDiagMsg);
                                log.logging("Send KeepAlive reply: " + AlreVexDiagMsg.info);
                            }

                            FirstLiveReply = true;

                            OnConnected(EventArgs.Empty);
                        }
                        break;

                    case 0xA8:
                        // Echoes 0xA8 back before marking the connection closed; afterwards the
                        // data handlers ignore frames until SetUpCommunication runs again.
                        if (AlreVexDiagMsg != null && Dongle != null)
                        {
                            AlreVexDiagMsg.ClearData();
                            AlreVexDiagMsg.AlterData[0] = 0xA8;
                            AlreVexDiagMsg.DataLength = 1;

                            Dongle.SendMsg(AlreVexDiagMsg);

                            if (logging)
                            {
                                Dongle.makeinfo(AlreVexDiagMsg);
                                log.logging("Send Disconnect reply: " + AlreVexDiagMsg.info);
                            }

                            ConnectionIsOpen = false;

                            OnDisconnect(EventArgs.Empty);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Handles 0x2n frames, the packets of a reply that has more to follow. The first such
        /// frame after a request creates DataBuffer sized from its length byte, each new frame's
        /// bytes after the header are appended, and the closing 0x1n frame is finished by
        /// ReceiveDiagInitComm.
        /// </summary>
        public void ReceiveDiagDataById(CanMess Received)
        {
            if ((Received.Data[0] & 0xF0) == 0x20 && ConnectionIsOpen)
            {
                // Advances the Ack sequence counter without sending anything, so the next SendAck
                // uses the following number.
                GetLastDataTransmissionValue(DiagDataTransmissionOpcode.Ack);
                bool NewLine = ((Received.Data[0] & 0x0F) != intermReceiveMsgCnt);
                intermReceiveMsgCnt = Received.Data[0] & 0x0F; ;

                // A negative response has 0x7F at byte 3 and its code at byte 5, so it needs at
                // least six bytes.
                if (Received.DataLength > 5)
                {
                    if (Received.Data[3] == 0x7F) // Error Message
                        LastError = (ErrorResponse)Received.Data[5];
                }

                if (CollectData & NewLine)
                {
                    int HeaderLength = 0;
                    int BufferSize = 0;

                    // First frame of a reply: the header is bytes 0 to 2 and byte 2 gives the data
                    // length. Example: Data[2] = 0x1A gives a 27-byte buffer, and an 8-byte frame
                    // adds 5 data bytes.
                    if (ReadFirstData)
                    {
                        BufferSize = Received.Data[2] + 1; // +1 for positive response byte
                        // A length byte of 0 is treated as a bad reply: the buffer falls back to
                        // maxBufferSize and an error frame is sent instead of storing data.
                        if (BufferSize == 1)
                        {
                            LastError = ErrorResponse.Bad_reply;
                            BufferSize = maxBufferSize;
                        }
                        DataBuffer = new global::Buffer.ReadWriteBuffer(BufferSize);
                        ReadFirstData = false;
                        HeaderLength = 3;
                    }
                    else
                        HeaderLength = 1;

                    if (LastError == ErrorResponse.Bad_reply)
                        SendError(LastError);
                    else
                    {
                        int DataSize = Received.DataLength - HeaderLength;
                        byte[] DataPart = new byte[DataSize];
                        for (int i = 0; i < DataSize; i++)
                            DataPart[i] = Received.Data[i + HeaderLength];
                        if (logging)
                        {
                            Dongle.makeinfo(Received);
                            log.logging("nak message: " + Received.info);
                        }                            
                        DataBuffer.Write(DataPart);

                        if (logging)
                        {
                            Data = DataBuffer.ToHexString();
                            log.logging("Receive nak: " + Data);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles 0x1n frames, the last packet of a reply, which waits for our acknowledgement. It
        /// checks the session-start answer, records negative responses, completes the collected
        /// reply for the pending service and answers with Ack, or with Ack_NotReady after an error
        /// other than Response_pending.
        /// </summary>
        public void ReceiveDiagInitComm(CanMess Received)
        {
            bool ack_ok = true;

            if ((Received.Data[0] & 0xF0) == 0x10 && ConnectionIsOpen)
            {
                bool NewLine = ((Received.Data[0] & 0x0F) != lastReceiveMsgCnt);
                lastReceiveMsgCnt = Received.Data[0] & 0x0F;

                // StartOfSession is cleared at the end of this block, so the check covers the
                // first 0x1n frame that gets past it; a missing 0x50 throws before any
                // acknowledgement and leaves the flag set.
                if (StartOfSession && Received.Data[3] != 0x50)
                    throw new Exception("No Positive response on Start diagnostic session! Check if another diagnostic tool is running...");

                if (Received.DataLength > 5)
                {
                    if (Received.Data[3] == 0x7F) // Error Message
                    {
                        LastError = (ErrorResponse)Received.Data[5];

                        // Response_pending keeps the request open: ack_ok stays true and
                        // MessagePending is kept so a later final frame can still complete it. Any
                        // other error ends the request and prevents delivery of the data.
                        if (LastError != ErrorResponse.Response_pending)
                        {
                            ack_ok = false;
                            MessagePending = 0;
                        }
                        
                    }
                }

                if (logging)
                {
                    Dongle.makeinfo(Received);
                    if (StartOfSession)
                    {
                        MessagePending = 0;
                        log.logging("Received ACK and reply on Start of session: " + Received.info);
                    }                        
                    else
                    {
                        log.logging("Received message: " + Received.info);
                        if (ack_ok)
                            log.logging("No error.");
                        if (NewLine)
                            log.logging("New line.");
                    }
                }

                // Every 0x1n frame on an open connection sets CommOk, whether or not it carries an
                // error.
                CommOk = true;

                // A reply is completed only for one of the listed services, only when a 0x2n frame
                // has already created DataBuffer, only without error and only when the sequence
                // nibble is new.
                if ((MessagePending == 0x21 || MessagePending == 0x18 || MessagePending == 0x14 || MessagePending == 0x1A || MessagePending == 0x3B || MessagePending == 0x31) && DataBuffer != null && ack_ok && NewLine)
                {
                    if(logging)
                        log.logging("hier");
                    if (CollectData && LastError != ErrorResponse.Response_pending)
                    {
                        // The final frame's bytes after byte 0 are appended, for example 7 bytes
                        // from an 8-byte frame.
                        int HeaderLength = 1;
                        int DataSize = Received.DataLength - HeaderLength;
                        byte[] DataPart = new byte[DataSize];

                        for (int i = 0; i < DataSize; i++)
                            DataPart[i] = Received.Data[i + HeaderLength];

                        DataBuffer.Write(DataPart);

                        HexData = DataBuffer.ToHexString();
                        if(logging)
                            log.logging("Received last packet: " + HexData);

                        if (MessagePending == 0x18) //read errors
                        {
                            // For kwp2000 the buffer is rebuilt from DataBuffer.Read(2, Count - 2)
                            // before GetDtcErrorString; kw1281 uses GetErrorString on the buffer
                            // as it is.
                            if (CurrentProtocol == ProtocolType.kwp2000)
                            {
                                byte[] HeaderRead = DataBuffer.Read(2, DataBuffer.Count - 2);
                                DataBuffer.Reset();
                                DataBuffer.Write(HeaderRead);
                                ErrorData = DataBuffer.GetDtcErrorString();
                            }
                            else
                                ErrorData = DataBuffer.GetErrorString();

                            OnErrorsReceived(EventArgs.Empty);
                        }
                        else
                            OnDataReceived(EventArgs.Empty);
                        DataBuffer = null; // prevent double data !!!
                        CollectData = false;
                    }

                    // A pending response only clears LastError and keeps MessagePending so that
                    // the real answer is handled later; otherwise the request is finished.
                    if (LastError == ErrorResponse.Response_pending)
                        LastError = ErrorResponse.NoError;
                    else
                        MessagePending = 0;
                }

                // Reply with acknowledge
                if (ack_ok)
                    SendAck(DiagDataTransmissionOpcode.Ack);
                else
                    SendAck(DiagDataTransmissionOpcode.Ack_NotReady);

                StartOfSession = false;
            }
        }

        /// <summary>
        /// Sends a negative-response frame for the pending service in the layout the receive side
        /// parses: 0x7F at byte 3, MessagePending at byte 4 and the code at byte 5, with the next
        /// Waiting_For_Ack_LastPacket number in byte 0. Nothing is sent before negotiation has
        /// created AlreVexDiagMsg.
        /// </summary>
        void SendError(ErrorResponse errOpcode)
        {
            if (AlreVexDiagMsg != null)
            {
                AlreVexDiagMsg.ClearData();

                AlreVexDiagMsg.AlterData[0] = GetLastDataTransmissionValue(DiagDataTransmissionOpcode.Waiting_For_Ack_LastPacket);
                AlreVexDiagMsg.AlterData[1] = 0x80;

                AlreVexDiagMsg.AlterData[2] = 0x03;
                AlreVexDiagMsg.AlterData[3] = 0x7F;
                AlreVexDiagMsg.AlterData[4] = MessagePending;
                AlreVexDiagMsg.AlterData[5] = (byte)errOpcode;

                AlreVexDiagMsg.DataLength = 6;

                Dongle.SendMsg(AlreVexDiagMsg);

                if (logging)
                {
                    Dongle.makeinfo(AlreVexDiagMsg);
                    log.logging("Send error, " + Enum.GetName(typeof(ErrorResponse), errOpcode) + ": " + AlreVexDiagMsg.info);
                }                    
            }
        }

        /// <summary>
        /// One-byte frame holding the opcode and its next sequence number; an Ack runs from 0xB0 to
        /// 0xBF and an Ack_NotReady from 0x90 to 0x9F.
        /// </summary>
        void SendAck(DiagDataTransmissionOpcode ackOpCode = DiagDataTransmissionOpcode.Ack)
        {
            if (AlreVexDiagMsg != null)
            {
                AlreVexDiagMsg.ClearData();
                AlreVexDiagMsg.AlterData[0] = GetLastDataTransmissionValue(ackOpCode);
                AlreVexDiagMsg.DataLength = 1;
                Dongle.SendMsg(AlreVexDiagMsg);

                if(logging)
                {
                    Dongle.makeinfo(AlreVexDiagMsg);
                    log.logging("Send ack: " + AlreVexDiagMsg.info);
                }                    
            }
        }

        /// <summary>
        /// Sends 0xA8 and raises OnDisconnect only when negotiation got far enough to create
        /// AlreVexDiagMsg; the local state is marked closed in every case. SetUpCommunication
        /// clears StartOfSession again before the next connection.
        /// </summary>
        public override void CloseConnection()
        {
            if (AlreVexDiagMsg != null)
            {
                AlreVexDiagMsg.ClearData();
                AlreVexDiagMsg.AlterData[0] = 0xA8; // End of comm
                AlreVexDiagMsg.DataLength = 1;
                Dongle.SendMsg(AlreVexDiagMsg);
                if (logging)
                {
                    Dongle.makeinfo(AlreVexDiagMsg);
                    log.logging("Send disconnect: " + AlreVexDiagMsg.info);
                }                    

                OnDisconnect(EventArgs.Empty);
            }

            StartOfSession = true;

            CommOk = false;
            ConnectionIsOpen = false;
        }

        /// <summary>
        /// Closes the dongle itself and leaves the module connection flags unchanged.
        /// </summary>
        public override void CloseInterface()
        {
            Dongle.Close();
        }

        /// <summary>
        /// Returns true and changes no state.
        /// </summary>
        public override bool StopKeepAlive()
        {
            return true;
        }

        /// <summary>
        /// Used by KeepAlive for every protocol except kw1281.
        /// </summary>
        public void SendKeepAliveMsg()
        {
            if (AlreVexDiagMsg != null)
            {
                AlreVexDiagMsg.ClearData();
                AlreVexDiagMsg.AlterData[0] = 0xA3; // Keep Alive
                AlreVexDiagMsg.DataLength = 1;
                Dongle.SendMsg(AlreVexDiagMsg);
                if (logging)
                {
                    Dongle.makeinfo(AlreVexDiagMsg);
                    log.logging("Send KeepAlive: " + AlreVexDiagMsg.info);
                }                    
            }
        }

        /// <summary>
        /// Restores counters, buffer size and both CAN ids to their defaults, undoing the
        /// TransmitCanId learned in setup. Unlike SetUpCommunication it leaves ConnectionIsOpen and
        /// the session flags as they are and sends nothing.
        /// </summary>
        public override void Reset()
        {
            LastError = ErrorResponse.NoError;
            commType = "Can none";

            Waiting_For_Ack_cnt = -1;
            Waiting_For_Ack_LastPacket_cnt = -1;
            Not_Waiting_For_Ack_MoreToFollow_cnt = -1;
            Not_Waiting_For_Ack_LastPacket_cnt = -1;
            Ack_cnt = -1;
            Ack_NotReady_cnt = -1;
            intermReceiveMsgCnt = -1;
            lastReceiveMsgCnt = -1;
            maxBufferSize = 128;
            replyHex = true;

            RecieveCanId = 0x300;
            TransmitCanId = 0x740;
        }

        /// <summary>
        /// Plays the module side: it answers channel frames and two services with fixed frames on
        /// AlreVexReplyMsg, which exists only after HandleAnswerSetupReplyMsg.
        /// Thread.Sleep(TimeBetweenPackets) between frames blocks the calling thread, once for a
        /// session start and four times for service 0x18.
        /// </summary>
        public void HandleModuleReply(CanMess ModuleMsg)
        {
            if ((ModuleMsg.Data[0] & 0xF0) == 0xA0)
            {
                switch (ModuleMsg.Data[0])
                {
                    // Both 0xA0 and 0xA3 get the same 0xA1 answer built from our own parameter
                    // settings.
                    case 0xA0: //parameteller
                        if (AlreVexReplyMsg != null)
                        {
                            AlreVexReplyMsg.AlterData[0] = 0xA1;
                            AlreVexReplyMsg.AlterData[1] = Blocksize;
                            AlreVexReplyMsg.AlterData[2] = MyMaxAckTime;
                            AlreVexReplyMsg.AlterData[3] = 0xFF;
                            AlreVexReplyMsg.AlterData[4] = MyTimeBetweenPackets;
                            AlreVexReplyMsg.AlterData[5] = 0xFF;
                            AlreVexReplyMsg.DataLength = 6;
                            Dongle.SendMsg(AlreVexReplyMsg);
                            Dongle.makeinfo(AlreVexReplyMsg);
                        }
                        break;
                    case 0xA3: // Keep Alive
                        if (AlreVexReplyMsg != null)
                        {
                            AlreVexReplyMsg.AlterData[0] = 0xA1;
                            AlreVexReplyMsg.AlterData[1] = Blocksize;
                            AlreVexReplyMsg.AlterData[2] = MyMaxAckTime;
                            AlreVexReplyMsg.AlterData[3] = 0xFF;
                            AlreVexReplyMsg.AlterData[4] = MyTimeBetweenPackets;
                            AlreVexReplyMsg.AlterData[5] = 0xFF;
                            AlreVexReplyMsg.DataLength = 6;

                            Dongle.SendMsg(AlreVexReplyMsg);
                            Dongle.makeinfo(AlreVexReplyMsg);
                        }
                        break;
                }
            }

            if ((ModuleMsg.Data[0] & 0xF0) == 0x10)
            {
                switch (ModuleMsg.Data[3])
                {
                    // Ack first, then a final frame with length 2 carrying 50 89, the positive
                    // answer ReceiveDiagInitComm expects after a session start.
                    case 0x10: // StartDiagnosticSession_Request
                        if (AlreVexReplyMsg != null)
                        {
                            AlreVexReplyMsg.AlterData[0] = GetLastDataTransmissionValue(DiagDataTransmissionOpcode.Ack);
                            AlreVexReplyMsg.DataLength = 1;
                            Dongle.SendMsg(AlreVexReplyMsg);
                        }

                        Thread.Sleep(TimeBetweenPackets);

                        if (AlreVexReplyMsg != null)
                        {
                            AlreVexReplyMsg.AlterData[0] = GetLastDataTransmissionValue(DiagDataTransmissionOpcode.Waiting_For_Ack_LastPacket);
                            AlreVexReplyMsg.AlterData[1] = 0x00;

                            AlreVexReplyMsg.AlterData[2] = 0x02;
                            AlreVexReplyMsg.AlterData[3] = 0x50;
                            AlreVexReplyMsg.AlterData[4] = 0x89;

                            AlreVexReplyMsg.DataLength = 5;
                            Dongle.SendMsg(AlreVexReplyMsg);
                        }
                        break;
                    // Ack, three 0x2n frames and a closing 0x1n frame; the first frame's length
                    // byte 0x1A makes the receiving side allocate 27 bytes.
                    case 0x18: // 1. ReadDataByLocalIdentifier

                        if (AlreVexReplyMsg != null)
                        {
                            AlreVexReplyMsg.AlterData[0] = GetLastDataTransmissionValue(DiagDataTransmissionOpcode.Ack);
                            AlreVexReplyMsg.DataLength = 1;
                            Dongle.SendMsg(AlreVexReplyMsg);
                        }

                        Thread.Sleep(TimeBetweenPackets);

                        if (AlreVexReplyMsg != null)
                        {
                            AlreVexReplyMsg.AlterData[0] = GetLastDataTransmissionValue(DiagDataTransmissionOpcode.Not_Waiting_For_Ack_MoreToFollow);
                            AlreVexReplyMsg.AlterData[1] = 0x00;

                            AlreVexReplyMsg.AlterData[2] = 0x1A;
                            AlreVexReplyMsg.AlterData[3] = 0x61;
                            AlreVexReplyMsg.AlterData[4] = 0x01;
                            AlreVexReplyMsg.AlterData[5] = 0x01;
                            AlreVexReplyMsg.AlterData[6] = 0x00;
                            AlreVexReplyMsg.AlterData[7] = 0x00;

                            AlreVexReplyMsg.DataLength = 8;
                            Dongle.SendMsg(AlreVexReplyMsg);
                        }

                        Thread.Sleep(TimeBetweenPackets);

                        if (AlreVexReplyMsg != null)
                        {
                            AlreVexReplyMsg.AlterData[0] = GetLastDataTransmissionValue(DiagDataTransmissionOpcode.Not_Waiting_For_Ack_MoreToFollow);
                            AlreVexReplyMsg.AlterData[1] = 0x27;

                            AlreVexReplyMsg.AlterData[2] = 0x00;
                            AlreVexReplyMsg.AlterData[3] = 0x00;
                            AlreVexReplyMsg.AlterData[4] = 0x22;

                            AlreVexReplyMsg.AlterData[5] = 0x00;
                            AlreVexReplyMsg.AlterData[6] = 0x80;
                            AlreVexReplyMsg.AlterData[7] = 0x1A;

                            AlreVexReplyMsg.DataLength = 8;
                            Dongle.SendMsg(AlreVexReplyMsg);
                        }

                        Thread.Sleep(TimeBetweenPackets);

                        if (AlreVexReplyMsg != null)
                        {
                            AlreVexReplyMsg.AlterData[0] = GetLastDataTransmissionValue(DiagDataTransmissionOpcode.Not_Waiting_For_Ack_MoreToFollow);
                            AlreVexReplyMsg.AlterData[1] = 0x32;

                            AlreVexReplyMsg.AlterData[2] = 0x4B;
                            AlreVexReplyMsg.AlterData[3] = 0x25;
                            AlreVexReplyMsg.AlterData[4] = 0x02;

                            AlreVexReplyMsg.AlterData[5] = 0x7A;
                            AlreVexReplyMsg.AlterData[6] = 0x25;
                            AlreVexReplyMsg.AlterData[7] = 0x00;

                            AlreVexReplyMsg.DataLength = 8;
                            Dongle.SendMsg(AlreVexReplyMsg);
                        }

                        Thread.Sleep(TimeBetweenPackets);

                        if (AlreVexReplyMsg != null)
                        {
                            AlreVexReplyMsg.AlterData[0] = GetLastDataTransmissionValue(DiagDataTransmissionOpcode.Waiting_For_Ack_LastPacket);
                            AlreVexReplyMsg.AlterData[1] = 0x00;

                            AlreVexReplyMsg.AlterData[2] = 0x25;
                            AlreVexReplyMsg.AlterData[3] = 0x00;
                            AlreVexReplyMsg.AlterData[4] = 0x00;

                            AlreVexReplyMsg.AlterData[5] = 0x25;
                            AlreVexReplyMsg.AlterData[6] = 0x00;
                            AlreVexReplyMsg.AlterData[7] = 0x00;

                            AlreVexReplyMsg.DataLength = 8;
                            Dongle.SendMsg(AlreVexReplyMsg);
                        }
                        break;
                }
            }            
        }

        /// <summary>
        /// Answers a setup frame on CAN id 0x200 with a 0xD0 reply on DiagReplyAddress, the opcode
        /// HandleSetupReplyMsg accepts. Bytes 2 and 3 copy Data[4] and Data[5] of the request, the
        /// positions where SetUpCommunication's frame holds RecieveCanId.
        /// </summary>
        public void HandleAnswerSetupReplyMsg(CanMess Receive)
        {
            if (Receive.CanId == 0x200 && Dongle != null)
            {
                // Parses to 0x740, stored below as 0x40 then 0x07.
                int id = int.Parse("00000740", NumberStyles.HexNumber);

                CanMess ModuleReplyMsg = new CanMess();

                ModuleReplyMsg.CanId = DiagReplyAddress;
                ModuleReplyMsg.AlterData[0] = 0x00;
                ModuleReplyMsg.AlterData[1] = 0xD0;
                ModuleReplyMsg.AlterData[2] = Receive.Data[4];
                ModuleReplyMsg.AlterData[3] = Receive.Data[5];
                ModuleReplyMsg.AlterData[4] = (byte)(id & 0xFF);
                ModuleReplyMsg.AlterData[5] = (byte)(id >> 8);
                ModuleReplyMsg.AlterData[6] = 0x01;

                Dongle.SendMsg(ModuleReplyMsg);
                Dongle.makeinfo(ModuleReplyMsg);

                // Later module-side replies go to the CAN id taken from the request, which enables
                // HandleModuleReply.
                AlreVexReplyMsg = new CanMess();
                AlreVexReplyMsg.CanId = Receive.DiagSetupCanId();
            }
        }
    }
}
