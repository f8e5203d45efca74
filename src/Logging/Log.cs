using System;
using System.IO;

namespace Logging
{
  /// <summary>
  /// A text log file. An empty or null name is the general log, Log.txt beside the program; a
  /// name without a folder also goes beside the program unless location names the folder.
  /// Logging is one switch for the whole program: it starts off, and a Log made with logOn true
  /// switches it on (the settings, ApiDiag.SetLogging, a Lua OpenLog). While it is off no Log
  /// writes anything. Each entry is appended at once, so many Logs can share one file.
  /// </summary>
  public class Log
  {
    private static bool loggingOn = false;
    private static readonly object fileLock = new object();
    private readonly string fileName;
    private bool closed = false;

    /// <summary>
    /// With timeStamp the date and time are added to the name, so every recording in location
    /// gets its own file: "LOGIn" gives LOGIn_20240131_142500.txt, made at once and empty until
    /// its first entry.
    /// </summary>
    public Log(string name = "", bool logOn = false, string location = null, bool timeStamp = false)
    {
      if (logOn)
        loggingOn = true;
      if (string.IsNullOrEmpty(name))
        name = "Log.txt";
      if (timeStamp)
        name += DateTime.Now.ToString("_yyyyMMdd_HHmmss") + ".txt";
      fileName = Path.Combine(string.IsNullOrEmpty(location) ? AppDomain.CurrentDomain.BaseDirectory : location, name);
      if (timeStamp)
        Append("");
    }

    public string FileName
    {
      get { return fileName; }
    }

    /// <summary>
    /// Writes msg after the date and time.
    /// </summary>
    public void logging(string msg)
    {
      Write(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + msg);
    }

    /// <summary>
    /// Writes line as it is (records that carry their own time).
    /// </summary>
    public void logEntry(string line)
    {
      Write(line);
    }

    /// <summary>
    /// Entries after Close are not written.
    /// </summary>
    public void Close()
    {
      closed = true;
    }

    private void Write(string text)
    {
      if (!closed)
        Append(text + Environment.NewLine);
    }

    /// <summary>
    /// A file that cannot be written loses the text; logging never stops the caller.
    /// </summary>
    private void Append(string text)
    {
      if (!loggingOn)
        return;
      lock (fileLock)
      {
        try
        {
          File.AppendAllText(fileName, text);
        }
        catch (IOException)
        {
        }
        catch (UnauthorizedAccessException)
        {
        }
      }
    }
  }
}
