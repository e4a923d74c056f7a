/*
 * Handles check-box and button events on the settings notebook, writing each choice straight into
 * the shared _settings object. The arrived, delayed and cancelled colour groups keep a sample
 * control's background and a fill button's enabled state in step with a transparent-fill flag. The
 * delayed and cancelled groups hand colour picking to PresentCCDialogue. Each column handler maps
 * one check box to a fixed index in arrColProps or allColProps and sets that entry's visible flag,
 * doing nothing while _supressEvents is true. Apart from the colour handlers, each handler sets
 * _settings.unSavedValues and calls SetUnSavedValuesVisibility(true) together, and the tracing
 * ones write '>' on entry and '<' on exit only when TraceLog is active.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Win32;

using Runway;
using STB;
using STB.FsObjects;
using STB.SharedComponents;
using STB.Profiles;
using STB.Profiles.TextDb;
using Traffic_Board.ToolHints;
using Traffic_Board.Panels.GeneralPane;
using Traffic_Board.Panels.ArrivalsPane;
using Traffic_Board.Panels.DeparturesPane;
using Traffic_Board.Panels.AllTrafficPane;

using SimCustom;

namespace Traffic_Board
{
    /// <summary>
    /// The settings notebook ( A modeless form hwere user can alter setting options) has a notebook of tab For
    /// Each type of option.
    /// </summary>
    public sealed partial class SettingsNotebook : Form
    {

        #region EVENT HANDERS - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

        /// <summary>
        /// User has selected Coloured letters for Arrived crosses. Enable, and colour fill depending on if transparency is set on
        /// fill buttons
        /// </summary>
        void CC_ArrivedTFill_CheckedChanged(object sender, EventArgs e)
        {
            // The flag is stored before the preview is updated. This handler neither checks
            // _supressEvents nor sets unSavedValues, and WinForms raises CheckedChanged when
            // Checked is set from code too, so loading the box programmatically also writes the
            // flag here.
            _settings.arrivedTextColours.transparentFill = CC_ArrivedTFill.Checked;
            // Transparent fill means the preview uses _settings.row1BackColour as its background.
            // The fill button is disabled because the stored fill colour plays no part in the
            // preview in this state.
            if (CC_ArrivedTFill.Checked)
            {
                CC_ArrivedSample.BackColor = _settings.row1BackColour;
                CC_ArrivedFillButton.Enabled = false;
            }
            else
            {
                // Unchecking shows the stored fill colour again and re-enables the button. This
                // handler never changes fill, so a colour picked before transparency was turned on
                // is still there when it is turned off.
                CC_ArrivedSample.BackColor = _settings.arrivedTextColours.fill;
                CC_ArrivedFillButton.Enabled = true;
            }
        }

        /// <summary>
        /// User is changing text color for a delayed cross
        /// </summary>
        void CC_DelayedTextButton_Click(object sender, EventArgs e)
        {
            // The delayed colour set is passed by reference, so PresentCCDialogue can assign the
            // chosen value back into _settings.delayedTextColours itself. The text and fill
            // handlers differ only in the final true/false argument, which selects what is edited.
            PresentCCDialogue(ref _settings.delayedTextColours, CC_DelayedSample, true);
        }

        /// <summary>
        /// User is changing fill color for a delayed cross
        /// </summary>
        void CC_DelayedFillButton_Click(object sender, EventArgs e)
        {
            // Identical to the text handler except for false as the last argument. Both buttons
            // share the same sample control, so one preview reflects text and fill together.
            PresentCCDialogue(ref _settings.delayedTextColours, CC_DelayedSample, false);
        }

        /// <summary>
        /// User has selected Coloured letters for Delayed crosses. Enable, and colour fill depending on if transparency is set on
        /// fill buttons
        /// </summary>
        void CC_DelayedTFill_CheckedChanged(object sender, EventArgs e)
        {
            // Mirrors the arrived handler for the delayed group: the transparent flag is written
            // first, with no _supressEvents guard and no unsaved marker.
            _settings.delayedTextColours.transparentFill = CC_DelayedTFill.Checked;
            // When transparent, the preview falls back to row1BackColour and the fill button is
            // locked, matching the arrived group's behaviour.
            if (CC_DelayedTFill.Checked)
            {
                CC_DelayedSample.BackColor = _settings.row1BackColour;
                CC_DelayedFillButton.Enabled = false;
            }
            else
            {
                // Restores the stored delayed fill colour in the preview and lets the user pick a
                // fill again.
                CC_DelayedSample.BackColor = _settings.delayedTextColours.fill;
                CC_DelayedFillButton.Enabled = true;
            }
        }

        /// <summary>
        /// User is changing text color for a Cancelled cross
        /// </summary>
        void CC_CancelledTextButton_Click(object sender, EventArgs e)
        {
            // Same pattern as the delayed text button, but it passes the cancelled colour set and
            // the cancelled sample. True again marks the text edit.
            PresentCCDialogue(ref _settings.cancelledTextColours, CC_CancelledSample, true);
        }

        /// <summary>
        /// User is changing fill color for a Cancelled cross
        /// </summary>
        void CC_CancelledFillButton_Click(object sender, EventArgs e)
        {
            // False selects the fill edit for the cancelled colour set, as in the delayed fill
            // handler.
            PresentCCDialogue(ref _settings.cancelledTextColours, CC_CancelledSample, false);
        }

        /// <summary>
        /// User has selected Coloured letters for Cancelled crosses. Enable, and colour fill depending on if transparency is set on
        /// fill buttons
        /// </summary>
        void CC_CancelledTFill_CheckedChanged(object sender, EventArgs e)
        {
            // Third copy of the transparent-fill logic, here for the cancelled group. A change to
            // how transparency previews should be made in all three handlers to keep the groups
            // consistent.
            _settings.cancelledTextColours.transparentFill = CC_CancelledTFill.Checked;
            // Checked state picks row1BackColour for the preview and disables the fill button,
            // exactly as for arrived and delayed.
            if (CC_CancelledTFill.Checked)
            {
                CC_CancelledSample.BackColor = _settings.row1BackColour;
                CC_CancelledFillButton.Enabled = false;
            }
            else
            {
                // Back to the stored cancelled fill colour, with the fill button usable again.
                CC_CancelledSample.BackColor = _settings.cancelledTextColours.fill;
                CC_CancelledFillButton.Enabled = true;
            }
        }


        /// <summary>
        /// AutoDock check changed. Set the appropriate variable
        /// </summary>
        void AutoDock_CheckedChanged(object sender, EventArgs e)
        {
            // There is no _supressEvents guard here. Setting AutoDock.Checked from code therefore
            // also copies the value and raises the unsaved marker.
            if ( TraceLog.isActive ) {
                TraceLog.Write("> AutoDock_CheckedChanged()");
            }
            // The stored flag is simply the current check state, so toggling twice returns the
            // setting to where it started.
            _settings.autoDock = AutoDock.Checked;
            // The flag and the visible marker are set together, as in every handler that marks
            // changes. Leaving out either call would let the stored flag and what the user sees
            // disagree.
            _settings.unSavedValues = true;
            SetUnSavedValuesVisibility(true);
            if ( TraceLog.isActive ) {
                TraceLog.Write("< AutoDock_CheckedChanged() Autodock:" + AutoDock.Checked);
            }
        }

        /// <summary>
        /// User has checked / altered which action is viewed as a final call
        /// </summary>
        void AvionicsFinalCall_CheckedChanged(object sender, EventArgs e)
        {
            if ( TraceLog.isActive ) {
                TraceLog.Write("> AvionicsFinalCall_CheckedChanged()");
            }
            // There are only two outcomes. Checked selects AVIONICS_SWITCH and unchecked selects
            // SEATBELT_SWITCH, so this one box decides the final-call event; like AutoDock it has
            // no _supressEvents guard.
            if (AvionicsFinalCall.Checked)
            {
                _settings.finalCallEvent = UserAircraft.FINAL_CALL_EVENT.AVIONICS_SWITCH;
                if ( TraceLog.isActive ) {
                    TraceLog.Write("> AvionicsFinalCall_CheckedChanged() Avionics Switch.");
                }
            }
            else
            {
                _settings.finalCallEvent = UserAircraft.FINAL_CALL_EVENT.SEATBELT_SWITCH;
                if ( TraceLog.isActive ) {
                    TraceLog.Write("> AvionicsFinalCall_CheckedChanged() Seatbelt Switch.");
                }
            }

            // Set after either branch, so any change of the box marks the settings unsaved, even
            // when a toggle lands back on the original event.
            _settings.unSavedValues = true;
            SetUnSavedValuesVisibility(true);
            if ( TraceLog.isActive ) {
                TraceLog.Write("< AvionicsFinalCall_CheckedChanged()");
            }

        } //AvionicsFinalCall_CheckedChanged()

        /// <summary>
        /// User has checked / unchecked state of arrivals cell
        /// </summary>
        void ShowArrFlightNumCtl_CheckedChanged(object sender, EventArgs e)
        {
            // While _supressEvents is true the handler skips everything, including the unsaved
            // marker. Code that fills the boxes from loaded settings can then set Checked without
            // writing back or making the form look dirty.
            if (_supressEvents == false)
            {
                if ( TraceLog.isActive ) {
                    TraceLog.Write("> ShowArrFlightNumCtl_CheckedChanged()");
                }
                // Each handler has its own hard-coded slot in arrColProps, 5 here. Reordering that
                // collection would silently attach this box to a different column. The element is
                // cast to AIColumnProperties, so a slot holding another type fails at this line.
                AIColumnProperties props = (AIColumnProperties)_settings.arrColProps[5];
                // visible copies Checked directly, and the same value is echoed in the exit trace.
                // A box and its column can only disagree if the column is changed elsewhere.
                props.visible = ShowArrFlightNumCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if ( TraceLog.isActive ) {
                    TraceLog.Write("< ShowArrFlightNumCtl_CheckedChanged() Visible:" + props.visible);
                }
            }

        } //ShowArrFlightNumCtl_CheckedChanged()

        /// <summary>
        /// User has checked / unchecked state of arrivals cell
        /// </summary>
        void ShowArrFlightTypeCtrl_CheckedChanged(object sender, EventArgs e)
        {
            // Same guarded pattern as the flight-number box, applied to a different arrivals
            // column.
            if (_supressEvents == false)
            {
                if ( TraceLog.isActive ) {
                    TraceLog.Write("> ShowArrFlightTypeCtrl_CheckedChanged()");
                }
                // Slot 24 of arrColProps. The all-traffic flight-type box further down also uses
                // 24, in allColProps.
                AIColumnProperties props = (AIColumnProperties)_settings.arrColProps[24];
                props.visible = ShowArrFlightTypeCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if ( TraceLog.isActive ) {
                    TraceLog.Write("< ShowArrFlightTypeCtrl_CheckedChanged() Visible:" + props.visible);
                }
            }

        } //ShowArrFlightTypeCtrl_CheckedChanged()

        /// <summary>
        /// User has checked / unchecked state of arrivals cell
        /// </summary>
        void ShowArrStateDescCtrl_CheckedChanged(object sender, EventArgs e)
        {
            // Guarded like the other column handlers, so programmatic loading does not touch the
            // settings.
            if (_supressEvents == false)
            {
                if ( TraceLog.isActive ) {
                    TraceLog.Write("> ShowArrStateDescCtrl_CheckedChanged()");
                }
                // Slot 9. The all-traffic state-description box uses 8 instead, so the two lists
                // do not share an index for this column. The exit trace here omits the visible
                // value.
                AIColumnProperties props = (AIColumnProperties)_settings.arrColProps[9];
                props.visible = ShowArrStateDescCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if ( TraceLog.isActive ) {
                    TraceLog.Write("< ShowArrStateDescCtrl_CheckedChanged()");
                }
            }
        } //ShowArrStateDescCtrl_CheckedChanged()

        /// <summary>
        /// User has checked / unchecked state of arrivals cell
        /// </summary>
        void ShowArrGateCtrl_CheckedChanged(object sender, EventArgs e)
        {
            // Guard first, then trace, then write, the same order used by every column handler in
            // this file.
            if (_supressEvents == false)
            {
                if ( TraceLog.isActive ) {
                    TraceLog.Write("> ShowArrGateCtrl_CheckedChanged()");
                }
                // Slot 11, while the all-traffic gate box writes slot 10. Copying a handler
                // between the two lists needs the index checked, not just the list name.
                AIColumnProperties props = (AIColumnProperties)_settings.arrColProps[11];
                props.visible = ShowArrGateCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if ( TraceLog.isActive ) {
                    TraceLog.Write("< ShowArrGateCtrl_CheckedChanged()");
                }
            }
        } //ShowArrGateCtrl_CheckedChanged()

        /// <summary>
        /// User has checked / unchecked state of arrivals cell
        /// </summary>
        void ShowArrRunwayCtrl_CheckedChanged(object sender, EventArgs e)
        {
            // Ignored while events are suppressed, as for every other arrivals column.
            if (_supressEvents == false)
            {
                if ( TraceLog.isActive ) {
                    TraceLog.Write("> ShowArrRunwayCtrl_CheckedChanged()");
                }
                // Slot 13 of arrColProps. Its all-traffic counterpart writes slot 12.
                AIColumnProperties props = (AIColumnProperties)_settings.arrColProps[13];
                props.visible = ShowArrRunwayCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if ( TraceLog.isActive ) {
                    TraceLog.Write("< ShowArrRunwayCtrl_CheckedChanged() Visible:" + props.visible);
                }
            }
        } //ShowArrRunwayCtrl_CheckedChanged()

        /// <summary>
        /// User has checked / unchecked state of arrivals cell
        /// </summary>
        void ShowArrDistCtrl_CheckedChanged(object sender, EventArgs e)
        {
            // Follows the guarded column pattern. Only the check box and the slot number differ.
            if (_supressEvents == false)
            {
                if ( TraceLog.isActive ) {
                    TraceLog.Write("> ShowArrDistCtrl_CheckedChanged()");
                }
                // Slot 26, one below the 27 used by the all-traffic distance box.
                AIColumnProperties props = (AIColumnProperties)_settings.arrColProps[26];
                props.visible = ShowArrDistCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if ( TraceLog.isActive ) {
                    TraceLog.Write("< ShowArrDistCtrl_CheckedChanged() Visible:" + props.visible);
                }
            }
        }

        /// <summary>
        /// User has checked / unchecked state of arrivals cell
        /// </summary>
        void ShowArrSpeedCtrl_CheckedChanged(object sender, EventArgs e)
        {
            // Guarded the same way, so toggles made while _supressEvents is set leave
            // unSavedValues unchanged.
            if (_supressEvents == false)
            {
                if ( TraceLog.isActive ) {
                    TraceLog.Write("> ShowArrSpeedCtrl_CheckedChanged()");
                }
                // Slot 28, the same number the all-traffic speed box uses in allColProps.
                AIColumnProperties props = (AIColumnProperties)_settings.arrColProps[28];
                props.visible = ShowArrSpeedCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if ( TraceLog.isActive ) {
                    TraceLog.Write("< ShowArrSpeedCtrl_CheckedChanged() Visible:" + props.visible);
                }
            }
        }

        /// <summary>
        /// User has checked / unchecked state of arrivals cell
        /// </summary>
        void ShowArrAltCtrl_CheckedChanged(object sender, EventArgs e)
        {
            // Same guard, trace pair and unsaved marking as the other arrivals columns.
            if (_supressEvents == false)
            {
                if ( TraceLog.isActive ) {
                    TraceLog.Write("> ShowArrAltCtrl_CheckedChanged()");
                }
                // Slot 29, matching the all-traffic altitude box's slot.
                AIColumnProperties props = (AIColumnProperties)_settings.arrColProps[29];
                props.visible = ShowArrAltCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if ( TraceLog.isActive ) {
                    TraceLog.Write("< ShowArrAltCtrl_CheckedChanged() Visible:" + props.visible);
                }
            }
        }

        /// <summary>
        /// User has checked / unchecked state of arrivals cell
        /// </summary>
        void ShowArrHeadingCtrl_CheckedChanged(object sender, EventArgs e)
        {
            // Guarded column handler. This file has no all-traffic counterpart for this column.
            if (_supressEvents == false)
            {
                if ( TraceLog.isActive ) {
                    TraceLog.Write("> ShowArrHeadingCtrl_CheckedChanged()");
                }
                // Slot 30 of arrColProps. For this box to work, the collection must reach at least
                // that index.
                AIColumnProperties props = (AIColumnProperties)_settings.arrColProps[30];
                props.visible = ShowArrHeadingCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if ( TraceLog.isActive ) {
                    TraceLog.Write("< ShowArrHeadingCtrl_CheckedChanged() Visible:" + props.visible);
                }
            }
        }

        /// <summary>
        /// User has checked / unchecked state of arrivals cell
        /// </summary>
        void ShowArrAirportNameCtrl_CheckedChanged(object sender, EventArgs e)
        {
            // Ignored while events are suppressed, like every Show handler.
            if (_supressEvents == false)
            {
                if ( TraceLog.isActive ) {
                    TraceLog.Write("> ShowArrAirportNameCtrl_CheckedChanged()");
                }
                // Slot 6, also used by the all-traffic airport-name box in its own list.
                AIColumnProperties props = (AIColumnProperties)_settings.arrColProps[6];
                props.visible = ShowArrAirportNameCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if ( TraceLog.isActive ) {
                    TraceLog.Write("< ShowArrAirportNameCtrl_CheckedChanged() Visible:" + props.visible);
                }
            }
        }

        /// <summary>
        /// User has checked / unchecked state of arrivals cell
        /// </summary>
        void ShowArrAirportCodesCtrl_CheckedChanged(object sender, EventArgs e)
        {
            // Same guarded sequence. Its entry trace string has a doubled space after '>', unlike
            // most of the others.
            if (_supressEvents == false)
            {
                if ( TraceLog.isActive ) {
                    TraceLog.Write(">  ShowArrAirportCodesCtrl_CheckedChanged()");
                }
                // Slot 18, the same number as the all-traffic airport-codes box.
                AIColumnProperties props = (AIColumnProperties)_settings.arrColProps[18];
                props.visible = ShowArrAirportCodesCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if ( TraceLog.isActive ) {
                    TraceLog.Write("< ShowArrAirportCodesCtrl_CheckedChanged() Visible:" + props.visible);
                }
            }
        }

        /// <summary>
        /// User has checked / unchecked state of arrivals cell
        /// </summary>
        void ShowArrAircraftTypeCtrl_CheckedChanged(object sender, EventArgs e)
        {
            // Guarded like the rest, so it only reacts to changes made while _supressEvents is
            // false.
            if (_supressEvents == false)
            {
                if ( TraceLog.isActive ) {
                    TraceLog.Write("> ShowArrAircraftTypeCtrl_CheckedChanged()");
                }
                // Slot 14, shared by number with the all-traffic aircraft-type box.
                AIColumnProperties props = (AIColumnProperties)_settings.arrColProps[14];
                props.visible = ShowArrAircraftTypeCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if ( TraceLog.isActive ) {
                    TraceLog.Write("< ShowArrAircraftTypeCtrl_CheckedChanged() Visible:" + props.visible);
                }
            }
        }

        /// <summary>
        /// User has checked / unchecked state of arrivals cell
        /// </summary>
        void ShowArrAircraftTitleCtrl_CheckedChanged(object sender, EventArgs e)
        {
            // Same guard and unsaved handling as the other arrivals columns.
            if (_supressEvents == false)
            {
                if ( TraceLog.isActive ) {
                    TraceLog.Write("> ShowArrAircraftTitleCtrl_CheckedChanged()");
                }
                // Slot 25, matching the all-traffic aircraft-title box.
                AIColumnProperties props = (AIColumnProperties)_settings.arrColProps[25];
                props.visible = ShowArrAircraftTitleCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if ( TraceLog.isActive ) {
                    TraceLog.Write("< ShowArrAircraftTitleCtrl_CheckedChanged() Visible:" + props.visible);
                }
            }
        }

        /// <summary>
        /// User has checked / unchecked state of arrivals cell
        /// </summary>
        void ShowArrAircraftRegCtrl_CheckedChanged(object sender, EventArgs e)
        {
            // Guarded column handler for another arrivals cell.
            if (_supressEvents == false)
            {
                if ( TraceLog.isActive ) {
                    TraceLog.Write("> ShowArrAircraftRegCtrl_CheckedChanged()");
                }
                // Slot 15, also used by the all-traffic registration box.
                AIColumnProperties props = (AIColumnProperties)_settings.arrColProps[15];
                props.visible = ShowArrAircraftRegCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if ( TraceLog.isActive ) {
                    TraceLog.Write("< ShowArrAircraftRegCtrl_CheckedChanged() Visible:" + props.visible);
                }
            }
        }


        /// <summary>
        /// User has checked / unchecked state of arrivals cell
        /// </summary>
        void ShowArrFsIdCtrl_CheckedChanged(object sender, EventArgs e)
        {
            // Same guarded pattern, skipped entirely during suppressed updates.
            if (_supressEvents == false)
            {
                if ( TraceLog.isActive ) {
                    TraceLog.Write("> ShowArrFsIdCtrl_CheckedChanged()");
                }
                // Slot 16 of arrColProps. This file has no all-traffic box that writes 16.
                AIColumnProperties props = (AIColumnProperties)_settings.arrColProps[16];
                props.visible = ShowArrFsIdCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if ( TraceLog.isActive ) {
                    TraceLog.Write("< ShowArrFsIdCtrl_CheckedChanged() Visible:" + props.visible);
                }
            }
        }

        /// <summary>
        /// User has checked / unchecked state of arrivals cell
        /// </summary>
        void ShowArrFsStateCtrl_CheckedChanged(object sender, EventArgs e)
        {
            // Guarded as usual, so settings loading does not flip this column.
            if (_supressEvents == false)
            {
                if ( TraceLog.isActive ) {
                    TraceLog.Write("> ShowArrFsStateCtrl_CheckedChanged()");
                }
                // Slot 23. It is one below the flight-type slot 24 but belongs to a separate box.
                AIColumnProperties props = (AIColumnProperties)_settings.arrColProps[23];
                props.visible = ShowArrFsStateCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if ( TraceLog.isActive ) {
                    TraceLog.Write("< ShowArrFsStateCtrl_CheckedChanged() Visible:" + props.visible);
                }
            }
        }


        /// <summary>
        /// User has checked / unchecked state of arrivals cell
        /// </summary>
        void ShowArrUt2IdCtrl_CheckedChanged(object sender, EventArgs e)
        {
            // Guarded column handler for the arrivals list.
            if (_supressEvents == false)
            {
                if ( TraceLog.isActive ) {
                    TraceLog.Write("> ShowArrUt2IdCtrl_CheckedChanged()");
                }
                // Slot 36 is the highest index written in this file. arrColProps needs at least 37
                // entries, or changing this box fails at this line.
                AIColumnProperties props = (AIColumnProperties)_settings.arrColProps[36];
                props.visible = ShowArrUt2IdCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if ( TraceLog.isActive ) {
                    TraceLog.Write("< ShowArrUt2IdCtrl_CheckedChanged() Visible:" + props.visible);
                }
            }
        }



        /// <summary>
        /// User has checked / unchecked state of arrivals cell
        /// </summary>
        void ShowArrAirlineNameCtrl_CheckedChanged(object sender, EventArgs e)
        {
            // Same guard, trace pair and unsaved marking as the other arrivals boxes.
            if (_supressEvents == false)
            {
                if ( TraceLog.isActive ) {
                    TraceLog.Write("> ShowArrAirlineNameCtrl_CheckedChanged()");
                }
                // Slot 3, the same number the all-traffic airline-name box uses.
                AIColumnProperties props = (AIColumnProperties)_settings.arrColProps[3];
                props.visible = ShowArrAirlineNameCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if ( TraceLog.isActive ) {
                    TraceLog.Write("< ShowArrAirlineNameCtrl_CheckedChanged() Visible:" + props.visible);
                }
            }
        } 
        
        //ShowArrAirlineNameCtrl_CheckedChanged()


        /// <summary>
        /// User has checked / unchecked state of arrivals cell
        /// </summary>
        void ShowArrCallSignCtrl_CheckedChanged(object sender, EventArgs e)
        {
            // Guarded like the others, so only user-time changes reach the settings.
            if (_supressEvents == false)
            {
                if ( TraceLog.isActive ) {
                    TraceLog.Write("> ShowArrCallSignCtrl_CheckedChanged()");
                }
                // Slot 2 is the lowest index written by any handler here. Slots 0 and 1 are never
                // touched by these boxes.
                AIColumnProperties props = (AIColumnProperties)_settings.arrColProps[2];
                props.visible = ShowArrCallSignCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if ( TraceLog.isActive ) {
                    TraceLog.Write("< ShowArrCallSignCtrl_CheckedChanged() Visible:" + props.visible);
                }
            }
        }

        /// <summary>
        /// User has checked / unchecked state of arrivals cell
        /// </summary>
        void ShowArrLogoCtrl_CheckedChanged(object sender, EventArgs e)
        {
            // Same guarded column pattern.
            if (_supressEvents == false)
            {
                if ( TraceLog.isActive ) {
                    TraceLog.Write("> ShowArrLogoCtrl_CheckedChanged()");
                }
                // Slot 4, also used by the all-traffic logo box.
                AIColumnProperties props = (AIColumnProperties)_settings.arrColProps[4];
                props.visible = ShowArrLogoCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if ( TraceLog.isActive ) {
                    TraceLog.Write("< ShowArrLogoCtrl_CheckedChanged() Visible:" + props.visible);
                }
            }
        }

        /// <summary>
        /// User has checked / unchecked state of all traffic cell
        /// </summary>
        void ShowAllAirlineNameCtrl_CheckedChanged(object sender, EventArgs e)
        {
            // The all-traffic handlers follow the arrivals pattern exactly, including the
            // _supressEvents guard, but they write to allColProps.
            if (_supressEvents == false)
            {
                if ( TraceLog.isActive ) {
                    TraceLog.Write("> ShowAllAirlineNameCtrl_CheckedChanged()");
                }
                // Slot 3 of allColProps. The number matches the arrivals airline-name box, but the
                // list is different.
                AIColumnProperties props = (AIColumnProperties)_settings.allColProps[3];
                props.visible = ShowAllAirlineNameCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if ( TraceLog.isActive ) {
                    TraceLog.Write("< ShowAllAirlineNameCtrl_CheckedChanged() Visible:" + props.visible);
                }
            }
        } 
        
        //ShowAllAirlineNameCtrl_CheckedChanged()


        /// <summary>
        /// User has checked / unchecked state of all traffic cell
        /// </summary>
        void ShowAllCallSignCtrl_CheckedChanged(object sender, EventArgs e)
        {
            // Guarded the same way as the arrivals call-sign box.
            if (_supressEvents == false)
            {
                if ( TraceLog.isActive ) {
                    TraceLog.Write("> ShowAllCallSignCtrl_CheckedChanged()");
                }
                // Slot 2 of allColProps, the lowest all-traffic index used here.
                AIColumnProperties props = (AIColumnProperties)_settings.allColProps[2];
                props.visible = ShowAllCallSignCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if ( TraceLog.isActive ) {
                    TraceLog.Write("< ShowAllCallSignCtrl_CheckedChanged() Visible:" + props.visible);
                }
            }
        }

        /// <summary>
        /// User has checked / unchecked state of all traffic cell
        /// </summary>
        void ShowAllLogoCtrl_CheckedChanged(object sender, EventArgs e)
        {
            // Same guard and unsaved handling as the other all-traffic boxes.
            if (_supressEvents == false)
            {
                if ( TraceLog.isActive ) {
                    TraceLog.Write("> ShowAllLogoCtrl_CheckedChanged()");
                }
                // Slot 4 of allColProps, matching the arrivals logo slot.
                AIColumnProperties props = (AIColumnProperties)_settings.allColProps[4];
                props.visible = ShowAllLogoCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if ( TraceLog.isActive ) {
                    TraceLog.Write("< ShowAllLogoCtrl_CheckedChanged() Visible:" + props.visible);
                }
            }
        }

        /// <summary>
        /// User has checked / unchecked state of all traffic cell
        /// </summary>
        void ShowAllFlightNumCtrl_CheckedChanged(object sender, EventArgs e)
        {
            // Guarded column handler. Its trace strings use the name ShowAllFlightNumCtl, which
            // differs from the method name, so search logs by that text.
            if (_supressEvents == false)
            {
                if ( TraceLog.isActive ) {
                    TraceLog.Write("> ShowAllFlightNumCtl_CheckedChanged()");
                }
                // Slot 5 of allColProps, the same number as the arrivals flight-number box.
                AIColumnProperties props = (AIColumnProperties)_settings.allColProps[5];
                props.visible = ShowAllFlightNumCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if ( TraceLog.isActive ) {
                    TraceLog.Write("< ShowAllFlightNumCtl_CheckedChanged() Visible:" + props.visible);
                }
            }
        }


        #region ALL TRAFFIC CALLBACKS

        /// <summary>
        /// User has checked / unchecked state of all traffic cell
        /// </summary>
        void ShowAllFlightTypeCtrl_CheckedChanged(object sender, EventArgs e)
        {
            // Same guarded sequence as the handlers above the region marker.
            if (_supressEvents == false)
            {
                if ( TraceLog.isActive ) {
                    TraceLog.Write("> ShowAllFlightTypeCtrl_CheckedChanged()");
                }
                // Slot 24 of allColProps, mirroring the arrivals flight-type slot.
                AIColumnProperties props = (AIColumnProperties)_settings.allColProps[24];
                props.visible = ShowAllFlightTypeCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if ( TraceLog.isActive ) {
                    TraceLog.Write("< ShowAllFlightTypeCtrl_CheckedChanged() Visible:" + props.visible);
                }
            }
        }

        /// <summary>
        /// User has checked / unchecked state of all traffic cell
        /// </summary>
        void ShowAllDepStateDescCtrl_CheckedChanged(object sender, EventArgs e)
        {
            // Guarded like the rest. The exit trace does not include the visible value.
            if (_supressEvents == false)
            {
                if ( TraceLog.isActive ) {
                    TraceLog.Write("> ShowAllDepStateDescCtrl_CheckedChanged()");
                }
                // Slot 8, where the arrivals state-description box uses 9.
                AIColumnProperties props = (AIColumnProperties)_settings.allColProps[8];
                props.visible = ShowAllDepStateDescCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if ( TraceLog.isActive ) {
                    TraceLog.Write("< ShowAllDepStateDescCtrl_CheckedChanged()");
                }
            }
        } //ShowAllDepStateDescCtrl_CheckedChanged()

        /// <summary>
        /// User has checked / unchecked state of all traffic cell
        /// </summary>
        void ShowAllDepAirportNameCtrl_CheckedChanged(object sender, EventArgs e)
        {
            // Ignored while events are suppressed.
            if (_supressEvents == false)
            {
                if ( TraceLog.isActive ) {
                    TraceLog.Write("> ShowAllDepAirportNameCtrl_CheckedChanged()");
                }
                // Slot 6 of allColProps, the same number as the arrivals airport-name box.
                AIColumnProperties props = (AIColumnProperties)_settings.allColProps[6];
                props.visible = ShowAllDepAirportNameCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if ( TraceLog.isActive ) {
                    TraceLog.Write("< ShowAllDepAirportNameCtrl_CheckedChanged() Visible:" + props.visible);
                }
            }
        }

        /// <summary>
        /// User has checked / unchecked state of all traffic cell
        /// </summary>
        void ShowAllDepAirportCodesCtrl_CheckedChanged(object sender, EventArgs e)
        {
            // Same guarded pattern, with the doubled space after '>' in the entry trace like the
            // arrivals airport-codes handler.
            if (_supressEvents == false)
            {
                if ( TraceLog.isActive ) {
                    TraceLog.Write(">  ShowAllDepAirportCodesCtrl_CheckedChanged()");
                }
                // Slot 18 of allColProps, matching the arrivals airport-codes slot.
                AIColumnProperties props = (AIColumnProperties)_settings.allColProps[18];
                props.visible = ShowAllDepAirportCodesCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if ( TraceLog.isActive ) {
                    TraceLog.Write("< ShowAllDepAirportCodesCtrl_CheckedChanged() Visible:" + props.visible);
                }
            }
        }

        /// <summary>
        /// User has checked / unchecked state of all traffic cell
        /// </summary>
        void ShowAllDepGateCtrl_CheckedChanged(object sender, EventArgs e)
        {
            // Guarded column handler. The exit trace omits the visible value.
            if (_supressEvents == false)
            {
                if ( TraceLog.isActive ) {
                    TraceLog.Write("> ShowAllDepGateCtrl_CheckedChanged()");
                }
                // Slot 10, where the arrivals gate box writes 11.
                AIColumnProperties props = (AIColumnProperties)_settings.allColProps[10];
                props.visible = ShowAllDepGateCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if ( TraceLog.isActive ) {
                    TraceLog.Write("< ShowAllDepGateCtrl_CheckedChanged()");
                }
            }
        } //ShowAllDepGateCtrl_CheckedChanged()

        /// <summary>
        /// User has checked / unchecked state of all traffic cell
        /// </summary>
        void ShowAllDepRunwayCtrl_CheckedChanged(object sender, EventArgs e)
        {
            // Same guard, trace pair and unsaved marking.
            if (_supressEvents == false)
            {
                if ( TraceLog.isActive ) {
                    TraceLog.Write("> ShowAllDepRunwayCtrl_CheckedChanged()");
                }
                // Slot 12, where the arrivals runway box writes 13.
                AIColumnProperties props = (AIColumnProperties)_settings.allColProps[12];
                props.visible = ShowAllDepRunwayCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if ( TraceLog.isActive ) {
                    TraceLog.Write("< ShowAllDepRunwayCtrl_CheckedChanged() Visible:" + props.visible);
                }
            }
        }



        /// <summary>
        /// User has checked / unchecked state of all traffic cell
        /// </summary>
        void ShowAllAircraftTypeCtrl_CheckedChanged(object sender, EventArgs e)
        {
            // Guarded like every other column handler.
            if (_supressEvents == false)
            {
                if ( TraceLog.isActive ) {
                    TraceLog.Write("> ShowAllAircraftTypeCtrl_CheckedChanged()");
                }
                // Slot 14 of allColProps, matching the arrivals aircraft-type slot.
                AIColumnProperties props = (AIColumnProperties)_settings.allColProps[14];
                props.visible = ShowAllAircraftTypeCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if ( TraceLog.isActive ) {
                    TraceLog.Write("< ShowAllAircraftTypeCtrl_CheckedChanged() Visible:" + props.visible);
                }
            }
        }

        /// <summary>
        /// User has checked / unchecked state of all traffic cell
        /// </summary>
        void ShowAllAircraftTitleCtrl_CheckedChanged(object sender, EventArgs e)
        {
            // Same guarded pattern for another all-traffic cell.
            if (_supressEvents == false)
            {
                if ( TraceLog.isActive ) {
                    TraceLog.Write("> ShowAllAircraftTitleCtrl_CheckedChanged()");
                }
                // Slot 25 of allColProps, the same as the arrivals title slot.
                AIColumnProperties props = (AIColumnProperties)_settings.allColProps[25];
                props.visible = ShowAllAircraftTitleCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if ( TraceLog.isActive ) {
                    TraceLog.Write("< ShowAllAircraftTitleCtrl_CheckedChanged() Visible:" + props.visible);
                }
            }
        }

        /// <summary>
        /// User has checked / unchecked state of all traffic cell
        /// </summary>
        void ShowAllAircraftRegCtrl_CheckedChanged(object sender, EventArgs e)
        {
            // Guarded column handler, skipped during suppressed updates.
            if (_supressEvents == false)
            {
                if ( TraceLog.isActive ) {
                    TraceLog.Write("> ShowAllAircraftRegCtrl_CheckedChanged()");
                }
                // Slot 15 of allColProps, matching the arrivals registration slot.
                AIColumnProperties props = (AIColumnProperties)_settings.allColProps[15];
                props.visible = ShowAllAircraftRegCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if ( TraceLog.isActive ) {
                    TraceLog.Write("< ShowAllAircraftRegCtrl_CheckedChanged() Visible:" + props.visible);
                }
            }
        }

        /// <summary>
        /// User has checked / unchecked state of all traffic cell
        /// </summary>
        void ShowAllDepDistCtrl_CheckedChanged(object sender, EventArgs e)
        {
            // Same guard and unsaved marking as the other all-traffic boxes.
            if (_supressEvents == false)
            {
                if ( TraceLog.isActive ) {
                    TraceLog.Write("> ShowAllDepDistCtrl_CheckedChanged()");
                }
                // Slot 27, one above the arrivals distance slot 26.
                AIColumnProperties props = (AIColumnProperties)_settings.allColProps[27];
                props.visible = ShowAllDepDistCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if ( TraceLog.isActive ) {
                    TraceLog.Write("< ShowAllDepDistCtrl_CheckedChanged() Visible:" + props.visible);
                }
            }
        }

        /// <summary>
        /// User has checked / unchecked state of all traffic cell
        /// </summary>
        void ShowAllSpeedCtrl_CheckedChanged(object sender, EventArgs e)
        {
            // Guarded like the rest, so programmatic changes are ignored.
            if (_supressEvents == false)
            {
                if ( TraceLog.isActive ) {
                    TraceLog.Write("> ShowAllSpeedCtrl_CheckedChanged()");
                }
                // Slot 28 of allColProps, the same number as the arrivals speed box.
                AIColumnProperties props = (AIColumnProperties)_settings.allColProps[28];
                props.visible = ShowAllSpeedCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if ( TraceLog.isActive ) {
                    TraceLog.Write("< ShowAllSpeedCtrl_CheckedChanged() Visible:" + props.visible);
                }
            }
        }

        /// <summary>
        /// User has checked / unchecked state of all traffic cell
        /// </summary>
        void ShowAllAltCtrl_CheckedChanged(object sender, EventArgs e)
        {
            // Last all-traffic handler. It uses the same guarded sequence.
            if (_supressEvents == false)
            {
                if ( TraceLog.isActive ) {
                    TraceLog.Write("> ShowAllAltCtrl_CheckedChanged()");
                }
                // Slot 29 of allColProps, matching the arrivals altitude slot. The highest index
                // written into allColProps here is 29, so that list needs at least 30 entries.
                AIColumnProperties props = (AIColumnProperties)_settings.allColProps[29];
                props.visible = ShowAllAltCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if ( TraceLog.isActive ) {
                    TraceLog.Write("< ShowAllAltCtrl_CheckedChanged() Visible:" + props.visible);
                }
            }
        }

        #endregion // ALL TRAFFIC CALLBACKS

        #endregion EVENT HANDERS - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  
    } //SettingsNotebook class
} //Traffic_Board namespace
