using System;
using System.Linq;
using System.Windows.Forms;
using STB.SharedComponents;
using FSObjects;

namespace Traffic_Board {
    /// <summary>
    /// Records the selected flight by id from cell 16 so SelectScrollManager can find it again
    /// after the rows are reordered or filtered.
    /// </summary>
    public class FlightScrollManager: SelectScrollManager {

        public FlightScrollManager (TrafficBoard.FlightView view):base(view) {

            if (TraceLog.isActive)
            {
                TraceLog.Write("><FlightScrollManager.ctor");
            }
        }

        public override void RecordScrollPosition() {
            // This doesnt account for the situation where the filter by aircraft has just 
            // increased the number of rows greater that the length of a page of data. This would 
            // mean that there would need to be a vertical scroll bar. The need for a vertical scroll
            //bar would decrease the width of the page and hence by a few pixels, this is whats 
            // causing the calculation not to return the correct offset as it will be out by this few
            // pixels.

            if (TraceLog.isActive)
            {
                TraceLog.Write("> FlightScrollManager.RecordScrollPosition() View:" + _view.ToString());
            }

            if (_view.grid.SelectedRows.Count > 0)
            {
                DataGridViewRow previouslySelectedRow = _view.grid.SelectedRows[0];
                // Cell 16 must hold a uint; any other value type makes this cast throw.
                _preSelectedId = (uint)previouslySelectedRow.Cells[16].Value;
                // The offset lets recovery place the reselected row at the same distance from the
                // top of the page.
                _preOffsetFromTop = previouslySelectedRow.Index - _view.grid.FirstDisplayedScrollingRowIndex;

                if (TraceLog.isActive)
                {
                    TraceLog.Write(
                        string.Format(
                            "FlightScrollManager.RecordScrollPosition() Index:{0}, id:{1}, top:{2} offset:{3}"
                            , previouslySelectedRow.Index
                            , _preSelectedId
                            , _view.grid.FirstDisplayedScrollingRowIndex
                            , _preOffsetFromTop
                        ));

                }


            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("< FlightManager.RecordScrollPosition() ");
            }
        }
        
     }/* FlightScrollManager */
}/* STB namespace */
