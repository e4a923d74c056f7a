/*
 * Keeps a flight grid's scroll position steady across a data change by row index rather than by
 * flight id. RecordScrollPosition must run before the change: it stores the top visible row and,
 * if a row is selected, that row's index and distance from the top. RecoverScrollPosition runs
 * afterwards. With a selection it keeps the selected row at the same distance from the top;
 * without one it puts the old top row back. In both cases it clamps to the rows that remain.
 */
using System;
using System.Windows.Forms;
using STB.SharedComponents;
using FSObjects;

namespace Traffic_Board {
    public class DeleteScrollManager: ScrollManager {

        private int _preTopOfGrid = 0;
        /// <summary>
        /// Sentinel meaning no row was selected when the position was recorded.
        /// </summary>
        private const int NO_SELECTION = -1;
        private int _preSelectedFlightIndex = NO_SELECTION;
   
        public DeleteScrollManager (TrafficBoard.FlightView view):base(view) {

            if (TraceLog.isActive)
            {
                TraceLog.Write("><DeleteScrollManager.ctor");
            }
        }
        public override void RecordScrollPosition() {

            if (TraceLog.isActive)
            {
                TraceLog.Write("> DeleteScrollManager.RecordScrollPosition()");
            }

            _preTopOfGrid = _view.grid.FirstDisplayedScrollingRowIndex;
            if (_view.grid.SelectedRows.Count > 0)
            {
                _preSelectedFlightIndex = _view.grid.SelectedRows[0].Index;
                // Example: selected row 12 with row 10 at the top gives an offset of 2.
                _preOffsetFromTop = _view.grid.SelectedRows[0].Index - _view.grid.FirstDisplayedScrollingRowIndex;
            }


            if (TraceLog.isActive)
            {
                TraceLog.Write(
                    string.Format("< DeleteScrollManager.RecordScrollPosition() preTopOfGrid:{0}, _preSelFlightIndex:{1}, _preOffset:{2}"
                    , _preTopOfGrid
                    , _preSelectedFlightIndex
                    , _preOffsetFromTop
                    ));
            }

        }

        public override void RecoverScrollPosition() {

            // Falls back to restoring the old top when nothing was selected at record time, or
            // when the change left no row selected.
            if ((_preSelectedFlightIndex == NO_SELECTION) || (_view.grid.SelectedRows.Count == 0))
            {
                RecoverFromUnSelected();
                return;
            }

            RecoverFromSelected();


        }

        /// <summary>
        /// Scroll to previous scroll position
        /// </summary>
        private void RecoverFromUnSelected() {

            if (TraceLog.isActive)
            {
                TraceLog.Write("> DeleteScrollManager.RecoverFromUnSelected()");
            }

    
            // Only rescrolls when the top moved by more than one row; a shift of one row is left
            // as the grid set it.
            if (Math.Abs(_view.grid.FirstDisplayedScrollingRowIndex - _preTopOfGrid) > 1)
            {
    
                int top = _preTopOfGrid;

                // Clamps to the last row: an old top of 40 with 35 rows left gives 34.
                if (top > _view.grid.Rows.Count - 1)
                {
                    top = _view.grid.Rows.Count - 1;
                    
                }

                if (TraceLog.isActive)
                {
                    TraceLog.Write("DeleteScrollManager.RecoverFromUnSelected() Setting top of grid to " + top);
                }

                // top is -1 when the grid is empty, and then there is no row to scroll to.
                if (top >= 0)
                {
                    _view.grid.FirstDisplayedScrollingRowIndex = top;
                }
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("< DeleteScrollManager.RecoverFromUnSelected()");
            }

        }

        private void RecoverFromSelected() {

            if (TraceLog.isActive)
            {
                TraceLog.Write("> DeleteScrollManager.RecoverFromSelected()");
            }

            DataGridViewRow currentlySelectedRow = _view.grid.SelectedRows[0];
            // Keeps the selected row at its recorded distance: selected now at row 15 with an
            // offset of 2 gives a top of 13.
            int top = currentlySelectedRow.Index - _preOffsetFromTop;

            if (TraceLog.isActive)
            {
                TraceLog.Write( "DeleteScrollManager.RecoverFromSelected() Initial top " + top);
            }
                
            // Clamps into 0 to Rows.Count - 1; for example, row 1 with an offset of 4 gives -3,
            // which becomes 0.
            if (top < 0)
            {
                top = 0;
            }
            else
            {
                if (top > _view.grid.Rows.Count - 1)
                {
                    top = _view.grid.Rows.Count - 1;
                }
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("DeleteScrollManager.RecoverFromSelected()  Setting top of grid to " + top);
            }

            // Set without a range check, since a selected row means the grid has at least one row.
            _view.grid.FirstDisplayedScrollingRowIndex = top;

            if (TraceLog.isActive)
            {
                TraceLog.Write("< DeleteScrollManager.RecoverFromSelected()");
            }

        }


        

    }//class
}//namespace
