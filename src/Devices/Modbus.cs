/*
 * Builds and sends Modbus RTU frames for function codes 3, 6 and 16 over a HexPort, and parses the
 * replies that come back. The send methods fill a byte array, BuildMessage writes the header and
 * appends the CRC from GetCRC, and SendModbusFunction writes the array to the port. Incoming bytes
 * collect in ReceiveBuffer, where the receive handler looks for a read reply or a write echo from
 * address 1, checks the CRC, and raises MessageReceived only for a valid read reply. LastValue
 * turns a stored raw value into rpm using MaxRpm and MaxRpmValue.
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
    class Modbus
    {
        private Log log = new Log("", false, null, false);

        /// <summary>
        /// The number of data bytes expected in a function 3 reply; it is the third header byte
        /// matched on receive, and it sets the frame length to 5 plus this value, which is 7 bytes
        /// for the default of 2.
        /// </summary>
        public byte ReceiveMessageNumberofbytes = 2;
        /// <summary>
        /// MaxRpmValue is the raw full scale and MaxRpm the rpm full scale used by getLastValue.
        /// </summary>
        private int MaxRpmValue = 8192;
        public int MaxRpm = 2500;

        private CircularBuffer ReceiveBuffer = new CircularBuffer(128);

        HexPort OutputPort;

        private bool _logging;
        private short _LastValue;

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

        /// <summary>
        /// The getter returns the scaled value rather than the stored raw one, so reading it back
        /// after a set gives a different number.
        /// </summary>
        public short LastValue
        {
            get
            {
                return getLastValue();
            }
            set
            {
                _LastValue = value;
            }
        }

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

        public void ResetBuffer()
        {
            ReceiveBuffer.Reset();
        }


        public event EventHandler MessageReceived;

        protected virtual void OnMessagereceived(DeviceResponse Response, EventArgs e)
        {
            if (MessageReceived != null)
            {
                MessageReceived(Response, e);
            }
        }


        /// <summary>
        /// Integer scaling: raw 4096 gives 4096 * 2500 / 8192 = 1250. The product is computed in
        /// int, so even 32767 gives 81,917,500 before the division without overflow, and the
        /// quotient is truncated.
        /// </summary>
        private short getLastValue()
        {
            return (short)(_LastValue * MaxRpm / MaxRpmValue);
        }


        public Modbus(HexPort Port)
        {
            OutputPort = Port;

            if (OutputPort != null)
            {
                OutputPort.HexMessageReceived += new EventHandler(OutputPort_HexMessageReceived);
            }
        }

        /// <summary>
        /// Nothing is parsed until more than three bytes are buffered. A read reply and a write
        /// echo can both be taken in the same call, with the read reply first.
        /// </summary>
        private void OutputPort_HexMessageReceived(object sender, EventArgs e)
        {
            byte[] res = sender as byte[];
            ReceiveBuffer.Write(res);

            if (ReceiveBuffer.Count > 3)
            {
                if (_logging)
                {
                    byte[] pr = ReceiveBuffer.Read(ReceiveBuffer.Count, true);
                    log.logging("Modbus Current buffer: " + ByteArrayToHexString(pr));
                }

                int indexSet = -1;
                int indexGet = -1;

                // Read replies are recognised by address 1, function 3 and the expected byte
                // count. Write echoes are recognised by address 1, function 6 and a first register
                // byte of 0x02, which both 682 (0x02AA) and 683 (0x02AB) have.
                byte[] MsgGetOK = new byte[3] { (byte)0x01, (byte)0x03, this.ReceiveMessageNumberofbytes };
                byte[] MsgSetOK = new byte[3] { (byte)0x01, (byte)0x06, (byte)0x02 };

                // The whole frame must be buffered past the match before anything is consumed, so
                // a partial frame waits for the next chunk.
                if ((indexGet = ReceiveBuffer.IndexOf(MsgGetOK)) > -1 && ReceiveBuffer.Count - indexGet >= 5 + this.ReceiveMessageNumberofbytes)
                {
                    byte[] prSet;
                    prSet = ReceiveBuffer.Read(indexGet, false);
                    if (_logging && prSet.Length > 0 && indexGet > -1)
                    {
                        log.logging("Modbus rejected received data:" + ByteArrayToHexString(prSet));
                    }

                    DeviceResponse Response = new DeviceResponse();
                    // Three header bytes, the data bytes and two CRC bytes.
                    Response.Response = ReceiveBuffer.Read(5 + this.ReceiveMessageNumberofbytes, false);
                    Response.ResponseLen = 0;
                    Response.Function = 3;
                    Response.ParameterId = "MOTORRPMIN";

                    // A read reply that fails the CRC has already been consumed, and it is dropped
                    // without an event or a log entry.
                    Response.MessageOk = CheckResponse(Response.Response);

                    if (Response.MessageOk)
                    {
                        if (_logging)
                        {
                            log.logging("Modbus: " + Response.ParameterId + " Message received OK.");
                        }
                        // The DeviceResponse is passed as both the sender and the event args.
                        OnMessagereceived(Response, Response);
                    }
                }


                // A write echo is 8 bytes: address, function, two register bytes, two value bytes
                // and two CRC bytes.
                if ((indexSet = ReceiveBuffer.IndexOf(MsgSetOK)) > -1 && ReceiveBuffer.Count - indexSet >= 8)
                {
                    ReceiveBuffer.Read(indexSet, false);

                    DeviceResponse response = new DeviceResponse();
                    response.Response = ReceiveBuffer.Read(8, false);
                    response.ResponseLen = 0;
                    response.Function = 6;
                    // The register is bytes 2 and 3 in big-endian order. For 682, byte 5 tells
                    // start (31) from stop (30), and any other value leaves ParameterId unset.
                    short register = (short)(response.Response[2]<<8);

                    switch ((short)(register+response.Response[3]))
                    {
                        case 682:
                            if (response.Response[5] == 31)
                            {
                                response.ParameterId = "MOTORSTART";
                            }
                            if (response.Response[5] == 30)
                            {
                                response.ParameterId = "MOTORSTOP";
                            }
                            break;
                        case 683:
                            response.ParameterId = "MOTORRPM";
                            break;

                    }

                    // Write echoes raise no event; a bad CRC is logged even when logging is off.
                    response.MessageOk = CheckResponse(response.Response);

                    if (!response.MessageOk)
                    {
                        log.logging("Modbus: " + response.ParameterId + " Message received not OK!");
                    }
                }
            }
        }


        /// <summary>
        /// Modbus CRC-16: it starts at 0xFFFF and shifts each byte through the reflected polynomial
        /// 0xA001, covering every byte except the last two, which are the slots for the CRC. The
        /// low byte goes to CRC[0] and the high byte to CRC[1], the order Modbus sends them in; for
        /// an 8-byte request the CRC covers bytes 0 to 5.
        /// </summary>
        private void GetCRC(byte[] message, ref byte[] CRC)
        {
            //Function expects a modbus message of any length as well as a 2 byte CRC array in which to 
            //return the CRC values:
            ushort CRCFull = 0xFFFF;
            byte CRCHigh = 0xFF, CRCLow = 0xFF;

            for (int i = 0; i < (message.Length) - 2; i++)
            {
                CRCFull = (ushort)(CRCFull ^ message[i]);

                for (int j = 0; j < 8; j++)
                {
                    ushort CRCLSB = (ushort)(CRCFull & 0x0001);
                    CRCFull = (ushort)((CRCFull >> 1) & 0x7FFF);

                    if (CRCLSB == 1)
                        CRCFull = (ushort)(CRCFull ^ 0xA001);
                }
            }
            CRC[1] = CRCHigh = (byte)((CRCFull >> 8) & 0xFF);
            CRC[0] = CRCLow = (byte)(CRCFull & 0xFF);
        }

        /// <summary>
        /// Fills a reply frame: address, function, byte count, the values as big-endian pairs, then
        /// the CRC in the last two bytes. An array shorter than ByteCount + 5 is left untouched.
        /// The CRC covers all but the last two bytes, so with exactly ByteCount + 5 bytes it
        /// follows the data directly. If values holds fewer than ByteCount / 2 entries, the data
        /// bytes keep what they held.
        /// </summary>
        public void BuildAnswer(byte address, byte type, byte ByteCount, ref byte[] message, short[] values)
        {
            byte[] CRC = new byte[2];
            if (message.Length >= ByteCount + 5)
            {
                message[0] = address;   //Slave address
                message[1] = type;      //Function code - 1 is read discrete outputs.
                message[2] = ByteCount; //Byte counter:  tells device how many data bytes follow this byte, not including CRC
                if (values.Length >= ByteCount/2)
                {
                    for (int i = 0; i < ByteCount / 2; i++)
                    {
                        message[(2 * i) + 3] = (byte)(values[i] >> 8);
                        message[(2 * i) + 4] = (byte)(values[i]);
                    }
                }
                GetCRC(message, ref CRC);
                message[message.Length - 2] = CRC[0];
                message[message.Length - 1] = CRC[1];
            }
        }


        /// <summary>
        /// Writes the six header bytes, start and count each big-endian, and then the CRC in the
        /// last two bytes. Any bytes between index 6 and the CRC must be filled before the call,
        /// because the CRC covers them.
        /// </summary>
        public void BuildMessage(byte address, byte type, UInt16 start, UInt16 registers, ref byte[] message)
        {
            byte[] CRC = new byte[2];

          message[0] = address;
          message[1] = type;
          message[2] = (byte)(start >> 8);
          message[3] = (byte)start;
          message[4] = (byte)(registers >> 8);
          message[5] = (byte)registers;

          GetCRC(message, ref CRC);

          message[message.Length - 2] = CRC[0];
          message[message.Length - 1] = CRC[1];
          
        }

        /// <summary>
        /// Recomputes the CRC over all but the last two bytes and compares it with those two bytes,
        /// low byte first.
        /// </summary>
        private bool CheckResponse(byte[] response)
        {
          bool res = false;
          byte[] CRC = new byte[2];
          GetCRC(response, ref CRC);
          if (CRC[0] == response[response.Length-2] && CRC[1] == response[response.Length - 1])
          {
            res = true;
          }
          return res;
        }

        /// <summary>
        /// Returns the port's Write result; a throwing write is logged when logging is on and
        /// rethrown as a new Exception that carries the original message text.
        /// </summary>
        private bool SendModbusFunction(byte[] message)
        {
            try
            {
                return OutputPort.Write(message);
            }
            catch (Exception ex)
            {
                // Something went wrong with the port..... inform the caller if possible.
                if (_logging)
                {
                    log.logging("Modbus: Error in write event: " + ex.Message);
                }

                throw new Exception("Modbus: Error in write event: " + ex.Message);
            }
        }

        /// <summary>
        /// Dispatches on the function code; 0x10 is sent with a register count of 1 whatever
        /// registers holds, and any other code returns false without sending.
        /// </summary>
        public bool SendModbusFc(int ModbusFunction, byte address, UInt16 start, UInt16 registers, string Parameterid, short[] values = null)
        {
            switch (ModbusFunction)
            {
                case 0x03:
                    return SendFc3(address, start, registers, Parameterid);
                case 0x06:
                    return SendFc6(address, start, registers, Parameterid);
                case 0x10:
                    return SendFc16(address, start, 1, Parameterid, values);
            }
            return false;
        }

        public bool SendFc16(byte address, UInt16 start, UInt16 registers, string Parameterid, short[] values)
        {
            // The frame is 9 + 2 * registers bytes: 6 header bytes, the byte count, 2 bytes per
            // register and 2 CRC bytes, so one register gives 11. The data is written before
            // BuildMessage so that the CRC includes it, and values must hold at least registers
            // entries.
            byte[] message = new byte[9 + (2 * registers)];
            message[6] = (byte)(registers*2);
            for (int i = 0; i < registers; i++)
            {
                message[7 + (2*i)] = (byte)(values[i] >> 8);
                message[8 + (2 * i)] = (byte)(values[i]);
            }
            BuildMessage(address, 0x10, start, registers, ref message);
            return SendModbusFunction(message);
        }

        public bool SendFc6(byte address, UInt16 start, UInt16 registers, string Parameterid)
        {
            byte[] message = new byte[8];
            // In a function 6 frame the last two header bytes carry the value to write, so
            // registers here is that value.
            BuildMessage(address, 0x06, start, registers, ref message);
            return SendModbusFunction(message);
        }

        public bool SendFc3(byte address, UInt16 start, UInt16 registers, string Parameterid)
        {
          byte[] message = new byte[8];
          BuildMessage(address, 0x03, start, registers, ref message);

          return SendModbusFunction(message);
        }

    }
}
