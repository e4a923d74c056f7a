/*
 * Checks three utilities: CommandLine's SetWorkingDir switch against an install path in the
 * local-machine registry, FileHelper's simulator paths taken from the current-user AppPath value,
 * and the shapes of backup file names and trimmed folders. Registry values are written before each
 * check and removed in a finally block.
 */
using System;
using System.IO;
using Microsoft.Win32;
using STB.Utilities;
using Xunit;

namespace STB.Tests
{
    // Stands in for the program's start, which hands its command line to CommandLine.
    public static class CommandLineHost
    {
        /// <summary>
        /// The test assembly's entry point, so running STB.Tests.exe as a program hands its
        /// arguments straight to CommandLine.HandleArguments.
        /// </summary>
        public static void Main(string[] args)
        {
            CommandLine.HandleArguments(args);
        }
    }

    public class CommandLineTests
    {
        /// <summary>
        /// The local-machine key whose InstallPath value the SetWorkingDir switch is expected to
        /// move to.
        /// </summary>
        private const string StbFsxKey = @"Software\PelroRo\STB\FSX\V36";

        [Fact]
        public void SetWorkingDirMovesToTheInstallPathOfTheRegistry()
        {
            string installPath = TestSupport.TempFolder();
            string before = Environment.CurrentDirectory;
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(StbFsxKey))
            {
                key.SetValue("InstallPath", installPath);
            }
            try
            {
                TestSupport.RunProgram("STB.Tests.exe", "SetWorkingDir=RepairSTB");
                Assert.Equal(installPath, Environment.CurrentDirectory);
            }
            finally
            {
                // The working directory is put back and the whole key tree deleted even if the
                // assert fails.
                Environment.CurrentDirectory = before;
                Registry.LocalMachine.DeleteSubKeyTree(StbFsxKey);
            }
        }

        [Fact]
        public void OtherSwitchesLeaveTheWorkingDirectory()
        {
            string before = Environment.CurrentDirectory;
            // Switches other than SetWorkingDir must leave the working directory where it was.
            TestSupport.RunProgram("STB.Tests.exe", "-Cpath", "Sim=FSX");
            Assert.Equal(before, Environment.CurrentDirectory);
        }
    }

    public class FileHelperTests
    {
        private const string FsxKey = @"Software\Microsoft\Microsoft Games\Flight Simulator\10.0";

        /// <summary>
        /// Sets AppPath for the duration of check only, removing it afterwards whether check passes
        /// or throws.
        /// </summary>
        private static void WithFsxAppPath(string appPath, Action check)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(FsxKey))
            {
                key.SetValue("AppPath", appPath);
            }
            try
            {
                check();
            }
            finally
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(FsxKey))
                {
                    key.DeleteValue("AppPath", false);
                }
            }
        }

        [Fact]
        public void SimulatorPathsComeFromTheRegistry()
        {
            string simFolder = TestSupport.TempFolder();
            WithFsxAppPath(simFolder, () =>
            {
                // The install path gains a trailing separator, so a folder C:\T\x is reported as
                // C:\T\x\ and file names are simply appended.
                string installPath = simFolder + Path.DirectorySeparatorChar;
                Assert.True(FileHelper.Instance.IsSimInstalled());
                Assert.Equal(installPath, FileHelper.Instance.GetSimInstallPath());
                Assert.Equal(installPath + "fsx.cfg", FileHelper.Instance.GetSimFile("fsx.cfg"));
                Assert.Equal(installPath + @"Flight One Software\Ultimate Traffic 2\airports.bgl",
                    FileHelper.Instance.getUt2SimFile("airports.bgl"));
            });
        }

        [Fact]
        public void AFolderThatIsGoneIsNoInstall()
        {
            // A path under a fresh temporary folder that is never created, so the registry names a
            // folder that does not exist.
            WithFsxAppPath(Path.Combine(TestSupport.TempFolder(), "gone"), () =>
            {
                Assert.Null(FileHelper.Instance.GetSimInstallPath());
                Assert.False(FileHelper.Instance.IsSimInstalled());
                // With no install path, asking for a simulator file throws instead of returning a
                // bad path.
                Assert.Throws<InvalidDataException>(() => FileHelper.Instance.GetSimFile("fsx.cfg"));
            });
        }

        [Fact]
        public void BackupNamesAndFoldersFollowTheirPatterns()
        {
            // The backup name is the file name, a fixed marker, runs of 8 and 6 digits joined by a
            // dash, then the given suffix.
            Assert.Matches(@"^Cameras\.cfg\.SuperTrafficBoard\.\d{8}-\d{6}\.Deploy$",
                FileHelper.MakeBackupFileName("Cameras.cfg", "Deploy"));
            string sep = Path.DirectorySeparatorChar.ToString();
            // Trimming 1 folder drops the last segment and keeps the trailing separator:
            // \A\B\3.3.1 becomes \A\B\.
            Assert.Equal(sep + "A" + sep + "B" + sep, FileHelper.TrimFolders(sep + "A" + sep + "B" + sep + "3.3.1", 1));
        }
    }
}
