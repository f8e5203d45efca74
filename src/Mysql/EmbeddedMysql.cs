/*
 * Implements Connection on top of the embedded MySQL server library through P/Invoke. Callers must
 * run Open first, which starts the embedded server on the given location and allocates a handle in
 * ptr. Connect then binds that handle to a database and stores the result in mysql, which Execsql,
 * Opensql and Close use. Logging goes through log.logging under two flags: Debuglogging reports
 * successes and failures, while logging adds only failure messages. MyField is a property bag
 * describing one result column.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Base;
using Logging;

namespace Mysql
{
  class EmbeddedMysql : Connection
  {
    private IntPtr ptr = IntPtr.Zero;
    private IntPtr mysql = IntPtr.Zero;
    private IntPtr result = IntPtr.Zero;
    /// <summary>
    /// Column count of the last successful Opensql query.
    /// </summary>
    private uint fieldCount = 0;
    private string mysqlLocation = "";
    private bool _logging = false;
    private bool _DebugLogging = false;

    [DllImport("mysqlembeddeddata\\libmysqld.dll")]
    static extern int mysql_server_init(int argc, string[] argv, string[] groups);

    [DllImport("mysqlembeddeddata\\libmysqld.dll")]
    static extern IntPtr mysql_init(IntPtr mysql);

    [DllImport("mysqlembeddeddata\\libmysqld.dll")]
    static extern void mysql_server_end();

    [DllImport("mysqlembeddeddata\\libmysqld.dll")]
    static extern IntPtr mysql_real_connect(IntPtr mysql, string host,
                                                          string user,
                                                          string passwd,
                                                          string db,
                                                          uint port,
                                                          string unix_socket,
                                                          uint client_flag);

    [DllImport("mysqlembeddeddata\\libmysqld.dll")]
    static extern uint mysql_field_count(IntPtr mysql);

    [DllImport("mysqlembeddeddata\\libmysqld.dll")]
    static extern string mysql_error(IntPtr mysql);

    [DllImport("mysqlembeddeddata\\libmysqld.dll")]
    static extern ulong mysql_affected_rows(IntPtr mysql);

    [DllImport("mysqlembeddeddata\\libmysqld.dll")]
    static extern int mysql_query(IntPtr mysql, string query);

    [DllImport("mysqlembeddeddata\\libmysqld.dll")]
    static extern IntPtr mysql_fetch_field(IntPtr result);

    [DllImport("mysqlembeddeddata\\libmysqld.dll")]
    static extern void mysql_close(IntPtr mysql);

    public bool logging 
    {
      get { return _logging; }
      set { _logging = value; }
    }

    public bool Debuglogging
    {
      get { return _DebugLogging; }
      set { _DebugLogging = value; }
    }

    public EmbeddedMysql(string location)
    {
      mysqlLocation = location;
      Location = location;
    }

    #region Connection - Members
    public override Boolean Open()
    {
      // The empty first entry fills the argv slot that conventionally holds the program name;
      // InnoDB is disabled.
      string[] mysqld_options = {   "",
                                    "--basedir=" + mysqlLocation,
                                    "--datadir=" + mysqlLocation,
                                    "--skip-innodb"};

      // The group list ends with null, which marks its end for the native call.
      string[] mysqld_groups = { "libmysqd_server", "libmysqd_client", null };
      if (_DebugLogging) 
        log.logging("Open mysql connection with arguments: \n" + mysqld_options[1] + "\n" +
                                                                 mysqld_options[2] + "\n" +
                                                                 mysqld_options[3]);
      // Only a return value of 1 is treated as failure here.
      if (mysql_server_init(mysqld_options.Length, mysqld_options, mysqld_groups) == 1)
      {
        if (_DebugLogging)
          log.logging("Open mysql connection with arguments Failed: \n" + mysqld_options[1] + "\n" +
                                                                          mysqld_options[2] + "\n" +
                                                                          mysqld_options[3]);
        return false;
      }
      // If mysql_init throws, for example because the DLL cannot load, the message is logged and
      // ptr stays zero, so the check below returns false.
      try
      {
        ptr = mysql_init(IntPtr.Zero);
      }
      catch (Exception exept)
      {
        log.logging(exept.Message);
      }

      // This failure is logged whatever the logging flags are set to.
      if (ptr == IntPtr.Zero)
      {
        log.logging("Open mysql connection with arguments: \n " + mysqld_options[1] + "\n" +
                                                                  mysqld_options[2] + "\n" +
                                                                  mysqld_options[3] +
                                                                  "\nReturned null pointer.");
        return false;
      }

      opened = true;
      return true;
    }

    public override void Close()
    {
      // Closes the handle returned by Connect, not the one from Open.
      mysql_close(mysql);
      if (opened)
        opened = false;
    }

    public override IntPtr Connect(string database, string host = "", string user = "", string passwd = "")
    {
      // Empty host, user and password and port 0 are always passed, whatever arguments are given,
      // so only database selects the target; ptr must come from a successful Open.
      mysql = mysql_real_connect(ptr, "" , "", "", database, 0, null, 0);
      if (mysql == IntPtr.Zero)
      {
        if (_DebugLogging || logging)
        log.logging("Error while Connecting to database: " + database);
      }
      else
      {
        if (_DebugLogging) 
          log.logging("Connected to database: " + database);
      }
      // IntPtr.Zero signals failure to the caller.
      return mysql;
    }

    public override ulong Execsql(string query )
    {
      ulong result = 0;
      // mysql_query returns 0 on success.
      if (mysql_query(mysql, query) == 0)
      {
        result = mysql_affected_rows(mysql);
        // Zero affected rows is reported as 1, so a successful SELECT or DDL still counts as
        // success; 0 means only that the query call returned an error.
        if (result == 0)
          result = 1;
        if (_DebugLogging) 
          log.logging("Query : \n " + query + "\n Executed");
      }
      else 
      {
        if (_DebugLogging || logging) 
          log.logging("Query : \n " + query + "\n not Executed");
      }
      return result;
    }

    /// <summary>
    /// Returns the number of result columns, for example 2 for "SELECT a, b FROM t". It returns 0
    /// when the query fails and also for statements that produce no result set.
    /// </summary>
    public override uint Opensql(string query)
    {
      if (Execsql(query) > 0)
      {
        fieldCount = mysql_field_count(mysql);
        return fieldCount;
      }
      else
      {
        if (_DebugLogging || logging) 
          log.logging("Query : \n " + query + "\n Failed!");
      }
      return 0;
    }
    #endregion Connection - Members
  }

  /// <summary>
  /// Holds one result column's metadata: names, default, value, lengths, flags, decimals and a raw
  /// type byte with a text form.
  /// </summary>
  class MyField
  {
    public string Name { get; set; }
    public string table { get; set; }
    public string org_table { get; set; }
    public string db { get; set; }
    public string def { get; set; }
    public string Value { get; set; }

    public ulong Length { get; set; }
    public ulong Max_length { get; set; }

    public uint flags { get; set; }
    public uint decimals { get; set; }

    public byte Field_Type { get; set; }

    public string strType { get; set; }

    public MyField()
    {
    }
  }
}
