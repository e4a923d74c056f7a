/*
 * Handles mouse and scroll input on the upper and lower flight grids of the traffic board, plus a
 * menu action that runs unit tests and the form's disposal. A mouse-down on a grid cell marks its
 * FlightView as user-selected. A left click on the flight that is already selected flags it for
 * deselection instead, and the code that reads those flags decides what follows. Scroll events
 * only produce trace output.
 */
using System;
using System.Windows.Forms;
using STB.Utilities;

namespace STB.Board
{
	public abstract partial class TrafficBoard : Form
	{
		private void HandleMouseDown(FlightView flightView, MouseEventArgs e)
		{
			if (STB.Messages.TraceLog.isActive)
			{
				STB.Messages.TraceLog.Write(String.Format("> HandleMouseDown() FlightView:{0}, Mouse:{1}, Clicks:{2} ", flightView.ToString(), e.Button.ToString(), e.Clicks.ToString())); 
			}

			// HitTest gives -1 for the row or column when the point is on a header or empty area,
			// so only clicks on real cells change the view's flags.
			DataGridView.HitTestInfo hitTest = flightView.grid.HitTest(e.X, e.Y);
			if (hitTest.ColumnIndex > -1 && hitTest.RowIndex > -1)
			{
				if (STB.Messages.TraceLog.isActive)
				{
					// The FS_OBJECT_ID cell must hold a boxed uint, because the unboxing cast
					// throws for any other type.
					uint flight = (uint)flightView.grid.Rows[hitTest.RowIndex].Cells[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID].Value;
					STB.Messages.TraceLog.Write("HandleMouseDown() Clicked flight:" + flight.ToString());
				}

				flightView.didUserSelectRow = true;

				// Rows are matched by FS_OBJECT_ID, not by row index, and only the first selected
				// row is compared.
				if (e.Button == MouseButtons.Left && flightView.grid.SelectedRows.Count > 0)
				{
					uint selectedFsId = (uint)flightView.grid.SelectedRows[0].Cells[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID].Value;
					uint clickedFsId  = (uint)flightView.grid.Rows[hitTest.RowIndex].Cells[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID].Value;

					if (STB.Messages.TraceLog.isActive)
					{
						STB.Messages.TraceLog.Write(String.Format("HandleMouseDown() selectedFsId:{0}, clickedFsId:{1}",selectedFsId, clickedFsId)); 
					}

					// The user clicked a row that is already selected.
					if (clickedFsId == selectedFsId)
					{
						if (STB.Messages.TraceLog.isActive)
						{
							STB.Messages.TraceLog.Write("HandleMouseDown() Clicked row that is already selected.  Requesting deselection.");
						}

						// didUserSelectRow was set true just above, so clearing it here makes a
						// repeat click on the selected flight read as a deselection request rather
						// than a new selection.
						flightView.deSelectFlight = true;
						flightView.didUserSelectRow = false;
					}
				}
			}

			if (STB.Messages.TraceLog.isActive)
			{
				STB.Messages.TraceLog.Write("< HandleMouseDown()"); 
			}
		}

		private void HandleUpperMouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			HandleMouseDoubleClick(_upperView, e);
		}

		private void HandleLowerMouseDoubleClick(object sender, MouseEventArgs e)
		{
			HandleMouseDoubleClick(_lowerView, e);
		}

		private void upperGrid_Scroll(object sender, ScrollEventArgs e)
		{
			// HandleScroll only logs, so this check skips the call entirely while tracing is off.
			if(STB.Messages.TraceLog.isActive)
				HandleScroll(_upperView, e);
		}

		private void lowerGrid_Scroll(object sender, ScrollEventArgs e)
		{
			if (STB.Messages.TraceLog.isActive)
				HandleScroll(_lowerView, e);
		}

		private void HandleScroll(FlightView view, ScrollEventArgs e)
		{
			if (STB.Messages.TraceLog.isActive)
			{
				string data = String.Format("HandleScroll() View:{0}, OldScr:{1}, NewScr:{2}, ScrType:{3}, ScrDir:{4}",
					 view, e.OldValue, e.NewValue, e.Type, e.ScrollOrientation);
				STB.Messages.TraceLog.Write(data);
			}

		}

		private void runUnitTestsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			DisplayBoxMessage("Running Unit Tests.");
			// Each test returns null on success, and the next one runs only while the result is
			// still null, so only the first failure message is shown.
			string result = STB.DeployableObjects.FsCameraDeployer.UnitTest();

			if(result == null)
				result = STB.Utilities.FileHelper.UnitTest();

			if (result == null)
				result = STB.Ut2SqliteApi.SqliteApiFactory.UnitTest();

			if (result == null)
				result = STB.DeployableObjects.SimConnectServerDeployer.UnitTest();

			if(result == null)
				MessageBox.Show("All unit test ran successfully");
			else
				MessageBox.Show("Unit test failure:\n" + result);

			DisplayBoxMessage("Unit Tests have ended.");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is disposed only on an explicit Dispose call, not when disposing is
			// false.
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
	}
}
