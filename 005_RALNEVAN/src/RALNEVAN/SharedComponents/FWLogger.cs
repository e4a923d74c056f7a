/*
 * Writes timestamped lines to a text trace file, which OpenTraceFile must open before Write can
 * use it and CloseTraceFile closes. While no file is open, Write shows a localized dialogue
 * carrying the message instead. The flush setter chooses whether each line is flushed at once.
 */
using System;
using System.IO;
using System.Windows.Forms;

using Language = RALNEVAN.SharedComponents.LanguageAPI.LanguageAPI;
using Elements = RALNEVAN.SharedComponents.BindableElementsAPI.BindableElementsAPI;

namespace RALNEVAN.SharedComponents {
    public class FWLogger {
        public bool isActive { get { return _active; } }

        public bool flush { set { _flush = value; } }

        // If true execute calls to flush in Write method will flush the internal buffer buffer.
        // By default (false), the buffer is flushed when closed.

        private StreamWriter _traceFileWriter = null;

        private bool _flush = false;

        private bool _active = false;

        /// <summary>
        /// Lines look like "&lt;DateTime.Now&gt;.&lt;ms&gt;: message"; milliseconds are not
        /// zero-padded, so 7 ms prints as ".7".
        /// </summary>
        public void Write (string message) {

            if (_traceFileWriter == null) {
                string[] args = {message};
                Language.Dialogue (Language.STRING_KEYS.TRACE_FILE_NOT_OPEN, args);
                return;
            }

            DateTime now = DateTime.Now;
            string messageToWrite = now.ToString() + "." + now.Millisecond + ": " + message;
            _traceFileWriter.WriteLine(messageToWrite);
            if (_flush) _traceFileWriter.Flush();
        }


        public void OpenTraceFile (string path) {
            // A second open while a file is open is ignored, so the first path stays in use until
            // CloseTraceFile.
            if (path != null  &&  _traceFileWriter == null) {
                try {
                    _traceFileWriter = File.CreateText (path);
                    _active = true;
                } catch (IOException e) {
                    string[] args = {e.ToString()};
                    Language.Dialogue (Language.STRING_KEYS.TRACE_FILE_CREATE_FAILED, args);
                }
            }
        }


        /// <summary>
        /// With nothing open this only resets the fields, so repeated calls do no further work.
        /// </summary>
        public void CloseTraceFile () {
            if (_traceFileWriter != null) _traceFileWriter.Close();
            _traceFileWriter = null;
            _active = false;
        }

    }
}
