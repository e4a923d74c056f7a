//##############################################################################################
//
// This class displays the reporting UI of a compilation in progress.  It calls the
// AirportCompiler compilation entry point on a background thread and displays
// progress messages (e.g. runway currently being compiled).
//
//##############################################################################################

using System;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using STB.DeployableObjects;
using STB.Messages;
using STB.Utilities;

namespace FSObjects
{
	/// <summary>
	/// Non-modal progress window for one airport compilation: Compile runs its checks on the
	/// caller's thread, shows the window and starts the worker; the compiler's events arrive on the
	/// worker thread and each handler re-invokes itself on the UI thread before touching controls;
	/// when the worker finishes, CompilationEnded is raised and the window closes itself.
	/// </summary>
	public sealed class CompilationManager : System.Windows.Forms.Form
	{
		/// <summary>
		/// IsBusy on this worker is the only guard against a second compilation; DoWork runs on a
		/// pool thread while RunWorkerCompleted is raised on the thread that started it, here the
		/// UI thread.
		/// </summary>
		BackgroundWorker				_compileWorker  = new BackgroundWorker();
		/// <summary>
		/// Passed to CompilationEnded when the compile finished without an exception; any other
		/// string passed there is the exception's message.
		/// </summary>
		public const string				SUCCESS_MESSAGE = "OK";
        private AirportCompiler			_airportCompiler;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.PictureBox logo;
		public  System.Windows.Forms.ProgressBar progressBar1;
		public  System.Windows.Forms.RichTextBox MessageControl;

		public delegate void IntEventHandler(int e);
		public delegate void StringEventHandler(string s);
		public event StringEventHandler	CompilationEnded;

		public CompilationManager(bool invokedByAssistant, bool traceSchedule)
		{
			_airportCompiler = new AirportCompiler(invokedByAssistant, traceSchedule);
			// Required for Win Form Windows Form Designer support
			InitializeComponent();

			// Relative path, resolved against the current directory; when the file is absent the
			// designer's embedded image stays in place.
			if (File.Exists(@"Logos/SuperTrafficBoard.png"))
			{
				logo.Image = Image.FromFile(@"Logos/SuperTrafficBoard.png");
			}
			else
			{
				if (TraceLog.isActive)
				{
					TraceLog.Write(string.Format("CompilationReporter: Could not find logo {0} in path {1}", @"Logos/SuperTrafficBoard.png", Directory.GetCurrentDirectory()));
				}
			}

			// ResetProgress later sets Maximum and moves Value back to this Minimum; a Step of 1
			// means each -1 progress report advances the bar by one.
			progressBar1.Minimum = 1;
			progressBar1.Value   = 1;
			progressBar1.Step    = 1;

			MessageControl.Text = Language.GetNLSText(Language.STRING_KEYS.PREPARE_AIRPORT_COMPILE);

			// Runs once per instance; subscribing again would double every handler, so each
			// message or step would be applied twice.
			ConfigureAirportCompileEnvironment();
		}

		private void ConfigureAirportCompileEnvironment()
		{
			_compileWorker.DoWork += new DoWorkEventHandler(AirportCompiler_DoWork);
			_compileWorker.WorkerReportsProgress = true;
			_compileWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(AirportCompiler_WorkComplete);

			_airportCompiler.SetProgressMessage += new StringEventHandler(SetProgressMessage);
			_airportCompiler.ReportException    += new StringEventHandler(ReportException);
			_airportCompiler.ReportProgress     += new IntEventHandler(ReportProgress);
			_airportCompiler.ReportTraceMsg     += new StringEventHandler(ReportTraceMsg);
			_airportCompiler.ResetProgress      += new IntEventHandler(ResetProgress);
			_airportCompiler.ReportUserMsg      += new StringEventHandler(DisplayMsg);
		}

		public bool IsCompiling()
		{
			return _compileWorker.IsBusy;
		}

		/// <summary>
		/// Shows this window and starts the compilation on a background thread.
		/// Returns false if the compilation could not be started.
		/// </summary>
		public bool Compile(Form parentHandle, Action preCompileAction)
		{
			if (TraceLog.isActive)
			{
				TraceLog.Write("> CompilationManager.Compile()");
			}

			// First of three checks; each failure shows a box owned by the caller's form and
			// returns false before preCompileAction runs or the window appears.
			if (MakeRunwayDeployment.IsExecuting())
			{
				string text = Language.GetNLSText(Language.STRING_KEYS.COMPILE_WHILE_MAKE_RUNWAYS); // Progress form is only a dialog box, not a command window.

				MessageBox.Show(parentHandle, text, "SuperTrafficBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				if (TraceLog.isActive)
				{
					TraceLog.Write("< CompilationManager.Compile() " + text);
				}

				return false;
			}

			if(IsCompiling())
			{
				string text = Language.GetNLSText(Language.STRING_KEYS.DUPLICATE_COMPILE); // Progress form is only a dialog box, not a command window.

				MessageBox.Show(parentHandle, text, "SuperTrafficBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				if (TraceLog.isActive)
				{
					TraceLog.Write("< CompilationManagee.Compile()) " + text);
				}
				return false;
			}

			// Only the file's existence is checked, not its contents.
			string f5Path = FileHelper.Instance.GetSimFile("f5.csv");

			if(!File.Exists(f5Path))
			{
				string text = "Unable to compile the airport database because MakeRwys has not produced the requried files.";

				MessageBox.Show(parentHandle, text, "SuperTrafficBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				if (TraceLog.isActive)
				{
					TraceLog.Write(string.Format("< CompilationManagee.Compile()) {0}, {1}", text, f5Path));
				}
				return false;
			}

			if (TraceLog.isActive)
			{
				TraceLog.Write("CompilationManager.Compile: Running PreCompileAction.");
			}
			// Runs synchronously on the caller's thread before the window is shown and the worker
			// starts; a null action is skipped.
			if (preCompileAction != null)
			{
				preCompileAction();
			}

			// Shown first so the form's handle exists before the worker's first callback reaches
			// Invoke.
			Show(parentHandle);

			// Returns at once; true from this method only means the work was started, and the
			// outcome arrives later through CompilationEnded.
			_compileWorker.RunWorkerAsync();

			if (TraceLog.isActive)
			{
				TraceLog.Write("< CompilationManager.Compile() Background task started.");
			}
			return true;
		}

		/// <summary>
		/// Background thread entry point for an airport data compilation.
		/// </summary>
		private void AirportCompiler_DoWork(object sender, DoWorkEventArgs e)
		{
			// An exception escaping Compile is caught by the worker and surfaces as e.Error in
			// AirportCompiler_WorkComplete.
			_airportCompiler.Compile();
		}

		private void AirportCompiler_WorkComplete(object sender, RunWorkerCompletedEventArgs e)
		{
			if (TraceLog.isActive)
			{
				TraceLog.Write("> CompilationManager.WorkComplete() Error:" + e.Error?.ToString());
			}

			if (e.Error != null)
            {
				CompilationEnded(e.Error.Message);
			}
			else
            {
				CompilationEnded(SUCCESS_MESSAGE);
			}

			// Closed after the event so subscribers run while the window still exists; closing a
			// window opened with Show also disposes it, so an instance serves one compilation.
			Close();

			if (TraceLog.isActive)
			{
				TraceLog.Write("< CompilationManager.WorkComplete()");
			}
		}

		private void DisplayMsg(string message)
		{
			// Check if we are on the UI thread.
			if (this.InvokeRequired)
			{ // Yes.
				// Invoke is synchronous, so the worker thread stays blocked until the user
				// dismisses this message box.
				this.Invoke(new StringEventHandler(DisplayMsg), new object[] { message });

				return;
			}

			if (TraceLog.isActive)
			{
				TraceLog.Write(string.Format("DisplayMsg: {0}", message));
			}
			MessageBox.Show(message);
		}

		private void SetProgressMessage(string progressText)
		{
			// Check if we are on the UI thread.
			if (this.InvokeRequired)
			{ // Yes.
				this.Invoke(new StringEventHandler(SetProgressMessage), new object[] { progressText });

				return;
			}

			if (TraceLog.isActive)
			{
				TraceLog.Write(string.Format("SetProgressMessage: {0}", progressText));
			}

			MessageControl.Text = progressText;
			MessageControl.Refresh();
		}

		private void ReportProgress(int value)
		{
			// Check if we are on the UI thread.
			if (this.InvokeRequired)
			{ // Yes.
				this.Invoke(new IntEventHandler(ReportProgress), new object[] { value });

				return;
			}

			// -1 is a sentinel for advancing by Step; any other value is set directly and must lie
			// between Minimum and Maximum, e.g. after ResetProgress(10) the values 1 to 10 are
			// accepted and 0 makes ProgressBar throw.
			if (value == -1)
			{
				progressBar1.PerformStep();
			}
			else
			{
				progressBar1.Value = value;
			}
		}

		private void ReportTraceMsg(string msg)
		{
			// Check if we are on the UI thread.
			if (this.InvokeRequired)
			{ // Yes.
				this.Invoke(new StringEventHandler(ReportTraceMsg), new object[] { msg });

				return;
			}

			// Written whether or not TraceLog.isActive is set, unlike the other handlers' trace
			// lines.
			TraceLog.Write(msg);
		}

		private void ReportException(string msg)
		{
			// Check if we are on the UI thread.
			if (this.InvokeRequired)
			{ // Yes.
				this.Invoke(new StringEventHandler(ReportException), new object[] { msg });

				return;
			}

			// Shows the message only; compilation continues, and AirportCompiler_WorkComplete
			// still reports success unless an exception leaves Compile.
			MessageBox.Show(msg);
		}

		private void ResetProgress(int s)
		{
			// Check if we are on the UI thread.
			if (this.InvokeRequired)
			{ // Yes.
				this.Invoke(new IntEventHandler(ResetProgress), new object[] { s });

				return;
			}

			// s becomes the step count of a new phase: with s = 5 the bar restarts at 1 and four
			// -1 reports fill it.
			progressBar1.Maximum = s;
			progressBar1.Value   = progressBar1.Minimum;

			Refresh();
		}

		// Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Minimum and maximum size are equal and ControlBox is off, so the window has no close
		/// button and cannot be resized; within this class only AirportCompiler_WorkComplete closes
		/// it.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompilationManager));
			this.MessageControl = new System.Windows.Forms.RichTextBox();
			this.logo = new System.Windows.Forms.PictureBox();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			((System.ComponentModel.ISupportInitialize)(this.logo)).BeginInit();
			this.SuspendLayout();
			// 
			// MessageControl
			// 
			this.MessageControl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.MessageControl.Location = new System.Drawing.Point(129, 12);
			this.MessageControl.Name = "MessageControl";
			this.MessageControl.ReadOnly = true;
			this.MessageControl.Size = new System.Drawing.Size(640, 64);
			this.MessageControl.TabIndex = 0;
			this.MessageControl.Text = "";
			// 
			// logo
			// 
			this.logo.BackColor = System.Drawing.Color.Black;
			this.logo.Image = ((System.Drawing.Image)(resources.GetObject("logo.Image")));
			this.logo.InitialImage = null;
			this.logo.Location = new System.Drawing.Point(12, 12);
			this.logo.Name = "logo";
			this.logo.Size = new System.Drawing.Size(100, 100);
			this.logo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.logo.TabIndex = 19;
			this.logo.TabStop = false;
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(129, 82);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(640, 30);
			this.progressBar1.TabIndex = 20;
			// 
			// CompilationManager
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(781, 124);
			this.ControlBox = false;
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.logo);
			this.Controls.Add(this.MessageControl);
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(797, 162);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(797, 162);
			this.Name = "CompilationManager";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Rebuilding Airports Database";
			((System.ComponentModel.ISupportInitialize)(this.logo)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
