using System;
using System.Diagnostics;
using System.IO;
using System.Xml.Linq;
using System.Linq;
using Microsoft.Win32;
using Xunit;

namespace STB.Tests
{
    // STB_UAC_Configurator.exe run as the board runs it, from an install folder holding copies of
    // the shipped config files, against a copy of the stand-in simulator.
    public class UacConfiguratorTests : IDisposable
    {
        /// <summary>
        /// Only the AppPath value under the current user's key is written and removed.
        /// </summary>
        private const string FsxKey = @"Software\Microsoft\Microsoft Games\Flight Simulator\10.0";
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets fresh install and
        /// simulator folders.
        /// </summary>
        private readonly string _install = TestSupport.TempFolder();
        private readonly string _sim = TestSupport.TempFolder();

        public UacConfiguratorTests()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            // The shipped libraries and config files are copied beside the configurator, and the
            // tests read its edits back from there.
            foreach (string file in Directory.GetFiles(bin, "*.dll").Concat(Directory.GetFiles(bin, "*.config")))
                File.Copy(file, Path.Combine(_install, Path.GetFileName(file)));
            File.Copy(Path.Combine(bin, "STB_UAC_Configurator.exe"), Path.Combine(_install, "STB_UAC_Configurator.exe"));
            // The configurator edits only beside the programs whose config files it rewrites.
            File.WriteAllText(Path.Combine(_install, "TrafficBoardFrontEnd.exe"), "");
            File.WriteAllText(Path.Combine(_install, "StbDataServer.exe"), "");

            TestSupport.CopyFolder(Path.Combine(TestSupport.StubsFolder, "sim", "FSX"), _sim);
            // The configurator finds the simulator through AppPath, so its UT2 edits land in this
            // copy.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(FsxKey))
                key.SetValue("AppPath", _sim);
        }

        public void Dispose()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(FsxKey))
                key.DeleteValue("AppPath", false);
        }

        private string Run(params string[] args)
        {
            // Arguments are joined with spaces, so no switch may contain one.
            ProcessStartInfo start = new ProcessStartInfo(Process.GetCurrentProcess().MainModule.FileName,
                "STB_UAC_Configurator.exe " + string.Join(" ", args))
            {
                WorkingDirectory = _install,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            using (Process process = Process.Start(start))
            {
                // Closing input at once makes any read for a key press end instead of waiting.
                process.StandardInput.Close();
                // Output is read to the end before waiting for exit, so a full output pipe cannot
                // stall both processes.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        private XElement Config(string file)
        {
            return XElement.Load(Path.Combine(_install, file));
        }

        private XElement Ut2Config()
        {
            return XElement.Load(Path.Combine(_sim, "Flight One Software", "Ultimate Traffic 2", "UT2Services.exe.config"));
        }

        private static string Setting(XElement config, string key)
        {
            // Single throws if the key is absent or appears more than once.
            return config.Descendants("add").Single(a => (string)a.Attribute("key") == key).Attribute("value").Value;
        }

        private static string[] Addresses(XElement config, string element)
        {
            // Elements carrying neither attribute are skipped.
            return config.Descendants(element).Select(e => (string)(e.Attribute("address") ?? e.Attribute("baseAddress"))).Where(a => a != null).ToArray();
        }

        [Fact]
        public void StbExeConfigPointsTheBoardAtItsPortsAndDataServer()
        {
            Run("ConfigFile=StbExeConfig", "ut2Port=31124", "stbDsHost=DsPc", "stbDsPort=32124");

            XElement config = Config("TrafficBoardFrontEnd.exe.config");
            // The host is written in lower case, so DsPc becomes dspc.
            Assert.Equal(new[] { "net.tcp://localhost:31124" }, Addresses(config, "add"));
            Assert.Equal(new[] { "net.tcp://dspc:32124/stbdata/Ut2Service", "net.tcp://dspc:32124/stbdata/AirportService" },
                Addresses(config.Element("system.serviceModel").Element("client"), "endpoint"));
        }

        [Fact]
        public void StbExeConfigWithOnlyTheUt2PortKeepsTheDataServerEndpoints()
        {
            Run("ConfigFile=StbExeConfig", "ut2Port=31125");

            XElement config = Config("TrafficBoardFrontEnd.exe.config");
            Assert.Equal(new[] { "net.tcp://localhost:31125" }, Addresses(config, "add"));
            // Without stbDsHost and stbDsPort, the data server endpoints stay at localhost:32123.
            Assert.Equal(new[] { "net.tcp://localhost:32123/stbdata/Ut2Service", "net.tcp://localhost:32123/stbdata/AirportService" },
                Addresses(config.Element("system.serviceModel").Element("client"), "endpoint"));
        }

        [Fact]
        public void StbDsExeConfigMovesBothServiceEndpointsToThePort()
        {
            Run("ConfigFile=StbDsExeConfig", "stbDsPort=32125");

            Assert.Equal(new[] { "net.tcp://localhost:32125/stbdata/AirportService", "net.tcp://localhost:32125/stbdata/Ut2Service" },
                Addresses(Config("StbDataServer.exe.config"), "endpoint"));
        }

        [Fact]
        public void Ut2ExeConfigSetsTheHotKeyAndWhereUt2Sends()
        {
            Run("ConfigFile=Ut2ExeConfig", "ut2HotKey=ctrl+shift+T", "stbHost=boardpc", "ut2Port=31124");

            XElement config = Ut2Config();
            Assert.Equal("ctrl+shift+T", Setting(config, "hkSendToSTB"));
            Assert.Equal("Toggle Transmissions to STB", Setting(config, "STBMenuPrompt"));
            Assert.Equal(new[] { "net.tcp://boardpc:31124/UT2Data" }, Addresses(config, "endpoint"));
        }

        [Fact]
        public void Ut2RemoveResetsUt2ToItsFactoryValues()
        {
            Run("UT2_Remove");

            XElement config = Ut2Config();
            Assert.Equal("", Setting(config, "hkSendToSTB"));
            Assert.Equal("", Setting(config, "STBMenuPrompt"));
            // The factory values are empty settings and an endpoint on anymachine at port 1.
            Assert.Equal(new[] { "net.tcp://anymachine:1/UT2Data" }, Addresses(config, "endpoint"));
        }

        [Fact]
        public void AValueSwitchWithoutEqualsStopsBeforeAnyFileIsWritten()
        {
            string before = File.ReadAllText(Path.Combine(_install, "StbDataServer.exe.config"));

            // The second switch lacks '=', so the run reports an exception and the config file
            // stays byte for byte the same.
            string output = Run("ConfigFile=StbDsExeConfig", "stbDsPort");

            Assert.Contains("An Exception Occurred.", output);
            Assert.Equal(before, File.ReadAllText(Path.Combine(_install, "StbDataServer.exe.config")));
        }
    }
}
