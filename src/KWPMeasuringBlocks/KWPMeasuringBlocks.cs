/*
 * Groups diagnostic parameters into numbered measuring blocks and fills in their values from raw
 * response buffers. A MeasuringBlockList is built either from an existing parameter list or from a
 * comma-separated definition file, in which each line gives a block, a parameter number, a name
 * and an optional range. UpdateData and UpdateKlineData then find a block by number. They slice
 * three bytes per parameter from the buffer, store those bytes as hex text, and pass them to
 * Parameter.UpdateBlockValue together with LuaLocation. The file constructor keeps its reader open
 * until Dispose is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Diagnose;
using Base;
using System.IO;
using System.Globalization;
using Buffer;
using Logging;


namespace KWPMeasuringBlocks
{
    /// <summary>
    /// One block: a number, a display name, and the parameters whose values arrive together in one
    /// block response.
    /// </summary>
    public class MeasuringBlock
    {
        public int BlockNumber { get; set; }
        private string _BlockRange = "";
        public string BlockRange { get { return _BlockRange; } set { _BlockRange = value; } }
        private string _BlockName = "";
        public string BlockName { get { return _BlockName; } set { _BlockName = value; } }
        public List<Parameter> ParameterList = new List<Parameter>();

     

        public bool HasParameter(string code)
        {
            // Matches on OpCode and reports whether any parameter has it.
            return ParameterList.Find(pm => pm.OpCode == code) != null ? true : false;
        }

   
     
    }

    public class MeasuringBlockList : IDisposable
    {
        public  List<MeasuringBlock> measuringBlockList
        {
            get 
            { 
                return LocalMeasuringBlockList; 
            }
        }

        public int MeasuringBlockCount
        {
            get
            {
                return LocalMeasuringBlockList.Count;
            }
        }

        /// <summary>
        /// Blocks are kept in first-seen order, and a block number appears only once, since both
        /// constructors reuse an existing block.
        /// </summary>
        private List<MeasuringBlock> LocalMeasuringBlockList = new List<MeasuringBlock>();
        private StreamReader myFile;
        private string luaLocation = "";
        public string LuaLocation { get { return luaLocation; } set { luaLocation = value; } }

        CultureInfo culture = new CultureInfo("en-US");

        /// <summary>
        /// A read-only parameter object loaded from the same file, shared as DmObject by every
        /// parameter the file constructor creates.
        /// </summary>
        private Diagnose.DMParameter Parameterld;
        Logging.Log log = new Logging.Log("");

      

        /// <summary>
        /// Each element must be a Diagnose.Parameter, because the foreach casts it. Parameters with
        /// block number 0 are skipped. The first parameter seen for a block gives that block its
        /// name.
        /// </summary>
        public MeasuringBlockList(List<PDBase> ParameterLijst = null)
        {
            if (ParameterLijst != null)
            {
                foreach (Diagnose.Parameter par in ParameterLijst)
                {
                    if (par.BlockNumber == 0)
                        continue;

                    var MeasuringBlock = getMeasuringBlockByBlockNr(par.BlockNumber);
                    if (MeasuringBlock == null)
                    {
                        MeasuringBlock = new MeasuringBlock();
                        MeasuringBlock.BlockName = par.Name;
                        MeasuringBlock.BlockNumber = par.BlockNumber;
                        MeasuringBlock.ParameterList.Add(par);
                        LocalMeasuringBlockList.Add(MeasuringBlock);
                    }
                    else
                    {
                        MeasuringBlock.ParameterList.Add(par);
                    }
                }
            }


        }

        public MeasuringBlockList(string filename)
        {
          
            // The file is read twice: once by TxtDatabase into Parameterld, then line by line
            // below.
            TextFile.TxtDatabase db = new TextFile.TxtDatabase(filename);
            Parameterld = new Diagnose.DMParameter(db, false); 
            Parameterld.ReadOnly = true;

            NumberStyles digitStyles;
            digitStyles = NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint;


            string line;
            myFile = new StreamReader(filename);
            while (!myFile.EndOfStream)
            {
                line = myFile.ReadLine();
                if (line.Length > 0)
                {
                    // Only lines that start with a digit are treated as definitions; all other
                    // lines are ignored.
                    byte c = (byte)Convert.ToChar(line[0]);
                    if ((c >= '0' && c <= '9'))
                    {
                        string[] fields = line.Split(',');
                        // At least three fields are needed: block, parameter number and name.
                        // int.Parse throws on a non-numeric block or parameter field, which stops
                        // construction.
                        if (fields.Length > 2)
                        {
                            int bloknr = int.Parse(fields[0]);
                            var MeasuringBlock = getMeasuringBlockByBlockNr(bloknr);
                            if (MeasuringBlock == null)
                            {
                                MeasuringBlock = new MeasuringBlock();
                                MeasuringBlock.BlockNumber = bloknr;
                                MeasuringBlock.BlockName = bloknr.ToString();
                                LocalMeasuringBlockList.Add(MeasuringBlock);
                            }

                            int paramnr = int.Parse(fields[1]);

                            // Parameter 0 is a title row. Its text is appended to the block name,
                            // so block 3 with title "Engine" becomes "3 Engine".
                            if (paramnr == 0)
                                MeasuringBlock.BlockName += " " + fields[2];

                            Parameter Par = new Parameter();
                            Par.DmObject = Parameterld;
                            Par.Visual = true;
                            Par.ValueVisible = true;
                            Par.In = true;
                            // This is the on-screen layout: each block gets a 50-pixel column and
                            // each parameter a 220-pixel row. Parameter 2 of block 4 lands at
                            // X=201, Y=1140.
                            Par.Y = 700 + (220 * paramnr);
                            Par.X = 1 + (50 * bloknr);
                            Par.idUnit = "value";
                            Par.Name = fields[2];
                            if ((fields.Count() > 3))
                                Par.Name += " " + fields[3];
                            Par.BlockNumber = bloknr;
                            Par.BlockParamNumber = paramnr;
                             if ((fields.Count() > 4))
                             {
                                // The optional fifth field may hold a range such as "Display
                                // Range: 0...100 rpm". Splitting on ':' gives " 0...100 rpm".
                                // Replacing "..." with ':' and splitting again gives " 0" and "100
                                // rpm", so the minimum is 0, the maximum is 100 and the unit is
                                // "rpm".
                                Par.BLockRange = fields[4];
                                if (Par.BLockRange.Contains("Display Range:"))
                                {
                                    string[] minmax = Par.BLockRange.Split(':');
                                    if (minmax.Count() > 1)
                                    {
                                        if (minmax[1].Contains("..."))
                                        {
                                            string[] maxin = minmax[1].Replace("...", ":").Split(':');
                                            if (maxin.Count() == 2)
                                            {
                                                int i = 0;
                                                // The surrounding whitespace is allowed by
                                                // digitStyles. A value that does not parse leaves
                                                // the minimum unchanged.
                                                if (int.TryParse(maxin[0],digitStyles, culture, out i))
                                                   Par.minValue = i;
                      
                                                if(maxin[1].Contains(' '))
                                                {
                                                   string[] unit = maxin[1].Split(' ');
                                                   // A maximum followed by exactly one space-separated
                                                   // unit is split. Any other spacing sets neither the
                                                   // maximum nor the unit.
                                                   if (unit.Count() == 2)
                                                   {
                                                       if (int.TryParse(unit[0], digitStyles, culture, out i))
                                                           Par.maxValue = i;
                                                       Par.Eenheid = unit[1];
                                                   }
                                                 
                                                }
                                                else if (int.TryParse(maxin[1], digitStyles, culture, out i))
                                                    Par.maxValue = i;
                                            }
                                        }
                                    }
                                }
                            }

                            MeasuringBlock.ParameterList.Add(Par);
                        }
                    }
                }
            }
        }

        private void Clear()
        {
            LocalMeasuringBlockList.Clear();
        }


        private MeasuringBlock getMeasuringBlockByBlockNr(int bloknr)
        {
            // Returns the first block with this number, or null.
            return LocalMeasuringBlockList.Find(mbk => mbk.BlockNumber == bloknr);
        }

        public MeasuringBlock getMeasuringBlockByParamOpCode(string code)
        {
            return LocalMeasuringBlockList.Find(mbk => mbk.HasParameter(code));
        }


        /// <summary>
        /// Writes each byte as two uppercase hex digits followed by a space, so {0x01, 0xAB}
        /// becomes "01 AB ". An empty array gives "".
        /// </summary>
        private string ByteArrayToHexString(byte[] data)
        {
            if (data.Length == 0)
                return "";

            StringBuilder sb = new StringBuilder(data.Length * 3);
            foreach (byte b in data)
                sb.Append(Convert.ToString(b, 16).PadLeft(2, '0').PadRight(3, ' '));
            return sb.ToString().ToUpper();
        }

        /// <summary>
        /// Closes the definition file reader opened by the file constructor.
        /// </summary>
        public void Dispose()
        {
            if (myFile != null)
                myFile.Dispose();
        }



        public void UpdateData(ReadWriteBuffer DataBuffer, bool kwp2000 = false)
        {
            // Only buffers whose first byte is 0x61 are handled; byte 1 carries the block number.
            // A block number not in the list is ignored.
            if (DataBuffer[0] == 0x61)
            {
                int bloknr = DataBuffer[1];
                var MeasuringBlock = getMeasuringBlockByBlockNr(bloknr);
                if (MeasuringBlock != null)
                {
                    foreach( Parameter par in MeasuringBlock.ParameterList )
                    {
                        int paramNr = par.BlockParamNumber;

                        // A long buffer for a parameter with ResponseType 0, outside KWP2000 mode,
                        // is taken whole as ASCII text instead of being sliced.
                        if (DataBuffer.Count > 14 && par.ResponseType == 0 && !kwp2000)
                            par.strValue = DataBuffer.ToAscii();
                        else if (paramNr > 0)
                        {
                            // After the two header bytes, each parameter takes three bytes.
                            // Parameter 1 reads bytes 2–4 and parameter 2 reads bytes 5–7.
                            // Parameter 0, the title row, gets no value.
                            int ofs = (paramNr - 1) * 3 + 2;
                            byte[] bytes = DataBuffer.Read(ofs, 3);
                            par.Response = ByteArrayToHexString(bytes);
                            par.UpdateBlockValue(bytes, luaLocation, kwp2000);
                        }
                    }
                  
                }
            }
        }

        /// <summary>
        /// Same slicing as UpdateData, for buffers without the response header; the caller supplies
        /// the block number instead.
        /// </summary>
        public void UpdateKlineData(ReadWriteBuffer DataBuffer, int bloknr, bool kwp2000 = false)
        {
            var MeasuringBlock = getMeasuringBlockByBlockNr(bloknr);
            if (MeasuringBlock != null)
            {
                foreach (Parameter par in MeasuringBlock.ParameterList)
                {
                    int paramNr = par.BlockParamNumber;

                   if (DataBuffer.Count > 14 && par.ResponseType == 0 && !kwp2000)
                            par.strValue = DataBuffer.ToAscii();
                    else if (paramNr > 0)
                    { 
                       // No header offset applies here, so parameter 1 reads bytes 0–2 and
                       // parameter 3 reads bytes 6–8.
                       int ofs = (paramNr - 1) * 3; 
                       byte[] bytes = DataBuffer.Read(ofs, 3);
                       par.Response = ByteArrayToHexString(bytes);
                       par.UpdateBlockValue(bytes,luaLocation, kwp2000);
                    }
                   
                }
            }

        }

      
    }

   
}
