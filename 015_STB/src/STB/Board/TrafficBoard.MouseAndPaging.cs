/*
 * Handles mouse clicks on the two flight grids of the traffic board, pages the upper grid when
 * scroll bars are turned off, and closes out the data row of an AI flight that has ended. Clicks
 * from either grid are sent to one shared handler along with their FlightView. That handler picks
 * a context menu, a details view or a deselection from the mouse button and the grid hit test. The
 * flight menu is built from the selected row and the selection fields, so those must be set before
 * it opens. The paging buttons and the page counter work only on the upper grid and its list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Runtime;
using System.Windows.Forms;

using System.ServiceModel;

using static STB.Board.StbSimConnect;

using static STB.Utilities.FsTime;
using STB.Utilities;
using STB.Messages;


namespace STB.Board
{
    public abstract partial class TrafficBoard : System.Windows.Forms.Form
    {
        #region Genericized Control UI Details

        /// <summary>
        /// Builds the flight context menu for the selected row, then shows it at the click point
        /// inside the grid. Each Configure call sets up its own menu entry from the flight ID and
        /// internal data read from that row, and all of them run before Show. If no row is found, a
        /// dialogue shows the selected and replacement object IDs and no menu opens.
        /// </summary>
        private void ShowFlightContextMenu(FlightView flights, Point menuLocation)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> ShowFlightContextMenu");
            }

            DataRow flightForSelectedRow = GetFlightForSelectedRow();

            if (flightForSelectedRow == null)
            {
                Language.Dialogue(Language.STRING_KEYS.TT_NO_FLIGHT_FOR_ROW,
                                  new string[] { _selectedObjectID.ToString(),
                                                 _replacementObjectID.ToString() });
                return;
            }

            // The cell must hold an InternalData and the ID cell must hold a uint, or these casts
            // throw.
            FSObjects.Flights.InternalData internalData = (FSObjects.Flights.InternalData)flightForSelectedRow[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];

            uint flightId = (uint)flightForSelectedRow[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];

            ConfigureShadowAIMenu(flightId, internalData);

            ConfigureAiRoundMenu(flightId, internalData);

            ConfigureChaseAiMenu(flightId, internalData);

            ConfigureFollowAiMenu(flightId, internalData);

            ConfigureReturnToBaseMenu();

            ConfigureViewAiMenu(flightId, internalData);

            ConfigureReturnToCockpitMenu();

            ConfigureDepartNowMenu(flights, flightId, flightForSelectedRow, internalData);

            ConfigureApproachNowMenu(flights);

            ConfigureListenAiMenu(flightId);

            ConfigureDeleteAiMenu();

            ConfigureToggleSlewMenu(flightId, internalData);

            ConfigureMoveToArrivalStandMenu(flights, flightId, internalData);

            _flightContextMenu.Show(flights.grid, menuLocation);

            if (TraceLog.isActive)
            {
                TraceLog.Write("< ShowFlightContextMenu");
            }
        }     // ShowFlightContextMenu()

        #endregion

        #region Mouse Events

        private void HandleUpperMouseClick(Object sender, MouseEventArgs e)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write(">< HandleUpperMouseClick");
            }

            this.HandleMouseClick(_upperView, e);
        } // HandleUpperMouseClick()

        private void HandleLowerMouseClick(Object sender, MouseEventArgs e)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write(">< HandleLowerMouseClick");
            }

            this.HandleMouseClick(_lowerView, e);
        } // HandleLowerMouseClick()

        /// <summary>
        /// A single left click is handled at once, without a hit test. A right click is handled
        /// only when it lands in a column: on a flight row it opens the flight menu, and on the
        /// column header (row -1) it opens a header menu. Any other click, such as a right click
        /// outside every column or a middle click, only writes to the trace log.
        /// </summary>
        private void HandleMouseClick(FlightView flights, MouseEventArgs e)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> HandleMouseClick()");
            }

            if (e.Button == MouseButtons.Left && e.Clicks == 1)
            {
                this.HandleSingleLeftClick(flights, e);
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< HandleMouseClick() Handled a left click.");
                }
                return;
            }

            DataGridView.HitTestInfo hit = flights.grid.HitTest(e.X, e.Y);

            if (TraceLog.isActive)
            {
                TraceLog.Write("HandleMouseClick: HitTestInfo " + hit.ToString());
            }

            if (e.Button == MouseButtons.Right && hit.ColumnIndex > -1)
            {
                if (hit.RowIndex > -1)
                {
                    this.HandleRightClickOnFlight(flights, hit, e);
                }
                else if (hit.RowIndex == -1)
                {
                    // The header menu is opened for this column, so the column index is stored
                    // before that menu appears.
                    this._selectedColumnIndex = hit.ColumnIndex;
                    this.HandleRightClickOnHeader(flights, e);
                }

                if (TraceLog.isActive)
                {
                    TraceLog.Write("< HandleMouseClick() Handled a right click.");
                }
                return;
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("< HandleMouseClick()");
            }
        } // HandleMouseClick()

        /// <summary>
        /// Only the left button opens anything. Double clicks with other buttons only write to the
        /// trace log.
        /// </summary>
        private void HandleMouseDoubleClick(FlightView flights, MouseEventArgs e)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> HandleMouseDoubleClick()");
            }

            if (e.Button == MouseButtons.Left)
            {
                HandleDoubleLeftClick(flights.grid, e);
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("< HandleMouseDoubleClick()");
            }
        } // HandleMouseDoubleClick()

        /// <summary>
        /// Picks one of three header menus from the view's list type. For any other list type, no
        /// menu is shown.
        /// </summary>
        private void HandleRightClickOnHeader(FlightView flights, MouseEventArgs e)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> HandleRightClickOnHeader()");
            }

            if (flights.listType == VIEW_CONTEXT.ARRIVALS)
            {
                this._arrHeaderMenu.Show(flights.grid, new Point(e.X, e.Y));
            }
            else if (flights.listType == VIEW_CONTEXT.DEPARTURES)
            {
                this._depHeaderMenu.Show(flights.grid, new Point(e.X, e.Y));
            }
            else if (flights.listType == VIEW_CONTEXT.ALL)
            {
                this._allHeaderMenu.Show(flights.grid, new Point(e.X, e.Y));
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("< HandleRightClickOnHeader()");
            }
        } // HandleRightClickOnHeader()


        /// <summary>
        /// The clicked row is selected first, so the highlighted row matches the flight the menu
        /// acts on. The selection values are then set from the hit before the menu is built.
        /// </summary>
        private void HandleRightClickOnFlight(FlightView flights,
                                              DataGridView.HitTestInfo hit,
                                              MouseEventArgs e)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> HandleRightClickOnFlight");
            }

            DataGridViewRow row = flights.grid.Rows[hit.RowIndex];

            if (!row.Selected)
            {
                row.Selected = true;
            }
            Point menuLocation = new Point(e.X, e.Y);
            SetSelectedValues(flights.grid, hit);
            ShowFlightContextMenu(flights, menuLocation);
            if (TraceLog.isActive)
            {
                TraceLog.Write("< HandleRightClickOnFlight");
            }
        } // HandleRightClickOnFlight()

        /// <summary>
        /// The deSelectFlight flag works once: the next left click with a row selected clears both
        /// the flag and the selection. With no row selected, the flag stays set.
        /// </summary>
        private void HandleSingleLeftClick(FlightView flights, MouseEventArgs e)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> HandleSingleLeftClick()");
            }

            if (flights.grid.SelectedRows.Count == 0)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< HandleSingleLeftClick() Nothing selected.");
                }
                return;
            }

            if (flights.deSelectFlight)
            {
                flights.deSelectFlight = false;
                flights.grid.ClearSelection();
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< HandleSingleLeftClick() Deselecting row.");
                }
                return;
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("< HandleSingleLeftClick()");
            }
        } // HandleSingleLeftClick()

        /// <summary>
        /// Clicks on a header (row -1) are ignored. Otherwise the selection values are set from the
        /// hit, then the branches are tried in order. An ID from 3000000000 to 3999999999
        /// inclusive, or ID 1, opens flight details. So does a selection with no matching flight
        /// row. Every other ID opens ViewAI.
        /// </summary>
        private void HandleDoubleLeftClick(DataGridView dataGridView, MouseEventArgs e)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> HandleDoubleLeftClick()");
            }

            DataGridView.HitTestInfo hit = dataGridView.HitTest(e.X, e.Y);

            if (TraceLog.isActive)
            {
                TraceLog.Write(String.Format("HandleDoubleLeftClick() Clicked row:{0}, column:{1}",
                                             hit.RowIndex,
                                             hit.ColumnIndex));
            }

            if (hit.RowIndex == -1)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< HandleDoubleLeftClick() Did not click a flight.");
                }
                return;
            }

            SetSelectedValues(dataGridView, hit);

            // Both bounds are inclusive. For example, 3000000000 and 3999999999 both take this
            // branch, but 4000000000 goes on to the later checks.
            if (_selectedObjectID >= 3000000000u
                && _selectedObjectID <= 3999999999u)
            {
                ViewFlightDetails(null, null);

                if (TraceLog.isActive)
                {
                    TraceLog.Write("< HandleDoubleLeftClick() Shown flight details for AI.");
                }
            }
            else if (_selectedObjectID == 1u)
            {
                ViewFlightDetails(null, null);

                if (TraceLog.isActive)
                {
                    TraceLog.Write("< HandleDoubleLeftClick() Shown flight details for User.");
                }
            }
            else if (GetFlightForSelectedRow() == null)
            {
                ViewFlightDetails(null, null);
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< HandleDoubleLeftClick() Shown flight details for AI.");
                }
            }
            else
            {
                ViewAI(null, null);
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< HandleDoubleLeftClick() ViewAi.");
                }
            }
        } // HandleDoubleLeftClick()

        #endregion

        #region Buttons

        /// <summary>
        /// Scrolls the upper grid back by the number of fully shown rows, and never goes before row
        /// 0. For example, with the first row at 25 and a page size of 10, the grid moves to row
        /// 15. With the first row at 5, it goes to 0 rather than -5.
        /// </summary>
        private void PreviousButton_Click(Object sender, EventArgs e)
        {
            int pageSize = this.upperGrid.DisplayedRowCount(false);
            int firstRowIndex = this.upperGrid.FirstDisplayedScrollingRowIndex;

            // -1 means the grid has no row to scroll to, so nothing moves and the counter is not
            // refreshed.
            if (firstRowIndex == -1)
            {
                return;
            }

            firstRowIndex -= pageSize;

            if (firstRowIndex < 0)
            {
                firstRowIndex = 0;
            }

            this.upperGrid.FirstDisplayedScrollingRowIndex = firstRowIndex;

            this.UpdatePageSummary();
        } // PreviousButton_Click()

        /// <summary>
        /// Scrolls the upper grid forward by one page. If that would go past the end of the list,
        /// it goes back to start one page before the end. For example, with 20 flights, a page size
        /// of 10 and the first row at 10, 20 reaches the list count and becomes 20 - 10 = 10. The
        /// last page stays full rather than showing a single row.
        /// </summary>
        private void NextButton_Click(Object sender, EventArgs e)
        {
            int firstRowIndex = this.upperGrid.FirstDisplayedScrollingRowIndex;

            if (firstRowIndex == -1)
            {
                return;
            }

            int pageSize = this.upperGrid.DisplayedRowCount(false);

            firstRowIndex += pageSize;

            // The bound comes from _upperView.list, not from the grid's own row count, so both
            // must hold the same flights.
            if (firstRowIndex >= this._upperView.list.Count)
            {
                firstRowIndex = this._upperView.list.Count - pageSize;
            }
            this.upperGrid.FirstDisplayedScrollingRowIndex = firstRowIndex;

            this.UpdatePageSummary();
        } // NextButton_Click()

        #endregion

        #region Initialisation

        /// <summary>
        /// Chooses one of two ways to move through flights, from the live settings. With scroll
        /// bars on, both grids get both bars and the page counter and buttons are hidden. With them
        /// off, both grids lose their bars and the buttons appear. The counter then shows only if
        /// the connection check allows it, and its text is refreshed.
        /// </summary>
        private void ConfigureVerticalScroll()
        {
            if (this._liveSettings.areScrollBarsEnabled)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("ConfigureVerticalScroll: Scrollbars both");
                }
                this.upperGrid.ScrollBars = ScrollBars.Both;
                this.lowerGrid.ScrollBars = ScrollBars.Both;
                this.PageCounter.Visible = false;
                this.PreviousButton.Visible = false;
                this.NextButton.Visible = false;
            }
            else
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("ConfigureVerticalScroll: Scrollbars none");
                }
                this.upperGrid.ScrollBars = ScrollBars.None;
                this.lowerGrid.ScrollBars = ScrollBars.None;
                this.SetPageCounterVisibility();
                this.UpdatePageSummary();
                this.PreviousButton.Visible = true;
                this.NextButton.Visible = true;
            }
        } //ConfigureVerticalScroll()

        // Set the Flight Page Up / Down text box visibility if required
        private void SetPageCounterVisibility()
        {
            // The counter needs both a simulator connection state other than DISCONNECTED and
            // scroll bars turned off. If either fails, it stays hidden.
            if (this._fsConnectionState != FS_CONNECTION_STATE.DISCONNECTED
                && !this._liveSettings.areScrollBarsEnabled)
            {
                PageCounter.Visible = true;
            }
            else
            {
                PageCounter.Visible = false;
            }
        }   // SetPageCounterVisibility()

        // Find out the page we are on.
        private void UpdatePageSummary()
        {
            int currentPage;
            int totalPages;

            // DisplayedRowCount(false) counts only fully shown rows, so a row that is cut off at
            // the bottom does not make the page larger.
            int pageSize = upperGrid.DisplayedRowCount(false);
            // If every row fits, or nothing is shown, the counter reads page 1 of 1. This also
            // stops the division below from dividing by zero.
            if (pageSize == upperGrid.RowCount || pageSize == 0)
            {
                currentPage = 1;
                totalPages = 1;
            }
            else
            {
                // For example, with 25 flights and a pageSize of 10 there are (25+9)/10 = 3 pages
                // (20 flights: 2). If the first visible row is 10, the current page is (10+9)/10+1 = 2.
                totalPages = (_upperView.list.Count + pageSize - 1) / pageSize;
                currentPage = ((upperGrid.FirstDisplayedScrollingRowIndex
                                        + pageSize - 1) / pageSize) + 1;
            }

            // The text is the localized PAGE word, the current page, the localized OF word and the
            // total, with single spaces between them.
            StringBuilder pageSummary = new StringBuilder(25);
            pageSummary.Append(Language.GetNLSText(Language.STRING_KEYS.PAGE));
            pageSummary.Append(" ");
            pageSummary.Append(currentPage);
            pageSummary.Append(" ");
            pageSummary.Append(Language.GetNLSText(Language.STRING_KEYS.OF));
            pageSummary.Append(" ");
            pageSummary.Append(totalPages);

            PageCounter.Text = pageSummary.ToString();
        }   // UpdatePageSummary()

        #endregion

        #region Flight Tracking

        // Set end of flight data for a terminated AI flight.
        // The Object ID is replaced by a unique dead movement ID,
        // which is returned.
        private uint SetFlightEndData(DataRow aiFlight,
                                      FSObjects.Aircraft.FLIGHT_CONTEXT flightContext,
                                      Enum normalisedState,
                                      Language.STRING_KEYS fsState)
        {
            // The post-increment hands out the counter's current value and then advances it, so
            // each ended flight gets a new dead movement ID.
            uint deadAID = this._deadAiCounter++;

            uint fsObjectId = (uint)aiFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];

            if (TraceLog.isActive)
            {
                TraceLog.Write(
                    String.Format(
                        "SetFlightEndData: Setting the simulator Object ID #{0}# to Dead Movement ID {1}",
                        fsObjectId,
                        deadAID));
            }

            // Remove data now unecessary to display
            aiFlight[30] = DBNull.Value;
            // These cells are cleared, and column 34 is set to zero, before the ID change. The row
            // keeps only what is still shown for an ended flight.
            aiFlight[28] = DBNull.Value;
            aiFlight[29] = DBNull.Value;
            aiFlight[26] = DBNull.Value;
            aiFlight[13] = DBNull.Value;
            aiFlight[27] = DBNull.Value;
            aiFlight[12] = DBNull.Value;
            aiFlight[34] = 0;

            // From here on, the row is known by deadAID. fsObjectId stays in use below as the key
            // that links back to the simulator object.
            ChangeObjectId(aiFlight, fsObjectId, deadAID, true);

            FSObjects.Flights.InternalData internalData =
                (FSObjects.Flights.InternalData)aiFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];

            // Records the simulator time at which the flight ended, taken from the current
            // absolute sim time.
            internalData.terminationAbsTime = this._simTime.absoluteTime;

            // Flight contexts other than arrivals and departures skip both branches. They get only
            // the end time, the new ID and the fsState text.
            if (flightContext.Equals(FSObjects.Aircraft.FLIGHT_CONTEXT.ARRIVALS))
            {
                // normalisedState must box a NORMALISED_ARRIVAL_STATE here, and a
                // NORMALISED_DEPARTURE_STATE in the departure branch. Unboxing to any other enum
                // type throws InvalidCastException.
                internalData.normalisedArrivalState =
                    (FSObjects.Flights.NORMALISED_ARRIVAL_STATE)normalisedState;
                // replaces keeps the original simulator Object ID on the closed-out arrival.
                internalData.replaces = fsObjectId;

                // The remark text comes from a three-index table: flight context, then flight
                // type, then normalised arrival state. It goes into column 9, in upper case when
                // the live settings ask for that.
                String stateString = this._stateTranslations
                    [(int)FSObjects.Aircraft.FLIGHT_CONTEXT.ARRIVALS,
                     (int)internalData.flightType,
                     (int)internalData.normalisedArrivalState];

                if (this._liveSettings.foldToUpperCase)
                {
                    aiFlight[9] = stateString.ToUpper();
                }
                else
                {
                    aiFlight[9] = stateString;
                }

                // An AI may have landed and terminated at an airport multiple times.
                // Remove a previous terminated arrival for this Object ID if it exists.
                if (_terminatedArrivals.ContainsKey(fsObjectId))
                {
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write(
                            String.Format(
                                "SetFlightEndData: AI {0} already have a terminated arrival"
                                + " object from a previous arrival.  Removing.",
                            fsObjectId));
                    }

                    _terminatedArrivals.Remove(fsObjectId);
                }

                // The map ends up with one entry for this simulator ID, which points at the newest
                // dead movement ID.
                _terminatedArrivals.Add(fsObjectId, deadAID);
            }
            else if (flightContext.Equals(FSObjects.Aircraft.FLIGHT_CONTEXT.DEPARTURES))
            {
                FSObjects.Flights.NORMALISED_DEPARTURE_STATE normDepartureState =
                    (FSObjects.Flights.NORMALISED_DEPARTURE_STATE)normalisedState;

                // We need to set the departure remark
                switch (normDepartureState)
                {
                    case FSObjects.Flights.NORMALISED_DEPARTURE_STATE.DEPARTED:
                        SetDepartedRemark(aiFlight, internalData);
                        break;

                    case FSObjects.Flights.NORMALISED_DEPARTURE_STATE.TERMINATED:
                        internalData.normalisedDepartureState = normDepartureState;
                        break;

                    // This remark uses the departure state the flight held before this call. The
                    // new state is stored only after the switch.
                    default:
                        SetDepartureRemark(aiFlight,
                                           internalData,
                                           internalData.normalisedDepartureState);
                        break;
                }

                internalData.normalisedDepartureState = normDepartureState;
            }

            // internalData keeps the enum name of fsState, while column 23 gets its localized
            // text, in upper case if set.
            internalData.fsState = fsState.ToString();

            if (this._liveSettings.foldToUpperCase)
            {
                aiFlight[23] =
                    Language.GetNLSText(fsState).ToUpper();
            }
            else
            {
                aiFlight[23] =
                    Language.GetNLSText(fsState);
            }

            // The caller gets the new ID, which the row now carries in place of the simulator
            // Object ID.
            return deadAID;
        }


        #endregion
    } // Class TrafficBoard
} // Namespace Traffic_Board
