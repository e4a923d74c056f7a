/*
 * Installs or updates MakeRwys.exe in the simulator folder when needed, then runs it on a
 * background thread and reports the result to subscribers of an end event. Run is the entry point:
 * it asks MakeRunwayDeployment.ManagedDeployment to install or update the executable, refuses to
 * start while a MakeRwys process exists, and shows the warning dialogue unless it is suppressed.
 * It then hands off to a BackgroundWorker. DoWork starts the process and waits for it; any
 * exception it throws is captured by the worker, and WorkComplete turns it into the string passed
 * to the event.
 */
using FSObjects;
using System;

using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using STB.SharedComponents;
using System.Threading;
using System.Timers;

namespace STB.SharedComponents
{
    public class MakeRunwaysManager
    {
        /// <summary>
        /// Passed to end-event handlers when MakeRwys exits with code 0; any other outcome passes
        /// an exception message instead.
        /// </summary>
        public const String SUCCESS_MESSAGE = "OK";

        /// <summary>
        /// Milliseconds that DoWork sleeps before starting MakeRwys; it stays 0, meaning no delay,
        /// unless the Int32 constructor sets it.
        /// </summary>
        private int _startDelay;
        BackgroundWorker _worker = new BackgroundWorker();
        private MakeRunwayDeployment _deployer;

        public delegate void IntEventHandler(Int32 e);
        public delegate void StringEventHandler(String s);

        StringEventHandler makeRunwaysEnd;
        /// <summary>
        /// The handler added by the latest Run, kept so the next Run can detach it before adding
        /// its own.
        /// </summary>
        private StringEventHandler _runCallback;
        public event StringEventHandler SendMakeRunwaysEndEvent
        {
            // Lock-free add: it combines the new handler with a snapshot of the field and writes
            // only if the field still holds that snapshot, retrying when another thread changed it
            // in between.
            add
            {
                StringEventHandler handler = makeRunwaysEnd;
                StringEventHandler comparand;
                do
                {
                    comparand = handler;
                    StringEventHandler newhandler = (StringEventHandler)System.Delegate.Combine(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref makeRunwaysEnd, newhandler, comparand);
                }
                while (handler != comparand);
            }

            // Same compare-and-retry loop as add, using Delegate.Remove; removing a null or absent
            // handler leaves the list unchanged.
            remove
            {
                StringEventHandler handler = makeRunwaysEnd;
                StringEventHandler comparand;
                do
                {
                    comparand = handler;
                    StringEventHandler newhandler = (StringEventHandler)System.Delegate.Remove(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref makeRunwaysEnd, newhandler, comparand);
                }
                while (handler != comparand);
            }
        }



        /// <summary>
        /// Create a new makerunway process handler.
        /// </summary>
        public MakeRunwaysManager()
        {
            if (TraceLog.isActive) TraceLog.Write("> MakeRunwaysManager.ctor()");

            _deployer = new MakeRunwayDeployment();


            ConfigureWorkers();

            if (TraceLog.isActive) TraceLog.Write("< MakeRunwaysManager.ctor()");
        }


        /// <summary>
        /// Chains to the parameterless constructor first, so the deployer and worker are set up
        /// before the delay is stored.
        /// </summary>
        public MakeRunwaysManager(Int32 startdelay)
            :this()
        {
            _startDelay = startdelay;
        }
      

        public bool Run(Form parentHandle, Action preLaunchCmd, StringEventHandler completedCallback)
        {
            if (TraceLog.isActive) TraceLog.Write("> MakeRunwaysManager.Run()");

            // Deployment must succeed before anything else; ManagedDeployment shows its own
            // messages, and this adds a final error box.
            if (!_deployer.ManagedDeployment(parentHandle))
            {
                String msg = "Unable to find or install MakeRwys.exe into " + FlightSimulator.GetFullSimulatorName();
                MessageBox.Show(parentHandle, msg, "SuperTrafficBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);

                if (TraceLog.isActive) TraceLog.Write("< MakeRunwaysManager.Run(): Unable to Deploy.");
                return false;
            }

            // Refuses to start a second MakeRwys, found by process name, whether it was started
            // here or elsewhere.
            if (MakeRunwayDeployment.IsExecuting())
            {
                Language.Dialogue(Language.STRING_KEYS.MAKE_RWY_EXECUTING);

                if (TraceLog.isActive) TraceLog.Write("< MakeRunwaysManager.Run(): Already Running.");
                return false;
            }

            MakeRunwaysWarning warn = new MakeRunwaysWarning();

            if (!warn.IsSupressed())
            {
                warn.ShowDialog();
            }

            // Proceeds when the warning was suppressed earlier or the user accepted it; otherwise
            // Run returns false without launching. The previous Run's callback is detached so only
            // the newest completedCallback is notified, while handlers added directly to the event
            // stay.
            if (warn.IsSupressed() || warn.OkClicked)
            {
                // Events only get sent when makerunways actually starts.
                SendMakeRunwaysEndEvent -= _runCallback;
                _runCallback = completedCallback;
                SendMakeRunwaysEndEvent += completedCallback;

                if (preLaunchCmd != null)
                {
                    preLaunchCmd();
                }

                Launch();
                return true;
            }

            if (TraceLog.isActive) TraceLog.Write("< MakeRunwaysManager.Run()");
            return false;
        }

        private void ConfigureWorkers()
        {
            _worker.DoWork += new System.ComponentModel.DoWorkEventHandler(DoWork);
            _worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(WorkComplete);
        }

        private void Launch()
        {
            if (TraceLog.isActive) TraceLog.Write("> MakeRunwaysmanager.Launch()");
            _worker.RunWorkerAsync();
            if (TraceLog.isActive) TraceLog.Write("< MakeRunwaysmanager.Launch()");
        }

        /// <summary>
        /// The actual invocation of MakeRwys.exe
        /// from the installation path of the flightsim.
        /// </summary>        
        private void DoWork(Object sender, DoWorkEventArgs e)
        {
            // Null when the simulator installation path could not be found; the exception raised
            // here reaches WorkComplete through e.Error.
            String makerunwaysExePath = _deployer.path;


            if (makerunwaysExePath == null)
            {
                throw new StbUserException("Cannot find path to MakeRwys.exe");
            }

            // Example: a manager built with 3000 waits three seconds on the worker thread, leaving
            // the caller's thread free.
            if (_startDelay > 0)
            {
                Thread.Sleep(_startDelay);
            }

            Process proc;

            try
            {
                ProcessStartInfo procStartInfo = new ProcessStartInfo(makerunwaysExePath);

                procStartInfo.WorkingDirectory = Path.GetDirectoryName(makerunwaysExePath);
                procStartInfo.UseShellExecute = true;
                 
                procStartInfo.CreateNoWindow = false;

                // The runas verb, honoured only with UseShellExecute true, asks the shell to start
                // the process elevated; it is set only when Platform.GetOsVersion reports above 5.
                if (Platform.GetOsVersion() > 5)
                {
                    procStartInfo.Verb = "runas";
                }

                proc = System.Diagnostics.Process.Start(procStartInfo);
                proc.WaitForExit();
            }
            catch (Exception ex)
            {
                throw new StbUserException(String.Format("An exception occurred while attempting to run MakeRwys.exe:\n{0}\n{1}", ex.Message, ex.StackTrace));
            }

            // A nonzero exit becomes an error whose message names the code, so handlers receive
            // text such as "Return code 2 from MakeRwys.exe".
            if (proc.ExitCode != 0)
            {
                throw new StbUserException(String.Format("Return code {0} from MakeRwys.exe", proc.ExitCode));
            }
        }

        /// <summary>
        /// When RunWorkerAsync was called from a WinForms UI thread, BackgroundWorker raises this
        /// back on that thread, so handlers can update controls.
        /// </summary>
        private void WorkComplete(Object sender, RunWorkerCompletedEventArgs e)
        {
            if (TraceLog.isActive) TraceLog.Write("> MakeRunways.WorkComplete() Error:" + e.Error);

            // Handlers tell success from failure only by comparing the argument with
            // SUCCESS_MESSAGE.
            if (e.Error == null)
            {
                makeRunwaysEnd(SUCCESS_MESSAGE);
            }
            else
            {
                makeRunwaysEnd(e.Error.Message);
            }

            if (TraceLog.isActive) TraceLog.Write("< MakeRunways.WorkComplete()");
        }
    }
}
