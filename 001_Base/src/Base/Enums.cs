namespace Base
{
    /// <summary>
    /// Numbers are explicit, so reordering or inserting members leaves existing values unchanged.
    /// </summary>
    public enum DataBaseType
    {
        MSSQL = 0,
        MySQL = 1,
        EmbeddedMySQL = 2,
        SQLite = 3,
        MySQLClient = 4,
        Access = 5
    }

    /// <summary>
    /// Values run 0–14 without gaps, and Memo is the highest.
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
        Memo = 14
    }

    public enum IODeviceType
    {
        None = 0,
        LabjackU3 = 1,
        LabjackU6 = 2,
        FTDI = 3
    }
}
