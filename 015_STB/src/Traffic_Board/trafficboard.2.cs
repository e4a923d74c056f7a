using ExternalSharing;
using FSObjects;
using FSObjects.Flights;
using STB.SharedComponents;
using System;
using System.Data;
using Ut2Interface;
using Ut2SqliteInterface;

namespace Traffic_Board
{
    public abstract partial class TrafficBoard : System.Windows.Forms.Form
    {
        /// <summary>
        /// Picks which UT2 plan in the group describes an aircraft that UT2 reports as airborne, by
        /// comparing departure airports. Returns null when nothing matches, after a dialogue tells
        /// the user the flight will show as '???'.
        /// </summary>
        private ExternalSharing.PlaneInfo SelectUt2AirbourneData(uint fsObjectId, DataRow incompleteFlight, InternalData intData, Ut2Interface.Ut2Ai.FlightGroup ut2FlightGroup)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write(String.Format("> SelectUt2AirbourneData: FsObjectId #{0}#, ut2FlightGroup: {1}.", fsObjectId, ut2FlightGroup));
            }

            string depAirport= (string)incompleteFlight[18];
            //  flight reported as asleep but ut2 flight plan airborne, shouldn't be possible, but has happened in testing
            if (intData.fsState == "sleep")
            {
                // 16dec13: Seems to happen when aircraft has failed to depart and here air file was not destroyed
                string[] flightPlanDepIcao = ut2FlightGroup.primaryFlightData.AirportICAO.Split(',');
                if ( depAirport == flightPlanDepIcao[0])
                {
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write(String.Format("< SelectUt2AirbourneData: Flight #{0}# is asleep in the simulator and active in UT2.  Departure has failed to leave, using primary flightPlan: {1}.", fsObjectId, Ut2Ai.PlaneInfoToString(ut2FlightGroup.primaryFlightData)));
                    }
                    return ut2FlightGroup.primaryFlightData;

                }
                // Without a next plan there is nothing more to try, so null is returned at once
                // and the aircraft is treated as having no schedule.
                if(( ut2FlightGroup.nextFlightData == null ) )
                {
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write(String.Format("< SelectUt2AirbourneData: Flight #{0}# is asleep in the simulator and active in UT2.  Arrival has landed early, and next flight is not in service.", fsObjectId));
                    }
                    return null;

                }
                string[] nextFlightPlanDepIcao = ut2FlightGroup.nextFlightData.AirportICAO.Split(',');
                if ( depAirport == nextFlightPlanDepIcao[0] )
                {
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write(String.Format("< SelectUt2AirbourneData: Flight #{0}# is asleep in the simulator and active in UT2.  Arrival has landed early, using next flightPlan: {1}.", fsObjectId, Ut2Ai.PlaneInfoToString(ut2FlightGroup.nextFlightData)));
                    }
                    return ut2FlightGroup.nextFlightData;
                }

                Language.Dialogue(String.Format("Unable to determine the flight schedule for AI #{0}#, it will be listed as '???'.  Details are:\n" +
                    "SelectUt2AirbourneData() 1\n" +
                    "Flight is asleep in the simulator and active in UT2, and the UT2 flight plan departure airport does not match the simulator.\n" +
                    "The aircraft state is {1}.\n"+
                    "the simulator departure airport is {2}\n UT2 Plan Collection is {3}.",
                    fsObjectId, intData.fsState, depAirport, ut2FlightGroup));
            }

            // For an aircraft that is awake this is the only matching step; for a sleeping one it
            // is a second attempt after the dialogue above.
            ExternalSharing.PlaneInfo pi = MatchUt2FlightPlans(fsObjectId, depAirport, ut2FlightGroup);
            if(pi == null)
            {
                Language.Dialogue(String.Format("Unable to determine the flight schedule for AI #{0}#, it will be listed as '???'.  Details are:\n" +
                    "SelectUt2AirbourneData() 2\n" + 
                    "Aircraft State {1}\n" + 
                    "Departure Airport {2}\n"+ 
                    "Plan collection {3}.",
                    fsObjectId, intData.fsState, depAirport, ut2FlightGroup));
            }
            if (TraceLog.isActive)
            {
                TraceLog.Write(String.Format("< SelectUt2AirbourneData: Flight #{0}# is active in the simulator and UT2.  Using FlightPlan: {1}.", fsObjectId, Ut2Ai.PlaneInfoToString(pi)));
            }
            return pi;

        }

        /// <summary>
        /// On the ground a sleeping aircraft always takes the primary plan without any airport
        /// check; an awake one is matched by departure airport.
        /// </summary>
        private ExternalSharing.PlaneInfo SelectUt2OnGroundData(uint fsObjectId, DataRow incompleteFlight, InternalData intData, Ut2Interface.Ut2Ai.FlightGroup ut2FlightGroup)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write(String.Format("> SelectUt2OnGroundData: FsObjectId #{0}#, ut2FlightGroup: {1}.", fsObjectId, ut2FlightGroup));
            }
            // flight and ut2 asleep
            // 16Dec13: test for sleeping aircraft because after an failed departure the aircraft asleep can have become active in the air file
            if (intData.fsState == "sleep")
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(String.Format("< SelectUt2OnGroundData: Flight #{0}# is asleep in both the simulator and UT2.  Using primary flight data {1}",
                        fsObjectId, Ut2Ai.PlaneInfoToString(ut2FlightGroup.primaryFlightData)));
                }
                return ut2FlightGroup.primaryFlightData;
            }

            string depAirport= (string)incompleteFlight[18];
            ExternalSharing.PlaneInfo pi = MatchUt2FlightPlans(fsObjectId, depAirport, ut2FlightGroup);
            if(pi == null)
            {
                Language.Dialogue(String.Format("Unable to determine the flight schedule for AI #{0}#, it will be listed as '???'.  Details are:\n" +
                    "SelectUt2OnGroundData()\n" +
                    "Aircraft State {1}\n" +
                    "Departure Airport {2}\n"+ 
                    "Plan collection {3}.",
                    fsObjectId, intData.fsState, depAirport, ut2FlightGroup));
            }
            if (TraceLog.isActive)
            {
                TraceLog.Write(String.Format("< SelectUt2OnGroundData: Flight #{0}# is active in the simulator and on ground in UT2.  Using FlightPlan {1}.", fsObjectId, Ut2Ai.PlaneInfoToString(pi)));
            }
            return pi;

        }

        /// <summary>
        /// Tries the primary plan and then the previous one, matching on the departure ICAO, which
        /// is the first comma-separated element. The next plan is never tried here. Returns null
        /// when neither matches or when there is no previous plan.
        /// </summary>
        private ExternalSharing.PlaneInfo MatchUt2FlightPlans(uint fsObjectId, string depAirport, Ut2Interface.Ut2Ai.FlightGroup ut2FlightGroup)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write(String.Format("> MatchUt2FlightPlans: Flight #{0}#.", fsObjectId));
            }

            // The primary plan is read without a null check, so callers must pass a group that has
            // one.
            string[] primaryFlightPlanDepIcao = ut2FlightGroup.primaryFlightData.AirportICAO.Split(',');
            if (depAirport == primaryFlightPlanDepIcao[0])
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(String.Format("< MatchUt2FlightPlans: Using primary flight plan {0} for flight #{1}# as departure airports match.", ut2FlightGroup.primaryFlightData.DBFlightID, fsObjectId));
                }
                return ut2FlightGroup.primaryFlightData;
            }

            // 11May12 have seen condition in testing where previous flight plan is null.
            if(ut2FlightGroup.previousFlightData == null)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(String.Format("< MatchUt2FlightPlans: Could not match a flight plan for flight #{0}# as previous flight info is null.", fsObjectId));
                }
                return null;
            }
            string[] previousFlightPlanDepIcao = ut2FlightGroup.previousFlightData.AirportICAO.Split(',');
            if (depAirport == previousFlightPlanDepIcao[0])
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(String.Format("< MatchUt2FlightPlans: Using previous flight plan {0} for flight #{1}# as departure airports match.", ut2FlightGroup.previousFlightData.DBFlightID, fsObjectId));
                }
                return ut2FlightGroup.previousFlightData;

            }
            if ( TraceLog.isActive )
            {
                TraceLog.Write(String.Format("< MatchUt2FlightPlans: Could not match a flight plan for flight #{0}# on the basis of departure airports.", fsObjectId));
            }
            return null;
        }

        private void UpdateIncompleteFlight(uint fsObjectId, DataRow incompleteFlight, InternalData intData, ExternalSharing.PlaneInfo ut2FlightData)
        {

            if (TraceLog.isActive)
            {
                TraceLog.Write(String.Format("> UpdateIncompleteFlight: Updating incomplete flight #{0}# from the UT2 data {1}", fsObjectId, Ut2Ai.PlaneInfoToString(ut2FlightData)));

                // Verification only runs when tracing is on, and it reads the row before any of
                // the fields below are overwritten; moving it after the updates would compare the
                // row against itself.
                VerifyIncompleteFlight(fsObjectId, incompleteFlight, ut2FlightData);
            }

            intData.scheduleType = SCHEDULE_TYPE.INCOMPLETE;
            // A null plan or a dbId of -1 both mean UT2 has no schedule for this aircraft, so the
            // row is blanked out rather than filled from the plan.
            if ((ut2FlightData == null) || (ut2FlightData.DBFlightID == -1))
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(String.Format("UpdateIncompleteFlight: UT2 does not have a schedule for this AI #{0}#. Setting Not In Service.", fsObjectId));
                }

                SetNotInService(incompleteFlight, intData);

                if (TraceLog.isActive)
                {
                    TraceLog.Write(String.Format("< UpdateIncompleteFlight Not In Service."));
                }

                return;
            }

            intData.prevUT2DbId = ut2FlightData.PrevDBFlightID;
            intData.nextUT2DbId = ut2FlightData.NextDBFlightID;
            intData.ut2Database = ut2FlightData.DBPath;
            if (ut2FlightData.IsWeekly)
            {
                intData.ut2ScheduleType = UT2_SCHEDULE_TYPE.WEEKLY;
            }
            else
            {
                intData.ut2ScheduleType = UT2_SCHEDULE_TYPE.DAILY;
            }

            string arrAirport = (string)incompleteFlight[17];
            Airport arrivalAirport;
            // An empty arrival column is refilled from the UT2 plan, and the description column 7
            // is set with it so the two stay consistent.
            if (arrAirport == "")
            {
                // runtime and schedule got out of sync (i.e. shock removal)
                string[] depIcaoOrIata = ut2FlightData.AirportICAO.Split(',');
                // AirportICAO is split on a comma and element 1 is taken as the arrival airport,
                // while element 0 is the departure elsewhere; a value without a comma throws
                // IndexOutOfRangeException here.
                arrAirport = depIcaoOrIata[1];
                incompleteFlight[17] = arrAirport;
                arrivalAirport = _cacheManager.airports.Get(arrAirport, true);
                if (_liveSettings.foldToUpperCase)
                {
                    incompleteFlight[7] = arrivalAirport.description.ToUpper();    
                }
                else
                {
                    incompleteFlight[7] = arrivalAirport.description;    
                }
  
                arrivalAirport.IncreaseArrivalsCount();  // info only, for now
                if (TraceLog.isActive)
                {
                    TraceLog.Write(String.Format("UpdateIncompleteFlight: Updated arrival airport {0} for flight #{1}#.", depIcaoOrIata[1], fsObjectId));
                }
            }
            else
            {
                arrivalAirport = _cacheManager.airports.Get(arrAirport, true);
            }

            //update flight number
            if ((intData.flightType == FSObjects.Aircraft.FLIGHT_TYPE.SCHEDULED) || (intData.flightType == FSObjects.Aircraft.FLIGHT_TYPE.FOREIGN))
            {
                // PublicFlightNumber is split on a comma as carrier and number; element 1 is
                // stored as the bare flight number and both parts build the displayed code.
                string[] pubNoData = ut2FlightData.PublicFlightNumber.Split(',');

                intData.fsFlightNumber = pubNoData[1];
                incompleteFlight[5] = FormatFlightCode(intData.flightType, pubNoData[0], pubNoData[1]);
                if (TraceLog.isActive)
                {
                    TraceLog.Write(String.Format("UpdateIncompleteFlight: Updated flight number {0} for flight #{1}#.", incompleteFlight[5], fsObjectId));
                }
            }

            // The weekly or daily time setter must match the schedule type recorded above, so both
            // branches test the same IsWeekly flag.
            if (ut2FlightData.IsWeekly)
            {
                SetUt2WeeklyTimes(fsObjectId, ut2FlightData, incompleteFlight, intData);
            }
            else
            {
                SetUt2DailyTimes(fsObjectId, ut2FlightData, incompleteFlight, intData);
            }

            // matchDBSchedule can change the departure airport for the returned ut2FlightData
            // it has to, UT2 dbId is unique to a database not a schedule.
            incompleteFlight[36] = ut2FlightData.DBFlightID;

            // prefix database unique dbId with database identifier to derive scheduleId
            Ut2SqliteData.ID_MAP map = _ut2Database.GetScheduleIdMap(ut2FlightData.DBPath);
            // The database-local dbId is offset by map.start so ids from different UT2 databases
            // cannot collide; e.g. dbId 42 with start 100000 gives schedule id 100042, which must
            // not pass map.end. A dbId of -1 never reaches here because that case returns earlier.
            uint scheduleId = (uint)ut2FlightData.DBFlightID + map.start;
            // Going past map.end would overlap the next database's id range, so this throws rather
            // than storing an id that could collide.
            if (scheduleId > map.end)
            {
                throw new System.InvalidOperationException(String.Format("UpdateIncompeteFlight: UT2 dbId {0} exceeds permitted range {1}-{2} in database {3}.",
                    ut2FlightData.DBFlightID, map.start, map.end, ut2FlightData.DBPath));
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write(String.Format("UpdateIncompeteFlight: Using dbId {0}, schedule id {1} from database {2}",
                    ut2FlightData.DBFlightID, scheduleId, ut2FlightData.DBPath));
            }

            intData.scheduleId = scheduleId;

            // daySeconds object decided by scheduled departure time, even if flight departs early
            SetDepartedAtData(fsObjectId, incompleteFlight, intData);

            // set prebard
            string depAirport = (string)incompleteFlight[18];
            Airport departureAirport = _cacheManager.airports.Get(depAirport, true);
            // Column 20 is the departure time set by the weekly or daily time setter above, so
            // preboard must be calculated after those calls.
            uint depTime = (uint)incompleteFlight[20];
            intData.preBoardStartAbsTime = CalcPreboardTime(fsObjectId, SCHEDULE_TYPE.INCOMPLETE, depTime, departureAirport, arrivalAirport);

            // 16dec13. If flight state is sleep, check if sleep is caused by aircraft sleeping on runway
            if(intData.fsState == "sleep")
            {
                // set runtime flags
                NORMALISED_DEPARTURE_STATE dState = InterpretSleepingDeparture(fsObjectId, intData, depTime);
                if(TraceLog.isActive)
                {
                    TraceLog.Write(String.Format("UpdateIncompeteFlight: setting departure state {0} on sleeping AI #{1}#.", dState, fsObjectId));
                }
                SetDepartureRemark(incompleteFlight, intData, dState);

            }

            if (TraceLog.isActive)
            {
                TraceLog.Write(String.Format("< UpdateIncompleteFlight depTime:{0}, preBoard:{1}", depTime, intData.preBoardStartAbsTime));
            }
        }

        /// <summary>
        /// Compares the row's predicted values with the UT2 plan. Each mismatch throws when
        /// validation exceptions are enabled and is only traced otherwise, so with exceptions on,
        /// the first mismatch stops the rest of the checks.
        /// </summary>
        private void VerifyIncompleteFlight(uint fsObjectId, DataRow existingFlight, ExternalSharing.PlaneInfo ut2FlightData)
        {
            if ((ut2FlightData == null) || (ut2FlightData.DBFlightID == -1))
            {
                // This trace is written without checking TraceLog.isActive; the only caller shown
                // already does that check.
                TraceLog.Write(String.Format("VIncompleteFlight: Ignoring flight #{0}# without schedule (ut2 db id -1) will not be checked.", fsObjectId));
                return;
            }

            InternalData predictedDetail = (InternalData)existingFlight[33];

            // public carrier and flight number
            string[] pubNoData = ut2FlightData.PublicFlightNumber.Split(',');
            // A flight number without exactly two parts is only traced, and pubNoData[1] below
            // then throws if there was no comma.
            if (pubNoData.Length != 2)
            {
                TraceLog.Write(String.Format("VerifyIncompleteFlight: SPOT Invalid flight number in {0} for AI {1}", Ut2Ai.PlaneInfoToString(ut2FlightData), fsObjectId));
            }

            // An empty predicted number is skipped because it has nothing to compare against.
            if (!String.IsNullOrEmpty(predictedDetail.fsFlightNumber) && (predictedDetail.fsFlightNumber != pubNoData[1]))
            {
                string msg = String.Format("Mismatch between Incomplete Flight Number {0} and UT2 Runtime value {1} for AI #{2}#.",
                    predictedDetail.fsFlightNumber, pubNoData[1], fsObjectId);

                if (_config.reportValidationExceptions)
                {
                    throw new System.ArgumentException(msg);
                }
                else
                {
                    TraceLog.Write("VerifyIncompleteFlight: " + msg);

                }
            }

            string fsCarrier = (string)existingFlight[2];
            // The row's carrier is compared with the UT2 name in upper case, and an empty UT2 name
            // skips the check.
            if ((ut2FlightData.PublicCarrierName != "") && (fsCarrier != ut2FlightData.PublicCarrierName.ToUpper()))
            {
                string msg = String.Format("Mismatch between Incomplete Flight Callsign {0} and UT2 Runtime value {1} for AI #{2}#.",
                    fsCarrier, ut2FlightData.PublicCarrierName, fsObjectId);

                if (_config.reportValidationExceptions)
                {
                    throw new System.ArgumentException(msg);
                }
                else
                {
                    TraceLog.Write("VerifyIncompleteFlight: " + msg);
                }
            }

            string[] depIcaoOrIata = ut2FlightData.AirportICAO.Split(',');

            // arrAirportCode may be empty if flight file was delayed and has been reloaded.
            string arrAirport = (string)existingFlight[17];
            // The airport checks skip an empty row value, which occurs after a reloaded flight
            // file, as the comments note.
            if ((arrAirport != "") && (arrAirport != depIcaoOrIata[1]))
            {
                string msg = String.Format("Mismatch between incomplete arrival airport {0} and ut2 runtime value {1} for AI #{2}#",
                    arrAirport, depIcaoOrIata[1], fsObjectId);

                if (_config.reportValidationExceptions)
                {
                    throw new System.ArgumentException(msg);
                }
                else
                {
                    TraceLog.Write("VerifyIncompleteFlight: " + msg);
                }
            }

            // depAirportCode may be empty if flight file was delayed and has been reloaded.
            string depAirport = (string)existingFlight[18];
            if ((depAirport != "") && (depAirport != depIcaoOrIata[0]))
            {
                string msg = String.Format("Mismatch between incomplete departure airport {0} and ut2 runtime value {1} for AI #{2}#",
                    depAirport, depIcaoOrIata[0], fsObjectId);

                if (_config.reportValidationExceptions)
                {
                    throw new System.ArgumentException(msg);
                }
                else
                {
                    TraceLog.Write("VerifyIncompleteFlight: " + msg);
                }

            }

            string fsRegistration = (string)existingFlight[15];
            if (fsRegistration != ut2FlightData.TailNumber)
            {
                string msg = String.Format("Mismatch between incomplete registration {0} and ut2 runtime value {1} for AI #{2}#",
                    fsRegistration, ut2FlightData.TailNumber, fsObjectId);

                if (_config.reportValidationExceptions)
                {
                    throw new System.ArgumentException(msg);
                }
                else
                {
                    TraceLog.Write("VerifyIncompleteFlight: " + msg);
                }
            }

            string fsAircraft = (string)existingFlight[25];
            // Aircraft titles are compared without regard to case; registration above is compared
            // exactly.
            if (fsAircraft.ToUpper() != ut2FlightData.AircraftTypeName.ToUpper())
            {
                string msg = String.Format("Mismatch between incomplete aircraft title {0} and ut2 runtime value {1} for AI #{2}#",
                    fsAircraft, ut2FlightData.AircraftTypeName, fsObjectId);

                if (_config.reportValidationExceptions)
                {
                    throw new System.ArgumentException(msg);
                }
                else
                {
                    TraceLog.Write("VerifyIncompleteFlight: SPOT " + msg);
                }
            }
        }

        /// <summary>
        /// Puts the row and its internal data into the not-in-service state. Unused numeric columns
        /// are set to MaxValue or -1 as markers, and the aircraft is put to sleep until
        /// notInServicePeriod after the current sim time.
        /// </summary>
        private void SetNotInService(DataRow existingFlight, InternalData intData)
        {
            if (_liveSettings.foldToUpperCase)
            {
                existingFlight[8] = "NOT IN SERVICE";               
                existingFlight[9] = "NOT IN SERVICE";
                existingFlight[7] = "NOT IN SERVICE";
                existingFlight[23] = "NOT IN SERVICE";
            }
            else
            {
                existingFlight[8] = "Not in Service";
                existingFlight[9] = "Not in Service";
                existingFlight[7] = "Not in Service";
                existingFlight[23] = "Not in Service";
            }
            existingFlight[1] = "N/A";
            existingFlight[0] = "N/A";
            existingFlight[5] = "N/A";
            existingFlight[37] = true;

            intData.normalisedArrivalState = NORMALISED_ARRIVAL_STATE.NOT_IN_SERVICE;
            intData.normalisedDepartureState = NORMALISED_DEPARTURE_STATE.NOT_IN_SERVICE;
            intData.fsState = "sleep";
            // The termination time is an absolute sim time, so the row is retired one
            // notInServicePeriod from now.
            intData.terminationAbsTime = _simTime.absoluteTime + _liveSettings.notInServicePeriod;

            // unused fields sent to radio
            existingFlight[22] = UInt16.MaxValue;
            existingFlight[31] = false;
            existingFlight[21] = UInt16.MaxValue;

            // unused fields, needed for sidStarDialog
            existingFlight[19] = UInt32.MaxValue;
            existingFlight[20] = UInt32.MaxValue;
            existingFlight[36] = -1;

            intData.preBoardStartAbsTime = UInt32.MaxValue;
            intData.arrivalDaySeconds = -1;
            intData.departureDaySeconds = -1;
            intData.fsFlightNumber = "N/A";
            intData.scheduleType = SCHEDULE_TYPE.NOT_IN_SERVICE;
            // Schedule id 0 and dbIds of -1 mark the absence of a UT2 schedule, and they line up
            // with the -1 test in UpdateIncompleteFlight.
            intData.scheduleId = 0;

            // v3.1.1 UT2 database
            intData.prevUT2DbId = -1;
            intData.nextUT2DbId = -1;

            // Counts each call, so calling this twice for the same row counts it twice.
            _notInService++;
        }

        /// <summary>
        /// Copies the runtime state of an incomplete row into its predicted row, checking identity
        /// fields along the way. The copies are interleaved with the checks, so a throwing check
        /// leaves the predicted row partly updated.
        /// </summary>
        private void CopyFlight(DataRow incompleteFlight, DataRow predictedFlight)
        {
            // update data
            predictedFlight[29] = incompleteFlight[29];
            predictedFlight[26] = incompleteFlight[26];
            predictedFlight[11] = incompleteFlight[11];
            predictedFlight[13] = incompleteFlight[13];
            predictedFlight[9] = incompleteFlight[9];


            // verify
            if ((string)predictedFlight[25] != (string)incompleteFlight[25])
            {
                uint abflightId = (uint)predictedFlight[16];
                uint idbflightId = (uint)incompleteFlight[16];

                string msg = String.Format("AIRCRAFT_TITLE mismatch between incomplete flight {0},{1} and predicted flight {2},{3}.",
                    idbflightId, incompleteFlight[25], abflightId, predictedFlight[25]);

                if (_config.reportValidationExceptions)
                {
                    throw new System.ArgumentException(msg);
                }
                else
                {
                    if(TraceLog.isActive) TraceLog.Write("CopyFlight: " + msg);
                }
            }

            // A predicted row can hold a null aircraft type. Casting DBNull to string would throw,
            // so that case is only traced and not compared.
            if (predictedFlight[14] == DBNull.Value)
            {
                if (TraceLog.isActive)
                {
                    uint abflightId = (uint)predictedFlight[16];
                    TraceLog.Write(String.Format("CopyFlight: Predicted Aircraft type is NULL for prediction {0}", abflightId));
                }
            }
            else
            {
                if ((string)predictedFlight[14] != (string)incompleteFlight[14])
                {
                    uint abflightId = (uint)predictedFlight[16];
                    uint idbflightId = (uint)incompleteFlight[16];

                    string msg = String.Format("AIRCRAFT_TYPE mismatch between incomplete flight {0},{1} and predicted flight {2},{3}.",
                        idbflightId, incompleteFlight[14], abflightId, predictedFlight[14]);

                    if (_config.reportValidationExceptions)
                    {
                        throw new System.ArgumentException(msg);
                    }
                    else
                    {
                        if (TraceLog.isActive) TraceLog.Write("CopyFlight: " + msg);
                    }
                }
            }

            if ((string)predictedFlight[2] != (string)incompleteFlight[2])
            {
                uint abflightId = (uint)predictedFlight[16];
                uint idbflightId = (uint)incompleteFlight[16];

                string msg = String.Format("ATC_AIRLINE mismatch between incomplete flight {0},{1} and predicted flight {2},{3}.",
                    idbflightId, incompleteFlight[2], abflightId, predictedFlight[2]);

                if (_config.reportValidationExceptions)
                {
                    throw new System.ArgumentException(msg);
                }
                else
                {
                    if (TraceLog.isActive) TraceLog.Write("CopyFlight: " + msg);
                }
            }

            if ((string)predictedFlight[15] != (string)incompleteFlight[15])
            {
                uint abflightId = (uint)predictedFlight[16];
                uint idbflightId = (uint)incompleteFlight[16];

                string msg = String.Format("ATC_ID mismatch between incomplete flight {0},{1} and predicted flight {2},{3}.",
                    idbflightId, incompleteFlight[15], abflightId, predictedFlight[15]);

                if (_config.reportValidationExceptions)
                {
                    throw new System.ArgumentException(msg);
                }
                else
                {
                    if (TraceLog.isActive) TraceLog.Write("CopyFlight: " + msg);
                }
            }

            predictedFlight[34] = incompleteFlight[34];
            predictedFlight[31] = incompleteFlight[31];
            predictedFlight[27] = incompleteFlight[27];
            predictedFlight[10] = incompleteFlight[10];
            predictedFlight[12] = incompleteFlight[12];
            predictedFlight[8] = incompleteFlight[8];

            // verify
            if ((FSObjects.Aircraft.FLIGHT_TYPE)predictedFlight[35] != (FSObjects.Aircraft.FLIGHT_TYPE)incompleteFlight[35])
            {
                uint abflightId = (uint)predictedFlight[16];
                uint idbflightId = (uint)incompleteFlight[16];

                string msg = String.Format("FLIGHT_TYPE mismatch between incomplete flight {0},{1} and predicted flight {2},{3}.",
                    idbflightId, incompleteFlight[35], abflightId, predictedFlight[35]);

                if (_config.reportValidationExceptions)
                {
                    throw new System.ArgumentException(msg);
                }
                else
                {
                    if (TraceLog.isActive) TraceLog.Write("CopyFlight: SPOT " + msg);
                }
            }

            predictedFlight[30] = incompleteFlight[30];

            // verify
            if ((string)predictedFlight[24] != (string)incompleteFlight[24])
            {
                uint abflightId = (uint)predictedFlight[16];
                uint idbflightId = (uint)incompleteFlight[16];

                string msg = String.Format("NLS_FLIGHT_TYPE mismatch between incomplete flight {0},{1} and predicted flight {2},{3}.",
                    idbflightId, incompleteFlight[24], abflightId, predictedFlight[24]);

                if (_config.reportValidationExceptions)
                {
                    throw new System.ArgumentException(msg);
                }
                else
                {
                    if (TraceLog.isActive) TraceLog.Write("CopyFlight: SPOT " + msg);
                }

            }

            predictedFlight[23] = incompleteFlight[23];

            // verify
            if ((string)predictedFlight[3] != (string)incompleteFlight[3])
            {
                uint abflightId = (uint)predictedFlight[16];
                uint idbflightId = (uint)incompleteFlight[16];

                string msg = String.Format("PUBLIC_AIRLINE_NAME mismatch between incomplete flight {0},{1} and predicted flight {2},{3}.",
                    idbflightId, incompleteFlight[3], abflightId, predictedFlight[3]);

                if (_config.reportValidationExceptions)
                {
                    throw new System.ArgumentException(msg);
                }
                else
                {
                    if (TraceLog.isActive) TraceLog.Write("CopyFlight: " + msg);
                }

            }

            predictedFlight[28] = incompleteFlight[28];

            // copy internal data
            InternalData predictedData = (InternalData)predictedFlight[33];
            InternalData incompleteData = (InternalData)incompleteFlight[33];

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
    }
}
