/*
 * Holds one diagnostic trouble code as four raw bytes plus parsed fields, and renders those bytes
 * as hex text.
 */
namespace J1939Protocol
{
    class Dtc
    {
        public string convertDtcToString()
        {
            DTCHex = "";

            for (int i = 0; i < 4; i++)
            {
                // Each byte appends a space, two hex digits and a space, so bytes {0A,1B,2C,3D}
                // give " 0A  1B  2C  3D ".
                DTCHex = DTCHex + " " + string.Format("{0:X2} ", DTCArray[i]);
            }

            return DTCHex;
        }

        public string DTCHex { get; set; }
        public int ordernr { get; set; }
        public int SPN { get; set; }
        public int FMI { get; set; }
        public int CM { get; set; }
        public int OC { get; set; }

        public string Info
        {
            // Reads the cached DTCHex, so the hex part appears only after convertDtcToString has
            // run.
            get { return DTCHex + " " + SPN.ToString() + " " + FMI.ToString(); }
        }

        public byte[] DTCArray = new byte[4];
        public uint raw = 0;

    }
}
