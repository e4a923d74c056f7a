using System;
using System.Collections.Generic;

using FSObjects;
using static FSObjects.FlightSchedule;
using static FSObjects.Flights;
using static FSObjects.Sliders;

using STB.Ut2SqliteApi;
using ExternalSharing;
using STB.Utilities;
using STB.Messages;

namespace STB.Ut2Interface {
    /// <summary>
    /// Common logic for reading UT2 schedules, building flight groups and converting predictions
    /// into board entries; subclasses supply the data source.
    /// </summary>
    public abstract class Ut2Database {
        /// <summary>
        /// Maps each database name to the range of schedule ids reserved for it. It stays null
        /// until MakeDatabaseMap has run.
        /// </summary>
        protected Dictionary<string, Ut2SqliteData.ID_MAP> _ut2DatabaseMap = null;

        public Ut2Database () { }

        #region Generated Groups
        /// <summary>
        /// Struct: 	Contains the information necessary to help find the follow-on ground AI.
        /// 			Data flow from UT2: PlaneInfo contains just the dbId of the follow-on ground AI.
        /// 			PlaneInfo also contains the dbPath (database) for the follow-on AI.
        /// 			For this use, the aircraftTitle is not provided - but may not be necessary,
        /// 			as it seems to be retained between groups. Callsign can be calculated.
        /// 			isWeekly is repeated in the group data.
        /// </summary>
        public struct NextDeparture {
            private int _dbId;
            private string _dbPath;
            private string _callsign;
            private string _aircraftTitle;
            private bool _isWeekly;

            public int dbId {
                get { return _dbId; }
            }
            public string dbPath {
                get { return _dbPath; }
            }
            public string callsign {
                get { return _callsign; }
            }
            public string aircraftTitle {
                get { return _aircraftTitle; }
            }
            public bool isWeekly {
                get { return _isWeekly; }
            }

            public NextDeparture(int dbId, string dbPath, string callsign, string aircraftTitle, bool isWeekly) {
                _dbId = dbId;
                _dbPath = dbPath;
                _callsign = callsign;
                _aircraftTitle = aircraftTitle;
                _isWeekly = isWeekly;
            }

            public override string ToString() {
                return String.Format("Database {0}, id {1}", _dbPath, _dbId);
            }
        }
        #endregion

        #region Abstract Functions
        public abstract void GetFlight (int flightId, PlaneInfo ut2FlightData);
        public abstract Ut2DbFlightData GetFlight(string database, int flightId);
        protected abstract Ut2DbFlightGroup GetAirbourneGroup (string database, int flightId);
        protected abstract Ut2DbFlightGroup GetGroundGroup (string database, int flightId, int linkedFlightId);
        protected abstract List<Ut2DbPredictionData> GetPlannedFlights(string airportICAO,
            ref PREDICTED_FLIGHT_TIMERS timers, ref TRAFFIC sliders);
        protected abstract void MakeDatabaseMap ();
        public abstract void CloseAgent ();
        #endregion
        #region Normal Functions
        /// <summary>
        /// Gets the flight, previous leg, and follow on leg from a database.
        /// Passing the current STB PlaneInfo to store the data associated the found flight leg is convenient. This uses a newly created object,
        /// but that object is passed as a reference and thus will jump off the stack when the 'GetFlight' function finishes.
        /// </summary>
        public Ut2Ai.FlightGroup GetAirbourneGroup (PlaneInfo airbourneFlight) {
            // -1 means the aircraft has no database flight, so no group is built.
            if (airbourneFlight.DBFlightID == -1)
                return null;

            PlaneInfo next = null;
            PlaneInfo prev = null;

            Ut2DbFlightGroup group = GetAirbourneGroup (airbourneFlight.DBPath, airbourneFlight.DBFlightID);
            if (group == null)
                return null;

            if (group.currentFlight == null)
                return null;

            if (group.previousFlight != null) {
                // Neighbour legs are created from the airborne aircraft's identity and given the
                // neighbour ids from the current row before their own rows are merged.
                prev = Ut2Ai.Clone (airbourneFlight, group.currentFlight.prevDBFlightID);
                Merge (prev, group.previousFlight);
            }

            if (group.nextFlight != null) {
                next = Ut2Ai.Clone (airbourneFlight, group.currentFlight.nextDBFlightID);
                Merge (next, group.nextFlight);
            }

            // The current flight is merged last, after its ids have already been used to label the
            // neighbours.
            Merge (airbourneFlight, group.currentFlight);

            Ut2Ai.FlightGroup flightGroup = new Ut2Ai.FlightGroup (airbourneFlight, prev, next, false, airbourneFlight.DBFlightID);
 
            return flightGroup;
        }
        /// <summary>
        /// Encapsulate the ground flight with its prev and follow-on. Returns null when this occurs, otherwise fills the return object.
        /// </summary>
        public Ut2Ai.FlightGroup GetGroundGroup (PlaneInfo groundAircraft) {
            PlaneInfo prev = null;

            // A ground aircraft's PrevDBFlightID is passed as the linked flight, so it has to hold
            // the arriving leg before this call.
            Ut2DbFlightGroup group = GetGroundGroup (groundAircraft.DBPath, groundAircraft.DBFlightID, groundAircraft.PrevDBFlightID);
            if (group == null)
                return null;

            if (group.previousFlight != null) {
                prev = Ut2Ai.Clone (groundAircraft, groundAircraft.PrevDBFlightID);
                Merge (prev, group.previousFlight);
            }
             if ( group.currentFlight != null )
                Merge (groundAircraft, group.currentFlight);
             else {
                // With no current leg, the fields are still given the comma-separated shape that
                // Merge produces, with empty parts, so the board can split them the same way. For
                // example, an AirportICAO of "EGLL" becomes "EGLL,".
                groundAircraft.PublicFlightNumber = ",";
                groundAircraft.AirportICAO = groundAircraft.AirportICAO + ",";
             }

            Ut2Ai.FlightGroup flightGroup = new Ut2Ai.FlightGroup (groundAircraft, prev, null, true, 
                groundAircraft.DBFlightID, group.errorMsg);

            return flightGroup;
        }

        /// <summary>
        /// Appends one board entry per prediction and creates the list if it is null. Throws on an
        /// unknown database name, an id outside its mapped range, or a schedule that yields no
        /// departure or arrival time.
        /// </summary>
        void ToBoardData (ref List<BOARD_DATA> stbBoardData, List<Ut2DbPredictionData> ut2Predictions, ref FsTime.SIM_TIME simTime) {
            if ( stbBoardData == null )
                stbBoardData = new List<BOARD_DATA> ();

            //Convert each UT2 prediction into an STB board data item.
            foreach ( Ut2DbPredictionData p in ut2Predictions ) {
                FsScaledTime.REPEAT_PERIOD repeatPeriod = ToRepeatPeriod (p.database);
                if ( repeatPeriod == FsScaledTime.REPEAT_PERIOD.NO_VALUE ) {
                    throw new InvalidOperationException (String.Format ("Ut2Database.ToBoardData: Invalid database name in prediction {0}", p));
                }
				StbTime stbTime = new StbTime (repeatPeriod, p.depTime, p.arrTime);
				FlightPlan plan = new FlightPlan (stbTime, p.remoteAirport, p.flightNumber, p.aircraftType, p.aircraftTitle, p.callsign, 0xff, false);

                //Adjust UT2 id upwards by the id's current database start.
                Ut2SqliteData.ID_MAP map = GetScheduleIdMap (p.database);
                // Each database gets its own block of schedule ids so that ids from different
                // databases never collide. For example, with start 20000 and end 29999, dbId 15
                // becomes 20015, while dbId 10000 gives 30000 and throws.
                uint schedId = (uint)p.dbId + map.start;
                if ( schedId > map.end ) {
                    throw new InvalidOperationException (String.Format ("ut2Database.ToBoardData: UT2 dbId {0} exceeds permitted range {1}-{2} in database {3}.",
                       p.dbId, map.start, map.end, p.database));
                }

                if ( TraceLog.isActive )
                    TraceLog.Write (String.Format ("ut2Database.ToBoardData: Using ut2 dbId {0}, schedule id {1} from database {2} for next departure.", p.dbId, schedId, p.database));
                plan.AllocateId (schedId);
                // A -1 neighbour id cast to uint becomes 4294967295.
                plan.prevId = (uint)p.prevDBFlightID;
                plan.nextId = (uint)p.nextDBFlightID;
                StbTime.ALL_SCHEDULE_CLOCKS clocks;

                if ( p.direction == Ut2SqliteData.DIRECTION.DEPART )
                    clocks = plan.time.ExpandDepartureToLocal (ref simTime, 0);
                else
                    clocks = plan.time.ExpandArrivalToLocal (ref simTime, 0);

                // An absolute time of 0 means the schedule could not be expanded to a sim-local
                // time.
                if ( clocks.departureClocks[0].absoluteTime == 0 || clocks.arrivalClocks[0].absoluteTime == 0 )
                    throw new ArgumentException (String.Format ("Unresolved schedule, database:{0}, id:{1}, direction:{2}",
                        p.database, p.dbId, p.direction));

                bool isDepartures = p.direction == Ut2SqliteData.DIRECTION.DEPART;

                BOARD_DATA stbData = new BOARD_DATA (plan, 0, ref clocks.departureClocks[0], ref clocks.arrivalClocks[0],
                    p.aircraftRegistration, isDepartures, repeatPeriod, p.database,p.remoteAirportName);

                stbBoardData.Add (stbData);
            }
        }

        /// <summary>
        /// Calls the predictions (engine) and (after ensuring the predictions are derived from the correct database), 
        /// adds the Ut2 predictions to the stbPredictions. 
        /// </summary>
        public void GetPlannedFlights(ref List<BOARD_DATA> stbPredictions, 
                        string airportICAO, ref STB.Utilities.FsTime.SIM_TIME simTime,
                        ref PREDICTED_FLIGHT_TIMERS timers, ref TRAFFIC sliders) {
            List<Ut2DbPredictionData> ut2Predictions =
                GetPlannedFlights (airportICAO, ref timers, ref sliders);
            if (ut2Predictions == null)
                return;

			ToBoardData (ref stbPredictions, ut2Predictions, ref simTime);
        }
        /// <summary>
        /// Adds the values along the road from UT2 to STB. These values fill the PlaneInfo and are ultimatily merged into the STB BoardData format.
        /// There is no means to map the values in the carrier and flight number fields for the ground flights. The board data
        /// is recalculated, but the PlaneInfo is limited by external interface agreements.
        /// </summary>
        protected void Merge (PlaneInfo ut2FlightData, Ut2DbFlightData dbValues) {
            // PublicFlightNumber comes out as "carrier,number" and AirportICAO as
            // "departure,arrival". For example, carrier "BAW" and flight 123 give "BAW,123".
            if (ut2FlightData.PublicFlightNumber == null)
                ut2FlightData.PublicFlightNumber = String.Format("{0},{1}", dbValues.carrierCode, dbValues.flightNumber);
            else
                ut2FlightData.PublicFlightNumber = String.Format("{0},{1}", dbValues.carrierCode, ut2FlightData.PublicFlightNumber);
            ut2FlightData.AirportICAO = String.Format("{0},{1}", dbValues.depAirport, dbValues.arrAirport);
            ut2FlightData.TailNumber = dbValues.registration;
            ut2FlightData.DepTime = dbValues.depTime;
            ut2FlightData.ArrTime = dbValues.arrTime;
            // Both neighbour ids are always replaced from the database row, so the check for -1
            // has no lasting effect.
            if (ut2FlightData.PrevDBFlightID == -1)
                ut2FlightData.PrevDBFlightID = dbValues.prevDBFlightID;
            ut2FlightData.PrevDBFlightID = dbValues.prevDBFlightID;
            ut2FlightData.NextDBFlightID = dbValues.nextDBFlightID;
        }
        public FsScaledTime.REPEAT_PERIOD ToRepeatPeriod (string dbName) {
            // The repeat period is read from the database name prefix. Any other prefix gives
            // NONE, which ToBoardData rejects.
            if ( dbName.StartsWith ("UT2D") )
                return FsScaledTime.REPEAT_PERIOD.ONE_DAY;
            else if ( dbName.StartsWith ("UT2W") )
                return  FsScaledTime.REPEAT_PERIOD.ONE_WEEK;
            else
                return FsScaledTime.REPEAT_PERIOD.NO_VALUE;
        }

        public void MakeIdMap () {
            if ( TraceLog.isActive )
                TraceLog.Write ("> Ut2Database.MakeIdMap");

            this.MakeDatabaseMap ();

            // Everything after this point only writes trace output, so the map is built whether or
            // not tracing is on.
            if ( !TraceLog.isActive )
                return;

			if ( _ut2DatabaseMap == null ) {
				TraceLog.Write ("< Ut2Database.MakeIdMap No UT2 databases found.");
				return;
			}

            foreach(KeyValuePair<string, Ut2SqliteData.ID_MAP> kvp in _ut2DatabaseMap) {
                TraceLog.Write(String.Format("Ut2Database.MakeIdMap: Database:{0}, Start:{1}, End:{2}.", kvp.Key, kvp.Value.start, kvp.Value.end));
            }

            TraceLog.Write ("< Ut2Database.MakeIdMap");
        }

		public Ut2SqliteData.ID_MAP GetScheduleIdMap (string dbName) {
            Ut2SqliteData.ID_MAP idMap;
            // Throws if the map is null, which happens when MakeIdMap has not run.
            if ( _ut2DatabaseMap.TryGetValue (dbName, out idMap) )
				return idMap;
			throw new InvalidOperationException (String.Format ("Ut2Database.GetScheduleIdMap: Database {0} not mapped.", dbName));
		}
        #endregion
    }
}
