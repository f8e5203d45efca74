/*
 * Queues valve commands, writes them to a HexPort one at a time, and assembles the byte reply for
 * the command in flight. SendValveCommando builds a DeviceResponse holding the request bytes, an
 * expected start byte and an expected end byte, then enqueues it. A 100 ms Windows Forms timer
 * dequeues the next command only when none is in flight, writes it, and raises MessageReceived
 * once the command is marked handled or has timed out. OutputPort_HexMessageReceived appends
 * incoming bytes to ReceiveBuffer and advances CurrentResponse.State as the start byte, the
 * payload and the end byte arrive. CurrentResponse is the state the timer and the port handler
 * share, and only the timer clears it.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using FTDIport;
using Buffer;
using Logging;
using QualaTo;

namespace Devices
{
    class Gasklep:IDisposable
    {
        private System.Windows.Forms.Timer messageTimer;
        /// <summary>
        /// Holds raw received bytes until a reply frame is found in them; the longest expected
        /// reply, for command 7, needs 1 + 77 + 1 = 79 bytes, which is under the capacity of 128.
        /// </summary>
        private CircularBuffer ReceiveBuffer = new CircularBuffer(128);
        /// <summary>
        /// Pending commands; the timer takes one at a time, so anything enqueued here waits until
        /// CurrentResponse has been cleared.
        /// </summary>
        public SizeQueue<DeviceResponse> ResponseQueue = new SizeQueue<DeviceResponse>(500);
        /// <summary>
        /// Set when a command is dequeued for writing; the timer measures the reply timeout from
        /// it.
        /// </summary>
        private DateTime StartMessageTimer = DateTime.Now;
        private Log log = new Log("FTDIlog.txt", false, null, false);
        private bool _logging;
        /// <summary>
        /// Setting this also passes the flag to the port, so the port's logging follows this one;
        /// with a null port only this class's flag changes.
        /// </summary>
        public bool logging
        {
            get
            {
                return _logging;
            }
            set
            {
                _logging = value;
                if(OutputPort != null)
                {
                    OutputPort.logging = _logging;
                }
            }
        }


        public byte ReceiveMessageNumberofbytes = 2;
        HexPort OutputPort;
        /// <summary>
        /// The command written to the port and waiting for its reply; null means the next tick may
        /// send the next queued command.
        /// </summary>
        DeviceResponse CurrentResponse;
        /// <summary>
        /// BlockTime and MaxBlockTime drive BlokTime: a wait lasts MaxBlockTime milliseconds
        /// counted from BlockTime.
        /// </summary>
        private DateTime BlockTime = DateTime.Now;
        private int MaxBlockTime = 100;

        /// <summary>
        /// Returns true while fewer than MaxBlockTime milliseconds have passed since BlockTime; the
        /// first call after that returns false and restarts BlockTime at now. Example: with
        /// MaxBlockTime 100 and BlockTime set 40 ms ago it returns true, and at 100 ms it returns
        /// false.
        /// </summary>
        public bool BlokTime()
        {
            bool blok = true;
            if ((DateTime.Now - BlockTime).TotalMilliseconds >= MaxBlockTime)
            {
                BlockTime = DateTime.Now;
                blok = false;
            }
            return blok;
        }

        /// <summary>
        /// Busy-waits by polling BlokTime and pumping Windows messages with Application.DoEvents,
        /// so the form and the message timer keep running during the wait. A time larger than
        /// MaxBlockTime raises it for good, and smaller times are not applied, so Delay(250)
        /// followed by Delay(50) waits about 250 ms both times; Delay() waits the current
        /// MaxBlockTime.
        /// </summary>
        public void Delay(int time = 0)
        {
            if (time > MaxBlockTime)
            {
                MaxBlockTime = time;
            }
            // Restarting BlockTime here makes the wait count from now rather than from the last
            // expiry.
            BlockTime = DateTime.Now;
            while (BlokTime())
            {
                Application.DoEvents();
            }

        }

        /// <summary>
        /// Formats each byte as two uppercase hex digits plus a space for log lines, e.g. {0x0A,
        /// 0xFF} gives "0A FF " with a trailing space; an empty array gives an empty string.
        /// </summary>
        private string ByteArrayToHexString(byte[] data)
        {
            if (data.Length > 0)
            {
                StringBuilder sb = new StringBuilder(data.Length * 3);
                foreach (byte b in data)
                    sb.Append(Convert.ToString(b, 16).PadLeft(2, '0').PadRight(3, ' '));
                return sb.ToString().ToUpper();
            }
            else
            {
                return "";
            }
        }


        /// <summary>
        /// Only the port is closed here; the timer keeps ticking until Dispose.
        /// </summary>
        public void close()
        {
            if (OutputPort != null)
            {
                OutputPort.ClosePort();
            }
        }



        public event EventHandler MessageReceived;

        /// <summary>
        /// The DeviceResponse is passed as the sender argument, so handlers cast sender to read the
        /// reply.
        /// </summary>
        protected virtual void OnMessagereceived(DeviceResponse message, EventArgs e)
        {
            if (MessageReceived != null)
            {
                MessageReceived(message, e);
            }
        }

        /// <summary>
        /// With a null port no receive handler is attached, yet the timer still starts; a dequeued
        /// command then throws inside the try in messageTimer_Tick and is reported as a write
        /// error.
        /// </summary>
        public Gasklep(HexPort Port)
        {
          OutputPort = Port;
          eol[0] = 0xFF;

            // A Windows Forms timer ticks on the UI thread, so sending and the timeout check run
            // there every 100 ms.
            messageTimer = new System.Windows.Forms.Timer();
            messageTimer.Interval = 100;

            messageTimer.Tick += new EventHandler(messageTimer_Tick);
            messageTimer.Enabled = true;

            if (OutputPort != null)
            {
                OutputPort.HexMessageReceived += new EventHandler(OutputPort_HexMessageReceived);
            }
        }

        /// <summary>
        /// Check if the latest send message was OK.
        /// If OK then send the next message backup.
        /// </summary>
        private void messageTimer_Tick(object sender, EventArgs e)
        {
            // Disabled during the tick so that a tick cannot re-enter, for example through
            // Application.DoEvents in Delay; it is enabled again at the end.
            messageTimer.Enabled = false;
            if (CurrentResponse != null)
            {
                // Compares the Seconds component of the elapsed TimeSpan with 20. Once past it,
                // the reply is marked as an error with ResponseHandled set, so the check below
                // reports it in the same tick.
                if ((DateTime.Now - StartMessageTimer).Seconds > 20)
                {
                    messageTimer.Enabled = true;
                    CurrentResponse.Error = true;
                    CurrentResponse.ErrorMessage = "Throttle: Reply timeout!";
                    CurrentResponse.ResponseHandled = true;
                }
                // Handled replies, whether complete or timed out, are raised to subscribers and
                // CurrentResponse is cleared so a later tick can send the next command.
                if (CurrentResponse.ResponseHandled)
                {
                    // Set event that DeviceResponse is filled.
                    OnMessagereceived(CurrentResponse, EventArgs.Empty);
                    CurrentResponse = null;
                }
            }
            else
            {
                // Takes the next queued command into CurrentResponse; when this returns false,
                // nothing is sent this tick.
                if (ResponseQueue.Dequeue(out CurrentResponse, 0))
                {
                    // Set before the write, so the timeout counts from the send attempt.
                    StartMessageTimer = DateTime.Now;
                    try
                    {
                        OutputPort.FlushPort(true);
                        OutputPort.Write(CurrentResponse.Request);
                        if (_logging)
                        {
                            log.logging(CurrentResponse.ParameterId + " Command send: " + ByteArrayToHexString(CurrentResponse.Request));
                        }
                    }
                    catch (Exception ex)
                    {
                        // Something went wrong with the port..... inform the caller if possible.
                        if (CurrentResponse != null)
                            {
                                // A failed write ends this command as an error and reports it at
                                // once; clearing CurrentResponse lets the following tick send the
                                // next queued command.
                                CurrentResponse.Error = true;
                                CurrentResponse.ErrorMessage = "Throttle: Error in write event: ";
                                OnMessagereceived(CurrentResponse, EventArgs.Empty);
                                CurrentResponse = null;
                                messageTimer.Enabled = true;
                            }
                            else
                            { 
                                // Reached only when CurrentResponse is null; the port's message is
                                // added to the new exception.
                                throw new Exception("Throttle: Error in write event: " + ex.Message); 
                            }
                        
                        
                    }
                }
            }
            messageTimer.Enabled = true;
        }


        private bool CheckResponse(byte[] response)
        {
            return true;
        }

        byte[] eol = new byte[1];

        /// <summary>
        /// Send a command to the valve.
        /// The debug messages direct call the valve. The other command add request to the queue and got send one at a time.
        /// </summary>
        public void SendValveCommando(int Messagenr,
                                       int Kp = 0,
                                       int Ki = 0,
                                       int Kd = 0,
                                       int position = 0,
                                       int pwm = 0,
                                       int frequency = 0)
        {
            // The request byte is '0' plus Messagenr, the ASCII digit for 1 to 9: for example 3
            // becomes 0x33 and 12 becomes 0x3C.
            byte[] messagebyte = new byte[1];
            string msg = Messagenr.ToString();
            messagebyte[0] = (byte)('0' + Messagenr);

            DeviceResponse response = new DeviceResponse();
            response.Request = messagebyte;
            response.State = 0;
            response.Command = Messagenr;
            // Sets ParameterId, the letters "a" to "r" for commands 1 to 18, and ResponseLen, the
            // number of payload bytes expected between the start byte and the end byte. Numbers
            // outside 1 to 18 get neither from this switch and keep the one-byte request.
            switch (Messagenr)
            {
                case 1:
                    response.ParameterId = "a";
                    response.ResponseLen = 0;
                    break;
                case 2:
                    response.ParameterId = "b";
                    response.ResponseLen = 0;
                    break;
                /// Request the potmeter from a location.
                case 3:
                    response.ParameterId = "c";
                    // A two-byte request of command digit and position; the cast keeps only the
                    // low byte, so position 300 is sent as 44. The reply must carry 63 payload
                    // bytes.
                    byte[] messagebyten = new byte[2];
                    messagebyten[0] = (byte)msg[0];
                    messagebyten[1] = (byte)position;
                    response.ResponseLen = 63;
                    response.Request = messagebyten;
                    break;
                /// Move the valve to a potmeter setting.
                case 4:
                    response.ParameterId = "d";
                    // A three-byte request of digit, position and frequency, each cut to its low
                    // byte; no payload is expected back.
                    byte[] messagebytem = new byte[3];
                    messagebytem[0] = (byte)msg[0];
                    messagebytem[1] = (byte)position;
                    messagebytem[2] = (byte)frequency;
                    response.ResponseLen = 0;
                    response.Request = messagebytem;
                    break;
                case 5:
                    response.ParameterId = "e";
                    response.ResponseLen = 7;
                    break;
                case 6:
                    response.ParameterId = "f";
                    response.ResponseLen = 7;
                    break;
                case 7:
                    response.ParameterId = "g";
                    response.ResponseLen = 77;
                    break;
                /// Set the PID controller.
                case 8:
                    response.ParameterId = "h";
                    // A four-byte request with each PID gain cut to its low byte, e.g. Kp 256 is
                    // sent as 0.
                    byte[] PIDBytes = new byte[4];
                    PIDBytes[0] = (byte)msg[0];
                    PIDBytes[1] = (byte)Kp;
                    PIDBytes[2] = (byte)Ki;
                    PIDBytes[3] = (byte)Kd;
                    response.Request = PIDBytes;
                    response.ResponseLen = 0;
                    break;
                case 9:
                    response.ParameterId = "i";
                    response.ResponseLen = 0;
                    break;
                case 10:
                    response.ParameterId = "j";
                    response.ResponseLen = 0;
                    break;
                case 11:
                    response.ParameterId = "k";
                    response.ResponseLen = 0;
                    break;
                case 12:
                    response.ParameterId = "l";
                    response.ResponseLen = 0;
                    break;
                case 13:
                    response.ParameterId = "m";
                    response.ResponseLen = 0;
                    break;
                case 14:
                    response.ParameterId = "n";
                    response.ResponseLen = 0;
                    break;
                case 15:
                    response.ParameterId = "o";
                    response.ResponseLen = 0;
                    break;
                case 16:
                    response.ParameterId = "p";
                    response.ResponseLen = 0;
                    break;
                case 17:
                    response.ParameterId = "q";
                    response.ResponseLen = 0;
                    break;
                case 18:
                    response.ParameterId = "r";
                    response.ResponseLen = 0;
                    break;
            }

            // The expected start byte is 0x60 plus the command number, and the expected end byte
            // is 0x60 + 0x13 = 0x73 for every command; for command 5 the reply must start with
            // 0x65 and end with 0x73.
            byte ModBuscommand2 = 0;
            byte ModBuscommand1 = 0;
            ModBuscommand2 = 0x60;
            ModBuscommand1 = 0x60;
            ModBuscommand1 += (byte)Messagenr;
            ModBuscommand2 += 0x13;
            byte[] message1 = new byte[1];
            message1[0] = ModBuscommand2;
            byte[] message2 = new byte[1];
            message2[0] = ModBuscommand1;

            response.ExpectedResponse = message1;
            response.ExpectedStart = message2;

            // Only queued here; messageTimer_Tick does the write.
            ResponseQueue.Enqueue(response);
        }


        /// <summary>
        /// Appends the received chunk and moves CurrentResponse through its states: 0 waits for
        /// ExpectedStart, 1 collects ResponseLen payload bytes and then the end byte, and reaching
        /// 2 sets ResponseHandled for the timer to report. Bytes that arrive with no command in
        /// flight stay in the buffer.
        /// </summary>
        private void OutputPort_HexMessageReceived(object sender, EventArgs e)
        {
            byte[] res = sender as byte[];
            ReceiveBuffer.Write(res);

            if (ReceiveBuffer.Count > 0)
            {
                if (_logging)
                {
                    // This read passes true and serves only the log dump; the reads below that
                    // take frames out pass false.
                    byte[] pr = ReceiveBuffer.Read(ReceiveBuffer.Count, true);
                    log.logging("Current buffer: " + ByteArrayToHexString(pr));
                }

                int index = -1;

                if (CurrentResponse != null && CurrentResponse.State == 0)
                {
                    
                    if ((index=ReceiveBuffer.IndexOf(CurrentResponse.ExpectedStart)) > -1)
                    {
                        // Bytes ahead of the start byte are read out and logged as rejected, then
                        // the start byte itself becomes ReceivedResponse.
                        byte[] pr = ReceiveBuffer.Read(index, false);
                        if (_logging && pr.Length > 0 && index >-1 )
                        {
                            log.logging("Rejected received data:" + ByteArrayToHexString(pr));
                        }
                        CurrentResponse.ReceivedResponse = ReceiveBuffer.Read(1, false);
                        CurrentResponse.State++;
                    }
                }
                // This is not an else-if, so a chunk holding the start byte, payload and end byte
                // completes states 0 and 1 in one call.
                if (CurrentResponse != null && CurrentResponse.State == 1)
                {
                    if (CurrentResponse.ResponseLen > 0)
                    {
                        // Strictly greater than ResponseLen, so at least one byte past the payload
                        // must be buffered before the payload is taken; for command 3 that is 64
                        // bytes after the start byte.
                        if (ReceiveBuffer.Count > CurrentResponse.ResponseLen)
                        {
                            byte[] pr = ReceiveBuffer.Read(CurrentResponse.ResponseLen, false);
                            // The payload is stored as both PayLoad and Response for the commands
                            // listed; for any other command it is read and not kept.
                            switch (CurrentResponse.Command)
                            {
                                case 3:
                                case 4:
                                case 5:
                                case 6:
                                case 7:
                                    CurrentResponse.PayLoad = pr;
                                    CurrentResponse.Response = pr;
                                    break;
                            }

                            // The end byte only has to appear somewhere in the buffer; then one
                            // byte is read from the front as the end byte.
                            if (ReceiveBuffer.IndexOf(CurrentResponse.ExpectedResponse) > -1)
                            {
                                byte[] response = ReceiveBuffer.Read(1, false);
                                if (_logging)
                                {
                                    log.logging("Handled res state 1: " + ByteArrayToHexString(response));
                                }
                                CurrentResponse.State++;
                                CurrentResponse.ResponseHandled = true;
                            }
                        }
                    }
                    else
                    {
                        // With no payload expected, the command is done as soon as the end byte is
                        // in the buffer.
                        if (ReceiveBuffer.IndexOf(CurrentResponse.ExpectedResponse) > -1)
                        {
                            byte[] response = ReceiveBuffer.Read(1, false);
                            if (_logging)
                            {
                                log.logging("Handled: " + ByteArrayToHexString(response));
                            }
                            CurrentResponse.State++;
                            CurrentResponse.ResponseHandled = true;
                        }
                    }
                }
                else if (CurrentResponse != null && CurrentResponse.State == 2)
                {
                    if (_logging)
                    {
                        log.logging("Response state is 2.");
                    }

                    // States 2 and 3 are only met when bytes arrive after the reply was handled
                    // but before the timer cleared CurrentResponse; a further end byte is then
                    // consumed and the state advanced again.
                    if (ReceiveBuffer.IndexOf(CurrentResponse.ExpectedResponse) > -1)
                    {
                        byte[] response = ReceiveBuffer.Read(1, false);
                        if (_logging)
                        {
                            log.logging("Handled res state 2: " + ByteArrayToHexString(response));
                        }
                        CurrentResponse.State++;
                        CurrentResponse.ResponseHandled = true;
                    }
                }
                else if (CurrentResponse != null && CurrentResponse.State == 3)
                {
                    if (_logging)
                    {
                        log.logging("Response state is 3.");
                    }
                    if (ReceiveBuffer.IndexOf(CurrentResponse.ExpectedResponse) > -1)
                    {
                        byte[] response = ReceiveBuffer.Read(1, false);
                        if (_logging)
                        {
                            log.logging("Handled res state 3: " + ByteArrayToHexString(response));
                        }
                        CurrentResponse.State++;
                        CurrentResponse.ResponseHandled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Only the timer is disposed; the port is not closed here, since close() does that.
        /// </summary>
        public void Dispose()
        {
            if (messageTimer != null)
            {
                messageTimer.Dispose();
            }
        }
    }
}
