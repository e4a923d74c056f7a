using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using STB.Messages;

namespace STB.UacConfigurator
{
    public static class UacElevated
    {
        /// <summary>
        /// Call an elevated process to update the Ut2.exe.config or  Stb.exe.config files with a new UT2 hotkey, port and STB host name.
        /// </summary>
        /// <param name="args">The configuration arguments, as built by the <see cref="Helper"/> methods.</param>
        public static void ApplyConfiguration(string args)
        {
            string currentDir = Path.GetDirectoryName(Application.ExecutablePath);
            // The relative file name is resolved against the working directory set below, which is
            // this application's folder.
            ProcessStartInfo adminInfo = new ProcessStartInfo("STB_UAC_Configurator.exe", args);
            adminInfo.WorkingDirectory = currentDir;
            // The "runas" verb only takes effect through shell execute, and it triggers the UAC
            // prompt. If the prompt is declined, Process.Start throws; that is traced, and the
            // caller finds the file unchanged.
            adminInfo.UseShellExecute = true;
            adminInfo.Verb = "runas";
            adminInfo.CreateNoWindow = false;

            if (TraceLog.isActive)
                TraceLog.Write(String.Format("UacElevated.ApplyConfiguration:{0}, path:{1}, args:{2}",
                    adminInfo.FileName, currentDir, args));

            // The caller blocks until the configurator exits, including its closing delay.
            try
            {
                Process.Start(adminInfo).WaitForExit();
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                if (TraceLog.isActive)
                    TraceLog.Write("UacElevated.ApplyConfiguration: configurator did not run:\n " + ex);
            }
        }
    }
}
