/*
 * Drives the flight board's right-click context menu and the actions behind some of its items.
 * SetSelectedValues stores the clicked row's object id, column index and any replacement id in
 * shared fields. GetFlightForSelectedRow, the column-hiding handlers and the Configure methods
 * read those fields, so SetSelectedValues has to run first. Each Configure method enables or
 * disables one menu item and sets its text from the object id range, schedule type, return-to-base
 * mode, simulator run or pause state and server flags. DeleteAI removes an aircraft either by a
 * server event or by resuming the simulator and requesting its coordinates; FSDeleteAICoordinates
 * turns coordinates into delete coordinates and pauses again.
 */
using System;
using System.Data;
using System.Windows.Forms;

using STB.Utilities;
using STB.Messages;
using STB.Simulator;

namespace STB.Board {
	public abstract partial class TrafficBoard : System.Windows.Forms.Form {

		/// <summary>
		/// Id 1 is refused outright, and the trace calls it the user aircraft. Ids from 3000000000
		/// to 3999999999 first go through ProcessAIMovementDeletion and then, like every other id,
		/// through one of the two delete paths below.
		/// </summary>
		private void DeleteAI(uint fsObjectId) {
			if(fsObjectId == 1) {
				if(TraceLog.isActive) {
					TraceLog.Write(@"DeleteAI(): Request to delete user aircraft denied!");
				}

				return;
			}
			if(fsObjectId >= 3000000000 && fsObjectId <= 3999999999) {
				ProcessAIMovementDeletion(fsObjectId, OBJECT_DELETE_REQUESTOR.TRAFFIC_BOARD);
			}

			// The server event is used only when the server reports the feature and the live
			// setting asks for it. Otherwise the simulator is resumed before the coordinates are
			// requested, and FSDeleteAICoordinates pauses it again if the stored state is still
			// paused.
			if(_STBServerDeleteAIAvailable && _liveSettings.useSTBServerForDeleteAI) {
				if(TraceLog.isActive) {
					TraceLog.Write(string.Format("DeleteAI: Deleting #{0}# via STBServer", fsObjectId));
				}
				TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS.STB_SERVER_DELETE_AI, fsObjectId);
			}
			else {
				if(TraceLog.isActive) {
					TraceLog.Write(string.Format("DeleteAI: Deleting Aircraft #{0}#", fsObjectId));
				}
				SendFsResume();
				RequestFsCoordinatesForAiDeletion(fsObjectId);
			}
		}

		/// <summary>
		/// The delete latitude is always the negated latitude, since both branches give -latitude.
		/// The delete longitude is 180 minus the absolute longitude. Example: 51.5, -0.5 gives
		/// -51.5, 179.5, and -33.9, 151.2 gives 33.9, 28.8.
		/// </summary>
		protected void FSDeleteAICoordinates(uint fsObjectId, ref FSObjects.Aircraft.WORLD_COORDINATES aiCoordinates) {
			double deleteLatitude;
			double deleteLongitude;

			if(aiCoordinates.latitude < 0) {
				deleteLatitude = Math.Abs(aiCoordinates.latitude);
			}
			else {
				deleteLatitude = 0 - aiCoordinates.latitude;
			}

			if(aiCoordinates.longitude < 0) {
				deleteLongitude = aiCoordinates.longitude + 180;
			}
			else {
				deleteLongitude = 180 - aiCoordinates.longitude;
			}

			if(TraceLog.isActive) {
				TraceLog.Write(string.Format("FSDeleteAICoordinates: AI Coordinates {0}, {1};  Delete AI Coordinates {2}, {3}.",
					aiCoordinates.latitude, aiCoordinates.longitude, deleteLatitude, deleteLongitude));
			}

			// These coordinates go out before any re-pause, so the simulator is still running when
			// they are set.
			SetFsAiDeleteCoordinates(fsObjectId, deleteLatitude, deleteLongitude);

			// This undoes the SendFsResume that DeleteAI issues before its coordinate request, so
			// the simulator ends in the pause state that _simState still reports.
			if(_simState.isPaused()) {
				SendFsPause();
			}
		}

		/// <summary>
		/// _selectedColumnIndex comes from SetSelectedValues for the right-clicked cell. The upper
		/// grid wins when it shows arrivals, so if both views show arrivals only the upper column
		/// is hidden.
		/// </summary>
		private void HideArrColumn(object sender, System.EventArgs e) {
			if(TraceLog.isActive) {
				TraceLog.Write("> HideArrColumn()");
			}

			//Hide selected column from window at point hit via right click
			if(_upperView.listType == VIEW_CONTEXT.ARRIVALS) {
				if(TraceLog.isActive) {
					TraceLog.Write(string.Format("HideArrColumn() Hiding column {0} in upper view.", _selectedColumnIndex));
				}
				upperGrid.Columns[_selectedColumnIndex].Visible = false;
			}
			else if(_lowerView.listType == VIEW_CONTEXT.ARRIVALS) {
				lowerGrid.Columns[_selectedColumnIndex].Visible = false;
				if(TraceLog.isActive) {
					TraceLog.Write(string.Format("HideArrColumn() Hiding column {0} in lower view.", _selectedColumnIndex));
				}
			}

			if(TraceLog.isActive) {
				TraceLog.Write("< HideArrColumn()");
			}
		}

		/// <summary>
		/// Works the same way as HideArrColumn but for the departures list, and again the upper
		/// view is checked first.
		/// </summary>
		private void HideDepColumn(object sender, System.EventArgs e) {
			if(TraceLog.isActive) {
				TraceLog.Write("> HideDepColumn()");
			}

			//Hide selected column from window at point hit via right click
			if(_upperView.listType == VIEW_CONTEXT.DEPARTURES) {
				if(TraceLog.isActive) {
					TraceLog.Write(string.Format("HideDepColumn() Hiding column {0} in upper view.", _selectedColumnIndex));
				}
				upperGrid.Columns[_selectedColumnIndex].Visible = false;
			}

			else if(_lowerView.listType == VIEW_CONTEXT.DEPARTURES) {
				if(TraceLog.isActive) {
					TraceLog.Write(string.Format("HideDepColumn() Hiding column {0} in lower view.", _selectedColumnIndex));
				}
				lowerGrid.Columns[_selectedColumnIndex].Visible = false;
			}

			if(TraceLog.isActive) {
				TraceLog.Write("< HideDepColumn()");
			}
		}

		/// <summary>
		/// Only the upper grid is checked here; a lower grid showing all flights is never changed.
		/// </summary>
		private void HideAllFlightsColumn(object sender, System.EventArgs e) {
			if(TraceLog.isActive) {
				TraceLog.Write("> HideAllFlightsColumn()");
			}

			//Hide selected column from window at point hit via right click

			if(_upperView.listType == VIEW_CONTEXT.ALL) {
				if(TraceLog.isActive) {
					TraceLog.Write(string.Format("HideAllFlightsColumn() Hiding column {0} in upper view.", _selectedColumnIndex));
				}
				upperGrid.Columns[_selectedColumnIndex].Visible = false;
			}

			if(TraceLog.isActive) {
				TraceLog.Write("< HideAllFlightsColumn()");
			}
		}


		/// <summary>
		/// The page summary is recomputed on resize only while scroll bars are off. The null check
		/// covers resize events that come while _liveSettings is unset.
		/// </summary>
		private void TB_Resize(object sender, System.EventArgs e) {
			if(_liveSettings != null && !_liveSettings.areScrollBarsEnabled) {
				UpdatePageSummary();
			}
		}


		/// <summary>
		/// Checks run in order and the first match wins: the 3000000000-3999999999 id range, then
		/// UT2 schedule type, then the user aircraft (id 1), then an active shadow or follow
		/// return-to-base. Only when none of these match is chasing enabled with its plain text.
		/// </summary>
		private void ConfigureChaseAiMenu(uint fsObjectId, FSObjects.Flights.InternalData internalData) {
			if(fsObjectId >= 3000000000 && fsObjectId <= 3999999999) {
				_flightContextMenu.MenuItems[_chaseIndex].Enabled = false;
				_flightContextMenu.MenuItems[_chaseIndex].Text = string.Format("{0}: {1}", Language.GetNLSText(Language.STRING_KEYS.CM_CHASE_AI), Language.GetNLSText(Language.STRING_KEYS.UT2FLT));
			}
			else if(internalData.scheduleType == FSObjects.Flights.SCHEDULE_TYPE.UT2) {
				_flightContextMenu.MenuItems[_chaseIndex].Enabled = false;
				_flightContextMenu.MenuItems[_chaseIndex].Text = string.Format("Chase AI: UT2 Aircraft");
			}
			else {
				if(_selectedObjectID == 1) {
					// Only the enabled flag changes for the user aircraft, so the item keeps the
					// text from its previous configuration.
					_flightContextMenu.MenuItems[_chaseIndex].Enabled = false;
				}
				else if(_rtbMode == RETURN_TO_BASE.FROM_SHADOW_AI || _rtbMode == RETURN_TO_BASE.FROM_FOLLOW_AI) {
					_flightContextMenu.MenuItems[_chaseIndex].Enabled = false;
					_flightContextMenu.MenuItems[_chaseIndex].Text = string.Format("{0}: {1}", Language.GetNLSText(Language.STRING_KEYS.CM_CHASE_AI), Language.GetNLSText(Language.STRING_KEYS.RTBACTIVE));
				}
				else {
					_flightContextMenu.MenuItems[_chaseIndex].Enabled = true;
					_flightContextMenu.MenuItems[_chaseIndex].Text = Language.GetNLSText(Language.STRING_KEYS.CM_CHASE_AI);
				}
			}
		}

		/// <summary>
		/// When the server lacks the feature or the user aircraft is selected, only Enabled is set
		/// and the text from the last call stays.
		/// </summary>
		private void ConfigureAiRoundMenu(uint fsObjectId, FSObjects.Flights.InternalData internalData) {
			if(_STBServerAIRoundAvailable == false || _selectedObjectID == 1) {
				_flightContextMenu.MenuItems[_aiRoundIndex].Enabled = false;
			}
			else if(fsObjectId >= 3000000000 && fsObjectId <= 3999999999) {
				_flightContextMenu.MenuItems[_aiRoundIndex].Enabled = false;
				_flightContextMenu.MenuItems[_aiRoundIndex].Text = Language.GetNLSText(Language.STRING_KEYS.UT2_FLIGHT);
			}
			else {
				_flightContextMenu.MenuItems[_aiRoundIndex].Text = Language.GetNLSText(Language.STRING_KEYS.CM_AIROUND);
				_flightContextMenu.MenuItems[_aiRoundIndex].Enabled = true;
			}
		}


		/// <summary>
		/// Return to base is offered whenever any return-to-base mode is active, whatever mode
		/// started it.
		/// </summary>
		private void ConfigureReturnToBaseMenu() {
			if(_rtbMode == RETURN_TO_BASE.NOT_ACTIVE) {
				_flightContextMenu.MenuItems[_returnToBaseIndex].Enabled = false;
			}
			else {
				_flightContextMenu.MenuItems[_returnToBaseIndex].Enabled = true;
			}
		}


		/// <summary>
		/// The order is id range, UT2 schedule, user aircraft, crash detection, shadow or chase
		/// return-to-base, then airborne. An airborne user aircraft is still allowed when the
		/// active return-to-base came from follow mode, so a running follow session keeps the item
		/// enabled.
		/// </summary>
		private void ConfigureFollowAiMenu(uint fsObjectId, FSObjects.Flights.InternalData internalData) {
			if(fsObjectId >= 3000000000 && fsObjectId <= 3999999999) {
				_flightContextMenu.MenuItems[_followIndex].Enabled = false;
				_flightContextMenu.MenuItems[_followIndex].Text = string.Format("{0}: {1}", Language.GetNLSText(Language.STRING_KEYS.CM_FOLLOW_AI), Language.GetNLSText(Language.STRING_KEYS.UT2FLT));
			}
			else if(internalData.scheduleType == FSObjects.Flights.SCHEDULE_TYPE.UT2) {
				_flightContextMenu.MenuItems[_followIndex].Enabled = false;
				_flightContextMenu.MenuItems[_followIndex].Text = string.Format("Follow AI: UT2 Aircraft");
			}
			else {
				if(_selectedObjectID == 1) {
					_flightContextMenu.MenuItems[_followIndex].Enabled = false;
					_flightContextMenu.MenuItems[_followIndex].Text = Language.GetNLSText(Language.STRING_KEYS.CM_FOLLOW_AI);
				}
				else if(_crashDetectionEnabled) {
					_flightContextMenu.MenuItems[_followIndex].Enabled = false;
					_flightContextMenu.MenuItems[_followIndex].Text = string.Format("{0}: {1}", Language.GetNLSText(Language.STRING_KEYS.CM_FOLLOW_AI), Language.GetNLSText(Language.STRING_KEYS.CM_CRASH_DETECTION_ENABLED));
				}
				else if(_rtbMode == RETURN_TO_BASE.FROM_SHADOW_AI || _rtbMode == RETURN_TO_BASE.FROM_CHASE_AI) {
					_flightContextMenu.MenuItems[_followIndex].Enabled = false;
					_flightContextMenu.MenuItems[_followIndex].Text = string.Format("{0}: {1}", Language.GetNLSText(Language.STRING_KEYS.CM_FOLLOW_AI), Language.GetNLSText(Language.STRING_KEYS.RTBACTIVE));
				}
				else if(_userAircraft.fsState.onGround == 0 && _rtbMode != RETURN_TO_BASE.FROM_FOLLOW_AI) {
					_flightContextMenu.MenuItems[_followIndex].Enabled = false;
					_flightContextMenu.MenuItems[_followIndex].Text = string.Format("{0}: {1}", Language.GetNLSText(Language.STRING_KEYS.CM_FOLLOW_AI), Language.GetNLSText(Language.STRING_KEYS.AIRCRAFT_AIRBORN));
				}
				else {
					_flightContextMenu.MenuItems[_followIndex].Enabled = true;
					_flightContextMenu.MenuItems[_followIndex].Text = Language.GetNLSText(Language.STRING_KEYS.CM_FOLLOW_AI);
				}
			}
		}


		/// <summary>
		/// Return to cockpit is disabled only while return-to-base is running from follow mode;
		/// every other mode, including NOT_ACTIVE, enables it.
		/// </summary>
		private void ConfigureReturnToCockpitMenu() {
			if(_rtbMode == RETURN_TO_BASE.FROM_FOLLOW_AI) {
				_flightContextMenu.MenuItems[_returnToCockpitIndex].Enabled = false;
				_flightContextMenu.MenuItems[_returnToCockpitIndex].Text = Language.GetNLSText(Language.STRING_KEYS.RETURN_TO_COCKPIT_CMD_DISABLED);
			}
			else {
				_flightContextMenu.MenuItems[_returnToCockpitIndex].Enabled = true;
				_flightContextMenu.MenuItems[_returnToCockpitIndex].Text = Language.GetNLSText(Language.STRING_KEYS.RETURN_TO_COCKPIT_COMMAND);
			}
		}


		/// <summary>
		/// The lock and radio-off items depend only on board state, not on the selected id, so they
		/// are set before the early returns below.
		/// </summary>
		private void ConfigureListenAiMenu(uint fsObjectId) {
			if(_listenObjectID != 0) {
				_flightContextMenu.MenuItems[_lockCom1Index].Enabled = true;
			}
			else {
				_flightContextMenu.MenuItems[_lockCom1Index].Enabled = false;
			}

			if(_userAircraft.Com1Backup != null) {
				_flightContextMenu.MenuItems[_aiRadioOffIndex].Enabled = true;
			}
			else {
				_flightContextMenu.MenuItems[_aiRadioOffIndex].Enabled = false;
			}

			// Ids from 3000000000 to 3999999999 and ids from 4000000000 up both get the same
			// "can't listen" text. The id 1 check comes after them, so each range has its own
			// message.
			if(fsObjectId >= 3000000000 && fsObjectId <= 3999999999) {
				_flightContextMenu.MenuItems[_listenToAIIndex].Enabled = false;
				_flightContextMenu.MenuItems[_listenToAIIndex].Text = Language.GetNLSText(Language.STRING_KEYS.UT2_CANT_LISTEN);
				return;
			}

			if(fsObjectId >= 4000000000) {
				_flightContextMenu.MenuItems[_listenToAIIndex].Enabled = false;
				_flightContextMenu.MenuItems[_listenToAIIndex].Text = Language.GetNLSText(Language.STRING_KEYS.UT2_CANT_LISTEN);
				return;
			}

			if(fsObjectId == 1) {
				_flightContextMenu.MenuItems[_listenToAIIndex].Enabled = false;
				_flightContextMenu.MenuItems[_listenToAIIndex].Text = Language.GetNLSText(Language.STRING_KEYS.LISTEN_AI_USER_AIRCRAFT);
				return;
			}

			_flightContextMenu.MenuItems[_listenToAIIndex].Enabled = true;
			_flightContextMenu.MenuItems[_listenToAIIndex].Text = Language.GetNLSText(Language.STRING_KEYS.LISTEN_AI);
		}


		/// <summary>
		/// internalData is not read; only the id range and the user aircraft id decide the state.
		/// </summary>
		private void ConfigureViewAiMenu(uint fsObjectId, FSObjects.Flights.InternalData internalData) {
			if(fsObjectId >= 3000000000 && fsObjectId <= 3999999999) {
				_flightContextMenu.MenuItems[_viewAIIndex].Enabled = false;
				_flightContextMenu.MenuItems[_viewAIIndex].Text = string.Format("{0}: {1}", Language.GetNLSText(Language.STRING_KEYS.VIEW_AIRCRAFT_COMMAND), Language.GetNLSText(Language.STRING_KEYS.UT2FLT));
				return;
			}

			if(fsObjectId == 1) {
				_flightContextMenu.MenuItems[_viewAIIndex].Enabled = false;
				_flightContextMenu.MenuItems[_viewAIIndex].Text = Language.GetNLSText(Language.STRING_KEYS.VIEW_AIRCRAFT_COMMAND);
				return;
			}

			_flightContextMenu.MenuItems[_viewAIIndex].Enabled = true;
			_flightContextMenu.MenuItems[_viewAIIndex].Text = Language.GetNLSText(Language.STRING_KEYS.VIEW_AIRCRAFT_COMMAND);
		}


		/// <summary>
		/// For AI ids the item is always enabled, and its text flips on internalData.slewActive: an
		/// aircraft already slewing is offered "off", otherwise "on".
		/// </summary>
		private void ConfigureToggleSlewMenu(uint fsObjectId, FSObjects.Flights.InternalData internalData) {
			//slew mode on/off
			if(fsObjectId >= 3000000000 && fsObjectId <= 3999999999) {
				_flightContextMenu.MenuItems[_slewAIIndex].Enabled = false;
				_flightContextMenu.MenuItems[_slewAIIndex].Text = string.Format("{0}: {1}", Language.GetNLSText(Language.STRING_KEYS.TOGGLE_SLEW_ON_CONTEXT_MENU), Language.GetNLSText(Language.STRING_KEYS.UT2FLT));
			}
			else if(fsObjectId == 1) {
				_flightContextMenu.MenuItems[_slewAIIndex].Enabled = false;
				_flightContextMenu.MenuItems[_slewAIIndex].Text = Language.GetNLSText(Language.STRING_KEYS.USER_AIRCRAFT);
			}
			else {
				_flightContextMenu.MenuItems[_slewAIIndex].Enabled = true;
				if(internalData.slewActive) {
					_flightContextMenu.MenuItems[_slewAIIndex].Text = Language.GetNLSText(Language.STRING_KEYS.TOGGLE_SLEW_OFF_CONTEXT_MENU);
				}
				else {
					_flightContextMenu.MenuItems[_slewAIIndex].Text = Language.GetNLSText(Language.STRING_KEYS.TOGGLE_SLEW_ON_CONTEXT_MENU);
				}
			}
		}


		/// <summary>
		/// This mirrors DeleteAI: deleting while paused is allowed only through the server path,
		/// because the other path has to resume the simulator.
		/// </summary>
		private void ConfigureDeleteAiMenu() {
			if(_selectedObjectID == 1) {
				_flightContextMenu.MenuItems[_deleteAIIndex].Enabled = false;
				_flightContextMenu.MenuItems[_deleteAIIndex].Text = Language.GetNLSText(Language.STRING_KEYS.DELETE_AIRCRAFT_CONTEXT_MENU);
			}
			else {
				if(_simState.isPaused() == false || (_STBServerDeleteAIAvailable && _liveSettings.useSTBServerForDeleteAI)) {
					_flightContextMenu.MenuItems[_deleteAIIndex].Enabled = true;
					_flightContextMenu.MenuItems[_deleteAIIndex].Text = Language.GetNLSText(Language.STRING_KEYS.DELETE_AIRCRAFT_CONTEXT_MENU);
				}
				else {
					//disable the delete menu; can't delete an aircraft while the sim. is paused
					_flightContextMenu.MenuItems[_deleteAIIndex].Enabled = false;
					// The simulator name is passed as the replacement string for the localized
					// disabled text.
					string[] replacementStrings = new string[] { FlightSimulator.GetSimulatorName() };
					_flightContextMenu.MenuItems[_deleteAIIndex].Text = Language.GetNLSText(Language.STRING_KEYS.DELETE_AIRCRAFT_CMD_DISABLED, replacementStrings);
				}
			}
		}


		/// <summary>
		/// Departure lists always disable the item. For other lists, ids below 2 or above
		/// 2999999999 are disabled with the UT2 text, and an aircraft is enabled only when its
		/// schedule type is BGL.
		/// </summary>
		private void ConfigureMoveToArrivalStandMenu(FlightView flights, uint fsObjectId, FSObjects.Flights.InternalData intData) {
			if(flights.listType == VIEW_CONTEXT.DEPARTURES) {
				_flightContextMenu.MenuItems[_moveToStandIndex].Enabled = false;
				_flightContextMenu.MenuItems[_moveToStandIndex].Text = Language.GetNLSText(Language.STRING_KEYS.MOVE_TO_ARRIVAL_STAND);
			}
			else {
				//move to arrival stand
				if(fsObjectId < 2 || fsObjectId > 2999999999) {
					_flightContextMenu.MenuItems[_moveToStandIndex].Enabled = false;
					_flightContextMenu.MenuItems[_moveToStandIndex].Text = string.Format("{0}: {1}", Language.GetNLSText(Language.STRING_KEYS.MOVE_TO_ARRIVAL_STAND), Language.GetNLSText(Language.STRING_KEYS.UT2FLT));
				}
				else if(fsObjectId == 1) {
					_flightContextMenu.MenuItems[_moveToStandIndex].Enabled = false;
					_flightContextMenu.MenuItems[_moveToStandIndex].Text = Language.GetNLSText(Language.STRING_KEYS.MOVE_TO_ARRIVAL_STAND);
				}
				else if(intData.scheduleType != FSObjects.Flights.SCHEDULE_TYPE.BGL) {
					_flightContextMenu.MenuItems[_moveToStandIndex].Enabled = false;
					_flightContextMenu.MenuItems[_moveToStandIndex].Text = string.Format("{0}: {1}", Language.GetNLSText(Language.STRING_KEYS.MOVE_TO_ARRIVAL_STAND), Language.GetNLSText(Language.STRING_KEYS.ONLY_FLIGHT_PLAN));
				}
				else {
					_flightContextMenu.MenuItems[_moveToStandIndex].Enabled = true;
					_flightContextMenu.MenuItems[_moveToStandIndex].Text = Language.GetNLSText(Language.STRING_KEYS.MOVE_TO_ARRIVAL_STAND);
				}
			}
		}


		/// <summary>
		/// The labels here are fixed English strings, not localized ones. The item needs a FLYING
		/// run state and a selected id from 3000000000 to 3999999999; any other non-user id shows
		/// the "AI Active" text.
		/// </summary>
		private void ConfigureApproachNowMenu(FlightView flights) {
			if(flights.listType == VIEW_CONTEXT.DEPARTURES) {
				_flightContextMenu.MenuItems[_arriveNowIndex].Enabled = false;
				_flightContextMenu.MenuItems[_arriveNowIndex].Text = "Approach Now";
			}
			else {
				//approach now; only valid while flying
				if(_simRunState != StbSimConnect.SIMULATOR_RUN_STATE.FLYING) {
					_flightContextMenu.MenuItems[_arriveNowIndex].Enabled = false;
					_flightContextMenu.MenuItems[_arriveNowIndex].Text = "Approach Now";
				}
				else if(_selectedObjectID == 1) {
					_flightContextMenu.MenuItems[_arriveNowIndex].Enabled = false;
					_flightContextMenu.MenuItems[_arriveNowIndex].Text = "Approach Now: User Aircraft";
				}
				else if(_selectedObjectID < 3000000000 || _selectedObjectID > 3999999999) {
					_flightContextMenu.MenuItems[_arriveNowIndex].Enabled = false;
					_flightContextMenu.MenuItems[_arriveNowIndex].Text = "Approach Now: AI Active";
				}
				else {
					_flightContextMenu.MenuItems[_arriveNowIndex].Enabled = true;
					_flightContextMenu.MenuItems[_arriveNowIndex].Text = "Approach Now";
				}
			}

		}


		/// <summary>
		/// Arrival lists, a run state other than FLYING and the user aircraft all disable the item.
		/// An aircraft must also be in the "sleep" or "Scheduled" state, matched with
		/// case-sensitive Equals, and must have a non-empty destination in column 17.
		/// </summary>
		private void ConfigureDepartNowMenu(FlightView flights, uint fsObjectId, DataRow theFlight, FSObjects.Flights.InternalData internalData) {
			if(flights.listType == VIEW_CONTEXT.ARRIVALS) {
				_flightContextMenu.MenuItems[_departNowIndex].Enabled = false;
				_flightContextMenu.MenuItems[_departNowIndex].Text = Language.GetNLSText(Language.STRING_KEYS.RESET_TO_BEGIN);
			}
			else {
				if(_simRunState != StbSimConnect.SIMULATOR_RUN_STATE.FLYING) {
					_flightContextMenu.MenuItems[_departNowIndex].Enabled = false;
					_flightContextMenu.MenuItems[_departNowIndex].Text = Language.GetNLSText(Language.STRING_KEYS.RESET_TO_BEGIN);
				}
				else if(_selectedObjectID == 1) {
					_flightContextMenu.MenuItems[_departNowIndex].Enabled = false;
					_flightContextMenu.MenuItems[_departNowIndex].Text = Language.GetNLSText(Language.STRING_KEYS.RESET_TO_BEGIN);
				}
				else if(internalData.fsState.Equals("sleep") == false && internalData.fsState.Equals("Scheduled") == false) {
					_flightContextMenu.MenuItems[_departNowIndex].Enabled = false;
					_flightContextMenu.MenuItems[_departNowIndex].Text = string.Format("{0}: {1}", Language.GetNLSText(Language.STRING_KEYS.RESET_TO_BEGIN), Language.GetNLSText(Language.STRING_KEYS.CM_AI_ACTIVE));
				}
				else if(theFlight[17] == System.DBNull.Value) {
					_flightContextMenu.MenuItems[_departNowIndex].Enabled = false;
					_flightContextMenu.MenuItems[_departNowIndex].Text = string.Format("Depart Now: No destination");
				}
				else {
					string destination = (string)theFlight[17];
					if(string.IsNullOrEmpty(destination)) {
						_flightContextMenu.MenuItems[_departNowIndex].Enabled = false;
						_flightContextMenu.MenuItems[_departNowIndex].Text = string.Format("Depart Now: No destination");
					}
					else {
						if(fsObjectId >= 3000000000 && fsObjectId <= 3999999999) {
							//Only allow AI's that are close to start a departure, otherwise there is likely
							//to be problems and the service will need to be turned off.
							string origin = (string)theFlight[18];

							// Column 18 holds the origin code used for the airport cache lookup,
							// and the distance is measured from that airport to the user
							// aircraft's position.
							FSObjects.Airport originAirport = _cacheManager.airports.Get(origin, false);
							double distance = originAirport.GetDistance(_userAircraft.vector.latitude, _userAircraft.vector.longitude);

							// Beyond 60 the item is disabled and shows the distance truncated by
							// the uint cast, so 73.8 shows "73nm". The early return skips the
							// enabling lines below.
							if(distance > 60) {
								_flightContextMenu.MenuItems[_departNowIndex].Enabled = false;
								_flightContextMenu.MenuItems[_departNowIndex].Text = string.Format("Depart Now: Too far away ({0}nm)", (uint)distance);
								return;
							}
						}
						_flightContextMenu.MenuItems[_departNowIndex].Enabled = true;
						_flightContextMenu.MenuItems[_departNowIndex].Text = Language.GetNLSText(Language.STRING_KEYS.RESET_TO_BEGIN);
					}
				}
			}
		}


		/// <summary>
		/// When shadowing is unsupported or no index was assigned (0), the method returns without
		/// touching the menu, so the item keeps whatever state it already had.
		/// </summary>
		private void ConfigureShadowAIMenu(uint fsObjectId, FSObjects.Flights.InternalData internalData) {
			if(_isShadowAiSupported == false || _shadowAIIndex == 0) {
				return;
			}

			if(fsObjectId >= 3000000000 && fsObjectId <= 3999999999) {
				_flightContextMenu.MenuItems[_shadowAIIndex].Enabled = false;
				_flightContextMenu.MenuItems[_shadowAIIndex].Text = _flightContextMenu.MenuItems[_shadowAIIndex].Text = string.Format("{0}: {1}", Language.GetNLSText(Language.STRING_KEYS.CM_SHADOW_AI), Language.GetNLSText(Language.STRING_KEYS.UT2FLT));
			}
			else if(internalData.scheduleType == FSObjects.Flights.SCHEDULE_TYPE.UT2) {
				_flightContextMenu.MenuItems[_shadowAIIndex].Enabled = false;
				_flightContextMenu.MenuItems[_shadowAIIndex].Text = string.Format("Chase AI: UT2 Aircraft");
			}
			else {
				// After the id range and UT2 checks, the order is user aircraft, server offline,
				// crash detection, follow or chase return-to-base, then airborne. An airborne user
				// aircraft is allowed only while return-to-base from shadow mode is active.
				if(_selectedObjectID == 1) {
					_flightContextMenu.MenuItems[_shadowAIIndex].Enabled = false;
					_flightContextMenu.MenuItems[_shadowAIIndex].Text = Language.GetNLSText(Language.STRING_KEYS.CM_SHADOW_AI);
				}
				else if(_STBServerOnline == false) {
					_flightContextMenu.MenuItems[_shadowAIIndex].Enabled = false;
					_flightContextMenu.MenuItems[_shadowAIIndex].Text = Language.GetNLSText(Language.STRING_KEYS.CM_SHADOW_AI);
				}
				else if(_crashDetectionEnabled) {
					_flightContextMenu.MenuItems[_shadowAIIndex].Enabled = false;
					_flightContextMenu.MenuItems[_shadowAIIndex].Text = string.Format("{0}: {1}", Language.GetNLSText(Language.STRING_KEYS.CM_SHADOW_AI), Language.GetNLSText(Language.STRING_KEYS.CM_CRASH_DETECTION_ENABLED));
				}
				else if(_rtbMode == RETURN_TO_BASE.FROM_FOLLOW_AI || _rtbMode == RETURN_TO_BASE.FROM_CHASE_AI) {
					_flightContextMenu.MenuItems[_shadowAIIndex].Enabled = false;
					_flightContextMenu.MenuItems[_shadowAIIndex].Text = string.Format("{0}: {1}", Language.GetNLSText(Language.STRING_KEYS.CM_SHADOW_AI), Language.GetNLSText(Language.STRING_KEYS.RTBACTIVE));
				}
				else if(_userAircraft.fsState.onGround == 0 && _rtbMode != RETURN_TO_BASE.FROM_SHADOW_AI) {
					_flightContextMenu.MenuItems[_shadowAIIndex].Enabled = false;
					_flightContextMenu.MenuItems[_shadowAIIndex].Text = string.Format("{0}: {1}", Language.GetNLSText(Language.STRING_KEYS.CM_SHADOW_AI), Language.GetNLSText(Language.STRING_KEYS.AIRCRAFT_AIRBORN));
				}
				else {
					_flightContextMenu.MenuItems[_shadowAIIndex].Enabled = true;
					_flightContextMenu.MenuItems[_shadowAIIndex].Text = Language.GetNLSText(Language.STRING_KEYS.CM_SHADOW_AI);
				}
			}
		}

		/// <summary>
		/// Negative row or column indexes, such as header clicks, leave every selection field
		/// unchanged, so the context menu works on the previous selection.
		/// </summary>
		private void SetSelectedValues(DataGridView dataGridView, DataGridView.HitTestInfo hit) {
			if(TraceLog.isActive) {
				TraceLog.Write("> SetSelectedValues");
			}

			if(hit.RowIndex < 0 || hit.ColumnIndex < 0) {
				//do nothing
				return;
			}

			//Set these here, so that the context-menu knows what it was invoked on:
			_selectedObjectID = (uint)dataGridView.Rows[hit.RowIndex].Cells[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID].Value;
			_selectedColumnIndex = hit.ColumnIndex;
			dataGridView.CurrentCell = dataGridView.Rows[hit.RowIndex].Cells[hit.ColumnIndex];

			//now, if the user has selected an AI aircraft, we need to see if its being replaced
			//by a UG or Multiplayer aircraft.
			if(_selectedObjectID >= 2999999999) {
				_replacementObjectID = FindReplacementAircraft(_selectedObjectID);
			}
			else {
				//set it to 0 to indicate there is no UG or multiplayer replacement for the AI
				_replacementObjectID = 0;
			}

			if(TraceLog.isActive) {
				TraceLog.Write(string.Format("< SetSelectedValues: Selected Flight #{0}#, Replacement Flight #{1}#", _selectedObjectID, _replacementObjectID));
			}
		}


		/// <summary>
		/// Rows.Find looks rows up by _aiDataTable's primary key and gives null when no row
		/// matches. Callers have to handle a null result.
		/// </summary>
		private DataRow GetFlightForSelectedRow() {
			// now with HostedFlights, which includes UC and multiplayer, it is possible to get the object id from
			// one table but to want to extract data from another (e.g. multiplayer), so here
			// we make a provision to find the row in the other table, if we get a valid id.
			DataRow theFlight = null;

			//this means that we're looking for the multiplayer table
			if(_selectedObjectID >= 4000000000 && _replacementObjectID != 0) {
				theFlight = _aiDataTable.Rows.Find(_replacementObjectID);
				if(theFlight != null) {
					return theFlight;
				}
			}

			theFlight = _aiDataTable.Rows.Find(_selectedObjectID);
			return theFlight;
		}
	}
}
