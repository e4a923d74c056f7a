/*
 * Bridges UT2 schedule databases to the traffic board: it enriches live simulator PlaneInfo
 * records with their database rows and turns predicted UT2 flights into board entries. The public
 * methods call abstract host hooks for group lookups, planned-flight queries and map building,
 * then normalise the results through Merge, which writes comma-separated "carrier,number" and
 * "departure,arrival" strings and copies times, registration and link ids. Predicted flights get a
 * schedule id by offsetting their UT2 id into a per-database range held in _ut2DatabaseMap, so
 * MakeIdMap must run before GetPlannedFlights or GetScheduleIdMap.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ExternalSharing;

using STB;
using STB.ClassExtensions;
using STB.SharedComponents;
using FSObjects;
using FSObjects.Flights;

using Ut2SqliteInterface;


namespace Ut2Interface
{
    public abstract class Ut2Database
    {
        /// <summary>
        /// Value pairing a UT2 database path and flight id with a departure's callsign, aircraft
        /// title and weekly flag; its ToString reports only the database and id.
        /// </summary>
        public struct NextDeparture
        {
            #region dbId
            private int _dbId;
            public int dbId { get { return _dbId; } }
            #endregion // dbId

            #region dbPath
            private string _dbPath;
            public string dbPath { get { return _dbPath; } }
            #endregion // dbPath

            #region callsign
            private string _callsign;
            public string callsign { get { return _callsign; } }
            #endregion // callsign

            #region aircraftTitle
            private string _aircraftTitle;
            public string aircraftTitle { get { return _aircraftTitle; } }
            #endregion // aircraftTitle

            #region isWeekly
            private bool _isWeekly;
            public bool isWeekly { get { return _isWeekly; } }
            #endregion

            public NextDeparture(int dbId,
                                 string dbPath,
                                 string callsign,
                                 string aircraftTitle,
                                 bool isWeekly)
            {
                _dbId = dbId;
                _dbPath = dbPath;
                _callsign = callsign;
                _aircraftTitle = aircraftTitle;
                _isWeekly = isWeekly;
            }

            public override string ToString()
            {
                return string.Format("Database {0}, id {1}", _dbPath, _dbId);
            }
        } // End struct NextDeparture

        /// <summary>
        /// A map of Ut2 database names to schedule id ranges
        /// </summary>
        protected Dictionary<string, Ut2SqliteData.ID_MAP> _ut2DatabaseMap;

        /// <summary>
        /// Constructor
        /// </summary>
        public Ut2Database()
        {
        }

        /// <summary>
        /// Enriches an airborne aircraft with its current, previous and next database flights.
        /// Returns null when the aircraft has no database link (DBFlightID -1), the lookup finds no
        /// group, or the group lacks a current flight. The passed PlaneInfo is updated in place and
        /// becomes the primary flight.
        /// </summary>
        public Ut2Ai.FlightGroup GetAirbourneGroup(ExternalSharing.PlaneInfo airbourneFlight)
        {
            if (airbourneFlight.DBFlightID == -1) return null;

            Ut2DbFlightGroup group = GetAirbourneGroup(airbourneFlight.DBPath,
                                                       airbourneFlight.DBFlightID);
            if (group == null)
            {
                return null;
            }

            if (group.currentFlight == null)
            {
                return null;
            }

            ExternalSharing.PlaneInfo prevPlaneInfo = null;

            // Neighbour records are clones taken before the airborne aircraft is merged, so they
            // copy its type, carrier, tail number, path and object id as received; Clone clears
            // the flight number so Merge writes the row's number, and their ids come from the
            // current row's links.
            if (group.previousFlight != null)
            {
                prevPlaneInfo = Ut2Ai.Clone(airbourneFlight, group.currentFlight.prevDBFlightID);
                Merge(prevPlaneInfo, group.previousFlight);
            }

            ExternalSharing.PlaneInfo nextPlaneInfo = null;

            if (group.nextFlight != null)
            {
                nextPlaneInfo = Ut2Ai.Clone(airbourneFlight, group.currentFlight.nextDBFlightID);
                Merge(nextPlaneInfo, group.nextFlight);
            }

            // Merged last; if the simulator already supplied a flight number, Merge keeps it and
            // only prefixes the carrier code.
            Merge(airbourneFlight, group.currentFlight);
            
            Ut2Ai.FlightGroup instance = new Ut2Ai.FlightGroup(airbourneFlight,
                                                               prevPlaneInfo,
                                                               nextPlaneInfo,
                                                               false,
                                                               airbourneFlight.DBFlightID);
            return instance;
        } // End Get

        /// <summary>
        /// Ground counterpart: the aircraft's PrevDBFlightID is passed as the linked id, the group
        /// never has a next flight, IsAsleep is true and any error message from the lookup is
        /// carried into it. Returns null only when no group is found.
        /// </summary>
        public Ut2Ai.FlightGroup GetGroundGroup(ExternalSharing.PlaneInfo groundAircraft)
        {
            Ut2DbFlightGroup group = GetGroundGroup(groundAircraft.DBPath,
                                                    groundAircraft.DBFlightID,
                                                    groundAircraft.PrevDBFlightID);
            if (group == null) return null;

            ExternalSharing.PlaneInfo prevPlaneInfo = null;

            if (group.previousFlight != null)
            {
                prevPlaneInfo = Ut2Ai.Clone(groundAircraft, groundAircraft.PrevDBFlightID);
                Merge(prevPlaneInfo, group.previousFlight);
            }

            if (group.currentFlight != null)
            {
                Merge(groundAircraft, group.currentFlight);
            }
            else
            {
                // Without a current row the fields still get the comma-separated shape Merge
                // produces: an empty "carrier,number" pair and a trailing comma on the ICAO, e.g.
                // "ABCD" becomes "ABCD,".
                groundAircraft.PublicFlightNumber = ",";
                groundAircraft.AirportICAO = groundAircraft.AirportICAO + ",";
            }
            
            Ut2Ai.FlightGroup instance = new Ut2Ai.FlightGroup(groundAircraft,
                                                               prevPlaneInfo,
                                                               null,
                                                               true,
                                                               groundAircraft.DBFlightID,
                                                               group.errorMsg);
            return instance;
        } // End Get

        /// <summary>
        /// Converts each UT2 prediction into a BOARD_DATA entry appended to stbBoardData, creating
        /// the list when null. Each check below throws, so entries added earlier in the same call
        /// stay in the list while later predictions are not processed.
        /// </summary>
        private void ToBoardData(ref List<FlightSchedule.BOARD_DATA> stbBoardData,
                                 List<Ut2DbPredictionData> ut2Predictions,
                                 ref FsTime.SIM_TIME simTime)
        {
            if (stbBoardData == null)
            {
                stbBoardData = new List<FlightSchedule.BOARD_DATA>();
            }

            foreach (Ut2DbPredictionData ut2Prediction in ut2Predictions)
            {
                // Repeat period comes only from the database name prefix; a name matching neither
                // the daily nor the weekly prefix throws.
                FsScaledTime.REPEAT_PERIOD repeatPeriod = ToRepeatPeriod(ut2Prediction.database);

                if (repeatPeriod == FsScaledTime.REPEAT_PERIOD.NotRepeated)
				{
					// If this has occurred it is a programming error
					throw new InvalidOperationException(
                        string.Format("Ut2Database.ToBoardData: Invalid database name in prediction {0}", ut2Prediction)
                    );
				}

                StbTime stbTime = new StbTime(repeatPeriod, ut2Prediction.depTime, ut2Prediction.arrTime);

                FlightPlan flightPlan = new FlightPlan(stbTime,
                    ut2Prediction.remoteAirport,
                    ut2Prediction.flightNumber,
                    ut2Prediction.aircraftType,
                    ut2Prediction.aircraftTitle,
                    ut2Prediction.callsign,
                    0xff, false);

                // Throws InvalidOperationException when the prediction's database is not in the
                // map.
                Ut2SqliteData.ID_MAP scheduleIdMap = GetScheduleIdMap(ut2Prediction.database);

                // Schedule id is the UT2 id plus the database's range start; e.g. dbId 25 in a
                // database mapped to 1000-1999 gives 1025, while dbId 1200 gives 2200, past the
                // end, and throws.
                uint scheduleID = (uint)ut2Prediction.dbId + scheduleIdMap.start;

                if (scheduleID > scheduleIdMap.end)
                {
                    string msg = string.Format("ut2Database.ToBoardData: UT2 dbId {0} exceeds permitted range {1}-{2} in database {3}.",
                        ut2Prediction.dbId, scheduleIdMap.start, scheduleIdMap.end, ut2Prediction.database
                    );

                    throw new InvalidOperationException(msg);
                }

                if (TraceLog.isActive)
                {
                    TraceLog.Write(
                        string.Format("ut2Database.ToBoardData: Using ut2 dbId {0}, schedule id {1} from database {2} for next departure.",
                        ut2Prediction.dbId, scheduleID, ut2Prediction.database)
                    );
                }

                // The plan takes the computed schedule id, while the UT2 previous and next links
                // are stored without the range offset.
                flightPlan.AllocateId(scheduleID);

                flightPlan.prevId = (uint)ut2Prediction.prevDBFlightID;
                flightPlan.nextId = (uint)ut2Prediction.nextDBFlightID;

                StbTime.ALL_SCHEDULE_CLOCKS scheduleClocks;

                // The prediction's direction selects departure or arrival expansion against the
                // current simulator time; a first departure or arrival clock with absolute time 0
                // counts as unresolved and throws ArgumentException.
                if (ut2Prediction.direction == Ut2SqliteData.DIRECTION.DEPARTURE)
                {
                    scheduleClocks = flightPlan.time.ExpandDepartureToLocal(ref simTime, 0);
                }
                else
                {
                    scheduleClocks = flightPlan.time.ExpandArrivalToLocal(ref simTime, 0);
                }

                if (scheduleClocks.departureClocks[0].absoluteTime == 0 ||
                    scheduleClocks.arrivalClocks[0].absoluteTime == 0)
                {
                    throw new ArgumentException(
                        string.Format("Unresolved schedule, database:{0}, id:{1}, direction:{2}",
                        ut2Prediction.database, ut2Prediction.dbId, ut2Prediction.direction)
                    );
                }

                bool isArrival = ut2Prediction.direction == Ut2SqliteData.DIRECTION.DEPARTURE;

                // Only the first clock of each list feeds the board entry, together with
                // registration, repeat period, source database and remote airport name.
                FlightSchedule.BOARD_DATA boardData = new FlightSchedule.BOARD_DATA(
                    flightPlan, 0, // Use chain == 0, other chains are just for connection info
                    ref scheduleClocks.departureClocks[0],
                    ref scheduleClocks.arrivalClocks[0],
                    ut2Prediction.aircraftRegistration,
                    isArrival,
                    repeatPeriod,
                    ut2Prediction.database,
                    ut2Prediction.remoteAirportName
                );

                stbBoardData.Add(boardData);

            } // End foreach ut2Prediction
        } // End ToBoardData

        /// <summary>
        /// Asks the host for the airport's predictions under the given timers and traffic settings
        /// and appends them as board data; when the host returns null, stbPredictions is left
        /// exactly as passed, possibly still null.
        /// </summary>
        public void GetPlannedFlights(ref List<FlightSchedule.BOARD_DATA> stbPredictions,
                                      string airportICAO,
                                      ref FsTime.SIM_TIME simTime,
                                      ref PREDICTED_FLIGHT_TIMERS timers,
                                      ref TrafficSettings predictedTrafficSettings)
        {
            List<Ut2DbPredictionData> ut2Predictions = GetPlannedFlights(airportICAO, ref timers, ref predictedTrafficSettings);

            if (ut2Predictions == null) return;

            ToBoardData(ref stbPredictions, ut2Predictions, ref simTime);
        } // End GetPlannedFlights

        /// <summary>
        /// Host lookups: this overload merges a row into an existing PlaneInfo, the next returns
        /// the raw row for a database and id.
        /// </summary>
        public abstract void GetFlight(int flightId,
                                       ExternalSharing.PlaneInfo ut2FlightData);

        public abstract Ut2DbFlightData GetFlight(string database, int flightId);

        /// <summary>
        /// Copies a database row into a PlaneInfo. Flight number becomes "carrier,number", e.g.
        /// carrier "XY" with number 123 gives "XY,123"; an existing number is kept with the carrier
        /// prefixed. Airports become "departure,arrival"; registration, times and both link ids are
        /// taken from the row.
        /// </summary>
        protected void Merge(ExternalSharing.PlaneInfo ut2FlightData, Ut2DbFlightData dbValues)
        {
            // Partial flight number may be set by the airborne data
            if (ut2FlightData.PublicFlightNumber == null)
            {
                ut2FlightData.PublicFlightNumber = string.Format("{0},{1}",
                                             dbValues.carrierCode, dbValues.flightNumber);
            }
            else
            {
                // Ground only data is overwritten
                ut2FlightData.PublicFlightNumber = string.Format("{0},{1}",
                                                 dbValues.carrierCode, ut2FlightData.PublicFlightNumber);
            }

            ut2FlightData.AirportICAO = string.Format("{0},{1}", dbValues.depAirport, dbValues.arrAirport);
            ut2FlightData.TailNumber = dbValues.registration;
            ut2FlightData.DepTime = dbValues.depTime;
            ut2FlightData.ArrTime = dbValues.arrTime;
            if (ut2FlightData.PrevDBFlightID == -1)
            {
                ut2FlightData.PrevDBFlightID = dbValues.prevDBFlightID;
            }
            ut2FlightData.PrevDBFlightID = dbValues.prevDBFlightID;
            ut2FlightData.NextDBFlightID = dbValues.nextDBFlightID;
        }

        protected abstract Ut2DbFlightGroup GetAirbourneGroup(string database, int flightId);

        protected abstract Ut2DbFlightGroup GetGroundGroup(string database, int flightId, int linkedFlightId);

        /// <summary>
        /// A null result is treated by the public GetPlannedFlights as nothing to add.
        /// </summary>
        protected abstract List<Ut2DbPredictionData> GetPlannedFlights(string airportICAO,
                                                                       ref PREDICTED_FLIGHT_TIMERS timers,
                                                                       ref TrafficSettings predictedTrafficSettings);

        /// <summary>
        /// Return an enum value indicating repeat period for the database
        /// </summary>
        public FsScaledTime.REPEAT_PERIOD ToRepeatPeriod(string dbName)
        {
            FsScaledTime.REPEAT_PERIOD repeatPeriod = FsScaledTime.REPEAT_PERIOD.NotRepeated;

            // Checks are case-sensitive and the daily prefix is tested first; e.g. "UT2Daily"
            // gives Day, "UT2Weekly" gives Week, anything else NotRepeated, which ToBoardData
            // rejects.
            if (dbName.StartsWith("UT2D")) return FsScaledTime.REPEAT_PERIOD.Day;
            
            if (dbName.StartsWith("UT2W")) return FsScaledTime.REPEAT_PERIOD.Week;
            
            return repeatPeriod;
        }

        /// <summary>
        /// Build a map identifying schedule id range for individual Ut2 databases
        /// </summary>
        public void MakeIdMap()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> Ut2Database.MakeIdMap");
            }

            // The map is built whether or not tracing is on; tracing only reports it, one line per
            // database with start and end, or a note when no map exists.
            MakeDatabaseMap();

            if (TraceLog.isActive)
            {
                if (_ut2DatabaseMap == null)
                {
                    TraceLog.Write("< Ut2Database.MakeIdMap No UT2 databases found.");
                    return;
                }

                foreach (KeyValuePair<string, Ut2SqliteData.ID_MAP> kvp in _ut2DatabaseMap)
                {
                    TraceLog.Write(string.Format("Ut2Database.MakeIdMap: Database:{0}, Start:{1}, End:{2}.",
                        kvp.Key, kvp.Value.start, kvp.Value.end)
                    );
                }

                TraceLog.Write("< Ut2Database.MakeIdMap");
            }
        } // End MakeIdMap

        /// <summary>
        /// Implement for the type of host database
        /// </summary>
        protected abstract void MakeDatabaseMap();

        /// <summary>
        /// Returns the id range for a database name; throws InvalidOperationException when the name
        /// is not a key, so MakeIdMap must have covered every database that predictions name.
        /// </summary>
        public Ut2SqliteData.ID_MAP GetScheduleIdMap(string dbName)
        {
            Ut2SqliteData.ID_MAP idMap = new Ut2SqliteData.ID_MAP();

            if (_ut2DatabaseMap.TryGetValue(dbName, out idMap))
            {
                return idMap;
            }

            // If this has occurred it is a programming error
            throw new InvalidOperationException(
                string.Format("Ut2Database.GetScheduleIdMap: Database {0} not mapped.", dbName)
            );
        } // End GetScheduleIdMap

        /// <summary>
        /// Host hook to release its agent; the local host's version does nothing.
        /// </summary>
        public abstract void CloseAgent();
    } // End class Ut2Database
} // End namespace Ut2Interface
