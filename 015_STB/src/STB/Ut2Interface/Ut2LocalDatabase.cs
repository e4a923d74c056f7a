/*
 * Ut2Database implementation that reads UT2 data in-process through static calls on
 * Ut2SqliteAgent, Ut2SqlitePredictAgent and Ut2IdMapper. Construction builds the database id map
 * at once, so GetScheduleIdMap can resolve prediction ids as soon as the object exists.
 */
using System.Collections.Generic;

using ExternalSharing;
using STB.Ut2SqliteApi;

using FSObjects;
using static FSObjects.Sliders;
using static FSObjects.Flights;
using STB.Messages;

namespace STB.Ut2Interface {
    public class Ut2LocalDatabase: Ut2Database {
        public Ut2LocalDatabase () {
            if ( TraceLog.isActive )
                TraceLog.Write ("Local UT2 Database support is active");
            // Calls the base MakeIdMap, which runs the MakeDatabaseMap override below. Without
            // this, _ut2DatabaseMap stays null and GetScheduleIdMap fails on first use.
            MakeIdMap ();
        }
        public override void GetFlight (int flightId, PlaneInfo ut2FlightData) {
            Ut2DbFlightData data = Ut2SqliteAgent.GetFlight (ut2FlightData.DBPath, flightId);
            // Merge puts the carrier code before any flight number already in the PlaneInfo, and
            // uses the database flight number only when that field is null.
            Merge (ut2FlightData, data);
        }
        public override Ut2DbFlightData GetFlight(string database, int flightId){
            Ut2DbFlightData data = Ut2SqliteAgent.GetFlight(database, flightId);
            return data;
        }
        protected override Ut2DbFlightGroup GetAirbourneGroup (string database, int flightId) {
            Ut2DbFlightGroup ut2DbFlightGroup = Ut2SqliteAgent.GetAirbourneGroup (database, flightId);
            return ut2DbFlightGroup;
        }
        protected override Ut2DbFlightGroup GetGroundGroup (string database, int flightId, int linkedFlightId) {
            Ut2DbFlightGroup ut2DbFlightGroup = Ut2SqliteAgent.GetGroundGroup (database, flightId, linkedFlightId);
            return ut2DbFlightGroup;
        }
		protected override List<Ut2DbPredictionData> GetPlannedFlights(string airportICAO, ref PREDICTED_FLIGHT_TIMERS timers, ref TRAFFIC sliders) {
			// Returning null makes the base GetPlannedFlights return early, leaving the caller's
			// board list unchanged.
			if ( !Ut2SqlitePredictAgent.ArePredictionsAvailable () )
				return null;
			Ut2SqlitePredictAgent predictAgent = new Ut2SqlitePredictAgent (airportICAO,
					timers.ut2Start, timers.ut2End, sliders.ut2Daily, sliders.ut2Weekly);
			List<Ut2DbPredictionData> predictions = predictAgent.Get ();

            if (predictions != null) {
                CacheManager cache = CacheManager.Instance;
                // Replaces each prediction's aircraftType with the cached UT2 aircraft entry for
                // its title, before ToBoardData builds flight plans from it.
                foreach (Ut2DbPredictionData p in predictions)
                    p.aircraftType = cache.ut2Aircraft.Get(p.aircraftTitle);
            }
			return predictions;
		}
		protected override void MakeDatabaseMap () {
			_ut2DatabaseMap = Ut2IdMapper.MakeMap ();
		}

        /// <summary>
        /// Holds no connection, so closing has nothing to release.
        /// </summary>
        public override void CloseAgent() {
        }
	}
}
