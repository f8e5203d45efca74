/*
 * Offers the same diagnostic flow as static methods, so one pair of modules, one CAN adapter and
 * one set of reply fields serve every caller in the process. SetCommunication must run first,
 * since most members dereference ExternalModule. On CAN, Send transmits at once, sets replyPending
 * and restarts the timer, and the data and error handlers store the reply and clear the flag. On
 * K-line, Send only keeps the request, ReturnLastReply transmits it and returns the answer, and
 * ReplyPending returns the negation of StopKeepAlive. Omitted [Optional] arguments arrive as false
 * or 0.
 */
using System;
using System.Runtime.InteropServices;

namespace QualaTo.AutoItExport
{
    //AutoIt com export
    public class Class1
    {
        /// <summary>
        /// Created once when the class is first used and shared by all calls; SetCommunication only
        /// chooses between them.
        /// </summary>
        static CarDiagnose.DIAGKlineModule klineModule = new CarDiagnose.DIAGKlineModule(0, "", false);
        static CarDiagnose.DIAGCANModule canModule = new CarDiagnose.DIAGCANModule(0, "", false);
        static FTDIport.CanUsbOs CanInterface = new FTDIport.CanUsbOs();

        static CarDiagnose.DIAGModule ExternalModule;
        /// <summary>
        /// Filled by the CAN handlers and returned by ReturnLastReply.
        /// </summary>
        static string LastReply = "";
        static string LastAsciiReply = "";
        /// <summary>
        /// True from a CAN Send until a data or error event arrives or ReplyPending sees more than
        /// 10 seconds.
        /// </summary>
        static bool replyPending = false;
        static DateTime start = DateTime.Now;
        static int timeout = 0;
        static bool killed = true;

        /// <summary>
        /// K-line request kept by Send for ReturnLastReply.
        /// </summary>
        static string remMessage = "";
        static int remCommand = 0;

        public static string CreateCommand(int cmd, int moduleId, string subcmd)
        {

            // cmd and moduleId are cut to a byte, e.g. 300 becomes 44.
            return ExternalModule.CreateKwpMessage((byte)cmd, (byte)moduleId, subcmd, false);
        }


        /// <summary>
        /// An omitted kline is false, so a bare call selects CAN; the argument is returned.
        /// </summary>
        public static bool SetCommunication([Optional] bool kline)
        {
            if (kline) ExternalModule = klineModule;

            else
            {
                // The dongle and reply handlers are attached only in this branch, so CAN replies
                // are captured only after it has run.
                canModule.Dongle = CanInterface;
                ExternalModule = canModule;
                ExternalModule.DataReceived += CanModule_DataReceived;
                ExternalModule.ErrorsReceived += ExternalModule_ErrorsReceived;
            }
            ExternalModule.Reset();

            return kline;
        }

        /// <summary>
        /// An error reply is stored exactly like data, so ReturnLastReply returns either one, and
        /// clearing replyPending ends the wait.
        /// </summary>
        static void ExternalModule_ErrorsReceived(object sender, EventArgs e)
        {
            LastAsciiReply = (sender as CarDiagnose.DIAGModule).DataBuffer.GetAsciiString();
            LastReply = (sender as CarDiagnose.DIAGModule).DataBuffer.ToHexString();
            replyPending = false;
        }

        /// <summary>
        /// An omitted argument is false and turns logging off on the current module.
        /// </summary>
        public static bool SetLogging([Optional] bool logging)
        {
            ExternalModule.logging = logging;
            return true;
        }

        /// <summary>
        /// An omitted protocol is 0, which selects kwp2000; unknown values also fall back to
        /// kwp2000.
        /// </summary>
        public static bool SetProtocol([Optional] int protocol)
        {
            switch (protocol)
            {
                case 0: ExternalModule.CurrentProtocol = CarDiagnose.ProtocolType.kwp2000; break;
                case 1: ExternalModule.CurrentProtocol = CarDiagnose.ProtocolType.kw1281; break;
                case 2: ExternalModule.CurrentProtocol = CarDiagnose.ProtocolType.iso14230; break;
                default: ExternalModule.CurrentProtocol = CarDiagnose.ProtocolType.kwp2000; break;
            }
            return true;
        }

        private static void CanModule_DataReceived(object sender, EventArgs e)
        {
            LastAsciiReply = (sender as CarDiagnose.DIAGModule).DataBuffer.GetAsciiString();
            LastReply = (sender as CarDiagnose.DIAGModule).DataBuffer.ToHexString();
            replyPending = false;
        }

        /// <summary>
        /// Returns true while the caller should keep waiting.
        /// </summary>
        public static bool ReplyPending()
        {
            if (ExternalModule is CarDiagnose.DIAGKlineModule)
            {
                // K-line: pending while StopKeepAlive returns false.
                killed = ExternalModule.StopKeepAlive();
                return (!killed);
            }
            //timeout value
            timeout = (DateTime.Now - start).Seconds;
            // CAN: uses the Seconds part of the time since Send; above 10 it clears the flag and
            // records Timeout, so ReturnLastError then gives 10.
            if (timeout > 10)
            {
                replyPending = false;
                ExternalModule.LastError = CarDiagnose.ErrorResponse.Timeout;
            }
            return replyPending;
        }

        /// <summary>
        /// An omitted hex is false, so CAN returns the ASCII reply; on K-line each call sends the
        /// stored request again.
        /// </summary>
        public static string ReturnLastReply([Optional] bool hex)
        {
            if (ExternalModule is CarDiagnose.DIAGKlineModule)
            {
                return ExternalModule.Send(remMessage, remCommand, hex);
            }
            if (hex) return LastReply; else return LastAsciiReply;
        }

        /// <summary>
        /// Returns the ErrorResponse as an int, e.g. Timeout as 10.
        /// </summary>
        public static int ReturnLastError()
        {
            return (int)ExternalModule.LastError;
        }

        /// <summary>
        /// Returns RS232 serial numbers for K-line and CANUSB ones otherwise, joined with commas;
        /// if enumeration throws, the error is logged and its message is returned instead.
        /// </summary>
        public static string FtdiList()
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
                return (e.Message);
            }

            if (listofDevices != null)
            {
                string[] serialnrs;
                if (ExternalModule is CarDiagnose.DIAGKlineModule)
                    serialnrs = listofDevices.GetSerialnumbers((int)FTDIport.FTDIID.RS232);
                else serialnrs = listofDevices.GetSerialnumbers((int)FTDIport.FTDIID.CANUSB);

                return String.Join(",", serialnrs);
            }
            else return "error";
        }

        /// <summary>
        /// Omitted testerId and speed default to 0. Both ids are cast to byte, so 256 becomes 0.
        /// Returns telbevoID for K-line, the given id for CAN, and -1 on failure.
        /// </summary>
        public static int OpenInterface(int id, string sn, [Optional] int testerId, [Optional] int speed)
        {
            ExternalModule.TesterId = (byte)testerId;
            ExternalModule.Id = (byte)id;

            if (ExternalModule is CarDiagnose.DIAGKlineModule)
            {
                killed = false;
                // Only the K-line path restarts the timer here; on CAN the next reset comes from
                // Send.
                start = DateTime.Now;
                (ExternalModule as CarDiagnose.DIAGKlineModule).KlinePortSerialnr = sn;
                if (ExternalModule.SetUpCommunication(speed))
                {
                    return (ExternalModule as CarDiagnose.DIAGKlineModule).telbevoID;
                }
                else return -1;
            }
            else if (ExternalModule is CarDiagnose.DIAGCANModule)
            {
                CanInterface.SerialNumber = sn;

                // Speed 0 or any unknown value opens at 500 kbit/s, 1 at 1 Mbit/s, 2 at 250
                // kbit/s; the same value then goes to SetUpCommunication.
                switch (speed)
                {
                    case 0: CanInterface.Open(CanBus.ECBps.Baud500kBps, 9600); break;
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
        /// An omitted cmd is 0, SID.Custom, and an omitted hexReply is false. CAN sends now and
        /// returns the module's answer; K-line stores the request and returns "OK".
        /// </summary>
        public static string Send(string message, [Optional] int cmd, [Optional] bool hexReply)
        {
            if (ExternalModule is CarDiagnose.DIAGCANModule)
            {
                replyPending = true;
                //reset timer
                start = DateTime.Now;
                return (ExternalModule.Send(message, (int)cmd, hexReply));
            }
            else
            {
                remCommand = cmd;
                remMessage = message;
                return "OK";
            }
        }

        public static bool CloseInterface()
        {

            ExternalModule.CloseInterface();
            return true;
        }

        public static string Communication()
        {
            return ExternalModule.Communication();
        }
    }
}
