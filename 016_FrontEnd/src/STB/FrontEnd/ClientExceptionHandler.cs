/*
 * Turns exceptions passed to HandleException into user dialogs, writes a crash file in every
 * branch and traces to TraceLog when it is active. Exceptions are sorted by exact runtime type. An
 * access violation shows a dialog and asks the application to exit. A COM error whose message
 * holds one of five recognised HRESULT texts shows a dialog and disconnects the traffic board. The
 * user and disconnect exception types show their own message, and anything else, including a COM
 * error with an unrecognised HRESULT, gets a general dialog chosen by whether the process is
 * terminating and whether an inner exception exists.
 */
using System;
using System.Windows.Forms;
using STB.Utilities;
using STB.Messages;
using STB.Simulator;
using System.Runtime.InteropServices;
using STB.Board;

namespace STB.FrontEnd
{
    public class ClientExceptionHandler : ExceptionHandler
    {
        /// <summary>
        /// Longest exception text CapMessage keeps before it appends "...".
        /// </summary>
        private const int ExceptionTextMaxLen = 1500;

        /// <summary>
        /// Board to disconnect on communication failures; it stays null until Program assigns it,
        /// and the Disconnect calls are skipped while it is null.
        /// </summary>
        private TrafficBoard _tb;
        /// <summary>
        /// Write-only; each loader in Program replaces it with the board it is about to run, so a
        /// disconnect targets the current board.
        /// </summary>
        public TrafficBoard trafficBoard
        {
            set
            {
                _tb = value;
            }
        }

        protected override void HandleException(Exception exception, bool isTerminating)
        {
            // Substitutes a generic exception so the GetType, Message and ToString calls below
            // never run on null.
            if (exception == null)
                exception = new Exception("Unknown unhandled Exception was occurred!");

            if (TraceLog.isActive)
                TraceLog.Write("> ClientExceptionHandler: " + exception);

            // Exact type comparison, so a subclass of AccessViolationException does not take this
            // branch and ends in the general handler instead.
            if (exception.GetType() == typeof(AccessViolationException))
            {
                // The crash file is written before its path is put into the dialog parameters.
                MakeCrashFile(exception);
                string[] p = { GetCrashFilePath(), CapMessage(exception.ToString()), FlightSimulator.GetSimulatorName() };
                Language.Dialogue(Language.STRING_KEYS.AccessViolation, p);
                try
                {
                    // A failure to exit is only traced; the return below ends handling either way.
                    Application.Exit();
                }
                catch (Exception e)
                {
                    if (TraceLog.isActive)
                        TraceLog.Write("< ClientExceptionHandler: Application Exit Error " + e);
                }
                return;
            }
            else if (exception.GetType() == typeof(COMException))
            {
                // SimConnect RTM won't talk to FSX SP2, and vice-versa, so there are multiple ways this can happen
                string[] p = { GetCrashFilePath(), FlightSimulator.GetSimulatorName() };
                // Template where {0} is the crash file path and {1} the simulator name, matching
                // the order of p; each known SP1/SP2 case prefixes its own HRESULT line before
                // formatting.
                string s2 = "A Communications error occurred between {1} and STB.  This typically happens when {1} crashes and sometimes when {1} is closed while STB is still connected.  You will be automatically disconnected; please restart the {1} and reconnect by clicking the \"Connect\" button in the main STB window.  If this error occurred in other circumstances, please report it to Contoso Labs via https://support.example/forum.\n\nA copy of this message may be found in:\n{0}.";

                // Stays false when the message contains none of the five HRESULT texts; the COM
                // exception then falls through to the general error branch below without
                // disconnecting.
                bool known = false;

                // RTM end of communication
                if (exception.Message.Contains("HRESULT: 0xC000013C"))
                {
                    MakeCrashFile(exception);
                    Language.Dialogue(Language.STRING_KEYS.FsRtmRuntimeException, p);

                    known = true;
                }

                // RTM couldn't talk to FSX SP2
                else if (exception.Message.Contains("HRESULT: 0xC000014B"))
                {
                    MakeCrashFile(exception);
                    Language.Dialogue(Language.STRING_KEYS.ConnectionTimedOutMessage, p);

                    known = true;
                }

                // SP1 end of transmission
                else if (exception.Message.Contains("HRESULT: 0xC0000120"))
                {
                    MakeCrashFile(exception);
                    Language.Dialogue(string.Format("HRESULT: 0xC0000120.\n" + s2, p));

                    known = true;
                }

                // SP1 closed
                else if (exception.Message.Contains("HRESULT: 0xC00000B0"))
                {
                    MakeCrashFile(exception);
                    Language.Dialogue(string.Format("HRESULT: 0xC00000B0.\n" + s2, p));

                    known = true;
                }

                // SP2 closed
                else if (exception.Message.Contains("HRESULT: 0xC000020D"))
                {
                    MakeCrashFile(exception);
                    Language.Dialogue(string.Format("HRESULT: 0xC000020D.\n" + s2, p));

                    known = true;
                }

                // Everything handled disconnection.
                if (known)
                {
                    // Disconnects only for a recognised HRESULT and only if a board has been
                    // assigned.
                    if (_tb != null)
                        _tb.Disconnect();
                    if (TraceLog.isActive)
                        TraceLog.Write("< ClientExceptionHandler: Handled as a HRESULT");
                    return;
                }

            }

            // A COMException reaching here matches neither this nor the next type check and ends
            // in the general branch.
            if (exception.GetType() == typeof(StbUserException))
            {
                if (TraceLog.isActive)
                    TraceLog.Write(string.Format("HandleException: StbUserException {0}\n\n{1}", exception.Message, exception.InnerException));
                MakeCrashFile(exception);
                // When an inner exception exists, it is appended after a blank line.
                if (exception.InnerException == null)
                    Messages.Language.Dialogue(exception.Message);
                else
                    Messages.Language.Dialogue(String.Format("{0}\n\n{1}", exception.Message, exception.InnerException));
                 
            }
            else if (exception.GetType() == typeof(StbDisconnectException))
            {
                if (TraceLog.isActive)
                    TraceLog.Write(string.Format("HandleException: StbDisconnectException {0}\n\n{1}", exception.Message, exception.InnerException));
                MakeCrashFile(exception);
                // The board is disconnected before the dialog is shown.
                if (_tb != null)
                    _tb.Disconnect();
                if (exception.InnerException == null)
                    Language.Dialogue(exception.Message);
                else
                    Language.Dialogue(String.Format("{0}\n\n{1}", exception.Message, exception.InnerException));
            }
            else
            {
                Exception iex = exception.InnerException;
                MakeCrashFile(exception);
                if (iex == null)
                {
                    string[] p = { GetCrashFilePath(), CapMessage(exception.ToString()) };
                    // isTerminating selects the terminating variant of the message key.
                    if (isTerminating)
                        Language.Dialogue(Language.STRING_KEYS.GENERAL_ERROR_TERMINATING, p);
                    else
                        Language.Dialogue(Language.STRING_KEYS.GENERAL_ERROR, p);
                }
                else
                {
                    // Three parameters: crash file path, the capped outer exception text and the
                    // capped inner exception text.
                    string[] p = {GetCrashFilePath(), CapMessage(exception.ToString()), CapMessage(iex.ToString())};
                    if (isTerminating)
                        Language.Dialogue(Language.STRING_KEYS.GENERAL_ERROR_PLUS_INNER_TERMINATING, p);
                    else
                        Language.Dialogue(Language.STRING_KEYS.GENERAL_ERROR_PLUS_INNER, p);
                }
            }
        }
        /// <summary>
        /// Trims text longer than 1500 characters: a 2000-character trace becomes its first 1500
        /// characters plus "...", 1503 in all, while text of 1500 characters or fewer is returned
        /// unchanged.
        /// </summary>
        private string CapMessage(string text)
        {
            return text.ToString().Length > ExceptionTextMaxLen
                ? text.ToString().Substring(0, ExceptionTextMaxLen)+ "..."
                : text.ToString();
        }
    }
}
