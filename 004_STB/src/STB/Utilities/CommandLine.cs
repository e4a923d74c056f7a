/*
 * Scans command-line arguments written as key=value and, when a key is SetWorkingDir, sets the
 * working directory from the registry through FileHelper.
 */
using System;

namespace STB.Utilities
{
	public class CommandLine
	{
		public static void HandleArguments(string[] args)
		{
			for (int i = 0; i < args.Length; i++)
			{
				string[] keyAndValue = args[i].Split('=');
				string key = keyAndValue[0].Trim();
				string value = keyAndValue[1].Trim();

                if (key == "SetWorkingDir")
                {
					FileHelper.SetWorkingDirFromRegistry();
                }
			}
		}
	}
}
