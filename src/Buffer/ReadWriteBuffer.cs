using System;
using System.Collections.Generic;
using System.Text;

namespace Buffer
{
    /// <summary>
    /// Byte buffer of fixed capacity for one diagnostic reply: writes append after the bytes held,
    /// reads copy out without removing. A write that does not fit throws and leaves the buffer as
    /// it was; Reset empties it.
    /// </summary>
    public class ReadWriteBuffer
    {
        private readonly byte[] buffer;
        private int count = 0;

        public ReadWriteBuffer(int capacity)
        {
            buffer = new byte[capacity];
        }

        public int Count
        {
            get { return count; }
        }

        public byte this[int index]
        {
            get
            {
                if (index < 0 || index >= count) throw new IndexOutOfRangeException("ReadWriteBuffer index " + index + " outside " + count + " bytes.");
                return buffer[index];
            }
        }

        public void Write(byte[] data)
        {
            WriteOffset(data, 0);
        }

        /// <summary>
        /// Appends data from index offset on, so { 0x01, 0xAA, 0xBB } with offset 1 appends AA BB.
        /// </summary>
        public void WriteOffset(byte[] data, int offset)
        {
            int length = data.Length - offset;
            if (count + length > buffer.Length)
            {
                throw new InvalidOperationException("Buffer overflow: " + (count + length) + " bytes in a buffer of " + buffer.Length + ".");
            }
            Array.Copy(data, offset, buffer, count, length);
            count += length;
        }

        /// <summary>
        /// Overwrites length bytes from position offset with the first length bytes of data. Bytes
        /// written past Count are taken into the buffer.
        /// </summary>
        public void ReplaceOffset(byte[] data, int length, int offset)
        {
            if (offset + length > buffer.Length)
            {
                throw new InvalidOperationException("Buffer overflow: " + (offset + length) + " bytes in a buffer of " + buffer.Length + ".");
            }
            Array.Copy(data, 0, buffer, offset, length);
            count = Math.Max(count, offset + length);
        }

        /// <summary>
        /// Returns a copy of count bytes from position offset; the bytes stay in the buffer.
        /// </summary>
        public byte[] Read(int offset, int count)
        {
            if (offset < 0 || count < 0 || offset + count > this.count)
            {
                throw new ArgumentOutOfRangeException("count", "Read of " + count + " bytes at " + offset + " outside " + this.count + " bytes.");
            }
            byte[] result = new byte[count];
            Array.Copy(buffer, offset, result, 0, count);
            return result;
        }

        public void Reset()
        {
            count = 0;
        }

        /// <summary>
        /// Two hex digits and a space per byte, so 0A FF gives "0A FF ".
        /// </summary>
        public string ToHexString()
        {
            StringBuilder sb = new StringBuilder(count * 3);
            for (int i = 0; i < count; i++)
            {
                sb.Append(buffer[i].ToString("X2")).Append(' ');
            }
            return sb.ToString();
        }

        /// <summary>
        /// Every byte as the character of that code, control bytes included.
        /// </summary>
        public string ToAscii()
        {
            StringBuilder sb = new StringBuilder(count);
            for (int i = 0; i < count; i++)
            {
                sb.Append((char)buffer[i]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Only the printable ASCII characters (0x20 to 0x7E); an end byte 0x03 or a checksum is
        /// left out.
        /// </summary>
        public string GetAsciiString()
        {
            StringBuilder sb = new StringBuilder(count);
            for (int i = 0; i < count; i++)
            {
                if (buffer[i] >= 0x20 && buffer[i] <= 0x7E)
                {
                    sb.Append((char)buffer[i]);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// KWP2000 DTC records of 3 bytes (code high, code low, status) from position 0, as SAE
        /// codes joined by commas: 02 34 xx gives "P0234", 0x4123 gives "C0123". A trailing part
        /// record (checksum) is ignored.
        /// </summary>
        public string GetDtcErrorString()
        {
            List<string> codes = new List<string>();
            for (int i = 0; i + 3 <= count; i += 3)
            {
                int code = (buffer[i] << 8) | buffer[i + 1];
                codes.Add("PCBU"[code >> 14] + (code & 0x3FFF).ToString("X4"));
            }
            return string.Join(",", codes.ToArray());
        }

        /// <summary>
        /// Error reply still holding its response id and number of codes: the 3-byte records after
        /// those two bytes, as decimal codes joined by commas, for example "532,1025".
        /// </summary>
        public string GetErrorString()
        {
            return GetCodes(2);
        }

        /// <summary>
        /// K-line error records of 3 bytes (code high, code low, status) from position 0, as
        /// decimal codes joined by commas. Code 0xFFFF is KW1281's "no errors" record and is left
        /// out; a trailing part record (end byte, checksum) is ignored.
        /// </summary>
        public string GetKlineErrorString()
        {
            return GetCodes(0);
        }

        private string GetCodes(int start)
        {
            List<string> codes = new List<string>();
            for (int i = start; i + 3 <= count; i += 3)
            {
                int code = (buffer[i] << 8) | buffer[i + 1];
                if (code != 0xFFFF)
                {
                    codes.Add(code.ToString());
                }
            }
            return string.Join(",", codes.ToArray());
        }
    }
}
