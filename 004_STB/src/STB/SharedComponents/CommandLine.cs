using System;				
using System.Diagnostics;	// TraceLog
using STB.Messages;

namespace STB.Utilities
{
	/// <summary>
	/// CommandLine class for collecting and processing program arguments.
	/// </summary>
	/// <remarks>
	/// <para>How to launch STB with command line switches:
	/// 
	/// [C:\Program Files\FSX\]SuperTrafficBoard.exe [-C<path>] [-X<lib file>] [-"Scenery Folder">]
	/// </para>
	/// <para>
	///   <list type="bullet">
	///		<item><description>-C is the path to store exported configuration files. Default is FSX.CFG directory</description></item>
	///		<item><description>-X is the path and filename for a C10 library to use to reinstate an STB configuration</description></item>
	///		<item><description>-Scenery Folder is the path to the FSX Scenery Folder, in quotes.</description></item>
	///	</list>
	///	</para>
	/// </remarks>

	public class CommandLine
	{
		/// <summary>
		/// Parse the program command line looking for switches.
		/// </summary>
		/// <remarks>
		/// <para>
		/// The class will also look for a switch called 
		/// "SetWorkingDir" which is not in the spec 
		/// above, but, if present, will set our working directory 
		/// to the STB installation directory. This is to be used
		/// by an installer to repair the installation. Use it like this: 
		/// 
		/// SuperTrafficBoard.exe SetWorkingDir=RepairSTB
		/// </para>
		/// 
		/// </remarks>

		public static void HandleArguments( string [] args )
		{
			// Each argument is split on '=' so a switch can carry a value; only the text after the
			// first '=' is kept, and a switch without '=' gets a null value.
			for ( int k=0; k<args.Length; k++ )
			{
				string [] parts = args[k].Split('=');
				string argKey = parts[0].Trim();
				string argValue = parts.Length > 1 ? parts[1].Trim() : null;

				// Unrecognised switches fall through without error, so extra arguments never stop
				// the launch.
				switch ( argKey )
				{
				case "SetWorkingDir":
					// Changes the process working directory, so relative paths resolved after this
					// point, such as the local SimConnect.cfg lookup, use the install directory.
					FileHelper.SetWorkingDirFromRegistry();
					break;
				}
			}
		}

		/// <summary>
		/// Run an external program with options to show a command window and elevate privileges.
		/// </summary>
		/// <param name="exePath">The program path incl exe.</param>
		/// <param name="arguments">Arguments to the exe.</param>
		/// <param name="elevate">Run with elevated privileges?</param>
		/// <returns>exitCode from the program.</returns>
		/// <remarks>The STB program ConvX10.exe has been proven to be able to run as an elevate priv exe, 
		/// but has not provided an exit code in that case. Almost all Windows win err codes
		/// are less than 16,000.</remarks>
		public static int RunProgram( string exePath, string arguments, bool elevate )
		{
			if (TraceLog.isActive)
			{
				TraceLog.Write( string.Format( "> CommandLine.RunProgram: exePath:{0}, Arguments:{1}, elevate:{2}", 
											    exePath, arguments, elevate ) );
			}

			System.Diagnostics.Process process;
			ProcessStartInfo psi = new ProcessStartInfo( exePath );
			psi.WorkingDirectory = System.IO.Path.GetDirectoryName( exePath );
			// The "runas" verb only takes effect with shell execute, so this must stay true for
			// elevation to work.
			psi.UseShellExecute = true;
			psi.CreateNoWindow = false;
			psi.Arguments = arguments;

			// Elevation is requested only when the OS major version is above 5; otherwise the
			// program runs without the verb.
			if ( elevate && Platform.GetOsVersion() > 5 )	// Only if later than WinXP.
			{
				psi.Verb = "runas";
			}

			process = System.Diagnostics.Process.Start( psi );
			// Blocks the calling thread until the program ends, so calling this on the UI thread
			// freezes the window meanwhile.
			process.WaitForExit();

			if (TraceLog.isActive)
			{
				TraceLog.Write( "< CommandLine.RunProgram exitCode:" + process.ExitCode );
			}
			// Reading ExitCode needs the process to have exited, which WaitForExit guarantees
			// above.
			return process.ExitCode;
		}
	}
}
