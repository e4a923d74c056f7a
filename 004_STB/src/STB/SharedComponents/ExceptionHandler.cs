/*
 * Registers handlers for unhandled exceptions on Windows Forms threads and in the application
 * domain, and sends both to the abstract HandleException that subclasses implement. Subclasses can
 * also write a crash file holding a timestamp and the exception text.
 */
using System;
using System.IO;
using System.Windows.Forms; 
using System.Diagnostics;   // TraceLog

namespace STB.SharedComponents
{
	/// <summary>
	/// Handle crashes and other exceptions.
	/// </summary>
    public abstract class ExceptionHandler
	{
	    #region Methods

		#region Construction and Starting/Stopping

		/// <summary>
		/// Initializes a new instance of the ExceptionHandler class.
		/// </summary>

		public ExceptionHandler()
		{
			Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(ThreadExceptionFunction);
			// CatchException routes UI-thread exceptions to ThreadException instead of ending the
			// app; Windows Forms rejects this call once a window exists.
			Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);

			// new in V3
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(
				UnhandledExceptionFunction
				);
		}

		/// <summary>
		/// Callback for thread exceptions.
		/// </summary>

		private void ThreadExceptionFunction( Object sender, System.Threading.ThreadExceptionEventArgs e )
		{
			// UI-thread exceptions are caught by Windows Forms, so they are reported as
			// non-terminating.
			HandleException( e.Exception, false );
		}

		private void UnhandledExceptionFunction( Object sender, UnhandledExceptionEventArgs args )
		{
			// IsTerminating tells the subclass whether the runtime will end the process after this
			// returns.
			HandleException( (Exception) args.ExceptionObject, args.IsTerminating );
		}

		protected abstract void HandleException( System.Exception exception, bool isTerminating );
		#endregion

		#region Crash File Support

		protected string GetCrashFilePath()
		{
            FileHelper fileHelper = FileHelper.Instance;
            return fileHelper.GetStbAppDataFile("crash.txt");
		}


		protected void MakeCrashFile(Exception e)
		{
			StreamWriter sw = null;

			try
			{
                string crashFilePath = GetCrashFilePath();
				sw = new StreamWriter(crashFilePath);
                DateTime now = System.DateTime.Now;
                // The seconds-resolution timestamp gets milliseconds appended, e.g. "...:05.42".
                sw.WriteLine(string.Format("{0}.{1}", now.ToString(), now.Millisecond));
				sw.WriteLine(e);
				sw.Close();
			}
			catch(Exception f)
			{
				if (TraceLog.isActive)
				{
					TraceLog.Write(string.Format("MakeCrashFile Exception {0}", f));
				}
			}
			finally
			{
				if (sw != null)
				{
					sw.Close();
				}
			}
		}
		#endregion
		#endregion

	}
}
