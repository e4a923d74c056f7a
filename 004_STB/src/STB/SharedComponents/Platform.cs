/*
 * Environment checks used around installation. It reports the OS major version and detects an
 * installed program by scanning the machine's uninstall registry entries. It also runs the bundled
 * C runtime installer silently. IsCRunTimeInstalled checks for the runtime by display name, and
 * InstallCRunTime runs the installer from a fixed folder.
 */
using System;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using System.ComponentModel;
using System.Security.Principal;

namespace STB.SharedComponents
{
    public class Platform
    {
        /// <summary>
        /// Returns only the major number, so a version 6.1 yields 6 and releases that share a major
        /// number cannot be told apart.
        /// </summary>
        public static int GetOsVersion()
        {
            OperatingSystem os = Environment.OSVersion;
            Version vs = os.Version;

            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("GetOsVersion: OS:{0}, Version:{1}", os, vs.Major));
            }
            return vs.Major;
        }

        /// <summary>
        /// The check is a prefix match, so any display name that begins with this text counts,
        /// including one with a version suffix.
        /// </summary>
        public static bool IsCRunTimeInstalled()
        {
            string cRunTimeName = "Microsoft Visual C++ 2013 Redistributable (x86)";
            return IsApplicationInstalled(cRunTimeName);
        }

        /// <summary>
        /// Returns true on the first subkey under the uninstall key whose DisplayName starts with
        /// appName. Entries without a DisplayName are skipped, and the match is case-sensitive.
        /// </summary>
        public static bool IsApplicationInstalled(String appName)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> Platform.IsApplicationInstalled appName:" + appName);
            }

            string uninstallRegKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(uninstallRegKey))

            {
                // The query is lazy: each subkey is opened only when the loop reaches it, so no
                // further keys are opened after a match.
                var query =
                    from k in key.GetSubKeyNames()
                    select new
                    {
                        Key = k,
                        Subkey = key.OpenSubKey(k)
                    }
                    into rk
                    select new
                    {
                        Application = rk.Subkey.GetValue("DisplayName")
                    };
                foreach (var app in query)
                {
                    if (app.Application != null)
                    {
                        string name = app.Application.ToString();

                        if (name.StartsWith(appName))
                        {
                            if (TraceLog.isActive)
                            {
                                TraceLog.Write(string.Format("< Platform.IsApplicationInstalled: {0} is installed as {1}.",
                                    appName, name));
                            }

                            return true;
                        }
                        else
                        {
                            if (TraceLog.isActive)
                            {
                                TraceLog.Write(string.Format("Platform.IsApplicationInstalled: This is not the application you are looking for '{0}'", name));
                            }
                        }
                    }
                }
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("< Platform.IsApplicationInstalled: {0} is NOT installed.",
                    appName));
            }

            return false;

        }

        /// <summary>
        /// Runs vcredist_x86 from a CRunTime folder under the current working directory, not the
        /// executable's folder, so the result depends on where the process was started. It returns
        /// whatever code CommandLine.RunProgram reports.
        /// </summary>
        public static int InstallCRunTime()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> Platform.InstallCRunTime");
            }

            string currPath = Directory.GetCurrentDirectory();
            string cRunTimePath = string.Format("{0}\\CRunTime\\vcredist_x86", currPath);
            int returnCode = CommandLine.RunProgram(
                cRunTimePath,
                "/quiet",
                false);

            if (TraceLog.isActive)
            {
                TraceLog.Write("< Platform.InstallCRunTime Return Code: " + returnCode);
            }

            return returnCode;
        }

    }
}
