/*
 * Runs MakeRwys.exe on a background worker and reports the result through an event. Run first
 * makes sure the utility is installed and current through MakeRunwayDeployment. It refuses to
 * start if a MakeRwys process is already running or the worker is busy, and shows a warning
 * dialogue unless that is suppressed. It then swaps in the caller's completion callback, runs the
 * optional pre-launch action and starts the worker. DoWork waits out the optional start delay,
 * launches the utility and waits for it, throwing on failure; WorkComplete passes either
 * SUCCESS_MESSAGE or the exception message to the subscribers.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;
using FSObjects;
using STB.Simulator;
using STB.Utilities;
using STB.Messages;

namespace STB.DeployableObjects
{
    /// <summary>
    /// The mission of the runway manager is to control, launch and deploy
    /// the external MakeRunways.exe utility.
    /// </summary>
    public class MakeRunwaysManager
    {
        /// <summary>
        /// Sent to the end event when MakeRwys exits with code zero. Any other outcome sends an
        /// error message instead, so handlers compare the string against this value.
        /// </summary>
        public const string SUCCESS_MESSAGE = "OK";

        public delegate void StringEventHandler(String s);
        public delegate void IntEventHandler(Int32 e);

        public event MakeRunwaysManager.StringEventHandler SendMakeRunwaysEndEvent;
        /// <summary>
        /// The handler Run added last, kept so the next Run can detach it.
        /// </summary>
        private StringEventHandler _runCallback;

        /// <summary>
        /// Milliseconds to sleep before launching; used only when above zero, and zero with the
        /// parameterless constructor.
        /// </summary>
        private int _startDelay;
        private MakeRunwayDeployment _deployer;
        /// <summary>
        /// One worker per manager. Its handlers are attached once in the constructor, so repeated
        /// runs do not add duplicate handlers.
        /// </summary>
        private BackgroundWorker _worker = new BackgroundWorker();

        /// <summary>
        /// Constructor for the make runways manager.
        /// </summary>
        public MakeRunwaysManager()
        {
            if (TraceLog.isActive) TraceLog.Write("> MakeRunwaysManager.ctor()");

            _deployer = new MakeRunwayDeployment();

            ConfigureWorkers();

            if (TraceLog.isActive) TraceLog.Write("< MakeRunwaysManager.ctor()");
        }

        public MakeRunwaysManager(int startdelay)
            : this()
        {
            _startDelay = startdelay;
        }

        public bool Run(Form parentHandle, Action preLaunchCmd, StringEventHandler completedCallback)
        {
            if (TraceLog.isActive) TraceLog.Write("> MakeRunwaysManager.Run()");

            // May show message boxes and block while it installs or updates the utility.
            if (!_deployer.ManagedDeployment(parentHandle))
            {
                string s = "Unable to find or install MakeRwys.exe into " + FlightSimulator.GetFullSimulatorName();
                MessageBox.Show(parentHandle, s, "SuperTrafficBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                if (TraceLog.isActive) TraceLog.Write("< MakeRunwaysManager.Run(): Unable to Deploy.");
                return false;
            }


            // Covers both a MakeRwys process started elsewhere and this manager's own worker.
            if (MakeRunwayDeployment.IsExecuting() || _worker.IsBusy)
            {
                Language.Dialogue(Language.STRING_KEYS.MAKE_RUNWAYS_ALREADY_RUNNING);
                if (TraceLog.isActive) TraceLog.Write("< MakeRunwaysManager.Run(): Already Running.");
                return false;
            }

            FSObjects.MakeRunwaysWarning warning = new FSObjects.MakeRunwaysWarning();
            if (!warning.IsSupressed())
            {
                warning.ShowDialog();
            }
                
            // A suppressed warning counts as consent; otherwise only the OK button lets the run go
            // ahead.
            if (warning.IsSupressed() || warning.OkClicked)
            {
                // Replaces the previous run's callback, so repeated runs on one instance call only
                // the latest one.
                SendMakeRunwaysEndEvent -= _runCallback;
                _runCallback = completedCallback;
                SendMakeRunwaysEndEvent += completedCallback;
                if (preLaunchCmd != null)
                {
                    preLaunchCmd();
                }
                // RunWorkerAsync throws if the worker is still busy; the IsExecuting and IsBusy
                // check above guards against this.
                Launch();
                return true;
            }
            
            if (TraceLog.isActive) TraceLog.Write("< MakeRunwaysManager.Run()");
            return false;
        }

        #region BackgroundWorker Code
        private void ConfigureWorkers()
        {
            _worker.DoWork += new DoWorkEventHandler(DoWork);
            _worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(WorkComplete);
        }

        /// <summary>
        /// Method to launch MakeRunways in the background.  The Utilitiy is told
        /// about the status of MakeRunways via an event Notification from te
        /// background worker.
        /// </summary>
        private void Launch()
        {
            if (TraceLog.isActive) TraceLog.Write("> MakeRunwaysmanager.Launch()");

            _worker.RunWorkerAsync();
            if (TraceLog.isActive) TraceLog.Write("< MakeRunwaysmanager.Launch()");
        }

        private void DoWork(object sender, DoWorkEventArgs e)
        {
            string exe = _deployer.path;
            if (exe == null)
            {
                // Exceptions thrown in DoWork are caught by the BackgroundWorker and handed to
                // WorkComplete as e.Error.
                throw new StbUserException("Cannot find path to MakeRwys.exe");
            }

            if (_startDelay > 0)
            {
                Thread.Sleep(_startDelay);
            }

            Process exeProcess;
            try
            {
                ProcessStartInfo info = new ProcessStartInfo(exe);
                info.WorkingDirectory = Path.GetDirectoryName(exe);
                // Shell execution is needed for the runas verb set below.
                info.UseShellExecute = true;
                info.CreateNoWindow = false;

                if (Platform.GetOsVersion() > 5)
                {
                    // Fully enable MakeRwys.exe to run under Vista/UAC.
                    info.Verb = "runas";
                }

                exeProcess = Process.Start(info);
                // Blocks the worker thread, not the caller of Run, until MakeRwys exits.
                exeProcess.WaitForExit();
            }
            catch (Exception ex)
            {
                throw new StbUserException(String.Format("An exception occurred while attempting to run MakeRwys.exe:\n{0}\n{1}", ex.Message, ex.StackTrace));
            }

            // A non-zero exit code becomes an error; for example, 1 gives "Return code 1 from
            // MakeRwys.exe".
            if (exeProcess.ExitCode != 0)
            {
                throw new StbUserException(String.Format("Return code {0} from MakeRwys.exe", exeProcess.ExitCode));
            }
        }

        private void WorkComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            if (TraceLog.isActive) TraceLog.Write("> MakeRunways.WorkComplete() Error:" + e.Error);

            if (e.Error == null)
            {
                // BackgroundWorker raises this completion handler on the thread that started it
                // when that thread has a synchronization context, such as a form's thread.
                SendMakeRunwaysEndEvent(SUCCESS_MESSAGE);
            }
            else
            {
                SendMakeRunwaysEndEvent(e.Error.Message);
            }

            if (TraceLog.isActive) TraceLog.Write("< MakeRunways.WorkComplete()");
        }
        #endregion
    }
}
