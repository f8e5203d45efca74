/*
 * Wraps a K-line module and a CAN module behind one instance API. SetCommunication picks one of
 * them as ExternalModule, and it must run first because most members dereference ExternalModule.
 * Callers then set the protocol, open the interface, send, poll and read replies. On CAN, Send
 * transmits at once. The module's events then store the reply and set the flags that
 * ReplyConnected and ReplyPending check against the timer in start. On K-line, Send only keeps the
 * message and command, ReturnLastReply does the transfer, and ReplyPending asks the module to stop
 * its keep-alive.
 */
using CanBus;
using CarDiagnose;
using FTDIport;
using System;
using System.Threading;

namespace ApiDiag
{
    /// <summary>
    /// Result of ReplyConnected: timeout once more than 10 seconds count since start, otherwise
    /// connected or disconnected from the replyConnected flag.
    /// </summary>
    public enum DiagLink
    {
        timeout=0,
        connected=1,
        disconnected=2
    }



    public class apiDiag
    {
        /// <summary>
        /// Whichever of the two modules SetCommunication picked; null until then.
        /// </summary>
        CarDiagnose.DIAGModule ExternalModule;
        /// <summary>
        /// Both modules are built once and kept for the object's life, so switching with
        /// SetCommunication reuses them and the handlers attached in the constructor.
        /// </summary>
        CarDiagnose.DIAGKlineModule klineModule = new CarDiagnose.DIAGKlineModule(0, "", false);
        CarDiagnose.DIAGCANModule canModule = new CarDiagnose.DIAGCANModule(0, "", false);
        /// <summary>
        /// Given to canModule as its Dongle in the constructor; OpenInterface sets its serial
        /// number, opens it at the chosen bit rate and starts it.
        /// </summary>
        FTDIport.CanUsbOs CanInterface = new CanUsbOs();

        /// <summary>
        /// Hex and ASCII forms of the module's DataBuffer, written by the CAN data and error
        /// handlers and returned by ReturnLastReply.
        /// </summary>
        string LastReply = "";
        string LastAsciiReply = "";


        bool replyPending = false;
        /// <summary>
        /// On CAN this serves as the reply flag: Send clears it, and the Connected event or a
        /// ReplyPending timeout sets it.
        /// </summary>
        bool replyConnected = false;
        /// <summary>
        /// Start of the current wait; reset by SetCommunication, OpenInterface, a CAN Send and
        /// CloseConnection.
        /// </summary>
        DateTime start = DateTime.Now;
        int timeout = 0;
        bool killed = true;

        /// <summary>
        /// K-line request held by Send until ReturnLastReply transmits it.
        /// </summary>
        string remMessage = "";
        int remCommand = 0;

        /// <summary>
        /// Connected and Disconnect are wired for both modules, but DataReceived and ErrorsReceived
        /// only for CAN; on K-line the reply comes back as the result of Send in ReturnLastReply.
        /// </summary>
        public apiDiag()
        {

            klineModule.Connected += ExternalModule_Connected;
            klineModule.Disconnect += ExternalModule_Disconnect;

            canModule.Connected += ExternalModule_Connected;
            canModule.Disconnect += ExternalModule_Disconnect;

            canModule.DataReceived += ExternalModule_DataReceived;
            canModule.ErrorsReceived += ExternalModule_ErrorsReceived;
            canModule.Dongle = CanInterface;
        }

        /// <summary>
        /// cmd and moduleId are cut to a byte, so 0x110 becomes 0x10.
        /// </summary>
        public string CreateCommand(int cmd, int moduleId, string subcmd)
        {
            return ExternalModule.CreateKwpMessage((byte)cmd, (byte)moduleId, subcmd, false);
        }

        /// <summary>
        /// Selects and resets a module and clears all reply state, dropping any stored reply or
        /// pending K-line request. Returns the argument unchanged, true for K-line.
        /// </summary>
        public bool SetCommunication(bool kline = true)
        {
            replyConnected = false;
            if (kline) ExternalModule = klineModule;

            else
            {
                
                ExternalModule = canModule;
            }
            ExternalModule.Reset();
            LastReply = "";
            LastAsciiReply = "";
            replyPending = false;
            replyConnected = false;
            start = DateTime.Now;
            timeout = 0;
            killed = true;
            remMessage = "";
            remCommand = 0;
            return kline;
        }

        private void ExternalModule_Disconnect(object sender, EventArgs e)
        {
            replyConnected = false;
        }

        private void ExternalModule_Connected(object sender, EventArgs e)
        {
            replyConnected = true; 
        }

        public bool SetLogging(bool logging = true)
        {
            ExternalModule.logging = logging;
            new Logging.Log(null, true);
            return true;
        }

        
        /// <summary>
        /// Stores an error reply exactly like a data reply, so ReturnLastReply returns either one;
        /// the sender is cast to DIAGModule to read its DataBuffer.
        /// </summary>
        private void ExternalModule_ErrorsReceived(object sender, EventArgs e)
        {
            LastAsciiReply = (sender as CarDiagnose.DIAGModule).DataBuffer.GetAsciiString();
            LastReply = (sender as CarDiagnose.DIAGModule).DataBuffer.ToHexString();
            replyPending = false;
        }

        private void ExternalModule_DataReceived(object sender, EventArgs e)
        {
            LastAsciiReply = (sender as CarDiagnose.DIAGModule).DataBuffer.GetAsciiString();
            LastReply = (sender as CarDiagnose.DIAGModule).DataBuffer.ToHexString();
            replyPending = false;
        }

        /// <summary>
        /// Maps 0, 1 and 2 to kwp2000, kw1281 and iso14230; any other number, e.g. 7, falls back to
        /// kwp2000, while the parameter default of 1 selects kw1281.
        /// </summary>
        public bool SetProtocol(int protocol = 1)
        {
            switch (protocol)
            {
                case 0: ExternalModule.CurrentProtocol = CarDiagnose.ProtocolType.kwp2000; break;
                case 1: ExternalModule.CurrentProtocol = CarDiagnose.ProtocolType.kw1281; break;
                case 2: ExternalModule.CurrentProtocol = CarDiagnose.ProtocolType.iso14230;break;
                default: ExternalModule.CurrentProtocol = CarDiagnose.ProtocolType.kwp2000; break;
            }

            return true;
        }

        //timeout and  bus disconnected handler...
        public DiagLink ReplyConnected()
        {
            //check for timeout.
            timeout = (DateTime.Now - start).Seconds; 
            // Uses the Seconds part of the time since start; above 10 it records Timeout on the
            // module and reports it ahead of the connection flag.
            if (timeout > 10)
            {
                ExternalModule.LastError = CarDiagnose.ErrorResponse.Timeout;
                return DiagLink.timeout;
            }

            //check if module has been disconnected
            if (!replyConnected) return DiagLink.disconnected;
            else return DiagLink.connected;
        }

        /// <summary>
        /// Returns true while the caller should keep waiting.
        /// </summary>
        public bool ReplyPending()
        {
            // On K-line, asks the module to stop its keep-alive and reports pending while that
            // call returns false.
            if (ExternalModule is CarDiagnose.DIAGKlineModule)
            {
                killed =  ExternalModule.StopKeepAlive();
                return (!killed);
            }
            
            //timeout value
                timeout = (DateTime.Now - start).Seconds;
                // On CAN, once more than one second has passed it forces replyConnected true and
                // records Timeout, so the method returns false and the wait ends; before that it
                // waits for the Connected event.
                if (timeout > 1)
                {
                    replyConnected = true;
                    ExternalModule.LastError = CarDiagnose.ErrorResponse.Timeout;
                }

            return !replyConnected;
        }

        /// <summary>
        /// On K-line the stored request is sent here and the module's Send result returned, so each
        /// call sends it again; on CAN the stored reply comes back in hex or ASCII.
        /// </summary>
        public string ReturnLastReply(bool hex=true)
        {
            if (ExternalModule is CarDiagnose.DIAGKlineModule)
            {
                return ExternalModule.Send(remMessage, remCommand, hex);
            }
            if (hex) return LastReply; else return LastAsciiReply;
        }

        public CarDiagnose.ErrorResponse ReturnLastError()
        {
            return ExternalModule.LastError;
        }

        /// <summary>
        /// Lists RS232 serial numbers for K-line and CANUSB ones otherwise, including while
        /// ExternalModule is still null, joined with commas; no devices gives an empty string, and
        /// a thrown enumeration error is logged and its message returned instead.
        /// </summary>
        public string FtdiList()
        {
            Logging.Log _logging = new Logging.Log("");

            FTDIport.FTDIDevicelist listofDevices = null;
            try
            {
                listofDevices = new FTDIport.FTDIDevicelist();
            }
            catch (Exception e)
            {

                _logging.logging("Config: " + e.Message);
                return(e.Message);
            }

            if (listofDevices != null)
            {
                string[] serialnrs;
                if (ExternalModule is CarDiagnose.DIAGKlineModule)
                    serialnrs = listofDevices.GetSerialnumbers((int)FTDIID.RS232);
                else serialnrs = listofDevices.GetSerialnumbers((int)FTDIID.CANUSB);

                return String.Join(",", serialnrs);
            }
            else return "error";
        }

        /// <summary>
        /// Ids are cast to byte, so the default tester id 241 is 0xF1. K-line returns the module's
        /// telbevoID on success; CAN returns id. Failure, or a module of neither kind, returns -1.
        /// </summary>
        public int OpenInterface(int id, string sn, int testerId=241, int speed=0)
        {
            // Restarting the timer keeps ReplyConnected from reporting a timeout carried over from
            // before the open.
            start = DateTime.Now;
            ExternalModule.TesterId= (byte)testerId;
            ExternalModule.Id = (byte)id;

            if (ExternalModule is CarDiagnose.DIAGKlineModule)
            {
               killed=false;
                (ExternalModule as CarDiagnose.DIAGKlineModule).KlinePortSerialnr = sn;
                if ( ExternalModule.SetUpCommunication(speed))
                {
                    return (ExternalModule as CarDiagnose.DIAGKlineModule).telbevoID;
                }
                else return -1;
            }
            else if (ExternalModule is CarDiagnose.DIAGCANModule)
            {
                CanInterface.SerialNumber = sn;


                // Speed 0 or any unknown value opens at 500 kbit/s, 1 at 1 Mbit/s, 2 at 250
                // kbit/s; the same value then goes to SetUpCommunication after the adapter is
                // started.
                switch (speed)
                {
                    case 0: CanInterface.Open(CanBus.ECBps.Baud500kBps,9600); break;
                    case 1: CanInterface.Open(CanBus.ECBps.Baud1MBps, 9600); break;
                    case 2: CanInterface.Open(CanBus.ECBps.Baud250kBps, 9600); break;
                    default: CanInterface.Open(CanBus.ECBps.Baud500kBps, 9600); break;
                }
                CanInterface.Start();

                if (ExternalModule.SetUpCommunication(speed))
                {
                    return id;
                }
                else return -1;
                
            }
            else return -1;            
        }

        /// <summary>
        /// On CAN, clears the reply flag and restarts the timer before sending, so the polls
        /// measure this request; the default cmd 0 is SID.Custom. On K-line nothing is sent yet and
        /// "OK" is returned.
        /// </summary>
        public string Send(string message, CarDiagnose.SID cmd = 0, bool hexReply = true)
        {
            if (ExternalModule is CarDiagnose.DIAGCANModule)
            {
                replyPending = true;
                replyConnected = false;
                //reset timer
                start = DateTime.Now;
                return (ExternalModule.Send(message, (int)cmd, hexReply));
            }
            else
            {
                remCommand =  (int)cmd;
                remMessage = message;
                return "OK";
            }
        }

        /// <summary>
        /// Marks the link connected and restarts the timer before closing, so later polls report
        /// connected until a Disconnect event or 10 seconds.
        /// </summary>
        public bool CloseConnection()
        {
            start = DateTime.Now;
            replyConnected = true;
            ExternalModule.CloseConnection();
            return true;
        }

        public bool CloseInterface()
        {
 
            ExternalModule.CloseInterface();
            return true;
        }

        public string Communication()
        { 
            return ExternalModule.Communication();
        }
    }
}
