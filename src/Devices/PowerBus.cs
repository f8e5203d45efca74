/*
 * Sends text commands over a TextPort and pairs each text reply with the oldest pending command.
 * SendCommand enqueues a DeviceResponse before writing, and the receive handler dequeues one per
 * incoming text, stores the text in TxtResponse and raises MessageReceived. Pairing is purely by
 * order, so the first reply goes with the first command still pending, and a failed write clears
 * the whole queue.
 */
using System;
using System.Windows.Forms;
using FTDIport;
using Buffer;
using Logging;
using QualaTo;

namespace Devices
{
    class PowerBus
    {
        public SizeQueue<DeviceResponse> ResponseQueue;
        TextPort OutputPort;
        DeviceResponse CurrentResponse;

        private bool _logging;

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

        public event EventHandler MessageReceived;

        protected virtual void OnMessagereceived(DeviceResponse Response, EventArgs e)
        {
            if (MessageReceived != null)
            {
                MessageReceived(Response, e);
            }
        }

        private Log log = new Log("", false, null, false);

        public PowerBus(TextPort Port)
        {
            ResponseQueue = new SizeQueue<DeviceResponse>(1000);
            OutputPort = Port;

            if (OutputPort != null)
            {
                OutputPort.TextMessageReceived += new EventHandler(OutputPort_TextMessageReceived);
            }
        }

        /// <summary>
        /// A reply that arrives when Dequeue returns false is dropped; every paired reply is marked
        /// MessageOk and passed as both the sender and the event args.
        /// </summary>
        private void OutputPort_TextMessageReceived(object sender, EventArgs e)
        {
            string res = sender as string;

            if (ResponseQueue.Dequeue(out CurrentResponse, 0))
            {

                CurrentResponse.TxtResponse = res;
                if (_logging)
                {
                    log.logging("Power Async receive: req: " + CurrentResponse.TxtRequest + ", res: " + CurrentResponse.TxtResponse);
                }

                CurrentResponse.MessageOk = true;
                OnMessagereceived(CurrentResponse, CurrentResponse);
            }
        }

        /// <summary>
        /// Returns false without queuing when the port is closed. The request is queued before the
        /// write, so a reply arriving during Write finds it. A false result from Write also clears
        /// the queue, which discards any other commands still waiting for replies.
        /// </summary>
        public bool SendCommand(string command, string Parameterid)
        {
            if (OutputPort.IsOpen())
            {
                DeviceResponse response = new DeviceResponse();
                response.ResponseLen = 0;
                response.Function = 0;
                response.ParameterId = Parameterid;
                response.MessageOk = false;
                response.TxtRequest = command;


                ResponseQueue.Enqueue(response);

                if (_logging)
                {
                    log.logging("Power Async request: req: " + response.TxtRequest);
                }

                bool result = false;
                try
                {
                    result = OutputPort.Write(command);
                }
                catch (Exception ex)
                {
                    log.logging(ex.Message);
                    // Nothing was sent and no reply comes for this request, so the queue is emptied
                    // rather than pairing later replies with it.
                    ResponseQueue.Clear();
                    return false;
                }

                if (!result)
                    ResponseQueue.Clear();
                return result;
            }
            else
            {
                return false;
            }
        }
    }
}
