/*
 * Fills the flight details form for a chosen AI aircraft and handles the board's actions on that
 * aircraft: sending it to its stand, opening Settings, toggling slew, listening on COM1 and
 * switching camera views. Next and previous legs come from one of two sources: BGL flight plans
 * held by cached Airport objects, linked through nextId/prevId, or UT2 database records addressed
 * by nextUT2DbId/prevUT2DbId. Most handlers resolve their target from _selectedObjectID, but
 * several prefer _replacementObjectID when it is above zero. COM1 listening runs in order:
 * ListenAI picks the AI and, if no backup exists, asks for the user's frequency. FSBeginListenAI
 * stores that backup and starts AI updates, FSAIComFrequency retunes the user radio on each
 * update, and ResetListenAI cancels updates, optionally restores the backup and then clears it.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using STB.Utilities;
using STB.Messages;
using STB.Simulator;
using static STB.Utilities.FsTime;
using static STB.Utilities.FsScaledTime;

using STB.FsRadio;
using FSObjects;
using STB.Ut2Interface;
using STB.Ut2SqliteApi;

namespace STB.Board
{
	public abstract partial class TrafficBoard : System.Windows.Forms.Form
	{
		/// <summary>
		/// Finds the leg after the current one from BGL plans. First it takes the current departure
		/// plan at the row's departure airport, chosen by ATC id and flightPlanId. It then follows
		/// that plan's nextId at the arrival airport and fills the three Next fields. Any missing
		/// link returns early with, at most, a trace line, so the Next controls stay in whatever
		/// state they had.
		/// </summary>
		private void PopulateNextBglFlightDetails(FlightDetailsForm fdPanel,
												  DataRow flight,
                                                  uint flightPlanId)
		{
			// The schedule object stored in the row supplies the schedule id, aircraft name,
			// departure seconds and schedule time zone used below.
			FSObjects.Flights.InternalData sch = (FSObjects.Flights.InternalData) flight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];

			// Use flight plan identifier to find current flight plan.
			string flightNumber = (string) flight[(int)AI_DATA_TABLE_COLUMNS.ATC_ID];


			// Find current plan
			if (flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO] == DBNull.Value)
			{
				// Without a departure airport the current plan cannot be located, so nothing is
				// shown; the reason is written only when tracing is on.
				if (TraceLog.isActive)
				{
					TraceLog.Write(string.Format("PopulateNextFlightDetails: No departure airport for AI #{0}#.", _selectedObjectID));
				}
				return;
			}
			string currentAirport = (string) flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];

            // Airports are cached..
            Airport currentAirportObject = _cacheManager.airports.Get(currentAirport, false);
            // The current plan is needed only for its nextId, which links to the following leg.
            FlightPlan currentPlan = currentAirportObject.GetDeparturePlan(flightNumber, flightPlanId);
			if (currentPlan == null)
			{
				if (TraceLog.isActive)
				{
					TraceLog.Write(string.Format("PopulateNextFlightDetails: Cannot find departure flight plan {0} from airport {1} for AI #{2}#.", sch.scheduleId, currentAirportObject, _selectedObjectID));
				}
				return;
			}

			//
			// We can find next plan
			//
			string airline = (string) flight[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME];

			// The airline configuration gives the flight type and IATA code that FormatFlightCode
			// combines with the next plan's flight number.
			Airline.CONFIGURATION_DATA airlineData = GetAirlineData(airline, sch.fsAircraftName, flightNumber);

			// The current leg's arrival airport is where the next leg departs, so the next plan is
			// searched there.
			string nextAirport = (string) flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];

			Airport nextAirportObject = _cacheManager.airports.Get(nextAirport, false);

			// Now search next airport for next departure time
			ushort isoWeek = (ushort) flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_DAY_OF_THE_WEEK];

            // The lookup uses the ATC id together with currentPlan.nextId.
            FlightPlan nextPlan = nextAirportObject.FindNextDeparturePlan(flightNumber, currentPlan.nextId);

			// EnableNextFlightDetails is only reached after this check, so a missing next plan
			// leaves the Next group as it was.
			if (nextPlan == null)
			{
				if (TraceLog.isActive)
				{
					TraceLog.Write(string.Format("PopulateNextFlightDetails: Cannot find departure flight plan at arrival airport for #{0}# at {1}", _selectedObjectID, nextAirportObject));
				}
				return;
			}

			// Set the 'enabled' flags.
			EnableNextFlightDetails(fdPanel);

			// Ok, time to populate the form fields.
			// Lets create the clocks that we will need.
            DAY_AND_SECONDS departureTime = new DAY_AND_SECONDS((int)isoWeek, sch.departureDaySeconds);
            // The clocks are anchored on the current departure (ISO weekday plus
            // departureDaySeconds), the local sim day and the schedule's time zone. The configured
            // arrival offset in minutes is applied to the arrival clock. departureTime is passed
            // by ref and may be changed by the call.
            FlightScheduleTimes times = new FlightScheduleTimes(nextPlan, _simTime.localSimDay, sch.scheduleTimeZone);
			times.CalculateNextClocks(ref departureTime, _liveSettings.arrivalOffsetMinutes);


			// And now populate
            fdPanel.NextFlightData.Text = FormatFlightCode(airlineData.flightType, airlineData.iataCode, nextPlan.flightNumber);
			// When tracing, the plan id is appended for diagnosis, giving a value such as "code
			// (id)".
			if (TraceLog.isActive)
			{
				fdPanel.NextFlightData.Text = string.Format("{0} ({1})", fdPanel.NextFlightData.Text, nextPlan.id);
			}

            // The next departure is shown at the current leg's arrival airport, using its
            // description and ICAO code.
            Airport airportDataBlock = nextAirportObject;
			fdPanel.NextDepartureData.Text = string.Format("{0} {1} ({2})", times.departureClock.display, airportDataBlock.description, airportDataBlock.icaoCode);

			// The next plan's remoteAirport is its destination. The arrival line prints this
			// string as the code rather than the looked-up airport's icaoCode.
			string arrivalAirport = nextPlan.remoteAirport;

            Airport apDataBlock = _cacheManager.airports.Get(arrivalAirport, false);
			fdPanel.NextArrivalData.Text = string.Format("{0} {1} ({2})", times.arrivalClock.display, apDataBlock.description, arrivalAirport);

		} // PopulateNextBglFlightDetails()


		/// <summary>
		/// Builds the next leg from the UT2 database rather than BGL plans. A nextUT2DbId of -1
		/// shows "Not In Service". A missing record returns silently, and an unknown database name
		/// throws. The Next controls are enabled only after every field has been set, so either
		/// early exit leaves them disabled by this method.
		/// </summary>
		private void PopulateNextUt2FlightDetails(FlightDetailsForm fdPanel,
												  DataRow flight)
		{
			// Find the database to allow us to get the next flight info.
			FSObjects.Flights.InternalData sch = (FSObjects.Flights.InternalData) flight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];

			// -1 is the marker for no following flight in service.
			if (sch.nextUT2DbId == -1)
			{
				fdPanel.NextFlightData.Text = "Not In Service";
				return;
			}

			// Use next in-service details..
			Ut2DbFlightData ut2Flight = _ut2Database.GetFlight(sch.ut2Database, sch.nextUT2DbId);

			// A missing UT2 record leaves NextFlightData with whatever text it already had.
			if (ut2Flight == null)
			{
				return;
			}

			// The flight type comes from the row's FLIGHT_TYPE column, not from airline
			// configuration as in the BGL path.
			Aircraft.FLIGHT_TYPE flightType = (Aircraft.FLIGHT_TYPE) flight[(int)AI_DATA_TABLE_COLUMNS.FLIGHT_TYPE];

            // The carrier code and flight number come from the UT2 record.
            fdPanel.NextFlightData.Text = FormatFlightCode(flightType, ut2Flight.carrierCode, ut2Flight.flightNumber);
			if (TraceLog.isActive)
			{
				fdPanel.NextFlightData.Text = string.Format("{0} ({1})", fdPanel.NextFlightData.Text, sch.nextUT2DbId);
			}

			// The repeat period is derived from the database name. NO_VALUE means the name was not
			// recognised, and the exception propagates to the caller of this method.
			REPEAT_PERIOD repeatPeriod = _ut2Database.ToRepeatPeriod(sch.ut2Database);

			if (repeatPeriod == REPEAT_PERIOD.NO_VALUE)
			{
				throw new InvalidOperationException(string.Format("PopulateNextUt2FlightDetails: Invalid database name {0} for flight {1}.", sch.ut2Database, sch.scheduleId));
			}

			// Create a 'temporary' repeat period
            StbTime stbTime = new StbTime(repeatPeriod, ut2Flight.depTime, ut2Flight.arrTime);

			// Expand departure time to local equivalent.
			stbTime.ExpandDepartureToLocal(ref _simTime, 0);



			// Now get the clocks
			ushort isoWeek = (ushort) flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_DAY_OF_THE_WEEK];

            // The plan is built only to carry the UT2 times into FlightScheduleTimes, so both
            // airport strings are null.
            FlightPlan ut2Plan = new FlightPlan(stbTime, (string) null, (string) null);
			DAY_AND_SECONDS departureTime = new DAY_AND_SECONDS((int)isoWeek, sch.departureDaySeconds);

            FlightScheduleTimes times = new FlightScheduleTimes(ut2Plan, _simTime.localSimDay, sch.scheduleTimeZone);
			// An arrival offset of zero is passed here, whereas the BGL path passes
			// _liveSettings.arrivalOffsetMinutes.
			times.CalculateNextClocks(ref departureTime, (ushort) 0);


            // Both airports are taken from the UT2 record, not from the row, and each line shows
            // the airport object's icaoCode.
            Airport airportDataBlock = _cacheManager.airports.Get(ut2Flight.depAirport, false);
			fdPanel.NextDepartureData.Text = string.Format("{0} {1} ({2})", times.departureClock.display, airportDataBlock.description, airportDataBlock.icaoCode);

            Airport apDataBlock = _cacheManager.airports.Get(ut2Flight.arrAirport, false);
			fdPanel.NextArrivalData.Text = string.Format("{0} {1} ({2})", times.arrivalClock.display, apDataBlock.description, apDataBlock.icaoCode);

			// Enabling comes last, so the group lights up only when all three fields are filled.
			EnableNextFlightDetails(fdPanel);

		} // PopulateNextUt2FlightDetails()


		/// <summary>
		/// Previous-leg counterpart of the UT2 method, using prevUT2DbId and CalculatePrevClocks.
		/// Unlike the next-leg version, it enables the Previous controls as soon as the record is
		/// found, before the repeat-period check can throw.
		/// </summary>
		private void PopulatePreviousUt2FlightDetails(FlightDetailsForm fdPanel,
													  DataRow flight)
		{
			// Find the database to allow us to get the previous flight info.
			FSObjects.Flights.InternalData sch = (FSObjects.Flights.InternalData) flight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];

			// The raw id is written first. It is replaced by "Not In Service" for -1 or by the
			// formatted code, but it stays visible if the record is not found.
			fdPanel.PreviousFlightData.Text = sch.prevUT2DbId.ToString();

			if (sch.prevUT2DbId == -1)
			{
				fdPanel.PreviousFlightData.Text = "Not In Service";
				return;
			}

			// Use previous in-service identifier
			Ut2DbFlightData ut2Flight = _ut2Database.GetFlight(sch.ut2Database, sch.prevUT2DbId);

			if (ut2Flight == null)
			{
				return;
			}

			// At this point the controls are enabled even if the database-name check below then
			// throws.
			EnablePreviousFlightDetails(fdPanel);

			Aircraft.FLIGHT_TYPE flightType = (Aircraft.FLIGHT_TYPE) flight[(int)AI_DATA_TABLE_COLUMNS.FLIGHT_TYPE];

            fdPanel.PreviousFlightData.Text = FormatFlightCode(flightType, ut2Flight.carrierCode, ut2Flight.flightNumber);
			if (TraceLog.isActive)
			{
				fdPanel.PreviousFlightData.Text = string.Format("{0} ({1})", fdPanel.PreviousFlightData.Text, sch.prevUT2DbId);
			}

			// Same rule as the next-leg version: an unrecognised database name throws.
			REPEAT_PERIOD repeatPeriod = _ut2Database.ToRepeatPeriod(sch.ut2Database);

			if (repeatPeriod == REPEAT_PERIOD.NO_VALUE)
			{
				throw new InvalidOperationException(string.Format("PopulatePreviousUt2FlightDetails: Invalid database name {0} for flight {1}.", sch.ut2Database, sch.scheduleId));
			}

			// Create a 'temporary' repeat period
            StbTime stbTime = new StbTime(repeatPeriod, ut2Flight.depTime, ut2Flight.arrTime);


			// Now get the clocks
            FlightPlan ut2Plan = new FlightPlan(stbTime, (string) null, (string) null);
			// The weekday and seconds of the current departure anchor the backwards calculation.
			ushort isoWeek = (ushort) flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_DAY_OF_THE_WEEK];
            DAY_AND_SECONDS departureTime = new DAY_AND_SECONDS((int)isoWeek, sch.departureDaySeconds);

            FlightScheduleTimes times = new FlightScheduleTimes(ut2Plan, _simTime.localSimDay, sch.scheduleTimeZone);
			// CalculatePrevClocks works back from the current departure, here with a zero arrival
			// offset.
			times.CalculatePrevClocks(ref departureTime, (ushort) 0);


            // Previous-leg departure and arrival airports both come from the UT2 record.
            Airport airportDataBlock = _cacheManager.airports.Get(ut2Flight.depAirport, false);
			fdPanel.PreviousDepartureData.Text = string.Format("{0} {1} ({2})", times.departureClock.display, airportDataBlock.description, airportDataBlock.icaoCode);

            Airport apDataBlock = _cacheManager.airports.Get(ut2Flight.arrAirport, false);
			fdPanel.PreviousArrivalData.Text = string.Format("{0} {1} ({2})", times.arrivalClock.display, apDataBlock.description, apDataBlock.icaoCode);
		
		} // PopulatePreviousUt2FlightDetails()


		/// <summary>
		/// Turns on the group box, labels and data fields of the Next section. Nothing in this file
		/// turns them off again.
		/// </summary>
		private void EnableNextFlightDetails(FlightDetailsForm fdPanel)
		{
			fdPanel.NextScheduleGroup.Enabled = true;
			fdPanel.NextFlightLabel.Enabled  = true;
			fdPanel.NextFlightData.Enabled = true;

			fdPanel.NextDepartureLabel.Enabled = true;
			fdPanel.NextDepartureData.Enabled = true;

			fdPanel.NextArrivalLabel.Enabled = true;
			fdPanel.NextArrivalData.Enabled = true;

		} // EnableNextFlightDetails()


		/// <summary>
		/// Mirror of EnableNextFlightDetails for the Previous section.
		/// </summary>
		private void EnablePreviousFlightDetails(FlightDetailsForm fdPanel)
		{
			fdPanel.PreviousScheduleGroup.Enabled = true;
			fdPanel.PreviousFlightLabel.Enabled  = true;
			fdPanel.PreviousFlightData.Enabled = true;

			fdPanel.PreviousDepartureLabel.Enabled = true;
			fdPanel.PreviousDepartureData.Enabled = true;

			fdPanel.PreviousArrivalLabel.Enabled = true;
			fdPanel.PreviousArrivalData.Enabled = true;

		} // EnablePreviousFlightDetails()
		

		/// <summary>
		/// Finds the leg before the current one from BGL plans. The previous leg arrives where the
		/// current one departs, so both the current plan and the previous arrival plan are looked
		/// up at the row's departure airport. The previous plan is linked through
		/// currentPlan.prevId. Early exits mirror PopulateNextBglFlightDetails and leave the
		/// Previous controls untouched.
		/// </summary>
		private void PopulatePreviousFlightDetails(FlightDetailsForm fdPanel,
												   DataRow flight,
                                                   uint flightPlanId)
		{
            // Obtain the schedule from the flight
			FSObjects.Flights.InternalData sch = (FSObjects.Flights.InternalData) flight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];

			// Use flight plan identifier to find current flight plan.
			string flightNumber = (string) flight[(int)AI_DATA_TABLE_COLUMNS.ATC_ID];

			// Find current airport.
			if (flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO] == DBNull.Value)
			{
				if (TraceLog.isActive)
				{
					TraceLog.Write(string.Format("PopulatePreviousFlightDetails: No departure airport for AI #{0}#.", _selectedObjectID));
				}
				return;
			}
			string currentAirport = (string) flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];


			// Airports are cached..
			Airport currentAirportObject = _cacheManager.airports.Get(currentAirport, false);
            // The current plan is needed only for its prevId.
            FlightPlan currentPlan = currentAirportObject.GetDeparturePlan(flightNumber, flightPlanId);

			if (currentPlan == null)
			{
				if (TraceLog.isActive)
				{
					TraceLog.Write(string.Format("PopulateNextFlightDetails: Cannot find  flight plan {0} from airport {1} for AI #{2}#.", sch.scheduleId, currentAirportObject, _selectedObjectID));
				}
				return;
			}


			string airline = (string) flight[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME];

            // The airline configuration gives the flight type and IATA code used to format the
            // previous flight's code.
            Airline.CONFIGURATION_DATA airlineData = GetAirlineData(airline, sch.fsAircraftName, flightNumber);

			// Now find previous arrival time.

			ushort isoWeek = (ushort) flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_DAY_OF_THE_WEEK];

            // The search uses the ATC id and prevId at the current departure airport.
            FlightPlan previousPlan = currentAirportObject.FindPreviousArrivalPlan(flightNumber, currentPlan.prevId);

			// With no previous plan, EnablePreviousFlightDetails is never reached.
			if (previousPlan == null)
			{
				if (TraceLog.isActive)
				{
					TraceLog.Write(string.Format("PopulateNextFlightDetails: Cannot find arrival flight plan at arrival airport for #{0}# at {1}.", _selectedObjectID, currentAirportObject));
				}
				return;
			}

			// Set the 'enabled' flags.
			EnablePreviousFlightDetails(fdPanel);

            DAY_AND_SECONDS departureTime = new DAY_AND_SECONDS((int)isoWeek, sch.departureDaySeconds);

            // The clocks are computed from the previous plan, the local sim day and the schedule's
            // time zone.
            FlightScheduleTimes times = new FlightScheduleTimes(previousPlan, _simTime.localSimDay, sch.scheduleTimeZone);
			// CalculatePrevClocks uses the current departure as its anchor and applies the
			// configured arrival offset.
			times.CalculatePrevClocks(ref departureTime, _liveSettings.arrivalOffsetMinutes);

			// And populate form
            fdPanel.PreviousFlightData.Text = FormatFlightCode(airlineData.flightType, airlineData.iataCode, previousPlan.flightNumber);
			if (TraceLog.isActive)
			{
				fdPanel.PreviousFlightData.Text = string.Format("{0} ({1})", fdPanel.PreviousFlightData.Text, previousPlan.id);
			}

			// Set the arrival
			Airport airportDataBlock = currentAirportObject;
			// The previous leg's arrival is the current departure airport.
			fdPanel.PreviousArrivalData.Text = string.Format("{0} {1} ({2})", times.arrivalClock.display, airportDataBlock.description, airportDataBlock.icaoCode);

			// Departure
			string arrivalAirport = previousPlan.remoteAirport;

			Airport apDataBlock = _cacheManager.airports.Get(arrivalAirport, false);
			// For an arrival plan, remoteAirport is the origin, so it fills the departure line and
			// is printed as the ICAO code.
			fdPanel.PreviousDepartureData.Text = string.Format("{0} {1} ({2})", times.departureClock.display, apDataBlock.description, arrivalAirport);

		} // PopulatePreviousFlightDetails()


		//
		// This function assumes that the details being displayed are for 
		// the 'live' selected flight and not for one that has been changed.
		private void PopulateAircraftDetails(FlightDetailsForm fdPanel,
											 DataRow flight,
                                             uint flightPlanId)
		{
			// Fills the top section from the row alone. Nullable columns show "N/A", the
			// STB-operated marker is revealed, trace ids are appended and the airline logo is
			// loaded.
			string airline = (string) flight[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME];
			
			string flightNumber = (string) flight[(int)AI_DATA_TABLE_COLUMNS.ATC_ID];


			// An empty ATC id shows only the aircraft type; otherwise the ATC id follows it in
			// brackets.
			if (flightNumber  == "")
				fdPanel.AircraftData.Text = (string) flight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE];
			else
			{
				fdPanel.AircraftData.Text = string.Format("{0} ({1})", flight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE], flight[(int)AI_DATA_TABLE_COLUMNS.ATC_ID]);
			}

			// A DBNull title shows "N/A" instead of failing the string cast.
			if (flight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE] == DBNull.Value)
				fdPanel.AircraftTitleData.Text = "N/A";
			else
				fdPanel.AircraftTitleData.Text = (string) flight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE];


			// Airline is not guaranteed.
			if (flight[(int)AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME] == DBNull.Value)
				fdPanel.AirlineData.Text = "N/A";
			else
				fdPanel.AirlineData.Text = string.Format("{0} ({1})", flight[(int)AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME], airline);

			// Flight is not guaranteed.
			if (flight[(int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER] != DBNull.Value)
			{
				// FlightData is written only when the column is present, and an empty number
				// becomes "N/A". If the column is DBNull, FlightData keeps its previous text.
				fdPanel.FlightData.Text = (string) flight[(int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER];
                if (fdPanel.FlightData.Text == "")
                {
                    fdPanel.FlightData.Text = "N/A";
                }
			}

			FSObjects.Flights.InternalData sch = (FSObjects.Flights.InternalData) flight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];

			// The marker is made visible for any STB-operated type and is never hidden here.
			if(sch.stbOperatedFlight != FSObjects.Flights.STB_OPERATED_TYPE.NOT_STB_OPERATED)
			{
				fdPanel.StbOpFlight.Visible = true;
			}

			if (TraceLog.isActive)
			{
                // When tracing, OTHER schedules append the schedule id and flightPlanId. UT2
                // schedules put flightPlanId under sID and the UT2_DB_ID column under ut2ID.
                if (sch.scheduleType == FSObjects.Flights.SCHEDULE_TYPE.OTHER)
                {
                    fdPanel.FlightData.Text = string.Format("{0} (sID:{1}, fpID:{2})", fdPanel.FlightData.Text, sch.scheduleId, flightPlanId);
                }
                else if (sch.scheduleType == FSObjects.Flights.SCHEDULE_TYPE.UT2)
                {
                    fdPanel.FlightData.Text = string.Format("{0} (sID:{1}, ut2ID:{2})", fdPanel.FlightData.Text, flightPlanId, flight[(int)AI_DATA_TABLE_COLUMNS.UT2_DB_ID]);
                }
			}

			// Departure Airport
			if (flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO] == DBNull.Value)
				fdPanel.DepartureData.Text = "N/A";
			else
			{
				// The description is trimmed before being combined with the local time, ICAO code
				// and runway.
				string ds2 = (string) flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION];
				fdPanel.DepartureData.Text = string.Format("{0} {1} ({2}) {3}", flight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME], ds2.Trim(), flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO], flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY]);
			}

			// Arrival Airport
			if (flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO] == DBNull.Value || (string) flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO] == "????")
				fdPanel.ArrivalData.Text = "N/A";
			else
			{
				// This branch is reached only when the arrival ICAO is present and is not "????",
				// which is treated the same as a missing value.
				string ds2 = (string) flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION];
				fdPanel.ArrivalData.Text = string.Format("{0} {1} ({2}) {3}", flight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_LOCAL_TIME], ds2.Trim(), flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO], flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY]);
			}

            // Check user logos
            string logoPath = FileHelper.FindImageFile(string.Format("{0}/{1}", _liveSettings.userLogoPath, airline));
            // The user's logo folder is searched first by airline name, then
            // DEFAULT_AIRLINE_LOGO_DIRECTORY.
            if (logoPath == null)
            {
                // if not found then look for old logos
                logoPath = FileHelper.FindImageFile(string.Format("{0}/{1}", DEFAULT_AIRLINE_LOGO_DIRECTORY, airline));

            }
            // If neither folder has an image, the logo control keeps its current image.
            if (logoPath != null)
            {
                fdPanel.airlineLogo.Image = new Bitmap(logoPath);
            }

		} // PopulateAircraftDetails()


		/// <summary>
		/// Fills the Next section from the replacement AI's own row, when that row exists, instead
		/// of from flight plans. The same seven controls as EnableNextFlightDetails are enabled one
		/// by one. The row's flight number, description and airport columns are cast directly,
		/// without the DBNull checks used in PopulateAircraftDetails.
		/// </summary>
		private void PopulateTerminatedDetails(FlightDetailsForm fdPanel)
		{
			// If we have a replacement then populate with data from this.
			DataRow flight = _aiDataTable.Rows.Find(_replacementObjectID);

			// If no replacement row is found, nothing is enabled or filled.
			if (flight == null)
			{
				return;
			}

			fdPanel.NextDepartureData.Enabled = true;
			fdPanel.NextArrivalLabel.Enabled  = true;
			fdPanel.NextArrivalData.Enabled   = true;
			fdPanel.NextDepartureLabel.Enabled  = true;
			fdPanel.NextFlightLabel.Enabled   = true;
			fdPanel.NextFlightData.Enabled    = true;
			fdPanel.NextScheduleGroup.Enabled = true;


			// Populate with data from the new flight.
			fdPanel.NextFlightData.Text = (string) flight[(int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER];
			string ds1 = (string) flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION];
			// The departure line uses the same time, description, ICAO and runway layout as
			// PopulateAircraftDetails.
			fdPanel.NextDepartureData.Text = string.Format("{0} {1} ({2}) {3}", flight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME], ds1.Trim(), flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO], flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY]);

			string ds2 = (string) flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION];
			fdPanel.NextArrivalData.Text = string.Format("{0} {1} ({2}) {3}", flight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_LOCAL_TIME], ds2.Trim(), flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO], flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY]);

        } // PopulateTerminatedDetails()

		//
		// Moving AI to their parking stand requires so many checks, I thought
		// that a function was justified.
		//
		private void MoveToArrivalStand(Object sender, EventArgs e)
		{
			// Checks run in order: the row exists, the flight has not terminated, and the aircraft
			// is within range. Only then is WarpToParking called.
			DataRow flight = _aiDataTable.Rows.Find(_selectedObjectID);

			if (flight == null)
			{
				// The dialogue is given the missing id and the simulator name.
				string[] parms = new string[2] {_selectedObjectID.ToString(), FlightSimulator.GetSimulatorName()};
				Language.Dialogue(Language.STRING_KEYS.INDEX_388, parms);
				return;
			}

			// Get the Schedule information
			FSObjects.Flights.InternalData sch = (FSObjects.Flights.InternalData) flight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];

			// Check that the flight has not already terminated.
			if (sch.normalisedArrivalState.Equals(FSObjects.Flights.NORMALISED_ARRIVAL_STATE.TERMINATED)
				||
				sch.normalisedArrivalState.Equals(FSObjects.Flights.NORMALISED_ARRIVAL_STATE.TERMINATED)
				)
			{
				// A flight already in the TERMINATED arrival state is refused with a dialogue.
				Language.Dialogue(Language.STRING_KEYS.INDEX_389);
				return;
			}

			// Only allow the warp when the aircraft is within 10 miles
			// of its selected airport.
			double distance = (double) flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DISTANCE];
			
			// The limit is 10, compared with the ARRIVAL_DISTANCE column, and the same figure is
			// passed to the dialogue text. For example, 10.0 is allowed and 10.5 is refused.
			if (distance > 10)
			{
				string[] parms = new string[1] { Convert.ToString(10) };
				Language.Dialogue(Language.STRING_KEYS.INDEX_390, parms);
				return;
			}

			// Seems OK then.
			WarpToParking(flight, _selectedObjectID, WARP_TO_PARKING_REASON.USER_REQUESTED);

        } // MoveToArrivalStand()


        //
		// Allow user to change the airline configuration via Settings
		//
		private void ConfigureFlight_Airline(Object sender, EventArgs e)
		{
			// Opens Settings at the airline table, keyed by the row's ATC airline name; a missing
			// row shows a dialogue with the id.
			DataRow flight = _aiDataTable.Rows.Find(_selectedObjectID);

			if (flight == null)
			{
				string[] parms = new string[1] { Convert.ToString(_selectedObjectID) };
				Language.Dialogue(Language.STRING_KEYS.INDEX_254, parms);
				return;
			}

			string airline = (string) flight[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME];

			SettingsDialogue(SettingsNotebook.TEXT_TABLES.AIRLINES, airline);
        } // ConfigureFlight_Airline() 


		//
		// Allow user to change the callsign configuration via Settings
		//
		private void ConfigureFlight_Callsign(Object sender, EventArgs e)
		{
			DataRow flight = _aiDataTable.Rows.Find(_selectedObjectID);

			if (flight == null)
			{
				string[] parms = new string[1] { Convert.ToString(_selectedObjectID) };
				Language.Dialogue(Language.STRING_KEYS.INDEX_254, parms);
				return;
			}

			// Callsign overrides are keyed by the row's AIRCRAFT_TITLE column.
			string callsign = (string) flight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE];

			SettingsDialogue(SettingsNotebook.TEXT_TABLES.CALLSIGN_OVERRIDES, callsign);
		} // ConfigureFlight_Callsign() 


		//
		// Allow user to change the aircraft configuration via Settings
		//
		private void ConfigureFlight_Aircraft(Object sender, EventArgs e)
		{
			DataRow flight = _aiDataTable.Rows.Find(_selectedObjectID);

			if (flight == null)
			{
				string[] parms = new string[1] { Convert.ToString(_selectedObjectID) };
				Language.Dialogue(Language.STRING_KEYS.INDEX_254, parms);
				return;
			}

			// Get the Schedule information
			FSObjects.Flights.InternalData sch = (FSObjects.Flights.InternalData) flight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];

			// The aircraft table is keyed by the schedule's fsAircraftName rather than a row
			// column.
			SettingsDialogue(SettingsNotebook.TEXT_TABLES.AIRCRAFT, sch.fsAircraftName);

        } // ConfigureFlight_Aircraft()



		//
		// Override AI Traffic Slewing
		//
		private void ToggleAISlew(Object sender, EventArgs e)
		{
			// If we have a replacement then we are slewing another AI
			// on the ground.
			uint selectedFlight = 0;

			// The replacement id takes priority for the range check below. The row lookup and
			// SetAISlewState still use _selectedObjectID.
			if (_replacementObjectID > 0)
			{
				selectedFlight = _replacementObjectID;
			}
			else
			{
				selectedFlight = _selectedObjectID;
			}

			// Zero and values above 2999999999 are rejected, the same upper bound used by
			// IsSuitableForViewing.
			if (selectedFlight == 0 || selectedFlight > 2999999999)
			{
				string[] parms = new string[2] {Convert.ToString(_selectedObjectID), FlightSimulator.GetSimulatorName()};
				Language.Dialogue(Language.STRING_KEYS.INDEX_407, parms);
				return;
			}

			DataRow flight = _aiDataTable.Rows.Find(_selectedObjectID);

			if (flight == null)
			{
				string[] parms = new string[1] { Convert.ToString(_selectedObjectID) };
				Language.Dialogue(Language.STRING_KEYS.INDEX_254, parms);
				return;
			}

			// Get the Schedule information
			FSObjects.Flights.InternalData sch = (FSObjects.Flights.InternalData) flight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];

			// The new slew state is the opposite of the schedule's current slewActive flag.
			if (!sch.slewActive)
			{
                SetAISlewState(true, _selectedObjectID, flight);
            }
			else
			{
                SetAISlewState(false, _selectedObjectID, flight);
            }
			
        } // ToggleAISlew()

		//
		// MyCOM frequency lockout
		//
		private void LockCom1(Object sender, EventArgs e)
		{
            if (TraceLog.isActive)
            {
                TraceLog.Write("> LockCom1");
            }

			// Stops AI frequency updates and clears the listen id. Unlike ResetListenAI, it
			// neither restores nor clears the COM1 backup.
			if (_listenObjectID > 0)
			{
				CancelFsAiCom1Updates(_listenObjectID);
                _listenObjectID = 0;
			}

			// The indicator is switched off, and the tooltip is set to the text for the idle
			// state.
			SetIndicatorState(Com1InUseLabel, false, Language.GetNLSText(Language.STRING_KEYS.INDEX_498));

            if (TraceLog.isActive)
            {
                TraceLog.Write("< LockCom1");
            }

        } // LockCom1()


        //
		// Monitor the COM1 radio for a specific AI
		//
		private void ListenAI(Object sender, EventArgs e)
		{
            if (TraceLog.isActive)
            {
                TraceLog.Write("> ListenAI");
            }

			// Any AI already being followed is cancelled before the target changes.
			if (_listenObjectID > 0)
			{
				CancelFsAiCom1Updates(_listenObjectID);
			}

			// The replacement AI is preferred when one exists.
			if (_replacementObjectID > 0)
			{
				_listenObjectID = _replacementObjectID;
			}
			else
			{
				_listenObjectID = _selectedObjectID;
			}

			DataRow flight = _aiDataTable.Rows.Find(_listenObjectID);

			// If the row is missing, _listenObjectID already holds the new id and the indicator is
			// left as it was.
			if (flight == null)
			{
				Language.Dialogue("< ListenAI: Requested Flight not found!");
				return;
			}

			string[] parms = new string[1] { FormatFlightDescription(flight) };

            SetIndicatorState(Com1InUseLabel, true, Language.GetNLSText(Language.STRING_KEYS.INDEX_499, parms));

			// If not already authorised to change user COM1 radio then request
			// updated frequency.
            if (_userAircraft.Com1Backup == null)
			{
                // This is the first listen, so the user's frequency is read before any change.
                // FSBeginListenAI receives it, saves the backup and then starts the AI updates.
                this.RequestFsUserCom1DataForListenAi();
				if (TraceLog.isActive)
				{
					TraceLog.Write("ListenAI : Requesting user COM1 frequency for backup.");
				}
			}
			else
			{
				// A backup already exists, so the original user frequency is kept and only the AI
				// updates are restarted for the new target.
				this.RequestFsAiCom1Updates(this._listenObjectID);
				if (TraceLog.isActive)
				{
					TraceLog.Write(string.Format("ListenAI : Requesting updates for AI Radio #{0}#.", _listenObjectID));
				}
			}

			if (TraceLog.isActive)
			{
				TraceLog.Write("< Listen AI");
			}

        } // ListenAI()


		//
		// Switch an indicator to active or inactive.
		//
		private void SetIndicatorState(Label indicator, bool enabled, string tooltipText)
		{
            // The tooltip is always updated. The colour is either ENABLED_BACK_COLOR or the panel
            // background, which makes the indicator blend in when off.
            _tbTips.SetToolTip(indicator, tooltipText);

			if (enabled)
			{
				indicator.BackColor = ENABLED_BACK_COLOR;
			}
			else
			{
				indicator.BackColor = splitContainer1.Panel2.BackColor;
			}

		} // SetIndicatorState()


		//
		// ResetListenAI
		//
		// This uses the overloaded version to set the standard reset reason.
		private void ResetListenAI(Object sender, EventArgs e)
		{
			// The menu handler always asks for the user's frequency to be restored, using the
			// standard reset reason text.
			ResetListenAI(true, Language.GetNLSText(Language.STRING_KEYS.INDEX_455));
        } // ResetListenAI()


        //
		// Overloaded version of ResetListenAI(). Used to reset radio programmatically.
		//
		private void ResetListenAI(bool resetCom1, string reason)
		{
			// Order matters here. AI updates are cancelled first, so a late update cannot retune
			// the radio after it has been restored. The backup is then written back if requested,
			// and finally cleared.
			if (TraceLog.isActive)
			{
				TraceLog.Write(string.Format("> ResetListenAI: resetCOM1 {0}, reason {1}, listenObject #{2}#.", resetCom1.ToString(), reason, _listenObjectID));
			}

			//
			// Ok, so we have 3 (or 4) combinations of conditions to reset:
			//
			// - No listenObjectId, but still have a COM1 Backup, or
			// - ListenObjectId and a COM1 Backup.
			// - No listenObjectId, no COM1 Backup
			//		(Log this because we should have checked in the client
			//		code first. But move on)
			//
			if (_listenObjectID > 0)
			{
				CancelFsAiCom1Updates(_listenObjectID);
				_listenObjectID = 0;
			}

			SetIndicatorState(Com1InUseLabel, false, Language.GetNLSText(Language.STRING_KEYS.INDEX_498));


			// A null message formats as empty, so the box shows only the time and reason when
			// nothing was restored.
			string restoredMessage = null;

			if (resetCom1)
			{
                if (_userAircraft.Com1Backup != null)
                {
					string[] parms = new string[1] { _userAircraft.Com1Backup.GetActiveReadOut() };
					restoredMessage = Language.GetNLSText(Language.STRING_KEYS.INDEX_454, parms);

                    // The backup's active frequency is sent to the sim as BCD through
                    // SET_COM_RADIO.
                    TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS.SET_COM_RADIO, (uint)_userAircraft.Com1Backup.GetActiveFrequencyBCD());
                }
			}

            // The backup is cleared even when resetCom1 is false, so the next ListenAI reads the
            // user's frequency afresh.
            _userAircraft.ClearCom1Backup();

			// Put out the message
			DisplayBoxMessage(string.Format("{0} {1} {2}", _simLocalTimeHHMM, reason, restoredMessage));

        } // ResetListenAI()


        //
		// Called when the user's COM radio is read.
		//
		protected void FSBeginListenAI(int bcdFrequency)
		{
            // The frequency read before any AI retune becomes the backup that ResetListenAI
            // restores.
            _userAircraft.SetCom1Backup(bcdFrequency);

			if (TraceLog.isActive)
			{
                TraceLog.Write(string.Format("FSUserComFrequency : Saving user COM radio frequency {0}", BasicRadio.ConvertBCDToString(bcdFrequency)));
            }
		    // So we can now listen to the AI frequency
		    RequestFsAiCom1Updates(_listenObjectID);

        } // FSBeginListenAI()


        //
		// Called when the AI COM radio has been read.
		//
		protected void FSAIComFrequency(int bcdFrequency)
		{
			// The AI radio object is created on first use and reused for later updates.
			if (_aiCom1 == null)
			{
				_aiCom1 = new BasicRadio();
			}
			_aiCom1.SetActiveFrequency(bcdFrequency, true);
			// Each AI update retunes the user's COM1 to the AI's active frequency and shows the
			// time and readout in the message box.
			TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS.SET_COM_RADIO, (uint)_aiCom1.GetActiveFrequencyBCD());

			string[] parms = new string[2] {_simLocalTimeHHMM, _aiCom1.GetActiveReadOut()};

			DisplayBoxMessage(Language.GetNLSText(Language.STRING_KEYS.INDEX_482, parms));
        } // FSAIComFrequency()
        


		//-------------------------------------------------------------
		//	
		//		VIEW
		//
		//-------------------------------------------------------------
		
		// Function determines whether the selected AI is suitable for
		// external viewing.
		private bool IsSuitableForViewing(uint fsObjectId)
		{
			// Ids 0 and 1 are rejected. For example, 1 returns false, while 5 passes this test if
			// it is a key in _aiDataTable.
			if (fsObjectId < 2)
			{
				return false;
			}
			
			// Reject identifiers beyond the valid range.
			if (fsObjectId > 2999999999)
			{
				return false;
			}

			// Check our list for validity
			if (!_aiDataTable.Rows.Contains(fsObjectId))
			{
				return false;
			}

			return true;
		}
		/// <summary>
		/// The replacement is preferred when present. _viewObjectID is recorded only when the id
		/// passes IsSuitableForViewing; otherwise a dialogue naming the simulator is shown.
		/// </summary>
		private void AIRound_FlyBy(Object sender, EventArgs e)
		{
			uint fsObjectId;

			if (_replacementObjectID > 0)
			{
				fsObjectId = _replacementObjectID;
			}
			else
			{
				fsObjectId = _selectedObjectID;
			}

			// Check the validity of the requested id
			if (IsSuitableForViewing(fsObjectId))
			{
                _viewObjectID = fsObjectId;

                // The chosen object id is sent as the event data for the fly-by view.
                TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS.AIROUND_VIEW_FLY_BY, fsObjectId);
			}
			else
			{
				string[] parms = new string[1] {FlightSimulator.GetSimulatorName()};
				Language.Dialogue(Language.STRING_KEYS.INDEX_26, parms);
			}
			
        } // AIRound_FlyBy()



		//
		// AIRound_Forward
		//
		private void AIRound_Forward(Object sender, EventArgs e)
		{
			// Same selection and validation as AIRound_FlyBy; only the event differs.
			uint fsObjectId;

			if (_replacementObjectID > 0)
			{
				fsObjectId = _replacementObjectID;
			}
			else
			{
				fsObjectId = _selectedObjectID;
			}

			// Check the validity of the requested id
			if (IsSuitableForViewing(fsObjectId))
			{
                _viewObjectID = fsObjectId;

                TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS.AIROUND_VIEW_FORWARD, fsObjectId);
			}
			else
			{
				string[] parms = new string[1] {FlightSimulator.GetSimulatorName()};
				Language.Dialogue(Language.STRING_KEYS.INDEX_26, parms);
			}
			
        } // AIRound_Forward()


        //
		// AIRound_LockedSpot
		//
		private void AIRound_LockedSpot(Object sender, EventArgs e)
		{
			// Same selection and validation as AIRound_FlyBy; it sends the locked spot view event.
			uint fsObjectId;

			if (_replacementObjectID > 0)
			{
				fsObjectId = _replacementObjectID;
			}
			else
			{
				fsObjectId = _selectedObjectID;
			}

			// Check the validity of the requested id
			if (IsSuitableForViewing(fsObjectId))
			{
                _viewObjectID = fsObjectId;

                TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS.AIROUND_VIEW_LOCKED_S, fsObjectId);
			}
			else
			{
				string[] parms = new string[1] {FlightSimulator.GetSimulatorName()};
				Language.Dialogue(Language.STRING_KEYS.INDEX_26, parms);
			}
			
        } // AIRound_LockedSpot()


        //
		// AIRound_Landing
		//
		private void AIRound_Landing(Object sender, EventArgs e)
		{
			// Same selection and validation as AIRound_FlyBy; it sends the landing view event.
			uint fsObjectId;

			if (_replacementObjectID > 0)
			{
				fsObjectId = _replacementObjectID;
			}
			else
			{
				fsObjectId = _selectedObjectID;
			}

			// Check the validity of the requested id
			if (IsSuitableForViewing(fsObjectId))
			{
                _viewObjectID = fsObjectId;

                TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS.AIROUND_VIEW_LANDING, fsObjectId);
			}
			else
			{
				string[] parms = new string[1] { FlightSimulator.GetSimulatorName()};
				Language.Dialogue(Language.STRING_KEYS.INDEX_26, parms);
			}

        } // AIRound_Landing()
    }
}
