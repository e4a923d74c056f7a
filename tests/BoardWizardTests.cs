using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Win32;
using STB.Board;
using STB.DeployableObjects;
using STB.Utilities;
using STB.Wizard;
using Xunit;

namespace STB.Tests
{
    // The board's configuration wizard as the board runs it (new WizardManager(parent).Show()), on a
    // temporary copy of the stand-in simulator and of its application data folder; a timer plays the
    // user: it clicks the pages' buttons and answers the message boxes.
    public class BoardWizardTests : IClassFixture<StandInSimulator>, IDisposable
    {
        /// <summary>
        /// Only whether this key existed matters: the constructor records it so Dispose deletes the
        /// key only when this test created it.
        /// </summary>
        private const string RuntimeKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\Microsoft Visual C++ 2008 Redistributable";
        private readonly StandInSimulator _sim;
        /// <summary>
        /// FileHelper gives backslash paths; replacing them with the platform separator lets the
        /// same path work where the separator is '/'.
        /// </summary>
        private readonly string _appData = FileHelper.Instance.GetSimAppDataFolder().Replace('\\', Path.DirectorySeparatorChar);
        /// <summary>
        /// Stays null when no folder existed before the test, and Dispose then has nothing to move
        /// back.
        /// </summary>
        private readonly string _savedAppData;
        private readonly bool _hadRuntime;
        // Files outside the temporary copies that the wizard writes: saved and put back.
        private readonly Dictionary<string, byte[]> _files = new Dictionary<string, byte[]>();

        public BoardWizardTests(StandInSimulator sim)
        {
            _sim = sim;
            // The real folder is moved aside rather than overwritten, so the stub copy below lands
            // in an empty location and the user's data comes back untouched.
            if (Directory.Exists(_appData))
            {
                _savedAppData = _appData + ".saved-by-tests";
                Directory.Move(_appData, _savedAppData);
            }
            TestSupport.CopyFolder(Path.Combine(TestSupport.StubsFolder, "sim", "AppData"), _appData);
            // The simulator plug-in needs the C++ 2008 runtime, as Windows lists it.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(RuntimeKey))
                _hadRuntime = key != null;
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(RuntimeKey))
                key.SetValue("DisplayName", "Microsoft Visual C++ 2008 Redistributable - x86");
            foreach (string file in new[] { StbFile("Aircraft.txt"), StbFile("Airlines.txt"),
                                            SimConnectCfg, FrontEnd + ".config" })
            {
                // A null value marks a file that did not exist, so Dispose deletes it instead of
                // writing old bytes back.
                _files[file] = File.Exists(file) ? File.ReadAllBytes(file) : null;
            }
            // StbExeConfigFile edits the front end's config beside the running program (the built
            // program is left as it is, as the test process may have loaded it).
            if (!File.Exists(FrontEnd))
            {
                _files[FrontEnd] = null;
                File.WriteAllText(FrontEnd, "");
            }
            // Deleted after its snapshot, so each test starts with no global SimConnect file
            // unless it writes one itself.
            File.Delete(SimConnectCfg);
        }

        public void Dispose()
        {
            foreach (KeyValuePair<string, byte[]> file in _files)
            {
                if (file.Value == null)
                    File.Delete(file.Key);
                else
                    File.WriteAllBytes(file.Key, file.Value);
            }
            // Removes the key only if the constructor created it.
            if (!_hadRuntime)
                Registry.LocalMachine.DeleteSubKey(RuntimeKey, false);
            // The stub copy has to be gone first, as Directory.Move needs its destination free.
            Directory.Delete(_appData, true);
            if (_savedAppData != null)
                Directory.Move(_savedAppData, _appData);
        }

        private static string FrontEnd
        {
            get { return Path.Combine(Application.StartupPath, "TrafficBoardFrontEnd.exe"); }
        }

        private static string SimConnectCfg
        {
            get { return FileHelper.GetGlobalSimConnectPath().Replace('\\', Path.DirectorySeparatorChar); }
        }

        private static string StbFile(string name)
        {
            return FileHelper.Instance.GetStbAppDataFile(name).Replace('\\', Path.DirectorySeparatorChar);
        }

        private static Control Find(Form form, string name)
        {
            return form.Controls.Find(name, true).Single();
        }

        // Shows the wizard (or a page) while a timer plays the user: each page, once shown and (for
        // the status page) done deploying, is handed to `user`, which sets its controls and names the
        // button to click; message boxes get the button `answer`, else their default, and the Make
        // Runways warning OK. Returns the pages' titles and the message boxes in the order shown.
        private static List<string> RunWizard(Action show, Func<Form, string> user, string answer = null)
        {
            // shown is the returned log; answered makes each modal box answered once, since it may
            // still be visible on later 200 ms ticks after its click is queued.
            List<string> shown = new List<string>();
            HashSet<Form> answered = new HashSet<Form>();
            // Set while a click on a wizard page is queued but not yet run, so a second tick
            // cannot click the same page twice.
            bool pending = false;
            // After two minutes each tick logs "timed out on" with the front form's title and
            // closes it, so show() returns and the test fails on the log instead of hanging.
            DateTime end = DateTime.Now.AddMinutes(2);
            // The previous context is put back in the finally block, so the Windows Forms one does
            // not outlast this call on the test thread.
            SynchronizationContext context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            // A Windows Forms timer ticks on the UI thread through the message loop, so its
            // handler runs while show() is blocked in ShowDialog's modal loop.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (o, e) =>
            {
                // The last visible form in Application.OpenForms is taken as the one in front.
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                if (top == null)
                    return;
                if (DateTime.Now > end)
                {
                    shown.Add("timed out on " + top.Text);
                    top.Close();
                    return;
                }
                // Wizard pages derive from WizardBase; any other form is a message box or similar
                // dialog.
                WizardBase page = top as WizardBase;
                if (page == null)
                {
                    // Message boxes, the Make Runways warning (OK); the compile's progress window closes itself.
                    if (!top.Modal || !answered.Add(top))
                        return;
                    shown.Add("message: " + top.Text);
                    // The button whose text equals answer wins, else the form's AcceptButton; with
                    // neither, the form is closed.
                    Button reply = top.Controls.OfType<Button>().FirstOrDefault(b => b.Text == answer) ?? (Button)top.AcceptButton;
                    // Queued with BeginInvoke so the tick returns before the click runs and before
                    // any dialog the click opens starts its own loop.
                    top.BeginInvoke((Action)(() => { if (reply != null) reply.PerformClick(); else top.Close(); }));
                    return;
                }
                // A page whose LastClick is set is already closing after a click and must not be
                // clicked again.
                if (pending || page.LastClick != WizardBase.ButtonClick.Null)
                    return;
                pending = true;
                WizardStatus status = page as WizardStatus;
                if (status != null && !status.hasActivatedOnce)
                {
                    // What the window manager does when the page comes up (Xvfb has none): it deploys.
                    page.BeginInvoke((Action)(() =>
                    {
                        // OnActivated is protected, hence the reflection call; pending is cleared
                        // only after it runs, so no click overlaps the deployment start.
                        typeof(Form).GetMethod("OnActivated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { EventArgs.Empty });
                        pending = false;
                    }));
                    return;
                }
                // The status page is left alone until deployment enables FinishedButton; clearing
                // pending lets later ticks look again.
                if (status != null && !Find(page, "FinishedButton").Enabled)
                {
                    pending = false;
                    return;
                }
                shown.Add(page.GetType().Name + ": " + page.Text);
                // user runs inside the tick on the UI thread, so it can set the page's controls
                // directly before naming the button.
                string button = user(page);
                page.BeginInvoke((Action)(() =>
                {
                    ((Button)Find(page, button)).PerformClick();
                    pending = false;
                }));
            };
            timer.Start();
            try
            {
                // Blocks until the wizard or dialog closes; the timer is disposed even if show
                // throws, so no tick fires into later tests.
                show();
            }
            finally
            {
                timer.Dispose();
                SynchronizationContext.SetSynchronizationContext(context);
            }
            return shown;
        }

        private static string[] Pages(List<string> shown)
        {
            // Keeps only the page entries, dropping the answered message boxes.
            return shown.Where(s => !s.StartsWith("message: ")).ToArray();
        }

        [Fact]
        public void LocalModeRunsTheConfigurationAndStatusPagesAndDeploysIntoTheSimulator()
        {
            // UT2 not yet set to send to STB (no hot key); MakeRwys not yet installed.
            string ut2Config = Path.Combine(_sim.Sim, "Flight One Software", "Ultimate Traffic 2", "UT2Services.exe.config");
            XDocument ut2 = XDocument.Load(ut2Config);
            // Blanking hkSendToSTB leaves UT2 unconfigured for STB, so the wizard has to set it
            // up.
            ut2.Descendants("add").Single(a => (string)a.Attribute("key") == "hkSendToSTB").SetAttributeValue("value", "");
            ut2.Save(ut2Config);
            // Removing MakeRwys and its outputs makes the later existence checks prove that the
            // wizard installed and ran it.
            foreach (string file in new[] { "MakeRwys.exe", "runways.xml", "r5.csv", "g5.csv", "f5.csv" })
                File.Delete(Path.Combine(_sim.Sim, file));
            // Taken a second early so an Airports.bin written within the same second still counts
            // as new.
            DateTime start = DateTime.Now.AddSeconds(-1);

            WizardManager wizard = new WizardManager(null);
            bool wentBack = false;
            // The first Configurator visit clicks Previous, which is why the mode selector appears
            // twice; the second picks the MyTrafficX widget and goes on.
            List<string> shown = RunWizard(wizard.Show, page =>
            {
                if (page is WizardConfigurator && !wentBack)
                {
                    wentBack = true;
                    return "PreviousButton";
                }
                if (page is WizardConfigurator)
                    ((RadioButton)Find(page, "MtxAiWidget")).Checked = true;
                return page is WizardStatus ? "FinishedButton" : "NextButton";
            });

            // Local: no connection page, both ways.
            Assert.Equal(new[] { "WizardModeSelector: STB Configuration Wizard, Step 1 ",
                                 "WizardConfigurator: STB Configuration Wizard, Step 2 of 3",
                                 "WizardModeSelector: STB Configuration Wizard, Step 1 ",
                                 "WizardConfigurator: STB Configuration Wizard, Step 2 of 3",
                                 "WizardStatus: STB Configuration Wizard, Step 3 of 3" }, Pages(shown));
            Assert.Equal(WizardManager.Outcome.Deployed, wizard.GetOutcome());
            Assert.False(wizard.IsStbRestartRequired());
            StbSettings settings = new StbSettings();
            wizard.CopyAiToStbSettings(settings);
            // MtxAiWidget maps to the MY_TRAFFIC_X package copied into the settings.
            Assert.Equal(StbSettings.AI_PACKAGE.MY_TRAFFIC_X, settings.aiPackage);

            Assert.True(new Ut2Deployer(false).IsDeployed());
            Assert.True(new STBServerDeployer().IsDeployed());
            Assert.True(new FsCameraDeployer().IsDeployed());
            // The MyTrafficX Pro samples must have been copied as the board's aircraft and airline
            // lists.
            Assert.Equal(File.ReadAllText(Path.Combine("Samples", "Aircraft_MyTrafficX_Pro.txt")), File.ReadAllText(StbFile("Aircraft.txt")));
            Assert.Equal(File.ReadAllText(Path.Combine("Samples", "Airlines_MyTrafficX_Pro.txt")), File.ReadAllText(StbFile("Airlines.txt")));
            Assert.True(File.Exists(Path.Combine(_sim.Sim, "MakeRwys.exe")));
            Assert.True(File.Exists(Path.Combine(_sim.Sim, "runways.xml")));
            Assert.True(File.GetLastWriteTime(StbFile("Airports.bin")) >= start);
        }

        [Fact]
        public void RemoteModeAddsTheConnectionPageAndPointsTheBoardAtTheSimulatorComputer()
        {
            WizardManager wizard = new WizardManager(null);
            List<string> shown = RunWizard(wizard.Show, page =>
            {
                if (page is WizardModeSelector)
                    ((RadioButton)Find(page, "RemoteSimButton")).Checked = true;
                if (page is WizardRemoteConnection)
                    Find(page, "SimComputerNameCtrl").Text = "SimPc";
                return page is WizardStatus ? "FinishedButton" : "NextButton";
            });

            Assert.Equal(new[] { "WizardModeSelector: STB Configuration Wizard, Step 1 ",
                                 "WizardRemoteConnection: STB Configuration Wizard, Step 2 of 4",
                                 "WizardConfigurator: STB Configuration Wizard, Step 3 of 4",
                                 "WizardStatus: STB Configuration Wizard, Step 4 of 4" }, Pages(shown));
            Assert.Equal(WizardManager.Outcome.Deployed, wizard.GetOutcome());
            // Remote mode requires a restart, unlike local mode.
            Assert.True(wizard.IsStbRestartRequired());
            Assert.Contains("Address=SimPc", File.ReadAllLines(SimConnectCfg));
            XElement model = XElement.Load(FrontEnd + ".config").Element("system.serviceModel");
            // The typed name "SimPc" appears as "simpc" in both client endpoints on port 32123.
            Assert.Equal(new[] { "net.tcp://simpc:32123/stbdata/Ut2Service", "net.tcp://simpc:32123/stbdata/AirportService" },
                model.Element("client").Elements("endpoint").Select(e => (string)e.Attribute("address")).ToArray());
            // The board's own UT2 service stays as it was.
            Assert.Equal("net.tcp://localhost:31123", (string)model.Element("services").Descendants("add").Single().Attribute("baseAddress"));
            // The simulator's own parts are set up on its computer, not from here.
            Assert.False(new STBServerDeployer().IsDeployed());
        }

        [Fact]
        public void RemoteConnectionPageRefusesAnEmptyOrSpacedNameAndOffersTheSimConnectFilesName()
        {
            // A SimConnect file naming "simpc" is present, so the page can offer that name.
            File.WriteAllText(SimConnectCfg, "[SimConnect]\nProtocol=IPv4\nAddress=simpc\nPort=500\n");
            using WizardRemoteConnection page = new WizardRemoteConnection();
            // "" and "sim pc" are each refused with a message; "OtherPc" is accepted and leads to
            // the question about the file's name.
            Queue<string> names = new Queue<string>(new[] { "", "sim pc", "OtherPc" });

            // "No" to the question keeps the file's name.
            List<string> shown = RunWizard(() => page.ShowDialog(), p =>
            {
                Find(p, "SimComputerNameCtrl").Text = names.Dequeue();
                return "NextButton";
            }, "No");

            // Three page visits alternating with three messages, so entries 1, 3 and 5 are the
            // messages.
            Assert.Equal(6, shown.Count);
            Assert.Equal(new[] { "message: SuperTrafficBoard" }, shown.Where((s, i) => i % 2 == 1).Distinct());
            Assert.Equal(WizardBase.ButtonClick.Next, page.LastClick);
            // Answering "No" keeps the file's name in the box, replacing "OtherPc", and leaves
            // nothing to save.
            Assert.Equal("simpc", Find(page, "SimComputerNameCtrl").Text);
            Assert.False(page.SimConnectRequiresSave());
        }
    }
}
