/*
 * Restores a grid after a data change by finding the row whose cell 16 holds the recorded flight
 * id, scrolling so it sits at its old offset from the top, and selecting it again. Subclasses
 * supply RecordScrollPosition, which must fill _preSelectedId and _preOffsetFromTop before this
 * runs. An id of 0 leaves the grid untouched. A flight that has left the grid leaves it unscrolled
 * and with no row selected.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using STB.SharedComponents;
using FSObjects;

namespace Traffic_Board {
    public abstract class SelectScrollManager : ScrollManager {

        public SelectScrollManager (TrafficBoard.FlightView view) : base(view) {}

        public override void RecoverScrollPosition() {

            if (TraceLog.isActive)
            {
                TraceLog.Write("> SelectScrollManager.RecoverScrollPosition() View:" + _view.ToString());
            }

            // Try to select the row that was selected prior to the data change.
            if (_preSelectedId == 0)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< SelectScrollManager.RecoverScrollPosition() A row was not selected prior to the data change.");
                }

                return;
            }

            if (_view.grid.SelectedRows.Count > 0)
            {
                // Cleared before the search, so if the flight is gone no stale row stays selected.
                _view.grid.ClearSelection();
            }

            DataGridViewRow matchingRow = null;
            
            foreach (DataGridViewRow row in _view.grid.Rows)
            {
                // The cast expects cell 16 to hold a uint; a cell holding another type throws
                // InvalidCastException.
                if ((uint)row.Cells[16].Value == _preSelectedId)
                {
                    // Found the previously selected row.
                    matchingRow = row;
                    break;
                }
            }

            if (matchingRow == null)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< SelectScrollManager.RecoverScrollPosition() Could not find original row.");
                }

                return;
            }

            // Example: the flight found at row 20 with an offset of 3 gives a top of 17; found at
            // row 2 with an offset of 5 gives -3, which is clamped to 0.
            int top = matchingRow.Index - _preOffsetFromTop;

            if (top < 0)
            {
                top = 0;
            }
            else
            {
                if (top >= _view.grid.Rows.Count)
                {
                    top = _view.grid.Rows.Count - 1;
                }
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("SelectScrollManager.RecoverScrollPosition() Rescrolled row "
                    + matchingRow
                    + " using top of page " + top
                    );
            }

            _view.grid.FirstDisplayedScrollingRowIndex = top;
            // The flag is set before the row is selected, so it already reads true when the grid's
            // selection changes.
            _view.didUserSelectRow = true;
            matchingRow.Selected = true;

            if (TraceLog.isActive)
            {
                TraceLog.Write("< SelectScrollManager.RecoverScrollPosition()");
            }

        }
        
        
 
    }/* SelectScrollManager */
}/* STB namespace */
