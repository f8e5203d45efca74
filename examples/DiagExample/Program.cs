using System;
using System.Threading;
using ApiDiag;
using CarDiagnose;

namespace DiagExample
{
    /// <summary>
    /// Uses the diagnosis API as another program would: lists the FTDI interfaces, opens module 01
    /// over CAN and over K-line, sends one ReadDataByLocalId request for block 05 and prints the
    /// reply or the error the API reports.
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            apiDiag api = new apiDiag();

            // CAN: the request is sent at once, the reply is collected by the module's handlers.
            api.SetCommunication(false);
            api.SetProtocol(0);
            api.SetLogging(false);
            string canInterfaces = api.FtdiList();
            Console.WriteLine("CAN interfaces: " + canInterfaces);
            string serial = canInterfaces.Split(',')[0];
            int id = api.OpenInterface(0x01, serial, 241, 0);
            Console.WriteLine("CAN OpenInterface(01, " + serial + "): " + id + ", " + api.Communication());
            if (id >= 0)
            {
                Console.WriteLine("CAN Send: " + api.Send("05", SID.ReadDataByLocalId));
                while (api.ReplyPending())
                    Thread.Sleep(50);
                PrintReply("CAN", api.ReturnLastReply(true), api.ReturnLastError());
                api.CloseConnection();
            }
            api.CloseInterface();

            // K-line: Send stores the request, ReturnLastReply sends it between keep-alives.
            api.SetCommunication(true);
            api.SetProtocol(0);
            string klineInterfaces = api.FtdiList();
            Console.WriteLine("K-line interfaces: " + klineInterfaces);
            serial = klineInterfaces.Split(',')[0];
            id = api.OpenInterface(0x01, serial, 241, 0);
            Console.WriteLine("K-line OpenInterface(01, " + serial + "): " + id + ", " + api.Communication());
            if (id >= 0)
            {
                string request = api.CreateCommand((int)SID.ReadDataByLocalId, id, "05");
                Console.WriteLine("K-line Send " + request + ": " + api.Send(request, SID.Custom));
                while (api.ReplyPending())
                    Thread.Sleep(50);
                PrintReply("K-line", api.ReturnLastReply(true), api.ReturnLastError());
            }
            else
            {
                Console.WriteLine("K-line error: " + api.ReturnLastError());
            }
            api.CloseInterface();
        }

        private static void PrintReply(string link, string reply, ErrorResponse error)
        {
            if (error == ErrorResponse.NoError && reply != "")
                Console.WriteLine(link + " reply: " + reply);
            else
                Console.WriteLine(link + " error: " + error + (reply != "" ? ", reply " + reply : ""));
        }
    }
}
