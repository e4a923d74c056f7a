/*
 * Fills in a partly known AI flight row from UT2 runtime plane data. If UT2 returns no schedule
 * (null data or DBFlightID -1), it marks the row not in service instead. UpdateIncompleteFlight
 * drives the work: cross-checks when tracing is on, route and flight number fill-in, weekly or
 * daily times, the schedule id, the pre-boarding time and, for sleeping aircraft, a departure
 * remark. SetUt2WeeklyTimes turns minutes-into-week schedule times into absolute zulu seconds and
 * local week clocks, choosing the week from the aircraft's state. CopyFlight moves display columns
 * and simulator-derived state from one row onto another after checking identity columns. Every
 * method writes row columns by index alongside a Flights.InternalData record, and the two must
 * stay in step.
 */
using System;
using System.Data;
using System.ServiceModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;



using STB.Messages;
using STB.Ut2SqliteApi;
using STB.Ut2Interface;
using STB.Utilities;
using _exSharing = ExternalSharing;

using FSObjects;


namespace STB.Board
{
public abstract partial class TrafficBoard : Form
{
	/// <summary>
	/// Brings one row up to date from UT2 data. The order matters: route and flight number come
	/// first, then times, which write departure time column 20. Column 20 is read back later for
	/// the pre-boarding calculation and the sleep remark.
	/// </summary>
	private void UpdateIncompleteFlight(uint fsObjectId, DataRow incompleteFlight, Flights.InternalData intData, 
		_exSharing.PlaneInfo ut2FlightData)
	{
		// Verification runs only while tracing is active. Its mismatch exceptions therefore can
		// only be raised when a trace is being written.
		if (TraceLog.isActive)
		{
			TraceLog.Write(String.Format("> UpdateIncompleteFlight: Updating incomplete flight #{0}# from the UT2 data {1}",
				fsObjectId, Ut2Ai.PlaneInfoToString(ut2FlightData)));				
			VerifyIncompleteFlight(fsObjectId, incompleteFlight, ut2FlightData);
		}
		
		// Set before the schedule check. SetNotInService then replaces it with NOT_IN_SERVICE when
		// UT2 has no schedule, so neither path leaves the earlier value.
		intData.scheduleType = Flights.SCHEDULE_TYPE.UT2;
		
		//	UT2 does not have a schedule for the incomplete flight.  This means that it must switch to "not in service' mode.
		//	Move to that state now if this is the case.
		//	Exit this method as no more processing is necessary.
		if(ut2FlightData == null || ut2FlightData.DBFlightID == -1)
		{
			if (TraceLog.isActive)
				TraceLog.Write(String.Format("UpdateIncompleteFlight: UT2 does not have a schedule for this AI #{0}#. Setting Not In Service.", fsObjectId));
			// SetNotInService resets both the row and intData. The early return keeps every later
			// step from indexing into PlaneInfo fields that do not apply here.
			SetNotInService(incompleteFlight, intData);
			
			if (TraceLog.isActive)
				TraceLog.Write("< UpdateIncompleteFlight Not In Service.");
			return;
		}
		
		//	Set ut2flip data.
		intData.prevUT2DbId = ut2FlightData.PrevDBFlightID;
		// Links to the neighbouring UT2 records and the source database. These are kept on intData
		// only and are not written to the row.
		intData.nextUT2DbId = ut2FlightData.NextDBFlightID;
		intData.ut2Database = ut2FlightData.DBPath;
		if (ut2FlightData.IsWeekly)
			intData.ut2ScheduleType = Flights.UT2_SCHEDULE_TYPE.WEEKLY;
		else
			intData.ut2ScheduleType = Flights.UT2_SCHEDULE_TYPE.DAILY;
		//	UT2 does have a schedule.  We need to update our incomplete flight with the schedule information.
				
		string arrivalAirportCode = (string) incompleteFlight[17];
		// Holds the arrival airport in both branches below, because it is needed later for the
		// pre-boarding calculation.
		Airport arrivalAirport;
		
		// An empty code means the row has no destination yet. AirportICAO is expected as
		// "departure,arrival", so element 1 becomes the arrival code and is written to both column
		// 17 and the description in column 7.
		if (arrivalAirportCode == "")
		{
			//	Update arrival airport.
			string[] flightRoute = ut2FlightData.AirportICAO.Split(',');
			arrivalAirportCode = flightRoute[1];
			
			incompleteFlight[17] = arrivalAirportCode;
			arrivalAirport = _cacheManager.airports.Get(arrivalAirportCode, true);

			if(_liveSettings.foldToUpperCase)
				incompleteFlight[7] = arrivalAirport.description.ToUpper();
			else
				incompleteFlight[7] = arrivalAirport.description;
			
			// The arrivals count is raised only when the airport is first assigned here. A row
			// that already had an arrival code is not counted again.
			arrivalAirport.IncreaseArrivalsCount();
			
			if (TraceLog.isActive)
				TraceLog.Write(String.Format("UpdateIncompleteFlight: Updated arrival airport {0} for flight #{1}#.", flightRoute[1], fsObjectId));
		}
		else
			//	The arrival airport is known.  Get the airport record for the arrival.
			arrivalAirport = _cacheManager.airports.Get(arrivalAirportCode, true);

		//	Update flight number.
		if ((intData.flightType == Aircraft.FLIGHT_TYPE.PASSENGER) || (intData.flightType == Aircraft.FLIGHT_TYPE.CARGO))
		{
			// PublicFlightNumber is expected as two comma-separated parts. For "AB,123",
			// fsFlightNumber becomes "123", and column 5 is built by FormatFlightCode from "AB"
			// and "123". Other flight types keep their existing column 5.
			String[] flightNumber = ut2FlightData.PublicFlightNumber.Split(',');

			intData.fsFlightNumber = flightNumber[1];

			incompleteFlight[5] = FormatFlightCode(intData.flightType, flightNumber[0], 
				flightNumber[1]);
			
			if (TraceLog.isActive)
				TraceLog.Write(String.Format("UpdateIncompleteFlight: Updated flight number {0} for flight #{1}#.", incompleteFlight[5], fsObjectId));
		}

		// IsWeekly chose ut2ScheduleType above, and the same flag picks the time converter here,
		// so the two always agree.
		if (ut2FlightData.IsWeekly)
			SetUt2WeeklyTimes(fsObjectId, ut2FlightData, incompleteFlight, intData);
		else
			SetUt2DailyTimes(fsObjectId, ut2FlightData, incompleteFlight, intData);
		
		//  Unique SpOT DB Id
		incompleteFlight[36] = ut2FlightData.DBFlightID;
		
		//	Calculate the spot schedule Id.
		Ut2SqliteData.ID_MAP scheduleTypeMap = _ut2Database.GetScheduleIdMap(ut2FlightData.DBPath);

		// The UT2 record id is offset into the id range that the database's map assigns. With
		// DBFlightID 42 and a range starting at 100000, the schedule id is 100042. It must not
		// pass the map's end, or the method throws before intData.scheduleId is changed.
		uint scheduleId = (uint) ut2FlightData.DBFlightID + scheduleTypeMap.start;
		
		if (scheduleId > scheduleTypeMap.end)
		{
			throw new InvalidOperationException(String.Format("UpdateIncompeteFlight: UT2 dbId {0} exceeds permitted range {1}-{2} in database {3}.", 
				ut2FlightData.DBFlightID, scheduleTypeMap.start, scheduleTypeMap.end, ut2FlightData.DBPath));
		}
		
		if (TraceLog.isActive)
			TraceLog.Write(String.Format("UpdateIncompeteFlight: Using dbId {0}, schedule id {1} from database {2}",
				ut2FlightData.DBFlightID, scheduleId, ut2FlightData.DBPath));

		intData.scheduleId = scheduleId;

		// Called after the schedule id and times are in place and before the pre-boarding time is
		// worked out.
		SetDepartedAtData(fsObjectId, incompleteFlight, intData);

		// The departure code is not filled in by this method, so it must already be present in
		// column 18.
		string departureAirportCode = (string) incompleteFlight[18];
		Airport departureAirport = _cacheManager.airports.Get(departureAirportCode, true);
		
		// Holds the absolute zulu departure seconds written by the times method just called.
		uint fsDepartureTime = (uint) incompleteFlight[20];
		
		//	Calculate the time when the flight should start pre-boarding.
		//	Set this time into our internal state.
		intData.preBoardStartAbsTime = CalcPreboardTime(fsObjectId, Flights.SCHEDULE_TYPE.UT2, fsDepartureTime,
				departureAirport, arrivalAirport);			

		// Only sleeping aircraft get a departure remark here. Their status is derived from how the
		// departure time relates to now.
		if (intData.fsState == "sleep")
		{
			//	Deal with setting the departure status based upon the departure time.
			Flights.NORMALISED_DEPARTURE_STATE normalisedDepartureState = InterpretSleepingDeparture(fsObjectId, intData, fsDepartureTime);
			
			if (TraceLog.isActive)
				TraceLog.Write(String.Format("UpdateIncompeteFlight: setting departure state {0} on sleeping AI #{1}#.", normalisedDepartureState, fsObjectId));
			
			SetDepartureRemark(incompleteFlight, intData, normalisedDepartureState);
		}

		if (TraceLog.isActive)
			TraceLog.Write(String.Format("< UpdateIncompleteFlight depTime:{0}, preBoard:{1}", fsDepartureTime, intData.preBoardStartAbsTime));
	}
	
	/// <summary>
	/// Compares identity fields already in the row against UT2 runtime data. With
	/// reportValidationExceptions set, the first mismatch throws an ArgumentException; otherwise
	/// each mismatch is traced and checking goes on. It does not change the row.
	/// </summary>
	private void VerifyIncompleteFlight(uint fsObjectId, DataRow existingFlight, _exSharing.PlaneInfo ut2FlightData)
	{		
		// No UT2 schedule means there is nothing to compare. The same condition makes
		// UpdateIncompleteFlight switch the row to not in service.
		if (ut2FlightData == null || ut2FlightData.DBFlightID == -1)
		{
			TraceLog.Write(String.Format("VIncompleteFlight: Ignoring flight #{0}# without schedule (ut2 db id -1) will not be checked.", fsObjectId));
			return;
		}
		
		Flights.InternalData intData = (Flights.InternalData) existingFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
		
		String[] flightNumber = ut2FlightData.PublicFlightNumber.Split(',');
		if (flightNumber.Length != 2)
			TraceLog.Write(String.Format("VerifyIncompleteFlight: SPOT Invalid flight number in {0} for AI {1}", 
				Ut2Ai.PlaneInfoToString(ut2FlightData), fsObjectId));
		
		// Checked only when the internal flight number is already known, so a row with no number
		// yet never reports a mismatch.
		if (!String.IsNullOrEmpty(intData.fsFlightNumber) && intData.fsFlightNumber != flightNumber[1])
		{
			String msg = String.Format("Mismatch between Incomplete Flight Number {0} and UT2 Runtime value {1} for AI #{2}#.", 
				intData.fsFlightNumber, flightNumber[1], fsObjectId);
			if (_config.reportValidationExceptions)
				throw new ArgumentException(msg);

			TraceLog.Write("VerifyIncompleteFlight: " + msg);
		}
		
		string callsign = (string) existingFlight[2];

		// The row's callsign is expected in upper case, so it is compared with the upper-cased
		// carrier name. An empty carrier name skips the check.
		if (ut2FlightData.PublicCarrierName != "" && callsign != ut2FlightData.PublicCarrierName.ToUpper())
		{
			String msg = String.Format("Mismatch between Incomplete Flight Callsign {0} and UT2 Runtime value {1} for AI #{2}#.", callsign, 
				ut2FlightData.PublicCarrierName, fsObjectId);
			if (_config.reportValidationExceptions)
				throw new ArgumentException(msg);

			TraceLog.Write("VerifyIncompleteFlight: " + msg);
		}
		
		String[]  routeParts = ut2FlightData.AirportICAO.Split(',');
		
		string arrivalAirport = (string) existingFlight[17];

		// Airport checks are skipped when the row's code is empty, because UpdateIncompleteFlight
		// fills an empty arrival from this same UT2 route.
		if (arrivalAirport != "" && arrivalAirport != routeParts[1])
		{
			String msg = String.Format("Mismatch between incomplete arrival airport {0} and ut2 runtime value {1} for AI #{2}#", arrivalAirport, routeParts[1],
				fsObjectId);
			if (_config.reportValidationExceptions)
				throw new ArgumentException(msg);

			TraceLog.Write("VerifyIncompleteFlight: " + msg);
		}
		
		string departureAirport = (string) existingFlight[18];

		if (departureAirport != "" && departureAirport != routeParts[0])
		{
			String msg = String.Format("Mismatch between incomplete departure airport {0} and ut2 runtime value {1} for AI #{2}#", departureAirport, routeParts[0],
				fsObjectId);
			if (_config.reportValidationExceptions)
				throw new ArgumentException(msg);

			TraceLog.Write("VerifyIncompleteFlight: " + msg);
		}
		
		string tailNumber = (string) existingFlight[15];

		// Tail numbers must match exactly, including case. Aircraft titles below are compared
		// ignoring case.
		if (tailNumber != ut2FlightData.TailNumber)
		{
			String msg = String.Format("Mismatch between incomplete registration {0} and ut2 runtime value {1} for AI #{2}#", tailNumber, ut2FlightData.TailNumber,
				fsObjectId);
			if (_config.reportValidationExceptions)
				throw new ArgumentException(msg);

			TraceLog.Write("VerifyIncompleteFlight: " + msg);
		}
		
		string title = (string) existingFlight[25];

		if (title.ToUpper() != ut2FlightData.AircraftTypeName.ToUpper())
		{	
			String msg = String.Format("Mismatch between incomplete aircraft title {0} and ut2 runtime value {1} for AI #{2}#", title, ut2FlightData.AircraftTypeName,
				fsObjectId);
			if (_config.reportValidationExceptions)
				throw new ArgumentException(msg);

			TraceLog.Write("VerifyIncompleteFlight: SPOT " + msg);
		}
	}

	/// <summary>
	/// Turns a row into a placeholder. Text columns get a "not in service" label, times and ids get
	/// sentinel values, and intData is given a termination time after which it can be dropped.
	/// </summary>
	private void SetNotInService(DataRow existingFlight, Flights.InternalData intData)
	{
		// Follows the same upper-case display setting used for the other board text.
		if(_liveSettings.foldToUpperCase) {
			existingFlight[8] = "NOT IN SERVICE";
			existingFlight[9] = "NOT IN SERVICE";
			existingFlight[7] = "NOT IN SERVICE";
			existingFlight[23] = "NOT IN SERVICE";
		}
		else {
			existingFlight[8] = "Not in Service";
			existingFlight[9] = "Not in Service";
			existingFlight[7] = "Not in Service";
			existingFlight[23] = "Not in Service";
		}
		
		// "N/A" is written for times and flight number as literal text in both cases; only the
		// labels above are upper-cased.
		existingFlight[1] = "N/A";	// formattedTimeArrival;
		existingFlight[0] = "N/A";	// formattedTimeDepart;
		existingFlight[5] = "N/A";	// formattedFlightNumber;
		
		existingFlight[37] = true;	// showConventionalArrival flag to "True" (to position arrival next to departure info stream).

		intData.normalisedArrivalState = Flights.NORMALISED_ARRIVAL_STATE.NOT_IN_SERVICE;
		intData.normalisedDepartureState = Flights.NORMALISED_DEPARTURE_STATE.NOT_IN_SERVICE;
		intData.fsState = "sleep";
		// Termination is set relative to the current sim time. With absoluteTime 1000 and
		// notInServicePeriod 600, it ends at 1600.
		intData.terminationAbsTime = _simTime.absoluteTime + _liveSettings.notInServicePeriod;
		
		// MaxValue and -1 act as "no time" and "no UT2 record" markers on both the row and
		// intData. Preboarding is also pushed to uint.MaxValue, so it is never reached.
		existingFlight[22] = ushort.MaxValue; // arrivalDaySeconds
		existingFlight[31] = false;	// usingAnimationDolly
		existingFlight[21] = ushort.MaxValue; // departureDaySeconds
		existingFlight[19] = uint.MaxValue;	// arrivalTimeAbs
		existingFlight[20] = uint.MaxValue;	// departureTimeAbs
		existingFlight[36] = -1;	// ut2DbId
		
		intData.arrivalDaySeconds = -1;
		intData.departureDaySeconds = -1;
		intData.nextUT2DbId = -1;
		intData.preBoardStartAbsTime = uint.MaxValue;
		intData.prevUT2DbId = -1;
		intData.fsFlightNumber = "N/A";
		intData.scheduleType = Flights.SCHEDULE_TYPE.NOT_IN_SERVICE;
		intData.scheduleId = 0;
		
		// Counts every row switched to not in service. A row passed in twice is counted twice.
		_notInService++;
	}

	/// <summary>
	/// Grafts a row built from simulator data onto its predicted counterpart. It copies display and
	/// gate columns plus the live internal state, and compares title, aircraft type, callsign,
	/// registration, flight type, localised flight type and airline name. Schedule fields on the
	/// predicted row are not copied, so the predicted timetable stays in effect.
	/// </summary>
	private void CopyFlight(DataRow incompleteFlight, DataRow predictedFlight)
	{
		//	Update Managed airline status
		predictedFlight[29] = incompleteFlight[29];		//	isManaged
		predictedFlight[26] = incompleteFlight[26];		//	displayColour
		predictedFlight[11] = incompleteFlight[11];		//	airlineIsManaged
		predictedFlight[13] = incompleteFlight[13];		//	fleetMember

		//	Parking number
		predictedFlight[9] = incompleteFlight[9];
		
		// Both InternalData objects come from the rows' internal-details column. Changes made to
		// predictedData below are changes to the object the predicted row holds.
		Flights.InternalData predictedData = (Flights.InternalData) predictedFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
		Flights.InternalData incompleteData = (Flights.InternalData) incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];

		//	Check (int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE mismatch
		if((string)predictedFlight[25] != (string)incompleteFlight[25]) {
			// The object ids are read only to label the message. The same pattern repeats for each
			// comparison below.
			uint predictedId = (uint) predictedFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
			uint incompleteId = (uint) incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
			String msg = String.Format(
				"AIRCRAFT_TITLE mismatch between incomplete flight {0},{1} and predicted flight {2},{3}.",
				incompleteId, incompleteFlight[25], predictedId, predictedFlight[25]);
			// When this throws, columns copied earlier in the method have already been overwritten
			// on the predicted row, so the graft is left half done.
			if (_config.reportValidationExceptions)
				throw new ArgumentException(msg);

			if(TraceLog.isActive)	TraceLog.Write("CopyFlight: " + msg);
		}
		
		// A null aircraft type is traced and skipped rather than compared, because casting
		// DBNull.Value to string would throw InvalidCastException.
		if(predictedFlight[14] == DBNull.Value)
		{
			if (TraceLog.isActive)
			{
				uint predictedId = (uint) predictedFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
				TraceLog.Write(String.Format("CopyFlight: Predicted Aircraft type is NULL for prediction {0}", predictedId));
			}
		}
		else if((string)predictedFlight[14] != (string)incompleteFlight[14])
		{
			uint predictedId = (uint) predictedFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
			uint incompleteId = (uint) incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
			String msg = String.Format(
				"AIRCRAFT_TYPE mismatch between incomplete flight {0},{1} and predicted flight {2},{3}.",
				incompleteId, incompleteFlight[14], predictedId, predictedFlight[14]);
			if (_config.reportValidationExceptions)
				throw new ArgumentException(msg);

			if(TraceLog.isActive)	TraceLog.Write("CopyFlight: " + msg);
		}
		
		//	Mismatch on ATC_AIRLINE
		if((string)predictedFlight[2] != (string)incompleteFlight[2]) {
			uint predictedId = (uint) predictedFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
			uint incompleteId = (uint) incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
			String msg = String.Format(
				"ATC_AIRLINE mismatch between incomplete flight {0},{1} and predicted flight {2},{3}.",
				incompleteId, incompleteFlight[2], predictedId, predictedFlight[2]);
			if (_config.reportValidationExceptions)
				throw new ArgumentException(msg);

			if(TraceLog.isActive)	TraceLog.Write("CopyFlight: " + msg);
		}
		
		//	Mismatch on ATC_ID
		if((string)predictedFlight[15] != (string)incompleteFlight[15]) {
			uint predictedId = (uint) predictedFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
			uint incompleteId = (uint) incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
			String msg = String.Format(
				"ATC_ID mismatch between incomplete flight {0},{1} and predicted flight {2},{3}.",
				incompleteId, incompleteFlight[15], predictedId, predictedFlight[15]);
			if (_config.reportValidationExceptions)
				throw new ArgumentException(msg);

			if(TraceLog.isActive)	TraceLog.Write("CopyFlight: " + msg);
		}

		//	Set fsIdString for grafted flight
		predictedFlight[34] = incompleteFlight[34];
		
		//	Set preferredNoise for grafted flight.
		predictedFlight[31] = incompleteFlight[31];

		//	Set operetating gate for grafted flight
		predictedFlight[27] = incompleteFlight[27];
		
		//	Set preferredBoarding gate for grafted flight
		predictedFlight[10] = incompleteFlight[10];
		
		// Columns 12 and 8 are copied without any check.
		predictedFlight[12] = incompleteFlight[12];
		predictedFlight[8] = incompleteFlight[8];
		
		//  Check the flight type
		if(!(((Aircraft.FLIGHT_TYPE) predictedFlight[35]) == ((Aircraft.FLIGHT_TYPE) incompleteFlight[35])))
		{
			// Flight type is compared after casting both cells to Aircraft.FLIGHT_TYPE. Each cell
			// must therefore hold that enum, or the cast throws.
			uint predictedId = (uint) predictedFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];				
			uint incompleteId = (uint) incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];

			String msg = String.Format(
				"FLIGHT_TYPE mismatch between incomplete flight {0},{1} and predicted flight {2},{3}.",
				incompleteId, incompleteFlight[35], predictedId, predictedFlight[35]);
			if (_config.reportValidationExceptions)
				throw new ArgumentException(msg);

			if(TraceLog.isActive)	TraceLog.Write("CopyFlight: SPOT " + msg);
		}
		
		//	Set cubicle detail from incomplete flight.
		predictedFlight[30] = incompleteFlight[30];

		// Compared, and column 23 is then overwritten from the incomplete flight whatever the
		// result.
		if((string)predictedFlight[24] != (string)incompleteFlight[24])
		{
			uint predictedId = (uint) predictedFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];				
			uint incompleteId = (uint) incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
			
			String msg = String.Format(
				"NLS_FLIGHT_TYPE mismatch between incomplete flight {0},{1} and predicted flight {2},{3}.",
				incompleteId, incompleteFlight[24], predictedId, predictedFlight[24]);
			if (_config.reportValidationExceptions)
				throw new ArgumentException(msg);

			if(TraceLog.isActive)	TraceLog.Write("CopyFlight: SPOT " + msg);
		}
		
		predictedFlight[23] = incompleteFlight[23];		// localised Flight Type
		
		// A mismatch in the public airline name is reported, but column 3 on the predicted row is
		// left unchanged.
		if((string)predictedFlight[3] != (string)incompleteFlight[3])
		{
			uint predictedId = (uint) predictedFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
			uint incompleteId = (uint) incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
			
			String msg = String.Format(
				"PUBLIC_AIRLINE_NAME mismatch between incomplete flight {0},{1} and predicted flight {2},{3}.",
				incompleteId, incompleteFlight[3], predictedId, predictedFlight[3]);
			if (_config.reportValidationExceptions)
				throw new ArgumentException(msg);

			if(TraceLog.isActive)	TraceLog.Write("CopyFlight: " + msg);
		}
		
		// From here on, only fields set from live simulator state are copied. Schedule id,
		// schedule type, flight number, day seconds and preboard time remain those of the
		// predicted flight.
		predictedFlight[28] = incompleteFlight[28];		//	randomiseGate
		
		//	Update our predicteded flight with valid state extracted
		//	from the simulator prior to creation.
		predictedData.arrivalParking = incompleteData.arrivalParking;
		predictedData.arrivalRunway = incompleteData.arrivalRunway;
		predictedData.coordinates = incompleteData.coordinates;
		predictedData.delayedArrival = incompleteData.delayedArrival;
		predictedData.departedAtAbsTime = incompleteData.departedAtAbsTime;
		predictedData.departedAtDaySeconds = incompleteData.departedAtDaySeconds;
		predictedData.departedAtWeekDay = incompleteData.departedAtWeekDay;
		predictedData.departureFlapsDeployed = incompleteData.departureFlapsDeployed;
		predictedData.departureRunway = incompleteData.departureRunway;
		predictedData.fsState = incompleteData.fsState;
		predictedData.initialFsState = incompleteData.initialFsState;
		predictedData.landedAtDaySeconds = incompleteData.landedAtDaySeconds;
		predictedData.landedAtWeekDay = incompleteData.landedAtWeekDay;
		predictedData.mimimumSeparationChecked = incompleteData.mimimumSeparationChecked;
		predictedData.normalisedArrivalState = incompleteData.normalisedArrivalState;
		predictedData.normalisedDepartureState = incompleteData.normalisedDepartureState;
		predictedData.postFlightAbsTime = incompleteData.postFlightAbsTime;
		predictedData.preFlightAbsTime = incompleteData.preFlightAbsTime;
		predictedData.replacedBy = incompleteData.replacedBy;
		predictedData.replaces = incompleteData.replaces;
		predictedData.scheduleTimeZone = incompleteData.scheduleTimeZone;
		predictedData.slewActive = incompleteData.slewActive;
		predictedData.slewAppliedForPost = incompleteData.slewAppliedForPost;
		predictedData.slewAppliedForPre = incompleteData.slewAppliedForPre;
		predictedData.terminationAbsTime = incompleteData.terminationAbsTime;
	}
	
	/// <summary>
	/// Converts UT2 weekly times, given as minutes since the start of the week, into absolute zulu
	/// seconds (columns 20 and 19), local sim days (columns 21 and 22) with intData day seconds,
	/// and display strings (columns 0 and 1).
	/// </summary>
	private void SetUt2WeeklyTimes(uint fsObjectId, _exSharing.PlaneInfo ut2FlightData, DataRow existingFlight, Flights.InternalData intData)
	{
		// Works on a local copy of the week start, so moving the flight to last or next week does
		// not change the shared field.
		uint simWeekStartAbsZuluTime = _simWeekStartAbsZuluTime;
		
		if (TraceLog.isActive)
			TraceLog.Write(String.Format("> SetUt2WeeklyTimes(): AI #{0}#, AbsoluteZuluWeekMinutes:{1} Absolute Zulu Time at start of period:{2}",
				fsObjectId, _simAbsZuluWeekMinutes, simWeekStartAbsZuluTime));
		
		//	Calculate flight duration in minutes.
		uint flightDurationMinutes;
		// An arrival not later than departure is taken to wrap past the week end. With a
		// 10080-minute week, departure 10000 and arrival 30 give 80 + 30 = 110 minutes. Equal
		// times give a full week.
		if(ut2FlightData.ArrTime > ut2FlightData.DepTime)
			flightDurationMinutes = (uint) (ut2FlightData.ArrTime - ut2FlightData.DepTime);
		else
			flightDurationMinutes = (uint) (FsTime.MINUTES_PER_WEEK - ut2FlightData.DepTime + ut2FlightData.ArrTime);

		// The state decides which week the schedule belongs to.
		Flights.NORMALISED_FLIGHT_STATE flightState = Flights.NormaliseFlightState (intData.fsState);

		//	State is not definitive.  This probably because the flight has just split from an AI flight during a change of heading - which can change from
		//	ground state to air state.  Sometimes the sim gives the state as the current state, sometimes it gives the desired state held in the .flt file.
		//	Unknown - try initial state
		if(flightState == Flights.NORMALISED_FLIGHT_STATE.UNKNOWN)
		{
			if (TraceLog.isActive)
			{
				TraceLog.Write(String.Format("SetUt2WeeklyTimes(): AI #{0}# cannot determine HLS from state {1}.  Trying initial state {2}.",
					fsObjectId, intData.fsState, intData.initialFsState));
			}
			// If the initial state cannot be read either, the state stays UNKNOWN and the default
			// branch leaves the current week in place.
			flightState = Flights.NormaliseFlightState (intData.initialFsState);
		}

		if (TraceLog.isActive)
			TraceLog.Write(String.Format("SetUt2WeeklyTimes(): AI #{0}# has flight time {1}, high level state {2}", fsObjectId, flightDurationMinutes, flightState));

		// Each case moves the week start only when needed. Departure is then derived from this
		// start, and arrival is derived from departure.
		switch (flightState)
		{
			case Flights.NORMALISED_FLIGHT_STATE.INBOUND:
				//	Inbounds are cast to occur in the past.  But they must complete now.
				//	This is only possible if we cast the inbound to occur last week, given that it cannot have departed yet.
				if (ut2FlightData.DepTime > _simAbsZuluWeekMinutes)
				{
					// An inbound aircraft whose scheduled departure is still ahead this week must
					// have left last week. For example, DepTime 3000 against a current 2000 moves
					// the start back one week, putting departure in the past.
					simWeekStartAbsZuluTime -= FsTime.SECONDS_PER_WEEK;
					
					if (TraceLog.isActive)
						TraceLog.Write(String.Format("SetUt2WeeklyTimes(): Inbound AI #{0}# cast to occur last week, starting at {1}.",
							fsObjectId, simWeekStartAbsZuluTime));
				}
				
				break;

			case Flights.NORMALISED_FLIGHT_STATE.SLEEP:
				//	We should schedule the departure to occur in the future.
				if (ut2FlightData.DepTime < _simAbsZuluWeekMinutes)
				{
					// A sleeping aircraft whose departure has already passed this week waits for
					// next week. Equal minutes keep it in this week.
					simWeekStartAbsZuluTime += FsTime.SECONDS_PER_WEEK;
					
					if (TraceLog.isActive)
						TraceLog.Write(String.Format("SetUt2WeeklyTimes(): Sleep AI #{0}# departure scheduled for next week.", fsObjectId));
				}
				else
				{
					if (TraceLog.isActive)
						TraceLog.Write(String.Format("SetUt2WeeklyTimes(): Sleep AI #{0}# departure schedlued for this week.", fsObjectId));
				}
				
				break;

			case Flights.NORMALISED_FLIGHT_STATE.ENROUTE:
			// For aircraft on the move, departure is tried one week earlier, as scheduled, and one
			// week later. The candidate nearest to now by minutes wins.
			case Flights.NORMALISED_FLIGHT_STATE.OUTBOUND:
				//	Calculate an adjustment factor for the sim schedule period which minimises the difference between the sim zulu date
				//	and the flight zulu date.
				
				//	We have three options:-
				//		Use the time plus the week.
				//		Use the time minus the week.
				//		Use the current time.
				int dateDeltaLastWeek = ut2FlightData.DepTime - FsTime.MINUTES_PER_WEEK;
				int dateDeltaNextWeek = ut2FlightData.DepTime + FsTime.MINUTES_PER_WEEK;

				uint[] deltaMinutes = new uint[3];
				deltaMinutes[0] = FsTime.CalculateDifference (dateDeltaLastWeek, _simAbsZuluWeekMinutes);
				deltaMinutes[1] = FsTime.CalculateDifference (ut2FlightData.DepTime, _simAbsZuluWeekMinutes);
				deltaMinutes[2] = FsTime.CalculateDifference (dateDeltaNextWeek, _simAbsZuluWeekMinutes);
				
				if (TraceLog.isActive)
					TraceLog.Write(String.Format("SetUt2WeeklyTimes(): Outbound/Enroute AI #{0}# has deltas {1},{2},{3}", fsObjectId, deltaMinutes[0], 
						deltaMinutes[1], deltaMinutes[2]));
				
				// A strict less-than test keeps the earlier candidate on a tie, so last week beats
				// this week and this week beats next week.
				int bestIndex = 0;
				uint smallestDelta = deltaMinutes[0];
				
				for(int delta=1; delta<3; delta++)
				{
					if(deltaMinutes[delta] < smallestDelta)
					{
						smallestDelta = deltaMinutes[delta];
						bestIndex = delta;
					}
				}
				
				// The offset array is indexed in the same order as the deltas: last week, this
				// week, next week.
				simWeekStartAbsZuluTime = (uint) (simWeekStartAbsZuluTime + _weeklyPeriodOffset[bestIndex]);
				
				if (TraceLog.isActive)
					TraceLog.Write(String.Format("SetUt2WeeklyTimes(): AI #{0}# linking to week:{1} AbsoluteZulueStartTime:{2}.", fsObjectId, _weeklyPeriodOffset[bestIndex], simWeekStartAbsZuluTime));
				
				break;

			default:
				if (TraceLog.isActive)
					TraceLog.Write(String.Format("SetUt2WeeklyTimes(): SPOT could not adjust schedule period for AI #{0}#", fsObjectId));
				break;
		}

		//	Calibrate the departure ZULU time based upon the newly determined weekly period start time.
		uint departureZuluTime = (uint) (ut2FlightData.DepTime * 60) + simWeekStartAbsZuluTime;		
		// Departure in absolute zulu seconds. DepTime 1500 gives 90000 seconds after the chosen
		// week start.
		existingFlight[20] = departureZuluTime;
	
		//	Set the day and seconds on the WEEK_CLOCK format using the schedule time.
		int departurePlanDay = ut2FlightData.DepTime / FsTime.MINUTES_PER_DAY;
		// The plan day is the whole-day part of DepTime. It is converted to the simulator's day
		// numbering before the time zone is applied.
		departurePlanDay = FsTime.ConvertPlanDayToSimDay (departurePlanDay);
		// The remainder is taken before multiplying. With a 1440-minute day, DepTime 1500 gives
		// day 1 and (1500 % 1440) * 60 = 3600 seconds.
		int departurePlanDaySeconds = ut2FlightData.DepTime % FsTime.MINUTES_PER_DAY * 60;
			
		FsTime.DAY_AND_SECONDS scheduleDeparture = FsTime.ConvertZuluToLocal (departurePlanDay, departurePlanDaySeconds, _simTime.timeZoneOffset);

		// The week clock is built from local day and seconds, relative to the current local sim
		// day. Only its simDays go into the row; its daySeconds go into intData.
		FsTime.WEEK_CLOCK departureClock = new FsTime.WEEK_CLOCK (scheduleDeparture.day, scheduleDeparture.seconds, _simTime.localSimDay);
		
		existingFlight[21] = departureClock.simDays;
		intData.departureDaySeconds = departureClock.daySeconds;			

		if (TraceLog.isActive)
			TraceLog.Write(String.Format("SetUt2WeeklyTimes(): Set departure time {0} using abs {1}, timeZone {2} and week scale {3}" +
				" on AI #{4}#.", departureClock, departureZuluTime, _simTime.timeZoneOffset, ut2FlightData.DepTime, fsObjectId));

		//	Determine the arrival time in the ZULU epoch via calibration with the week.
		uint arrivalZuluTime = departureZuluTime + (flightDurationMinutes * 60);
		// Arrival is departure plus the duration, not ArrTime placed on the week. This keeps it
		// after departure when the flight crosses the week end.
		existingFlight[19] = arrivalZuluTime;

		//	Set arrival WEEK_CLOCK time from planned time (in minutes since 00:00 simday 0).
		int arrivalPlanDay = ut2FlightData.ArrTime / FsTime.MINUTES_PER_DAY;
		arrivalPlanDay = FsTime.ConvertPlanDayToSimDay (arrivalPlanDay);
		// Same split into day and seconds as for departure, applied to ArrTime.
		int arrivalPlanDaySeconds = ut2FlightData.ArrTime % FsTime.MINUTES_PER_DAY * 60;

		FsTime.DAY_AND_SECONDS scheduleArrival = FsTime.ConvertZuluToLocal (arrivalPlanDay, arrivalPlanDaySeconds, _simTime.timeZoneOffset);

		FsTime.WEEK_CLOCK arrivalClock = new FsTime.WEEK_CLOCK (scheduleArrival.day, scheduleArrival.seconds, _simTime.localSimDay);
		
		existingFlight[22] = arrivalClock.simDays;
		intData.arrivalDaySeconds = arrivalClock.daySeconds;			

		if (TraceLog.isActive)
			TraceLog.Write(String.Format("< SetUt2WeeklyTimes(): Set arrival time {0} using abs {1}, timeZone {2} and week scale {3}" +
					" on AI #{4}#.", arrivalClock, arrivalZuluTime, _simTime.timeZoneOffset, ut2FlightData.ArrTime, fsObjectId));

		// The displayed departure and arrival texts follow the board's upper-case setting.
		if (_liveSettings.foldToUpperCase)
		{
			existingFlight[0] = departureClock.display.ToUpper();
			existingFlight[1] = arrivalClock.display.ToUpper();
		}
		else
		{
			existingFlight[0] = departureClock.display;
			existingFlight[1] = arrivalClock.display;
		}
	}

}
}
