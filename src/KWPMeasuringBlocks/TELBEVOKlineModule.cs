/*
 * Drives a diagnostic module over a K-line through an FTDI adapter. SetUpCommunication opens the
 * port at 10472 baud, and slowInit sends the module address at 5 baud, reads the 0x55 sync byte
 * and two keyword bytes, and then picks either the KW1281 block protocol or KWP2000 framing. Once
 * connected, a BackgroundWorker keeps the link alive by reading each reply and answering it with
 * an ack block (KW1281) or a tester-present frame (KWP2000). Each public request goes through
 * sendWhileAlive, which clears ConnectionIsOpen, waits until the worker has ended and set
 * cancelled, sends the request, collects the reply into DataBuffer and restarts the worker. The
 * worker and the request path share the port, blockCnt, DataBuffer, csOK and LastError, and this
 * waiting keeps them from using the port at the same time.
 */
namespace KWPMeasuringBlocks 
{
    using System;
    using System.Diagnostics;
    using System.Threading;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.IO.Ports;
    using System.Runtime;

    using FTDIport;

    /// <summary>
    /// Holds per-connection protocol state in its fields. An instance is bound to one module
    /// address, given as Id, which slowInit sends as the 5-baud init byte.
    /// </summary>
    internal class TELBEVOKlineModule : TELBEVOModule
    {
        /// <summary>
        /// Serial number of the FTDI adapter that SetUpCommunication opens. When it is empty,
        /// SetUpCommunication can only work with a port that is already open.
        /// </summary>
        public String KlinePortSerialnr
        {
            get
            {
                return klineSerialnr;
            }
            set
            {
                klineSerialnr = value;
            }
        }

        /// <summary>
        /// Send writes these values as the KW1281 block title. In KWP2000 mode sendWhileAlive only
        /// switches on them to choose which frame to build, so their numeric values are not written
        /// there.
        /// </summary>
        private enum KlineCommands : int
        {
            BlockEnd = 0x03,
            EraseErrors = 0x05,
            EndCommunication = 0x06,
            ReqReadErrors = 0x07,
            Ack = 0x09,
            ReqGroupRead = 0x29,
            RespGroupRead = 0xE7,
            RespAscii = 0xF6,
            RespReadErrors = 0xFC,
            ECUinfo = 0x01,
            StopDiagnosticSession = 0x20,
            WriteDataByLocalId = 0x3B,
            StartRoutineByLocalId = 0x31,
            StopRoutineByLocalId = 0x32,
        };

        /// <summary>
        /// The two keyword bytes from the 5-baud init. A value of 0 marks a byte not yet received,
        /// and slowInit resets both before each init.
        /// </summary>
        byte[] KW = new byte[2];
        /// <summary>
        /// Length byte of the KW1281 block being read, which is the count of bytes that follow it,
        /// up to and including the 0x03 end byte.
        /// </summary>
        private byte messageCnt = 0;
        /// <summary>
        /// Block counter shared by reading and sending. readBlock stores the module's counter, and
        /// Send increments it before writing, so each sent block carries the next number.
        /// </summary>
        private byte blockCnt = 0;
        private int blockHeader = 0;
        private string vAGnummer = "";
        private string componentNummer = "";
        private string softwareVersie = "";
        private string dealerid = "";
        /// <summary>
        /// True while no worker runs. It starts true, RunWorkerCompleted sets it on every ending,
        /// and it is cleared just after the worker is started.
        /// </summary>
        private bool cancelled = true;
        /// <summary>
        /// Result of the last readKWP2000 call: false on timeout or checksum mismatch. Callers test
        /// it before indexing the returned frame.
        /// </summary>
        private bool csOK = true;
        /// <summary>
        /// Target address written into byte 1 of each KWP2000 request. slowInit sets it from the
        /// keyword pair.
        /// </summary>
        private byte telbevoID = 0;
        /// <summary>
        /// When false, the worker sends no tester-present frames. sendWhileAlive clears it around
        /// the two routine frames.
        /// </summary>
        private bool itsAlive = true;
        private BackgroundWorker parserTask;
        public FTDIKlinePort Klineport = new FTDIKlinePort();

        private String klineSerialnr = "";

        /// <summary>
        /// _Info joins the id as two hex digits with the name, so id 0x2A with the name Gear gives
        /// "2A Gear".
        /// </summary>
        public TELBEVOKlineModule(byte id, string name, bool AckOnErrors = false)
        {
            this.NeedAckOnErrors = AckOnErrors;
            this.Id = id;
            this.Name = name;
            _Info = Id.ToString("X2") + " " + Name;

            // The worker runs only while no request is in progress. Its events are wired here
            // once, and it is restarted with RunWorkerAsync after each request.
            parserTask = new BackgroundWorker
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = true
            };
            parserTask.DoWork += parserTask_DoWork;
            parserTask.ProgressChanged += parserTask_ProgressChanged;
            parserTask.RunWorkerCompleted += parserTask_RunWorkerCompleted;

        }

        /// <summary>
        /// Every outcome (error, cancellation or normal end) sets cancelled. sendWhileAlive and
        /// CloseConnection wait on that flag before using the port, and their DoEvents loops let
        /// this handler run on the thread that started the worker.
        /// </summary>
        void parserTask_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Cancelled)
                {
                    cancelled = true;
                }
                else
                {
                    cancelled = true;
                }
            }
            else
            {
                cancelled = true;
            }
        }

        void parserTask_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// Loops while readBlock reports a keep-alive reply and ConnectionIsOpen stays true. Any
        /// other reply, a read timeout or a cleared ConnectionIsOpen ends the worker, which then
        /// raises RunWorkerCompleted.
        /// </summary>
        void parserTask_DoWork(object sender, DoWorkEventArgs e)
        {
            while (readBlock(true) && ConnectionIsOpen)
            {
                // Cancellation is checked only after a read returns, so a cancel request waits for
                // the current read, which can take about a second.
                if (parserTask.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                else
                {
                    // Each reply is answered before the next read. A tester-present frame keeps
                    // the KWP2000 session open, and an ack block keeps the KW1281 block exchange
                    // going.
                    if (CurrentProtocol == ProtocolType.kwp2000)
                    {
                        // send keepalive
                        if (itsAlive)
                        {
                            sendKWP2000KeepAlive();
                        }
                    }
                    else
                    {
                        // ack msg
                        this.Send(KlineCommands.Ack, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true for codes 0x20 through 0x7F inclusive. Control codes below 0x20 and bytes
        /// above 0x7F give false.
        /// </summary>
        private bool isAsciiChar(char cData)
        {
            bool result = true;

            if ((cData < 0x20) || (cData > 0x7f))
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Finishes the KWP2000 init after slowInit has read the keywords. It writes the complement
        /// of the second keyword, expects the complement of the module address back, then opens a
        /// diagnostic session and checks for the positive reply. Each failure sets LastError,
        /// closes the port and returns false. On success, a first tester-present frame is sent.
        /// </summary>
        private bool startKWP2000(byte invAddress)
        {
            bool result = true;

            // inv kw1
            Thread.Sleep(30);
            // With KW[1] = 0x8F this writes 0x70.
            WriteInvByte(KW[1]);
            Thread.Sleep(30);
            // ReadByte returns -1 on timeout, which never equals a byte value, so a silent module
            // also fails this check.
            if (ReadByte() != invAddress)
            {
                LastError = ErrorResponse.No_Inverse_Keyword_Reply;
                Klineport.ClosePort();
                return false;
            }

            // send start session
            byte[] start = new byte[6];
            // Request layout: format byte (0x80 plus the data length, here 2), target telbevoID,
            // source 0xF1, then the data bytes. The last byte is the sum of all earlier bytes
            // modulo 256, which the byte overflow of chk provides.
            byte chk = 0;
            // With telbevoID 0x10, the sum is 0x82+0x10+0xF1+0x10+0x89 = 0x21C, so the checksum
            // byte is 0x1C.
            start[0] = 0x82;
            chk += start[0];
            start[1] = telbevoID;
            chk += start[1];
            start[2] = 0xF1;
            chk += start[2];
            // 0x10 is the KWP2000 start-diagnostic-session service, and 0x89 is its argument byte.
            start[3] = 0x10;
            chk += start[3];
            start[4] = 0x89;
            chk += start[4];
            start[5] = chk;
            Klineport.Write(start);
            byte[] buffer = readKWP2000();
            // csOK is tested first because readKWP2000 returns null with csOK false on timeout.
            // This way buffer is only indexed when a frame arrived.
            if (csOK)
            {
                // Byte 3 is the service byte of the reply. The positive reply to service 0x10 is
                // 0x50 (0x10 + 0x40).
                if (buffer[3] != 0x50)
                {
                    LastError = ErrorResponse.Bad_reply;
                    Klineport.ClosePort();
                    return false;
                }

            }
            else
            {
                LastError = ErrorResponse.Checksum_error;
                Klineport.ClosePort();
                return false;
            }
            sendKWP2000KeepAlive();
            return result;
        }

        /// <summary>
        /// Reads the identification blocks a KW1281 module sends after init and acks each one. It
        /// stops when readBlock sees an ack block from the module or about a second has passed.
        /// Blocks 0 to 3, in arrival order, fill the VAG number, component number, software version
        /// and dealer id. Later blocks are read and acked but not stored.
        /// </summary>
        private bool startKw1281()
        {
            DateTime tStart = DateTime.Now;
            int timeSpan = 0;
            bool endOfBlock = false;
            int count = 0;
            while (timeSpan < 1 && !endOfBlock)
            {
                endOfBlock = readBlock(false);
                if (DataBuffer != null && DataBuffer.Count > 0)
                {
                    String regel = DataBuffer.GetAsciiString();
                    switch (count)
                    {
                        case 0:
                            vAGnummer = "VAGnr.: " + regel;
                            TelbevoInfo = vAGnummer;
                            break;
                        case 1:
                            componentNummer = "Componentnr.: " + regel;
                            ComponentNr = componentNummer;
                            break;
                        case 2:
                            softwareVersie = "softwareversion: " + regel;
                            SoftwareVersion = softwareVersie;
                            break;
                        case 3:
                            dealerid = "dealer id: " + regel;
                            DealerId = dealerid;
                            break;

                    }
                }
                // count advances for every block, an empty one included, so the case chosen is the
                // block's position in the exchange.
                count++;
                // Each block is answered with an ack block before the next read.
                Send(KlineCommands.Ack, 0);

                timeSpan = (DateTime.Now - tStart).Seconds;
            }
            // Reaching the time limit means no ack block came back, and this is reported as a
            // KW1281 failure.
            if (timeSpan >= 1)
            {
                LastError = ErrorResponse.KW1281_Error;

                Klineport.ClosePort();
                return false;
            }
            return true;
        }

        private bool fastInit()
        {
            return true;
        }

        /// <summary>
        /// Performs the 5-baud address init. In bit-bang mode it clocks out Id as a start bit,
        /// seven data bits (least significant first), an odd parity bit and a stop bit. It then
        /// waits up to two seconds for the 0x55 sync byte and up to one more second for two keyword
        /// bytes. The keyword pair decides the protocol and the KWP2000 target address. Each
        /// failure sets LastError, closes the port and returns false.
        /// </summary>
        private bool slowInit(bool reset = false)
        {
            long nanosecPerTick = (1000L * 1000L * 1000L) / Stopwatch.Frequency;

            bool BlockSync = false;
            bool BlockKW = false;
            KW[0] = 0;
            KW[1] = 0;

            Stopwatch stopWatch = new Stopwatch();
            byte[] W_STOP = new byte[1];
            byte[] W_START = new byte[1];
            W_STOP[0] = 0xFF;
            W_START[0] = 0x00;
            // 200 ms per bit gives 5 baud, so the ten bits take about two seconds.
            int delay = 200;
            byte[] buffer = new byte[1];
            // dst is the complement of the address: Id 0x01 gives 0xFE, the byte startKWP2000
            // expects back from the module.
            byte src = Id, dst;
            dst = (byte)(src ^ 255);
            // If bit-bang mode cannot be set, the address is not sent, but the code below still
            // waits for a sync byte.
            if (Klineport.setBitBang(0x01))
            {
                int parity_count = 0;
                // With reset, the W_START level is held for two seconds before the usual idle
                // period.
                if (reset)
                {
                    Klineport.Write(W_START);
                    Thread.Sleep(2000);
                }
                Klineport.Write(W_STOP);
                Thread.Sleep(300); //5baud byte zou 2sec

                // Start bit, held for one bit time.
                Klineport.Write(W_START);
                Thread.Sleep(delay);
                byte b = 0;
                // Seven data bits, least significant first: W_STOP is written for a 1 and W_START
                // for a 0, and parity_count counts the ones.
                for (int n = 0; n < 7; n++)
                {
                    b = (byte)(1 << n);
                    if ((src & b) != 0)
                    {
                        parity_count++;
                        Klineport.Write(W_STOP);
                    }
                    else
                    {
                        Klineport.Write(W_START);
                    }
                    Thread.Sleep(delay);
                }
                // The parity bit makes the count of ones odd. Id 0x03 has two ones, so a 1
                // (W_STOP) is sent for three in total; Id 0x01 has one, so a 0 is sent.
                if (parity_count % 2 == 0) // even
                {
                    Klineport.Write(W_STOP);
                }
                else
                {
                    Klineport.Write(W_START);
                }
                Thread.Sleep(delay);
                // Stop bit, held for one bit time before bit-bang mode ends.
                Klineport.Write(W_STOP);
                Thread.Sleep(delay);

                // The port goes back to normal reads, so the sync and keyword bytes are received
                // at the baud rate the port was opened with.
                Klineport.resetBitBang();
            }
            DateTime tStart = DateTime.Now;
            int timeSpan = 0;
            byte[] portData = Klineport.ReadBuffer();

            // A 0x55 byte anywhere in a read counts as the sync byte. The loop gives up after two
            // seconds.
            while (timeSpan < 2 && !BlockSync)
            {
                if (portData != null)
                {
                    for (int n = 0; n < portData.Length; n++)
                    {
                        if (portData[n] == 0x55 && !BlockSync)
                        {
                            BlockSync = true;
                            break;
                        }
                    }
                }
                portData = Klineport.ReadBuffer();
                timeSpan = (DateTime.Now - tStart).Seconds;
            }
            if (!BlockSync)
            {
                LastError = ErrorResponse.No_Sync_Reply;
                Klineport.ClosePort();
                return false;
            }

            tStart = DateTime.Now;
            timeSpan = 0;
            // The first two bytes other than 0x55 become KW[0] and KW[1]. Reads continue until
            // both are filled or about a second passes.
            while (timeSpan < 1 && !BlockKW)
            {
                if (portData != null)
                {
                    for (int n = 0; n < portData.Length; n++)
                    {
                        // BlockSync
                        if (BlockSync && (portData[n] != 0x55) && !BlockKW)
                        {
                            if (KW[0] == 0)
                            {
                                KW[0] = portData[n];
                            }
                            else if ((KW[1] == 0))
                            {
                                KW[1] = portData[n];
                                BlockKW = true;
                                break;
                            }
                        }
                    }
                }
                portData = Klineport.ReadBuffer();
                timeSpan = (DateTime.Now - tStart).Seconds;
            }
            if (!BlockKW)
            {
                LastError = ErrorResponse.No_Keyword_Reply;
                Klineport.ClosePort();
                return false;
            }
            // Keywords 0x01 0x8A select KW1281. The complement of KW[1] (0x75) is written after 25
            // ms, and the identification blocks are then read.
            if ((KW[0] == 0x01) && (KW[1] == 0x8A))
            {
                Thread.Sleep(25);
                WriteInvByte(KW[1]);
                CurrentProtocol = ProtocolType.kw1281;
                if (!startKw1281())
                {
                    return false;
                }

            }
            else if ((KW[0] == 0xEF) && (KW[1] == 0x8F))
            {
                // Keywords 0xEF 0x8F select KWP2000 with target address 0x10, and 0x6B 0x8F below
                // select it with 0x1A. startKWP2000 writes the complement of KW[1] itself.
                telbevoID = 0x10;
                CurrentProtocol = ProtocolType.kwp2000;
                if (!startKWP2000(dst))
                {
                    return false;
                }
            }
            else if ((KW[0] == 0x6B) && (KW[1] == 0x8F))
            {
                telbevoID = 0x1A;
                CurrentProtocol = ProtocolType.kwp2000;
                if (!startKWP2000(dst))
                {
                    return false;
                }
            }
            else
            {
                // Any other keyword pair is refused.
                LastError = ErrorResponse.Protocol_Not_Implemented;
                Klineport.ClosePort();
                return false;
            }

            return true;
        }

        /// <summary>
        /// If a serial number is set and the port is closed, opens the adapter at 10472 baud, 8
        /// data bits, no parity and one stop bit. It then runs the 5-baud init and starts the
        /// keep-alive worker. Returns false with Port_not_open when no port is open, or with the
        /// error that slowInit set.
        /// </summary>
        public override bool SetUpCommunication(int CommCanId)
        {
            if (!String.IsNullOrEmpty(klineSerialnr) && !Klineport.IsOpen())
            {
                Klineport.Open(klineSerialnr, 10472, 8, Parity.None, StopBits.One);
            }
            if (Klineport.IsOpen())
            {
                if (!slowInit(false))
                {
                    Klineport.ClosePort();
                    return false;
                }
                // The worker is started only if it is not already running. cancelled is cleared
                // after the start, so waiters see a running worker.
                if (!parserTask.IsBusy)
                {
                    parserTask.RunWorkerAsync();
                    cancelled = false;
                }
                // The flags are set only after init has succeeded and the worker runs, and
                // OnConnected is raised last.
                csOK = true;
                CommOk = true;
                ConnectionIsOpen = true;
                OnConnected(System.EventArgs.Empty);
            }
            else
            {
                LastError = ErrorResponse.Port_not_open;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Tester present (0x3E) keeps the KWP2000 session open. Example checksum with telbevoID 0x10:
        /// 0x81+0x10+0xF1+0x3E = 0x1C0, giving the byte 0xC0.
        /// </summary>
        private void sendKWP2000KeepAlive()
        {
            // send tester present
            byte[] start = new byte[5];
            byte chk = 0;
            start[0] = 0x81;
            chk += start[0];
            start[1] = telbevoID;
            chk += start[1];
            start[2] = 0xF1;
            chk += start[2];
            start[3] = 0x3E;
            chk += start[3];
            start[4] = chk;
            // No reply is read here. The worker's next readBlock takes it when the worker is
            // running or restarted.
            Klineport.Write(start);
        }

        /// <summary>
        /// Collects one KWP2000 frame from one or more adapter reads. It sets csOK for each frame
        /// and clears it when nothing arrives within a second or when the checksum does not match.
        /// </summary>
        private byte[] readKWP2000()
        {
            csOK = true;
            byte chk = 0;
            byte bufferLen = 0;
            byte availLen = 0;
            byte[] buffer = null;
            byte blockLen = 0;
            DateTime tStart = DateTime.Now;
            int timeSpan = 0;
            // First waits up to about a second for any bytes. A null result returns null with csOK
            // false.
            while (timeSpan < 1 && buffer == null)
            {
                buffer = ReadBytes();
                timeSpan = (DateTime.Now - tStart).Seconds;
            }
            if (buffer == null)
            {
                csOK = false;
                return null;
            }
            if (buffer != null && buffer.Length > 0)
            {
                availLen = (byte)buffer.Length;
                blockLen = buffer[0];
            }
            // The length is the low six bits of the format byte plus four bytes (format, target,
            // source and checksum), so 0x82 gives 2 + 4 = 6 bytes.
            byte totBlockLen = (byte)((blockLen & 0x3F) + 4);
            byte[] telbevoBuffer = new byte[totBlockLen];
            byte blockIndex = 0;
            // Bytes past the frame length are not part of this frame and are not stored.
            for (int i = 0; i < buffer.Length && i < totBlockLen; i++)
            {
                telbevoBuffer[i] = buffer[i];
                // Every byte except the last is added into chk, and the last is the checksum to
                // compare against.
                if (i < (totBlockLen - 1)) chk += buffer[i];
            }
            // Further reads fill the rest of the frame. Before each read, blockIndex moves forward
            // by the length of the previous read, and the loop stops when the frame is full or
            // after about a second.
            tStart = DateTime.Now;
            timeSpan = 0;
            while (blockIndex < totBlockLen && timeSpan < 1)
            {
                bufferLen = availLen;
                blockIndex += bufferLen;
                if (blockIndex >= totBlockLen) break;
                buffer = ReadBytes();

                if (buffer != null && buffer.Length > 0)
                {
                    availLen = (byte)buffer.Length;
                    for (int i = 0; i < buffer.Length && (blockIndex + i) < totBlockLen; i++)
                    {
                        telbevoBuffer[blockIndex + i] = buffer[i];
                        if ((blockIndex + i) < (totBlockLen - 1)) chk += buffer[i];
                    }
                }
                else
                {
                    availLen = 0;
                }
                timeSpan = (DateTime.Now - tStart).Seconds;
            }
            // The sum of all bytes but the last, taken modulo 256 through byte overflow, must
            // equal the last byte.
            if (chk != telbevoBuffer[totBlockLen - 1])
            {
                csOK = false;
            }
            if (telbevoBuffer.Length > 5)
            {
                // Service 0x7F is a negative reply. Byte 4 echoes the refused service, and byte 5,
                // the response code, is stored in LastError as an ErrorResponse value.
                if (telbevoBuffer[3] == 0x7F)
                {
                    LastError = (ErrorResponse)telbevoBuffer[5];
                }
            }
            return telbevoBuffer;
        }

        /// <summary>
        /// Reads one reply and returns true only for a keep-alive reply. For KWP2000, that is a
        /// frame whose service byte is 0x7E, the positive reply to tester present. For KW1281, it
        /// reads one block byte by byte, writing the complement of each received byte except the
        /// 0x03 end byte, and returns true for an ack block closed by 0x03. With keepbuffer false,
        /// the bytes after counter and title go into a new DataBuffer. With keepbuffer true, the
        /// buffer is still replaced when a length byte arrives, but it is left empty.
        /// </summary>
        private bool readBlock(bool keepbuffer = false)
        {
            bool endOfBlock = false;

            if (CurrentProtocol == ProtocolType.kwp2000)
            {
                // read one command
                byte[] res = readKWP2000();
                // A timeout gives null and therefore false, which ends the worker loop.
                if (res != null && res.Length > 0)
                {
                    if (res[3] == 0x7E)
                    {
                        // end of commands
                        endOfBlock = true;
                    }
                }

            }
            else
            {
                byte[] recData = null;
                if (!keepbuffer) DataBuffer = null;
                int val = this.ReadByte();
                if (val > -1)
                {
                    // The length byte counts counter, title, data and the 0x03 end byte, so
                    // recData holds messageCnt - 2 bytes (the data plus the end byte).
                    messageCnt = (byte)val;
                    DataBuffer = new global::Buffer.ReadWriteBuffer(messageCnt);
                    recData = new byte[(int)(messageCnt - 2)];
                    this.WriteInvByte((byte)val);
                }
                if (recData != null)
                {
                    val = this.ReadByte();
                    if (val > -1)
                    {
                        // The module's counter is kept, so Send's next block number follows it.
                        blockCnt = (byte)val;
                        this.WriteInvByte((byte)val);
                    }
                    val = this.ReadByte();
                    if (val > -1)
                    {
                        blockHeader = val;
                        // An ack block carries no data: only the 0x03 end byte follows its title.
                        if (blockHeader == (int)KlineCommands.Ack)
                        {
                            endOfBlock = true;
                        }
                        this.WriteInvByte((byte)val);
                    }
                    if (endOfBlock)
                    {
                        val = this.ReadByte();
                        if (val != 0x03)
                        {
                            endOfBlock = false;
                        }
                    }
                    else
                    {
                        // For length 0x0F this reads 13 bytes, 12 of data and then the end byte,
                        // into recData[0..12]. The title byte is not stored.
                        for (int n = 2; n < messageCnt; n++)
                        {
                            val = this.ReadByte();
                            // The 0x03 end byte and a timeout (-1) are not answered with a
                            // complement.
                            if (val > -1 && val != 0x03)
                            {
                                this.WriteInvByte((byte)val);
                            }
                            recData[n - 2] = (byte)val;
                        }
                    }
                    if (!keepbuffer) DataBuffer.Write(recData);
                }

            }
            return endOfBlock;
        }

        /// <summary>
        /// Polls the adapter for about a second and returns the first byte of the first non-null
        /// read, or -1 on timeout. Other bytes in that same read are not returned.
        /// </summary>
        private int ReadByte()
        {
            DateTime tStart = DateTime.Now;
            int timeSpan = 0;
            byte[] data = Klineport.ReadBuffer();
            while (timeSpan < 1 && data == null)
            {
                data = Klineport.ReadBuffer();
                timeSpan = (DateTime.Now - tStart).Seconds;
            }
            if (data != null) return (int)data[0];
            return -1;
        }

        /// <summary>
        /// Polls like ReadByte but returns the whole read, or null after about a second.
        /// </summary>
        private byte[] ReadBytes()
        {
            DateTime tStart = DateTime.Now;
            int timeSpan = 0;
            byte[] data = Klineport.ReadBuffer();
            while (timeSpan < 1 && data == null)
            {
                data = Klineport.ReadBuffer();
                timeSpan = (DateTime.Now - tStart).Seconds;
            }
            return data;
        }

        /// <summary>
        /// Reads the module's reply to a sent byte and compares it with the complement, so sending
        /// 0x03 expects 0xFC. Returns false on a mismatch or a timeout.
        /// </summary>
        private bool CheckByte(byte send)
        {
            DateTime tStart = DateTime.Now;
            int timeSpan = 0;
            byte[] data = Klineport.ReadBuffer();
            while (timeSpan < 1 && data == null)
            {
                data = Klineport.ReadBuffer();
                timeSpan = (DateTime.Now - tStart).Seconds;
            }
            if (data == null) return false;
            return (byte)(send ^ 0xff) == data[0];
        }

        /// <summary>
        /// Writes the complement, so 0x8A becomes 0x75. It answers each received KW1281 byte and
        /// the last init keyword.
        /// </summary>
        private void WriteInvByte(byte bout)
        {
            byte[] b = new byte[1];
            b[0] = (byte)(bout ^ 0xFF);
            Klineport.Write(b);
        }

        /// <summary>
        /// Writes the byte unchanged as a one-byte array.
        /// </summary>
        private void WriteByte(byte bout)
        {
            byte[] b = new byte[1];
            b[0] = bout;
            Klineport.Write(b);
        }

        /// <summary>
        /// Writes one KW1281 block: length, counter, title, the group number for a group read, then
        /// the 0x03 end byte. After each byte except the end byte, CheckByte reads the module's
        /// complement reply, and its result is not used. An ack sent after readBlock stored counter
        /// 0x05 goes out as 03 06 09 03.
        /// </summary>
        private void Send(KlineCommands cmd, byte Kengetal = 0)
        {

            byte Ml = 0;
            // Ml counts counter, title, the optional group byte and the end byte: 3 without data,
            // 4 for a group read. BlockEnd and EndCommunication leave it at 0.
            switch (cmd)
            {
                case KlineCommands.EraseErrors:
                case KlineCommands.ReqReadErrors:
                case KlineCommands.Ack:
                    Ml = (byte)0x03;
                    break;
                case KlineCommands.BlockEnd:
                    break;
                case KlineCommands.ReqGroupRead:
                    Ml = (byte)0x04;
                    break;
                case KlineCommands.EndCommunication:
                    break;
                default:
                    // Other requests, such as a routine start, are blocks without data.
                    Ml = (byte)0x03;
                    break;
            }

            WriteByte(Ml);
            this.CheckByte(Ml);

            blockCnt++;
            WriteByte(blockCnt);
            this.CheckByte(blockCnt);

            WriteByte((byte)cmd);
            this.CheckByte((byte)cmd);

            if (cmd == KlineCommands.ReqGroupRead)
            {
                WriteByte(Kengetal);
                this.CheckByte(Kengetal);
            }

            WriteByte(0x03);

        }

        /// <summary>
        /// Stops the worker, sends one request in the current protocol, fills DataBuffer from the
        /// reply and restarts the worker. The order matters: ConnectionIsOpen is cleared first so
        /// the worker loop ends after its current read, and the port is used only once cancelled
        /// shows the worker has finished. The worker is restarted for every command except
        /// StopDiagnosticSession.
        /// </summary>
        private void sendWhileAlive(KlineCommands cmd, byte Kengetal = 0)
        {
            ConnectionIsOpen = false;
            // cancelled is set when the worker has ended, and is true while none runs.
            while (!cancelled)
            {
                // Pumping messages lets the worker's completion handler run on this thread.
                Application.DoEvents();
            }
            if (CurrentProtocol == ProtocolType.kwp2000)
            {
                byte[] start;
                byte chk;
                byte[] buffer;

                switch (cmd)
                {
                    // Service 0x21 reads the local identifier given in Kengetal. The frame is 82,
                    // target, F1, 21, the identifier and the checksum.
                    case KlineCommands.ReqGroupRead:
                        start = new byte[6];
                        chk = 0;
                        start[0] = 0x82;
                        chk += start[0];
                        start[1] = telbevoID;
                        chk += start[1];
                        start[2] = 0xF1;
                        chk += start[2];
                        start[3] = 0x21;
                        chk += start[3];
                        start[4] = Kengetal;
                        chk += Kengetal;
                        start[5] = chk;
                        Klineport.Write(start);
                        buffer = readKWP2000();
                        if (csOK)
                        {
                            // Offset 5 is the index just past the format, target, source, service
                            // and identifier bytes of the reply.
                            DataBuffer = new global::Buffer.ReadWriteBuffer(buffer.Length);
                            DataBuffer.WriteOffset(buffer, 5);
                        }
                        else
                        {
                            // A failed read leaves no data to report.
                            DataBuffer = null;
                        }
                        break;
                    case KlineCommands.StartRoutineByLocalId:
                        // itsAlive stays false during both routine frames and is set back before
                        // the worker restarts.
                        itsAlive = false;
                        // An error left by an earlier command must not skip the complete step.
                        LastError = ErrorResponse.NoError;
                        // send start routine
                        start = new byte[8];
                        chk = 0;
                        // Service 0x31 with option 0xB8, a 0x00 byte and Kengetal. A positive
                        // reply has service 0x71 (0x31 + 0x40).
                        start[0] = 0x84;
                        chk += start[0];
                        start[1] = telbevoID;
                        chk += start[1];
                        start[2] = 0xF1;
                        chk += start[2];
                        start[3] = 0x31;
                        chk += start[3];
                        start[4] = 0xB8;
                        chk += start[4];
                        start[5] = 0x00;
                        chk += start[5];
                        start[6] = Kengetal;
                        chk += Kengetal;
                        start[7] = chk;
                        Klineport.Write(start);
                        buffer = readKWP2000();
                        // csOK is tested before buffer[3] because a timed-out read returns null. A
                        // negative reply has already set LastError inside readKWP2000, which also
                        // skips the second step.
                        if (csOK && buffer[3] != 0x71)
                        {
                            LastError = ErrorResponse.Bad_reply;
                        }
                        if (LastError == ErrorResponse.NoError) // do complete command
                        {
                            // The second frame reuses the array with option 0xBA, and its reply
                            // data from offset 6 goes into DataBuffer.
                            chk = 0;
                            start[0] = 0x84;
                            chk += start[0];
                            start[1] = telbevoID;
                            chk += start[1];
                            start[2] = 0xF1;
                            chk += start[2];
                            start[3] = 0x31;
                            chk += start[3];
                            start[4] = 0xBA;
                            chk += start[4];
                            start[5] = 0x00;
                            chk += start[5];
                            start[6] = Kengetal;
                            chk += Kengetal;
                            start[7] = chk;
                            Klineport.Write(start);
                            buffer = readKWP2000();
                            if (csOK)
                            {
                                DataBuffer = new global::Buffer.ReadWriteBuffer(buffer.Length);
                                DataBuffer.WriteOffset(buffer, 6);
                            }
                        }
                        itsAlive = true;
                        break;
                    case KlineCommands.ECUinfo:
                        // vagnr
                        start = new byte[6];
                        chk = 0;
                        start[0] = 0x82;
                        chk += start[0];
                        start[1] = telbevoID;
                        chk += start[1];
                        start[2] = 0xF1;
                        chk += start[2];
                        start[3] = 0x1A;
                        chk += start[3];
                        start[4] = 0x9B;
                        chk += start[4];
                        start[5] = chk;
                        Klineport.Write(start);
                        buffer = readKWP2000();
                        if (csOK)
                        {
                            DataBuffer = new global::Buffer.ReadWriteBuffer(buffer.Length);
                            DataBuffer.WriteOffset(buffer, 5);
                            vAGnummer = DataBuffer.GetAsciiString();
                            TelbevoInfo = vAGnummer;
                            // A valid first reply clears the other identification fields, and the
                            // second reply refills only the component number.
                            ComponentNr = "";
                            SoftwareVersion = "";
                            DealerId = "";
                        }
                        // componentnr
                        chk = 0;
                        // The array is reused, and every byte including the checksum is rewritten.
                        start[0] = 0x82;
                        chk += start[0];
                        start[1] = telbevoID;
                        chk += start[1];
                        start[2] = 0xF1;
                        chk += start[2];
                        start[3] = 0x1A;
                        chk += start[3];
                        start[4] = 0x91;
                        chk += start[4];
                        start[5] = chk;
                        Klineport.Write(start);
                        buffer = readKWP2000();
                        if (csOK)
                        {
                            DataBuffer = new global::Buffer.ReadWriteBuffer(buffer.Length);
                            DataBuffer.WriteOffset(buffer, 5);
                            componentNummer = DataBuffer.GetAsciiString();
                            ComponentNr = componentNummer;
                        }
                        break;

                    case KlineCommands.ReqReadErrors:
                        // Service 0x18 with the argument bytes 00 FF 00. GetModuleErrors decodes
                        // the reply data from offset 5 as error records.
                        start = new byte[8];
                        chk = 0;
                        start[0] = 0x84;
                        chk += start[0];
                        start[1] = telbevoID;
                        chk += start[1];
                        start[2] = 0xF1;
                        chk += start[2];
                        start[3] = 0x18;
                        chk += start[3];
                        start[4] = 0x00;
                        chk += start[4];
                        start[5] = 0xFF;
                        chk += start[5];
                        start[6] = 0x00;
                        chk += start[6];
                        start[7] = chk;
                        Klineport.Write(start);
                        buffer = readKWP2000();
                        if (csOK)
                        {
                            DataBuffer = new global::Buffer.ReadWriteBuffer(buffer.Length);
                            DataBuffer.WriteOffset(buffer, 5);
                        }
                        break;
                    case KlineCommands.EraseErrors:
                        // Service 0x14 with the bytes FF 00. The format byte 0x83 declares three
                        // data bytes.
                        start = new byte[7];
                        chk = 0;
                        start[0] = 0x83;
                        chk += start[0];
                        start[1] = telbevoID;
                        chk += start[1];
                        start[2] = 0xF1;
                        chk += start[2];
                        start[3] = 0x14;
                        chk += start[3];
                        start[4] = 0xFF;
                        chk += start[4];
                        start[5] = 0x00;
                        chk += start[5];
                        start[6] = chk;
                        Klineport.Write(start);
                        buffer = readKWP2000();
                        DateTime tStart = DateTime.Now;
                        int timeSpan = 0;
                        // While the last reply was a negative one mapped to Response_pending,
                        // LastError is cleared and another frame is read, for about a second in
                        // total.
                        while (timeSpan < 1 && LastError == ErrorResponse.Response_pending)
                        {
                            LastError = ErrorResponse.NoError;
                            buffer = readKWP2000();
                            timeSpan = (DateTime.Now - tStart).Seconds;
                        }
                        // On a valid final frame, LastError is cleared, and the whole frame,
                        // header and checksum included, goes into DataBuffer.
                        if (csOK)
                        {
                            LastError = ErrorResponse.NoError;
                            DataBuffer = new global::Buffer.ReadWriteBuffer(buffer.Length + 1);
                            DataBuffer.Write(buffer);
                        }
                        break;
                    case KlineCommands.StopDiagnosticSession:
                        // Service 0x82 with the format byte 0x81 (one data byte). The worker is
                        // not restarted after this command.
                        start = new byte[6];
                        chk = 0;
                        start[0] = 0x81;
                        chk += start[0];
                        start[1] = telbevoID;
                        chk += start[1];
                        start[2] = 0xF1;
                        chk += start[2];
                        start[3] = 0x82;
                        chk += start[3];
                        start[4] = chk;
                        Klineport.Write(start);
                        byte[] telbevoBuffer = readKWP2000();
                        if (csOK)
                        {
                            DataBuffer = new global::Buffer.ReadWriteBuffer(telbevoBuffer.Length + 1);
                            DataBuffer.Write(telbevoBuffer);
                        }
                        break;

                }
                // A tester-present frame follows every KWP2000 request, the closing one included.
                // Its reply is left for the worker when it restarts.
                sendKWP2000KeepAlive();
            }
            else
            {
                // In KW1281 mode, the request block is sent and one reply block is read into
                // DataBuffer. ECUinfo sends no request block, and the fields keep the values
                // startKw1281 filled during init. An ack block is sent in every case.
                if (cmd != KlineCommands.ECUinfo)
                {
                    Send(cmd, Kengetal);
                    this.readBlock(false);
                }
                // ack msg
                this.Send(KlineCommands.Ack, 0);
            }
            // HexData keeps its earlier value when no data came back.
            if (DataBuffer != null && DataBuffer.Count > 0)
            {
                this.HexData = DataBuffer.ToHexString();
            }

            // ConnectionIsOpen must be true before the start because the worker loop tests it
            // after every read.
            if (cmd != KlineCommands.StopDiagnosticSession)
            {
                ConnectionIsOpen = true;
                cancelled = false;
                if (!this.parserTask.IsBusy)
                {
                    this.parserTask.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Fills the identification properties through sendWhileAlive and returns nothing.
        /// </summary>
        public override void GetModuleInfo()
        {
            sendWhileAlive(KlineCommands.ECUinfo);
        }

        /// <summary>
        /// Always returns true. Callers get the data through the base data-received notification,
        /// which is raised only when DataBuffer has bytes.
        /// </summary>
        public override bool ReadDataByLocalId(byte BlockNumber)
        {
            sendWhileAlive(KlineCommands.ReqGroupRead, BlockNumber);
            if (DataBuffer != null && DataBuffer.Count > 0)
            {
                base.OnDataReceived(System.EventArgs.Empty);
            }
            return true;
        }

        /// <summary>
        /// Sends the write request for the given number through sendWhileAlive. It always returns
        /// true, and any data is reported the same way as for a read.
        /// </summary>
        public override bool WriteDataByLocalId(byte BlockNumber)
        {
            sendWhileAlive(KlineCommands.WriteDataByLocalId, BlockNumber);
            if (DataBuffer != null && DataBuffer.Count > 0)
            {
                base.OnDataReceived(System.EventArgs.Empty);
            }
            return true;
        }

        /// <summary>
        /// Returns false when LastError is set after the request, which covers a negative reply or
        /// a wrong reply service. Data is reported only on success.
        /// </summary>
        public override bool StartRoutineByLocalId(byte BlockNumber)
        {
            sendWhileAlive(KlineCommands.StartRoutineByLocalId, BlockNumber);
            if (LastError == ErrorResponse.NoError)
            {
                if (DataBuffer != null && DataBuffer.Count > 0)
                {
                    base.OnDataReceived(System.EventArgs.Empty);
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// For KWP2000, ends the session first. It then makes sure the worker has stopped, closes
        /// the port and raises the disconnect notification before CommOk is cleared. With no worker
        /// running, the wait passes at once because cancelled is then true.
        /// </summary>
        public override void CloseConnection()
        {
            if (CurrentProtocol == ProtocolType.kwp2000)
            {
                sendWhileAlive(KlineCommands.StopDiagnosticSession);
            }
            ConnectionIsOpen = false;
            while (!cancelled)
            {
                Application.DoEvents();
            }
            // CancelAsync is requested only if the worker still reports busy after the wait.
            if (parserTask.IsBusy)
            {
                this.parserTask.CancelAsync();
            }

            ConnectionIsOpen = false;
            if (Klineport.IsOpen())
            {
                Klineport.ClosePort();
            }
            OnDisconnect(System.EventArgs.Empty);
            CommOk = false;
        }

        /// <summary>
        /// Reads the error records and decodes them in the KWP2000 or KW1281 format, depending on
        /// the protocol found at init. ErrorData and the errors-received notification are updated
        /// only when data came back.
        /// </summary>
        public override void GetModuleErrors()
        {
            this.sendWhileAlive(KlineCommands.ReqReadErrors);
            if (DataBuffer != null && DataBuffer.Count > 0)
            {
                if (CurrentProtocol == ProtocolType.kwp2000)
                {
                    ErrorData = DataBuffer.GetDtcErrorString();
                }
                else
                {
                    ErrorData = DataBuffer.GetKlineErrorString();
                }
                base.OnErrorsReceived(System.EventArgs.Empty);
            }
        }
        /// <summary>
        /// Clears the module's stored errors. In KWP2000 mode, DataBuffer then holds the full reply
        /// frame.
        /// </summary>
        public override void ClrModuleErrors()
        {
            this.sendWhileAlive(KlineCommands.EraseErrors);
        }

    }
}
