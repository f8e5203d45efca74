/*
 * Abstract base for a diagnostic control-unit module. It holds the module's identity, timing and
 * session-state fields, builds KWP request telegrams, and raises events to listeners. Subclasses
 * supply the protocol steps (setup, block reads and writes, error handling, sending, reset). The
 * base class only frames messages and parses hex. CreateKwpMessage and createMessage produce the
 * same byte layout, one as a hex string and one as a byte array that is also logged. Events go out
 * through the protected On methods, and the HandlerExists methods let callers check for
 * subscribers first.
 */
namespace CarDiagnose
{
    using System.Linq;
    using Logging;

    /// <summary>
    /// Summary description for DIAGModule.
    /// </summary>
    public abstract class DIAGModule
    {
        #region members

        /// <summary>
        /// Both message builders write this as the source byte (index 2) of every telegram, so
        /// changing TesterId changes the sender address of all later requests.
        /// </summary>
        protected byte testerId = 0xF1; //your adress or id  , Serviceboard = 0xF1
        protected string commType = "K-line none";
        public int DiagnoseAddress = 0x200; // the total adress of the module

        public int TimeBetweenPackets = 10; // 10 ms between packets
        public byte MyTimeBetweenPackets = 16; // (10*16 = 160ms) timeout between telegrams during normal operation
        public byte MyMaxAckTime = 138; //  timout to send telegram after reply has arrived
        public bool DiagModule = true;
        public string Data = "";
        public string ErrorData = "";
        protected string _Info = "";
        private bool _logging;
        protected byte Blocksize = 0x0F; //  This is the maximum number of data frames the Control unit can send in a packet. Value ranges from 0x01 to 0xFF. A value of zero indicates that the Control unit shall send all frames as one flow without Wait frames.
        public bool TransactionMode = false; //  This is used to turn Fine timing (0x83) on and off and also to enable a Flow Control mechanism which maximizes bandwidth utilization.
        public byte MaxNumbOfPackets;
        public int MaxAckTime; //  timeout to send telegram after reply has arrived
        public bool CommOk = false;

        public bool ParameterMode = false; //  special function for car example, other for VCDS
        public bool FirstLiveReply = false; //  special function for car example, other for VCDS

        /// <summary>
        /// On some modules you need to confirm errors, otherwise you just wont get rpm back
        /// </summary>
        protected bool NeedAckOnErrors = false;

        public bool getSingleParameter = false;

        public bool ConnectionIsOpen = false;
        protected bool StartOfSession;
        protected bool ReadFirstData = false;
        protected bool CollectData = false;
        protected bool FirstParamRequest = false;
        protected byte MessagePending = 0;
        /// <summary>
        /// Starts null and this class never assigns it, so subclasses or callers must set it before
        /// using it.
        /// </summary>
        public Buffer.ReadWriteBuffer DataBuffer = null;
        protected int BlockIndex;

        protected int _DiagReplyAddress = 0;

        /// <summary>
        /// Starts as NoError and this class never changes it.
        /// </summary>
        public ErrorResponse LastError = ErrorResponse.NoError;

        public ProtocolType CurrentProtocol;

        #endregion

        #region properties

        public bool logging
        {
            get
            {
                return _logging;
            }
            set
            {
                _logging = value;
            }
        }

        public byte Id { get; set; }

        public byte TesterId
        {
            get
            {
                return testerId;
            }
            set
            {
                testerId = value;
            }
        }

        public string Name { get; set; }

        public string Info
        {
            get
            {
                return _Info;
            }
            set
            {
                _Info = value;
            }
        }

        public string TelbevoInfo { get; set; }

        public string ComponentNr { get; set; }

        public string SoftwareVersion { get; set; }

        public string DealerId { get; set; }

        public string HexData { get; set; }

        #endregion

        #region constructors

        /// <summary>
        /// empty constructor
        /// </summary>
        public DIAGModule() { }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="id">address for direkt adressing</param>
        /// <param name="name">name of the diag module</param>
        /// <param name="AckOnErrors">is a Ack telegram send after getting errors</param>
        public DIAGModule(byte id, string name, bool AckOnErrors = false)
        {
            NeedAckOnErrors = AckOnErrors;
            Id = id;
            Name = name;
            // Builds a label from the id as two uppercase hex digits plus the name, e.g. id 0x01
            // and name "Engine" give "01 Engine". The empty constructor skips this, leaving Info
            // empty and Name null.
            _Info = Id.ToString("X2") + " " + Name;
        }

        #endregion

        #region abstract diag functions

        /// <summary>
        /// These protocol operations have no base behaviour here. Each concrete module defines
        /// them.
        /// </summary>
        public abstract bool StopKeepAlive();

        public abstract bool SetUpCommunication(int Speed);

        public abstract bool ReadDataByLocalId(byte BlockNumber);

        public abstract bool WriteDataByLocalId(byte BlockNumber);

        public abstract bool StartRoutineByLocalId(byte BlockNumber);

        /// <summary>
        /// closes the connection
        /// </summary>
        public abstract void CloseConnection();

        public abstract void CloseInterface();

        public abstract void ClrModuleErrors();

        public abstract void GetModuleErrors();

        public abstract void GetModuleInfo();

        public abstract string Send(string message, int cmd, bool hexReply);

        public abstract string Communication();
        #endregion

        /// <summary>
        /// Returns the telegram as an uppercase hex string, two characters per byte. For example,
        /// testerId 0xF1 with cmd 0x21, moduleId 0x10 and subCmd "01" gives cmdLength 2, length
        /// byte 0x82 and the result "8210F12101".
        /// </summary>
        public string CreateKwpMessage(byte cmd, byte moduleId, string subCmd = "", bool functionalAddress = false)
        {
            const byte MainIdLength = 0x01;
            byte cmdLength = MainIdLength;
            byte[] cmdArray = null;
            // A null or empty subCmd leaves only the command byte, so cmdLength stays 1 and the
            // message is four bytes long.
            if (!string.IsNullOrEmpty(subCmd))
            {
                cmdArray = StringToByteArray(subCmd);
                cmdLength = (byte)(cmdArray.Length + MainIdLength);
            }
            // The array holds three header bytes (length byte, target, source) followed by
            // cmdLength service bytes: the command and then any sub-command bytes.
            byte[] mes = new byte[cmdLength + 3];

            byte lengthByte = 0;
            if (functionalAddress)
            {
                // A functional request sets 0x40 on top of 0x80, so its high bits read 0xC0
                // instead of 0x80.
                lengthByte = 0x80 | 0x40;
            }
            else
            {
                lengthByte = 0x80;
            }
            // The service byte count goes into the low bits of the length byte. A command with two
            // sub-bytes has a count of 3, giving 0x83, or 0xC3 when functional.
            lengthByte = (byte)(lengthByte | cmdLength);

            mes[0] = lengthByte;
            mes[1] = moduleId;
            mes[2] = testerId;

            mes[3] = cmd;

            // more params
            if (cmdLength > MainIdLength && cmdArray != null)
            {
                // Copies the parsed sub-command bytes into the array starting at index 4, directly
                // after the command byte.
                for (int i = 0; i <(cmdLength - MainIdLength); i++)
                {
                    mes[4 + i] = cmdArray[i];
                }
            }
            string finalString = "";
            foreach (byte b in mes)
            {
                // ToString("X2") keeps leading zeros, so each byte always adds exactly two
                // characters.
                finalString += b.ToString("X2");
            }
            return finalString;
        }

        /// <summary>
        /// Lays out the same bytes as CreateKwpMessage but returns them as an array, taking the
        /// command as an SID value cast to a byte. It also writes a hex trace of the request to the
        /// log.
        /// </summary>
        public byte[] createMessage(SID cmd, byte moduleId, string subCmd = "", bool functionalAddress = false)
        {
            string message = "";
            const byte MainIdLength = 0x01;
            byte cmdLength = MainIdLength;
            byte[] cmdArray = null;
            if (!string.IsNullOrEmpty(subCmd))
            {
                cmdArray = StringToByteArray(subCmd);
                cmdLength = (byte)(cmdArray.Length + MainIdLength);
            }
            byte[] mes = new byte[cmdLength + 3];

            byte lengthByte = 0;
            if (functionalAddress)
                lengthByte = 0x80 | 0x40;
            else
                lengthByte = 0x80;
            lengthByte = (byte)(lengthByte | cmdLength);
            // The log text is built separately from the byte array. Because subCmd is appended
            // exactly as passed, the trace keeps the caller's letter case for the sub-command.
            message += lengthByte.ToString("X2");
            message += moduleId.ToString("X2"); //Module Id
            message += testerId.ToString("X2");
            byte cmdTemp = (byte)cmd;
            message += cmdTemp.ToString("X2");
            message += subCmd;

            // log this message
            log.logging("Send message:  " + message);

            // The array is filled field by field in the same order as the log text, so both
            // describe the same telegram.
            mes[0] = lengthByte;
            mes[1] = moduleId;
            mes[2] = testerId;
            mes[3] = (byte)cmd;

            // more params
            if (cmdLength > MainIdLength && cmdArray != null)
            {
                for (int i = 0; i < (cmdLength - MainIdLength); i++)
                {
                    mes[4 + i] = cmdArray[i];
                }
            }
            return mes;
        }

        #region logging

        /// <summary>
        /// Shared with subclasses through protected access. In this class only createMessage writes
        /// to it.
        /// </summary>
        protected Log log = new Log("", false, null, false);

        #endregion

        /// <summary>
        /// Parses a hex string pair by pair: every even index starts a two-character base-16 value,
        /// so "0A1b" gives [0x0A, 0x1B] and an empty string gives an empty array. An odd-length
        /// string makes the final Substring throw, and null throws on hex.Length. The builders
        /// above only call this after an IsNullOrEmpty check.
        /// </summary>
        public static byte[] StringToByteArray(string hex)
        {
            return Enumerable.Range(0, hex.Length)
                             .Where(x => x % 2 == 0)
                             .Select(x => System.Convert.ToByte(hex.Substring(x, 2), 16))
                             .ToArray();
        }

        #region events

        public event System.EventHandler DataReceived;

        public event System.EventHandler Parametersreceived;

        public event System.EventHandler Disconnect;

        public event System.EventHandler Connected;

        public event System.EventHandler ErrorsReceived;

        public event System.EventHandler StatusChange;

        protected void OnDataReceived(System.EventArgs e)
        {
            // Raises the event only when there is at least one subscriber, so raising with no
            // listeners does nothing.
            if (DataReceived != null)
                DataReceived(this, e);
        }

        protected void OnParametersreceived(System.EventArgs e)
        {
            if (Parametersreceived != null)
                Parametersreceived(this, e);
        }

        protected void OnDisconnect(System.EventArgs e)
        {
            if (Disconnect != null)
                Disconnect(this, e);
        }

        protected void OnConnected(System.EventArgs e)
        {
            if (Connected != null)
                Connected(this, e);
        }

        protected void OnErrorsReceived(System.EventArgs e)
        {
            if (ErrorsReceived != null)
                ErrorsReceived(this, e);
        }

        /// <summary>
        /// Unlike the other raisers, this one passes the caller-supplied status object as the
        /// sender instead of this module.
        /// </summary>
        protected void OnStatusChange(object status, System.EventArgs e)
        {
            if (StatusChange != null)
                StatusChange(status, e);
        }

        public bool DataReceivedHandlerExists()
        {
            // A non-null delegate always has at least one entry in its invocation list, so the
            // result matches a plain null check.
            return DataReceived != null && DataReceived.GetInvocationList().Length > 0;
        }

        public bool ParametersreceivedHandlerExists()
        {
            return Parametersreceived != null && Parametersreceived.GetInvocationList().Length > 0;
        }

        public bool DisconnectHandlerExists()
        {
            return Disconnect != null && Disconnect.GetInvocationList().Length > 0;
        }

        public bool ErrorsReceivedHandlerExists()
        {
            return ErrorsReceived != null && ErrorsReceived.GetInvocationList().Length > 0;
        }

        public bool ConnectedHandlerExists()
        {
            return Connected != null && Connected.GetInvocationList().Length > 0;
        }

        public bool StatusChangeHandlerExists()
        {
            return StatusChange != null && StatusChange.GetInvocationList().Length > 0;
        }
        #endregion

        /// <summary>
        /// Each concrete module decides what state a reset returns to.
        /// </summary>
        public abstract void Reset();
    }
}
