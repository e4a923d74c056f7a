/*
 * Reports the version of whichever assembly calls these methods, not of this one, and turns a
 * four-part level string into one number for comparison.
 */
using System;

namespace STB.SharedComponents
{
	public static class VRMF
	{
		public static Version getVersion()
		{
			System.Reflection.Assembly assembly = System.Reflection.Assembly.GetCallingAssembly();
			System.Reflection.AssemblyName name = assembly.GetName();
			return name.Version;
		}
		
		public static string getShortVersion()
		{
			Version v = System.Reflection.Assembly.GetCallingAssembly().GetName().Version;
			// ToString(3) keeps major.minor.build.
			return v.ToString(3);
		}
		
		public static ulong AccumulateLevel(string level)
		{
			string[] tokens = level.Split('.');
			ulong numericLevel = Convert.ToUInt16(tokens[0]) * 1000000000ul + 
				Convert.ToUInt16(tokens[1]) * 1000000ul +
				Convert.ToUInt16(tokens[2]) * 1000ul +
				Convert.ToUInt16(tokens[3]);

			return numericLevel;
		}
	}
}
