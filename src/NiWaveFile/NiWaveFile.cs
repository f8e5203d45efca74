/*
 * Reads a binary datalogger file into a list of doubles and a sample interval. It checks a fixed
 * series of header fields in order and reports the first failed check as a returned message. All
 * fields come in sequence from one BinaryReader, so each skip or read moves the position that the
 * next check depends on, and changing any read size shifts every later field. The method returns
 * "ok" on success; after a failed check, data stays null and interval stays 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using System.Windows.Forms;



namespace NiWaveFile
{
    static class NiWaveFile
    {
        /// <summary>
        /// Loads a wave data file
        /// </summary>
        public static string openWaveFile(string waveFile, out List<double> data, out double interval)
        {
            // Both outputs are set up front so every path that fails a check leaves them at null
            // and 0.
            interval = 0;
            data = null;

            string result = "ok";

            if (!(string.IsNullOrEmpty(waveFile)) && File.Exists(waveFile))
            {
                BinaryReader br = new BinaryReader(new FileStream(waveFile, FileMode.Open));
                byte[] byteArray;

                // The first four characters must spell DTLG; any other start produces the
                // not-an-NI-file message.
                char[] DTLG = br.ReadChars(4);
                int headerSize = 0;

                if (DTLG[0] == 'D' &&
                    DTLG[1] == 'T' &&
                    DTLG[2] == 'L' &&
                     DTLG[3] == 'G')
                {
                    // first read the header to check if it is a correct datalogger file
                    br.ReadBytes(4);
                    // A zero in this four-byte field is reported as an empty file.
                    if (br.ReadUInt32() > 0)
                    {
                      
                        br.ReadBytes(14);
                        br.ReadUInt16();
                        br.ReadByte();

                        // The three checks that follow are nested, so they run only in this order,
                        // and the message names the first one that does not match.
                        if (br.ReadByte() == 64)
                        {
                            if (br.ReadUInt16() == 256)
                            {
                                if (br.ReadUInt32() == UInt32.MaxValue)
                                {
                                    // we are now at the correct position within the file....
                                    // read the header size as specified in the dtlg header
                                    br.ReadBytes(22);

                                    byteArray = br.ReadBytes(4);
                                    // The bytes are reversed because the field is stored most
                                    // significant byte first, while BitConverter follows the
                                    // machine's byte order, which on little-endian hardware is the
                                    // opposite.
                                    Array.Reverse(byteArray);
                                    UInt32 inHeaderSize = BitConverter.ToUInt32(byteArray, 0);
                                    // 62 is the number of bytes consumed so far (4 + 4 + 4 + 14 +
                                    // 2 + 1 + 1 + 2 + 4 + 22 + 4), so rest is what remains of the
                                    // stated header size.
                                    headerSize = 62;
                                    // If the stated header size is below 62, rest goes negative,
                                    // and ReadBytes throws for a negative count.
                                    int rest = (int) inHeaderSize- headerSize;

                                    // Skips the remaining header plus 20 further bytes to reach
                                    // the eight-byte interval: a stated size of 100 gives a rest
                                    // of 38 and skips 58 bytes.
                                    br.ReadBytes(rest + 20);

                                    byteArray = br.ReadBytes(8);
                                    Array.Reverse(byteArray);
                                    interval = BitConverter.ToDouble(byteArray, 0);

                                    byte[] ArraySize = br.ReadBytes(4);
                                    Array.Reverse(ArraySize);
                                    UInt32 ArraySize2 = BitConverter.ToUInt32(ArraySize, 0);

                                    data = new List<double>();
                                    // Reads exactly the stated count of eight-byte values, each
                                    // reversed like the fields above; i is widened to compare
                                    // against the unsigned count.
                                    for (int i = 0; i < ArraySize2; i++)
                                    {
                                        byteArray = br.ReadBytes(8);
                                        Array.Reverse(byteArray);
                                        data.Add(BitConverter.ToDouble(byteArray, 0));

                                    }
                                }
                                else
                                {
                                    result = waveFile + " has wrong array size, size must be variable length...";
                                }

                            }
                            else
                            {
                                result = waveFile + " has wrong array dimension, we can only handle one dimensional arrays...";
                            }

                        }
                        else
                        {
                            result = waveFile + " is of wrong type, type should be array of double...";
                        }

                    }
                    else
                    {
                        result = waveFile + " is empty...";
                    }

                }
                else
                {
                    result = waveFile + " is Not an NI file, we can only read Datalogger (DTLG) files...";
                }

                // Close is reached on every path that gets past the file check without throwing,
                // and it releases the underlying FileStream.
                br.Close();
            }
            else
            {
                result = "No file selected...";
            }

            return result;
        }

    }
}
