/*
 * A scroll manager that remembers a position only for the row whose FS_OBJECT_ID equals
 * ACTIVE_ROW_ID, and only while that row is selected. Recovery is inherited from
 * SelectScrollManager, which searches for that id again and restores its offset from the top.
 */
using System;
using System.Windows.Forms;
using STB.Messages;
using static STB.Board.TrafficBoard;

namespace STB.Board
{
    public class UserScrollManager : SelectScrollManager
    {
        private const UInt32 ACTIVE_ROW_ID = 1;

        public UserScrollManager(FlightView view)
            : base(view)
        {
            if (TraceLog.isActive) TraceLog.Write("><SelectScrollManager.ctor");
        }

        public override void RecordScrollPosition()
        {
            if (TraceLog.isActive) TraceLog.Write("> UserScrollManager.RecordScrollPosition() View:" + _view.ToString());

            // Without a selection, the values from earlier recordings are left as they were.
            if (_view.grid.SelectedRows.Count == 0)
            {
                if (TraceLog.isActive) TraceLog.Write("< UserScrollManager.RecordScrollPosition() Not selected.");
                return;
            }

            // Search for an active row
            foreach (DataGridViewRow row in _view.grid.Rows)
            {
                // The id cast runs before the Selected test, so the cell of every visited row must
                // hold a UInt32; the loop stops at the first selected match.
                if ((UInt32)row.Cells[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID].Value == ACTIVE_ROW_ID && row.Selected)
                {
                    _preSelectedId = ACTIVE_ROW_ID;
                    _preOffsetFromTop = (row.Index - _view.grid.FirstDisplayedScrollingRowIndex);
                    if(TraceLog.isActive)
                        TraceLog.Write(String.Format("UserScrollManager.RecordScrollPosition() Index:{0}, id:{1}, top:{2} offset:{3}",
                        row.Index, _preSelectedId, _view.grid.FirstDisplayedScrollingRowIndex, _preOffsetFromTop));
                    break;
                }
            }
            
            if (TraceLog.isActive)
                TraceLog.Write("< UserScrollManager.RecordScrollPosition() ");
        }
    }
}
