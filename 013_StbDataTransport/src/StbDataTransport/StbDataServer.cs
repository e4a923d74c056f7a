using System;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;

using FSObjects;
using STB.DataServer;
using STB.Messages;
using STB.Simulator;
using STB.Utilities;

namespace StbDataTransport
{
    /// <summary>
    /// The data server's window. On first start it runs the configuration wizard; it opens the
    /// local caches and the data service, and shows the service's state, a counter per kind of
    /// request, and what the service asks of the simulator. Service calls reach it through the
    /// UiBroker on the service's threads, so every handler moves to the UI thread first.
    /// </summary>
    public class StbDataServer : Form
    {
        public enum COUNTER_TYPES { UT2_FLIGHT_DATA, UT2_AIRBOURNE_GROUP, UT2_GROUND_GROUP, UT2_PREDICTIONS, AIRPORTS, PARKING, SCHEDULES };

        private ServiceManager _serviceManager;
        private UiBroker _broker = UiBroker.Instance;
        private int[] _counters = new int[Enum.GetValues(typeof(COUNTER_TYPES)).Length];

        private Label _stateLabel;
        private ListView _counterList;
        private TextBox _activityLog;

        public StbDataServer(string[] args)
        {
            if (TraceLog.isActive) { TraceLog.Write("> StbDataServer.ctor"); }
            // Reading the settings file first opens the trace file when it asks for one.
            bool ut2Supported = StbDsConfigFile.Instance.isUt2Supported;
            InitializeComponent();
            Text = string.Format("STB Data Server for {0}", FlightSimulator.GetSimulatorName());
            if (TraceLog.isActive) { TraceLog.Write("< StbDataServer.ctor UT2 supported:" + ut2Supported.ToString()); }
        }

        private void StbDataServer_Shown(object sender, EventArgs e)
        {
            if (TraceLog.isActive) { TraceLog.Write("> StbDataServer.Shown"); }

            // Every broker event is raised without a null check, so all are subscribed before the
            // broker is given this form.
            _broker.SendDialogueEvent += new UiBroker.UiDialogueEventHandler(ShowDialogue);
            _broker.SendTraceEvent += new UiBroker.UiTraceEventHandler(WriteTrace);
            _broker.SendIncrementEvent += new UiBroker.UiIncrementEventHandler(IncrementCounter);
            _broker.SendViewAiEvent += new UiBroker.ViewAiEventHandler(ViewAi);
            _broker.SendLoadAiFlightPlanEvent += new UiBroker.LoadAiFlightPlanEventHandler(LoadAiFlightPlan);
            _broker.SendCreateAirbourneAiEvent += new UiBroker.CreateAirbourneAiEventHandler(CreateAirbourneAi);
            _broker.stbDs = this;

            CacheManager.Instance.OpenCaches(true, false);

            // The host is opened on a thread of its own, which ends once it is open; the service
            // then runs on WCF's threads.
            _serviceManager = new ServiceManager();
            Thread starter = new Thread(StartService);
            starter.Start();
            starter.Join();
            ShowState();

            // The wizard runs once; a compile it starts makes the service answer "compiling".
            stbRegistry registry = RegistryFactory.Vend(null);
            if (!registry.IsSet(stbRegistry.SubKeyItemType.ConfigWizardHasRun))
            {
                WizardManager wizard = new WizardManager(this);
                wizard.Show();
                if (wizard.GetOutcome() == WizardManager.Outcome.Deployed)
                {
                    registry.Set(stbRegistry.SubKeyItemType.ConfigWizardHasRun);
                }
                Log("Configuration wizard: " + wizard.GetOutcome().ToString());
            }

            if (TraceLog.isActive) { TraceLog.Write("< StbDataServer.Shown"); }
        }

        private void StartService()
        {
            // A failure has already been shown through the broker.
            try { _serviceManager.Start(); }
            catch (Exception) { }
        }

        private void ShowState()
        {
            _stateLabel.Text = "Data service: " + _serviceManager.GetState().ToString();
            Log(_stateLabel.Text);
        }

        private void StbDataServer_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_serviceManager != null && _serviceManager.GetState() == CommunicationState.Opened)
            {
                _serviceManager.Stop();
            }
            _broker.stbDs = null;
            CacheManager.Instance.CloseCaches();
            TraceLog.CloseTraceFile();
        }

        private void Log(string text)
        {
            _activityLog.AppendText(string.Format("{0:HH:mm:ss} {1}{2}", DateTime.Now, text, Environment.NewLine));
        }

        private void ShowDialogue(string text)
        {
            BeginInvoke(new Action(() => Language.Dialogue(text)));
        }

        private void WriteTrace(string text)
        {
            TraceLog.Write(text);
        }

        private void IncrementCounter(COUNTER_TYPES counterType)
        {
            BeginInvoke(new Action(() =>
            {
                _counters[(int)counterType]++;
                _counterList.Items[(int)counterType].SubItems[1].Text = _counters[(int)counterType].ToString();
            }));
        }

        // The simulator side of these requests comes with the data server's SimConnect link; until
        // then they are shown.
        private void ViewAi(UInt32 simObjectId)
        {
            BeginInvoke(new Action(() => Log(string.Format("View AI: sim object {0}", simObjectId))));
        }

        private void LoadAiFlightPlan(UInt32 simObjectId, string departureIcao, string arrivalIcao, UInt16 cruiseAlt)
        {
            BeginInvoke(new Action(() => Log(string.Format("Load AI flight plan: sim object {0}, {1} to {2} at {3} ft", simObjectId, departureIcao, arrivalIcao, cruiseAlt))));
        }

        private void CreateAirbourneAi(UInt32 requestId, string title, string registration, int flightNumber, FlightPlannerBase plan)
        {
            BeginInvoke(new Action(() => Log(string.Format("Create airborne AI: request {0}, {1}, {2}, flight {3}", requestId, title, registration, flightNumber))));
        }

        private void InitializeComponent()
        {
            _stateLabel = new Label();
            _counterList = new ListView();
            _activityLog = new TextBox();
            SuspendLayout();

            _stateLabel.AutoSize = true;
            _stateLabel.Location = new System.Drawing.Point(12, 12);
            _stateLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            _stateLabel.Text = "Data service: Created";

            _counterList.Location = new System.Drawing.Point(12, 44);
            _counterList.Size = new System.Drawing.Size(300, 180);
            _counterList.View = View.Details;
            _counterList.Columns.Add("Requests", 200);
            _counterList.Columns.Add("Count", 80);
            foreach (string name in Enum.GetNames(typeof(COUNTER_TYPES)))
            {
                _counterList.Items.Add(new ListViewItem(new string[] { name, "0" }));
            }

            _activityLog.Location = new System.Drawing.Point(324, 44);
            _activityLog.Size = new System.Drawing.Size(460, 180);
            _activityLog.Multiline = true;
            _activityLog.ReadOnly = true;
            _activityLog.ScrollBars = ScrollBars.Vertical;

            ClientSize = new System.Drawing.Size(796, 236);
            Controls.Add(_stateLabel);
            Controls.Add(_counterList);
            Controls.Add(_activityLog);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            Name = "StbDataServer";
            StartPosition = FormStartPosition.CenterScreen;
            Shown += new EventHandler(StbDataServer_Shown);
            FormClosing += new FormClosingEventHandler(StbDataServer_FormClosing);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
