/*
 * Queries the host in three ways. It reports the major Windows version number. It decides whether
 * an application is installed by matching DisplayName prefixes under the machine-wide Uninstall
 * key. It launches the bundled Visual C++ 2008 runtime installer. IsC2008Installed and
 * InstallC2008 form a pair: a caller checks first, then runs the installer from the CRunTime
 * folder below the current directory and waits for it to finish.
 */
using System.Diagnostics;
using System.Linq;
using Microsoft.Win32;
using System;
using STB.Messages;

namespace STB.Utilities
{
    public class Platform
    {

        public static int GetOsVersion()
        {
            OperatingSystem osInfo = Environment.OSVersion;
            Version versionInfo = osInfo.Version;

            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("GetOsVersion: OS:{0}, Version:{1}", osInfo, versionInfo.Major));
            }

            // Only the major number is returned, so Vista, Windows 7 and Windows 8 all give 6.
            return versionInfo.Major;
        }

        public static bool IsC2008Installed()
        {
            // Prefix match, so any entry whose name begins with this text counts, whatever suffix
            // follows.
            return IsApplicationInstalled("Microsoft Visual C++ 2008 Redistributable");
        }

        public static bool IsApplicationInstalled(string appName)
        {
            string uninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

            using (RegistryKey rk = Registry.LocalMachine.OpenSubKey(uninstallKey))
            {
                // Each Uninstall subkey is opened lazily as the loop advances, and its DisplayName
                // is read. Entries without a DisplayName give null and are skipped.
                var subKeys = rk.GetSubKeyNames().Select(key => new
                {
                    key,
                    subKey = rk.OpenSubKey(key)
                }).Select(t => new
                {
                    t.key,
                    t.subKey,
                    subKeyObj = t.subKey.GetValue("DisplayName")
                });

                foreach (var t in subKeys)
                {
                    if (t.subKeyObj != null)
                    {
                        String appNameFound = t.subKeyObj.ToString();

                        // Case-sensitive prefix test, so a DisplayName that adds an architecture
                        // or version after the given name still matches.
                        if (appNameFound.StartsWith(appName))
                        {
                            if (TraceLog.isActive)
                            {
                                TraceLog.Write(string.Format("< Platform.IsApplicationInstalled: Found {0}", appNameFound));
                            }
                            // We found it!
                            return true;
                        }
                        else
                        {
                            if (TraceLog.isActive)
                            {
                                TraceLog.Write(string.Format("< Platform.IsApplicationInstalled: {0}", appNameFound));
                            }
                        }
                    }
                }
            }
            // False when no DisplayName under the Uninstall key starts with appName.
            return false; // we didn't find it
        }

        public static void InstallC2008()
        {
            try
            {    
                // It would probably be better to get this path from FileHelper, but
                // FileHelper does not yet work w/o the Simulator installed.
                string vcRedistInstallerPath = string.Format(@"{0}\CRunTime\vcredist_x86",
                    System.IO.Directory.GetCurrentDirectory());

                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("SettingsNotebook: Launching {0}", vcRedistInstallerPath));
                }

                // Blocks the calling thread until the installer process exits.
                Process.Start(vcRedistInstallerPath).WaitForExit();
            }
            catch (System.ComponentModel.Win32Exception e)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("C++ RunTime Installer generated exception {0}", e.Message));
                }
            }
        }
    }
}
