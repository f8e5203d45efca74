/*
 * Database kinds, field types and I/O device kinds, each with aliases sharing a value with a main
 * member.
 */
namespace Base
{
    /// <summary>
    /// Aliases are equal values, so parsing any of them gives the main member, but ToString on a
    /// shared value may return any of its names; compare values, not strings.
    /// </summary>
    public enum DataBaseType
    {
        MSSQL = 0,
        MySQL = 1,
        EmbeddedMySQL = 2,
        SQLite = 3,
        MySQLClient = 4,
        Access = 5,
        Sybase = 6,
        ODS = 7,
        Empty = 8,

        // Names the callers use for the members above.
        MsSql = MSSQL, sqlserver = MSSQL,
        MySql = MySQL,
        MYSQLDATABASE = EmbeddedMySQL, MySQLEmbedded = EmbeddedMySQL, Mysql = EmbeddedMySQL,
        SqlLite = SQLite, Sqlite = SQLite, sqlite = SQLite,
        External = MySQLClient,
        MSACCESS = Access
    }

    /// <summary>
    /// Values run 0–14 without gaps, and Memo is the highest of the database types; 15–18 are
    /// only used by the parameter menus and report sorting.
    /// </summary>
    public enum Fieldtype
    {
        Text = 0,
        Integer = 1,
        Varchar = 2,
        Double = 3,
        Color = 4,
        Id = 5,
        Bool = 6,
        DateTime = 7,
        HexByte = 8,
        HexInt = 9,
        Enumerable = 10,
        Float = 11,
        Short = 12,
        Byte = 13,
        Memo = 14,
        UInt32Value = 15,
        UInt64Value = 16,
        DynEnum = 17,
        EnumExtended = 18,

        // Names the data mappers and controls use for the members above.
        None = Text, TEXT = Text, STRING = Text, FTstring = Text, T_STRING = Text, Stringfield = Text,
        String = Text, Char = Text, COMBOBOX = Text, StringValue = Text,
        Character = Varchar,
        NUMERIC = Integer, INT = Integer, FTint = Integer, T_INTEGER = Integer, Intfield = Integer,
        /// <summary>
        /// Some aliases map to a differently named member, e.g. Decimal to Integer, so a Decimal
        /// field is handled exactly as an Integer one.
        /// </summary>
        Int = Integer, Decimal = Integer, Int32Value = Integer,
        DOUBLE = Double, FTdouble = Double, T_DOUBLE = Double, Doublefield = Double,
        T_COLOR = Color, Hex = Color, ColorValue = Color,
        QUOTEDSTRING = Id, QuotedString = Id, T_QSTRING = Id, FTid = Id, Long = Id, UnQuotedString = Id,
        Identity = Id,
        BOOL = Bool, BOOLFIELD = Bool, FTbool = Bool, T_BOOLEAN = Bool, BoolField = Bool, Boolean = Bool,
        BoolValue = Bool,
        /// <summary>
        /// Date and TIMESTAMP both equal DateTime, so they cannot be told apart after parsing.
        /// </summary>
        DATETIMEFIELD = DateTime, TIMESTAMP = DateTime, Date = DateTime,
        Hex2 = HexByte, Hex8 = HexInt, HexValue = HexInt,
        ENUM = Enumerable, Enum = Enumerable, EnumField = Enumerable, Enumfield = Enumerable,
        EnumValue = Enumerable, Custom = Enumerable,
        Multiline = Memo,
        ByteValue = Byte
    }

    /// <summary>
    /// Numbered from 0, so an unset field of this type holds None.
    /// </summary>
    public enum IODeviceType
    {
        None = 0,
        LabjackU3 = 1,
        LabjackU6 = 2,
        FTDI = 3,
        AlrevexLIN = 4,
        NL3000_LIN = 5,
        NL3000_USB = 6,
        KMDriver = 7,
        PCOMM = 8
    }
}
