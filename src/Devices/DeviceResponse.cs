/*
 * Holds one request/response exchange with a device together with the measured value it produced,
 * and lets listeners be told when the exchange is done. Setting dblValue keeps the previous value,
 * so ValueChanged can report whether the latest reading differs, and its first call on a new
 * instance returns true. The two CheckSync methods compare the leading bytes of Request and
 * Response to match a reply to its request. SendResponse raises ResponseReceived with the instance
 * as sender. DeviceResponseList keeps these objects and looks one up by channel and port type.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace Devices
{
    public class DeviceResponse : EventArgs
    {
        public double tolerance;
        /// <summary>
        /// oldValue is the value held before the latest dblValue assignment; ValueChanged compares
        /// against it.
        /// </summary>
        private double _value, oldValue;
        private bool responseHandled;
        private bool error;
        private int state;
        private int command;
        private double maxValue;
        private double minValue;
        private double avarage;
        private double lastTimerValue;
        /// <summary>
        /// Makes the first ValueChanged call return true even when the value has not changed; that
        /// call clears it.
        /// </summary>
        private bool init = true;
        public int Channel { get; set; }
        public int LjPortType { get; set; }
        public double dblValue
        {
            get { return _value; }
            // Example: with a value of 3, setting 5 gives oldValue 3 and _value 5, so ValueChanged
            // is true; setting 5 again gives oldValue 5, so it is false.
            set { oldValue = _value; _value = value; }
        }
        public int State
        {
            get { return state; }
            set { state = value; }
        }
        public int Command
        {
            get { return command; }
            set { command = value; }
        }
        public double MaxValue
        {
            get { return maxValue; }
            set { maxValue = value; }
        }
        public double MinValue
        {
            get { return minValue; }
            set { minValue = value; }
        }
        public double Avarage
        {
            get { return avarage; }
            set { avarage = value; }
        }
        public int Function { get; set; }
        public byte[] ExpectedStart { get; set; }
        public byte[] ExpectedResponse { get; set; }
        public byte[] ReceivedResponse { get; set; }
        /// <summary>
        /// A fixed 255-byte array is allocated per instance; the property exposes this same array,
        /// so callers can write into its contents but cannot replace it.
        /// </summary>
        byte[] rawBuffer = new byte[255];
        public byte[] RawBuffer { get { return rawBuffer; } }
        public byte[] Request { get; set; }
        public byte[] Response { get; set; }
        public String TxtRequest { get; set; }
        public String TxtResponse { get; set; }
        public int ResponseLen { get; set; }
        public string ParameterId { get; set; }
        public bool ResponseHandled
        {
            get { return responseHandled; }
            set { responseHandled = value; }
        }
        public bool MessageOk { get; set; }
        public byte[] PayLoad { get; set; }
        public double LastTimerValue
        {
            get { return lastTimerValue; }
            set { lastTimerValue = value; }
        }

        public event EventHandler ResponseReceived;
        protected virtual void OnResponseReceived(DeviceResponse message, EventArgs e)
        {
            // The event is null when nothing has subscribed, so it is only raised if at least one
            // handler exists.
            if (ResponseReceived != null)
            {
                ResponseReceived(message, e);
            }
        }
        public bool Error
        {
            get { return error; }
            set { error = value; }
        }
        public string ErrorMessage { get; set; }

        public DeviceResponse() { }
        
        /// <summary>
        /// Both fields start equal, so only the init flag makes the first ValueChanged call true.
        /// </summary>
        public DeviceResponse(double val)
        {
            _value = val;
            oldValue = val;
        }

        /// <summary>
        /// The result is not reset by reading it: after one change it stays true on every call
        /// until dblValue is set again to the same value.
        /// </summary>
        public bool ValueChanged()
        {
            bool res = (_value != oldValue) || init;
            init = false;
            return res;
        }

        /// <summary>
        /// Returns "" for null or empty input; otherwise each byte becomes two upper-case hex
        /// digits and a space, e.g. {10, 255} gives "0A FF " with a trailing space.
        /// </summary>
        string ByteArrayToHexString(byte[] data)
        {
            if ((data != null)&& data.Length > 0)
            {
                StringBuilder sb = new StringBuilder(data.Length);

                foreach (byte MyByte in data)
                {
                    sb.Append(Convert.ToString(MyByte, 16).PadLeft(2, '0').PadRight(3, ' '));
                }
                return sb.ToString().ToUpper();
            }
            else
                return "";
        }
        /// <summary>
        /// Matches only the first two bytes, and both arrays need at least two bytes; a null
        /// Request or Response throws because Length is read.
        /// </summary>
        public bool ModbusCheckSync()
        {
            return (Request.Length > 1 && Response.Length > 1 &&
                   ((Request[0] == Response[0]) && (Request[1] == Response[1])));
        }
        /// <summary>
        /// Same idea as ModbusCheckSync, but only the first byte has to match.
        /// </summary>
        public bool GasklepCheckSync()
        {
            return (Request.Length > 0 && Response.Length > 0 && Request[0]== Response[0]);
        }
        public string ShowResponse()
        {
            return ByteArrayToHexString(Response);
        }
        public string ShowReceivedResponse()
        {
            return ByteArrayToHexString(ReceivedResponse);
        }
        public string ShowRequest()
        {
            return ByteArrayToHexString(Request);
        }
        public void SendResponse()
        {
            OnResponseReceived(this, EventArgs.Empty);
        }
    }

    public class DeviceResponseList
    {
        /// <summary>
        /// Returns the internal list itself, so items added through it are seen by
        /// DeviceResponseCount and FindIOResponse.
        /// </summary>
        public List<DeviceResponse> deviceResponseList { get { return LocalDeviceResponseList; } }
        List<DeviceResponse> LocalDeviceResponseList = new List<DeviceResponse>();
        public int DeviceResponseCount
        {
            get { return LocalDeviceResponseList.Count; }
        }

        /// <summary>
        /// p1 is matched against Channel and p2 against LjPortType; returns the first match, or
        /// null when none exists.
        /// </summary>
        public DeviceResponse FindIOResponse(int p1, int p2)
        {
            return LocalDeviceResponseList.Find(cb => (cb.Channel == p1) && (cb.LjPortType == p2));
        }
    }
   
}
