using System;
using System.Windows.Forms;
using System.IO;

namespace RALNEVAN.SharedComponents
{
  /// <summary>
  /// This class is used to keep a log of strings written to a trace file.
  /// </summary>
  public class TraceLog
  {
    /// <summary>
    /// Process-wide single writer shared by every caller; null means no file is open, and Write and
    /// OpenTraceFile both test it.
    /// </summary>
    private static StreamWriter _traceFileWriter = null;
    private static bool _flush = false;
    private static bool _active = false;

    /// <summary>
    /// Property to see if Trace Log is active
    /// </summary>
    public static Boolean isActive
    {
      get { return _active; }
    }

    /// <summary>
    /// Property to set whether the Trace Log is flushed after each write
    /// </summary>
    public static Boolean flush
    {
      set { _flush = value; }
    }

    /// <summary>
    /// write text to the Trace Log
    /// </summary>
    /// <param name="message">The message to be written</param>
    public static void Write(String message)
    {
      if (_traceFileWriter == null)
      {
        // The dropped message is handed to the warning so the user sees what was not logged.
        String[] putInQuotes = { message };
        Language.Dialogue(Language.STRING_KEYS.TRACE_FILE_NOT_OPEN, putInQuotes);
        return;
      }

      DateTime now = DateTime.Now;
      // Millisecond is appended as a plain number, so 5 ms prints as ".5", not ".005".
      String formatted_message = String.Format("{0}.{1}: {2}",
        now.ToString(), now.Millisecond, message);

      _traceFileWriter.WriteLine(formatted_message);
      if (_flush)
        _traceFileWriter.Flush();
    }

    public static void OpenTraceFile(String path)
    {
      // A second open while a file is already open is ignored, so the existing file keeps
      // receiving lines until CloseTraceFile.
      if (path != null && _traceFileWriter == null)
      {
        try
        {
          _traceFileWriter = File.CreateText(path);
          _active = true;
        }
        catch (IOException iox)
        {
          String[] exception = { iox.ToString() };
          Language.Dialogue(Language.STRING_KEYS.TRACE_FILE_CREATE_FAILED, exception);
        }
      }
    }

    /// <summary>
    /// Close the log file
    /// </summary>
    public static void CloseTraceFile()
    {
      if (_traceFileWriter != null)
        _traceFileWriter.Close();
      // Nulling the writer lets a later OpenTraceFile create a new file.
      _traceFileWriter = null;
      _active = false;
    }
  }
}
