// Stand-in for a turbo actuator, a device on the CAN bus: a node of the FTDI stand-in's virtual
// CAN bus (FTD2XX_NET.cs), listed in FTD2XX_DEVICES as "serial:ACTUATOR", e.g. ACT00001:ACTUATOR.
// It is no FTDI device: nothing lists or opens it. While it is listed it takes every frame on the
// bus (so frames are acknowledged) and answers with standard frames:
// * Memory reads and writes in the format of TurboActuatorDiagnose (its protocol region), on its
//   base id and on the alternate base id 1000, replies on that id + 1:
//   read [0x01, 0, addrHi, addrLo, n] -> [addrHi, addrLo, d0 .. dn-1]; write [0x02, 0, addrHi,
//   addrLo, d] -> echo. Space 0 is the 128-byte EEPROM image, loaded at the first use from
//   ActuatorEeprom.txt beside this file (8 lines of 16 bytes in hex) and changed only by the
//   writes, for the process's life.
// * Message 60 (id 0x060: [x, freqHi, freqLo, duty %, on]) and the DUTYCYCLE record on its request
//   id (duty % in byte 0). After each, while the PWM is on, it sends its position on its data id
//   in the layout of the TELBEVO records: angle in 0.1 degrees in bytes 0-1 (TURBOANGLE),
//   temperature + 40 in byte 2 (TEMP), duty cycle in 0.1 % in bytes 3-4 (EXTRADC), least
//   significant byte first. The duty cycle is that of message 60 while the image's PWM flag is
//   active (bit 3 of byte 41 clear), else that of the DUTYCYCLE record; the angle is that duty
//   cycle, held between the image's duty-cycle limits (bytes 3-4 and 5-6, 0.1 %), on the sensor's
//   120 degrees (so the limits give the close angle and the maximum angle).
// Ids, limits and flags are read from the image as ActuatorSettings decodes them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace FTD2XX_NET
{
    /// <summary>
    /// One actuator on the virtual CAN bus. Called under the bus lock of FTDI.
    /// </summary>
    internal class Actuator
    {
        public const string Kind = "ACTUATOR";
        private const int AlternateBaseId = 1000;
        private const int Mess60Id = 0x060;
        private const int SensorAngle = 120;
        private const int Temperature = 25;

        private static readonly Dictionary<string, Actuator> actuators = new Dictionary<string, Actuator>();

        private readonly byte[] eeprom;
        private bool pwmOn;
        private int pwmDuty;
        private int canDuty;

        private Actuator()
        {
            string file = Path.Combine(Path.GetDirectoryName(typeof(Actuator).Assembly.Location), "ActuatorEeprom.txt");
            string hex = string.Concat(File.ReadAllLines(file).Select(l => l.Trim()));
            eeprom = Enumerable.Range(0, 128).Select(i => byte.Parse(hex.Substring(2 * i, 2), NumberStyles.HexNumber)).ToArray();
        }

        /// <summary>
        /// The actuator with this serial number, the same one for the process's life.
        /// </summary>
        public static Actuator Get(string serial)
        {
            Actuator actuator;
            if (!actuators.TryGetValue(serial, out actuator))
            {
                actuator = new Actuator();
                actuators.Add(serial, actuator);
            }
            return actuator;
        }

        /// <summary>
        /// The 11-bit id of the id word at offset (id in the top 11 bits, length in the low 4).
        /// </summary>
        private int Id(int offset)
        {
            return Word(offset) >> 5;
        }

        private int Word(int offset)
        {
            return eeprom[offset] << 8 | eeprom[offset + 1];
        }

        /// <summary>
        /// Takes a frame line as the adapter sends it ("tiiildd.." or "Tiiiiiiiildd..") and returns
        /// the frame lines it answers with.
        /// </summary>
        public List<string> Take(string line)
        {
            List<string> answers = new List<string>();
            if (line[0] != 't')
                return answers;
            int id = int.Parse(line.Substring(1, 3), NumberStyles.HexNumber);
            byte[] d = Enumerable.Range(0, line[4] - '0').Select(i => byte.Parse(line.Substring(5 + 2 * i, 2), NumberStyles.HexNumber)).ToArray();

            if ((id == AlternateBaseId || id == Id(9)) && d.Length == 5 && d[1] == 0)
            {
                int address = d[2] << 8 | d[3];
                if (d[0] == 0x01 && d[4] >= 1 && d[4] <= 6 && address + d[4] <= eeprom.Length)
                    answers.Add(Frame(id + 1, new byte[] { d[2], d[3] }.Concat(eeprom.Skip(address).Take(d[4]))));
                else if (d[0] == 0x02 && address < eeprom.Length)
                {
                    eeprom[address] = d[4];
                    answers.Add(Frame(id + 1, d));
                }
            }
            else if (id == Mess60Id && d.Length == 5)
            {
                pwmDuty = d[3];
                pwmOn = d[4] != 0;
                if (pwmOn)
                    answers.Add(Position());
            }
            else if (id == Id(36) && d.Length > 0)
            {
                canDuty = d[0];
                if (pwmOn)
                    answers.Add(Position());
            }
            return answers;
        }

        private string Position()
        {
            int duty = ((eeprom[41] & 8) == 0 ? pwmDuty : canDuty) * 10;
            int angle = Math.Max(Word(3), Math.Min(Word(5), duty)) * SensorAngle / 100;
            return Frame(Id(39), new byte[] { (byte)angle, (byte)(angle >> 8), Temperature + 40, (byte)duty, (byte)(duty >> 8), 0, 0, 0 });
        }

        private static string Frame(int id, IEnumerable<byte> data)
        {
            byte[] bytes = data.ToArray();
            return "t" + id.ToString("X3") + bytes.Length + string.Concat(bytes.Select(b => b.ToString("X2")));
        }
    }
}
