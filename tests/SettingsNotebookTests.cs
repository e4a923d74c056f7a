/*
 * Runs the settings notebook through its modal dialog the way the board opens it, against a
 * temporary copy of the sample simulator folder and an emptied board data folder. The constructor
 * copies the simulator folder, points the registry's AppPath value at the copy, moves the real
 * data folders aside, makes sure the board's program file exists beside the test binaries, and
 * writes default settings; Dispose undoes each of these steps. Each test builds settings with
 * LiveSettings and hands a list of steps to Show, which runs them from a timer while ShowDialog's
 * loop spins. Get, Call and Click reach the notebook's private controls and handlers by
 * reflection, and _dialogues records what its message boxes said.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FSObjects;
using Microsoft.Win32;
using STB.Board;
using STB.Utilities;
using Xunit;

namespace STB.Tests
{
    // The settings notebook as the board opens it (TrafficBoard.SettingsDialogue: a clone of the
    // live settings, the live text tables, ApplySettingsToForm, ApplyNLSToForm, ShowDialog),
    // driven through its own buttons and handlers while a timer acts on the modal form. The
    // simulator is a temporary copy of the stand-in; the board's data folder is set aside.
    public class SettingsNotebookTests : IDisposable
    {
        /// <summary>
        /// Registry key under the current user whose AppPath value is set to the temporary
        /// simulator folder; Dispose deletes only that value and leaves the key in place.
        /// </summary>
        private const string FsxKey = @"Software\Microsoft\Microsoft Games\Flight Simulator\10.0";
        private readonly string _sim = TestSupport.TempFolder();
        /// <summary>
        /// Backslashes become the platform separator so that Directory.Move and Delete get usable
        /// paths off Windows. TrimEnd drops any trailing separator so that SetAside appends its
        /// suffix to the folder name rather than inside the folder.
        /// </summary>
        private readonly string _appData = FileHelper.Instance.GetSimAppDataFolder().Replace('\\', Path.DirectorySeparatorChar);
        private readonly string _stbData = FileHelper.Instance.GetStbAppDataFile("").Replace('\\', Path.DirectorySeparatorChar).TrimEnd(Path.DirectorySeparatorChar);
        /// <summary>
        /// Holds only the folders SetAside actually moved. Dispose restores just these, so a folder
        /// that did not exist before the test is deleted and not replaced.
        /// </summary>
        private readonly List<string> _saved = new List<string>();
        private readonly string _cwd = Environment.CurrentDirectory;
        /// <summary>
        /// Holds the texts of the modal forms the closer timer dismissed, in the order they
        /// appeared; tests compare against the exact sequence.
        /// </summary>
        private readonly List<string> _dialogues = new List<string>();
        /// <summary>
        /// Holds the original .config text so that Dispose can write it back after tests that
        /// change UT2 settings through the notebook.
        /// </summary>
        private readonly string _exeConfigText;
        /// <summary>
        /// Records whether the constructor created an empty program file, so that Dispose deletes
        /// only a file the fixture made.
        /// </summary>
        private readonly bool _madeExe;
        /// <summary>
        /// Path of the board's program beside the test binaries; the config that is read and
        /// restored is this path plus ".config".
        /// </summary>
        private readonly string _exeConfig = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TrafficBoardFrontEnd.exe");

        public SettingsNotebookTests()
        {
            TestSupport.CopyFolder(Path.Combine(TestSupport.StubsFolder, "sim", "FSX"), _sim);
            // The deployment test writes an aircraft under SimObjects\Airplanes, so the folder is
            // created; this does nothing if the copy already has it.
            Directory.CreateDirectory(Path.Combine(_sim, "SimObjects", "Airplanes"));
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(FsxKey))
                key.SetValue("AppPath", _sim);
            // The real folder is moved aside first, so the sample app-data lands in an empty place
            // and the user's files stay as they were until Dispose moves them back.
            SetAside(_appData);
            TestSupport.CopyFolder(Path.Combine(TestSupport.StubsFolder, "sim", "AppData"), _appData);
            SetAside(_stbData);
            // The board data folder starts empty, so the notebook sees only files written during
            // the test.
            Directory.CreateDirectory(_stbData);
            // The SimConnect.cfg test writes its file into the current directory, which this line
            // makes the test binaries folder; Dispose restores the previous directory.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // The board's config (shipped beside the programs), which the notebook reads beside the
            // board's program (where that is missing, an empty file of its name stands for it; the
            // built one is left as it is, as the test process may have loaded it).
            _exeConfigText = File.ReadAllText(_exeConfig + ".config");
            _madeExe = !File.Exists(_exeConfig);
            if (_madeExe) File.WriteAllText(_exeConfig, "");

            // Writes the default settings so that LiveSettings and the save/load test have a
            // settings.txt to read; the tests expect the default baggage reclaim period to show as
            // 30.
            StbSettings settings = new StbSettings();
            settings.SetDefaults();
            settings.WriteToTextFile();
        }

        private void SetAside(string folder)
        {
            // A missing folder is not recorded, so Dispose deletes whatever the test created there
            // and restores nothing.
            if (Directory.Exists(folder))
            {
                Directory.Move(folder, folder + ".saved-by-tests");
                _saved.Add(folder);
            }
        }

        public void Dispose()
        {
            // Undoes the setup in reverse order: working directory, program file and config, then
            // each data folder (delete the test copy, move back any original), then the registry
            // value.
            Environment.CurrentDirectory = _cwd;
            if (_madeExe) File.Delete(_exeConfig);
            // Written back every time, because the UT2 test changes this config through the
            // notebook's OK button.
            File.WriteAllText(_exeConfig + ".config", _exeConfigText);
            foreach (string folder in new[] { _appData, _stbData })
            {
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
                if (_saved.Contains(folder)) Directory.Move(folder + ".saved-by-tests", folder);
            }
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(FsxKey))
                key.DeleteValue("AppPath", false);
        }

        // The board's live settings: read from settings.txt, with the three lists' columns.
        private static StbSettings LiveSettings()
        {
            StbSettings live = new StbSettings();
            live.ReadFromTextFile();
            // Default columns are set for arrivals, departures and the combined list after
            // reading; the cancel test indexes arrColProps by the arrival parking column.
            live.SetDefaultColumnDefinitions(TrafficBoard.VIEW_CONTEXT.ARRIVALS);
            live.SetDefaultColumnDefinitions(TrafficBoard.VIEW_CONTEXT.DEPARTURES);
            live.SetDefaultColumnDefinitions(TrafficBoard.VIEW_CONTEXT.ALL);
            return live;
        }

        // Opens the notebook on a clone of the settings as the board does, runs the steps on the
        // shown form (they end by closing it, or the test fails), and returns it. Message boxes
        // it opens are closed and their texts kept in _dialogues.
        private SettingsNotebook Show(StbSettings live, Action<SettingsNotebook> steps,
            SettingsNotebook.TEXT_TABLES table = SettingsNotebook.TEXT_TABLES.NO_VALUE, string key = null)
        {
            // Builds the tables the board passes in: column headings in the settings' language,
            // airline data, callsign overrides, and an empty 2 × FLIGHT_TYPE count × 40 states
            // array.
            Hashtable headings = new Hashtable();
            StbFileHelper.LoadColumnHeadings(headings, live.languageCode);
            Dictionary<string, Airline.CONFIGURATION_DATA> airlines = new Dictionary<string, Airline.CONFIGURATION_DATA>();
            StbFileHelper.LoadAirlineData(airlines);
            Dictionary<string, string> overrides = new Dictionary<string, string>();
            StbFileHelper.LoadCallsignOverridesData(overrides);
            string[,,] states = new string[2, Enum.GetValues(typeof(Aircraft.FLIGHT_TYPE)).Length, 40];

            // The notebook gets a clone, so a cancelled session must leave live as it was; the
            // cancel test checks that the parking column's visible flag is unchanged.
            SettingsNotebook notebook = new SettingsNotebook(live.Clone(), new Aircraft.ConfigurationDatabase(),
                airlines, headings, states, overrides, table, key);
            // Follows the board's order before ShowDialog: settings into the controls, then
            // language texts, then a reset of the state variables.
            notebook.ApplySettingsToForm();
            notebook.ApplyNLSToForm();
            notebook.ResetStateVariables();

            // One timer runs the steps; another closes the message boxes they open (a timer does
            // not tick again while its own handler runs).
            Exception failure = null;
            // A message box runs its own message loop, so this timer keeps ticking while a step is
            // blocked inside the click that opened the box. It then closes the box and lets the
            // step go on.
            Timer closer = new Timer { Interval = 100 };
            closer.Tick += (o, e) =>
            {
                // ToArray takes a snapshot, because closing a form changes Application.OpenForms
                // during the loop. Modal forms other than the notebook are treated as message
                // boxes.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    if (form != notebook && form.Modal)
                    {
                        // Mono's message box keeps its text in a field of its own.
                        FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                        // Falls back to the form's caption where no such field exists.
                        _dialogues.Add(text != null ? (string)text.GetValue(form) : form.Text);
                        form.Close();
                    }
            };
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (o, e) =>
            {
                // The timer is stopped first so the steps run once; the 200 ms delay lets
                // ShowDialog show the form before the steps touch it.
                timer.Stop();
                try
                {
                    steps(notebook);
                }
                catch (Exception err)
                {
                    // The exception is kept here instead of being thrown inside the message loop,
                    // and it is rethrown as "step failed" after ShowDialog returns.
                    failure = err;
                }
                // Steps that end without closing the form, such as after a failed assertion, still
                // end the modal loop here, so ShowDialog cannot hang.
                if (notebook.Visible) notebook.Close();
            };
            closer.Start();
            timer.Start();
            notebook.ShowDialog();
            // The timers are disposed only after ShowDialog returns, so dialogs opened by the
            // final click are still closed.
            timer.Dispose();
            closer.Dispose();
            if (failure != null) throw new Exception("step failed", failure);
            return notebook;
        }

        private static T Get<T>(SettingsNotebook notebook, string name)
        {
            // Reads a control or member field by name. A misspelt name makes GetField return null,
            // and the call then throws NullReferenceException.
            return (T)typeof(SettingsNotebook).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(notebook);
        }

        private static void Call(SettingsNotebook notebook, string handler)
        {
            // Invokes a private event handler with the notebook as sender and empty event args,
            // for handlers the test does not reach by clicking.
            typeof(SettingsNotebook).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(notebook, new object[] { notebook, EventArgs.Empty });
        }

        private static void Click(SettingsNotebook notebook, string button)
        {
            // PerformClick runs the button's Click handlers, and DoEvents then handles the
            // messages they posted before the next assertion.
            Get<Button>(notebook, button).PerformClick();
            Application.DoEvents();
        }

        [Fact]
        public void EveryTabShowsTheSettingsAndOkReturnsAChangedOne()
        {
            StbSettings live = LiveSettings();
            SettingsNotebook notebook = Show(live, nb =>
            {
                TabControl tabs = Get<TabControl>(nb, "SettingsControl");
                // Selecting each tab in turn makes every page lay out at least once. Setting
                // STB_NOTEBOOK_SHOTS also saves a screenshot of each page through an external
                // import command.
                for (int i = 0; i < tabs.TabCount; i++)
                {
                    tabs.SelectedIndex = i;
                    Application.DoEvents();
                    if (Environment.GetEnvironmentVariable("STB_NOTEBOOK_SHOTS") != null)
                        System.Diagnostics.Process.Start("import", "-window root /tmp/notebook-" + i + ".png").WaitForExit();
                }
                // The box shows 30 by default. After OK the test expects the 17 typed into the box
                // to be stored as 17 * 60 = 1020 seconds, so the box shows minutes and the setting
                // holds seconds.
                Assert.Equal("30", Get<RichTextBox>(nb, "BaggageReclaimPeriodControl").Text);
                Assert.Equal(live.alwaysOnTopValue, Get<CheckBox>(nb, "AlwaysOnTopControl").Checked);
                Get<RichTextBox>(nb, "BaggageReclaimPeriodControl").Text = "17";
                Get<CheckBox>(nb, "AlwaysOnTopControl").Checked = !live.alwaysOnTopValue;
                Click(nb, "SettingsOKButton");
            });

            Assert.True(notebook.ChangesCommitted);
            StbSettings committed = notebook.getCommittedSettings();
            Assert.Equal(17 * 60, committed.baggageReclaimPeriod);
            Assert.NotEqual(live.alwaysOnTopValue, committed.alwaysOnTopValue);
            Assert.True(committed.unSavedValues);

            // Reopening on the committed settings checks the round trip: 1020 seconds must show
            // again as 17.
            Show(committed, nb =>
            {
                Assert.Equal("17", Get<RichTextBox>(nb, "BaggageReclaimPeriodControl").Text);
                Assert.Equal(committed.alwaysOnTopValue, Get<CheckBox>(nb, "AlwaysOnTopControl").Checked);
                Click(nb, "SettingsCancelButton");
            });
        }

        [Fact]
        public void CancelDropsTheChangesAndSaveLoadResetWork()
        {
            StbSettings live = LiveSettings();
            // The live column object is held by reference, so the later check on gate.visible
            // would catch any change the notebook made to live rather than to its clone.
            AIColumnProperties gate = (AIColumnProperties)live.arrColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING];
            bool gateVisible = gate.visible;
            SettingsNotebook cancelled = Show(live, nb =>
            {
                Get<CheckBox>(nb, "HideDepartedDeparturesControl").Checked = !live.hideDepartedDepartures;
                Get<CheckBox>(nb, "ShowArrGateCtrl").Checked = !gateVisible;
                Click(nb, "SettingsCancelButton");
            });
            Assert.False(cancelled.ChangesCommitted);
            Assert.False(cancelled.getCommittedSettings().unSavedValues);
            Assert.Equal(gateVisible, gate.visible);

            Show(live, nb =>
            {
                RichTextBox baggage = Get<RichTextBox>(nb, "BaggageReclaimPeriodControl");
                baggage.Text = "21";
                // Save is expected to write settings.txt at once, so a fresh read sees 21 minutes
                // as 1260 seconds.
                Click(nb, "SettingsSaveButton");
                StbSettings saved = new StbSettings();
                saved.ReadFromTextFile();
                Assert.Equal(21 * 60, saved.baggageReclaimPeriod);

                baggage.Text = "22";
                // Load is expected to replace the unsaved 22 with the saved 21, and Reset to bring
                // back the default 30.
                Click(nb, "SettingsLoadButton");
                Assert.Equal("21", baggage.Text);

                Click(nb, "SettingsResetButton");
                Assert.Equal("30", baggage.Text);
                Click(nb, "SettingsCancelButton");
            });
            // Save and Load each open one message box; Reset and Cancel open none.
            Assert.Equal(new[] { "Settings saved", "Settings loaded" }, _dialogues);
        }

        [Fact]
        public void AnAirlineRowAddedAndOneDeletedAreSavedAndTheFilterShowsTheMatches()
        {
            SettingsNotebook notebook = Show(LiveSettings(), nb =>
            {
                // Choosing the airlines table is expected to fill TextGrid through _binding1;
                // DoEvents lets the grid fill before rows are counted.
                Get<RadioButton>(nb, "EditAirlinesChoice").Checked = true;
                Application.DoEvents();
                DataGridView grid = Get<DataGridView>(nb, "TextGrid");
                BindingSource binding = Get<BindingSource>(nb, "_binding1");
                int rows = binding.Count;
                // The first row's key is kept so that the saved file can be checked for its
                // absence after row 0 is deleted.
                string deleted = (string)grid.Rows[0].Cells[0].Value;

                // Add row (context menu), then a new row typed in: the grid adds it through its
                // binding.
                Call(nb, "AddRow");
                // AddNew gives a DataRowView. Setting its five columns and calling EndEdit commits
                // it to the bound table, as typing into the grid's new row would.
                System.Data.DataRowView row = (System.Data.DataRowView)binding.AddNew();
                row[0] = "ZULU";
                row[1] = "Zulu Air";
                row[2] = "ZU";
                row[3] = "ZUL";
                row[4] = Aircraft.FLIGHT_TYPE.CARGO;
                row.EndEdit();
                Application.DoEvents();
                // Only the committed row counts, so AddRow by itself is expected to leave the
                // binding's count unchanged.
                Assert.Equal(rows + 1, binding.Count);

                // Delete row (context menu) on the row the right click chose.
                typeof(SettingsNotebook).GetField("_selectedRow", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(nb, 0);
                Call(nb, "DeleteRow");
                Assert.Equal(rows, binding.Count);

                // The filter "ZUL" is expected to leave only the new row; clearing the filter
                // shows the full table again before Save.
                Get<TextBox>(nb, "FilterControl").Text = "ZUL";
                Application.DoEvents();
                Assert.Equal("ZULU", (string)grid.Rows[0].Cells[0].Value);
                Assert.Equal(1, binding.Count);
                Get<TextBox>(nb, "FilterControl").Text = "";

                Click(nb, "SettingsSaveButton");
                string[] lines = File.ReadAllLines(FileHelper.Instance.GetStbAppDataFile("Airlines.txt"));
                // Saved lines are comma-separated in column order, so the new row starts
                // "ZULU,Zulu Air,ZU,ZUL", and no line may start with the deleted key followed by a
                // comma.
                Assert.Contains(lines, l => l.StartsWith("ZULU,Zulu Air,ZU,ZUL"));
                Assert.DoesNotContain(lines, l => l.StartsWith(deleted + ","));
                Click(nb, "SettingsOKButton");
            });
            Assert.True(notebook.AirlinesDataHasChanged);
        }

        [Fact]
        public void TheDeploymentTabDeploysAndRemovesTheAircraftThePlugInAndTheUt2Link()
        {
            string aircraft = Path.Combine(_sim, "SimObjects", "Airplanes", "Flying-W Invisible Aircraft", "aircraft.cfg");
            string dllXml = Path.Combine(_appData, "dll.xml");
            // Files the deployment tab changes: the aircraft.cfg of the invisible aircraft and
            // UT2's config in the simulator copy, and dll.xml in the sample app-data.
            string ut2Config = Path.Combine(_sim, "Flight One Software", "Ultimate Traffic 2", "UT2Services.exe.config");
            Show(LiveSettings(), nb =>
            {
                // The deployment page is selected first so that its buttons can be selected;
                // PerformClick does nothing on a button that cannot be selected.
                Get<TabControl>(nb, "SettingsControl").SelectedTab = Get<TabPage>(nb, "DeploymentTab");
                Click(nb, "IADeployButton");
                Assert.True(File.Exists(aircraft));
                Click(nb, "IARemoveButton");
                Assert.False(File.Exists(aircraft));

                Click(nb, "SSDeployButton");
                Assert.Contains("SuperTrafficBoard", File.ReadAllText(dllXml));
                Assert.True(Get<Button>(nb, "SSRemoveButton").Enabled);
                Click(nb, "SSRemoveButton");
                Assert.DoesNotContain("SuperTrafficBoard", File.ReadAllText(dllXml));

                Get<CheckBox>(nb, "EnableUT2Support").Checked = true;
                Get<RichTextBox>(nb, "ut2HotKeyControl").Text = "Ctrl+F9";
                Get<RichTextBox>(nb, "ut2XmitPortControl").Text = "31999";
                // With UT2 enabled, OK is expected to write the port and hotkey into UT2's config
                // and localhost:31999 into the board's program config, without any message box.
                Click(nb, "SettingsOKButton");
            });
            Assert.Empty(_dialogues);
            Assert.Contains("31999", File.ReadAllText(ut2Config));
            Assert.Contains("Ctrl+F9", File.ReadAllText(ut2Config));
            Assert.Contains("localhost:31999", File.ReadAllText(_exeConfig + ".config"));
        }

        [Fact]
        public void AnOutOfRangePortOrAnEmptyHotKeyIsRefusedAndNothingIsWritten()
        {
            // The config text before the test; refused values must leave it exactly as it was.
            string before = File.ReadAllText(_exeConfig + ".config");
            SettingsNotebook notebook = Show(LiveSettings(), nb =>
            {
                Get<CheckBox>(nb, "EnableUT2Support").Checked = true;
                Get<RichTextBox>(nb, "ut2HotKeyControl").Text = "Ctrl+F9";
                // 70000 is above 65535, the largest TCP port, so OK must refuse it and keep the
                // form open. A hotkey made of a single space is refused next.
                Get<RichTextBox>(nb, "ut2XmitPortControl").Text = "70000";
                Click(nb, "SettingsOKButton");
                Assert.True(nb.Visible);
                Get<RichTextBox>(nb, "ut2XmitPortControl").Text = "31999";
                Get<RichTextBox>(nb, "ut2HotKeyControl").Text = " ";
                Click(nb, "SettingsOKButton");
                Assert.True(nb.Visible);
                Click(nb, "SettingsCancelButton");
            });
            Assert.False(notebook.ChangesCommitted);
            // There is one message box per refusal: the first names the port, the second mentions
            // the hotkey.
            Assert.Equal(2, _dialogues.Count);
            Assert.Contains("70000", _dialogues[0]);
            Assert.Contains("Hotkey", _dialogues[1]);
            Assert.Equal(before, File.ReadAllText(_exeConfig + ".config"));
        }

        [Fact]
        public void LoadFromSimConnectConfigurationReadsTheSimulatorHost()
        {
            // The file is written into the working directory set by the constructor and deleted in
            // finally, so a failed step does not leave it behind for other tests.
            string simConnectCfg = Path.Combine(Environment.CurrentDirectory, "SimConnect.cfg");
            try
            {
                Show(LiveSettings(), nb =>
                {
                    File.WriteAllText(simConnectCfg, "[SimConnect]\nProtocol=IPv4\nAddress=simpc\nPort=500\n");
                    // The handler is called directly; the Address value in the file is expected to
                    // become the host name.
                    Call(nb, "LoadSimConnectCfgButton_Click");
                    Assert.Equal("simpc", Get<RichTextBox>(nb, "SimHostNameCtrl").Text);
                    Click(nb, "SettingsCancelButton");
                });
            }
            finally
            {
                File.Delete(simConnectCfg);
            }
        }

        [Fact]
        public void TheStatisticsFieldsAreTheBoardsToFill()
        {
            // This test has no assertions: it passes if the public statistics fields accept the
            // values the board writes and the dialog closes without error.
            Show(LiveSettings(), nb =>
            {
                nb.FSAICount.Text = "3";
                nb.STBOperatedAircraftControl.Text = "1";
                nb.STBFlightCount.Text = "4";
                nb.AirportCount.Text = "2";
                nb.CacheHitCount.Text = nb.CacheMissCount.Text = nb.CacheDeletionsCount.Text = "0";
                nb.DuplicateFlightsControl.Text = "0";
                nb.ut2Callbacks.Text = nb.ut2LastCallback.Text = nb.ut2DroppedPackets.Text = nb.ut2StateControl.Text = "";
                nb.FSClientVersion.Text = nb.FSServerVersion.Text = nb.MTBVersion.Text = "1";
                Click(nb, "SettingsCancelButton");
            });
        }
    }
}
