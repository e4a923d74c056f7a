using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Threading;
using System.Net.Sockets;
using System.Diagnostics;
using Microsoft.Win32;

// enabling us to access classes/enums defined in other namespaces
// means we don't need to use their full names (e.g. Messages.MsgHandler instead of MsgHandler)
using STB.Utilities;
using STB.Messages;
using STB.Simulator;
using STB.Ut2Interface;

namespace STB.Board
{
	/// <summary>
	/// This is a base class for the main GUI menu tabs and the tabbed main page.
	/// No instance of this class gets created, only its subclasses.
	/// </summary>
	public abstract partial class TrafficBoard : Form
	{

        private void SetUt2DailyTimes(uint fsObjectId, ExternalSharing.PlaneInfo ut2FlightData, DataRow existingFlight, FSObjects.Flights.InternalData intData)
        {
            uint absoluteZuluStartTime = _simDayStartAbsZuluTime;
            uint scheduledDepartureTime;
            uint scheduledArrivalTime;
            uint flightTime;
            FSObjects.Flights.NORMALISED_FLIGHT_STATE fstate;
            // Today's zulu sim day in plan numbering. It is stepped back or forward below whenever
            // the flight is cast into yesterday or tomorrow, so the displayed day stays in step
            // with the absolute time.
            int newDayValue = FsTime.ConvertSimDayToPlanDay(_simTime.zuluSimDay);

            if (TraceLog.isActive)
            {
                TraceLog.Write( String.Format( "> SetUt2DailyTimes(): AI #{0}#, AbsoluteZuluDayMinutes:{1} Absolute Zulu Time at start of period:{2}",
                                                fsObjectId, _simAbsZuluWeekMinutes, absoluteZuluStartTime ) );
            }

            // get ut2 to tell us when it's going to happen, and not force the date of departure to be this week
            if (ut2FlightData.ArrTime > ut2FlightData.DepTime)
            {
                flightTime = (uint)(ut2FlightData.ArrTime - ut2FlightData.DepTime);
            }
            else
            {
                // Overnight flight in the daily schedule: wrap on one day. Example: DepTime 1380
                // and ArrTime 60 gives 1440 - 1380 + 60 = 120 minutes.
                flightTime = (uint)(FsTime.MINUTES_PER_DAY - ut2FlightData.DepTime + ut2FlightData.ArrTime);
            }
            // Determine the normalised state, if it's still initialising use the initial state.
            // this logic is important because outbounds/enroutes we have to roll back or forward an extra period
            fstate = FSObjects.Flights.NormaliseFlightState( intData.fsState );
            if ( fstate == FSObjects.Flights.NORMALISED_FLIGHT_STATE.UNKNOWN )
            {
                if ( TraceLog.isActive )
                {
                    TraceLog.Write( String.Format( "SetUt2DailyTimes(): AI #{0}# cannot determine HLS from state {1}.  " +
                                                    "Trying initial state {2}.", fsObjectId, 
                                                    intData.fsState, intData.initialFsState ) );
                }
                fstate = FSObjects.Flights.NormaliseFlightState( intData.initialFsState );
            }
            
            if ( TraceLog.isActive )
            {
                TraceLog.Write( String.Format( "SetUt2DailyTimes(): AI #{0}# has flight time {1}, high level state {2}", 
                                                fsObjectId, flightTime, fstate ) );
            }

            switch (fstate)
            {
                case FSObjects.Flights.NORMALISED_FLIGHT_STATE.INBOUND:
                    // Same rule as the weekly inbound case, but compared against the minute of
                    // today. The previous day's start is then used for both the absolute time and
                    // the plan day.
                    if (ut2FlightData.DepTime > _simAbsZuluDayMinutes)
                    {
                        absoluteZuluStartTime -= FsTime.SECONDS_PER_DAY;
                        newDayValue = FsTime.DecrementDay(newDayValue);
                        if (TraceLog.isActive)
                        {
                            TraceLog.Write( String.Format( "SetUt2DailyTimes(): AI #{0}# cast to occur yesterday, starting at {1}.", 
															fsObjectId, absoluteZuluStartTime ) );
                        }
					}
                    break;
                case FSObjects.Flights.NORMALISED_FLIGHT_STATE.SLEEP:
                    // A sleeping flight whose departure minute has passed today is taken to depart
                    // tomorrow.
                    if (ut2FlightData.DepTime < _simAbsZuluDayMinutes)
                    {
                        absoluteZuluStartTime += FsTime.SECONDS_PER_DAY;
                        newDayValue = FsTime.IncrementDay(newDayValue);
                        if (TraceLog.isActive)
                        {
                            TraceLog.Write( String.Format( "SetUt2DailyTimes(): AI #{0}# cast to occur tomorrow, starting at {1}.",
                                                            fsObjectId, absoluteZuluStartTime ) );
                        }
                    }
                    break;
                case FSObjects.Flights.NORMALISED_FLIGHT_STATE.OUTBOUND:
                case FSObjects.Flights.NORMALISED_FLIGHT_STATE.ENROUTE:
					// Candidates are yesterday, today and tomorrow at the same minute. The nearest
					// to now wins, as in the weekly case.
					int[] timePeriodOffsetInMinutes = new int[3];
					timePeriodOffsetInMinutes[0] = ut2FlightData.DepTime - FsTime.MINUTES_PER_DAY;
					timePeriodOffsetInMinutes[1] = ut2FlightData.DepTime;
					timePeriodOffsetInMinutes[2] = ut2FlightData.DepTime + FsTime.MINUTES_PER_DAY;
					
					// do a sanity check to make sure we are on the same day
					uint[] differences = new uint[3];
					differences[0] = FsTime.CalculateDifference( timePeriodOffsetInMinutes[0], (uint) _simAbsZuluDayMinutes );
					differences[1] = FsTime.CalculateDifference( timePeriodOffsetInMinutes[1], (uint) _simAbsZuluDayMinutes );
					differences[2] = FsTime.CalculateDifference( timePeriodOffsetInMinutes[2], (uint) _simAbsZuluDayMinutes );
					if ( TraceLog.isActive )
					{
						TraceLog.Write( String.Format( "SetUt2DailyTimes(): AI #{0}# has deltas {1},{2},{3}", 
														fsObjectId, differences[0], differences[1], differences[2] ) );
					}

					int smallest = 0;
					uint smallest_difference = differences[0];
					for (int i = 1; i < 3; i++)
					{
						if (differences[i] < smallest_difference)
						{
							smallest = i;
							smallest_difference = differences[i];
						}
					}
					// Index 0 means yesterday and 2 means tomorrow, so the plan day must follow
					// the chosen period, or the board shows the wrong day.
					if (smallest == 0)
					{
						newDayValue = FsTime.DecrementDay(newDayValue);
					}
					else if (smallest == 2)
					{
						newDayValue = FsTime.IncrementDay(newDayValue);
					}

  					// _dailyPeriodOffset uses the same yesterday/today/tomorrow order as the
  					// candidates and can be negative.
  					absoluteZuluStartTime = (uint)((long)absoluteZuluStartTime + _dailyPeriodOffset[smallest]);
					if ( TraceLog.isActive )
					{
						TraceLog.Write( String.Format( "SetUt2DailyTimes(): AI #{0}# linking to day offset:{1}, plan day:{2},  AbsoluteZuluStartTime:{3}.", 
														fsObjectId, _dailyPeriodOffset[smallest], newDayValue, absoluteZuluStartTime ) );
					}
					break;
                default:
                    if ( TraceLog.isActive )
                    {
                        TraceLog.Write( String.Format( "SetUt2WeeklyTimes(): SPOT could not adjust schedule period for AI #{0}#", fsObjectId ) );
                    }
                    break;
            }
            scheduledDepartureTime = (uint)(ut2FlightData.DepTime * 60) + absoluteZuluStartTime;
            existingFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME] = scheduledDepartureTime;

			// set the departure time in plan days, HHMM
			int dayInMins = ut2FlightData.DepTime * 60;
			int dayForCall = FsTime.ConvertPlanDayToSimDay(newDayValue);
			FsTime.DAY_AND_SECONDS dayAndSecs = FsTime.ConvertZuluToLocal(dayForCall, dayInMins, _simTime.timeZoneOffset);
			FsTime.WEEK_CLOCK activationCallTime = new FsTime.WEEK_CLOCK(dayAndSecs.day, dayAndSecs.seconds, _simTime.localSimDay);
			existingFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME] = activationCallTime.display;
			existingFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_DAY_OF_THE_WEEK] = activationCallTime.simDays;
			intData.departureDaySeconds = activationCallTime.daySeconds;
			if ( TraceLog.isActive )
			{
				TraceLog.Write( String.Format( "SetUt2DailyTimes(): Set departure time {0} using abs {1}, timeZone {2} and week scale {3} on AI #{4}#.",
												activationCallTime, scheduledDepartureTime, _simTime.timeZoneOffset, 
												ut2FlightData.DepTime, fsObjectId ) );
			}
			
            scheduledArrivalTime = scheduledDepartureTime + (flightTime * 60);
            existingFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME] = scheduledArrivalTime;

			// set the arrival time in plan days, HHMM
			int newCallValue;
			// An arrival minute at or before the departure minute means the flight lands on the
			// following zulu day.
			if ( ut2FlightData.ArrTime > ut2FlightData.DepTime )
			{
				newCallValue = dayForCall;
			}
			else
			{
				newCallValue = FsTime.IncrementDay( dayForCall );
			}

			int flightTimeSecondsInDay = ut2FlightData.ArrTime * 60;
			FsTime.DAY_AND_SECONDS flightTimeDayAndSecs = FsTime.ConvertZuluToLocal( newCallValue, flightTimeSecondsInDay, _simTime.timeZoneOffset );
			FsTime.WEEK_CLOCK arrivalTimeCallTime = new FsTime.WEEK_CLOCK( flightTimeDayAndSecs.day, flightTimeDayAndSecs.seconds, _simTime.localSimDay );
			existingFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_LOCAL_TIME] = arrivalTimeCallTime.display;			
			existingFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DAY_OF_THE_WEEK] = arrivalTimeCallTime.simDays;
			
			intData.arrivalDaySeconds = arrivalTimeCallTime.daySeconds;
			if ( TraceLog.isActive )
			{
				TraceLog.Write( String.Format( "< SetUt2DailyTimes(): Set arrival time {0} using abs {1}, timeZone {2} and week scale {3} on AI #{4}#.",
			 									arrivalTimeCallTime, scheduledArrivalTime, _simTime.timeZoneOffset, 
												ut2FlightData.ArrTime, fsObjectId ) );
			}
        }

		/// <summary>
		/// Puts a message in TraceLog.
		/// </summary>
		/// <param name="msg">the message to log</param>
		private void ReportTraceMsg(string msg)
		{
			// Marshals the call to the UI thread so that log writes are made in order with the
			// form's own work.
			if (InvokeRequired)
			{
				Invoke(new StringEventHandler(ReportTraceMsg), new object[] { msg });
			}
			else
			{
				STB.Messages.TraceLog.Write( msg );
			}
		}


		/// <summary>
		/// Since the UT2 agent can only process limited data within each callback interval,
		/// we count dropped data and add it to the GUI display of packet counts.
		/// </summary>
		private void Ut2AiDataDropped()
		{
			// Counts a drop as a callback too, so the total and the dropped count stay comparable
			// in the packet display.
			if (InvokeRequired)
			{
				Invoke(new Ut2StbBroker.Ut2AiEventHandler(Ut2AiDataDropped));				
			}
			else
			{
				_ut2Callbacks++;
				_ut2LastCallBackTime = DateTime.Now.ToString();
				DisplayBoxMessage(String.Format("{0} Dropped UT2 data as the last update did not finish processing in time.", _simLocalTimeHHMM));
				_ut2DroppedCallbacks++;
				// Setting this flag makes the next good callback print its summary again, so the
				// user can see that data has resumed.
				_ut2LastPacketDropped = true;
			}
		}


		/// <summary>
		/// Allows this thread to directly access flight data, rather than polling SimConnect for the data.
		/// Basically a hook to receive data in memory back from UT2 making any future processing much
		/// faster.
		/// </summary>
		private void Ut2AiDataAvailable()		
		{
			// have to do the invoke to cross threads to a windows form
			if (InvokeRequired)
			{
				// This runs on the UT2 broker thread, so only the thread-safe UT2 trace is used
				// before marshalling.
				Ut2TraceLog ut2Tracelog = Ut2TraceLog.Instance;
				if ( ut2Tracelog.isActive ) ut2Tracelog.Write("Ut2AiDataAvailable: Performing Invoke. Running on thread " + Thread.CurrentThread.ManagedThreadId);
				Invoke(new Ut2StbBroker.Ut2AiEventHandler(Ut2AiDataAvailable));
			}
			else
			{
				if (TraceLog.isActive)
				{
					TraceLog.Write(String.Format("> Ut2AiDataAvailable: Running on thread {0}", Thread.CurrentThread.ManagedThreadId));
				}
				
				if (_broker.ut2RuntimeData == null)
				{
					DisplayBoxMessage(String.Format("{0} Received callback from UT2 that did not contain any data.", _simLocalTimeHHMM));
					if (TraceLog.isActive)
					{
						TraceLog.Write("< Ut2AiDataAvailable: No data from UT2.");
					}
					return;
				}
				// The summary is shown only for the first callback, the first one after a drop, or
				// the first one after connecting, so that not every update is logged to the
				// display.
				if ( (_ut2Callbacks == 0) || _ut2LastPacketDropped || _ut2StbConnected )
				{
					DisplayBoxMessage(String.Format("{0} Received callback from UT2 with new flightData data, {1} airborne flights and {2} on the ground.", 
													_simLocalTimeHHMM, _broker.ut2RuntimeData.InAir.Count, _broker.ut2RuntimeData.OnGround.Count));
					_ut2StbConnected = false;
				}
				_ut2Callbacks++;
				_ut2LastCallBackTime = DateTime.Now.ToString();
				_ut2LastPacketDropped = false;
				
				if (TraceLog.isActive)
				{
					TraceLog.Write( "< Ut2AiDataAvailable: Starting Cache Agent to process new UT2 Flight Data." );
				}
				// Start the thread.
				_ut2CacheAgent.RunWorkerAsync();
			}
		}


		/// <summary>
		/// Shows a message to the user through the language dialogue.
		/// </summary>
		/// <param name="message">the message to show</param>
		private void ReportMessage(string message)
		{
			if (InvokeRequired)
			{
				Invoke(new Ut2StbBroker.Ut2MessageHandler(ReportMessage), new object[] { message });
			}
			else
			{
				Language.Dialogue(message);
			}
		}


		/// <summary>
		/// Determines if a mangled solo plane is still in progress, marked with a very high ut2DbId.
		/// The purpose here is only to display the plain data; this does not impact the terminate call.
		/// </summary>
		/// <param name="dbId">the possible duplicate's UT2 plane ID</param>
		/// <returns>whether there is a possible repeater</returns>
		protected bool hasUt2Duplicates( int dbId )
		{
			Stopwatch duplicateTimer = null;
			// The stopwatch exists only when tracing, and it is used only inside the same trace
			// checks.
			if ( TraceLog.isActive )
			{
				duplicateTimer = new Stopwatch();
				duplicateTimer.Start();
			}

			// strictly speaking I only want to know about when the item is active (as opposed to completed),
			// but a potential duplicate with a high UT2 DB ID could mean there's a flight in the air that
			// will bounce back, therefore we are selecting in the range 4B-4.2B.  The three most significant
			// digits are indicators of flights being merged, so this allows a range of one million round 
			// trips to be coded with the high ut2DbId.
			string selectDuplicates = "{0}={1} AND {2}>={3}";	
			// Matches rows with this UT2 id whose object id is at or above 4000000000, the range
			// set aside for generated duplicates. The 4000000000u literal is formatted into the
			// filter text as a plain number.
			string selectStatement = string.Format( selectDuplicates, TrafficBoard.AI_DATA_TABLE_COLUMNS.UT2_DB_ID.ToString(), dbId.ToString(), 
													TrafficBoard.AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID.ToString(), 4000000000u ); ;
			if ( TraceLog.isActive )
			{
				TraceLog.Write( String.Format( "HasUt2Duplicates: Using select statement {0}.", selectStatement ) );
			}
            DataRow[] dupes = _aiDataTable.Select( selectStatement );
			if ( TraceLog.isActive )
			{
				duplicateTimer.Stop();
				TraceLog.Write( String.Format( "HasUt2Duplicates: Selected {0} candidates out of {1} total rows in {2} elapsed.", 
								dupes.Length, _aiDataTable.Rows.Count, duplicateTimer.Elapsed) );
			}
            // Any match counts, whether it is a duplicate of a regular flight or of a terminated
            // one. The split is made only for the trace log.
            if ( dupes.Length > 0 )
			{
				if ( TraceLog.isActive )
                {
					for( int i = 0; i < dupes.Length; i++ )
					{
						uint fsObjId = (uint)dupes[i][(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
						if ( fsObjId < 4000000000u )
						{
							TraceLog.Write( String.Format( "hasUt2Duplicates: SPOT AI #{0}# is a duplicate of a regular flight", fsObjId ) );
						}
						else
						{
							TraceLog.Write( String.Format( "hasUt2Duplicates: AI #{0}# is a duplicate of a terminated flight", fsObjId ) );
						}
					}	// end for
				}	// end if
				return( true );
			}
   			return( false );
		}


		/// <summary>
		/// Prints a message to the logfile on the state of UT2 communications threads.
		/// </summary>
		private void CheckUt2Threads()
		{
			if (TraceLog.isActive)
			{
				TraceLog.Write(String.Format("CheckUt2Threads: ut2ServerThread Alive:{0}, ThreadState:{1}", _ut2ServerThread.IsAlive, _ut2ServerThread.ThreadState));
			}
		}


		/// <summary>
		/// Disables connecting and compiling and shows a compiling header while the airports database is built.
		/// </summary>
		private void PrepareBoardForAirportCompile()
		{
			ConnectButton.Enabled = false;
			_lastHeaderMsg = BoardHeaderText.Text;
			BoardHeaderText.Text = "Compiling Airports Database";

			// do not recompile in the middle of compiling
			ConfigureCompileMenu(false);
		}


		/// <summary>
		/// Sets controls appropriately for a potentially longish operation.
		/// </summary>
		/// <param name="enabled">whether the compile facility is enabled</param>
		private void ConfigureCompileMenu( bool enabled )
		{
			// Compiling is never allowed while SimConnect is found, whatever the caller asks for.
			if (FileHelper.FindSimConnect() != null)
			{
				enabled = false;
			}
			compileAirportsToolStripMenuItem.Enabled = enabled;
			makeRunwaysToolStripMenuItem.Enabled = enabled;
		}


		/// <summary>
		/// Restores user controls once airport compilation has ended.
		/// </summary>
		/// <param name="msg">a message explaining how compiling ended</param>
		private void HandleAirportCompilationEnded( string msg )
		{
			if (STB.Messages.TraceLog.isActive)
			{
				STB.Messages.TraceLog.Write(string.Format("AirportCompilationEnded(): {0}", msg) );
			}

			// The trace write above runs on the calling thread before marshalling, so each compile
			// end can log twice.
			if (InvokeRequired)
			{
				Invoke(new StringEventHandler(HandleAirportCompilationEnded), new object[] { msg });
			}
			else
			{
				// "OK" is the success marker, and any other text is shown as an error.
				if (msg != "OK")
				{
					MessageBox.Show( this, msg, "SuperTrafficBoard", MessageBoxButtons.OK, MessageBoxIcon.Error );
				}
                SetConnectionState( StbSimConnect.FS_CONNECTION_STATE.DISCONNECTED );
				ConfigureCompileMenu( true );
				// The flag is cleared before reconnecting, so a compile started by that connect
				// cannot loop back into another reconnect.
				if (_autoReconnect)
				{
					_autoReconnect = false;
					ConnectButton_Click( null, null );
				}
				if (STB.Messages.TraceLog.isActive)
				{
					STB.Messages.TraceLog.Write("< AirportCompilationEnded()");
				}
			}
		}
		
		
		/// <summary>
		/// Changes the indicator appropriately for automatic vs user airport selection.
		/// </summary>
		private void SetAutoAirportIndicator()
		{
			if (_liveSettings.autoFollowAirport)
			{
				SetIndicatorState(AutoAirportSelectLabel, true, Language.GetNLSText(Language.STRING_KEYS.AUTO_FOLLOW_ON_TIP));
			}
			else
			{
				SetIndicatorState(AutoAirportSelectLabel, false, Language.GetNLSText(Language.STRING_KEYS.AUTO_FOLLOW_ON_TIP));
			}
		}


		/// <summary>
		/// Clears the cached list of AI ids so that a new traffic list can be distilled. This is to be performed only
		/// when the airport menu has just been selected, otherwise the list is maintained of ids and logos.
		/// </summary>
		private void ClearNonUserFlights()
		{
			if (STB.Messages.TraceLog.isActive)
			{
				STB.Messages.TraceLog.Write(String.Format("ClearNonUserFlights(): Pre-deletion, flights count {0} and logos count {1}.", 
									_aiDataTable.Rows.Count, _airlineLogoCache.Rows.Count));
			}
			FSObjects.Flights.InternalData internalState;
			#region SPOT data displays
			// Select() returns a snapshot array, so RemoveFlight can delete rows without breaking
			// the enumeration.
			DataRow[] allFlights = _aiDataTable.Select();
			foreach ( DataRow aircraft in allFlights )
			{
				uint cacheId = (uint) aircraft[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
				internalState = (FSObjects.Flights.InternalData)aircraft[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
				// The user aircraft and generated flights in the GENERATED_FLIGHT range are kept,
				// and all other AI rows are removed.
				if (cacheId != FS_USER_ID) 
				{
					if ((cacheId < FlightIdRange.PREDICTED_ID_MIN) || (cacheId > FlightIdRange.PREDICTED_ID_MAX))
					{
						if (STB.Messages.TraceLog.isActive)
						{
							STB.Messages.TraceLog.Write(String.Format("ClearNonUserFlights(): Removing aircraft #{0}#", cacheId));
						}
						RemoveFlight(cacheId, aircraft, internalState);
					}
				}
			}
			if (STB.Messages.TraceLog.isActive)
			{
				STB.Messages.TraceLog.Write(
					String.Format("ClearNonUserFlights(): Post Flight deletion, flights count {0} and logos count {1}.", 
								  _aiDataTable.Rows.Count, _airlineLogoCache.Rows.Count));
			}
			#endregion	// SPOT data displays

			// clear the GUI
			if ( !_liveSettings.areScrollBarsEnabled )
            {
                UpdatePageSummary();
            }

			// now erase all old information
			_cacheManager.airports.ClearNonUserAirports( _userAircraft.DepartureAirport, _userAircraft.ArrivalAirport );
		}


		/// <summary>
		/// Initialises the array of states as strings.
		/// </summary>
		private void InitialiseStates()
		{
			Array flightContexts = Enum.GetValues( typeof(FSObjects.Aircraft.FLIGHT_CONTEXT) );
			Array flightTypes = Enum.GetValues( typeof(FSObjects.Aircraft.FLIGHT_TYPE) );
			Array arriveActions = Enum.GetValues( typeof(FSObjects.Flights.NORMALISED_ARRIVAL_STATE) );
			Array departActions = Enum.GetValues( typeof(FSObjects.Flights.NORMALISED_DEPARTURE_STATE) );
            int subscript;
            // The third dimension must fit the larger of the arrival and departure state enums,
            // because both index into the same array.
            if ( arriveActions.Length > departActions.Length )
            {
                subscript = arriveActions.Length;
            }
            else
            {
                subscript = departActions.Length;
            }
			_stateTranslations = new string[flightContexts.Length, flightTypes.Length, subscript];
		}


		/// <summary>
		/// Create an instance used for displaying tool tips.
		/// </summary>
		private void CreateToolTips()
		{
			// create and apply language sensitive tooltips
			_tbTips = new ToolTip();
			_tbTips.InitialDelay = 250;				// ms
			// Tips stay visible until the pointer leaves.
			_tbTips.AutoPopDelay = Int32.MaxValue;
			_tbTips.ReshowDelay = 250;
		}


		/// <summary>
		/// Applies the appropriate language translations based on the chosen culture.
		/// </summary>
		private void ApplyCulture()
		{
			// The culture must be set before any text is fetched, or the controls get the previous
			// language.
			Language.setCulture(_liveSettings.languageCode);

			// translations
			ApplyColumnHeadingTranslations();

			CreateContextMenus();

			settingsToolStripMenuItem.Text = Language.GetNLSText(Language.STRING_KEYS.SETTINGS_BUTTON);
			PreviousButton.Text = Language.GetNLSText(Language.STRING_KEYS.PREVIOUS_BUTTON);
			NextButton.Text = Language.GetNLSText(Language.STRING_KEYS.NEXT_BUTTON);
			ArrivalsControl.Text = Language.GetNLSText(Language.STRING_KEYS.ARRIVALS);
			DeparturesControl.Text = Language.GetNLSText(Language.STRING_KEYS.DEPARTURES);
			SplitDA.Text = Language.GetNLSText(Language.STRING_KEYS.SPLIT_DEP_ARR);
			SplitAD.Text = Language.GetNLSText(Language.STRING_KEYS.SPLIT_ARR_DEP);
			UserAircraftInUseLabel.Text = Language.GetNLSText(Language.STRING_KEYS.USER_AIRCRAFT_SERVERSAVE_INDICATOR);
			Com1InUseLabel.Text = Language.GetNLSText(Language.STRING_KEYS.INDICATOR_COM1_IN_USE);
			AIRoundPendingLabel.Text = Language.GetNLSText(Language.STRING_KEYS.AIROUND_PENDING_INDICATOR);
			AutoAirportSelectLabel.Text = Language.GetNLSText(Language.STRING_KEYS.AUTO_FOLLOW);
			UserFlightController.Text = Language.GetNLSText(Language.STRING_KEYS.USER_FLIGHT_CONTROL);			
			FsTime.LoadDateStrings();
		}


		/// <summary>
		/// Loads SuperTrafficBoard.JPG, if it exists into the airport area.
		/// </summary>
		private void ShowDefaultAirportLogo()
		{
			if (File.Exists("Logos/SuperTrafficBoard.jpg"))
			{
				BoardAirportLogo.Image = Image.FromFile("Logos/SuperTrafficBoard.jpg");
				BoardAirportLogo.Visible = true;
			}
			else
			{
				BoardAirportLogo.Visible = false;
			}
		}


		/// <summary>
		/// Reflects the changes to the GUI when in the middle of connection states.
		/// </summary>
		private void UpdateBoardForConnState()
		{
			BoardHeaderText.Text = ChangeCase(Language.GetNLSText(Language.STRING_KEYS.INITIALISING));

			ConnectButton.Text = "";
			ConnectButton.ForeColor = Color.Black;
			ConnectButton.BackColor = Color.Yellow;
			ConnectButton.Enabled = false;
		}


		/// <summary>
		/// Enables and Disables a variety of context menu items as appropriate for the user aircraft.
		/// </summary>
		/// <param name="value">the enabled state; false means disable menu items</param>
		private void SetUserAirportMenus( bool value )
		{
			describeStateToolStripMenuItem.Enabled = value;
			resetStateToolStripMenuItem.Enabled = value;
			recalculateScheduleToolStripMenuItem.Enabled = value;
			recalculateParkingToolStripMenuItem.Enabled = value;
			recalculateRunwayToolStripMenuItem.Enabled = value;
		}


		/// <summary>
		/// Repaints the board using new settings, generally for AI airport change buts user
		/// could be in control anywhere.
		/// </summary>
		private void UpdateBoardForDisconState()
		{
			SetControlsStatus(false);

			ConnectButton.Text = Language.GetNLSText(Language.STRING_KEYS.CONNECT_BUTTON_CONNECT);
			ConnectButton.ForeColor = Color.White;
			ConnectButton.BackColor = Color.DarkRed;
			ConnectButton.Enabled = true;
			AirportSelectionControl.Enabled = false;
			SetUserAirportMenus( false );
			dumpDatabaseToolStripMenuItem.Enabled = false;
			optimiseTrafficVolumesToolStripMenuItem.Enabled = false;

			ShowDefaultAirportLogo();
			// Resetting these counters means a reconnect starts from an empty board state.
			this._aiAircraftCount = 0;
			this._STBServerOnline = false;
			_simTrafficSettings = new FSObjects.TrafficSettings(101);

			string[] substitutions = {FlightSimulator.GetSimulatorName()};
			BoardHeaderText.Text = ChangeCase(Language.GetNLSText(Language.STRING_KEYS.BOARD_HEADER, substitutions));
			ClearSelectedAirport();
			_isEverythingListed = false;

			// restore the original screen saver setting
			if (_regkeyScreenSaver != null)
			{
				if (TraceLog.isActive)
				{
					TraceLog.Write(String.Format("UpdateBoardForDisconState: Resetting screen saver value {0}", _origScreenSaveSetting));
				}
				_regkeyScreenSaver.SetValue("ScreenSaveActive", _origScreenSaveSetting);
			}
		}
	}
}
