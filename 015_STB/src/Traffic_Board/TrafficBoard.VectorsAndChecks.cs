/*
 * Connects the form to the flight simulator and disconnects it again, driven by the connect button
 * and the stored connection state. It also builds the in-memory airline logo table and handles the
 * chase and view callbacks. The chase is a two-step exchange: the user aircraft's vector is saved
 * for Return To Base, then the AI's vector is requested, and the user aircraft is placed at an
 * offset from that AI. VerifyBglPrediction compares a flight row predicted from BGL data with a
 * row built from the simulator's own AI data, field by field.
 */
#region Use Directives
using System;
using System.Text;
using System.Windows.Forms;
using Ut2SqliteInterface;
using FSObjects;
using StbSimConnect;
using System.Data;
using FSRadio;
using STB.SharedComponents;
using Messages;
using STB.SharedComponents.Messages;
using STB.SharedComponents.Messages.TransportObjects;
using STB.SharedComponents.Messages.Transaction;
#endregion
namespace Traffic_Board
{
    public abstract partial class TrafficBoard : Form
    {


        /// <summary>
        /// One button serves as both connect and disconnect, depending on _fsConnectionState.
        /// States other than the three named cases leave the connection alone and only show a
        /// localized notice.
        /// </summary>
        void ConnectButton_Click(object sender, EventArgs e)
        {
            switch (_fsConnectionState)
            {
                case FS_CONNECTION_STATE.DISCONNECTED:
                    {
                        // The state is set to CONNECTING before any clean-up, so a second click
                        // during the attempt reaches the default branch and is ignored rather than
                        // starting another connection.
                        SetConnectionState(StbSimConnect.FS_CONNECTION_STATE.CONNECTING);
                        ClearMessageBox();
                        CleanUpFlightPlans();
                        _userAircraft.ResetState();
                        ConfigureCompileMenu(true);
                        // Message box, flight plans, user aircraft state and compile menu are
                        // reset first, so the new session starts from an empty board.
                        ConnectToFs();
                        break;
                    }
                case FS_CONNECTION_STATE.SIMULATOR_STOPPED:
                // Both the stopped and the flying state count as connected, so either one
                // disconnects.
                case FS_CONNECTION_STATE.SIMULATOR_FLYING:
                    {
                        if (TraceLog.isActive)
                        {
                            TraceLog.Write("ConnectButton_Click: Disconnecting from flying/stopped state.");
                        }
                        Disconnect();
                        break;
                    }
                default:
                    {
                        // The current state is formatted into the message, so the user can see
                        // which state blocked the click.
                        STB.SharedComponents.Language.Dialogue(STB.SharedComponents.Language.STRING_KEYS.TB_CONN_IGNORED_UNSUITABLE_STATE, new string[] { string.Format("{0}", _fsConnectionState) });
                        break;
                    }
            }
        }

        /// <summary>
        /// A common entry point for connecting to the FS.
        /// On success the SimConnect event handlers are configured using <see cref="ConfigureSimConnect"/>
        /// </summary>
        void ConnectToFs()
        {
            string tmpMsg;
            StbSimConnect.SIMCONNECT_CONNECT_RESULT connectResult;
            // The simulator name is the only parameter for the localized messages, and the same
            // array is reused for the failure dialogue below.
            string[] NLSParameters = new string[] { FlightSimulator.GetSimulatorName() };

            tmpMsg = STB.SharedComponents.Language.GetNLSText(STB.SharedComponents.Language.STRING_KEYS.TB_USER_CONN_INIT, NLSParameters);
            BoardHeaderText.Text = ChangeCase(tmpMsg);
            DisplayBoxMessage(tmpMsg);
            // Refresh repaints the form at once, so the "connecting" text is shown before
            // MakeFsConnection runs on this same thread.
            this.Refresh();

            // Only three results are handled; for any other value the switch does nothing, and the
            // state stays whatever it was when this method was called.
            connectResult = MakeFsConnection();
            switch (connectResult)
            {
                // An existing connection is only logged: the state is not changed and the event
                // handlers are not configured again.
                case StbSimConnect.SIMCONNECT_CONNECT_RESULT.ALREADY_CONNECTED:
                    {
                        if (TraceLog.isActive)
                        {
                            TraceLog.Write("ConnectToFs: the simulator Connection already exists.");
                        }
                        break;
                    }
                case StbSimConnect.SIMCONNECT_CONNECT_RESULT.EXCEPTION:
                    {
                        if (TraceLog.isActive)
                        {
                            TraceLog.Write("ConnectToFs: Exception");
                        }
                        // The partly opened connection is closed before the state returns to
                        // DISCONNECTED, so the next click starts from a clean connection.
                        CloseFSConnection();
                        STB.SharedComponents.Language.Dialogue(STB.SharedComponents.Language.STRING_KEYS.TB_USER_CONN_FAILED, NLSParameters);
                        SetConnectionState(StbSimConnect.FS_CONNECTION_STATE.DISCONNECTED);
                        break;
                    }
                case StbSimConnect.SIMCONNECT_CONNECT_RESULT.CONNECTED_SUCCESSFULLY:
                    {
                        string viewAiCameraCommand;

                        // A new camera deployer is taken from the factory on every successful
                        // connect, and its command string is handed to ConfigureSimConnect when
                        // the event handlers are registered.
                        _viewAiCameraDeployer = ViewAiCameraFactory.Vend();
                        viewAiCameraCommand = _viewAiCameraDeployer.MakeAiCameraCommand();
                        if (TraceLog.isActive)
                        {
                            TraceLog.Write("ConnectToFs: View AI Camera Command: " + viewAiCameraCommand);
                        }

                        // Register the SimConnect Event handlers.
                        ConfigureSimConnect(viewAiCameraCommand);
                        break;
                    }
            }
        }

        /// <summary>
        /// Disconnect from the FS but leave the Traffic Board displayed
        /// </summary>
        public void Disconnect()
        {
            // Public, so it can be called from outside as well as from ConnectButton_Click. The
            // board itself stays on screen.
            if (TraceLog.isActive)
            {
                TraceLog.Write("> Disconnect");
            }
            // The load bar is hidden first, so no loading progress stays visible after the
            // connection is closed.
            BoardLoadBar.Visible = false;
            CloseFSConnection();
            // Page counter visibility is updated after the state change, because it follows the
            // new DISCONNECTED state.
            SetConnectionState(StbSimConnect.FS_CONNECTION_STATE.DISCONNECTED);
            SetPageCounterVisibility();
            if (TraceLog.isActive)
            {
                TraceLog.Write("< Disconnect");
            }
        }

        #region populate logos table
        /// <summary>
        /// Builds a two-column table, "name" and "Airline Logo", and adds it to _aiDataSet.
        /// DataTableCollection.Add throws if a table of the same name is already in the data set,
        /// so this can only succeed once per data set.
        /// </summary>
        void CreateLogosTable()
        {
            // Create a new DataTable.
            _airlineLogoCache = new DataTable("Airline Logos");

            // Declare a DataColumn variable.
            DataColumn dataColumn;

            // Add the new DataTable to the DataSet.
            _aiDataSet.Tables.Add(_airlineLogoCache);

            // Create Name column.
            dataColumn = new DataColumn();
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.ColumnName = "name";
            dataColumn.Caption = "The name of the airline.";
            dataColumn.ReadOnly = true;		// Can't be changed
            // Unique, together with the primary key set below, means adding a second row with the
            // same airline name throws a ConstraintException.
            dataColumn.Unique = true;
            _airlineLogoCache.Columns.Add(dataColumn);
            dataColumn.SetOrdinal(0);

            // Create Logo column.
            dataColumn = new DataColumn();
            // Logos are held as raw byte arrays, and the bytes are not checked here. ReadOnly
            // means a value cannot be changed once its row has been added to the table.
            dataColumn.DataType = System.Type.GetType("System.Byte[]");
            dataColumn.ColumnName = "Airline Logo";
            dataColumn.Caption = "A graphical logo representing the airline.";
            dataColumn.ReadOnly = true;
            dataColumn.Unique = false;
            _airlineLogoCache.Columns.Add(dataColumn);
            dataColumn.SetOrdinal(1);

            // Make the airline name the Primary Key.
            DataColumn[] linkColumn = new DataColumn[1];
            linkColumn[0] = _airlineLogoCache.Columns[0];
            // The one-element key array makes "name" the primary key, so rows can be looked up by
            // airline name.
            _airlineLogoCache.PrimaryKey = linkColumn;

        } // End of DataTable creation
        #endregion

        /// <summary>
        /// Each subscription increments the counter before the update request is sent, so the
        /// logged count already includes this request.
        /// </summary>
        void SubscribeToAIUpdates(uint fsObjectId)
        {
            _aiEventRegistrationCounter++;
            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("Event registration counter is now {0}", _aiEventRegistrationCounter));
            }


            // Requests updates for this one simulator object. The counter is shared across all
            // objects and is not decremented here.
            RequestFsAiUpdates(fsObjectId);
        }

        /// <summary>
        /// Formats the five simple-vector fields as one field per line, for trace output only.
        /// </summary>
        private StringBuilder BuildVectorSimpleMsg(FSObjects.Aircraft.SIMPLE_VECTOR vector)
        {
            StringBuilder buffer = new StringBuilder(100);
            buffer.Append("Simple Aircraft vector:\nAirspeed: "); buffer.Append(vector.airSpeed);
            buffer.Append("\nLatitude:"); buffer.Append(vector.latitude);
            buffer.Append("\nLongitude: "); buffer.Append(vector.longitude);
            buffer.Append("\nHeading: "); buffer.Append(vector.trueHeading);
            buffer.Append("\nAltitude: "); buffer.Append(vector.altitude);

            return buffer;
        }

        /// <summary>
        /// Formats the same fields as the simple form plus pitch and bank, for trace output.
        /// </summary>
        private StringBuilder BuildComplexVectorMsg(FSObjects.Aircraft.COMPLEX_VECTOR vector)
        {
            StringBuilder buffer = new StringBuilder(100);
            buffer.Append("Simple Aircraft vector:\nAirspeed: "); buffer.Append(vector.airSpeed);
            buffer.Append("\nLatitude:"); buffer.Append(vector.latitude);
            buffer.Append("\nLongitude: "); buffer.Append(vector.longitude);
            buffer.Append("\nHeading: "); buffer.Append(vector.trueHeading);
            buffer.Append("\nAltitude: "); buffer.Append(vector.altitude);
            buffer.Append("\nPitch: "); buffer.Append(vector.pitchDegrees);
            buffer.Append("\nBank: "); buffer.Append(vector.bankAngle);

            return buffer;
        }

        /// <summary>
        /// RTB action handler. Records the user aircraft's vector for Return To Base,
        /// then requests the vector of the AI to be chased.
        /// </summary>
        protected void FSChase_UserVector(ref FSObjects.Aircraft.COMPLEX_VECTOR vector)
        {
            // The user's vector is stored before the chase starts, so the aircraft can later be
            // returned to where it was.
            _rtbVector = vector;

            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("FSChase_AIVector: Recording user aircraft vector for Return To Base: {0}", BuildComplexVectorMsg(vector)));
            }

            // A replacement object, when there is one (id greater than zero), is chased instead of
            // the selected object. Zero means no replacement.
            if (_replacementObjectID > 0)
            {
                RequestFsAiChaseVector(_replacementObjectID);
            }
            else
            {
                RequestFsAiChaseVector(_selectedObjectID);
            }
        }

        /// <summary>
        /// Chase action handler. Implements a simple, stateless algorithm to chase a moving AI - but from an offset position.
        /// The Vector Object will be Modified to contain the new vectors
        /// </summary>
        protected void FSChase_AIVector(ref FSObjects.Aircraft.SIMPLE_VECTOR vector)
        {

            // The chase bearing is added to the AI's heading. Example: heading 300 plus bearing 90
            // gives 390, which the wrap below turns into 30.
            double newHeading = vector.trueHeading + _liveSettings.chaseInitialBearing;

            // One subtraction of 360 is done only for values above 359.0. A sum such as 359.5
            // stays unchanged.
            if (newHeading > 359.0)
            {
                newHeading -= 360.0;
            }

            // The offset point is taken from the AI's current position along the new bearing, at
            // the configured chase distance.
            FSObjects.Aircraft.WORLD_COORDINATES chase =
                FSObjects.Coordinates.CalculateCoordinates(
                vector.latitude,
                vector.longitude,
                newHeading,
                _liveSettings.chaseInitialDistance);

            // Only altitude, latitude and longitude are changed. Airspeed and heading stay those
            // of the AI, so the user aircraft flies on alongside it.
            vector.altitude += _liveSettings.chaseAltitudeOffset;
            vector.latitude = chase.latitude;
            vector.longitude = chase.longitude;

            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("FSChase_AIVector: Moving user aircraft to vector {0}", BuildVectorSimpleMsg(vector)));
            }

            // The changed vector is sent to the simulator to move the user aircraft. Because the
            // parameter is passed by ref, the caller also sees these changes.
            SetFsUserSimpleVector(vector);
        }

        /// <summary>
        /// Any view reference other than zero clears _viewObjectID, and zero leaves it as it is.
        /// Every call is traced when tracing is active.
        /// </summary>
        protected void FSViewChanged(uint viewReference)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("View has changed to {0}", viewReference));
            }

            if (viewReference > 0)
            {
                _viewObjectID = 0;
            }
        }

        /// <summary>
        /// Cross-check AI waypoint BGL predictions with actual values from the simulator. Issue a warning if different
        /// </summary>
        void VerifyBglPrediction(DataRow predictedFlight, ref FSObjects.Aircraft.AI_FIXED_DATA_GROUP aiData, uint fsObjectId)
        {
            // Each check below compares one field. When _config.reportValidationExceptions is set,
            // the first mismatch throws an ArgumentException and no later field is checked.
            // Otherwise every mismatch is written to the trace, even when TraceLog.isActive is
            // false.
            FSObjects.FlightSchedule schedule;
            string NotEqualCallsign;
            string NotEqualRegistration;
            string NotEqualArrivalIcao;
            string NotEqualDepartureIcao;
            string NotEqualArrivalTime;
            string NotEqualDepartureTime;
            string NotEqualNlsName;
            string NotEqualFsFlightNumber;
            string NotEqualInternalAircraftName;
            string NotEqualFlightType;
            string NotEqualScheduleType;

            // This gets the actual schedule
            FindScheduleAtSelectedAirport(ref aiData, out schedule);

            // The actual row is built from the live AI data and the schedule found above, so both
            // rows share the FlightsTable column layout.
            DataRow actualFlight = CreateFlightRecord(fsObjectId, ref aiData, schedule);

            #region Callsign check

            // The casts throw if either row holds DBNull or a different type in that column.
            // String != compares by value, not by reference.
            string callSign = (string)actualFlight[(int)FlightsTable.CALLSIGN]; // Actual Callsign

            string predictedCallsign = (string)predictedFlight[(int)FlightsTable.CALLSIGN];

            if (callSign != predictedCallsign)
            {
                NotEqualCallsign =
                    string.Format("Mismatch between predicted BGL callsign {0} and actual AI callsign {1} for AI #{2}#.",
                    predictedCallsign, callSign, fsObjectId);

                if (_config.reportValidationExceptions)
                {
                    throw new ArgumentException(NotEqualCallsign);
                }

                // Mismatch lines carry the "SPOT" marker, so they can be found in the trace.
                TraceLog.Write("VerifyBglPrediction: SPOT " + NotEqualCallsign);
            }

            #endregion
            #region Registration check

            string registration = (string)actualFlight[(int)FlightsTable.REGISTRATION];

            string predictedRegistration = (string)predictedFlight[(int)FlightsTable.REGISTRATION];

            if (registration != predictedRegistration)
            {
                NotEqualRegistration = string.Format(
                        "Mismatch between predicted BGL registration {0} and actual AI registration {1} for AI #{2}#.",
                        predictedRegistration, registration, fsObjectId);

                if (_config.reportValidationExceptions)
                {
                    throw new ArgumentException(NotEqualRegistration);
                }

                TraceLog.Write("VerifyBglPrediction: SPOT " + NotEqualRegistration);
            }

            #endregion
            #region Arrival ICAO check

            string arrivalIcao = (string)actualFlight[(int)FlightsTable.ARRIVAL_ICAO];

            string predictedArrivalIcao = (string)predictedFlight[(int)FlightsTable.ARRIVAL_ICAO];

            if (arrivalIcao != predictedArrivalIcao)
            {
                NotEqualArrivalIcao = string.Format(
                        "Mismatch between predicted BGL Arrival ICAO {0} and actual AI Arrival ICAO {1} for AI #{2}#.",
                        predictedArrivalIcao, arrivalIcao, fsObjectId);

                if (_config.reportValidationExceptions)
                {
                    throw new ArgumentException(NotEqualArrivalIcao);
                }

                TraceLog.Write("VerifyBglPrediction: SPOT " + NotEqualArrivalIcao);
            }

            #endregion
            #region Departure ICAO check

            string departureIcao = (string)actualFlight[(int)FlightsTable.DEPARTURE_ICAO];

            string predictedDepartureIcao = (string)predictedFlight[(int)FlightsTable.DEPARTURE_ICAO];

            if (departureIcao != predictedDepartureIcao)
            {
                NotEqualDepartureIcao = string.Format(
                    "Mismatch between predicted BGL Departure ICAO {0} and actual AI Departure ICAO {1} for AI #{2}#.",
                    predictedDepartureIcao, departureIcao, fsObjectId);

                if (_config.reportValidationExceptions)
                {
                    throw new ArgumentException(NotEqualDepartureIcao);
                }

                TraceLog.Write("VerifyBglPrediction: SPOT " + NotEqualDepartureIcao);
            }

            #endregion
            #region Arrival Time check

            // That's constructed from the BGL generated data...
            uint predictedArrivalTimeMinus5 = ((uint)predictedFlight[(int)FlightsTable.ARRIVAL_TIME]) - 300;
            // The predicted time is reduced by 300 before the window is formed. This unsigned
            // subtraction assumes a predicted value of at least 300.
            uint predictedArrivalTimePlus5 = predictedArrivalTimeMinus5 + 600;

            // ... and this comes from the FS9's data, which is actually a single integer.
            uint arrivalTimeSeconds = (uint)actualFlight[(int)FlightsTable.ARRIVAL_TIME];

            // Accepts an actual time up to 300 either side of the prediction. Example: predicted
            // 36000 gives 35700 to 36300, so 36300 passes and 36400 is reported.
            if ((arrivalTimeSeconds < predictedArrivalTimeMinus5) || (arrivalTimeSeconds > predictedArrivalTimePlus5))
            {
                // Adding 300 back to the lower bound restores the original predicted time for the
                // message.
                NotEqualArrivalTime = string.Format(
                    "Mismatch between predicted BGL Arrival time {0} actual AI Arrival Time {1} for AI #{2}#.",
                        predictedArrivalTimeMinus5 + 300, arrivalTimeSeconds, fsObjectId);

                if (_config.reportValidationExceptions)
                {
                    throw new ArgumentException(NotEqualArrivalTime);
                }

                TraceLog.Write("VerifyBglPrediction: SPOT " + NotEqualArrivalTime);
            }

            #endregion
            #region Departure Time check

            // Uses the same 300-either-side window for the departure time. The predicted departure
            // time must also be at least 300.
            uint predictedDepartureTimeMinus5 = ((uint)predictedFlight[(int)FlightsTable.DEPART_TIME]) - 300;
            uint predictedDepartureTimePlus5 = predictedDepartureTimeMinus5 + 600;

            // The actual departure time is read with an unboxing cast, so the column must hold a
            // uint.
            uint departureTimeSeconds = (uint)actualFlight[(int)FlightsTable.DEPART_TIME];

            if ((departureTimeSeconds < predictedDepartureTimeMinus5) || (departureTimeSeconds > predictedDepartureTimePlus5))
            {
                NotEqualDepartureTime = string.Format(
                    "Mismatch between predicted BGL Departure time {0} actual AI Departure Time {1} for AI #{2}#.",
                        predictedDepartureTimeMinus5 + 300, departureTimeSeconds, fsObjectId);

                if (_config.reportValidationExceptions)
                {
                    throw new ArgumentException(NotEqualDepartureTime);
                }

                TraceLog.Write("VerifyBglPrediction: SPOT " + NotEqualDepartureTime);
            }

            #endregion
            #region NLS Name check

            string nlsName = (string)actualFlight[(int)FlightsTable.NLS_AIRCRAFT_NAME];  // Actual Name

            string nlsNamePredicted = (string)predictedFlight[(int)FlightsTable.NLS_AIRCRAFT_NAME];

            if (nlsName != nlsNamePredicted)
            {
                NotEqualNlsName = string.Format(
                    "Mismatch between predicted BGL NLS Aircraft Name {0} actual Aircraft Name {1} for AI #{2}#.",
                        nlsNamePredicted, nlsName, fsObjectId);

                if (_config.reportValidationExceptions)
                {
                    throw new ArgumentException(NotEqualNlsName);
                }

                TraceLog.Write("VerifyBglPrediction: SPOT " + NotEqualNlsName);
            }

            #endregion
            #region Internal Data Checks

            // Both rows keep an InternalData object in the INTERNAL_DATA column. The four checks
            // below compare its flight number, aircraft name, flight type and schedule type.
            FSObjects.Flights.InternalData predictedFlightInternalData =
                (FSObjects.Flights.InternalData)predictedFlight[(int)FlightsTable.INTERNAL_DATA]; // Predicted Internal data

            FSObjects.Flights.InternalData actualInternalData =
                (FSObjects.Flights.InternalData)actualFlight[(int)FlightsTable.INTERNAL_DATA];

            #region FS Flight Number

            // Flight numbers are compared with != on their declared type. A mismatch is handled
            // like the other fields: it throws or is traced.
            if (actualInternalData.fsFlightNumber != predictedFlightInternalData.fsFlightNumber)
            {
                NotEqualFsFlightNumber = string.Format(
                    "Mismatch between predicted BGL Flight number {0} actual flight number  {1} for AI #{2}#.",
                        predictedFlightInternalData.fsFlightNumber, actualInternalData.fsFlightNumber, fsObjectId);

                if (_config.reportValidationExceptions)
                {
                    throw new ArgumentException(NotEqualFsFlightNumber);
                }

                TraceLog.Write("VerifyBglPrediction: SPOT " + NotEqualFsFlightNumber);
            }

            #endregion
            #region FS Aircraft Name check

            if (actualInternalData.fsAircraftName != predictedFlightInternalData.fsAircraftName)
            {
                NotEqualInternalAircraftName = string.Format(
                "Mismatch between predicted BGL Internal Aircraft Name {0} actual Aircraft Name {1} for AI #{2}#.",
                    predictedFlightInternalData.fsAircraftName, actualInternalData.fsAircraftName, fsObjectId);

                if (_config.reportValidationExceptions)
                {
                    throw new ArgumentException(NotEqualInternalAircraftName);
                }

                TraceLog.Write("VerifyBglPrediction: SPOT " + NotEqualInternalAircraftName);
            }

            #endregion
            #region Flight Type check

            if (actualInternalData.flightType != predictedFlightInternalData.flightType)
            {
                NotEqualFlightType = string.Format(
                    "Mismatch between predicted BGL Flight Type {0} actual Flight Type {1} for AI #{2}#.",
                        predictedFlightInternalData.flightType, actualInternalData.flightType, fsObjectId);

                if (_config.reportValidationExceptions)
                {
                    throw new ArgumentException(NotEqualFlightType);
                }

                TraceLog.Write("VerifyBglPrediction: SPOT " + NotEqualFlightType);
            }

            #endregion
            #region Schedule Type check

            // This is the last check. With exceptions turned off, the method returns normally
            // after tracing any mismatches it found.
            if (actualInternalData.scheduleType != predictedFlightInternalData.scheduleType)
            {
                NotEqualScheduleType = string.Format(
                    "Mismatch between predicted BGL Schedule Type {0} actual Schedule Type {1} for AI #{2}#.",
                        predictedFlightInternalData.scheduleType, actualInternalData.scheduleType, fsObjectId);

                if (_config.reportValidationExceptions)
                {
                    throw new ArgumentException(NotEqualScheduleType);
                }

                TraceLog.Write("VerifyBglPrediction: SPOT " + NotEqualScheduleType);
            }

            #endregion
            #endregion
        }
    }

} // End of namespace
