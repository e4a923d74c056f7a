/*
 * Keeps one process-wide trace file: OpenTraceFile opens it, Write appends timestamped lines, and
 * CloseTraceFile closes it and resets the state so it can be reopened. A Write with no open file
 * is reported through Language.Dialogue instead.
 */
using System;
using System.IO;

// Open a trace log file for writing

namespace STB.Messages {
  public class TraceLog {
    public static bool isActive { 
      get { 
        return _active; }
    }

    public static void Write(string message) {
      if (_traceFileWriter == null)
      {
        string[] args = { message };
        Language.Dialogue(Language.STRING_KEYS.TRACE_FILE_NOT_OPEN, args);
        return;
      }
      DateTime t = DateTime.Now;
      // Milliseconds are not zero-padded, so 7 ms shows as ".7".
      string s = string.Format("{0}.{1}: {2}",
          t.ToString(), t.Millisecond, message);
      _traceFileWriter.WriteLine(s);
      if (_flush) _traceFileWriter.Flush();
    }

    public static bool flush { set { _flush = value; } }

    public static void OpenTraceFile(string path) {
      if (path == null) return;
      // A second open while a file is open is ignored.
      if (_traceFileWriter != null) return;
      try {
        _traceFileWriter = File.CreateText(path);
        _active = true;
      } catch (IOException e) {
        string[] args = { e.ToString() };
        Language.Dialogue(Language.STRING_KEYS.TRACE_FILE_CREATE_FAILED, args);
      }
    }

    public static void CloseTraceFile() {
      if (_traceFileWriter != null)
        _traceFileWriter.Close();
      _traceFileWriter = null;
      _active = false;
    }

    private static bool _flush, _active;
    private static StreamWriter _traceFileWriter = null;
  }
}
