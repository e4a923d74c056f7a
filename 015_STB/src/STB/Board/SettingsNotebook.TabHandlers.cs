/*
 * Handles edits on the settings form's tabs. Each handler copies a choice into _settings or only
 * flags it, then sets _settings.unSavedValues and shows the unsaved-values marker through
 * SetUnSavedValuesVisibility. Edits that affect the simulator link also call SetFSReconnectState,
 * which only raises the held _reconnectState until a NO_ACTION call clears it. Most handlers do
 * nothing while _supressEvents is true, so control changes made then leave the flag alone.
 * CreateToolTips fills _settingsTips with localized or fixed text, and the departure column
 * handlers switch entries of _settings.depColProps in place.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using STB.Messages;
using STRING_KEYS = STB.Messages.Language.STRING_KEYS;

namespace STB.Board
{
	public sealed partial class SettingsNotebook : System.Windows.Forms.Form
	{
		/// <summary>
		/// Opens the shared colour dialogue with the current back colour already picked. Only on OK
		/// are the sample swatch, the setting and the unsaved flag updated, so Cancel leaves
		/// everything as it was. No reconnect state is raised, so this colour takes effect without
		/// reconnecting.
		/// </summary>
		private void ControlsBackColourButton_Click(object sender, System.EventArgs e)
		{
			aColourDialogue.Color = _settings.controlsBackColour;
			DialogResult r = aColourDialogue.ShowDialog (this);
			if (r.Equals (DialogResult.OK))
			{
				ControlsBackColourSample.BackColor = aColourDialogue.Color;
				_settings.controlsBackColour = aColourDialogue.Color;
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility (true);
			}
		}

		#region FS Connect tab support

		/// <summary>
		/// A new folder browser is built on each click and starts at the stored logo path. On OK
		/// the path is saved and copied into the text box; any other result changes nothing.
		/// </summary>
		private void UserLogoPathButton_Click(object sender, System.EventArgs e)
		{
			FolderBrowserDialog aFolderBrowserDialog = new FolderBrowserDialog();
			aFolderBrowserDialog.SelectedPath = _settings.userLogoPath;
			DialogResult r = aFolderBrowserDialog.ShowDialog (this);
			if (r.Equals (DialogResult.OK))
			{
				_settings.userLogoPath = aFolderBrowserDialog.SelectedPath;
				// Assigning Text raises the text box's TextChanged event when the text differs. If
				// UserLogosPathControl_TextChanged is wired to it and events are not suppressed,
				// it stores the same path again, trimmed, and raises the reconnect state a second
				// time. That repeat is harmless because SetFSReconnectState never lowers or resets
				// the state for RECONNECT_OPTIONAL.
				UserLogosPathControl.Text = _settings.userLogoPath;
				SetFSReconnectState (TB_ACTION_REQUIRED.RECONNECT_OPTIONAL);
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility (true);
			}
		}

		/// <summary>
		/// Typed paths are stored trimmed, so "  logos  " is kept as "logos", while the text box
		/// keeps whatever was typed.
		/// </summary>
		private void UserLogosPathControl_TextChanged(object sender, System.EventArgs e)
		{
			if (!_supressEvents)
			{
				_settings.userLogoPath = UserLogosPathControl.Text.Trim();
				SetFSReconnectState (TB_ACTION_REQUIRED.RECONNECT_OPTIONAL);
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility (true);
			}
		}

		/// <summary>
		/// Shows or hides the restart icon and its label together, so the two never disagree.
		/// </summary>
		private void SetRestartFSState (bool restartFS)
		{
			RestartFSIcon.Visible = restartFS;
			RestartFSLabel.Visible = restartFS;
		}

		/// <summary>
		/// Keeps the strongest pending action across many edits. NO_ACTION is the only way to lower
		/// it: it hides every reconnect marker and resets the state. Any other value wins only when
		/// its integer value is greater than the held one; an equal or smaller request returns at
		/// once and leaves the current text in place.
		/// </summary>
		public void SetFSReconnectState (TB_ACTION_REQUIRED newState)
		{
			if (newState.Equals (TB_ACTION_REQUIRED.NO_ACTION))
			{
				SetFSReconnectVisibility (false);
				_reconnectState = TB_ACTION_REQUIRED.NO_ACTION;
				// don't reduce state requirement (e.g may already be restart).
			}
			else
			{
				// Compares enum members by their underlying integers, so the numeric order of
				// TB_ACTION_REQUIRED sets which request outranks which. For example, a second
				// RECONNECT_OPTIONAL after the first finds equal values and does nothing. A value
				// that passes but has no case below updates _reconnectState without changing the
				// markers.
				if ((int) newState > (int) _reconnectState)
				{
					_reconnectState = newState;
					switch (newState)
					{
						case TB_ACTION_REQUIRED.RECONNECT_OPTIONAL:
						{
							// The simulator name fills the placeholder in the localized reconnect
							// message.
							string[] vars = {STB.Simulator.FlightSimulator.GetSimulatorName()};
							SetFSReconnectVisibility (true);
							SetFSReconnectText (STRING_KEYS.RECONNECT_OPTIONAL, vars);
							break;
						}

						case TB_ACTION_REQUIRED.RECONNECT_MANDATORY:
						{
							string[] vars = {STB.Simulator.FlightSimulator.GetSimulatorName()};
							SetFSReconnectVisibility (true);
							SetFSReconnectText (STRING_KEYS.RECONNECT_MANDATORY, vars);
							break;
						}

						case TB_ACTION_REQUIRED.RESTART_TB:
						{
							// A restart message names this application rather than the simulator.
							string[] vars = {Application.ProductName};
							SetFSReconnectVisibility (true);
							SetFSReconnectText (STRING_KEYS.RESTART_REQUIRED, vars);
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Sets the same visibility on all nine unsaved-value label and logo pairs, numbered 1, 2,
		/// 4 to 9 and 20. A control added with a new number must also be added here, or its marker
		/// will never show.
		/// </summary>
		private void SetUnSavedValuesVisibility (bool visible)
		{
			UnsavedValuesLabel1.Visible = visible;
			UnsavedValuesLabel2.Visible = visible;
			UnsavedValuesLabel4.Visible = visible;
			UnsavedValuesLabel5.Visible = visible;
			UnsavedValuesLabel6.Visible = visible;
			UnsavedValuesLabel7.Visible = visible;
			UnsavedValuesLabel8.Visible = visible;
			UnsavedValuesLabel9.Visible = visible;
			UnsavedValuesLabel20.Visible = visible;

			UnsavedValuesLogo1.Visible = visible;
			UnsavedValuesLogo2.Visible = visible;
			UnsavedValuesLogo4.Visible = visible;
			UnsavedValuesLogo5.Visible = visible;
			UnsavedValuesLogo6.Visible = visible;
			UnsavedValuesLogo7.Visible = visible;
			UnsavedValuesLogo8.Visible = visible;
			UnsavedValuesLogo9.Visible = visible;
			UnsavedValuesLogo20.Visible = visible;
		}

		/// <summary>
		/// Works like SetUnSavedValuesVisibility, but for the reconnect markers, with the same nine
		/// numbers.
		/// </summary>
		private void SetFSReconnectVisibility (bool visible)
		{
			ReconnectStateLabel1.Visible = visible;
			ReconnectStateLabel2.Visible = visible;
			ReconnectStateLabel4.Visible = visible;
			ReconnectStateLabel5.Visible = visible;
			ReconnectStateLabel6.Visible = visible;
			ReconnectStateLabel7.Visible = visible;
			ReconnectStateLabel8.Visible = visible;
			ReconnectStateLabel9.Visible = visible;
			ReconnectStateLabel20.Visible = visible;

			ReconnectStateLogo1.Visible = visible;
			ReconnectStateLogo2.Visible = visible;
			ReconnectStateLogo4.Visible = visible;
			ReconnectStateLogo5.Visible = visible;
			ReconnectStateLogo6.Visible = visible;
			ReconnectStateLogo7.Visible = visible;
			ReconnectStateLogo8.Visible = visible;
			ReconnectStateLogo9.Visible = visible;
			ReconnectStateLogo20.Visible = visible;
		}

		/// <summary>
		/// A null vars array selects the GetNLSText overload without substitution values; otherwise
		/// the values are passed on for the message placeholders. The one resulting string is then
		/// copied to each listed reconnect label.
		/// </summary>
		private void SetFSReconnectText (Language.STRING_KEYS key, string[] vars)
		{
			string text;
			if (vars == null)
				text = Language.GetNLSText (key);
			else
				text = Language.GetNLSText (key,vars);

			ReconnectStateLabel1.Text = text;
			ReconnectStateLabel2.Text = text;
			ReconnectStateLabel4.Text = text;
			ReconnectStateLabel5.Text = text;
			ReconnectStateLabel6.Text = text;
			ReconnectStateLabel7.Text = text;
			ReconnectStateLabel8.Text = text;
			ReconnectStateLabel9.Text = text;

		}

		#endregion

		#region Arrivals tab

		/// <summary>
		/// Changing the arrival schedule offset needs a reconnect, so it asks for
		/// RECONNECT_MANDATORY, which can outrank an earlier optional request.
		/// </summary>
		private void ArrivalScheduleOffsetControl_TextChanged(object sender, System.EventArgs e)
		{
			if (!_supressEvents)
			{
				SetFSReconnectState (TB_ACTION_REQUIRED.RECONNECT_MANDATORY);
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility (true);
			}
		}

		/// <summary>
		/// Only the unsaved flag and its markers change here. No reconnect is requested.
		/// </summary>
		private void BaggageReclaimPeriodControl_TextChanged(object sender, System.EventArgs e)
		{
			if (!_supressEvents)
			{
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility (true);
			}
		}
		#endregion

		#region Departures tab

		/// <summary>
		/// The preboard period asks for an optional reconnect, which never lowers a stronger
		/// request already held.
		/// </summary>
		private void PreboardPeriodControl_TextChanged(object sender, System.EventArgs e)
		{
			if (!_supressEvents)
			{
				SetFSReconnectState (TB_ACTION_REQUIRED.RECONNECT_OPTIONAL);
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility (true);
			}
		}

		/// <summary>
		/// The boarding period is treated the same as the preboard period: optional reconnect plus
		/// unsaved flag.
		/// </summary>
		private void BoardingPeriodControl_TextChanged(object sender, System.EventArgs e)
		{
			if (!_supressEvents)
			{
				SetFSReconnectState (TB_ACTION_REQUIRED.RECONNECT_OPTIONAL);
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility (true);
			}
		}

		/// <summary>
		/// Marks unsaved values only. The delayed departure period does not touch the reconnect
		/// state.
		/// </summary>
		private void DelayedDeparturePeriodControl_TextChanged(object sender, System.EventArgs e)
		{
			if (!_supressEvents)
			{
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility (true);
			}
		}
		/// <summary>
		/// Marks unsaved values only, guarded by _supressEvents like the other departure handlers.
		/// </summary>
		private void RemainsInViewPeriodControl_TextChanged(object sender, EventArgs e)
		{
			if (!_supressEvents)
			{
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility (true);
			}
		}
		#endregion

		#region Terminated Tab
		/// <summary>
		/// Terminated-arrival period changes only mark unsaved values.
		/// </summary>
		private void TerminatedArrivalPeriodControl_TextChanged(object sender, System.EventArgs e)
		{
			if (!_supressEvents)
			{
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility (true);
			}
		}
		/// <summary>
		/// Terminated-departure period changes only mark unsaved values.
		/// </summary>
		private void TerminatedDeparturePeriodControl_TextChanged(object sender, System.EventArgs e)
		{
			if (!_supressEvents)
			{
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility (true);
			}
		}

		#endregion

		#region Colours tab

		/// <summary>
		/// The airline logo width asks for a mandatory reconnect.
		/// </summary>
		private void AirlineLogoWidthControl_TextChanged(object sender, System.EventArgs e)
		{
			if (!_supressEvents)
			{
				SetFSReconnectState (TB_ACTION_REQUIRED.RECONNECT_MANDATORY);
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility (true);
			}
		}

		/// <summary>
		/// The logo height matches the width handler, so changing either dimension requires a
		/// reconnect.
		/// </summary>
		private void AirlineLogoHeightControl_TextChanged(object sender, System.EventArgs e)
		{
			if (!_supressEvents)
			{
				SetFSReconnectState (TB_ACTION_REQUIRED.RECONNECT_MANDATORY);
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility (true);
			}
		}


		#endregion

		#region Keystrokes tab

		/// <summary>
		/// The four keystroke handlers behave the same way: when events are not suppressed, they
		/// set the unsaved flag and show the markers, with no reconnect request.
		/// </summary>
		private void FSPreviousKeyControl_TextChanged(object sender, System.EventArgs e)
		{
			if (!_supressEvents)
			{
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility (true);
			}
		}

		/// <summary>
		/// Same as the previous-key handler, for the next-key control.
		/// </summary>
		private void FSNextKeyControl_TextChanged(object sender, System.EventArgs e)
		{
			if (!_supressEvents)
			{
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility (true);
			}
		}

		/// <summary>
		/// Same as the previous-key handler, for the arrivals key.
		/// </summary>
		private void FSArrivalsKeyControl_TextChanged(object sender, System.EventArgs e)
		{
			if (!_supressEvents)
			{
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility (true);
			}
		}

		/// <summary>
		/// Same as the previous-key handler, for the departures key.
		/// </summary>
		private void FSDeparturesKeyControl_TextChanged(object sender, System.EventArgs e)
		{
			if (!_supressEvents)
			{
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility (true);
			}
		}

		#endregion

		#region Airport Mvt Thresh tab

		/// <summary>
		/// Marks unsaved values when the airport movement threshold text changes, unless events are
		/// suppressed.
		/// </summary>
		private void AirportMovementThresholdControl_TextChanged(object sender, System.EventArgs e)
		{
			if (!_supressEvents)
			{
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility (true);
			}
		}



		#endregion

		#region Font tab

		/// <summary>
		/// The three font handlers have no _supressEvents check, so any text change, including one
		/// made while events are suppressed, marks values unsaved.
		/// </summary>
		private void BoardHeadingFontControl_TextChanged(object sender, System.EventArgs e)
		{
			_settings.unSavedValues = true;
			SetUnSavedValuesVisibility (true);
		}

		/// <summary>
		/// Same unguarded behaviour as the board heading font handler.
		/// </summary>
		private void ColumnHeadingFontControl_TextChanged(object sender, System.EventArgs e)
		{
			_settings.unSavedValues = true;
			SetUnSavedValuesVisibility (true);
		}

		/// <summary>
		/// Same unguarded behaviour as the board heading font handler.
		/// </summary>
		private void RowTextFontControl_TextChanged(object sender, System.EventArgs e)
		{
			_settings.unSavedValues = true;
			SetUnSavedValuesVisibility (true);
		}

		#endregion

		#region External Camera tab

		/// <summary>
		/// The three camera offset handlers only mark unsaved values while events are not
		/// suppressed.
		/// </summary>
		private void LatitudeOffsetControl_TextChanged(object sender, System.EventArgs e)
		{
			if (!_supressEvents)
			{
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility (true);
			}
		}



		/// <summary>
		/// Same as the latitude offset handler.
		/// </summary>
		private void LongitudeOffsetControl_TextChanged(object sender, System.EventArgs e)
		{
			if (!_supressEvents)
			{
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility (true);
			}
		}

		/// <summary>
		/// Same as the latitude offset handler.
		/// </summary>
		private void AltitudeOffsetControl_TextChanged(object sender, System.EventArgs e)
		{
			if (!_supressEvents)
			{
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility (true);
			}
		}

		#endregion

		#region Tool Tips

		/// <summary>
		/// Attaches hover help to the settings controls. Most entries give a control and its label
		/// the same text, so hovering either one shows the same tip. Some texts come from
		/// Language.GetNLSText and follow the current language; others are fixed English strings.
		/// sims holds the simulator name for the one message that takes a placeholder.
		/// </summary>
		private void CreateToolTips()
		{
			string fs = Application.ProductName;
			string[] sims = {STB.Simulator.FlightSimulator.GetSimulatorName()};

			_settingsTips.SetToolTip (LoadSimConnectCfgButton, "Click to load the remote simulator computer name from the SimConnect configuration file.");

			#region Arrivals tab

			// The offset control and its label share one localized key, so their tips always
			// match.
			_settingsTips.SetToolTip (ArrivalScheduleOffsetControl, Language.GetNLSText (STRING_KEYS.ARRIVAL_SCHEDULE_OFFSET_CONTROL));
			_settingsTips.SetToolTip (ArrivalScheduleOffsetLabel, Language.GetNLSText (STRING_KEYS.ARRIVAL_SCHEDULE_OFFSET_CONTROL));


			_settingsTips.SetToolTip (BaggageReclaimPeriodControl, Language.GetNLSText(STRING_KEYS.BAGGAGE_RECLAIM_PERIOD_CONTROL));
			_settingsTips.SetToolTip (BaggageReclaimPeriodLabel, Language.GetNLSText(STRING_KEYS.BAGGAGE_RECLAIM_PERIOD_CONTROL));

			#endregion

			#region Departures tab
			_settingsTips.SetToolTip (RemoveDeparturesPeriodControl, Language.GetNLSText(STRING_KEYS.REMOVE_DEPARTURES_PERIOD_COONTROL));
			_settingsTips.SetToolTip (RemoveDeparturesPeriodLabel, Language.GetNLSText(STRING_KEYS.REMOVE_DEPARTURES_PERIOD_COONTROL));

			_settingsTips.SetToolTip (RemoveDelayedFlightControl, Language.GetNLSText(STRING_KEYS.REMOVE_DELAYED_DEPARTURE_CONTROL));
			_settingsTips.SetToolTip (RemoveDelayedFlightLabel, Language.GetNLSText(STRING_KEYS.REMOVE_DELAYED_DEPARTURE_CONTROL));

			// The three departure display mode buttons each get their own localized description.
			_settingsTips.SetToolTip (SummaryModeButton, Language.GetNLSText(STRING_KEYS.KSTR_DEPARTURES_SUMMARY));
			_settingsTips.SetToolTip (HistoricalModeButton, Language.GetNLSText(STRING_KEYS.KSTR_DEPARTURES_HISTORICAL));
			_settingsTips.SetToolTip (PredictionModeButton, Language.GetNLSText(STRING_KEYS.KSTR_DEPARTURES_PREDICTED));
			_settingsTips.SetToolTip (ExtendFinalCallCtrl, "The length of time before scheduled departure that a flight is listed as 'Final Call'.");
			_settingsTips.SetToolTip (ExtendFinalCallLabel, "The length of time before scheduled departure that a flight is listed as 'Final Call'.");


			#endregion

			#region Departures Tab

			_settingsTips.SetToolTip (HideDepartedDeparturesControl, Language.GetNLSText(STRING_KEYS.KSTR_REMOVE_DEPARTED));
			_settingsTips.SetToolTip (RemainsInViewPeriodControl, Language.GetNLSText(STRING_KEYS.REMAINS_IN_VIEW_PERIOD_CONTROL));

			#endregion

			#region Arrival terminated Tab

			_settingsTips.SetToolTip (TerminatedArrivalPeriodControl, Language.GetNLSText(STRING_KEYS.TERMINATED_ARRIVAL_PERIOD_CONTROL));
			_settingsTips.SetToolTip (TerminatedArrivalPeriodLabel, Language.GetNLSText(STRING_KEYS.TERMINATED_ARRIVAL_PERIOD_CONTROL));

			// This message is built once with the simulator name substituted, then used for both
			// the control and its label.
			string prompt;
			prompt = Language.GetNLSText (STRING_KEYS.KSTR_NIS_PERIOD, sims);
			_settingsTips.SetToolTip (NotInServicePeriodControl, prompt);
			_settingsTips.SetToolTip (NotInServicePeriodLabel, prompt);
			
			_settingsTips.SetToolTip (DelayClosedFlightControl, Language.GetNLSText(STRING_KEYS.KSTR_DELAY_CLOSED));
			_settingsTips.SetToolTip (DelayClosedFlightLabel, Language.GetNLSText(STRING_KEYS.KSTR_DELAY_CLOSED));

			#endregion

			#region Display tab

			// These Display tab tips are fixed English text and do not follow the language
			// setting.
			_settingsTips.SetToolTip (HideIncompleteFlightsControl, "Hides flights that have incomplete scheduling information.");
			_settingsTips.SetToolTip (hideNISAircraftControl, "Hides aircraft that are 'not in service' (do not have a schedule).");
			_settingsTips.SetToolTip (DistancePrecisionLabel, "Number of decimal places to use in distance calculation shown on the board.");
			_settingsTips.SetToolTip (DistancePrecisionControl, "Number of decimal places to use in distance calculation shown on the board.");

			_settingsTips.SetToolTip (hideDuplicatesControl, Language.GetNLSText(STRING_KEYS.HIDE_DUPLICATES));
			
			#endregion

			#region Colours tab

			_settingsTips.SetToolTip (SwitchOnShadowControl, Language.GetNLSText (STRING_KEYS.KSTR_SHADOW));

			#endregion

			#region FS connect

			// This tip carries its own warning text, so it is left untranslated along with the
			// other fixed strings.
			_settingsTips.SetToolTip (disposeSimConnect, "Cleans up the Simconnect interface after disconnecting from the simulator.  May cause errors in some situations.");

			#endregion

			#region External Camera tab

			// Chase-camera tips are localized. Distance, bearing and altitude each pair a control
			// with its label.
			_settingsTips.SetToolTip (ChaseInitialDistance, Language.GetNLSText(STRING_KEYS.CHASE_AI_INITIAL_DISTANCE_CONTROL));
			_settingsTips.SetToolTip (ChaseInitialDistanceLabel, Language.GetNLSText(STRING_KEYS.CHASE_AI_INITIAL_DISTANCE_CONTROL));

			_settingsTips.SetToolTip (ChaseInitialBearing, Language.GetNLSText(STRING_KEYS.CHASE_AI_INITIAL_BEARING_CONTROL));
			_settingsTips.SetToolTip (ChaseInitialBearingLabel, Language.GetNLSText(STRING_KEYS.CHASE_AI_INITIAL_BEARING_CONTROL));

			_settingsTips.SetToolTip (ChaseAltitudeOffsetControl, Language.GetNLSText(STRING_KEYS.ALTITUDE_OFFSET_CONTROL));
			_settingsTips.SetToolTip (ChaseAltitudeOffsetLabel, Language.GetNLSText(STRING_KEYS.ALTITUDE_OFFSET_CONTROL));
			_settingsTips.SetToolTip (FollowAIInitialDistanceLabel, Language.GetNLSText(STRING_KEYS.FOLLOW_AI_DISTANCE));
			_settingsTips.SetToolTip (FollowAIInitialDistanceControl, Language.GetNLSText(STRING_KEYS.FOLLOW_AI_DISTANCE));

			#endregion

			#region Jetway tab

			// Jetway tips are fixed English text describing the automated docking and final-call
			// triggers.
			_settingsTips.SetToolTip (AutoDock, "Activates automated jetway docking based on gate availability and the situation of the user's aircraft.  Not available for AES enabled airports.");
			_settingsTips.SetToolTip (FinalCallEventGroup, "The Aircraft System that helps determines when the user's flight is 'Final Call'");
			_settingsTips.SetToolTip (SeatBeltFinalCall, "The activation of the seat belt sign is used to signal 'Final Call' on the user flight (in association with other aircraft system states).");
			_settingsTips.SetToolTip (AvionicsFinalCall, "The activation of the avionics master switch is used to signal 'Final Call' on the user flight (in association with other aircraft system states).");

			#endregion

			#region Airport Mvt thresholds tab

			// The sample text and its label share the tip that explains its use in sizing the
			// airport control.
			_settingsTips.SetToolTip (AirportSampleLabel, "The text that will be used to automatically size the airport control.  This should be the longest airport name you typically see.");
			_settingsTips.SetToolTip (AirportSampleCtrl, "The text that will be used to automatically size the airport control.  This should be the longest airport name you typically see.");

			#endregion

			#region Departure AI

			// The stated 0-6 range appears only in this tip text; nothing in this method enforces
			// it.
			_settingsTips.SetToolTip (DepartureFlapsLabel, "The flaps handle setting (0-6) applied to departing AI aircraft, used when the aircraft is not defined in the Objects tab.");
			_settingsTips.SetToolTip (DepartureFlapsCtrl, "The flaps handle setting (0-6) applied to departing AI aircraft, used when the aircraft is not defined in the Objects tab.");

			#endregion
		}


		#endregion

		#region Minimum Separation tab

		/// <summary>
		/// The setting and the Enabled state of the four dependent controls are updated before the
		/// _supressEvents check. That keeps them in step with the checkbox even when it is set
		/// while events are suppressed, and only the unsaved flag depends on the guard.
		/// </summary>
		private void ApproachSeparationControl_CheckedChanged(object sender, System.EventArgs e)
		{
			_settings.enforceApproachSeparation = ApproachSeparationControl.Checked;
			MinimumSeparationControl.Enabled = _settings.enforceApproachSeparation;
			WarpDecisionPointControl.Enabled = _settings.enforceApproachSeparation;
			MinimumSeparationLabel.Enabled = _settings.enforceApproachSeparation;
			WarpDecisionPointLabel.Enabled = _settings.enforceApproachSeparation;

			if (!_supressEvents)
			{
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility (true);
			}
		}

		/// <summary>
		/// Marks unsaved values for the minimum separation distance, unless events are suppressed.
		/// </summary>
		private void MinimumSeparationControl_TextChanged(object sender, System.EventArgs e)
		{
			if (!_supressEvents)
			{
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility (true);
			}
		}

		/// <summary>
		/// Marks unsaved values for the warp decision point, unless events are suppressed.
		/// </summary>
		private void WarpDecisionPointControl_TextChanged(object sender, System.EventArgs e)
		{
			if (!_supressEvents)
			{
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility (true);
			}
		}
		#endregion

		/// <summary>
		/// Stores the checkbox at once and, with no _supressEvents check, marks values unsaved on
		/// every change, including changes made while events are suppressed.
		/// </summary>
		private void AirportRealityBubbleControl_CheckedChanged(object sender, EventArgs e)
		{
			_settings.listAirportsOutsideBubble = AirportRealityBubbleControl.Checked;

			_settings.unSavedValues = true;
			SetUnSavedValuesVisibility(true);
		}

		#region Departure column properties

		/// <summary>
		/// Column visibility is held in depColProps, indexed by the board's AI_DATA_TABLE_COLUMNS
		/// column, e.g. ARRIVAL_AIRPORT_DESCRIPTION for the airport-name column. The entry is changed in place
		/// through the cast reference, so no write-back to the collection is needed; this depends
		/// on AIColumnProperties being a reference type.
		/// </summary>
		private void ShowDepAirportNameCtrl_CheckedChanged(object sender, EventArgs e)
		{
			if (!_supressEvents)
			{
				// Checking isActive first means the trace string is only built when tracing is on.
				if (TraceLog.isActive)
					TraceLog.Write ("> ShowDepAirportNameCtrl_CheckedChanged()");
				// The enum member, cast to int, is the index into depColProps. The cast to
				// AIColumnProperties throws InvalidCastException if that entry holds another type.
				AIColumnProperties cap = (AIColumnProperties) _settings.depColProps [(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION];
				cap.visible = ShowDepAirportNameCtrl.Checked;
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility (true);
				if (TraceLog.isActive)
					TraceLog.Write ("< ShowDepAirportNameCtrl_CheckedChanged() Visible:" + cap.visible);
			}
		}

		private void ShowDepAirportCodesCtrl_CheckedChanged (object sender, EventArgs e)
		{
			if (!_supressEvents)
			{
				// Each column handler writes matching entry and exit trace lines; the exit line
				// records the visibility it just set.
				if (TraceLog.isActive)
					TraceLog.Write (">  ShowDepAirportCodesCtrl_CheckedChanged()");
				// The codes column is ARRIVAL_AIRPORT_ICAO, a different column from the airport-name
				// column, so the two can be shown independently.
				AIColumnProperties cap = (AIColumnProperties) _settings.depColProps [(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];
				cap.visible = ShowDepAirportCodesCtrl.Checked;
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility (true);
				if (TraceLog.isActive)
					TraceLog.Write ("< ShowDepAirportCodesCtrl_CheckedChanged() Visible:" + cap.visible);
			}
		}

		/// <summary>
		/// The flight-number checkbox maps to the TB_FLIGHT_NUMBER column entry.
		/// </summary>
		private void ShowDepFlightNumCtrl_CheckedChanged (object sender, EventArgs e)
		{
			if (!_supressEvents)
			{
				if (TraceLog.isActive)
					TraceLog.Write ("> ShowDepFlightNumCtrl_CheckedChanged()");
				AIColumnProperties cap = (AIColumnProperties) _settings.depColProps [(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER];
				cap.visible = ShowDepFlightNumCtrl.Checked;
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility (true);
				if (TraceLog.isActive)
					TraceLog.Write ("< ShowDepFlightNumCtrl_CheckedChanged() Visible:" + cap.visible);
			}
		}

		/// <summary>
		/// The flight-type checkbox maps to the NLS_FLIGHT_TYPE column entry.
		/// </summary>
		private void ShowDepFlightTypeCtrl_CheckedChanged (object sender, EventArgs e)
		{
			if (!_supressEvents)
			{
				if (TraceLog.isActive)
					TraceLog.Write ("> ShowDepFlightTypeCtrl_CheckedChanged()");
				AIColumnProperties cap = (AIColumnProperties) _settings.depColProps [(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.NLS_FLIGHT_TYPE];
				cap.visible = ShowDepFlightTypeCtrl.Checked;
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility (true);
				if (TraceLog.isActive)
					TraceLog.Write ("< ShowDepFlightTypeCtrl_CheckedChanged() Visible:" + cap.visible);
			}
		}

		/// <summary>
		/// The state-description checkbox maps to DEPARTURE_STATE_DESCRIPTION.
		/// </summary>
		private void ShowDepStateDescCtrl_CheckedChanged (object sender, EventArgs e)
		{
			if (!_supressEvents)
			{
				if (TraceLog.isActive)
					TraceLog.Write ("> ShowDepStateDescCtrl_CheckedChanged()");
				AIColumnProperties cap = (AIColumnProperties) _settings.depColProps [(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION];
				cap.visible = ShowDepStateDescCtrl.Checked;
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility (true);
				if (TraceLog.isActive)
					TraceLog.Write ("< ShowDepStateDescCtrl_CheckedChanged() Visible:" + cap.visible);
			}
		}
		/// <summary>
		/// The gate checkbox controls the DEPARTURE_PARKING column.
		/// </summary>
		private void ShowDepGateCtrl_CheckedChanged (object sender, EventArgs e)
		{
			if (!_supressEvents)
			{
				if (TraceLog.isActive)
					TraceLog.Write ("> ShowDepGateCtrl_CheckedChanged()");
				AIColumnProperties cap = (AIColumnProperties) _settings.depColProps [(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING];
				cap.visible = ShowDepGateCtrl.Checked;
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility (true);
				if (TraceLog.isActive)
					TraceLog.Write ("< ShowDepGateCtrl_CheckedChanged() Visible:" + cap.visible);
			}
		}

		/// <summary>
		/// The runway checkbox maps to DEPARTURE_RUNWAY.
		/// </summary>
		private void ShowDepRunwayCtrl_CheckedChanged (object sender, EventArgs e)
		{
			if (!_supressEvents)
			{
				if (TraceLog.isActive)
					TraceLog.Write ("> ShowDepRunwayCtrl_CheckedChanged()");
				AIColumnProperties cap = (AIColumnProperties) _settings.depColProps [(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY];
				cap.visible = ShowDepRunwayCtrl.Checked;
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility (true);
				if (TraceLog.isActive)
					TraceLog.Write ("< ShowDepRunwayCtrl_CheckedChanged() Visible:" + cap.visible);
			}
		}

		/// <summary>
		/// The distance checkbox maps to DEPARTURE_DISTANCE.
		/// </summary>
		private void ShowDepDistCtrl_CheckedChanged (object sender, EventArgs e)
		{
			if (!_supressEvents)
			{
				if (TraceLog.isActive)
					TraceLog.Write ("> ShowDepDistCtrl_CheckedChanged()");
				AIColumnProperties cap = (AIColumnProperties) _settings.depColProps [(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_DISTANCE];
				cap.visible = ShowDepDistCtrl.Checked;
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility (true);
				if (TraceLog.isActive)
					TraceLog.Write ("< ShowDepDistCtrl_CheckedChanged() Visible:" + cap.visible);
			}
		}

		/// <summary>
		/// The speed checkbox maps to the SPEED column entry.
		/// </summary>
		private void ShowDepSpeedCtrl_CheckedChanged (object sender, EventArgs e)
		{
			if (!_supressEvents)
			{
				if (TraceLog.isActive)
					TraceLog.Write ("> ShowDepSpeedCtrl_CheckedChanged()");
				AIColumnProperties cap = (AIColumnProperties) _settings.depColProps [(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.SPEED];
				cap.visible = ShowDepSpeedCtrl.Checked;
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility (true);
				if (TraceLog.isActive)
					TraceLog.Write ("< ShowDepSpeedCtrl_CheckedChanged() Visible:" + cap.visible);
			}
		}
		/// <summary>
		/// The altitude checkbox maps to the ALTITUDE column entry.
		/// </summary>
		private void ShowDepAltCtrl_CheckedChanged (object sender, EventArgs e)
		{
			if (!_supressEvents)
			{
				if (TraceLog.isActive)
					TraceLog.Write ("> ShowDepAltCtrl_CheckedChanged()");
				AIColumnProperties cap = (AIColumnProperties) _settings.depColProps [(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.ALTITUDE];
				cap.visible = ShowDepAltCtrl.Checked;
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility (true);
				if (TraceLog.isActive)
					TraceLog.Write ("< ShowDepAltCtrl_CheckedChanged() Visible:" + cap.visible);
			}
		}

		/// <summary>
		/// The heading checkbox maps to the HEADING column entry.
		/// </summary>
		private void ShowDepHeadingCtrl_CheckedChanged (object sender, EventArgs e)
		{
			if (!_supressEvents)
			{
				if (TraceLog.isActive)
					TraceLog.Write ("> ShowDepHeadingCtrl_CheckedChanged()");
				AIColumnProperties cap = (AIColumnProperties) _settings.depColProps [(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.HEADING];
				cap.visible = ShowDepHeadingCtrl.Checked;
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility (true);
				if (TraceLog.isActive)
					TraceLog.Write ("< ShowDepHeadingCtrl_CheckedChanged() Visible:" + cap.visible);
			}
		}

		/// <summary>
		/// The airline-name checkbox maps to PUBLIC_AIRLINE_NAME, separate from the call-sign
		/// column handled next.
		/// </summary>
		private void ShowDepAirlineNameCtrl_CheckedChanged(object sender, EventArgs e)
		{
			if (!_supressEvents)
			{
				if (TraceLog.isActive)
					TraceLog.Write ("> ShowDepAirlineNameCtrl_CheckedChanged()");
				AIColumnProperties cap = (AIColumnProperties) _settings.depColProps [(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME];
				cap.visible = ShowDepAirlineNameCtrl.Checked;
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility (true);
				if (TraceLog.isActive)
					TraceLog.Write ("< ShowDepAirlineNameCtrl_CheckedChanged() Visible:" + cap.visible);
			}
		}

		/// <summary>
		/// The call-sign checkbox maps to ATC_AIRLINE_NAME, so it can be shown or hidden
		/// independently of the public airline name.
		/// </summary>
		private void ShowDepCallSignCtrl_CheckedChanged (object sender, EventArgs e)
		{
			if (!_supressEvents)
			{
				if (TraceLog.isActive)
					TraceLog.Write ("> ShowDepCallSignCtrl_CheckedChanged()");
				AIColumnProperties cap = (AIColumnProperties) _settings.depColProps [(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME];
				cap.visible = ShowDepCallSignCtrl.Checked;
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility (true);
				if (TraceLog.isActive)
					TraceLog.Write ("< ShowDepCallSignCtrl_CheckedChanged() Visible:" + cap.visible);
			}
		}
		#endregion
	}
}
