/*
 * Sends unhandled exceptions from Windows Forms UI threads and from the application domain to one
 * abstract HandleException, which a subclass supplies. The subclass can call MakeCrashFile to
 * write a timestamped crash report into STB's app-data folder. The constructor registers both
 * hooks. SetUnhandledExceptionMode throws once a window exists, so the handler must be built
 * before any form is created.
 */
using System;
using System.Windows.Forms;
using System.IO;
using STB.Messages;

namespace STB.Utilities
{
	public abstract class ExceptionHandler
	{
		public ExceptionHandler()
		{
			Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(ThreadExceptionFunction);
			Application.SetUnhandledExceptionMode(System.Windows.Forms.UnhandledExceptionMode.CatchException);
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(UnhandledExceptionFunction);
		}

		private void ThreadExceptionFunction(object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			// With CatchException mode, a UI-thread exception does not end the process, so
			// isTerminating is always false here.
			HandleException(e.Exception, false);
		}

		private void UnhandledExceptionFunction(object sender, UnhandledExceptionEventArgs args)
		{
			HandleException((Exception)args.ExceptionObject, args.IsTerminating);
		}

		protected abstract void HandleException(Exception exception, bool isTerminating);

		protected string GetCrashFilePath()
		{
			return FileHelper.Instance.GetStbAppDataFile("crash.txt");
		}

		protected void MakeCrashFile(Exception e)
		{
			StreamWriter sf = null;
			try
			{
				sf = new StreamWriter(GetCrashFilePath());
				DateTime now = DateTime.Now;
				// Writes the local time, a dot and the millisecond part, so the line ends in
				// something like ".347".
				sf.WriteLine(string.Format("{0}.{1}", now.ToString(), now.Millisecond));
				sf.WriteLine(e);
				sf.Close();
			}
			catch (Exception ex)
			{
				if (TraceLog.isActive)
				{
					TraceLog.Write(string.Format("MakeCrashFile Exception {0}", ex));
				}
			}
			finally
			{
				if (sf != null)
				{
					sf.Close();
				}
			}
		}
	}
}
