/*
 * Before the grid is refilled, records the selected row whose cell 16 holds 1 and how many rows it
 * sits below the first visible row. Both values go into the inherited _preSelectedId and
 * _preOffsetFromTop fields so the scroll position can be restored afterwards. When tracing is
 * active, each step also writes trace output.
 */
using System;
using System.Windows.Forms;

using Traffic_Board;

namespace Traffic_Board
{
    /// <summary>
    ///  This class controls the position of the scroll bar on refreshes of table data from the core table.
    /// </summary>
    public class UserScrollManager : SelectScrollManager
    {
        public UserScrollManager(TrafficBoard.FlightView view): base(view)
        {
            if (STB.SharedComponents.TraceLog.isActive)
            {
                STB.SharedComponents.TraceLog.Write("><SelectScrollManager.ctor");
            }
        }

        public override void RecordScrollPosition()
        {
            if (STB.SharedComponents.TraceLog.isActive)
            {
                STB.SharedComponents.TraceLog.Write("> UserScrollManager.RecordScrollPosition() View:" + _view.ToString());
            }

            // With no selection nothing is recorded, so any values from an earlier call stay in
            // place.
            if (_view.grid.SelectedRows.Count == 0)
            {
                if (STB.SharedComponents.TraceLog.isActive)
                {
                    STB.SharedComponents.TraceLog.Write("< UserScrollManager.RecordScrollPosition() Not selected.");
                }

                return;
            }

            // Typically if there is nothing showing on the screen, this loop does not find anything and does nothing.
            foreach (DataGridViewRow row in _view.grid.Rows)
            {
                // The unboxing cast requires cell 16 to hold a uint; any other value, including
                // null, throws.
                if (((uint)row.Cells[16].Value) == 1U && row.Selected)
                {
                    _preSelectedId = 1U;

                    // Example: selected row 12 with row 9 at the top gives an offset of 3, while a
                    // selected row above the viewport gives a negative offset.
                    _preOffsetFromTop = row.Index - _view.grid.FirstDisplayedScrollingRowIndex;

                    if (STB.SharedComponents.TraceLog.isActive)
                    { 
                        STB.SharedComponents.TraceLog.Write(string.Format("UserScrollManager.RecordScrollPosition() Index:{0}, id:{1}, top:{2} offset:{3}",
                            row.Index,
                            _preSelectedId,
                            _view.grid.FirstDisplayedScrollingRowIndex,
                            _preOffsetFromTop));
                    }
                    
                    break;
                }
            }

            if (STB.SharedComponents.TraceLog.isActive)
            {
                STB.SharedComponents.TraceLog.Write("< UserScrollManager.RecordScrollPosition() ");
            }
        }
    }
        
}
