/*
 * Models a memory image as named byte ranges. MemMap holds one MemRange per region and selects one
 * through GetRange, which also records the choice as the current Range; GetCurrentRange then
 * returns that region again. Each MemRange owns a buffer covering addresses Van through Tot
 * inclusive. It offers reads by buffer offset, plus reads and writes by absolute address.
 * MemoryChangeList records byte values per address and keeps one entry per address when filled
 * through Add.
 */
using System;
using System.Collections.Generic;

namespace TurboActObjects
{
    public class MemMap
    {
        /// <summary>
        /// Starts as None, so GetCurrentRange returns null until Range is set or GetRange is
        /// called.
        /// </summary>
        private MemoryMapRange range = MemoryMapRange.None;
        private MemRange eeprom = null;
        private MemRange eepromLine0 = null;
        private MemRange eepromLine2 = null;
        private MemRange eepromLine3 = null;
        private MemRange eepromLine4 = null;
        private MemRange eepromLine5 = null;
        private MemRange eepromLine6 = null;
        private MemRange eepromLine7 = null;
        private MemRange ram = null;
        private MemRange table = null;
        private MemRange code = null;
        private MemRange data = null;
        private MemRange stack = null;
        private MemRange vectors = null;
        private MemRange gnumber = null;

        public MemoryMapRange Range
        {
            get { return range; }
            set { range = value; }
        }


        public MemRange EepromRange
        {
            get { return eeprom; }
            set { eeprom = value; }
        }

        public MemRange EepromLine0
        {
            get { return eepromLine0; }
            set { eepromLine0 = value; }
        }
   
        public MemRange EepromLine2
        {
            get { return eepromLine2; }
            set { eepromLine2 = value; }
        }

        public MemRange EepromLine3
        {
            get { return eepromLine3; }
            set { eepromLine3 = value; }
        }

        public MemRange EepromLine4
        {
            get { return eepromLine4; }
            set { eepromLine4 = value; }
        }

        public MemRange EepromLine5
        {
            get { return eepromLine5; }
            set { eepromLine5 = value; }
        }

        public MemRange EepromLine6
        {
            get { return eepromLine6; }
            set { eepromLine6 = value; }
        }

        public MemRange EepromLine7
        {
            get { return eepromLine7; }
            set { eepromLine7 = value; }
        }

        public MemRange RamRange
        {
            get { return ram; }
            set { ram = value; }
        }

        public MemRange TableRange
        {
            get { return table; }
            set { table = value; }
        }

        public MemRange CodeRange
        {
            get { return code; }
            set { code = value; }
        }

        public MemRange DataRange
        {
            get { return data; }
            set { data = value; }
        }

        public MemRange StackRange
        {
            get { return stack; }
            set { stack = value; }
        }

        public MemRange VectorRange
        {
            get { return vectors; }
            set { vectors = value; }
        }

        public MemRange GnumberRange
        {
            get { return gnumber; }
            set { gnumber = value; }
        }

        public MemRange GetCurrentRange()
        {
            if (range != MemoryMapRange.None)
            {
                return GetRange(range);
            }
            return null;
        }

        /// <summary>
        /// Also stores memRange as the current Range, even when the matching property is null or
        /// the value falls to default. A plain lookup therefore moves the current range too.
        /// </summary>
        public MemRange GetRange(MemoryMapRange memRange)
        {
            range = memRange;
            switch (memRange)
            {
                case MemoryMapRange.EEprom: return EepromRange;
                case MemoryMapRange.Line0: return EepromLine0;
                case MemoryMapRange.Line2: return EepromLine2;
                case MemoryMapRange.Line3: return EepromLine3;
                case MemoryMapRange.Line4: return EepromLine4;
                case MemoryMapRange.Line5: return EepromLine5;
                case MemoryMapRange.Line6: return EepromLine6;
                case MemoryMapRange.Line7: return EepromLine7;
                case MemoryMapRange.Code: return CodeRange;
                case MemoryMapRange.Ram: return RamRange;
                case MemoryMapRange.Data: return DataRange;
                case MemoryMapRange.Stack: return StackRange;
                case MemoryMapRange.Vectors: return VectorRange;
                case MemoryMapRange.GNumber: return GnumberRange;
                case MemoryMapRange.Table: return TableRange;
                default: return null;
            }
        }

    }


    /// <summary>
    /// A span of absolute addresses Van..Tot held in an array of Tot − Van + 1 bytes. Van 0x10 and
    /// Tot 0x1F give 16 bytes, with address 0x12 at index 2.
    /// </summary>
    public class MemRange
    {
        byte[] Buffer = null;
        ushort bufferLen;


        ushort van;
        public ushort Van
        {
            get { return van; }
            set { van = value; }
        }

        ushort tot;
        public ushort Tot
        {
            get { return tot; }
            set { tot = value; }
        }

        /// <summary>
        /// MaxVan and MaxTot are set only when the constructor gets max true; otherwise they stay
        /// 0, and Reset uses those zeros.
        /// </summary>
        ushort maxVan;
        public ushort MaxVan
        {
            get { return maxVan; }
        }

        ushort maxTot;
        public ushort MaxTot
        {
            get { return maxTot; }
        }



        public MemRange(ushort From, ushort to, bool max=false)
        {
            van = From;
            tot = to;
            if (max)
            {
                maxVan = From;
                maxTot = to;
            }
            CreateBuffer();
        }

        /// <summary>
        /// Allocates a fresh zeroed array only when Tot is above Van. Otherwise the current Buffer
        /// is kept, which is null for a new range. Changing Van or Tot through their setters does
        /// not resize the buffer until this runs again.
        /// </summary>
        public void CreateBuffer()
        {            
            if (tot > van)
            {
                bufferLen = (ushort)(tot - van);                
                this.Buffer = new byte[bufferLen + 1];
            }
        }

        /// <summary>
        /// Restores the limits from MaxVan and MaxTot and reallocates, so buffered bytes are lost.
        /// When both are 0, Van and Tot become 0 and the old buffer is kept.
        /// </summary>
        public void Reset()
        {
            van = maxVan;
            tot = maxTot;
            CreateBuffer();
        }

        /// <summary>
        /// The subtraction wraps for an address below Van, giving a large value that fails the
        /// length check, so such bytes are dropped.
        /// </summary>
        public void Addbyte(ushort index, byte data)
        {
            ushort b = (ushort)(index - van);
            if (Buffer != null && b < Buffer.Length)
            {
                Buffer[b] = data;
            }
        }

        /// <summary>
        /// Returns the live array, not a copy, so writes through it show in later reads, and
        /// clear() empties it for the caller too.
        /// </summary>
        public byte[] GetBuffer()
        {
            return this.Buffer;

        }


        /// <summary>
        /// Returns null when the span would run past the end of the buffer.
        /// </summary>
        public byte[] Read(int offset, int len)
        {
            byte[] data = null;

            // Offsets are buffer indexes, not addresses, and a negative offset makes Array.Copy
            // throw. A buffer must exist, which needs Tot to have been above Van.
            if (offset + len <= Buffer.Length)
            {
                data = new byte[len];
                Array.Copy(Buffer, offset, data, 0, len);
            }
            return data;
        }

        /// <summary>
        /// Reads big-endian: bytes 0x12 and 0x34 give 0x1234 (4660). Out of range yields 0, which
        /// looks the same as a stored zero.
        /// </summary>
        public ushort ReadInt(int offset)
        {
            ushort data = 0;

            if (offset + 2 <= Buffer.Length)
            {
                byte[] byteData = new byte[2];
                Array.Copy(Buffer, offset, byteData, 0, 2);
                data = (ushort)(byteData[0] * 256 + byteData[1]);
            }
            return data;
        }

        /// <summary>
        /// Returns 0 for an offset past the end.
        /// </summary>
        public byte ReadByte(int offset)
        {
            byte data = 0;

            if (offset + 1 <= Buffer.Length)
            {
                byte[] byteData = new byte[1];
                Array.Copy(Buffer, offset, byteData, 0, 1);
                data = byteData[0];
            }
            return data;
        }

        /// <summary>
        /// Takes an absolute address, not an offset; writes outside the span are ignored without
        /// error.
        /// </summary>
        public void WriteAddress(ushort address, byte data)
        {
            // An address below Van wraps to a large ushort. pos + 1 is computed as int, so even
            // 65535 gives 65536 and fails the length check.
            ushort pos = (ushort)(address-van);
            
            if (pos + 1 <= Buffer.Length)
            {
               Buffer[pos] = data;
            }

        }
        
        
        public byte ReadAddress(ushort address)
        {
            byte data = 0;
            // Uses the same absolute-address mapping as WriteAddress; addresses outside the span
            // read as 0.
            ushort pos = (ushort)(address - van);
            
            if (pos + 1 <= Buffer.Length)
            {
                byte[] byteData = new byte[1];
                Array.Copy(Buffer, pos, byteData, 0, 1);
                data = byteData[0];
            }
            return data;
        }

        /// <summary>
        /// Two uppercase hex digits per byte, so 0x0A, 0xFF gives 0AFF. Returns an empty string
        /// when the span runs past the end.
        /// </summary>
        public string readHexString(int offset, int len)
        {
            string data="";

            if (offset + len <= Buffer.Length)
            {
                byte[] byteData = new byte[len];                
                data="";
                Array.Copy(Buffer, offset, byteData, 0, len);
                for (int i = 0; i < byteData.Length; i++)
                {
                    data += string.Format("{0:X2}", byteData[i]);
                }
            }
            return data;
        }

        /// <summary>
        /// Zeroes in place, keeping the array and its size; a null buffer is left alone.
        /// </summary>
        public void clear()
        {
            if (this.Buffer!=null && this.Buffer.Length>0)
            {
                for (int i = 0; i < this.Buffer.Length; i++)
                {
                    this.Buffer[i] = 0;
                }
            }
        }


    }


    /// <summary>
    /// One byte value paired with an absolute address.
    /// </summary>
    public class MemoryChange
    {
        long address;
        public long Address
        {
            get { return address; }
            set { address = value; }
        }
    
        byte data;
        public byte Data
        {
            get { return data; }
            set { data = value; }
        }

        public MemoryChange(long addr, byte dat)
        {
            address = addr;
            data = dat;
        }
    }




    public class MemoryChangeList
    {

        private List<MemoryChange> memoryChangeList = new List<MemoryChange>();
        /// <summary>
        /// Returns the list itself, so entries added through it skip the per-address check in Add.
        /// </summary>
        public List<MemoryChange> MemoryChangeLijst
        {
            get { return memoryChangeList; }
        }
        
        /// <summary>
        /// Linear scan that returns the first entry with that address, or null when none matches.
        /// </summary>
        public MemoryChange FindAddres(long adres)
        {
            MemoryChange resultaat;

            resultaat = memoryChangeList.Find(delegate(MemoryChange mf) { return mf.Address == adres; });

            return resultaat;
        }

        public void clear()
        {
            memoryChangeList.Clear();
        }

        /// <summary>
        /// When the address is already listed, its entry's data is updated in place, which keeps
        /// first-insertion order and one entry per address. Otherwise a new entry is appended.
        /// </summary>
        public void Add(long adres, byte data)
        {
            MemoryChange resultaat;

            resultaat = FindAddres(adres);
            if (resultaat != null)
            {
                resultaat.Address = adres;
                resultaat.Data = data;
            }
            else
            {
                resultaat = new MemoryChange(adres, data);
                memoryChangeList.Add(resultaat);
            }
        }
    }
}
