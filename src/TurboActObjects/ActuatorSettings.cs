/*
 * Builds an actuator's settings from a memory image. Given a MemMap whose current range is EEprom,
 * the constructor decodes fixed byte offsets into an identifier string, two byte checksums, hex
 * dumps of five 16-byte rows, addresses with 4-bit lengths, flag bits and two duty-cycle limits.
 * It then calls angleCalculate to derive the angle figures from those limits, C22 and C2D. The
 * flag setters write their bit back into the cached C29 byte, and setting MaxSensorAngle reruns
 * angleCalculate. DigestLastComm separately copies live duty-cycle values out of a communication
 * buffer.
 */
using System;
using System.Collections.Generic;


namespace TurboActObjects
{
    public class ActuatorSettings
    {
        /// <summary>
        /// Set only by the constructor: true when both byte sums match the stored EEPROM bytes 80
        /// and 81.
        /// </summary>
        private bool checksumOK = false;
        public bool ChecksumOK
        {
            get { return checksumOK; }
        }
        private byte statusByte_82;
        private byte statusByte_83;

        /// <summary>
        /// Live values refreshed by DigestLastComm. They are kept apart from the EEPROM limits
        /// DutyCycle3 and DutyCycle5 below.
        /// </summary>
        private ushort dutycycle1;
        private ushort dutycycle2;
        private ushort dutycycle3;
        private ushort pulseLength;
        private ushort minPeriodOnTime;

        /// <summary>
        /// Raw EEPROM bytes kept for angleCalculate and the flag setters: C29 is byte 41, C2E byte
        /// 46, C22 byte 34 and C2D byte 45.
        /// </summary>
        private byte C29;
        private byte C2E;
        private byte C22;
        private byte C2D;

        private byte checksumpart1;
        public byte ChecksumPart1
        {
            get { return checksumpart1; }
        }
        private byte checksumpart2;
        public byte ChecksumPart2
        {
            get { return checksumpart2; }
        }

        /// <summary>
        /// Both are set from the hex text of EEPROM bytes 89 to 92; the constructor splits that
        /// text between them.
        /// </summary>
        private string gnummerVoorloop = "";
        private string gnummer = "";

        public string GnummerVoorloop
        {
            get { return gnummerVoorloop; }
            set { gnummerVoorloop = value; }
        }

        public string Gnummer
        {
            get { return gnummer; }
            set { gnummer = value; }
        }

        private string versie1 = "";
        private string versie2 = "";
        private string versie3 = "";
        
        public string Versie1
        {
            get { return versie1; }
            set { versie1 = value; }
        }
        public string Versie2
        {
            get { return versie2; }
            set { versie2 = value; }
        }
        public string Versie3
        {
            get { return versie3; }
            set { versie3 = value; }
        }

        /// <summary>
        /// Each address/length pair comes from a 16-bit big-endian EEPROM word. The low 4 bits are
        /// the length and the bits above bit 4 are the address.
        /// </summary>
        int baseAddress;
        public int BaseAddress
        {
            get { return baseAddress; }
            set { baseAddress = value; }
        }
        int baseAddressLen;
        public int BaseAddressLen
        {
            get { return baseAddressLen; }
            set { baseAddressLen = value; }
        }
        int requestAddress;
        public int RequestAddress
        {
            get { return requestAddress; }
            set { requestAddress = value; }
        }
        int requestAddressLen;
        public int RequestAddressLen
        {
            get { return requestAddressLen; }
            set { requestAddressLen = value; }
        }
        int dataAddress;
        public int DataAddress
        {
            get { return dataAddress; }
            set { dataAddress = value; }
        }
        int dataAddressLen;
        public int DataAddressLen
        {
            get { return dataAddressLen; }
            set { dataAddressLen = value; }
        }

        /// <summary>
        /// Decoded from C29 and C2E in the constructor. actActuator is not read from EEPROM and
        /// stays false until set.
        /// </summary>
        bool pWMActive;
        bool eePromInhibited;
        bool lowDutyCycleMin;
        bool ciposDutyCycleActive;
        bool realTimeCheckXtal;
        bool canValueLittleEndian;
        bool tempOrDutycycle;
        bool actActuator;
        
        /// <summary>
        /// Derived in angleCalculate as C2D times 8 when actActuator is set, otherwise C2D times
        /// 10; for example, C2D 25 gives 200 or 250.
        /// </summary>
        int intervalTime;
        public int IntervalTime
        {
            get { return intervalTime; }
            set { intervalTime = value; }
        }
  
        public bool RealTimeCheckXtal
        {
            get { return realTimeCheckXtal; }
            set { realTimeCheckXtal = value; }
        }

        public bool CanValueLittleEndian
        {
            get { return canValueLittleEndian; }
            set { canValueLittleEndian = value; }
        }
        public bool TempOrDutycycle
        {
            get { return tempOrDutycycle; }
            set { tempOrDutycycle = value; }
        }
        /// <summary>
        /// A change here reaches IntervalTime only at the next angleCalculate, which runs from the
        /// constructor and from the MaxSensorAngle setter.
        /// </summary>
        public bool ActActuator
        {
            get { return actActuator; }
            set { actActuator = value; }
        }

        public int Dutycycle1
        {
            get { return dutycycle1; }
        }

        public int Dutycycle2
        {
            get { return dutycycle2; }
        }
        public int Dutycycle3
        {
            get { return dutycycle3; }
        }

        public int PulseLength
        {
            get { return pulseLength; }
        }
        public int MinPeriodOnTime
        {
            get { return minPeriodOnTime; }
        }


        /// <summary>
        /// Each holds 32 uppercase hex characters for one 16-byte EEPROM row (rows 0, 2, 3, 5 and
        /// 7). They stay empty unless the constructor decoded an EEPROM range.
        /// </summary>
        string line0 = "";
        string line2 = "";
        string line3 = "";
        string line5 = "";
        string line7 = "";

        public string Line0
        {
            get { return line0; }
        }
        public string Line2
        {
            get { return line2; }
        }
        public string Line3
        {
            get { return line3; }
        }
        public string Line5
        {
            get { return line5; }
        }
        public string Line7
        {
            get { return line7; }
        }


        /// <summary>
        /// Full sensor angle that angleCalculate scales by duty cycle; starts at 120.
        /// </summary>
        double AbsMaxangle = 120;

        /// <summary>
        /// Setting this recomputes the derived angles and IntervalTime from the cached EEPROM
        /// values.
        /// </summary>
        public double MaxSensorAngle
        {
            get { return AbsMaxangle; }
            set
            {
                AbsMaxangle = value;
                angleCalculate();
            }
        }

        
        /// <summary>
        /// Turns the duty-cycle limits, held in tenths of a percent, into angles on a scale of
        /// AbsMaxangle. Worked example with AbsMaxangle 120, Min 100 and Max 900: sensorAngle is
        /// 1.2 and closeAngle is 10 × 1.2 = 12. maxAngle is then 90 × 1.2 = 108, workAngle 108 − 12
        /// = 96 and openAngle 120 − 108 = 12.
        /// </summary>
        private void angleCalculate()
        {
            double openAndCloseDC = 1000 - MaximumDutyCycle;
            double closeAngleDC = MinimumDutyCycle / 10.0;
            double sensorAngle = AbsMaxangle / 100.0;
            closeAngle = closeAngleDC * sensorAngle;
            
            double openAngleDC = openAndCloseDC / 10.0;
            openAngle = openAngleDC * sensorAngle;
              
            workAngle = AbsMaxangle - openAngle - closeAngle;

            // These MaxAngle-based forms of workAngle and openAngle equal the values just computed
            // algebraically, and they are the ones that remain.
            maxAngle = (MaximumDutyCycle / 10.0) * (AbsMaxangle / 100.0);
            workAngle = MaxAngle - closeAngle;
            openAngle = AbsMaxangle - MaxAngle;

            // Maps C22 from 0..255 onto the angle range, counted down from the top. C22 51 with
            // AbsMaxangle 120 gives 120 − 24 = 96; C22 255 gives 0.
            offsetAngle = AbsMaxangle - ((C22 * AbsMaxangle) / 255.0);
            if (actActuator)
            {
                IntervalTime = C2D * 8;
            }
            else
            {
                IntervalTime = C2D * 10;
            }

            // An offset beyond the open and close zones means steering starts at 0 and the surplus
            // goes to realOffset (96 − 24 = 72 in the example). Otherwise the shortfall is turned
            // back into percent by dividing by sensorAngle: offset 0 gives 24 / 1.2 = 20, and
            // realOffset keeps its earlier value.
            if (offsetAngle > (openAngle + closeAngle))
            {
                StartSteering = 0;
                realOffset = offsetAngle - (openAngle + closeAngle);
            }
            else
            {
                
                double halfResult = ((openAngle + closeAngle) - offsetAngle);
                StartSteering = halfResult / sensorAngle;
            }

            
        }

        public bool PWMActive
        {
            get { return pWMActive; }
            set { pWMActive = value;
                    C29 = (byte)(pWMActive ?  (C29 | 8) : (C29 & ~8));  
            }

        }
        public bool EePromInhibited
        {
            get { return eePromInhibited; }
            set {
                    eePromInhibited = value;
                    // Sets bit 128 of the cached C29 when true and clears it when false. The
                    // setter changes only the C29 field.
                    C29 = (byte)(eePromInhibited ? (C29 | 128) : (C29 & ~128));
                }
        }
        public bool LowDutyCycleMin
        {
            get { return lowDutyCycleMin; }
            set { 
                    lowDutyCycleMin = value;
                    // Bit 1 of C29 follows this flag, matching how the constructor reads it.
                    C29 = (byte)(lowDutyCycleMin ? (C29 | 1) : (C29 & ~1));
                }
        }
        public bool CiposDutyCycleActive
        {
            get { return ciposDutyCycleActive; }
            set { 
                    ciposDutyCycleActive = value;
                    C29 = (byte)(ciposDutyCycleActive ? (C29 | 4) : (C29 & ~4));
                }
        }


        /// <summary>
        /// Both limits come from big-endian EEPROM words at offsets 3 and 5, in tenths of a
        /// percent; 250 reads as 25.0 percent.
        /// </summary>
        public ushort MinimumDutyCycle
        {
            get { return DutyCycle3; }
        }

        public ushort MaximumDutyCycle
        {
            get { return DutyCycle5; }
        }

        private ushort DutyCycle3 = 0;
        private ushort DutyCycle5 = 0;

        public double MinDutyCyclePercent
        {
            get
            {
                return MinimumDutyCycle / 10.0;
            }
        }

        public double MaxDutyCyclePercent
        {
            get
            {              
                return MaximumDutyCycle / 10.0;
            }
        }

        /// <summary>
        /// The angle properties have public setters, but angleCalculate overwrites them on its next
        /// run.
        /// </summary>
        double closeAngle = 0;
        public double CloseAngle
        {
            get
            {
                return closeAngle;
            }
            set
            {
                closeAngle = value;
            }
        }

        double maxAngle = 0;
        public double MaxAngle
        {
            get
            {
                return maxAngle;
            }
            set
            {
                maxAngle = value;
            }
        }

        double workAngle = 0;
        public double WorkAngle
        {
            get
            {
                return workAngle;
            }
            set
            {
                workAngle = value;
            }
        }

        double openAngle = 0;
        public double OpenAngle
        {
            get
            {
                return openAngle;
            }
            set
            {
                openAngle = value;
            }
        }

        double offsetAngle = 0;
        public double OffsetAngle
        {
            get
            {
                return offsetAngle;
            }
            set
            {
                offsetAngle = value;
            }
        }

        double startSteering = 0;
        public double StartSteering
        {
            get
            {
                return startSteering;
            }
            set
            {
                startSteering = value;
            }
        }
   

        double realOffset = 0;
        public double RealOffset
        {
            get
            {
                return realOffset;
            }
            set
            {
                realOffset = value;
            }
        }



        /// <summary>
        /// Only an EEprom-range MemMap is decoded. With null or any other range, every field keeps
        /// its default and angleCalculate does not run. Each GetRange call passes the current
        /// Range, so Range stays unchanged. Offsets are relative to that range's buffer, and byte
        /// and word reads past its end yield 0.
        /// </summary>
        public ActuatorSettings(MemMap st1, bool acu = true, bool oem = false)
        {

            if (st1 != null && st1.Range == MemoryMapRange.EEprom)
            {
                // opbouwen datastruktuur uit eeprom

                // pos 89 = 4 bytes voor G nummer
                gnummer = st1.GetRange(st1.Range).readHexString(89, 4);
                    
                // readHexString gives 8 characters for 4 bytes, or an empty string when the buffer
                // is too short, in which case gnummer stays empty. Hex 12345678 splits into
                // GnummerVoorloop 12345x and Gnummer G678.
                if (gnummer.Length ==8)
                {
                    char[] g1 = new char[5];
                    char[] g2 = new char[3];
                    gnummer.CopyTo(0, g1, 0, 5);
                    gnummer.CopyTo(5, g2, 0, 3);
                    string g3 = new string(g1);
                    string g4 = new string(g2);
                    gnummerVoorloop = g3 + "x";
                    gnummer = "G"+g4;
                }

                // With oem set, the first six bytes of rows 3 and 7 (48..53 and 112..117) are left
                // out of the checksums.
                byte OEM_bufferOffset = 0;
                if (oem)
                {                    
                    OEM_bufferOffset = 6;
                }

               
                // checksumpart1 covers bytes 0..14, 32..47 and 48..63; checksumpart2 covers the
                // same spans shifted by 64: 64..78, 96..111 and 112..127. Bytes 15 and 79 are
                // skipped, and the byte += wraps modulo 256.
                for (byte i = 0; i < 15; i++)
                {
                    checksumpart1 += st1.GetRange(st1.Range).ReadByte(i);
                }
                for (byte i = 32; i < 48; i++)
                {
                    checksumpart1 += st1.GetRange(st1.Range).ReadByte(i);
                }
                for (byte i = (byte)(48 + OEM_bufferOffset); i < 64; i++)
                {
                    checksumpart1 += st1.GetRange(st1.Range).ReadByte(i);
                }

                for (byte i = 64; i < 79; i++)
                {
                    checksumpart2 += st1.GetRange(st1.Range).ReadByte(i);
                }
                for (byte i = 96; i < 112; i++)
                {
                    checksumpart2 += st1.GetRange(st1.Range).ReadByte(i);
                }
                for (byte i = (byte)(112 + OEM_bufferOffset); i < 128; i++)
                {
                    checksumpart2 += st1.GetRange(st1.Range).ReadByte(i);
                }

                // Row 5 (bytes 80..95) includes the two stored checksum bytes.
                for (byte i = 0; i < 16; i++)
                {
                    line0 += String.Format("{0:X2}", st1.GetRange(st1.Range).ReadByte(i));                    
                }
                
                
                for (byte i = 32; i < 48; i++)
                {
                    line2 += String.Format("{0:X2}", st1.GetRange(st1.Range).ReadByte(i));
                }
                for (byte i = 48; i < 64; i++)
                {
                    line3 += String.Format("{0:X2}", st1.GetRange(st1.Range).ReadByte(i));
                }
                for (byte i = 80; i < 96; i++)
                {
                    line5 += String.Format("{0:X2}", st1.GetRange(st1.Range).ReadByte(i));
                }                
                for (byte i = 112; i < 128; i++)
                {
                    line7 += String.Format("{0:X2}", st1.GetRange(st1.Range).ReadByte(i));
                }

                checksumOK = (checksumpart1 == st1.GetRange(st1.Range).ReadByte(80) && checksumpart2 == st1.GetRange(st1.Range).ReadByte(81));

                

                byte byte9 = st1.GetRange(st1.Range).ReadByte(9);
                byte byte10 = st1.GetRange(st1.Range).ReadByte(10);
                int a, b;

                // The base address is the top 11 bits of the word at bytes 9 and 10, and its
                // length is the low 4 bits. Bytes 0x12 and 0x48 give address 0x92 (146) and length
                // 8.
                a = byte9 << 8 | byte10;
                b = a >> 5;

                baseAddress = b;
                baseAddressLen = (int)(byte10 & 15);


                ushort byte36 = st1.GetRange(st1.Range).ReadInt(36);

                


                requestAddressLen = (int)(byte36 & 15);
                // Same layout as the base address, taken from the word at bytes 36 and 37 (and 39
                // and 40 for the data address). The mask does not change the result of the shift
                // by 5.
                requestAddress = (int)((byte36 & 65520) >> 5);

                ushort byte39 = st1.GetRange(st1.Range).ReadInt(39);

                dataAddressLen = (int)(byte39 & 15);
                dataAddress = (int)((byte39 & 65520) >> 5);


                C2E = st1.GetRange(st1.Range).ReadByte(46);

                realTimeCheckXtal = ((C2E & 128) == 128 ? true : false);
                canValueLittleEndian = ((C2E & 16) == 16 ? true : false);
                tempOrDutycycle = ((C2E & 4) == 4 ? true : false);


                C29 = st1.GetRange(st1.Range).ReadByte(41);
               
                lowDutyCycleMin = (C29 & 1) == 1;
                // Inverted relative to the other flags: a set bit 8 means PWM inactive.
                pWMActive = !((C29 & 8) == 8);
                eePromInhibited = (((C29 & 128) == 128) ? true : false);
                ciposDutyCycleActive = (((C29 & 4) == 4) ? true : false);
                

                DutyCycle3 = st1.GetRange(st1.Range).ReadInt(3);

                DutyCycle5 = st1.GetRange(st1.Range).ReadInt(5);

                C22 = st1.GetRange(st1.Range).ReadByte(34);

                C2D = st1.GetRange(st1.Range).ReadByte(45);

                // Runs last because it needs DutyCycle3, DutyCycle5, C22 and C2D, all read just
                // above.
                angleCalculate();




             }
        }

        /// <summary>
        /// Offsets 15 to 26 are relative to comm's buffer, and the words are big-endian; anything
        /// past the end reads as 0. Nothing here reruns angleCalculate.
        /// </summary>
        public void DigestLastComm(MemRange comm)
        {
            statusByte_82 = comm.ReadByte(15);
            statusByte_83 = comm.ReadByte(16);
            dutycycle1 = comm.ReadInt(17);
            dutycycle2 = comm.ReadInt(19);
            dutycycle3 = comm.ReadInt(21);
            pulseLength = comm.ReadInt(23);
            minPeriodOnTime = comm.ReadInt(25);
        }

    }
}
