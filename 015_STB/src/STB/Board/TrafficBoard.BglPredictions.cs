/*
 * Matches AI aircraft that appear in the simulator to flight rows already predicted on the board.
 * It also handles chase-camera vectors and view changes, connects to and disconnects from the
 * simulator, and builds the airline logo table. A materialised BGL aircraft is matched by its
 * schedule id, through HandleBglFlightAsPrediction. UpdatePredictedBglFlight then moves the row
 * onto the real object id, refreshes its title and state and recomputes the pre-board time. When
 * tracing is active, VerifyBglPrediction first compares the prediction against a freshly built
 * record. Connecting runs from the button handler through ConnectToFs to CompleteSimConnection,
 * which must open data sources before configuring SimConnect.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;

using STB.Messages;
using STB.Simulator;

using STB.Utilities;

using FSObjects;

using COMPLEX_VECTOR = FSObjects.Aircraft.COMPLEX_VECTOR;
using SIMPLE_VECTOR = FSObjects.Aircraft.SIMPLE_VECTOR;
using AI_FIXED_DATA_GROUP = FSObjects.Aircraft.AI_FIXED_DATA_GROUP;
using WORLD_COORDINATES = FSObjects.Aircraft.WORLD_COORDINATES;
using InternalData = FSObjects.Flights.InternalData;

namespace STB.Board
{
    /*
     * Base class for all Traffic Board Forms.
     */
    public abstract partial class TrafficBoard: Form
    {
    /// <summary>
    /// Returns false only when no row in _aiDataTable has the schedule id as its key, and then the
    /// row is left untouched. Otherwise the found row is updated in place and true is returned.
    /// </summary>
    private bool HandleBglFlightAsPrediction( uint fsObjectId, ref AI_FIXED_DATA_GROUP aiData, FlightSchedule aiFlightSched ) {
      // Rows.Find searches by the table's primary key, so the key must be the schedule id for the
      // lookup to succeed.
      DataRow rowFound = _aiDataTable.Rows.Find( aiFlightSched.id );
      if ( rowFound == null ) {
        if ( TraceLog.isActive ) TraceLog.Write( String.Format( "HandleFlightAsPrediction: Cannot find predicted flight row for materialised AI #{0}#.", fsObjectId ));
        return false;
            } else {
                UpdatePredictedBglFlight(rowFound, ref aiData, fsObjectId );
                return true;
            }
    }

    /// <summary>
    /// The schedule is looked up at whichever end of the flight is the selected airport, with the
    /// boolean telling FindCurrentSchedule whether that end is the departure. The departure end is
    /// checked first, so a flight with both ends at the selected airport is treated as a departure.
    /// </summary>
    private bool FindScheduleAtSelectedAirport( ref AI_FIXED_DATA_GROUP aiData, out FlightSchedule aiFlightSched ) {
      Airport apt;

      if ( aiData.departureIcao == _selectedAirportCode ) {
        apt = _cacheManager.airports.Get( aiData.departureIcao, true );
        aiFlightSched = apt.FindCurrentSchedule( ref aiData, true );
        return aiFlightSched != null;
      } else if ( aiData.arrivalIcao == _selectedAirportCode ) {
        apt = _cacheManager.airports.Get( aiData.arrivalIcao, true );
        aiFlightSched = apt.FindCurrentSchedule( ref aiData, false );
        return aiFlightSched != null;
      } else {
        // Neither the departure or arrival airport is selected so this aircraft may be Direct or Over Flight.
        apt = _cacheManager.airports.Get( aiData.departureIcao, true );
        // For a flight that neither departs from nor arrives at the selected airport, the schedule
        // is still looked up at the departure airport and passed out. The method returns false
        // anyway, so a caller can use the schedule while knowing the airport isn't selected.
        aiFlightSched = apt.FindCurrentSchedule( ref aiData, true );
        return false;
      }
    }

    /// <summary>
    /// Hands a predicted row over to a flight that STB operates as a replacement. The predicted row
    /// takes the new object id, the replacement's title and its internal state, and the airport
    /// counts are then raised for it.
    /// </summary>
    private void UpdatePredictedStbOpFlight(DataRow predictedFlight, DataRow stbOpFlight, uint fsObjectId ) {
      if ( TraceLog.isActive ) TraceLog.Write( String.Format( "> UpdatePredictedStbOpFlight: Allocating STB Replacement flight #{0}# to predicted flight {1}", fsObjectId, predictedFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID] ));

      // Object ID of the A/C changes but all other fields can stay the same.
      ChangeObjectId(predictedFlight, 0, fsObjectId, false );
      predictedFlight [(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE] = stbOpFlight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE];

      // The InternalData is changed through the reference held in the row, so there is no need to
      // write it back into the cell.
      InternalData predictedInternalData = (InternalData) predictedFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
      predictedInternalData.stbOperatedFlight = Flights.STB_OPERATED_TYPE.WARP_REPLACEMENT;
      InternalData replacementInternalData = (InternalData) stbOpFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
      // This copied pre-board time is overwritten further down by a value computed from the
      // replacement's scheduled departure.
      predictedInternalData.preBoardStartAbsTime = replacementInternalData.preBoardStartAbsTime;
      predictedInternalData.replaces = replacementInternalData.replaces;
      predictedInternalData.initialFsState = replacementInternalData.initialFsState;
      predictedInternalData.fsState = replacementInternalData.fsState;

      string departureAirportStr =  (string) stbOpFlight [(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];
      Airport departureAirport = _cacheManager.airports.Get( departureAirportStr, false );

      string arrivalAirportStr = (string) stbOpFlight [(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];
      Airport arrivalAirport = _cacheManager.airports.Get( arrivalAirportStr, false );

      UInt32 flightTime = (UInt32) stbOpFlight [(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME];
      // The pre-board time is recalculated from the replacement's scheduled departure time and its
      // two airports, using the BGL schedule type.
      predictedInternalData.preBoardStartAbsTime = CalcPreboardTime( fsObjectId, Flights.SCHEDULE_TYPE.BGL,  flightTime, departureAirport, arrivalAirport );

      IncreaseAirportCounts( predictedFlight );

      if ( TraceLog.isActive ) TraceLog.Write( "< UpdatePredictedStbOpFlight" );
    }

    /// <summary>
    /// Binds a materialised BGL aircraft to its predicted row. The row's prediction object id is
    /// swapped for the live one, the title and initial state come from the simulator data, and the
    /// pre-board time and airport counts are refreshed.
    /// </summary>
    private void UpdatePredictedBglFlight(DataRow predictedFlight, ref AI_FIXED_DATA_GROUP aiData, uint fsObjectId ) {

      if ( TraceLog.isActive ) {
        TraceLog.Write( String.Format( "UpdatePredictedBglFlight: Allocating AI {0} to predicted flight #{1}#.", fsObjectId, predictedFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID] ));
        // Verification runs only while tracing is on. It reads the row before any field is
        // changed, and an exception it throws leaves the row exactly as it was.
        VerifyBglPrediction( predictedFlight, ref aiData, fsObjectId );
      }
      uint predictionObjectId = (uint)predictedFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];

      // The row's old prediction id is passed with the new id, so ChangeObjectId can re-key from
      // the predicted identity to the live aircraft.
      ChangeObjectId(predictedFlight, predictionObjectId, fsObjectId, false );
      if ( _liveSettings.foldToUpperCase ) predictedFlight[ (int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE ] = aiData.aircraftTitle.ToUpper(); // Non-Localised Text OK
      else predictedFlight[ (int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE ] = aiData.aircraftTitle;

      InternalData internalData = (InternalData) predictedFlight[ (int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS ];
      InterpretIntitialAircraftState( predictedFlight, ref aiData, internalData ); // Initial if on the ground
      internalData.slewActive = Convert.ToBoolean( aiData.isSlewActive );
      internalData.initialFsState = aiData.fsState;

      Airport departureAirport = _cacheManager.airports.Get( aiData.departureIcao, false );
      Airport arrivalAirport = _cacheManager.airports.Get( aiData.arrivalIcao, false );
      // The departure time is the simulator's current absolute time plus estDeparture, computed in
      // long so it can't overflow uint first; for example 50000 + 1200 gives 51200.
      UInt32 flightTime = (UInt32) ((long) aiData.absoluteTime + aiData.estDeparture);
      internalData.preBoardStartAbsTime = CalcPreboardTime( fsObjectId, Flights.SCHEDULE_TYPE.BGL,  flightTime, departureAirport, arrivalAirport );

      // Airport counts are raised only after the row carries its live object id and times.
      IncreaseAirportCounts( predictedFlight );
    }




    /// <summary>
    /// Builds a record from the live AI data with CreateFlightRecord and compares it field by field
    /// with the prediction. Each mismatch throws ArgumentException when reportValidationExceptions
    /// is set, and is written to the trace log otherwise. Later checks therefore run only if every
    /// earlier one passed or was merely logged.
    /// </summary>
    private void VerifyBglPrediction( DataRow predictedFlight, ref AI_FIXED_DATA_GROUP aiData, uint fsObjectId ) {
      FlightSchedule flightSchedule = null;
      // The return value is ignored, since a schedule may be passed out even for a flight not at
      // the selected airport, and a null schedule is also passed on to CreateFlightRecord.
      FindScheduleAtSelectedAirport( ref aiData, out flightSchedule ); // false if airport not selected.
      DataRow materialisedBglRow = CreateFlightRecord(fsObjectId, ref aiData, flightSchedule );

      /*
       * Callsign
       */
      string actualCallsign = (string) materialisedBglRow[(int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER];
      string predictedCallsign = (string) predictedFlight[(int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER];
      if ( actualCallsign != predictedCallsign ) {
        String msg = String.Format( "Mismatch between predicted BGL callsign {0} and actual AI callsign {1} for AI #{2}#.", predictedCallsign, actualCallsign, fsObjectId );
        if ( _config.reportValidationExceptions ) throw new ArgumentException( msg );
        else TraceLog.Write( "VerifyBglPrediction: SPOT " + msg );
      }

      /*
       * Registration
       */
      string actualReg = (string) materialisedBglRow[(int)AI_DATA_TABLE_COLUMNS.ATC_ID];
      string predictedReg = (string) predictedFlight[(int)AI_DATA_TABLE_COLUMNS.ATC_ID];
      if ( actualReg != predictedReg ) {
        String msg = String.Format( "Mismatch between predicted BGL registration {0} and actual AI registration {1} for AI #{2}#.", predictedReg, actualReg, fsObjectId );
        if ( _config.reportValidationExceptions ) throw new ArgumentException( msg );
        else TraceLog.Write( "VerifyBglPrediction: SPOT " + msg );
      }

      /*
       * Arrival airport
       */
      string actualArrApt = (string) materialisedBglRow[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];
      string predictedArrApt = (string) predictedFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];
      if ( actualArrApt != predictedArrApt ) {
        String msg = String.Format( "Mismatch between predicted BGL Arrival ICAO {0} and actual AI Arrival ICAO {1} for AI #{2}#.", predictedArrApt, actualArrApt, fsObjectId );
        if ( _config.reportValidationExceptions ) throw new ArgumentException( msg );
        else TraceLog.Write( "VerifyBglPrediction: SPOT " + msg );
      }

      /*
       * Departure airport
       */
      string actualDepApt = (string) materialisedBglRow[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];
      string predictedDepApt = (string) predictedFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];
      if ( actualDepApt != predictedDepApt ) {
        String msg = String.Format( "Mismatch between predicted BGL Departure ICAO {0} and actual AI Departure ICAO {1} for AI #{2}#.", predictedDepApt, actualDepApt, fsObjectId );
        if ( _config.reportValidationExceptions ) throw new ArgumentException( msg );
        else TraceLog.Write( "VerifyBglPrediction: SPOT " + msg );
      }

      /*
       * Arrival Time
       * 
       * Actual is permitted up to 300 seconds either way.
       */
      uint predictedArrTime = (uint) predictedFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME];
      // The tolerance window is built as [predicted - 300, predicted + 300]. For example, a
      // predicted 10000 gives 9700 to 10300, so an actual 10250 passes and 10400 is reported.
      UInt32 predictedArrTimeMin = predictedArrTime - 300;
      UInt32 predictedArrTimeMax = predictedArrTimeMin + 600;

      uint actualArrTime = (uint) materialisedBglRow[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME];
      if ( actualArrTime < predictedArrTimeMin || actualArrTime > predictedArrTimeMax ) {
        // predictedArrTimeMin + 300 recovers the predicted time for the message.
        String msg = String.Format( "Mismatch between predicted BGL Arrival time {0} actual AI Arrival Time {1} for AI #{2}#.", predictedArrTimeMin + 300, actualArrTime, fsObjectId );
        if ( _config.reportValidationExceptions ) throw new ArgumentException( msg );
        else TraceLog.Write( "VerifyBglPrediction: SPOT " + msg );
      }

      /*
       * Departure Time
       * 
       * Actual is permitted up to 300 seconds either way.
       */
      uint predDepTime = (uint) predictedFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME];
      // The departure check uses the same 600-second window centred on the predicted time as the
      // arrival check.
      UInt32 predictedDepTimeMin = predDepTime - 300;
      UInt32 predictedDepTimeMax = predictedDepTimeMin + 600;
      uint actualDepTime = (uint) materialisedBglRow[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME];
      if ( actualDepTime < predictedDepTimeMin || actualDepTime > predictedDepTimeMax ) {
        String msg = String.Format( "Mismatch between predicted BGL Departure time {0} actual AI Departure Time {1} for AI #{2}#.", predictedDepTimeMin + 300, actualDepTime, fsObjectId );
        if ( _config.reportValidationExceptions ) throw new ArgumentException( msg );
        else TraceLog.Write( "VerifyBglPrediction: SPOT " + msg );
      }

      /*
       * Aircraft Name for NLS.
       */ 
      string predictedNlsName = (string) predictedFlight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE];
      string actualNlsName = (string) materialisedBglRow[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE];
      if ( predictedNlsName != actualNlsName ) {
        String msg = String.Format( "Mismatch between predicted BGL NLS Aircraft Name {0} actual Aircraft Name {1} for AI #{2}#.", predictedNlsName, actualNlsName, fsObjectId );
        if ( _config.reportValidationExceptions ) throw new ArgumentException( msg );
        else TraceLog.Write( "VerifyBglPrediction: SPOT " + msg );
      }

      // The remaining checks compare fields inside the InternalData objects of the two rows rather
      // than table columns.
      InternalData predInternalData = (InternalData) predictedFlight[ (int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS ];
      InternalData actualInternalData = (InternalData) materialisedBglRow[ (int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS ];

      /*
       *  fsFlightNumber  // Only a number - not string code
       */
      if ( actualInternalData.fsFlightNumber != predInternalData.fsFlightNumber ) {
        String msg = String.Format( "Mismatch between predicted BGL Flight number {0} actual flight number  {1} for AI #{2}#.", predInternalData.fsFlightNumber, actualInternalData.fsFlightNumber, fsObjectId );
        if ( _config.reportValidationExceptions ) throw new ArgumentException( msg );
        else TraceLog.Write( "VerifyBglPrediction: SPOT " + msg );
      }

      /*
       * string fsAircraftName
       */
      if ( actualInternalData.fsAircraftName != predInternalData.fsAircraftName ) {
        String msg = String.Format( "Mismatch between predicted BGL Internal Aircraft Name {0} actual Aircraft Name {1} for AI #{2}#.", predInternalData.fsAircraftName, actualInternalData.fsAircraftName, fsObjectId );
        if ( _config.reportValidationExceptions ) throw new ArgumentException( msg );
        else TraceLog.Write( "VerifyBglPrediction: SPOT " + msg );
      }

      /*
       * flightType
       */
      if ( actualInternalData.flightType != predInternalData.flightType ) {
        String msg = String.Format( "Mismatch between predicted BGL Flight Type {0} actual Flight Type {1} for AI #{2}#.", predInternalData.flightType, actualInternalData.flightType, fsObjectId );
        if ( _config.reportValidationExceptions ) throw new ArgumentException( msg );
        else TraceLog.Write( "VerifyBglPrediction: SPOT " + msg );
      }

      /*
       * scheduleType
       */
      if ( actualInternalData.scheduleType != predInternalData.scheduleType ) {
        String msg = String.Format( "Mismatch between predicted BGL Schedule Type {0} actual Schedule Type {1} for AI #{2}#.", predInternalData.scheduleType, actualInternalData.scheduleType, fsObjectId );
        if ( _config.reportValidationExceptions ) throw new ArgumentException( msg );
        else TraceLog.Write( "VerifyBglPrediction: SPOT " + msg );
      }
    }




    /// <summary>
    /// Each call raises _aiEventRegistrationCounter by one before asking the simulator for updates
    /// on the object, so the counter tallies registrations made through here.
    /// </summary>
    private void SubscribeToAIUpdates( uint fsObjectId) {
            _aiEventRegistrationCounter++;
            if ( TraceLog.isActive ) TraceLog.Write( String.Format( "Event registration counter is now {0}", _aiEventRegistrationCounter ));

            RequestFsAiUpdates(fsObjectId);

        }

    /// <summary>
    /// Formats the simple vector as multi-line text for the trace log.
    /// </summary>
    private StringBuilder BuildVectorSimpleMsg( SIMPLE_VECTOR vector ) {
      StringBuilder sb = new StringBuilder( 100 );
      sb.Append( "Simple Aircraft vector:\nAirspeed: " );
      sb.Append( vector.airSpeed );
      sb.Append( "\nLatitude:" );
      sb.Append( vector.latitude );
      sb.Append( "\nLongitude: " );
      sb.Append( vector.longitude );
      sb.Append( "\nHeading: " );
      sb.Append( vector.trueHeading );
      sb.Append( "\nAltitude: " );
      sb.Append( vector.altitude );

      return sb;
    }

    /// <summary>
    /// Produces the same fields as the simple vector message, plus pitch and bank.
    /// </summary>
    private StringBuilder BuildComplexVectorMsg( COMPLEX_VECTOR vector ) {
      StringBuilder sb = new StringBuilder( 100 );
      sb.Append( "Simple Aircraft vector:\nAirspeed: " );
      sb.Append( vector.airSpeed );
      sb.Append( "\nLatitude:" );
      sb.Append( vector.latitude );
      sb.Append( "\nLongitude: " );
      sb.Append( vector.longitude );
      sb.Append( "\nHeading: " );
      sb.Append( vector.trueHeading );
      sb.Append( "\nAltitude: " );
      sb.Append( vector.altitude );
      sb.Append( "\nPitch: " );
      sb.Append( vector.pitchDegrees );
      sb.Append( "\nBank: " );
      sb.Append( vector.bankAngle );

      return sb;
    }

    /// <summary>
    /// Records the user aircraft's vector in _rtbVector, and then asks for the vector of the
    /// aircraft to chase. The replacement object wins over the selected object whenever
    /// _replacementObjectID is non-zero.
    /// </summary>
    protected void FSChase_UserVector( ref COMPLEX_VECTOR vector ) {
      _rtbVector = vector;
      if ( TraceLog.isActive ) TraceLog.Write( String.Format( "FSChase_AIVector: Recording user aircraft vector for Return To Base: {0}", BuildComplexVectorMsg( vector ) ) );
      if (_replacementObjectID != 0) RequestFsAiChaseVector(_replacementObjectID);
      else RequestFsAiChaseVector(_selectedObjectID);
    }


    /// <summary>
    /// Places the user aircraft relative to the chased AI. The position is offset by the configured
    /// bearing and distance from the AI's heading, and by the altitude offset, and the result is
    /// then sent back through SetFsUserSimpleVector.
    /// </summary>
    protected void FSChase_AIVector( ref SIMPLE_VECTOR vector ) {
      // The bearing is the AI heading plus the initial chase bearing, with 360 subtracted when the
      // sum exceeds 359. For example, 300 + 90 = 390 becomes 30.
      double targetBearingDegs = vector.trueHeading + _liveSettings.chaseInitialBearing;
      if ( targetBearingDegs > 359.0 ) {
        targetBearingDegs = targetBearingDegs - 360.0;
      }
      WORLD_COORDINATES offset = Coordinates.CalculateCoordinates(vector.latitude, vector.longitude, targetBearingDegs, _liveSettings.chaseInitialDistance);

      // The vector is a ref parameter, so these changes also alter the caller's copy.
      vector.altitude += _liveSettings.chaseAltitudeOffset;

      vector.latitude = offset.latitude;
      vector.longitude = offset.longitude;

      if ( TraceLog.isActive ) TraceLog.Write( String.Format( "FSChase_AIVector: Moving user aircraft to vector {0}", BuildVectorSimpleMsg(vector) ) );

      SetFsUserSimpleVector(vector);
    }

    protected void FSViewChanged( uint viewReference ) {
      if ( TraceLog.isActive ) TraceLog.Write( String.Format( "View has changed to {0}", viewReference ) );
      // Any non-zero view reference clears _viewObjectID, while a zero reference leaves it set.
      if ( viewReference != 0 ) {
        _viewObjectID = 0;
      }
    }

    /// <summary>
    /// Shows a connecting message, attempts the connection and acts on the result. Only a
    /// successful new connection goes on to CompleteSimConnection.
    /// </summary>
    private void ConnectToFs() {
        String[] args = {FlightSimulator.GetSimulatorName() };
        String displayText = Language.GetNLSText(Language.STRING_KEYS.CONNECTING_TO_FS, args);
        BoardHeaderText.Text = ChangeCase(displayText);
        DisplayBoxMessage(displayText);
        Refresh(); // To change button state immediately
        StbSimConnect.SIMCONNECT_CONNECT_RESULT simConnectInitResult = MakeFsConnection();
          
        switch (simConnectInitResult) {
        // An existing connection is only logged here, and the setup in CompleteSimConnection is
        // not run again.
        case StbSimConnect.SIMCONNECT_CONNECT_RESULT.ALREADY_CONNECTED: // Assume STBSIM restart - need to tidy up anyway
            if ( TraceLog.isActive ) TraceLog.Write("ConnectToFs: the simulator Connection already exists.");
            break;
        // A failed connection is closed, reported to the user with a dialogue and returned to the
        // DISCONNECTED state, so the button can be used again.
        case StbSimConnect.SIMCONNECT_CONNECT_RESULT.EXCEPTION :
            if ( TraceLog.isActive ) TraceLog.Write("ConnectToFs: Exception");
            CloseSimConnect(false);
            String[] args2 = {FlightSimulator.GetSimulatorName() }; 
            Language.Dialogue(Language.STRING_KEYS.SIM_CONNECT_INIT_ERROR,args2);
            SetConnectionState(StbSimConnect.FS_CONNECTION_STATE.DISCONNECTED);
            break;
        case StbSimConnect.SIMCONNECT_CONNECT_RESULT.CONNECTED_SUCCESSFULLY:
             DisplayBoxMessage("Simulator connection successful.");
              CompleteSimConnection();
            break;
        }

    }

    /// <summary>
    /// Decides whether the simulator and the data source are remote, then opens data sources and
    /// configures SimConnect with the AI camera command.
    /// </summary>
    private void CompleteSimConnection() {
      if ( TraceLog.isActive ) TraceLog.Write( "> TrafficBoard.CompleteSimConnection()" );

                      // The simulator counts as remote when FileHelper.FindSimConnect returns a
                      // non-null value. The data source follows it unless the config override
                      // forces remote or local.
                      _fsIsRemote = FileHelper.FindSimConnect() != null;
                      _dataSourceIsRemote = _fsIsRemote;
                      if (_config.overrideDatabase == ClientConfigFile.OVERRIDE_DATABASE.USE_REMOTE ) {
                          _dataSourceIsRemote = true;
                      } else if (_config.overrideDatabase == ClientConfigFile.OVERRIDE_DATABASE.USE_LOCAL ) {
                          _dataSourceIsRemote = false;
                      }

      if ( TraceLog.isActive ) TraceLog.Write( String.Format( "TrafficBoard.CompleteSimConnection() _fsIsRemote:{0}, _dataSourceIsRemote:{1}, _config.overrideDatabase:{2}", _fsIsRemote, _dataSourceIsRemote, _config.overrideDatabase ) );

                      // The state is set, and the screen refreshed, before OpenDataSources, so the
                      // button shows the data-source stage while that work runs.
                      SetConnectionState(StbSimConnect.FS_CONNECTION_STATE.CONNECTING_TO_STBDS);
                      Refresh(); // to change sim connect button immediately
                      OpenDataSources();

                      // A new camera deployer is vended on each connection, and its command is
                      // built before ConfigureSimConnect, which consumes it.
                      _viewAiCameraDeployer = ViewAiCameraFactory.Vend();
                      String aiCameraCommand = _viewAiCameraDeployer.MakeAiCameraCommand(); // Must be before ConfigureSimConnect
                      if ( TraceLog.isActive ) TraceLog.Write("TrafficBoard.CompleteSimConnection(): View AI Camera Command: " + aiCameraCommand );

                      ConfigureSimConnect( aiCameraCommand );
      if ( TraceLog.isActive ) TraceLog.Write( "< TrafficBoard.CompleteSimConnection()" );
    }

        /*
         * Handles the click event on the connect button in the top right corner of the screen.
         */
        private void ConnectButton_Click(Object sender, EventArgs e) {
            // The button's action depends on the current state. From DISCONNECTED it connects,
            // from flying or stopped it disconnects, and in every other state it only tells the
            // user the board is busy.
            switch (_fsConnectionState) {
            case StbSimConnect.FS_CONNECTION_STATE.DISCONNECTED:
                    // The state moves to CONNECTING_TO_SIM before the clean-up and connection
                    // steps, so further clicks fall into the busy branch.
                    SetConnectionState(StbSimConnect.FS_CONNECTION_STATE.CONNECTING_TO_SIM);
                    ClearMessageBox();
                    // Flight plans, the flight table and user aircraft state are reset before a new connection, so
                    // nothing from the previous session carries over.
                    CleanUpFlightPlans();
                    _userAircraft.ResetState();
                    ClearRunTimeData(true);
                    // Compile is reset before ConnectToFs, so it is ready for the new session.
                    ConfigureCompileMenu(true); // Reset Compile so it can be rebooted.
                ConnectToFs();
                break;

            case StbSimConnect.FS_CONNECTION_STATE.SIMULATOR_FLYING:
            case StbSimConnect.FS_CONNECTION_STATE.SIMULATOR_STOPPED:
              if ( TraceLog.isActive ) TraceLog.Write("ConnectButton_Click: Disconnecting from flying/stopped state.");
                    Disconnect();
                break;
            
            default: // BUSY
              String[] args1 = {_fsConnectionState.ToString()};
                    Language.Dialogue(Language.STRING_KEYS.BUTTON_CLICKED_BUT_BUSY, args1);
                    break;
            }
        }

        /*
         * Handles the explicit event of disconnection from the FS by the user.
         */
        public void Disconnect() {
          if ( TraceLog.isActive ) TraceLog.Write( "> Disconnect" );
            // The load bar is hidden before SimConnect is closed, so it can't remain visible after
            // a disconnect part-way through loading.
            BoardLoadBar.Visible = false; // Just in case
          CloseSimConnect(false);
            // Setting DISCONNECTED re-enables the connect path in ConnectButton_Click.
            SetConnectionState(StbSimConnect.FS_CONNECTION_STATE.DISCONNECTED);
            SetPageCounterVisibility();
          if ( TraceLog.isActive ) TraceLog.Write( "< Disconnect" );
    }

          /* 
           * Creates table for A/C Logos
           */
    private void CreateLogosTable() {
        // The logo table is added to _aiDataSet before its columns are defined.
        _airlineLogoCache = new DataTable("Airline Logos");
            _aiDataSet.Tables.Add(_airlineLogoCache);

        DataColumn nameColumn = new DataColumn();
        nameColumn.DataType = Type.GetType("System.String");
        nameColumn.ColumnName = "name";
        nameColumn.Caption = "The name of the airline.";
        nameColumn.ReadOnly = true;
        // The name is unique and, as the primary key set below, lets logos be looked up by airline
        // name with Rows.Find.
        nameColumn.Unique = true;
        _airlineLogoCache.Columns.Add(nameColumn);
        nameColumn.SetOrdinal(0);

        DataColumn logoColumn = new DataColumn();
        // Logos are stored as raw byte arrays. Both columns are read-only, so a cached row can't
        // have its values changed in place.
        logoColumn.DataType = Type.GetType("System.Byte[]");
        logoColumn.ColumnName = "Airline Logo";
        logoColumn.Caption = "A graphical logo representing the airline.";
        logoColumn.ReadOnly = true;
        logoColumn.Unique = false;
        _airlineLogoCache.Columns.Add(logoColumn);
        logoColumn.SetOrdinal(1);

        DataColumn[] logoPk = new DataColumn[1];
        logoPk[0] = _airlineLogoCache.Columns[0];
        _airlineLogoCache.PrimaryKey = logoPk;
      }
    } // end TrafficBoard


}
