/*
 * Maps one CAN signal between the data bytes of a CAN message and a diagnostic parameter, and
 * stores these signal records in table dbcanlibrec. CanLibRec decodes a received message into its
 * linked Parameter in Process, and encodes the parameter's value into a fresh outgoing message in
 * canmessage. Both directions go through Frame, GetRaw and SetRaw, which treat the 8 data bytes as
 * one 64-bit number in the record's byte order. DMCanLibRec runs the select queries and converts
 * between a record and its fields, packing Display, Endianness and the condition into short text
 * codes and unpacking them again; its PopulateObject loads the linked parameter, and without one
 * Process and canmessage leave the data alone. CanLibRecLijst holds the records of one library,
 * hands each incoming message to every record with the same CanId, and finds records by parameter
 * code or Diagnose flag.
 */
using Base;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Diagnose
{
    /// <summary>
    /// One signal of a CAN library (table dbcanlibrec): where it sits in the message with CanId
    /// (byte, bit, size, endianness), how it is scaled and shown, and the parameter it feeds.
    /// </summary>
    public class CanLibRec : PDBase
    {
        /// <summary>
        /// The setter below keeps the CanId of the last handed-out message equal to this field.
        /// </summary>
        private int _canId;
        public int CanId
        {
            get { return _canId; }
            set
            {
                // This matters because the canmessage getter copies CanId from the last message it
                // handed out, not from this field.
                _canId = value;
                if (_canmessage != null)
                    _canmessage.CanId = value;
            }
        }

        /// <summary>
        /// Text of column CanId (hexadecimal).
        /// </summary>
        public string CanIdentifier
        {
            get { return CanId.ToString("X"); }
            set
            {
                int id = 0;
                // TryParse leaves id at 0 when the text is not hex, so a bad, empty or null column
                // gives CanId 0; for example "1A3" gives 0x1A3 = 419.
                int.TryParse((value ?? "").Trim(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out id);
                CanId = id;
            }
        }

        public int Ordernummer { get; set; }

        public int Messagelength { get; set; }

        /// <summary>
        /// Stored in column In_out; PopulateFields shows true as "Out", and
        /// CanLibRecLijst.GetDiagnoseCanlibItems selects on it.
        /// </summary>
        public bool Diagnose { get; set; }

        public string Name { get; set; }

        public string Code { get; set; }

        public string Comment { get; set; }

        public string Tabel { get; set; }

        /// <summary>
        /// CreateLibrary loads nothing while this is null or empty.
        /// </summary>
        public string LibraryId { get; set; }

        /// <summary>
        /// Id of the parameter to load; CreateParameter loads nothing while it is null or empty.
        /// </summary>
        public string IDParameter { get; set; }

        /// <summary>
        /// "I" for an input record, "O" for an output record.
        /// </summary>
        public string Inout { get; set; }

        /// <summary>
        /// Identifier length in bits: 11 or 29.
        /// </summary>
        public int IdLen { get; set; }

        /// <summary>
        /// Signal size in bits.
        /// </summary>
        public int Size { get; set; }

        /// <summary>
        /// Data byte (0..7) holding the signal's lowest bit (lsb) or its first byte (msb).
        /// </summary>
        public int Byte { get; set; }

        /// <summary>
        /// Bit (0..7) in that byte where the signal's lowest bit lies.
        /// </summary>
        public int Bit { get; set; }

        /// <summary>
        /// Zero is treated as 1 both by Scale and by the encoding in canmessage, so a record
        /// without a multiplier passes raw values through unscaled.
        /// </summary>
        public double Multiplier { get; set; }

        /// <summary>
        /// Added after multiplying when decoding, and subtracted before dividing when encoding.
        /// </summary>
        public double Offset { get; set; }

        /// <summary>
        /// 1 text, 2 sdec, 3 udec, 4 hex, 5 bin, 6 bool, 7 table.
        /// </summary>
        public int Display { get; set; }

        /// <summary>
        /// 1 lsb (little endian), 2 msb (big endian).
        /// </summary>
        public int Endianness { get; set; }

        /// <summary>
        /// The signal is only in a message whose data byte ConditionalByte holds ConditionalValue;
        /// -1 means no condition.
        /// </summary>
        public int ConditionalByte { get; set; }

        /// <summary>
        /// Compared with the whole data byte; stored as at least two hex digits in column
        /// Conditional.
        /// </summary>
        public int ConditionalValue { get; set; }

        /// <summary>
        /// A fixed en-US culture makes decoded numbers use a dot as decimal separator whatever the
        /// machine's culture is.
        /// </summary>
        private CultureInfo culture = new CultureInfo("en-US");
        /// <summary>
        /// Set by CreateParameter or the parameter property; while it is null, Process ignores
        /// messages and canmessage leaves the data bytes as the new CanMess holds them.
        /// </summary>
        private Parameter _parameter;
        private CanLibr _library;
        /// <summary>
        /// Last message handed out by canmessage; the getter only uses it to carry its CanId into
        /// the next message.
        /// </summary>
        private CanMess _canmessage;

        public Parameter parameter
        {
            get { return _parameter; }
            set { _parameter = value; }
        }

        /// <summary>
        /// The message of this record (CanId, length, id length), holding the parameter's current
        /// value at the signal's place in AlterData. Each call hands out a new message, as the
        /// recorder and the monitor keep the ones they are sent; a CanId set on the last one
        /// carries over.
        /// </summary>
        public CanMess canmessage
        {
            get
            {
                // Taking the id from the previous message keeps an id that a caller changed
                // directly on it; only the first call falls back to CanId.
                CanMess last = _canmessage;
                _canmessage = new CanMess();
                _canmessage.CanId = last != null ? last.CanId : CanId;
                // Only IdLen 29 marks an extended frame; any other value gives a standard one.
                _canmessage.ExtendedId = IdLen == 29;
                // A length of 0 or less defaults to a full 8-byte frame.
                _canmessage.DataLength = Messagelength > 0 ? Messagelength : 8;
                if (_parameter != null)
                {
                    ulong raw;
                    // Bool signals encode as 1 or 0 directly, with no offset or multiplier.
                    if (Display == 6)
                        raw = _parameter.blnValue ? 1UL : 0UL;
                    else
                    {
                        // Encoding inverts Scale: raw = (value - Offset) / Multiplier. Example:
                        // value 25, Offset -40, Multiplier 0.5 gives (25 + 40) / 0.5 = 130.
                        double value = _parameter.Value - Offset;
                        if (Multiplier != 0)
                            value = value / Multiplier;
                        // Math.Round rounds halves to even, so 2.5 becomes 2. Casting through long
                        // keeps a negative result in two's complement: -3 becomes 0xFF...FD, and
                        // SetRaw's mask cuts it to 0xFD for an 8-bit signal.
                        raw = (ulong)(long)Math.Round(value);
                    }
                    // Only the signal's own bits in AlterData change; the other bits keep what the
                    // new CanMess holds.
                    SetRaw(_canmessage.AlterData, raw);
                }
                return _canmessage;
            }
        }

        public CanLibRec()
            : base(true)
        {
            // -1 means no condition until PopulateObject reads the Conditional column.
            ConditionalByte = -1;
        }

        /// <summary>
        /// Loads the linked parameter once, unless New forces a reload, and marks it as fed by
        /// this CAN record.
        /// </summary>
        public Parameter CreateParameter(bool New = false)
        {
            // With New the parameter is reloaded, but if IDParameter is empty the previous
            // parameter stays and is returned.
            if (New || _parameter == null)
            {
                if (IDParameter != "" && IDParameter != null)
                {
                    // A fresh mapper on this record's database serves the single parameter load.
                    DMParameter dmparameter = new DMParameter(DmObject.Dbase, false);
                    Parameter pm = new Parameter();
                    pm.DmObject = dmparameter;
                    pm.parent = this;
                    pm.Id.Id = IDParameter;
                    pm.load();
                    _parameter = pm;
                    // The parameter gets this record's id string as ParentId, so it refers back to
                    // the record that feeds it.
                    pm.ParentId = this.Id.strId;
                    pm.IsCanLibRec = true;
                }
            }
            return _parameter;
        }

        /// <summary>
        /// Loads the library (dbcanlibrary) this record belongs to once, unless New forces a
        /// reload.
        /// </summary>
        public CanLibr CreateLibrary(bool New = false)
        {
            if (New || _library == null)
            {
                // As in CreateParameter, an empty LibraryId keeps any previous library, even with
                // New.
                if (LibraryId != "" && LibraryId != null)
                {
                    CanLibr library = new CanLibr();
                    library.DmObject = new DMCanlibr(DmObject.Dbase, false);
                    library.Id.Id = LibraryId;
                    library.load();
                    _library = library;
                }
            }
            return _library;
        }

        /// <summary>
        /// Decodes this record's signal from a received message into the parameter; one message
        /// can carry several signals. A message that fails the condition is skipped. With update
        /// the parameter's bindings are refreshed.
        /// </summary>
        public void Process(CanMess msg, bool update)
        {
            // Without a parameter there is nowhere to store the value, so the message is ignored.
            if (_parameter == null || msg == null)
                return;
            // A condition byte beyond the received data counts as a mismatch. Example:
            // ConditionalByte 0 with ConditionalValue 0x02 accepts only messages whose first byte
            // is 0x02, so several records with one CanId can each take a different message layout.
            if (ConditionalByte >= 0 && (ConditionalByte >= msg.Data.Length || msg.Data[ConditionalByte] != ConditionalValue))
                return;
            // GetRaw reads data[0] to data[7], so msg.Data must hold at least 8 bytes; text mode
            // (1) ignores this value and reads the bytes itself.
            ulong raw = GetRaw(msg.Data);
            switch (Display)
            {
                case 1:
                    // Text takes Size / 8 whole bytes from Byte on, one character per byte, and
                    // stops at the end of the data; trailing NUL characters are trimmed. Example:
                    // Size 32, Byte 4 reads data[4] to data[7].
                    char[] text = new char[Size / 8];
                    for (int i = 0; i < text.Length && Byte + i < msg.Data.Length; i++)
                        text[i] = (char)msg.Data[Byte + i];
                    _parameter.strValue = new string(text).TrimEnd('\0');
                    break;
                case 2:
                    long signed = (long)raw;
                    // Sign extension from the signal's top bit. Example: Size 8 and raw 0xFE = 254
                    // has bit 7 set, so 254 - 256 = -2 before scaling. Sizes of 64 or more are
                    // taken as they are.
                    if (Size > 0 && Size < 64 && (raw & (1UL << (Size - 1))) != 0)
                        signed -= (1L << Size);
                    _parameter.strValue = Scale(signed).ToString(culture);
                    break;
                case 4:
                    // Hex and bin (case 5) show the raw value without offset or multiplier.
                    _parameter.strValue = raw.ToString("X");
                    break;
                case 5:
                    _parameter.strValue = Convert.ToString((long)raw, 2);
                    break;
                case 6:
                    // Any nonzero raw value counts as true.
                    _parameter.blnValue = raw != 0;
                    break;
                case 7:
                    // The raw value is the table key; with no matching entry the parameter keeps
                    // its previous text.
                    EnumTable table = _parameter.FindTable((int)raw);
                    if (table != null)
                        _parameter.strValue = table.Discription;
                    break;
                default:
                    // Display 3 (udec), 0 and any unknown code decode as an unsigned scaled
                    // number.
                    _parameter.strValue = Scale(raw).ToString(culture);
                    break;
            }
            // UpdateCurrentCanlibWith passes false, so refreshing the bindings is then left to its
            // caller.
            if (update)
                _parameter.TriggerThreadsaveBinding();
        }

        /// <summary>
        /// Decoding scale raw * Multiplier + Offset, with Multiplier 0 treated as 1. Example: raw
        /// 130, Multiplier 0.5, Offset -40 gives 25, the inverse of the encoding in canmessage.
        /// </summary>
        private double Scale(double raw)
        {
            if (Multiplier != 0)
                raw = raw * Multiplier;
            return raw + Offset;
        }

        /// <summary>
        /// Low Size bits set: Size 12 gives 0xFFF. Size 0 or less gives 0, so the signal reads as 0
        /// and SetRaw writes nothing. Size 64 or more gives all bits, because C# masks a ulong
        /// shift count to six bits and 1UL &lt;&lt; 64 would equal 1.
        /// </summary>
        private ulong Mask()
        {
            if (Size <= 0)
                return 0;
            if (Size >= 64)
                return ulong.MaxValue;
            return (1UL << Size) - 1;
        }

        /// <summary>
        /// The 8 data bytes as one number, and the place of the signal's lowest bit in it: byte 0
        /// lowest for lsb, byte 0 highest for msb (where the signal spans the bytes from Byte on).
        /// </summary>
        private ulong Frame(byte[] data, out int pos)
        {
            // Reads data[0] to data[7], so the array must hold at least 8 bytes.
            ulong frame = 0;
            if (Endianness == 1)
            {
                for (int i = 7; i >= 0; i--)
                    frame = (frame << 8) | data[i];
                // lsb: data[7] goes in first and ends up highest, so data[0] is bits 0..7 and the
                // signal starts at Byte * 8 + Bit. Example: Byte 2, Bit 4 gives pos 20.
                pos = Byte * 8 + Bit;
            }
            else
            {
                // msb: data[0] ends up in bits 56..63, so the signal's first byte holds its
                // highest bits.
                for (int i = 0; i < 8; i++)
                    frame = (frame << 8) | data[i];
                int bytes = (Bit + Size + 7) / 8;
                // bytes counts the data bytes the signal touches from Bit on, and pos puts the
                // last of them lowest. Example: Byte 0, Bit 4, Size 12 gives bytes (4 + 12 + 7) /
                // 8 = 2 and pos (8 - 0 - 2) * 8 + 4 = 52, which covers all of data[0] plus the top
                // four bits of data[1].
                pos = (8 - Byte - bytes) * 8 + Bit;
            }
            return frame;
        }

        private ulong GetRaw(byte[] data)
        {
            int pos;
            ulong frame = Frame(data, out pos);
            // A layout that puts the signal outside the 64 bits reads as 0. Example: msb, Byte 7,
            // Bit 0, Size 16 gives pos (8 - 7 - 2) * 8 = -8.
            if (pos < 0 || pos > 63)
                return 0;
            return (frame >> pos) & Mask();
        }

        private void SetRaw(byte[] data, ulong raw)
        {
            int pos;
            ulong frame = Frame(data, out pos);
            // Such out-of-range layouts leave data unchanged.
            if (pos < 0 || pos > 63)
                return;
            // Clears only the signal's bits and ORs in the masked raw value, so neighbouring
            // signals in the same frame keep their bits.
            frame = (frame & ~(Mask() << pos)) | ((raw & Mask()) << pos);
            // Writes the frame back in the byte order Frame read it in, so GetRaw on the same data
            // returns the masked raw value.
            for (int i = 0; i < 8; i++)
            {
                if (Endianness == 1)
                    data[i] = (byte)(frame >> (i * 8));
                else
                    data[i] = (byte)(frame >> ((7 - i) * 8));
            }
        }
    }

    public class DMCanLibRec : DMBase
    {
        protected override void init()
        {
            // The query constructors call init first because their SQL is built from Tablename.
            base.PDObject = typeof(CanLibRec);
            base.Tablename = "dbcanlibrec";
        }

        public DMCanLibRec(DataBase dbase, bool lijst)
            : base(dbase, lijst, null, null)
        {
        }

        /// <summary>
        /// Loads the one record with librec's id, or the whole table when librec is null or has a
        /// null id.
        /// </summary>
        public DMCanLibRec(DataBase dbQuery, CanLibRec librec)
            : base(dbQuery, false, null, null)
        {
            init();

            if (librec != null && !(librec.Id.nullid()))
            {
                librec.Id.dbaseType = Dbase.dataBaseType;
                ExecuteSql("Select * from " + Tablename + 
                    " where ID = " + librec.Id.Id);
            }
            else 
            {
                ExecuteSql("Select * from " + Tablename);
            }
        }
       
        /// <summary>
        /// The library whose records the query loads; null when it loads one record or all.
        /// </summary>
        public CanLibr Library { get; private set; }

        /// <summary>
        /// Loads every record of one library and keeps the library in Library for CanLibRecLijst;
        /// with a null library no query runs.
        /// </summary>
        public DMCanLibRec(DataBase dbQuery, CanLibr Canlib)
            : base(dbQuery, false, null, null)
        {
            init();
            Library = Canlib;

            if (Canlib != null)
            {
                Canlib.Id.dbaseType = Dbase.dataBaseType;
                ExecuteSql("Select * from " + Tablename +
                    " where IDLibrary = " + Canlib.Id.Id);
            }
        }

        /// <summary>
        /// Like the constructor above, but only the records whose Inout matches, such as "I" or
        /// "O".
        /// </summary>
        public DMCanLibRec(DataBase dbQuery, CanLibr Canlib, string Inout)
            : base(dbQuery, false, null, null)
        {
            init();
            Library = Canlib;

            if (Canlib != null)
            {
                Canlib.Id.dbaseType = Dbase.dataBaseType;
                if (Dbase.dataBaseType == DataBaseType.SQLite)
                {
                    ExecuteSql("Select * from " + Tablename +
                        " where IDLibrary = " + Canlib.Id.Id +
                        " AND Inout = " + string.Format("'{0}'", (Inout ?? "").Replace("'", "''")));
                }
                else
                {
                    ExecuteSql("Select * from " + Tablename +
                        " where IDLibrary = " + Canlib.Id.Id +
                        " AND Inout = " + string.Format("\"{0}\"", (Inout ?? "").Replace("\\", "\\\\").Replace("\"", "\"\"")));
                }
            }
        }

        public bool CreateTable()
        {
            // Every column is text except ordernummer and messageLength. The widths of Display
            // (7), Endianness (3) and Conditional (11) equal the field lengths the set helpers
            // below use, and the result is what ExecuteSql reports.
            string sql = "CREATE TABLE IF NOT EXISTS " + Tablename + " (" +
                                      "ID VARCHAR(32), " +
                                      "IDlen VARCHAR(6), " +
                                      "CanId VARCHAR(8), " +
                                      "Size VARCHAR(5), " +
                                      "dByte VARCHAR(4), " +
                                      "dBit VARCHAR(3), " +
                                      "Multiplier VARCHAR(10), " +
                                      "Offset VARCHAR(10), " +
                                      "Display VARCHAR(7), " +
                                      "Endianness VARCHAR(3), " +
                                      "Conditional VARCHAR(11), " +
                                      "Name VARCHAR(40), " +
                                      "Code VARCHAR(6), " +
                                      "Comment VARCHAR(50), " +
                                      "Tabel VARCHAR(255), " +
                                      "Inout VARCHAR(1), " +
                                      "ordernummer int, " + 
                                      "messageLength int, " +
                                      "IDLibrary VARCHAR(32), " +
                                      "IDParameter VARCHAR(32), " +                                      
                                      "PRIMARY KEY (id))";

            return ExecuteSql(sql);
        }


        /// <summary>
        /// Stores the Display code by name, for example "udec" for 3; codes outside 1..7 store four
        /// spaces, which getDisplayField reads back as 0.
        /// </summary>
        private void setDisplayField(string name, int value)
        {
            BField field = GetField(name, Fieldtype.None);
            string displaytype = "    ";
            switch ( value ) 
            {
                case 1:
                    displaytype = "text";
                    break;
                case 2:
                    displaytype = "sdec" ;
	                break;
                case 3:
                    displaytype = "udec" ;
 	                break;
                case 4:
                    displaytype = "hex" ;
	                break;
                case 5:
                    displaytype = "bin" ;
	                break;
                case 6:
                    displaytype = "bool" ;
	                break;
                case 7:
                    displaytype = "table" ;
	                break;
                default:
                    displaytype = "    " ;
	                break;

            }
            field.FieldType = Fieldtype.Character;
            field.FieldLength = 7;
            field.Value = string.Format("\"{0}\"", displaytype);
        }

        /// <summary>
        /// 1 is stored as "lsb", 2 as "msb", and anything else as three spaces.
        /// </summary>
        private void setEndiannessField(string name, int value)
        {
            string endianness = "   ";
            BField field = GetField(name, Fieldtype.None);

            switch (value)
            {
                case 1:
                    endianness = "lsb";
                    break;
                case 2:
                    endianness = "msb";
                    break;
                default:
                    endianness = "   ";
                    break;
            }
            field.FieldType = Fieldtype.Character;
            field.FieldLength = 3;
            field.Value = string.Format("\"{0}\"", endianness);
        }

        private void setConditionalField(string name, int Cbyte, int Cvalue)
        {
            string conditional = "  ";
            BField field = GetField(name, Fieldtype.None);

            if (Cbyte != -1)
            {
                // Example: byte 3 and value 0x1F give "D3=1F"; X2 pads the value to at least two
                // hex digits. Cbyte -1 stores two spaces instead.
                conditional = "D"+Cbyte.ToString()+"="+Cvalue.ToString("X2");
            }
            else 
            {
                conditional = "  ";
            }
            field.FieldType = Fieldtype.Character;
            field.FieldLength = 11;
            field.Value = string.Format("\"{0}\"", conditional);
        }


        /// <summary>
        /// Copies a CanLibRec into the mapper's fields before writing; each field is filled only
        /// when GetField finds it.
        /// </summary>
        public override void PopulateFields(Base.PDBase pdObject)
        {
            BField field = null;
            field = GetField("IDParameter", Fieldtype.None);
            if (field != null)
            {
                field.DisplayName="IDParameter";
                field.FieldType = Fieldtype.Long;
                // The records of a list share this mapper, so a record without a linked
                // parameter stores an empty link, not the one written last.
                if ((pdObject as CanLibRec).parameter != null)
                {
                    // The stored link is taken from the loaded parameter's id, not from the
                    // IDParameter property.
                    field.setQuotedStringValue((pdObject as CanLibRec).parameter.Id.strId);
                }
                else
                {
                    field.setQuotedStringValue("");
                }
            }

            field = GetField("messageLength", Fieldtype.None);
            if (field != null)
            {
                field.DisplayName = "messageLength";
                field.Report = false;
                field.Displaylength = 1;
                field.FieldType = Fieldtype.Integer;
                field.setIntValue((pdObject as CanLibRec).Messagelength);
            }
            field = GetField("ordernummer", Fieldtype.None);
            if (field != null)
            {
                field.DisplayName = "ordernummer";
                field.Report = false;
                field.Displaylength = 4;
                field.FieldType = Fieldtype.Integer;
                field.setIntValue((pdObject as CanLibRec).Ordernummer);
            }
            // Diagnose is stored as a boolean in column In_out and shown as "Out" when set, "In "
            // otherwise.
            field = GetField("In_out", Fieldtype.None);
            if (field != null)
            {
                field.Report = true;
                field.Displaylength = 3;
                field.FieldType = Fieldtype.Boolean;
                field.setBoolValue((pdObject as CanLibRec).Diagnose);
                if ((pdObject as CanLibRec).Diagnose)
                {
                    field.DisplayValue = "Out";
                }
                else 
                {
                    field.DisplayValue = "In ";
                }
            }
            field = GetField("Code", Fieldtype.None);
            if (field != null)
            {
                field.Report = true;
                field.setMyStringValue((pdObject as CanLibRec).Code);
                field.Displaylength = 11;
                field.FieldType = Fieldtype.None;
            }
            field = GetField("Name", Fieldtype.None);
            if (field != null)
            {
                field.Report = true;
                field.setMyStringValue((pdObject as CanLibRec).Name);
                field.Displaylength = 30;
                field.FieldLength = 255;
                field.FieldType = Fieldtype.None;
            }
            field = GetField("Comment", Fieldtype.None);
            if (field != null)
            {
                field.Report = true;
                field.setMyStringValue((pdObject as CanLibRec).Comment);
                field.Displaylength = 20;
                field.FieldLength = 255;
                field.FieldType = Fieldtype.None;
            }
            // Written with setHexIntValue; PopulateObject reads it back with getHexIntValue.
            field = GetField("CanId", Fieldtype.None);
            if (field != null)
            {
                field.Report = true;
                field.setHexIntValue((pdObject as CanLibRec).CanId);
                field.Displaylength = 9;
                field.FieldType = Fieldtype.HexInt;
            }
            field = GetField("Idlen", Fieldtype.None);
            if (field != null)
            {
                field.Report = true;
                field.setStrIntValue((pdObject as CanLibRec).IdLen);
                field.Displaylength = 6;
                field.FieldLength = 6;
                field.FieldType = Fieldtype.Character;
            }
            field = GetField("Size", Fieldtype.None);
            if (field != null)
            {
                field.Report = false;
                field.setStrIntValue((pdObject as CanLibRec).Size);
                field.Displaylength = 5;
                field.FieldLength = 5;
                field.FieldType = Fieldtype.Character;
            }
            field = GetField("dByte", Fieldtype.None);
            if (field != null)
            {
                field.Report = false;
                field.setStrIntValue((pdObject as CanLibRec).Byte);
                field.Displaylength = 4;
                field.FieldLength = 4;
                field.FieldType = Fieldtype.Character;
            }
            field = GetField("dBit", Fieldtype.None);
            if (field != null)
            {
                field.Report = false;
                field.setStrIntValue((pdObject as CanLibRec).Bit);
                field.Displaylength = 3;
                field.FieldLength = 3;
                field.FieldType = Fieldtype.Character;
            }
            // Multiplier and Offset are written with en-US formatting, matching the
            // getDoubleValue("en-US") reads in PopulateObject.
            field = GetField("Multiplier", Fieldtype.None);
            if (field != null)
            {
                field.Report = false;
                field.setDoubleValue((pdObject as CanLibRec).Multiplier, "en-US");
                field.FieldType = Fieldtype.Double;
            }
            field = GetField("Offset", Fieldtype.None);
            if (field != null)
            {
                field.Report = false;
                field.setDoubleValue((pdObject as CanLibRec).Offset, "en-US");
                field.FieldType = Fieldtype.Double;
            }
            field = GetField("Tabel", Fieldtype.None);
            if (field != null)
            {
                field.Report = false;
                field.setMyStringValue((pdObject as CanLibRec).Tabel);
                field.FieldLength = 255;
                field.FieldType = Fieldtype.Character;
            }
            field = GetField("IDLibrary", Fieldtype.None);
            if (field != null)
            {
                field.DisplayName = "IDLibrary";
                field.FieldType = Fieldtype.Long;
                field.setQuotedStringValue((pdObject as CanLibRec).LibraryId);
            }
            // The three coded columns go through the helpers above, which also set their type and
            // length.
            setDisplayField("Display", (pdObject as CanLibRec).Display);
            setEndiannessField("Endianness", (pdObject as CanLibRec).Endianness);
            setConditionalField("Conditional", (pdObject as CanLibRec).ConditionalByte, (pdObject as CanLibRec).ConditionalValue);
        }


        /// <summary>
        /// Reverse of setDisplayField; any other text gives 0, which Process decodes as an unsigned
        /// scaled number.
        /// </summary>
        private int getDisplayField(string name)
        {
            int result = 0;
            var field = Query.fieldlist.getFieldByName(name);
            if (field.Value == "text")
            {
                result = 1;
            }
            else if (field.Value == "sdec")
            {
                result = 2;
            }
            else if (field.Value == "udec")
            {
                result = 3;
            }
            else if (field.Value == "hex")
            {
                result = 4;
            }
            else if (field.Value == "bin")
            {
                result = 5;
            }
            else if (field.Value == "bool")
            {
                result = 6;
            }
            else if (field.Value == "table")
            {
                result = 7;
            }
            else
            {
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// Only "lsb" gives 1; everything else, including the blank stored for an unset code, gives
        /// 2 (msb). Example: Endianness 0 is stored blank and reads back as 2.
        /// </summary>
        private int getEndiannessField(string name)
        {
            int value = 0;
            var field = Query.fieldlist.getFieldByName(name);
            if (field.Value == "lsb")
            {
                value = 1;
            }
            else 
            {
                value = 2;
            }
            return value;
        }

        private int getConditionalByteField(string name)
        {
            int byteNr = -1;
            var field = Query.fieldlist.getFieldByName(name);
            // Needs more than 3 characters with '=' at index 2, so only a single-digit byte is
            // read: "D3=1F" gives '3' - '0' = 3. Anything else, including the two-space blank,
            // gives -1.
            if (field.Value.Length > 3)
            {
                if (field.Value[2] == '=')
                {
                    byteNr = field.Value[1] - '0'; // D0=00 byte (D 0 = 00) 
                }
            }
            return byteNr;
        }

        private int getConditionalValueField(string name)
        {
            int conditionalValue = 0;
            var field = Query.fieldlist.getFieldByName(name);
            if (field.Value.Length > 3)
            {
                if (field.Value[2] == '=')
                {
                    // Parses the hex after '=': "D3=1F" gives 31. A blank gives 0, and a tail that
                    // is not hex makes int.Parse throw a FormatException.
                    conditionalValue = int.Parse(field.Value.Substring(3), System.Globalization.NumberStyles.HexNumber); // D0=00 value (D 0 = 00) 
                }
            }
            return conditionalValue;
        }


        /// <summary>
        /// Fills a CanLibRec from the current row and then loads its parameter and library, so
        /// IDParameter and LibraryId have to be set before those loads. CanId is set twice: first
        /// by parsing the text through CanIdentifier, then from getHexIntValue, and the second
        /// value is the one kept.
        /// </summary>
        public override void PopulateObject(Base.PDBase pdObject)
        {
            (pdObject as CanLibRec).CanIdentifier = GetField("CanId", Fieldtype.None).getStringValue();
            (pdObject as CanLibRec).Ordernummer = GetField("ordernummer", Fieldtype.None).getIntValue();
            (pdObject as CanLibRec).Messagelength = GetField("messageLength", Fieldtype.None).getIntValue();
            (pdObject as CanLibRec).Diagnose = GetField("In_out", Fieldtype.None).getBoolValue();
            (pdObject as CanLibRec).Name = GetField("Name", Fieldtype.None).getStringValue();
            (pdObject as CanLibRec).Code = GetField("Code", Fieldtype.None).getStringValue();
            (pdObject as CanLibRec).Comment = GetField("Comment", Fieldtype.None).getStringValue();
            (pdObject as CanLibRec).CanId = GetField("CanId", Fieldtype.None).getHexIntValue();
            (pdObject as CanLibRec).IdLen = GetField("Idlen", Fieldtype.None).getStrIntValue();
            (pdObject as CanLibRec).Size = GetField("Size", Fieldtype.None).getStrIntValue();
            (pdObject as CanLibRec).Byte = GetField("dByte", Fieldtype.None).getStrIntValue();
            (pdObject as CanLibRec).Bit = GetField("dBit", Fieldtype.None).getStrIntValue();
            (pdObject as CanLibRec).Multiplier = GetField("Multiplier", Fieldtype.None).getDoubleValue("en-US");
            (pdObject as CanLibRec).Offset = GetField("Offset", Fieldtype.None).getDoubleValue("en-US");
            (pdObject as CanLibRec).Tabel = GetField("Tabel", Fieldtype.None).getStringValue();
            (pdObject as CanLibRec).LibraryId = GetField("IDLibrary", Fieldtype.None).getStringValue();
            (pdObject as CanLibRec).info = GetField("CanId", Fieldtype.None).getStringValue() +
                " " + GetField("Name", Fieldtype.None).getStringValue();
            (pdObject as CanLibRec).Display = getDisplayField("Display");
            (pdObject as CanLibRec).Endianness = getEndiannessField("Endianness");
            (pdObject as CanLibRec).ConditionalByte = getConditionalByteField("Conditional");
            (pdObject as CanLibRec).ConditionalValue = getConditionalValueField("Conditional");
            (pdObject as CanLibRec).IDParameter = GetField("IDParameter", Fieldtype.None).getStringValue();
            (pdObject as CanLibRec).CreateParameter(false);
            (pdObject as CanLibRec).CreateLibrary(false);
            // info was set to the CanId text and name above and is replaced here, by the name
            // alone or by "name - parameter name". Because CreateParameter(false) keeps a
            // parameter that is already loaded, a repopulated record keeps its old parameter even
            // if IDParameter changed.
            if ((pdObject as CanLibRec).parameter == null)
            {
                (pdObject as CanLibRec).info = (pdObject as CanLibRec).Name;
            }
            else 
            {
                (pdObject as CanLibRec).info = (pdObject as CanLibRec).Name+" - "+
                   (pdObject as CanLibRec).parameter.Name;
            }
        }
        /// <summary>
        /// Returns false without deleting anything.
        /// </summary>
        public override bool DeleteFromAllTables(PDBase ObjectToDelete)
        {
            return false;
        }
    }


    public class CanLibRecLijst : PDList
    {
        /// <summary>
        /// The library the list was loaded for; it is null unless the mapper is a DMCanLibRec built
        /// with a library.
        /// </summary>
        private CanLibr library;

        public CanLibRecLijst(Type t, DMBase dmObject, DMBase dbload)
            : base(t, dmObject, dbload)
        {
            if (dmObject is DMCanLibRec)
                library = (dmObject as DMCanLibRec).Library;
        }

        /// <summary>
        /// A record added to the list belongs to the library the list was loaded from.
        /// </summary>
        public override PDBase NewItem()
        {
            PDBase item = base.NewItem();
            // New records get the list's library id so they are stored under that library; without
            // a library, LibraryId is not set here.
            if (item != null && library != null)
                (item as CanLibRec).LibraryId = library.Id.strId;
            return item;
        }

        /// <summary>
        /// Marks each record loaded at construction as input ("I") or output ("O") according to In;
        /// records added later are not marked here.
        /// </summary>
        public CanLibRecLijst(Type t, DMBase dmObject, DMBase dbload, bool In)
            : this(t, dmObject, dbload)
        {
            foreach (CanLibRec ci in pdBaseList)
            {
                if (In) ci.Inout = "I";
                else ci.Inout = "O";
            }
        }

        public List<Base.PDBase> UpdateCurrentCanlibWith(CanMess canmsg)
        {
            List<Base.PDBase> result = null;

            // Hands the message to every record with the same CanId, since one message can carry
            // several signals, without refreshing bindings. FindAll returns an empty list, never
            // null, when no record matches.
            result = _pdBaseList.FindAll(pdb => (pdb as CanLibRec).CanId == canmsg.CanId);
            if (result.Count > 0)
            {
                foreach (Base.PDBase pdb in result)
                {
                    (pdb as CanLibRec).Process(canmsg,false);
                }
            }
            return result;
        }

        /// <summary>
        /// Same CanId match as UpdateCurrentCanlibWith, but nothing is decoded.
        /// </summary>
        public List<Base.PDBase> GetMatchCanlibWith(CanMess canmsg)
        {
            List<Base.PDBase> result = null;

            result = _pdBaseList.FindAll(pdb => (pdb as CanLibRec).CanId == canmsg.CanId);
            return result;
        }

        public Parameter GetParameter(string code)
        {
            List<Base.PDBase> result = null;

            // Skips records without a loaded parameter and returns the parameter of the first
            // match in list order, or null if none matches.
            result = _pdBaseList.FindAll(pdb => (pdb as CanLibRec).parameter != null &&
                (pdb as CanLibRec).parameter.OpCode == code);
            if (result != null && result.Count > 0)
            {
                return (result[0] as CanLibRec).parameter;
            }
            return null;
        }


        public List<Base.PDBase> GetDiagnoseCanlibItems()
        {

            // Records with Diagnose set, which PopulateFields shows as "Out".
            return _pdBaseList.FindAll(pdb => (pdb as CanLibRec).Diagnose);
        }

        /// <summary>
        /// Joins every field value followed by a space, so values A and B give "A B ";
        /// SelectedFields is not used.
        /// </summary>
        public override string makeTextRecord(FieldList Fields, FieldList SelectedFields = null)
        {
            string result = "";
            foreach (var field in Fields.fieldList)
            {
                result += field.Value + " ";
            }
            return result;
        }
    }

    public class DiagErrorCodesLijst : PDList
    {
        public DiagErrorCodesLijst(Type t, DMBase dmObject, DMBase dbload)
            : base(t, dmObject, dbload)
        {
        }

        /// <summary>
        /// Same space-joined rendering as CanLibRecLijst.makeTextRecord: every field value followed
        /// by a space.
        /// </summary>
        public override string makeTextRecord(FieldList Fields, FieldList SelectedFields = null)
        {
            string result = "";
            foreach (var field in Fields.fieldList)
            {
                result += field.Value + " ";
            }
            return result;
        }
    }
    public class DiagErrorGroupsLijst : PDList
    {
        public DiagErrorGroupsLijst(Type t, DMBase dmObject, DMBase dbload)
            : base(t, dmObject, dbload)
        {
        }

        /// <summary>
        /// Same space-joined rendering as CanLibRecLijst.makeTextRecord: every field value followed
        /// by a space.
        /// </summary>
        public override string makeTextRecord(FieldList Fields, FieldList SelectedFields = null)
        {
            string result = "";
            foreach (var field in Fields.fieldList)
            {
                result += field.Value + " ";
            }
            return result;
        }
    }
}
