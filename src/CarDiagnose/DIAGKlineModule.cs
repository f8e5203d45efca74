/*
 * Runs a diagnostic session with one control unit over a K-line port. SetUpCommunication opens the
 * port and wakes the unit with a fast init or a 5-baud address init; the keyword bytes from the
 * 5-baud init choose KW1281 or KWP2000 framing. Requests then go through Send or sendWhileAlive,
 * which build checksummed messages, read the reply with readIsoBytes or readBlock, and leave
 * results in DataBuffer, HexData or the identification strings. Between requests a
 * BackgroundWorker keeps the session open by reading keep-alive replies and answering them. The
 * methods share csOK, LastError, DataBuffer, blockCnt, telbevoID and CurrentProtocol, so requests
 * rely on the state SetUpCommunication leaves.
 */
using System;
using System.IO.Ports;
using System.Threading;
using System.ComponentModel;

using FTDIport;
using Buffer;

namespace CarDiagnose
{
    public class DIAGKlineModule : DIAGModule
    {
        /// <summary>
        /// The two keyword bytes that follow the 0x55 sync byte in slowInit. A zero entry means
        /// that slot is still unfilled, and startKWP2000 answers with the complement of KW[1].
        /// </summary>
        private byte[] KW = new byte[2];
        private string vAGnummer = "";
        private string componentNummer = "";
        private string softwareVersie = "";
        private string dealerid = "";
        /// <summary>
        /// Length byte of the last KW1281 block read by readBlock; it sizes that block's buffer.
        /// </summary>
        private byte messageCnt = 0;
        /// <summary>
        /// KW1281 block counter. readBlock copies in the counter of each received block, and
        /// SendKw1281 increments it before each sent block, so a sent block carries the number
        /// after the unit's last one.
        /// </summary>
        private byte blockCnt = 0;
        private int blockHeader = 0;
        /// <summary>
        /// Target address placed in byte 1 of every ISO 14230 / KWP2000 request and keep-alive.
        /// fastInit sets it to Id; slowInit sets it to Id, 0x10 or 0x1A depending on the keywords.
        /// </summary>
        public byte telbevoID = 0;
        /// <summary>
        /// Set true by the worker's completion handler and false whenever the worker is started
        /// here; StopKeepAlive reports it.
        /// </summary>
        private bool cancelled = false;

        /// <summary>
        /// Result of the last readIsoBytes call. That method only ever sets it false (no reply or
        /// bad checksum), so callers set it true before a new exchange and test it after the read.
        /// </summary>
        private bool csOK = true;
        public FTDIKlinePort Klineport = new FTDIKlinePort();
        /// <summary>
        /// The identification blocks gathered by startKw1281, joined. Under KW1281, Send with cmd
        /// 26 returns them without using the bus.
        /// </summary>
        private Buffer.ReadWriteBuffer kw1281Info = null;
        public string KlinePortSerialnr
        {
            get { return klineSerialnr; }
            set { klineSerialnr = value; }
        }
        /// <summary>
        /// When empty, SetUpCommunication does not open the port and goes on only if Klineport is
        /// already open.
        /// </summary>
        private string klineSerialnr = "";
        /// <summary>
        /// Keep-alive worker. It is wired in the constructor and started after a successful setup
        /// and after each request.
        /// </summary>
        private BackgroundWorker parserTask = null;

        /// <summary>
        /// Wires the keep-alive worker but does not start it. The info text is the id as two hex
        /// digits followed by the name; for example, id 0x17 and name "A" give "17 A".
        /// </summary>
        public DIAGKlineModule(byte id = 0, string name = "", bool AckOnErrors = false)
        {
            NeedAckOnErrors = AckOnErrors;
            Id = id;
            Name = name;
            _Info = Id.ToString("X2") + " " + Name;
            parserTask = new BackgroundWorker();
            parserTask.WorkerReportsProgress = true;
            parserTask.WorkerSupportsCancellation = true;
            parserTask.DoWork += new DoWorkEventHandler(parserTask_DoWork);
            parserTask.ProgressChanged += new ProgressChangedEventHandler(parserTask_ProgressChanged);
            parserTask.RunWorkerCompleted += new RunWorkerCompletedEventHandler(parserTask_RunWorkerCompleted);
        }

        /// <summary>
        /// Every branch, and the line after them, sets cancelled. Once the worker stops for any
        /// reason, an error included, StopKeepAlive returns true until the worker is started again.
        /// </summary>
        private void parserTask_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // First, handle the case where an exception was thrown.
            if (e.Error != null)
            {
            }
            else if (e.Cancelled)
            {
                // Next, handle the case where the user canceled the 
                // operation.
                // Note that due to a race condition in 
                // the DoWork event handler, the Cancelled
                // flag may not have been set, even though
                // CancelAsync was called.
                cancelled = true;
            }
            else
            {
                // Finally, handle the case where the operation 
                // succeeded.
                cancelled = true;
            }
            cancelled = true;
        }

        private void parserTask_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// Runs on the worker thread. readBlock(true) leaves DataBuffer untouched. The loop goes on
        /// only while each read is a keep-alive reply, answering each one with sendKeepAlive; the
        /// first read that is not a keep-alive, a timeout included, ends the worker. Cancellation
        /// is checked only after a read returns, so a CancelAsync waits for the current read to
        /// finish.
        /// </summary>
        private void parserTask_DoWork(object sender, DoWorkEventArgs e)
        {
            while (readBlock(true))
            {
                if (parserTask.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                sendKeepAlive();
            }
        }

        /// <summary>
        /// True for codes 32 through 127 inclusive.
        /// </summary>
        private bool isAsciiChar(char cData)
        {
            bool res = true;

            if ((cData < 32) || (cData > 127))
            {
                res = false;
            }

            return res;
        }

        /// <summary>
        /// Finishes a KWP2000 slow init. It answers the keyword with its complement, expects the
        /// complement of the address back, and then sends a start request. The reply is accepted
        /// only when its byte 3 is 0x50, which is 0x10 | 0x40, the same reply rule Send applies.
        /// Every failure sets LastError and closes the port.
        /// </summary>
        private bool startKWP2000(byte invAddress)
        {
            Thread.Sleep(30);
            // inverse of .....;
            WriteInvByte(KW[1]);

            Thread.Sleep(30);
            // first read return inverse address 0x33
            if (ReadByte() != invAddress)
            {
                LastError = ErrorResponse.No_Inverse_Keyword_Reply;
                Klineport.ClosePort();
                return false;
            }

            // Define ECU and wait 20ms
            byte[] message = new byte[6];
            // The checksum is the byte sum of all preceding bytes and wraps modulo 256. For
            // example, with telbevoID 0x10: 0x82+0x10+0xF1+0x10+0x89 = 0x1EC, so 0xEC is sent.
            byte checksum = 0;
            message[0] = (byte)0x82;
            checksum += message[0];
            message[1] = telbevoID;
            checksum += message[1];
            message[2] = (byte)0xF1;
            checksum += message[2];
            message[3] = (byte)0x10;
            checksum += message[3];
            message[4] = (byte)0x89;
            checksum += message[4];
            message[5] = checksum;

            Klineport.Write(message);
            byte[] returnMessageBlock = readIsoBytes();

            // csOK true means readIsoBytes returned a block rather than null.
            if (csOK)
            {
                if (returnMessageBlock[3] != 0x50)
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
            // CurrentProtocol is already kwp2000 here, so this sends the 0x81-format keep-alive.
            sendKeepAlive();
            return true;
        }

        /// <summary>
        /// Reads the KW1281 identification blocks the unit sends after the keyword exchange and
        /// acknowledges each one with a 0x09 block. The blocks read on iterations 0 to 3 fill, in
        /// that order, TelbevoInfo, ComponentNr, SoftwareVersion and DealerId as ASCII, and their
        /// raw bytes are joined into kw1281Info. Reading stops at the unit's own 0x09 block, and
        /// one second is allowed in all.
        /// </summary>
        private bool startKw1281()
        {
            DateTime startTime = DateTime.Now;
            int timeSec = 0;
            bool endOfblock = false;
            int msgNumber = 0;
            byte[] telbevoMessage = null;
            byte[] compMessage = null;
            byte[] swMessage = null;
            byte[] dealerMessage = null;

            int msgLength = 0;

            // timeSec is TimeSpan.Seconds, the whole-second part, so the loop stops once a full
            // second has passed; at 1.2 s, for example, it reads 1.
            while (timeSec < 1 && !endOfblock)
            {
                endOfblock = readBlock();
                if (DataBuffer != null)
                {
                    if (DataBuffer.Count > 0)
                    {
                        // Check for ascii chars
                        string startupMessage = DataBuffer.GetAsciiString();
                        // msgNumber counts iterations, not blocks read, so an empty read still
                        // uses up a slot. Blocks after the fourth are acknowledged and dropped.
                        switch (msgNumber)
                        {
                            case 0:
                                vAGnummer = "VAGnr.: " + startupMessage;
                                msgLength += DataBuffer.Count;
                                telbevoMessage = DataBuffer.Read(0, DataBuffer.Count - 1);
                                TelbevoInfo = vAGnummer;
                                break;
                            case 1:
                                componentNummer = "Componentnr.: " + startupMessage;
                                msgLength += DataBuffer.Count;
                                compMessage = DataBuffer.Read(0, DataBuffer.Count - 1);
                                ComponentNr = componentNummer;
                                break;
                            case 2:
                                softwareVersie = "softwareversion: " + startupMessage;
                                msgLength += DataBuffer.Count;
                                swMessage = DataBuffer.Read(0, DataBuffer.Count - 1);
                                SoftwareVersion = softwareVersie;
                                break;
                            case 3:
                                dealerid = "dealer id: " + startupMessage;
                                msgLength += DataBuffer.Count;
                                dealerMessage = DataBuffer.Read(0, DataBuffer.Count - 1);
                                DealerId = dealerid;
                                break;
                            default: break;
                        }
                    }
                }
                msgNumber++;
                SendKw1281(9);
                timeSec = (DateTime.Now - startTime).Seconds;
            }

            // Reaching one second fails the init even if the last read was the unit's 0x09 block.
            if (timeSec >= 1)
            {
                LastError = ErrorResponse.KW1281_Error;
                Klineport.ClosePort();
                return false;
            }
            else
            {
                // msgLength is the sum of the full DataBuffer counts of the stored blocks.
                kw1281Info = new ReadWriteBuffer(msgLength);
                if (telbevoMessage != null && telbevoMessage.Length > 0)
                {
                    kw1281Info.Write(telbevoMessage);
                }
                if (compMessage != null && compMessage.Length > 0)
                {
                    kw1281Info.Write(compMessage);
                }
                if (swMessage != null && swMessage.Length > 0)
                {
                    kw1281Info.Write(swMessage);
                }
                if (dealerMessage != null && dealerMessage.Length > 0)
                {
                    kw1281Info.Write(dealerMessage);
                }
            }

            return true;
        }

        /// <summary>
        /// Fast init. In bit-bang mode it drives the line high for 300 ms, low for 25 ms and high
        /// again. It then sends a one-byte start request (format 0x81, data 0x81) from 0xF1 to Id
        /// with an 8-bit sum checksum; for Id 0x33, 0x81+0x33+0xF1+0x81 = 0x226, sent as 0x26.
        /// Success needs a valid reply whose bytes 4 and 5 are EF 8F. On success it switches to
        /// iso14230 framing and sends a keep-alive.
        /// </summary>
        private bool fastInit()
        {
            // Fast init
            byte[] message = new byte[5];
            byte checksum = 0;
            message[0] = 0x81;
            checksum += message[0];
            message[1] = Id;
            checksum += message[1];
            message[2] = (byte)0xF1;
            checksum += message[2];
            message[3] = 0x81;
            checksum += message[3];
            message[4] = checksum;

            byte[] High = new byte[1]; High[0] = (byte)0xFF;
            byte[] Low = new byte[1]; Low[0] = (byte)0x00;

            // If bit-bang mode cannot be set, the wake-up pulse is skipped but the start request
            // is still sent.
            if (Klineport.setBitBang(1))
            {
                Klineport.Write(High);
                Thread.Sleep(300);

                Klineport.Write(Low);
                Thread.Sleep(25);

                Klineport.Write(High);
                Klineport.resetBitBang();
                Klineport.FlushPort(false);
            }

            Thread.Sleep(25);
            Klineport.Write(message);
            Thread.Sleep(50);
            // readIsoBytes only clears csOK, so it is set here; otherwise a false left from an
            // earlier exchange would fail this init.
            csOK = true;
            if (logging)
            {
                log.logging("Fast init");
            }
            // Reading without checklen skips the GetBuffer(4) wait and takes the length from the
            // format byte alone.
            byte[] inBuffer = readIsoBytes(false);

            if (csOK)
            {
                if ((inBuffer[4] == 0xEF) && (inBuffer[5] == 0x8F))
                {
                    telbevoID = Id;
                    CurrentProtocol = ProtocolType.iso14230;
                    commType = "K-line Fast init 10400 Kbps. (EF8F)";
                    sendKeepAlive();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 5-baud init. In bit-bang mode it sends Id as a low start bit, seven data bits least
        /// significant first, an odd-parity bit and a high stop bit, each held 200 ms; with reset,
        /// the line is first held low for 2 s. It then waits for the 0x55 sync byte and two keyword
        /// bytes. The keywords pick KW1281 (01 8A) or KWP2000 (EF 8F with address 0x10, 6B 8F with
        /// 0x1A), and any other pair fails with Protocol_Not_Implemented. Every failure sets
        /// LastError and closes the port.
        /// </summary>
        private bool slowInit(bool reset = false)
        {
            string sInfo = "";
            bool Sync = false;
            bool gotKW = false;

            KW[0] = 0;
            KW[1] = 0;

            byte[] High = new byte[1]; High[0] = (byte)0xFF;
            byte[] Low = new byte[1]; Low[0] = (byte)0x00;
            int bitTime = 200;

            byte Send = Id;
            // The complement of Id, which is the reply startKWP2000 expects to its keyword answer;
            // for example, Id 0x33 gives 0xCC.
            byte invSend = (byte)((byte)Id ^ 0xFF);
            int Number = 0;

            if (Klineport.setBitBang(1))
            {
                int Parity = 0;
                if (reset == true)
                {
                    Klineport.Write(Low);
                    Thread.Sleep(2000);
                }

                Klineport.Write(High);
                Thread.Sleep(300);

                Klineport.Write(Low);
                Thread.Sleep(bitTime);

                byte bit = (byte)0;

                // Only bits 0 to 6 of Id are sent, so bit 7 never reaches the line. Parity counts
                // the high bits; Id 0x03, for example, leaves Parity at 2.
                for (Number = 0; Number < 7; Number++)
                {
                    bit = (byte)((byte)1 << Number);

                    if ((Send & bit) != 0)
                    {
                        Parity++;
                        Klineport.Write(High);
                    }
                    else
                    {
                        Klineport.Write(Low);
                    }
                    Thread.Sleep(bitTime);
                }

                // Odd parity: the bit is high when the count of ones is even. Id 0x03 (two ones)
                // therefore sends high, giving three ones in all, and Id 0x01 sends low.
                if ((Parity % 2) == 0)
                {
                    Klineport.Write(High);
                }
                else
                {
                    Klineport.Write(Low);
                }

                Thread.Sleep(bitTime);

                Klineport.Write(High);

                Thread.Sleep(bitTime);
                Klineport.resetBitBang();
            }

            DateTime startTime = DateTime.Now;
            int timeSec = 0;

            byte[] inBuffer = Klineport.ReadBuffer();

            // Waits up to about two seconds for the 0x55 sync byte. The bytes after it in that
            // same chunk are kept for the keyword search.
            while (timeSec < 2 && !Sync)
            {
                if (inBuffer != null)
                {
                    for (int Index = 0; Index < inBuffer.Length; Index++)
                    {
                        if (inBuffer[Index] == 0x55 && !Sync)
                        {
                            Sync = true;
                            // rest holds the bytes after the sync byte; it is empty when 0x55 was
                            // the last byte of the chunk.
                            byte[] rest = new byte[inBuffer.Length - Index - 1];
                            Array.Copy(inBuffer, Index + 1, rest, 0, rest.Length);
                            inBuffer = rest;
                            break;
                        }
                    }
                }

                if (!Sync)
                {
                    inBuffer = Klineport.ReadBuffer();
                }
                timeSec = (DateTime.Now - startTime).Seconds;
            }

            if (!Sync)
            {
                LastError = ErrorResponse.No_Sync_Reply;
                Klineport.ClosePort();
                return false;
            }

            startTime = DateTime.Now;
            timeSec = 0;

            // Bytes equal to 0x55 are skipped. A slot counts as filled only when it is nonzero, so
            // a 0x00 keyword byte is replaced by the next byte.
            while (timeSec < 1 && !gotKW)
            {
                if (inBuffer != null)
                {
                    for (int Index = 0; Index < inBuffer.Length; Index++)
                    {
                        if (Sync && (inBuffer[Index] != 0x55) && !gotKW)
                        {
                            if (KW[0] == 0)
                            {
                                KW[0] = inBuffer[Index];
                            }
                            else if (KW[1] == 0)
                            {
                                KW[1] = inBuffer[Index];
                                gotKW = true;
                                break;
                            }
                        }
                    }
                }
                // The chunk is replaced on every pass, so bytes that follow the second keyword in
                // it are not kept.
                inBuffer = Klineport.ReadBuffer();
                timeSec = (DateTime.Now - startTime).Seconds;
            }

            if (!gotKW)
            {
                LastError = ErrorResponse.No_Keyword_Reply;
                Klineport.ClosePort();
                return false;
            }

            // For example, keywords 01 and 8A give " (018A)".
            sInfo = " (" + KW[0].ToString("X2") + KW[1].ToString("X2") + ")";
            if ((KW[0] == 0x01) && (KW[1] == 0x8A))
            {
                // KW1281 answers the second keyword with its complement, 0x75 for 0x8A, before the
                // identification blocks start.
                Thread.Sleep(25);
                WriteInvByte(KW[1]);

                CurrentProtocol = ProtocolType.kw1281;
                if (!startKw1281())
                {
                    return false;
                }

                // assume same ID for TELBEVO ??
                telbevoID = Id;
                sInfo += " ISO 9141 KW 1281";
            }
            else if ((KW[0] == 0xEF) && (KW[1] == 0x8F))
            {
                // handle 0xEF
                telbevoID = 0x10;
                sInfo += " ISO 14230 KWP 2000 id = 0x10";
                CurrentProtocol = ProtocolType.kwp2000;

                if (!startKWP2000(invSend))
                {
                    return false;
                }
            }
            else if ((KW[0] == 0x6B) && (KW[1] == 0x8F))
            {
                telbevoID = 0x1A;
                sInfo += " ISO 14230 KWP 2000 id = 0x1A";
                CurrentProtocol = ProtocolType.kwp2000;

                if (!startKWP2000(invSend))
                {
                    return false;
                }

            }
            else
            {
                LastError = ErrorResponse.Protocol_Not_Implemented;
                Klineport.ClosePort();
                return false;
            }

            commType = "K-line Slow init 10400 Kbps." + sInfo;
            return true;
        }

        /// <summary>
        /// Opens the port when a serial number is set, then initializes according to Speed. 1 means
        /// fast init only, 2 means 5-baud init without the line reset, and 0 or any other value
        /// means fast init with a fallback to 5-baud init with reset. A failed init closes the port
        /// and returns false; success starts the keep-alive worker, sets the connection flags and
        /// raises Connected.
        /// </summary>
        public override bool SetUpCommunication(int Speed)
        {
            if (!string.IsNullOrEmpty(klineSerialnr))
            {
                // Klineport.Reset runs before the open check, and Open is called only when the
                // port is not already open.
                Klineport.Reset();
                if (!Klineport.IsOpen())
                {
                    // We have a serial number select the port
                    Klineport.Open(klineSerialnr, 10400, 8, Parity.None, StopBits.One);
                }
            }

            if (Klineport.IsOpen())
            {
                // Reset the port;
                Klineport.FlushPort(false);
                Klineport.FlushPort(true);

                if (Speed == 0)
                {
                    // autoselect
                    if (!fastInit())
                    {
                        // fastInit can leave csOK false, so it is reset here and the KWP2000
                        // checks in slowInit start clean.
                        csOK = true;
                        if (!slowInit(true))
                        {
                            Klineport.ClosePort();
                            return false;
                        }
                    }
                }
                else if (Speed == 1)
                {   // Fast init

                    if (!fastInit())
                    {
                        Klineport.ClosePort();
                        return false;
                    }
                }
                else if (Speed == 2)
                {   // 5 baud init.

                    if (!slowInit())
                    {
                        Klineport.ClosePort();
                        return false;
                    }
                }
                else
                {   // Default is autoselect

                    if (!fastInit())
                    {
                        csOK = true;
                        if (!slowInit(true))
                        {
                            Klineport.ClosePort();
                            return false;
                        }
                    }
                }

                // The worker is started only when it is not already running, and cancelled is
                // cleared only when it is started here.
                if (!parserTask.IsBusy)
                {
                    parserTask.RunWorkerAsync();
                    cancelled = false;
                }
                csOK = true;
                CommOk = true;
                ConnectionIsOpen = true;
                OnConnected(EventArgs.Empty);
            }
            else
            {
                // Without an open port no init is tried, and LastError is the only signal.
                LastError = ErrorResponse.Port_not_open;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends one keep-alive for the current framing. kwp2000 packs the length into the format
        /// byte (0x81, data 0x3E), while iso14230 uses format 0x80 with a separate length byte
        /// 0x01. For telbevoID 0x10, the kwp2000 checksum is 0x81+0x10+0xF1+0x3E = 0x1C0, sent as
        /// 0xC0. Any other protocol gets a KW1281 0x09 block.
        /// </summary>
        private void sendKeepAlive()
        {
            if (CurrentProtocol == ProtocolType.kwp2000)
            {
                // send keep alive.
                byte[] Message = new byte[5];
                byte checksum = 0;
                Message[0] = 0x81;
                checksum += Message[0];
                Message[1] = telbevoID;
                checksum += Message[1];
                Message[2] = 0xF1;
                checksum += Message[2];
                Message[3] = 0x3E;
                checksum += Message[3];
                Message[4] = checksum;

                Klineport.Write(Message);
            }
            else if (CurrentProtocol == ProtocolType.iso14230)
            {
                // send keep alive.
                byte[] Message = new byte[6];
                byte checksum = 0;
                Message[0] = 0x80;
                checksum += Message[0];
                Message[1] = telbevoID;
                checksum += Message[1];
                Message[2] = 0xF1;
                checksum += Message[2];
                Message[3] = 0x01;
                checksum += Message[3];
                Message[4] = 0x3E;
                checksum += Message[4];
                Message[5] = checksum;

                Klineport.Write(Message);
            }
            else
            {
                SendKw1281(0x09);
            }
        }


        /// <summary>
        /// Reads one ISO 14230 style reply and returns its bytes, or null when nothing arrived. The
        /// low six bits of the format byte give the data length; when they are zero and checklen is
        /// set, byte 3 holds the length and the header grows from 4 to 5 bytes. The last byte must
        /// equal the 8-bit sum of the others, and a mismatch or no reply sets csOK false. A 0x7F in
        /// byte 3 stores byte 5 as LastError.
        /// </summary>
        private byte[] readIsoBytes(bool checklen = true)
        {
            byte Header = 4;
            byte checksum = 0;
            byte cntMsg = 0;
            byte cntBytesRead = 0;
            byte[] inBuffer = null;
            byte FormatByte = 0;

            byte[] returnMessageBlock = null;

            DateTime startTime = DateTime.Now;
            int timeSec = 0;

            bool gotMessage = false;

            // With checklen, polls GetBuffer(4) for about a second before reading. If it never
            // reports true, nothing is read and null is returned.
            if (checklen)
            {
                while (timeSec < 1 && !gotMessage)
                {
                    gotMessage = Klineport.GetBuffer(4);
                    timeSec = (DateTime.Now - startTime).Seconds;
                }
            }
            else
            {
                gotMessage = true;
            }

            if (gotMessage == true)
            {
                startTime = DateTime.Now;

                timeSec = 0;
                while (timeSec < 1 && inBuffer == null)
                {
                    inBuffer = ReadBytes();
                    timeSec = (DateTime.Now - startTime).Seconds;
                }

                if (timeSec >= 1)
                {
                    if (logging)
                    {
                        log.logging("timeout 1");
                    }
                }
                if (inBuffer == null)
                {
                    csOK = false;
                    return null;
                }
                else
                {
                    if (inBuffer != null && inBuffer.Length > 0)
                    {
                        cntBytesRead = (byte)inBuffer.Length;
                        FormatByte = inBuffer[0];
                    }

                    // For example, format 0x83 gives 3 data bytes, so with Header 4 the block is 7
                    // bytes: format, target, source, three data bytes and the checksum.
                    byte dataLength = (byte)(FormatByte & 0x3F);
                    if (checklen && dataLength == 0)
                    {
                        // Index 3 comes from the first chunk. With checklen false, a zero length
                        // is not looked up and the block is just the 4 header bytes.
                        dataLength = inBuffer[3];

                        if(logging)
                        {
                            log.logging("length in message: " + dataLength.ToString());
                        }
                        
                        Header = 5;
                    }
                    else if(logging)
                    {
                        log.logging("length in header: " + dataLength.ToString()); 
                    }

                    // sendLen is a byte, so a large length wraps; for example, 0xFF + 5 = 0x104
                    // becomes 4.
                    byte sendLen = (byte)(dataLength + Header);

                    returnMessageBlock = new byte[sendLen];
                    byte cntBytes = 0;

                    // Copies the first chunk, cut to sendLen, and sums every position except the
                    // last, which holds the received checksum.
                    for (int i = 0; i < inBuffer.Length && i < sendLen; i++)
                    {
                        returnMessageBlock[i] = inBuffer[i];
                        if (i < (sendLen - 1))
                        {
                            checksum += inBuffer[i];
                        }
                    }

                    startTime = DateTime.Now;
                    timeSec = 0;

                    // cntBytes adds the size of the previous chunk before each new read. Reading
                    // goes on until sendLen bytes are placed or about a second passes, and bytes
                    // beyond sendLen are dropped. For example, a first chunk of 4 bytes in a
                    // 7-byte block puts the next chunk at index 4.
                    while (cntBytes < sendLen && timeSec < 1)
                    {
                        cntMsg = cntBytesRead;
                        cntBytes += cntMsg;

                        if (cntBytes >= sendLen)
                            break;


                        inBuffer = ReadBytes();
                        if (inBuffer != null && inBuffer.Length > 0)
                        {
                            cntBytesRead = (byte)inBuffer.Length;
                            for (int i = 0; i < inBuffer.Length && (cntBytes + i) < sendLen; i++)
                            {
                                returnMessageBlock[cntBytes + i] = inBuffer[i];
                                if ((cntBytes + i) < (sendLen - 1))
                                {
                                    checksum += inBuffer[i];
                                }
                            }
                        }
                        else
                        {
                            // An empty read adds nothing to cntBytes on the next pass.
                            cntBytesRead = 0;
                        }
                        timeSec = (DateTime.Now - startTime).Seconds;
                    }
                    if (timeSec >= 1)
                    {
                        if (logging)
                        {
                            log.logging("timeout 2");
                        }
                    }

                    // Positions never filled stay 0 and still take part in the comparison.
                    if (checksum != returnMessageBlock[sendLen - 1])
                    {
                        csOK = false;
                    }

                    // Byte 5 is cast straight to ErrorResponse. Send and the EraseErrors path read
                    // again while it is Response_pending.
                    if (returnMessageBlock.Length > 5)
                    {
                        if (returnMessageBlock[3] == 0x7F)
                        {
                            LastError = (ErrorResponse)returnMessageBlock[5];
                            log.logging("Error: " + Enum.GetName(typeof(ErrorResponse), LastError));
                        }
                    }
                }
            }
            // A null result always leaves csOK false.
            if (returnMessageBlock == null && csOK)
            {
                csOK = false;
            }
            return returnMessageBlock;
        }

        /// <summary>
        /// Reads one reply block and returns true when it is a keep-alive. For kwp2000 and
        /// iso14230, that means an ISO reply whose byte 3 is 0x7E. For KW1281 it reads the length,
        /// counter and title bytes, echoing each one's complement, and a 0x09 title followed by
        /// 0x03 counts as a keep-alive. Other blocks go into DataBuffer unless keepbuffer is set,
        /// in which case DataBuffer is left as the last request left it.
        /// </summary>
        private bool readBlock(bool keepbuffer = false)
        {
            bool isKeepAlive = false;

            if (CurrentProtocol == ProtocolType.kwp2000)
            {
                if (logging)
                {
                    log.logging("Read keep alive!");
                }
                byte[] returnMessageBlock = readIsoBytes();

                if (returnMessageBlock != null && returnMessageBlock.Length > 0 && returnMessageBlock[3] == 0x7E)
                {
                    isKeepAlive = true;
                }
            }
            else if (CurrentProtocol == ProtocolType.iso14230)
            {
                byte[] returnMessageBlock = readIsoBytes();

                if (returnMessageBlock != null && returnMessageBlock.Length > 0 && returnMessageBlock[3] == 0x7E)
                {
                    isKeepAlive = true;
                }
            }
            else
            {
                byte[] buffer = null;

                if (!keepbuffer)
                {
                    // Cleared first, so DataBuffer stays null when no length byte arrives.
                    DataBuffer = null;
                }

                int inChar = ReadByte();
                if (inChar > -1)
                {
                    messageCnt = (byte)inChar;

                    if (!keepbuffer)
                    {
                        DataBuffer = new ReadWriteBuffer(messageCnt);
                    }
                    // messageCnt - 2 bytes are read after the title, the last of them being the
                    // block end, just as the length-3 blocks SendKw1281 sends hold counter,
                    // command and 0x03. A length of 0x0F, for example, gives 13 bytes.
                    buffer = new byte[messageCnt - 2];

                    WriteInvByte((byte)inChar);
                }
                if (buffer != null)
                {
                    inChar = ReadByte();
                    if (inChar > -1)
                    {
                        blockCnt = (byte)inChar;
                        WriteInvByte((byte)inChar);
                    }
                    inChar = ReadByte();
                    if (inChar > -1)
                    {
                        blockHeader = inChar;
                        if (blockHeader == 0x09)
                        {
                            isKeepAlive = true;
                        }
                        WriteInvByte((byte)inChar);
                    }
                    // A 0x09 title counts only when 0x03 follows it. In that case the buffer stays
                    // zero-filled and is still written to DataBuffer.
                    if (isKeepAlive)
                    {
                        inChar = ReadByte();
                        if (inChar != 0x03)
                        {
                            isKeepAlive = false;
                        }
                    }
                    else
                    {
                        for (int i = 2; i < messageCnt; i++)
                        {
                            inChar = ReadByte();
                            // Any byte equal to 0x03, not just the end byte, gets no complement,
                            // and a timed-out read (-1) is stored as 0xFF.
                            if (inChar > -1 && inChar != (int)0x03)
                            {
                                WriteInvByte((byte)inChar);
                            }
                            buffer[i - 2] = (byte)inChar;
                        }
                    }

                    if (!keepbuffer)
                    {
                        DataBuffer.Write(buffer);
                    }
                }
            }

            return isKeepAlive;
        }

        /// <summary>
        /// Polls the port for about a second and returns the first byte of the first chunk as 0 to
        /// 255, or -1 on timeout. The rest of that chunk is not used.
        /// </summary>
        private int ReadByte()
        {
            DateTime startTime = DateTime.Now;
            int timeSec = 0;

            byte[] inBuffer = Klineport.ReadBuffer();

            while (timeSec < 1 && inBuffer == null)
            {
                inBuffer = Klineport.ReadBuffer();
                timeSec = (DateTime.Now - startTime).Seconds;
            }

            if (inBuffer != null)
            {
                return (int)inBuffer[0];
            }
            return -1;
        }

        /// <summary>
        /// Polls like ReadByte but returns the whole chunk, or null after about a second.
        /// </summary>
        private byte[] ReadBytes()
        {
            DateTime startTime = DateTime.Now;
            int timeSec = 0;

            byte[] inBuffer = Klineport.ReadBuffer();

            while (timeSec < 1 && inBuffer == null)
            {
                inBuffer = Klineport.ReadBuffer();
                timeSec = (DateTime.Now - startTime).Seconds;
            }
            return inBuffer;
        }


        /// <summary>
        /// True when the first byte of the next chunk is the complement of send (0xFC for 0x03, for
        /// example); false on timeout.
        /// </summary>
        private bool CheckByte(byte send)
        {
            DateTime startTime = DateTime.Now;
            int timeSec = 0;

            byte[] inBuffer = Klineport.ReadBuffer();

            while (timeSec < 1 && inBuffer == null)
            {
                inBuffer = Klineport.ReadBuffer();
                timeSec = (DateTime.Now - startTime).Seconds;
            }

            if (inBuffer != null)
            {
                return (byte)(send ^ 0xFF) == ((int)inBuffer[0]);
            }

            return false;
        }

        /// <summary>
        /// For example, 0x8A goes out as 0x75.
        /// </summary>
        private void WriteInvByte(byte bout)
        {
            byte[] sendData = new byte[1];
            sendData[0] = (byte)(bout ^ 0xFF);
            Klineport.Write(sendData);
        }

        private void WriteByte(byte bout)
        {
            byte[] sendData = new byte[1];
            sendData[0] = bout;
            Klineport.Write(sendData);
        }


        /// <summary>
        /// Sends one KW1281 request block and reads the unit's complemented acknowledgement after
        /// each byte. The request code is translated for the block: 0x14 becomes 5, 0x18 becomes 7,
        /// and 0x21 becomes 41 with the extra Kengetal byte. Other codes are sent as they are, in a
        /// block of length 3 like the keep-alive 0x09.
        /// </summary>
        private void SendKw1281(int cmd, byte Kengetal = 0)
        {
            byte cmd1281 = (byte)cmd;

            byte BlockHeader = 0;

            switch (cmd)
            {
                case 0x09:
                    BlockHeader = 3;
                    break;
                case 0x14:
                    BlockHeader = 3;
                    cmd1281 = 5;
                    break;
                case 0x18:
                    cmd1281 = 7;
                    BlockHeader = 3;
                    break;
                case 0x21:
                    cmd1281 = 41;
                    BlockHeader = 4;
                    break;
                default:
                    BlockHeader = 3;
                    break;
            }

            WriteByte(BlockHeader);
            // CheckByte's result is not used, but the call still reads the unit's complement
            // before the next byte is written.
            CheckByte(BlockHeader);

            // Continues from the counter readBlock last received; a unit block numbered 0x05, for
            // example, is answered with 0x06.
            blockCnt++;
            WriteByte(blockCnt);
            CheckByte(blockCnt);

            WriteByte(cmd1281);
            CheckByte(cmd1281);
            if (cmd == 0x21)
            {
                WriteByte(Kengetal);
                CheckByte(Kengetal);
            }
            // The end byte is not followed by a complement read.
            WriteByte(0x03);

        }

        /// <summary>
        /// Appends the 8-bit sum of all bytes as the checksum; for example, 82 10 F1 21 01 sums to
        /// 0x1A5, sent as 0xA5. It also sets csOK true for the reply read that follows.
        /// </summary>
        private void sendHexMessage(byte[] hexMessage)
        {
            byte[] ECUmessage = new byte[hexMessage.Length + 1];
            byte checksum = 0;
            for (int Index = 0; Index < hexMessage.Length; Index++)
            {
                ECUmessage[Index] = hexMessage[Index];
                checksum += hexMessage[Index];
            }
            ECUmessage[hexMessage.Length] = checksum;
            csOK = true;
            Klineport.Write(ECUmessage);
        }

        /// <summary>
        /// Finds the reply's service byte: index 4 when the format byte's length bits are zero (a
        /// separate length byte), otherwise index 3. Replies shorter than 5 bytes give 0x7F.
        /// </summary>
        private byte getReplyCmd(byte[] reply)
        {
            byte replycmd = 0x7F;

            if (reply.Length >= 5)
                // Normal reply
            {
                if ((reply[0] & 0x3F) == 0)
                {
                    return reply[4];
                }
                else
                {
                    return reply[3];
                }
            }
            return replycmd;
        }

        /// <summary>
        /// Sends one request and returns its reply as hex or ASCII text, or "" on failure, with
        /// LastError giving the reason. Under KW1281, cmd 26 returns the stored startup
        /// identification; any other cmd is sent as a KW1281 block with the message's first byte as
        /// the extra byte, and the reply block is read and acknowledged. Otherwise cmd picks the
        /// service for createMessage; unknown values send the message bytes as they are with no
        /// reply-code check, and all other replies must carry cmd | 0x40. The worker restarts
        /// afterwards unless cmd is 130.
        /// </summary>
        public override string Send(string message, int cmd, bool hexReply = true)
        {
            bool NoHandling = false;
            string res = "";

            csOK = true;
            LastError = ErrorResponse.NoError;

            if (CurrentProtocol == ProtocolType.kw1281)
            {
                // kw1281
                if (cmd != 26)
                {
                    byte[] msg = StringToByteArray(message);

                    // An empty message sends 0 as the extra byte.
                    SendKw1281(cmd, msg.Length > 0 ? msg[0] : (byte)0);

                    // Replaces DataBuffer with the reply block.
                    readBlock();


                    // Acknowledges the reply block.
                    SendKw1281(0x09);

                    if (DataBuffer != null && DataBuffer.Count > 0)
                    {
                        if (hexReply)
                        {
                            res = DataBuffer.ToHexString();
                        }
                        else
                        {
                            res = DataBuffer.GetAsciiString();
                        }
                    }
                }
                else
                {
                    if (kw1281Info != null)
                    {
                        if (kw1281Info.Count > 0)
                        {
                            if (hexReply)
                            {
                                res = kw1281Info.ToHexString();
                            }
                            else
                            {
                                res = kw1281Info.GetAsciiString();
                            }
                        }
                    }
                }
            }
            else
            {
                // ISO14230
                if(logging)
                {
                    log.logging(message);
                }
                byte[] returnMessage = null;
                switch (cmd)
                {
                    case 33:
                        sendHexMessage(createMessage(SID.ReadDataByLocalId, telbevoID, message, false));
                        break;
                    case 49:
                        sendHexMessage(createMessage(SID.StartRoutineByLocalId, telbevoID, message, false));
                        break;
                    case 26:
                        sendHexMessage(createMessage(SID.ECUinfo, telbevoID, message, false));
                        break;
                    case 24:
                        sendHexMessage(createMessage(SID.ReqReadErrors, telbevoID, message, false));
                        break;
                    case 20:
                        sendHexMessage(createMessage(SID.EraseErrors, telbevoID, message, false));
                        break;
                    // 0x82 is 130, the code CloseConnection sends, and it is the only cmd that
                    // does not restart the worker below.
                    case 0x82:
                        sendHexMessage(createMessage(SID.StopDiagnosticSession, telbevoID, "", false));
                        break;
                    // Test only
                    case 0:
                    default:
                        NoHandling = true;
                        sendHexMessage(StringToByteArray(message));
                        break;
                }
                log.logging("Read reply 1 add delay");
                returnMessage = readIsoBytes();

                DateTime startTime = DateTime.Now;
                int timeSec = 0;

                // Each read here clears LastError first, so any reply that is not Response_pending
                // ends the loop. After about a second of pending replies, LastError stays
                // Response_pending, the block below is skipped and res stays empty.
                while (timeSec < 1 && LastError == ErrorResponse.Response_pending)
                {
                    LastError = ErrorResponse.NoError;
                    if (logging)
                    {
                        log.logging("Read reply 2");
                    }
                    returnMessage = readIsoBytes();
                    timeSec = (DateTime.Now - startTime).Seconds;
                }
                if (LastError != ErrorResponse.Response_pending)
                {
                    if (returnMessage == null || returnMessage.Length < 5)
                    {
                        LastError = ErrorResponse.Bad_reply;
                        if (returnMessage == null)
                        {
                            log.logging("Response is null Error: " + Enum.GetName(typeof(ErrorResponse), LastError));
                        }
                        else
                        {
                            log.logging("Response Error: " + returnMessage.Length.ToString() + " " + Enum.GetName(typeof(ErrorResponse), LastError));
                        }
                    }
                    else
                    {
                        if (csOK)
                        {
                            if (!NoHandling)
                            {
                                // The expected code comes from cmd itself; for example, cmd 33
                                // (0x21) expects 0x61 and cmd 24 (0x18) expects 0x58.
                                byte cmdreply = (byte)(cmd | 0x40);
                                if (getReplyCmd(returnMessage) != cmdreply)
                                {
                                    LastError = ErrorResponse.Bad_reply;
                                }
                            }

                            if (LastError == ErrorResponse.NoError)
                            {
                                DataBuffer = new ReadWriteBuffer(returnMessage.Length + 1);
                                DataBuffer.WriteOffset(returnMessage, 5);

                                if (hexReply)
                                {
                                    res = DataBuffer.ToHexString();
                                }
                                else
                                {
                                    res = DataBuffer.GetAsciiString();
                                }
                            }
                        }
                    }
                }
                // A keep-alive follows every ISO exchange, whether it succeeded or not.
                sendKeepAlive();
            }

            if (!parserTask.IsBusy && cmd != 130)
            {
                parserTask.RunWorkerAsync();
                cancelled = false;
            }

            return res;
        }

        /// <summary>
        /// Internal request path for the public module methods; results go to DataBuffer, HexData
        /// and the identification fields rather than to a return value. Under ISO framing, each SID
        /// is sent with fixed parameters and its reply read once, except that EraseErrors waits out
        /// pending replies. Under KW1281, a request block is sent and its reply read, then a 0x09
        /// block acknowledges it. Unless cmd is StopDiagnosticSession, the connection flag is set
        /// and the worker restarted.
        /// </summary>
        private void sendWhileAlive(SID cmd, byte Kengetal = 0)
        {
            if (CurrentProtocol == ProtocolType.iso14230 || CurrentProtocol == ProtocolType.kwp2000)
            {
                byte[] returnMessage;
                switch (cmd)
                {
                    case SID.ReadDataByLocalId:
                        sendHexMessage(createMessage(cmd, telbevoID, Kengetal.ToString("X2"), false));
                        returnMessage = readIsoBytes();
                        if (csOK)
                        {
                            // DataBuffer is replaced only when the read passed; after a failed
                            // read it keeps its previous content.
                            DataBuffer = new ReadWriteBuffer(returnMessage.Length);
                            DataBuffer.WriteOffset(returnMessage, 5);
                        }
                        break;
                    case SID.StartRoutineByLocalId:
                        // Runs in two steps. The routine is started with B800 plus the number and
                        // must answer 0x71 in byte 3, then its result is fetched with BA00 plus
                        // the number; number 0x05, for example, sends B80005 and then BA0005. The
                        // result is copied from offset 6, not 5.
                        sendHexMessage(createMessage(cmd, telbevoID, "B800" + Kengetal.ToString("X2"), false));
                        returnMessage = readIsoBytes();
                        if (csOK)
                        {
                            if (returnMessage[3] != 0x71)
                            {
                                LastError = ErrorResponse.Bad_reply;
                            }
                        }

                        if (LastError == ErrorResponse.NoError)
                        {
                            sendHexMessage(createMessage(cmd, telbevoID, "BA00" + Kengetal.ToString("X2"), false));
                            returnMessage = readIsoBytes();
                            if (csOK)
                            {
                                DataBuffer = new ReadWriteBuffer(returnMessage.Length);
                                DataBuffer.WriteOffset(returnMessage, 6);
                            }
                        }
                        break;
                    case SID.ECUinfo:
                        // Two separate identification reads: 0x9B fills TelbevoInfo and 0x91 fills
                        // ComponentNr. The other identification fields are cleared.
                        sendHexMessage(createMessage(cmd, telbevoID, "9B", false));
                        returnMessage = readIsoBytes();
                        if (csOK)
                        {
                            DataBuffer = new ReadWriteBuffer(returnMessage.Length);
                            DataBuffer.WriteOffset(returnMessage, 5);
                            vAGnummer = DataBuffer.GetAsciiString();
                            TelbevoInfo = vAGnummer;
                            ComponentNr = "";
                            SoftwareVersion = "";
                            DealerId = "";
                        }
                        sendHexMessage(createMessage(cmd, telbevoID, "91", false));
                        returnMessage = readIsoBytes();
                        if (csOK)
                        {
                           DataBuffer = new ReadWriteBuffer(returnMessage.Length);
                           DataBuffer.WriteOffset(returnMessage, 5);
                           componentNummer = DataBuffer.GetAsciiString();
                           ComponentNr = componentNummer;
                        }
                        break;
                    case SID.ReqReadErrors:
                        sendHexMessage(createMessage(cmd, telbevoID, "00FF00", false));
                        returnMessage = readIsoBytes();
                        if (csOK)
                        {
                            DataBuffer = new ReadWriteBuffer(returnMessage.Length);
                            DataBuffer.WriteOffset(returnMessage, 5);
                        }
                        break;
                    case SID.EraseErrors:
                        sendHexMessage(createMessage(cmd, telbevoID, "FF00", false));
                        returnMessage = readIsoBytes();

                        DateTime startTime1 = DateTime.Now;
                        int timeSec = 0;

                        // The same wait for pending replies as in Send, for about a second.
                        while (timeSec < 1 && LastError == ErrorResponse.Response_pending)
                        {
                            LastError = ErrorResponse.NoError;
                            returnMessage = readIsoBytes();
                            timeSec = (DateTime.Now - startTime1).Seconds;
                        }

                        if (csOK)
                        {
                            // A valid checksum clears LastError, even for a negative reply, and
                            // the whole reply, header included, goes into DataBuffer.
                            LastError = ErrorResponse.NoError;
                            DataBuffer = new ReadWriteBuffer(returnMessage.Length + 1);
                            DataBuffer.Write(returnMessage);
                        }
                        break;
                    case SID.StopDiagnosticSession:
                        sendHexMessage(createMessage(cmd, telbevoID, "", false));
                        byte[] ReturnMessage = readIsoBytes();
                        if (csOK)
                        {
                            DataBuffer = new ReadWriteBuffer(ReturnMessage.Length + 1);
                            DataBuffer.Write(ReturnMessage);
                        }
                        break;
                    default:
                        break;
                }
                sendKeepAlive();
            }
            else
            {
                // kw1281
                if (cmd != SID.ECUinfo)
                {
                    SendKw1281((int)cmd, Kengetal);  // Requests add 3 or 4 to the second byte
                    readBlock();
                }
                SendKw1281(0x09);
            }

            // HexData is refreshed only when DataBuffer holds bytes; otherwise it keeps its old
            // value.
            if (DataBuffer != null)
            {
                if (DataBuffer.Count > 0)
                {
                    HexData = DataBuffer.ToHexString();
                }
            }

            if (cmd != SID.StopDiagnosticSession)
            {
                ConnectionIsOpen = true;

                // Resume the worker task
                cancelled = false;
                if (!parserTask.IsBusy)
                {
                    parserTask.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Under ISO framing, fills TelbevoInfo and ComponentNr from the 0x9B and 0x91 reads; under
        /// KW1281 only an acknowledgement block is sent.
        /// </summary>
        public override void GetModuleInfo()
        {
            sendWhileAlive(SID.ECUinfo);
        }

        /// <summary>
        /// Always returns true; success shows only through the DataReceived event and LastError.
        /// </summary>
        public override bool ReadDataByLocalId(byte BlockNumber)
        {
            sendWhileAlive(SID.ReadDataByLocalId, BlockNumber);
            if (DataBuffer != null)
            {
                if (DataBuffer.Count > 0)
                {
                    OnDataReceived(EventArgs.Empty);
                }
            }
            return true;
        }
        /// <summary>
        /// Follows the same pattern as ReadDataByLocalId, passing SID.WriteDataByLocalId and the
        /// block number.
        /// </summary>
        public override bool WriteDataByLocalId(byte BlockNumber)
        {
            sendWhileAlive(SID.WriteDataByLocalId, BlockNumber);
            if (DataBuffer != null)
            {
                if (DataBuffer.Count > 0)
                {
                    OnDataReceived(EventArgs.Empty);
                }
            }
            return true;
        }
        /// <summary>
        /// Returns true only when LastError is NoError after sendWhileAlive returns.
        /// </summary>
        public override bool StartRoutineByLocalId(byte BlockNumber)
        {
            sendWhileAlive(SID.StartRoutineByLocalId, BlockNumber);
            if (LastError == ErrorResponse.NoError)
            {
                if (DataBuffer != null)
                {
                    if (DataBuffer.Count > 0)
                    {
                        OnDataReceived(EventArgs.Empty);
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sends code 130, which under ISO framing is the stop-session request and under KW1281 is
        /// a length-3 block with code 0x82. The port stays open and the worker is not restarted;
        /// CloseInterface closes the port.
        /// </summary>
        public override void CloseConnection()
        {
            Send("", 130);
            OnDisconnect(EventArgs.Empty);
        }

        /// <summary>
        /// Closes the port if it is open and clears the connection flags; the worker is not stopped
        /// here.
        /// </summary>
        public override void CloseInterface()
        {
            ConnectionIsOpen = false;
            if (Klineport.IsOpen())
            {
                Klineport.ClosePort();
            }
            CommOk = false;
        }

        /// <summary>
        /// kwp2000 replies are decoded with GetDtcErrorString, while iso14230 and KW1281 replies
        /// use GetKlineErrorString. ErrorsReceived is raised only when DataBuffer holds bytes.
        /// </summary>
        public override void GetModuleErrors()
        {
            sendWhileAlive(SID.ReqReadErrors);
            if (DataBuffer != null)
            {
                if (DataBuffer.Count > 0)
                {
                    if (CurrentProtocol == ProtocolType.kwp2000)
                    {
                        ErrorData = DataBuffer.GetDtcErrorString();
                    }
                    else
                    {
                        ErrorData = DataBuffer.GetKlineErrorString();
                    }
                    OnErrorsReceived(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// CancelAsync only asks the worker to stop, and cancelled becomes true in the completion
        /// handler. The value returned right after a request is therefore true only if the worker
        /// had already finished.
        /// </summary>
        public override bool StopKeepAlive()
        {
            parserTask.CancelAsync();

            return cancelled;
        }

        public override void ClrModuleErrors()
        {
            sendWhileAlive(SID.EraseErrors);
        }

        /// <summary>
        /// Text set by the init that succeeded, or "K-line none" after Reset.
        /// </summary>
        public override string Communication()
        {
            return commType;
        }

        /// <summary>
        /// Clears session state for a new setup. The port, the worker, CurrentProtocol, KW,
        /// kw1281Info and DataBuffer are left as they are.
        /// </summary>
        public override void Reset()
        {
            messageCnt = 0;
            blockCnt = 0;
            blockHeader = 0;
            vAGnummer = "";
            componentNummer = "";
            softwareVersie = "";
            dealerid = "";
            cancelled = false;
            csOK = true;
            telbevoID = 0;
            LastError = ErrorResponse.NoError;
            commType = "K-line none";
        }
    }
}
