/*
 * Starts STB_UAC_Configurator.exe from the running application's directory with the runas verb, so
 * Windows asks for administrator rights, and blocks until that process exits.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;

using STB.SharedComponents;

namespace STB.UAC
{
	public static class UacElevated
	{
		public static void ApplyConfiguration( string args )
		{
			string uacElevationDir = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
            ProcessStartInfo psInfo = new ProcessStartInfo("STB_UAC_Configurator.exe", args);
            psInfo.WorkingDirectory = uacElevationDir;
            // The runas verb only takes effect with shell execute, which also resolves the
            // executable name against WorkingDirectory.
            psInfo.UseShellExecute = true;
            psInfo.Verb = "runas";
            psInfo.CreateNoWindow = false;
            if(TraceLog.isActive)
                TraceLog.Write( String.Format("UacElevated.ApplyConfiguration:{0}, path:{1}, args:{2}", psInfo.FileName, uacElevationDir, args));
            Process proc = System.Diagnostics.Process.Start(psInfo);
            proc.WaitForExit();
		}
	}
}
