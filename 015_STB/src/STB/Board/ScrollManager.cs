/*
 * Two strategies for keeping a FlightView grid's scroll position across a change of its rows.
 * DeleteScrollManager works by row index. It records the top visible row and the selected row's
 * distance from it. Afterwards it either re-anchors on whatever row is now selected or restores
 * the old top row. FlightScrollManager records the selected row's FS_OBJECT_ID and offset, leaving
 * the search by id to the recovery inherited from SelectScrollManager.
 */
using System;
using System.Windows.Forms;
using STB.Messages;
using static STB.Board.TrafficBoard;

namespace STB.Board
{
    public class DeleteScrollManager : ScrollManager
    {
        private const int NO_SELECTION = -1;

        /// <summary>
        /// Index of the selected row at the last Record that had a selection. It holds NO_SELECTION
        /// until then, and a later Record without a selection leaves it unchanged.
        /// </summary>
        private int _preSelectedFlightIndex = NO_SELECTION;
        private int _preTopOfGrid = 0;

        public DeleteScrollManager( FlightView view )
            : base(view)
        {
            if(TraceLog.isActive) TraceLog.Write("><DeleteScrollManager.ctor");
        }

        public override void RecordScrollPosition()
        {
            if(TraceLog.isActive) TraceLog.Write("> DeleteScrollManager.RecordScrollPosition()");
            _preTopOfGrid = _view.grid.FirstDisplayedScrollingRowIndex;
            if(_view.grid.SelectedRows.Count > 0)
            {
                _preSelectedFlightIndex = _view.grid.SelectedRows[0].Index;
                // Offset of the selection below the top row: for example, selected row 12 with top
                // row 10 gives 2.
                _preOffsetFromTop = (_view.grid.SelectedRows[0].Index - _view.grid.FirstDisplayedScrollingRowIndex);
            }
            if (TraceLog.isActive)
                TraceLog.Write(String.Format("< DeleteScrollManager.RecordScrollPosition() preTopOfGrid:{0}, _preSelFlightIndex:{1}, _preOffset:{2}",
                    _preTopOfGrid, _preSelectedFlightIndex, _preOffsetFromTop));
        }

        public override void RecoverScrollPosition()
        {
            // Falls back to the recorded top row when nothing was selected before or when the grid
            // now has no selection.
            if (_preSelectedFlightIndex == NO_SELECTION || _view.grid.SelectedRows.Count == 0)
                RecoverFromUnSelected();
            else
                RecoverFromSelected();
        }

        private void RecoverFromUnSelected()
        {
            if(TraceLog.isActive) TraceLog.Write("> DeleteScrollManager.RecoverFromUnSelected()");
         
            // A shift of one row is tolerated, and only larger jumps restore the old top. For
            // example, a recorded top of 20, a current top of 0 and 15 rows clamps to 14.
            if(Math.Abs(_view.grid.FirstDisplayedScrollingRowIndex - _preTopOfGrid) > 1)
            {
                int topOfDisplay = _preTopOfGrid;
                if(topOfDisplay > _view.grid.Rows.Count-1) topOfDisplay = _view.grid.Rows.Count-1;
                if(TraceLog.isActive) TraceLog.Write("DeleteScrollManager.RecoverFromUnSelected() Setting top of grid to " + topOfDisplay);
                // With an empty grid the clamp gives -1, so the top row is left alone.
                if(topOfDisplay >= 0)
                    _view.grid.FirstDisplayedScrollingRowIndex = topOfDisplay;
            }

            if(TraceLog.isActive) TraceLog.Write("< DeleteScrollManager.RecoverFromUnSelected()");
        }

        private void RecoverFromSelected()
        {
            if(TraceLog.isActive) TraceLog.Write("> DeleteScrollManager.RecoverFromSelected()");

            // Keeps the row selected now at its recorded offset: selected row 8 with offset 3
            // gives top 5, while offset 10 gives -2, which is clamped to 0.
            int topPosition = _view.grid.SelectedRows[0].Index - _preOffsetFromTop;
            if(TraceLog.isActive) TraceLog.Write("DeleteScrollManager.RecoverFromSelected() Initial top " + topPosition);
            if(topPosition < 0) topPosition = 0;
            else if(topPosition > _view.grid.Rows.Count-1) topPosition = _view.grid.Rows.Count-1;
            if(TraceLog.isActive) TraceLog.Write("DeleteScrollManager.RecoverFromSelected()  Setting top of grid to " + topPosition);
            _view.grid.FirstDisplayedScrollingRowIndex = topPosition;

            if(TraceLog.isActive) TraceLog.Write("< DeleteScrollManager.RecoverFromSelected()");
        }
    }

    public class FlightScrollManager : SelectScrollManager
    {
        public FlightScrollManager( FlightView view )
            : base(view)
        {
            if(TraceLog.isActive) TraceLog.Write("><FlightScrollManager.ctor");
        }

        public override void RecordScrollPosition()
        {
            if(TraceLog.isActive) TraceLog.Write("> FlightScrollManager.RecordScrollPosition() View:" + _view.ToString());

            if (_view.grid.SelectedRows.Count > 0)
            {
                DataGridViewRow selectedRow = _view.grid.SelectedRows[0];
                // The cast unboxes, so the cell must hold a UInt32; the id lets recovery find the
                // same flight after rows move.
                _preSelectedId = (UInt32) selectedRow.Cells[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID].Value;
                _preOffsetFromTop = (selectedRow.Index - _view.grid.FirstDisplayedScrollingRowIndex);
                if (TraceLog.isActive) TraceLog.Write(String.Format("FlightScrollManager.RecordScrollPosition() Index:{0}, id:{1}, top:{2} offset:{3}",
                    selectedRow.Index, _preSelectedId, _view.grid.FirstDisplayedScrollingRowIndex, _preOffsetFromTop));
            }

            if(TraceLog.isActive) TraceLog.Write("< FlightManager.RecordScrollPosition() ");
        }
    }
}
