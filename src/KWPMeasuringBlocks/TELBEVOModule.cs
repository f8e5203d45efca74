/*
 * Abstract base for a diagnostic module that holds connection and protocol state, identity strings
 * and a data buffer, and reports activity through events. Subclasses implement the abstract
 * operations, such as setting up communication, reading, writing, starting routines and handling
 * errors. They notify listeners through the protected On methods. Because the events are
 * field-like, outside code cannot inspect them directly, so the HandlerExists methods let callers
 * check whether anyone is subscribed before relying on an event.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;
using Logging;

using Buffer;

namespace KWPMeasuringBlocks {
    public abstract class TELBEVOModule {
        /// <summary>
        /// Backing field for the logging property, which only reads and writes it with no other
        /// logic.
        /// </summary>
        private bool _logging = false;

        //User properties
        public bool logging {
            get { return _logging; }
            set { _logging = value; }
        }
        //Override properties
        public bool TransactionMode = false;
        public byte MaxNumbOfPackets = 0;
        public int MaxAckTime = 0;
        public int TimeBetweenPackets = 0;
        public int DiagnoseAddress = 0x200;
        public byte MyTimeBetweenPackets = 16;
        public byte MyMaxAckTime = 0x8A;
        public bool CommOk = false;
        public bool ParameterMode = false;
        public bool FirstLiveReply = false;
        protected bool NeedAckOnErrors = false;

        public bool getSingleParameter = false;
        public bool ConnectionIsOpen = false;
        protected bool StartOfSession = false;
        protected bool ReadFirstData = false;
        protected bool CollectData = false;
        protected bool FirstParamRequest = false;
        public ReadWriteBuffer DataBuffer;

        protected byte MessagePending = 0;
        protected byte Blocksize = 15; //Max number of measuring values per block request

        public bool DiagModule = true;
        protected int BlockIndex = 0; //Track the requested and displaying block    
        protected Log log = new Log("", false, null, false);
        public string Data = "";
        public string ErrorData = "";

        public ProtocolType CurrentProtocol = ProtocolType.kw1281;
        //Override properties for some extra info

        public byte Id { get; set; }
        public string Name { get; set; }
        protected string _Info = "";
        public string Info {
            get {
                return _Info;
            }
            set {
                _Info = value;
            }
        }
        public string TelbevoInfo { get; set; }
        public string ComponentNr { get; set; }
        public string SoftwareVersion { get; set; }
        public string DealerId { get; set; }
        public string HexData { get; set; }

        //Events
        public event EventHandler DataReceived;
        public event EventHandler Parametersreceived;
        public event EventHandler Disconnect;
        public event EventHandler Connected;
        public event EventHandler ErrorsReceived;

        //Status event
        public event EventHandler StatusChange;

        //Variables
        protected int _DiagReplyAddress = 0;
        /// <summary>
        /// Leaves Id at 0, Name null and Info empty, because Info is filled only by the other
        /// constructor.
        /// </summary>
        public TELBEVOModule() { }
        /// <summary>
        /// Info is built from Id as two uppercase hex digits, a space and Name. For example, id
        /// 0x17 and name "Gateway" give "17 Gateway". Later changes to Id or Name do not update
        /// Info.
        /// </summary>
        public TELBEVOModule(byte id, string name, bool AckOnErrors = false) {
            NeedAckOnErrors = AckOnErrors;
            Id = id;
            Name = name;
            _Info = Id.ToString("X2") + " " + Name;
        }
        public ErrorResponse LastError;

        //Abstract methods needed

        public abstract bool SetUpCommunication(int CommCanId);
        public abstract bool ReadDataByLocalId(byte BlockNumber);
        public abstract bool WriteDataByLocalId(byte BlockNumber);
        public abstract bool StartRoutineByLocalId(byte BlockNumber);
        public abstract void ClrModuleErrors();
        public abstract void GetModuleErrors();
        public abstract void GetModuleInfo();
        public abstract void CloseConnection();
        //On methods
        protected void OnDataReceived(EventArgs e) {
            // The delegate is copied to a local before the null check, so a handler unsubscribed
            // on another thread between the check and the call cannot cause a null reference.
            EventHandler handler = DataReceived;
            if (handler != null) {
                handler(this, e);
            }
        }

        protected void OnParametersreceived(EventArgs e) {
            EventHandler handler = Parametersreceived;
            if (handler != null) {
                handler(this, e);
            }
        }

        protected void OnDisconnect(EventArgs e) {
            EventHandler handler = Disconnect;
            if (handler != null) {
                handler(this, e);
            }
        }

        protected void OnConnected(EventArgs e) {
            EventHandler handler = Connected;
            if (handler != null) {
                handler(this, e);
            }
        }

        protected void OnErrorsReceived(EventArgs e) {
            EventHandler handler = ErrorsReceived;
            if (handler != null) {
                handler(this, e);
            }
        }

        /// <summary>
        /// Unlike the other On methods, this passes the status object as the sender instead of
        /// this, so StatusChange handlers receive the status and not the module.
        /// </summary>
        protected void OnStatusChange(object status, EventArgs e) {
            EventHandler handler = StatusChange;
            if (handler != null) {
                handler(status, e);
            }
        }
        //Events exist check
        public bool DataReceivedHandlerExists() {
            // Returns true only when at least one handler is subscribed, because an event with no
            // subscribers is null.
            return DataReceived != null && DataReceived.GetInvocationList().Length > 0;
        }

        public bool ParametersreceivedHandlerExists() {
            return Parametersreceived != null && Parametersreceived.GetInvocationList().Length > 0;
        }

        public bool DisconnectHandlerExists() {
            return Disconnect != null && Disconnect.GetInvocationList().Length > 0;
        }

        public bool ErrorsReceivedHandlerExists() {
            return ErrorsReceived != null && ErrorsReceived.GetInvocationList().Length > 0;
        }

        public bool ConnectedHandlerExists() {
            return Connected != null && Connected.GetInvocationList().Length > 0;
        }

        public bool StatusChangeHandlerExists() {
            // Same check as the other HandlerExists methods, applied to StatusChange.
            return StatusChange != null && StatusChange.GetInvocationList().Length > 0;
        }
    }
}
