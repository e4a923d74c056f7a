namespace STB.Board
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Design;
    using System.Data;
    using System.Resources;
    using System.Threading;
    using System.Windows.Forms;
    using FSObjects;
    using STB.Simulator;
    using static STB.Board.StbSimConnect;
    using STB.Ut2Interface;
    using STB.Utilities;
    using STB.Messages;
    using STB.Ut2SqliteApi;

    public abstract partial class TrafficBoard : Form
    {

        /// <summary>
        /// Callback which is called from the interface component when the
        /// simulator reports a simulation traffic change.
        /// </summary>
        /// <param name="bglAirline">The new value for the bgl airline key</param>
        /// <param name="bglGA">The new value for the bgl general aviation key</param>
        protected void TrafficSettings_SimCallback (uint bglAirline, UInt32 bglGA)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("SimTrafficSettings_Callback: Received sim traffic settings, was: {0}", _simTrafficSettings));
            }

            bool updated = _simTrafficSettings.UpdateBglValues(bglAirline, bglGA);
            // Display and prediction run only when the reported values differ from those held.
            // Identical repeated reports therefore cause no re-prediction.
            if (updated == true)
            {
                DisplayTrafficSettings();

                if (_liveSettings.displayMode == StbSettings.DISPLAY_MODE.PREDICTIONS && _fsConnectionState == FS_CONNECTION_STATE.SIMULATOR_FLYING)
                {
                    PredictFlights (null);
                }
            }
        }

        /// <summary>
        /// Callback which is called from the interface component when the
        /// simulator reports a simulation traffic change.
        /// </summary>
        /// <param name="value">The new value for all the 3 bgl keys</param>
        protected void TrafficSettings_PluginCallback (uint value)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("FsTrafficSliders: Received sim traffic settings, now:{0}, was:{1}", value, _simTrafficSettings.GetCombinedBglValue()));
            }

            // This is the single-value form of the same update used by
            // TrafficSettings_SimCallback, with the same change-only behaviour.
            bool updated = _simTrafficSettings.UpdateBglValues(value);
            if (updated == true)
            {
                DisplayTrafficSettings();

                if (_liveSettings.displayMode == StbSettings.DISPLAY_MODE.PREDICTIONS && _fsConnectionState == FS_CONNECTION_STATE.SIMULATOR_FLYING)
                {
                    PredictFlights (null);
                }
            }
        }

        /// <summary>
        /// Display the current simulator traffic settings in message box area
        /// </summary>
        private void DisplayTrafficSettings ()
        {
            ClientConfigFile config = ClientConfigFile.Instance;
            DisplayBoxMessage (string.Format ("{0} Simulator Traffic Volumes now {1}", _simLocalTimeHHMM, _simTrafficSettings.ToDisplayString (config.isUt2Supported)));
        }

        /// <summary>
        /// This function controls the presentation of the separation enforced message.
        /// To work properly there needs to be a method called periodically to make sure the indicator
        /// times out.  See TheTimer_Tick.
        /// </summary>
        private void SetUserFlightControlIndicator()
        {
            // This is recomputed on each call, so the indicator clears once any of the conditions
            // stops holding.
            bool userFlightControlActive = IsUserFlightControlActive();
            SetIndicatorState(UserFlightController, userFlightControlActive, Language.GetNLSText(Language.STRING_KEYS.USER_FLIGHT_CONTROL));
        }

        /// <summary>
        /// Dispatch work requests, that are triggered by timeout cycles, to the traffic table.
        /// </summary>
        private void DispatchAsyncWorkRequests ()
        {
            for (int i = 0; i < _workQueue.Count; i++)
            {
                // Get the work item.
                WorkItem item = _workQueue[i];

                // If the time has expired then process the command, otherwise do nothing.
                if (item.decrementCycles ())
                {
                    // The AI may have been deleted while the item was waiting. In that case the
                    // action is skipped, but the item is still dequeued below.
                    if (_aiDataTable.Rows.Contains (item.fsObjectId) == true)
                    {
                        // If the target AI does still exist.
                        switch (item.action)
                        {
                        case WorkItem.ACTION.AI_SLEW_ON_OFF:
                            // Delay completed to switch the slew on and off.
                            DisplayBoxMessage (item.description);
                            SetAISlewState (true, item.fsObjectId, null);
                            // This blocks the calling thread for 100 ms so that the slew on and
                            // slew off events reach the simulator as two separate transmissions.
                            Thread.Sleep (100);
                            SetAISlewState (false, item.fsObjectId, null);
                            if (TraceLog.isActive == true)
                            {
                                TraceLog.Write (string.Format ("DispatchAsyncWorkRequests: Processed slew on/off for AI #{0}# from work queue.", item.fsObjectId));
                            }
                            break;

                        case WorkItem.ACTION.AI_SLEW_ON:
                            // Delay completed to switch the slew on.
                            DisplayBoxMessage (item.description);
                            SetAISlewState (true, item.fsObjectId, null);
                            if (TraceLog.isActive == true)
                            {
                                TraceLog.Write (string.Format ("DispatchAsyncWorkRequests: Processed slew on for AI #{0}# from work queue.", item.fsObjectId));
                            }
                            break;

                        case WorkItem.ACTION.AI_SLEW_OFF:
                            // Delay completed to switch the slew off.
                            DisplayBoxMessage (item.description);
                            SetAISlewState (false, item.fsObjectId, null);
                            // Must have been subscribed to updates.  Repeat the SLEW_OFF as the simulator has a bug that 
                            // requires it to be the last EventId in a transmitClientEvent
                            if (TraceLog.isActive == true)
                            {
                                TraceLog.Write (string.Format ("DispatchAsyncWorkRequests: Renewing subscription to AI #{0}# updates for P3D simulator.", item.fsObjectId));
                            }
                            // This is a second update request for the same object, following the
                            // one made inside SetAISlewState.
                            RequestFsAiUpdates (item.fsObjectId);
                            if (TraceLog.isActive == true)
                            {
                                TraceLog.Write (string.Format ("DispatchAsyncWorkRequests: Processed slew off for AI #{0}# from work queue.", item.fsObjectId));
                            }
                            break;
                        }
                    }
                    else
                    {
                        // Target AI has been deleted in the interim.  Nothing to do.
                        if (TraceLog.isActive)
                        {
                            TraceLog.Write(string.Format("DispatchAsyncWorkRequests: Work Queue command {0} ignored as the simulator Object #{1}# no longer exists", item.action, item.fsObjectId));
                        }
                    }

                    // Remove the item from the queue, which requires moving back on index.
                    _workQueue.RemoveAt(i);
                    i--;
                }
            }
        }

        /// <summary>
        /// Workhorse method to process a selected slewing of a flight.
        /// </summary>
        /// <param name="fsObjectId"></param>
        /// <param name="aiFlight"></param>
        private void ToggleSlew (uint fsObjectId, DataRow aiFlight)
        {
            // Toggle the slew value and publish to the row, pausing 2 seconds for a slew off, which will be picked up by TheTimer_Tick below.  This matches the P3D startup delay.
            string[] messageVariables = FormatFlightMsgVars (aiFlight);
            string msg                = Language.GetNLSText (Language.STRING_KEYS.TAKE_OFF_SEQUENCE, messageVariables);

            // Natural(i.e. asynchronous) GUI updates appear at the bottom of the display box.
            DisplayBoxMessage (msg);

            // Turn Slew off after 1.5 - 2 seconds as production Flight Sim takes less time to crash when sim rate > 1
            SetAISlewState (true, fsObjectId, null);
            // The slew off is not sent now. It is queued with a count of 2 cycles, and
            // DispatchAsyncWorkRequests sends it once decrementCycles reports the count has run
            // out.
            _workQueue.Add (new WorkItem (WorkItem.ACTION.AI_SLEW_OFF, 2, fsObjectId, Language.GetNLSText (Language.STRING_KEYS.STUCK_SLEW_OFF, messageVariables)));

            if (TraceLog.isActive == true)
            {
                TraceLog.Write (string.Format ("ToggleSlew: Applied Slew Toggle for AI #{0}#.", fsObjectId));
            }
        }

        /// <summary>
        /// Constructs the message variables to inject into language strings where
        /// necessary to identify a flight.
        /// </summary>
        /// <param name="aiFlight">the flight record</param>
        /// <returns></returns>
        private string[] FormatFlightMsgVars (DataRow aiFlight)
        {
            // The flight code can be null if the flight has not been predicted.
            string callSign;
            // Column 5 may be DBNull for a flight that was not predicted, so "N/A" is used. The
            // other columns are cast directly and must hold strings.
            if (aiFlight[5] != DBNull.Value) callSign = (string)aiFlight[5];
            else                             callSign = "N/A";

            // The order of the array sets the placeholder positions in the language strings: 0 is
            // time, 1 is airline, 2 is flight code, 3 is tail registration, 4 is column 6 and 5 is
            // column 7.
            string[] messageVariables =  new string[] { 
               _simLocalTimeHHMM, 
               (string)aiFlight[3], 
               callSign, 
               (string)aiFlight[15],
               (string)aiFlight[6],
               (string)aiFlight[7]
            };

            return messageVariables;
        }

        /// <summary>
        /// Workhorse method to process a request to delete a parked AI out of time.
        /// </summary>
        /// <param name="fsObjectId"></param>
        /// <param name="aiFlight"></param>
        private void DeleteDelayedFlight (uint fsObjectId, DataRow aiFlight)
        {
            // Message variables are read from the row before deletion is requested.
            string[] messageVariables = FormatFlightMsgVars (aiFlight);
            DisplayBoxMessage (Language.GetNLSText(Language.STRING_KEYS.VIEW_AI_DELETED, messageVariables));

            // Queue a request to delete the flight.
            if (TraceLog.isActive == true)
            {
                TraceLog.Write (string.Format ("DeleteDelayedFlight: Deleting #{0}#", fsObjectId));
            }
            DeleteAI (fsObjectId);
         }
    }
}
