/*
 * Drives an embedded MySQL library through P/Invoke. MySqlDatabase opens a connection and keeps
 * the native handle DatabasePtr, and GetNewQuery returns a MyQuery bound to it. For statements
 * that return columns, MyQuery.Open creates a MyResult. MyResult stores the whole result, fills
 * the query's field list with one Field per column, and copies each fetched row's text into those
 * fields. Callers open the database, open a query, read fields, call Next until Eof and then
 * Close. Backup and Restore close the database, work on its folder, and reconnect with the stored
 * credentials.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Base;
using Logging;

namespace Mysql
{
  /// <summary>
  /// Runs statements through the database's connection. It shares its fieldlist with the MyResult
  /// it creates, so column values are read through that list.
  /// </summary>
  class MyQuery : Base.DMDQuery
  {
    /// <summary>
    /// The column count returned by the last Open; 0 when the statement returned no columns.
    /// </summary>
    private uint _Fieldcount = 0;
    private MySqlDatabase database;
    private MyResult _Result = null;

    public override DataBase dbase
    {
      get { return database; }
    }

    public uint FieldCount
    {
      get { return _Fieldcount; }
    }

    public override int NumerOfHeader { get; set; }

    public override bool Eof()
    {
      // No result counts as the end, whether the query was never opened, was closed, or found no
      // columns.
      if (_Result != null)
      {
        return _Result.eof;
      }
      return true;
    }

    public MyQuery(MySqlDatabase Database)
    {
      database = Database;
      // Fields created by MyResult copy this type from the list.
      fieldlist.dataBaseType = Database.dataBaseType;
    }

    /// <summary>
    /// Succeeds only for statements that return columns; the result then holds the first row
    /// already.
    /// </summary>
    public override bool Open()
    {
      bool success = false;
      if (_sqlText != "")
      {
        // Opensql returns the number of result columns. Only a positive count makes a result.
        _Fieldcount = database.connection.Opensql(_sqlText);
        if (_Fieldcount > 0) 
        {
          _Result = new MyResult(database, _Fieldcount, fieldlist);
          success = true;
        }
        return success;
      }
      return success;
    }

    public override void Close()
    {
      // Dropping the reference does not free native memory right away; that waits for MyResult's
      // finalizer.
      _Result = null;
    }

    public override void Next()
    {
      if (_Result != null)
      {
        _Result.Next();
      }
    }

    /// <summary>
    /// The text is stored even when empty, so a later Open uses the last statement given.
    /// </summary>
    public override bool ExecSql(string SqlText)
    {
      bool success = false;
      _sqlText = SqlText;
      if (SqlText != "")
      {
        // Success means Execsql returned a positive number.
        success = database.connection.Execsql(SqlText) > 0;
      }
      return success;
    }

    public override bool ExeIntUpdateQuery(string tabel, Base.IdBase Id)
    {
      bool result = false;
     // The generated statement is kept in _sqlText. If the field list yields an empty text,
     // nothing is executed and the result is false.
     _sqlText = fieldlist.GetIntUpdateQuery(tabel, Id.IdIdentifier, Id.Id, Id.IntId.ToString()); 
      if (_sqlText != "")
        result = database.connection.Execsql(_sqlText) > 0;

      return result;
    }

    public override bool ExeUpdateQuery(string tabel, Base.IdBase Id)
    {
      bool result = false;
      _sqlText = fieldlist.GetUpdateQuery(tabel, Id);
      if (_sqlText != "")
        result = database.connection.Execsql(_sqlText) > 0;
      return result;
    }

    public override bool ExeInsertQuery(string tabel, Base.IdBase Id)
    {
      bool result = false;
      _sqlText = fieldlist.GetInsertQuery(tabel, Id.IdIdentifier, Id.Id, false);
      if (_sqlText != "")
        result = database.connection.Execsql(_sqlText) > 0;
      return result;
    }
    public override bool ExeCreateQuery(string tabel, Base.IdBase Id)
    {
      bool result = false;
      _sqlText = fieldlist.GetCreateQuery(tabel, Id.IdIdentifier, true);
      if (_sqlText != "")
        result = database.connection.Execsql(_sqlText) > 0;
      return result;
    }
  }

  /// <summary>
  /// Stored result set of one query: reads column metadata into the shared field list and copies
  /// each row's values into it.
  /// </summary>
  class MyResult
  {
    /// <summary>
    /// The native result handle from mysql_store_result. It is freed only in the finalizer.
    /// </summary>
    public IntPtr QResult;
    /// <summary>
    /// Counts fetched rows, so it is 1 once the constructor has moved to the first row.
    /// </summary>
    public UInt64 Recno;
    public bool eof;

    /// <summary>
    /// Field order and sizes must match the native field structure exactly, since instances are
    /// read straight from native memory.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct tfields
    {
      [MarshalAs(UnmanagedType.LPStr)]
      public string        name;             /* Name of column */
      [MarshalAs(UnmanagedType.LPStr)]
      public string        org_name;         /* Original column name, if an alias */
      [MarshalAs(UnmanagedType.LPStr)]
      public string        table;            /* Table of column if column was a field */
      [MarshalAs(UnmanagedType.LPStr)]
      public string        org_table;        /* Org table name if table was an alias */
      [MarshalAs(UnmanagedType.LPStr)]
      public string        db;               /* Database for table */
      [MarshalAs(UnmanagedType.LPStr)]
      public string        catalog;          /* Catalog for table */
      [MarshalAs(UnmanagedType.LPStr)]
      public string        def;              /* Default value (set by mysql_list_fields) */
      [MarshalAs(UnmanagedType.U8)]
      public ulong length;                   /* Width of column (create length) */
      [MarshalAs(UnmanagedType.U8)]
      public ulong max_length;               /* Max width for selected set */
      [MarshalAs(UnmanagedType.U4)]
      public uint name_length;
      [MarshalAs(UnmanagedType.U4)]
      public uint org_name_length;
      [MarshalAs(UnmanagedType.U4)]
      public uint table_length;
      [MarshalAs(UnmanagedType.U4)]
      public uint org_table_length;
      [MarshalAs(UnmanagedType.U4)]
      public uint db_length;
      [MarshalAs(UnmanagedType.U4)]
      public uint catalog_length;
      [MarshalAs(UnmanagedType.U4)]
      public uint def_length;
      [MarshalAs(UnmanagedType.U4)]
      public uint flags;                   /* Div flags */
      [MarshalAs(UnmanagedType.U4)]
      public uint decimals;                /* Number of decimals in field */
      [MarshalAs(UnmanagedType.U4)]
      public uint charsetnr;               /* Character set */
      [MarshalAs(UnmanagedType.U1)]
      public byte _type; /* Type of field. Se mysql_com.h for types */
    } ;

    /// <summary>
    /// The library is loaded by this relative path from the mysqlembeddeddata folder.
    /// </summary>
    [DllImport("mysqlembeddeddata\\libmysqld.dll")]
    static extern IntPtr mysql_store_result(IntPtr mysql);

    [DllImport("mysqlembeddeddata\\libmysqld.dll")]
    static extern IntPtr mysql_fetch_field_direct(IntPtr result, Int32 FieldNr);

    [DllImport("mysqlembeddeddata\\libmysqld.dll")]
    static extern IntPtr mysql_fetch_row(IntPtr result);

    [DllImport("mysqlembeddeddata\\libmysqld.dll")]
    static extern IntPtr mysql_fetch_lengths(IntPtr result);

    [DllImport("mysqlembeddeddata\\libmysqld.dll")]
    static extern IntPtr mysql_free_result(IntPtr mysql);

    private Base.FieldList myFieldList;
    /// <summary>
    /// Off by default; when it is off, conversion errors are swallowed without logging.
    /// </summary>
    private bool _DebugLogging = false;

    public bool Debuglogging
    {
      get { return _DebugLogging; }
      set { _DebugLogging = value; }
    }
    
    /// <summary>
    /// Copies length consecutive structs starting at arrayPtr into a managed array; returns null
    /// for a null pointer. Example: 3 IntPtr fields on 64 bit read 8 bytes each at offsets 0, 8 and
    /// 16.
    /// </summary>
    private static Array MarshalArray(Type structureType, IntPtr arrayPtr, int length)
    {
      if (structureType == null)
      {
        throw new ArgumentNullException("structureType");
      }

      if (!structureType.IsValueType)
      {
        throw new ArgumentException("Only struct types are supported.", "structureType");
      }

      if (length < 0)
      {
        throw new ArgumentOutOfRangeException("length", length, "length must be equal to or greater than zero.");
      }

      if (arrayPtr == IntPtr.Zero)
      {
        return null;
      }

      // For IntPtr this is 4 bytes in a 32-bit process and 8 in a 64-bit one, matching the row's
      // pointer array.
      int structureSize = Marshal.SizeOf(structureType);
      Array array = Array.CreateInstance(structureType, length);
      for (int index = 0; index < length; index++)
      {
        object structure = Marshal.PtrToStructure(new IntPtr(((long)arrayPtr) + structureSize * index), structureType);
        array.SetValue(structure, index);
      }

      return array;
    }

    /// <summary>
    /// The column lengths are C unsigned longs: 4 bytes on Windows, pointer-sized on Linux.
    /// </summary>
    private static uint[] FetchLengths(IntPtr lengths, int count)
    {
      uint[] result = new uint[count];
      // The 8-byte width is used only outside Windows in a 64-bit process. There each length is
      // read at i * 8 and cast to its low 32 bits; everywhere else 4 bytes are read at i * 4.
      bool wide = Environment.OSVersion.Platform != PlatformID.Win32NT && IntPtr.Size == 8;
      for (int i = 0; i < count; i++)
        result[i] = wide ? (uint)Marshal.ReadInt64(lengths, i * 8) : (uint)Marshal.ReadInt32(lengths, i * 4);
      return result;
    }

    /// <summary>
    /// Returns the value of column index in the current row, or an empty string when there is no
    /// row or reading fails.
    /// </summary>
    public string FieldValue(int index)
    {
      string result = "";
      // RecPtr is zero past the last row, so reading after the end gives an empty string.
      if (RecPtr != IntPtr.Zero)
      {
        // Each call converts the whole row's pointer array again; nothing is cached between calls.
        IntPtr[] rec = (IntPtr[])MarshalArray(typeof(IntPtr), RecPtr, (int)_FieldCount);
        IntPtr lengths = mysql_fetch_lengths(QResult);
        uint[] lenghts;
        if (lengths != IntPtr.Zero)
        {
          lenghts = FetchLengths(lengths, (int)_FieldCount);
          // Columns are converted in order, and the loop stops right after column index, so the
          // result holds that column's text.
          for (int i = 0; i < (int)_FieldCount; i++)
          {
            try
            {
              // Values are read with their explicit length, so they may contain zero bytes and
              // need not be null-terminated.
              result = Marshal.PtrToStringAnsi(rec[i], (int)lenghts[i]);
            }
            catch (Exception exept)
            {
              if (_DebugLogging)
                log.logging("mysql: " + exept.Message);
              result = "";
            }
            if (i == index)
              break;
          }
        }
      }
      return result;
    }

    private Base.Field FieldByName(string FieldName)
    {
      return (Field)myFieldList.getFieldByName(FieldName);
    }

    private uint _FieldCount;
    /// <summary>
    /// Pointer to the current row from mysql_fetch_row; zero once the rows are exhausted.
    /// </summary>
    private IntPtr RecPtr;
    private IntPtr FieldPtr;
    private Base.DataBase _Database;

    public MyResult(MySqlDatabase Database, uint FieldCount, Base.FieldList fieldList)
    {
      _FieldCount = FieldCount;
      _Database = Database;
      myFieldList = fieldList;
      // The field list is shared with the query and cleared here, so fields from any earlier
      // result are dropped.
      myFieldList.fieldList.Clear();
      // Fetches the entire result to the client at once. A null handle ends construction with an
      // exception, so a MyResult always has a result.
      QResult = mysql_store_result(Database.DatabasePtr);
      if (QResult != IntPtr.Zero)
      {
        // Fields are added in column index order, and Next relies on fieldList[i] being column i.
        for (int i = 0; i <  (Int64)_FieldCount; i++)
        {
          FieldPtr = mysql_fetch_field_direct(QResult, i);
          tfields fr = (tfields)Marshal.PtrToStructure(FieldPtr, typeof(tfields));

          // create an Idb filed for a fieldlist
          Base.Field iDbfield = new Base.Field();
          iDbfield.Name = fr.name;
          iDbfield.PropertyName = fr.name;
          iDbfield.org_table = fr.org_table;
          // max_length is the widest value in the whole stored set; Next overwrites it with each
          // row's actual length.
          iDbfield.datalength = (int)fr.max_length;
          // Maps the native type code to a name; any code not listed becomes "Unknown".
          switch (fr._type)
          {
            case 0xfc:
              iDbfield.strType = "FIELD_TYPE_BLOB";
              break;
            case 0xa:
              iDbfield.strType = "FIELD_TYPE_DATE";
              break;
            case 0xc:
              iDbfield.strType = "FIELD_TYPE_DATETIME";
              break;
            case 0x0:
              iDbfield.strType = "FIELD_TYPE_DECIMAL";
              break;
            case 0x5:
              iDbfield.strType = "FIELD_TYPE_DOUBLE";
              break;
            case 0xf7:
              iDbfield.strType = "FIELD_TYPE_ENUM";
              break;
            case 0x4:
              iDbfield.strType = "FIELD_TYPE_FLOAT";
              break;
            case 0xff:
              iDbfield.strType = "FIELD_TYPE_GEOMETRY";
              break;
            case 0x9:
              iDbfield.strType = "FIELD_TYPE_INT24";
              break;
            case 0x3:
              iDbfield.strType = "FIELD_TYPE_LONG";
              break;
            case 0xfb:
              iDbfield.strType = "FIELD_TYPE_LONG_BLOB";
              break;
            case 0x8:
              iDbfield.strType = "FIELD_TYPE_LONGLONG";
              break;
            case 0xfa:
              iDbfield.strType = "FIELD_TYPE_MEDIUM_BLOB";
              break;
            case 0xe:
              iDbfield.strType = "FIELD_TYPE_NEWDATE";
              break;
            case 0x6:
              iDbfield.strType = "FIELD_TYPE_NULL";
              break;
            case 0xf8:
              iDbfield.strType = "FIELD_TYPE_SET";
              break;
            case 0x2:
              iDbfield.strType = "FIELD_TYPE_SHORT";
              break;
            case 0xfe:
              iDbfield.strType = "FIELD_TYPE_STRING";
              break;
            case 0xb:
              iDbfield.strType = "FIELD_TYPE_TIME";
              break;
            case 0x7:
              iDbfield.strType = "FIELD_TYPE_TIMESTAMP";
              break;
            case 0x1:
              iDbfield.strType = "FIELD_TYPE_TINY";
              break;
            case 0xf9:
              iDbfield.strType = "FIELD_TYPE_TINY_BLOB";
              break;
            case 0xfd:
              iDbfield.strType = "FIELD_TYPE_VAR_STRING";
              break;
            case 0xd:
              iDbfield.strType = "FIELD_TYPE_YEAR";
              break;
            default:
              iDbfield.strType = "Unknown";
              break;
          }
          myFieldList.fieldList.Add(iDbfield);
          // Each field gets the list's database type, which the query set from the database.
          iDbfield.dataBaseType = myFieldList.dataBaseType;
        }

        // Moves to the first row at once, so eof is already true for an empty result.
        Next();
      }
      else
        throw new InvalidOperationException("Result cannot be null");
    }

    ~MyResult()
    {
      // Frees the native result only when the garbage collector finalizes this object.
      if (QResult != IntPtr.Zero)
        mysql_free_result(QResult);
    }

    public void Next()
    {
      // mysql_fetch_row returns null when there are no more rows, which sets eof.
      RecPtr =  mysql_fetch_row(QResult);
      if (RecPtr == IntPtr.Zero)
      {
        eof = true;
        return;
      }
      else
      {
        eof = false;
        Recno++;
        // Reused for each column; a failed conversion stores an empty string for that column.
        string result = "";
        if (RecPtr != IntPtr.Zero)
        {
          IntPtr[] rec = (IntPtr[])MarshalArray(typeof(IntPtr), RecPtr, (int)_FieldCount);
          IntPtr lengths = mysql_fetch_lengths(QResult);
          uint[] lenghts;
          if (lengths != IntPtr.Zero)
          {
            lenghts = FetchLengths(lengths, (int)_FieldCount);
            for (int i = 0; i < (int)_FieldCount; i++)
            {
              try
              {
                result = Marshal.PtrToStringAnsi(rec[i], (int)lenghts[i]);
              }
              catch (Exception exept)
              {
                if (_DebugLogging)
                  log.logging(exept.Message);
                result = "";
              }
              
              // Field order in the list matches column order, because the constructor added the
              // fields by column index.
              myFieldList.fieldList[i].Value = result;
              // The real byte length of this row's value, which can be shorter than the column's
              // max_length.
              myFieldList.fieldList[i].datalength = (int)lenghts[i];
            }
          }
        }
      }
    }
    /// <summary>
    /// Each result has its own log writing to DSGlog.txt, used only when Debuglogging is on.
    /// </summary>
    Logging.Log log = new Log("DSGlog.txt", false, null, false);
  }

  /// <summary>
  /// Owns the connection and the native handle. It remembers the database name and credentials from
  /// Open, so Backup and Restore can reconnect through localOpen.
  /// </summary>
  class MySqlDatabase : Base.DataBase
  {
    /// <summary>
    /// The native handle from Connect, passed to mysql_store_result; zero means not connected.
    /// </summary>
    public IntPtr DatabasePtr;
    /// <summary>
    /// The database's own folder, set by Open or Restore; Backup does nothing while it is empty.
    /// </summary>
    private string databaseLocation = "";
    private string dataLocation = "";
    private string dbaseName = "";
    private string host = "";
    private string user = "";
    private string passwd = "";

    public MySqlDatabase(Base.Connection dbconnection)
    {
      dataBaseType = Base.DataBaseType.Mysql;
      connection = dbconnection;
      // The root folder that holds one subfolder per database.
      dataLocation = connection.Location;
    }

    public override void Restore(string database, string Host = "", string User = "", string Passwd = "", string pad = "")
    {
      // If the archive file does not exist, Restore does nothing at all.
      if (System.IO.File.Exists(pad) == true)
      {
        try
        {
          // The database is closed before its files are overwritten from the archive, then
          // reopened. The server keeps its tables open until they are flushed.
          connection.Execsql("FLUSH TABLES");
          close();
          System.IO.FileStream fs = System.IO.File.OpenRead(pad);
          // For example, a root of "data" and a database "Sales" give "data\sales".
          databaseLocation = System.IO.Path.Combine(dataLocation, database.ToLower());
          ZipEmbed.Zip.ExtractZipStream(fs, databaseLocation);
          if (connection != null)
            localOpen();
        }
        catch (Exception exept)
        {
          // The archive path is put on the first line of the message, and the original error is
          // kept as the inner exception.
          throw new Exception(pad + "\n" + exept.Message, exept);          
        }
      }
    }

    public override void Backup(string database, string Host = "", string User = "", string Passwd = "", string location = "")
    {
      // Backup runs only after Open or Restore has set the data directory.
      if (!string.IsNullOrEmpty(databaseLocation))
      {
        close();
        ZipEmbed.Zip zb = new ZipEmbed.Zip();
        zb.CreateZip(database, databaseLocation + "\\");
        // Reconnects with the name and credentials stored by the last successful Open.
        if (connection != null)
          localOpen();
      }
    }

    private bool localOpen()
    {
      if (connection != null)
      {
        Active = connection.Open();
        if (System.IO.Directory.Exists(databaseLocation) == false)
          System.IO.Directory.CreateDirectory(databaseLocation);
      }
      // dbaseName is set only by Open, so without a prior Open no new connection is made.
      if ((dbaseName != "") && Active)
        DatabasePtr = connection.Connect(dbaseName, host, user, passwd);
      Opened = DatabasePtr != IntPtr.Zero;
      return Opened;
    }

    public override bool Open(string database, string Host = "", string User = "", string Passwd = "")
    {
      Active = connection.Open();
      // Each database lives in its own folder under the connection location, created if missing.
      // The server (my.cnf: lower_case_table_names) names that folder in lower case.
      databaseLocation = System.IO.Path.Combine(connection.Location, database.ToLower());
      if ((connection != null) && (System.IO.Directory.Exists(databaseLocation) == false))
          System.IO.Directory.CreateDirectory(databaseLocation);
      databaseName = database;
      // Credentials are stored only when the name is not empty and the connection opened, so
      // localOpen reuses the last pair that got this far.
      if ((databaseName != "") && Active)
      {
        databaseName = database;
        host = Host;
        user = User;
        passwd = Passwd;
        dbaseName = database;
        DatabasePtr = connection.Connect(databaseName, Host, User, Passwd);
      }
      // Opened reports whether Connect returned a non-zero handle.
      Opened = DatabasePtr != IntPtr.Zero;
      return Opened;
    }
    public override Base.DMDQuery GetNewQuery()
    {
      // Every query shares this database, its connection and its DatabasePtr.
      return new MyQuery(this);
    }
  }
}
