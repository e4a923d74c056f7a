/*
 * Writes timestamped trace lines to a text file: OpenTraceFile creates the writer and sets the
 * logger active, Write appends each line through it, and CloseTraceFile closes the writer and
 * resets both fields.
 */
using System;

namespace STB.Messages
{

public class FWLogger {

    System.IO.StreamWriter _traceFileWriter;
    bool _flush;
    bool _active;

    public bool isActive
        { get { return _active; } }

    public bool flush
        { set { _flush = value;} }

    public void Write(string message){
        if (_traceFileWriter == null){
            string [] messageParams = {message};
            Language.Dialogue(Language.STRING_KEYS.TRACE_FILE_NOT_OPEN, messageParams);
            return;
        }

        System.DateTime currentTime = System.DateTime.Now;
        // Milliseconds are not zero-padded, so 7 ms shows as ".7" after the time text.
        string writeString = string.Format("{0}.{1}: {2}", currentTime.ToString(), currentTime.Millisecond, message);
        _traceFileWriter.WriteLine(writeString);
        // Without flushing, lines may stay buffered until the writer is closed.
        if (_flush){
            _traceFileWriter.Flush();
        }
    }

    public void OpenTraceFile(string path){
        if (path != null){
            // An open call while a writer exists is ignored, so the first file stays in use.
            if (_traceFileWriter == null){
                try{
                    _traceFileWriter = System.IO.File.CreateText(path);
                    _active = true;
                }
                catch (System.IO.IOException exc){
                    string [] messageParams = {exc.ToString()};
                    Language.Dialogue(Language.STRING_KEYS.TRACE_FILE_CREATE_FAILED, messageParams);
                }
            }
        }
    }
    public void CloseTraceFile(){
        if (_traceFileWriter != null){
            _traceFileWriter.Close();
        }
        // Resetting runs even if nothing was open, so closing twice causes no error.
        _traceFileWriter = null;
        _active = false;
    }
}
}
