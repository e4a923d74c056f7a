/*
 * Checks the deployers for the camera, plug-in and program entries, SimConnect, UT2 and shortcut
 * settings, and an external deployer program. xUnit builds a new class instance per test, so the
 * constructor gives every test a fresh temporary simulator folder registered under AppPath and a
 * fresh copy of the stub app-data folder, moving any existing one aside. Dispose puts the working
 * folder, the app-data folder and the registry value back. Tests deploy, then read the written
 * file or ask a new deployer instance, and some also count the backups kept in stb_backups.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using Microsoft.Win32;
using STB.DeployableObjects;
using STB.Utilities;
using Xunit;

namespace STB.Tests
{
    // The deployers against a temporary copy of the stand-in simulator (install folder found
    // through the registry) and of its application data folder, run from the programs' folder.
    public class DeployerTests : IDisposable
    {
        private const string FsxKey = @"Software\Microsoft\Microsoft Games\Flight Simulator\10.0";
        /// <summary>
        /// A new temporary folder for each test, because xUnit builds the class once per test.
        /// </summary>
        private readonly string _sim = TestSupport.TempFolder();
        /// <summary>
        /// Backslashes become the platform separator so that the Directory calls below work where
        /// the separator is '/'.
        /// </summary>
        private readonly string _appData = FileHelper.Instance.GetSimAppDataFolder().Replace('\\', Path.DirectorySeparatorChar);
        private readonly string _savedAppData;
        private readonly string _cwd = Environment.CurrentDirectory;

        public DeployerTests()
        {
            TestSupport.CopyFolder(Path.Combine(TestSupport.StubsFolder, "sim", "FSX"), _sim);
            Directory.CreateDirectory(Path.Combine(_sim, "SimObjects", "Airplanes"));
            // AppPath points the deployers at this test's copy of the simulator.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(FsxKey))
                key.SetValue("AppPath", _sim);

            // An existing app-data folder is moved aside rather than copied over, so the test
            // starts from the stubs alone; Dispose moves it back.
            if (Directory.Exists(_appData))
            {
                _savedAppData = _appData + ".saved-by-tests";
                Directory.Move(_appData, _savedAppData);
            }
            TestSupport.CopyFolder(Path.Combine(TestSupport.StubsFolder, "sim", "AppData"), _appData);
            // Tests may move the working folder again, and Dispose restores the one saved in _cwd.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = _cwd;
            // The test's folder is deleted first because Directory.Move fails when the destination
            // already exists.
            Directory.Delete(_appData, true);
            if (_savedAppData != null)
                Directory.Move(_savedAppData, _appData);
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(FsxKey))
                key.DeleteValue("AppPath", false);
        }

        private string[] Backups(string file)
        {
            string folder = Path.Combine(_appData, "stb_backups");
            // Backups carry the file name plus a suffix; sorting makes their order predictable,
            // and a missing folder means no backups.
            return Directory.Exists(folder)
                ? Directory.GetFiles(folder, file + ".*").Select(Path.GetFileName).OrderBy(n => n).ToArray()
                : new string[0];
        }

        private XmlNode AddOn(string file, string name)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(_appData, file));
            // Selects the Launch.Addon child whose Name element matches, or null when there is
            // none.
            return doc.DocumentElement.SelectSingleNode(string.Format("Launch.Addon[Name='{0}']", name));
        }

        [Fact]
        public void CameraDeployerGivesTheAiCameraTheFirstFreeHotKey()
        {
            string error = null;
            FsCameraDeployer deployer = new FsCameraDeployer();
            Assert.False(deployer.IsDeployed());

            Assert.True(deployer.Deploy(ref error));

            Assert.True(deployer.IsDeployed());
            // Hot key 2 is expected as the first free one in the stub file.
            Assert.Equal("VIEW_CAMERA_SELECT_2", deployer.MakeAiCameraCommand());
            string[] lines = File.ReadAllLines(Path.Combine(_appData, "Cameras.cfg"));
            // The search starts at the AI camera's Guid line, and HotKeySelect is expected on the
            // line right after that camera's CycleHidden=No.
            int aiCamera = Array.IndexOf(lines, "Guid={75A8357E-AB58-4294-9416-90C73FAFDD90}");
            Assert.Equal("HotKeySelect=2", lines[Array.IndexOf(lines, "CycleHidden=No", aiCamera) + 1]);
            // The single deploy leaves exactly one backup of Cameras.cfg.
            Assert.Single(Backups("Cameras.cfg"));

            // A fresh deployer reads the file again and reports that nothing is left to deploy.
            Assert.False(new FsCameraDeployer().IsDeployable(ref error));
            Assert.StartsWith("No further action is required", error);
        }

        [Fact]
        public void CameraDeployerRefusesWhenNoHotKeyIsFree()
        {
            string path = Path.Combine(_appData, "Cameras.cfg");
            // Appends nine sections numbered 11 to 19 that take hot keys 1 to 9; for k = 3 the
            // text is [CameraDefinition.13], Guid={0}, HotKeySelect=3 and CycleHidden=No, with the
            // doubled braces giving a literal {0}.
            File.AppendAllText(path, string.Concat(Enumerable.Range(1, 9).Select(k =>
                string.Format("\n[CameraDefinition.1{0}]\nGuid={{0}}\nHotKeySelect={0}\nCycleHidden=No\n", k))));

            string error = null;
            Assert.False(new FsCameraDeployer().Deploy(ref error));
            Assert.StartsWith("All available hot keys are already in use.", error);
        }

        [Fact]
        public void InvisibleAircraftDeployerProgramInstallsAndRemovesTheAircraft()
        {
            string aircraft = Path.Combine(_sim, "SimObjects", "Airplanes", "Flying-W Invisible Aircraft", "aircraft.cfg");

            // Runs the external deployer program with a single verb as its argument.
            TestSupport.RunProgram("InvisibleAircraftExternalDeployer.exe", "Deploy");
            Assert.True(File.Exists(aircraft));

            TestSupport.RunProgram("InvisibleAircraftExternalDeployer.exe", "Remove");
            // Remove deletes the aircraft's folder itself, not only aircraft.cfg.
            Assert.False(Directory.Exists(Path.GetDirectoryName(aircraft)));
        }

        [Fact]
        public void MakeRunwayDeploymentCopiesMakeRwysIntoTheSimulatorWhenOutOfDate()
        {
            // A separate temporary install whose Utilities/MakeRwys.exe holds known text, so the
            // copy can be recognised; the working folder is moved to it.
            string install = TestSupport.TempFolder();
            Directory.CreateDirectory(Path.Combine(install, "Utilities"));
            string source = Path.Combine(install, "Utilities", "MakeRwys.exe");
            File.WriteAllText(source, "MakeRwys");
            Environment.CurrentDirectory = install;

            string error = null;
            MakeRunwayDeployment deployment = new MakeRunwayDeployment();
            Assert.False(deployment.IsDeployed());
            Assert.True(deployment.Deploy(ref error));
            // The simulator's copy has the source's content.
            Assert.Equal("MakeRwys", File.ReadAllText(Path.Combine(_sim, "MakeRwys.exe")));
            Assert.False(deployment.IsOutOfDate());

            // Setting the source's write time a minute ahead of the copy makes the deployment out
            // of date.
            File.SetLastWriteTime(source, DateTime.Now.AddMinutes(1));
            Assert.True(deployment.IsOutOfDate());
        }

        [Fact]
        public void SimPluginDeployerAddsAndRemovesItsDllXmlEntry()
        {
            string error = null;
            STBServerDeployer deployer = new STBServerDeployer();

            Assert.True(deployer.Deploy(ref error));

            Assert.True(deployer.IsDeployed());
            Assert.False(deployer.IsIncorrectVersion());
            XmlNode entry = AddOn("dll.xml", "SuperTrafficBoard Server");
            // The entry's path is the working folder plus a backslash-joined relative path,
            // whatever the platform.
            Assert.Equal(Environment.CurrentDirectory + @"\STBServer\STBServer.dll", entry["Path"].InnerText);
            // Other add-ons' entries in the stub dll.xml survive both the deploy and the remove.
            Assert.NotNull(AddOn("dll.xml", "Object Placement Tool"));

            deployer.Remove();
            Assert.False(deployer.IsDeployed());
            Assert.NotNull(AddOn("dll.xml", "Object Placement Tool"));
            string[] backups = Backups("dll.xml");
            // One backup per write; sorting by name puts the Deploy backup before the Remove
            // backup.
            Assert.Equal(2, backups.Length);
            Assert.StartsWith("dll.xml.Deploy.SuperTrafficBoard.", backups[0]);
            Assert.StartsWith("dll.xml.Remove.SuperTrafficBoard.", backups[1]);
        }

        [Fact]
        public void SimPluginDeployerStartsFromTheSampleWhenTheSimulatorHasNoDllXml()
        {
            // With dll.xml gone, Deploy must still succeed and leave the entry behind.
            File.Delete(Path.Combine(_appData, "dll.xml"));
            string error = null;

            Assert.True(new STBServerDeployer().Deploy(ref error));
            Assert.NotNull(AddOn("dll.xml", "SuperTrafficBoard Server"));
        }

        [Fact]
        public void DataServerDeployerAddsAndRemovesItsExeXmlEntry()
        {
            // Started from another folder, the entry still names the program's own folder.
            Environment.CurrentDirectory = Path.GetTempPath();
            string error = null;
            // The checks use new instances, so they cannot rely on state kept by the instance that
            // deployed.
            Assert.True(new StbDsDeployer().Deploy(ref error));

            StbDsDeployer deployed = new StbDsDeployer();
            Assert.True(deployed.IsDeployed());
            // TrimEnd('/') removes a trailing '/' from BaseDirectory before the backslash and the
            // file name are added.
            Assert.Equal(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + @"\StbDataServer.exe", AddOn("exe.xml", "SuperTrafficBoard Data Server")["Path"].InnerText);
            Assert.NotNull(AddOn("exe.xml", "Traffic Monitor"));

            deployed.Remove();
            Assert.False(new StbDsDeployer().IsDeployed());
            // The deploy and the remove each leave a backup of exe.xml.
            Assert.Equal(2, Backups("exe.xml").Length);
        }

        [Fact]
        public void SimConnectServerDeployerAddsTheGlobalEntryOnce()
        {
            string error = null;
            SimConnectServerDeployer deployer = new SimConnectServerDeployer();
            Assert.False(deployer.IsDeployed());

            Assert.True(deployer.Deploy(ref error));

            Assert.True(new SimConnectServerDeployer().IsDeployed());
            // Once the global entry is present, a second deploy is refused and explains why in
            // error.
            Assert.False(new SimConnectServerDeployer().Deploy(ref error));
            Assert.StartsWith("The Simconnect server configuration file simconnect.xml is already deployed", error);
        }

        [Fact]
        public void SimConnectServerDeployerWritesTheSampleWhenTheSimulatorHasNone()
        {
            File.Delete(Path.Combine(_appData, "simconnect.xml"));
            string error = null;

            Assert.True(new SimConnectServerDeployer().Deploy(ref error));
            Assert.True(new SimConnectServerDeployer().IsDeployed());
        }

        [Fact]
        public void Ut2DeployerSetsAndResetsUt2sTransmissionSettings()
        {
            Ut2Deployer deployer = new Ut2Deployer(false);
            // Hot key, host and port are held until Deploy writes them; the port comes back as
            // text.
            deployer.Set("ctrl+shift+T", "boardpc", 31124);
            string error = null;

            Assert.True(deployer.Deploy(ref error));

            Ut2Deployer deployed = new Ut2Deployer(false);
            // A new instance reads back what the first one wrote.
            Assert.True(deployed.IsDeployed());
            Assert.Equal("ctrl+shift+T", deployed.GetHotKey());
            Assert.Equal("boardpc", deployed.GetStbHost());
            Assert.Equal("31124", deployed.GetTransmissionPort());

            deployed.Remove();
            Assert.False(new Ut2Deployer(false).IsDeployed());
        }

        [Fact]
        public void Ut2DeployerRefusesWithoutAHotKey()
        {
            Ut2Deployer deployer = new Ut2Deployer(false);
            // A hot key made only of a space is refused as if none were given.
            deployer.Set(" ", "boardpc", 31124);
            string error = null;

            Assert.False(deployer.Deploy(ref error));
            Assert.Equal("A value was not specified for the Start Transmission Hotkey.", error);
        }

        [Fact]
        public void ShortcutDeployerRenamesTheOldDesktopShortcut()
        {
            string desktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            // CreateDirectory does nothing if the desktop folder exists and creates it otherwise.
            Directory.CreateDirectory(desktop);
            string oldShortcut = Path.Combine(desktop, "Super Traffic Board V3.1.lnk");
            string newShortcut = Path.Combine(desktop, "STB V3.2 for FSX.lnk");
            File.WriteAllText(oldShortcut, "shortcut");
            try
            {
                ShortcutUpdateDeployer deployer = new ShortcutUpdateDeployer();
                Assert.False(deployer.IsDeployed());
                string error = null;

                Assert.True(deployer.Deploy(ref error));

                Assert.True(deployer.IsDeployed());
                // The old shortcut's content appears under the new name.
                Assert.Equal("shortcut", File.ReadAllText(newShortcut));
            }
            finally
            {
                // Both names are removed in finally, whichever of them the deployer left.
                File.Delete(oldShortcut);
                File.Delete(newShortcut);
            }
        }
    }
}
