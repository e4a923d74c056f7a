/*
 * Base types for scroll managers. ScrollManager holds the FlightView and the fields that
 * RecordScrollPosition fills for the matching RecoverScrollPosition, so Record must run first.
 * SelectScrollManager supplies a recovery that finds the recorded row by its FS_OBJECT_ID, scrolls
 * it back to its recorded offset from the top and selects it again.
 */
using System;
using System.Windows.Forms;
using STB.Messages;
using static STB.Board.TrafficBoard;

namespace STB.Board
{
    /// <summary>
    /// Manages scrolling duties for views
    /// </summary>
    public abstract class ScrollManager
    {
        protected FlightView _view;

        public ScrollManager(FlightView view)
        {
            _view = view;
            if (TraceLog.isActive) TraceLog.Write("><ScrollManager.ctor() View:" + _view.ToString());
        }

        public abstract void RecordScrollPosition();

        public abstract void RecoverScrollPosition();

        /// <summary>
        /// Zero means no row was recorded, and SelectScrollManager then skips recovery. The offset
        /// is the selected row's index minus the first displayed row's index.
        /// </summary>
        protected UInt32 _preSelectedId = 0;
        protected int _preOffsetFromTop = 0;

    }

    public abstract class SelectScrollManager : ScrollManager
    {
        public SelectScrollManager(FlightView view)
            : base(view)
        {
        }

        public override void RecoverScrollPosition()
        {
            if (TraceLog.isActive) TraceLog.Write("> SelectScrollManager.RecoverScrollPosition() View:" + _view.ToString());

            if (_preSelectedId == 0)
            {
                if (TraceLog.isActive) TraceLog.Write("< SelectScrollManager.RecoverScrollPosition() A row was not selected prior to the data change.");
                return;
            }
            // find the row with the recorded id
            if (_view.grid.SelectedRows.Count > 0)
                _view.grid.ClearSelection();

            // Linear search for the first row whose id matches; because the selection was cleared
            // first, this row ends up as the only one selected.
            DataGridViewRow found = null;
            foreach (DataGridViewRow row in _view.grid.Rows)
            {
                if ((UInt32)row.Cells[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID].Value == _preSelectedId)
                {
                    found = row;
                    break;
                }
            }

            if (found == null)
            {
                if (TraceLog.isActive) TraceLog.Write("< SelectScrollManager.RecoverScrollPosition() Could not find original row.");
                return;
            }

            // For example, a row found at 7 with offset 2 puts row 5 on top, while a row found at
            // 1 gives -1, which is clamped to 0.
            int topOfPage = (found.Index - _preOffsetFromTop);
            if (topOfPage < 0) topOfPage = 0;
            if (topOfPage >= _view.grid.Rows.Count) topOfPage = _view.grid.Rows.Count - 1;
            if (TraceLog.isActive) TraceLog.Write(String.Format("SelectScrollManager.RecoverScrollPosition() Rescrolled row {0} using top of page {1}", found, topOfPage));
            _view.grid.FirstDisplayedScrollingRowIndex = topOfPage;

            // The flag is set before selecting, so it is already true when the grid raises its
            // selection change.
            _view.didUserSelectRow = true;
            found.Selected = true;

            if (TraceLog.isActive) TraceLog.Write("< SelectScrollManager.RecoverScrollPosition()");
        }
    }
}
