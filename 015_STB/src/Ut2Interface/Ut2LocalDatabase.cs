/*
 * Ut2Database host that reads UT2 data through the local SQLite agents: flight and group lookups
 * go to Ut2SqliteAgent, predictions to Ut2SqlitePredictAgent, and the database id map to
 * Ut2IdMapper, built once in the constructor.
 */
using System.Collections.Generic;

using STB;
using STB.SharedComponents;
using FSObjects;
using FSObjects.Flights;

using Ut2SqliteInterface;

using ExternalSharing;

namespace Ut2Interface
{
    public class Ut2LocalDatabase : Ut2Database
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public Ut2LocalDatabase()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("Local UT2 Database support is active");
            }

            // Building the map here lets schedule id ranges resolve before the first prediction
            // request.
            MakeIdMap();
        } // End constructor

        public override void GetFlight(int flightId, ExternalSharing.PlaneInfo ut2FlightData)
        {
            // The database path comes from the PlaneInfo itself; Merge then rewrites that
            // PlaneInfo from the row.
            Ut2DbFlightData dbValues = Ut2SqliteAgent.GetFlight(ut2FlightData.DBPath, flightId);

            Merge(ut2FlightData, dbValues);
        } // End GetFlight

        public override Ut2DbFlightData GetFlight(string database, int flightId)
        {
            Ut2DbFlightData ut2FlightData = Ut2SqliteAgent.GetFlight(database, flightId);

            return ut2FlightData;
        } // End GetFlight

        protected override Ut2DbFlightGroup GetAirbourneGroup(string database, int flightId)
        {
            Ut2DbFlightGroup group = Ut2SqliteAgent.GetAirbourneGroup(database, flightId);
            return group;
        }

        protected override Ut2DbFlightGroup GetGroundGroup(string database, int flightId, int linkedFlightId)
        {
            Ut2DbFlightGroup group = Ut2SqliteAgent.GetGroundGroup(database, flightId, linkedFlightId);
            return group;
        }

        protected override List<Ut2DbPredictionData> GetPlannedFlights(string airportICAO,
                                                                       ref PREDICTED_FLIGHT_TIMERS timers,
                                                                       ref TrafficSettings predictedTrafficSettings)
        {
            // Returning null when predictions are unavailable makes the base GetPlannedFlights
            // leave the board list untouched.
            if (!Ut2SqlitePredictAgent.ArePredictionsAvailable())
            {
                return null;
            }
            // The query window is the UT2 start and end from the timers, with the daily and weekly
            // traffic settings passed along.
            Ut2SqlitePredictAgent predictAgent = new Ut2SqlitePredictAgent(airportICAO, timers.ut2Start, timers.ut2End, predictedTrafficSettings.ut2Daily, predictedTrafficSettings.ut2Weekly);

            List<Ut2DbPredictionData> ut2DbPredictions = predictAgent.Get();

            if (ut2DbPredictions != null)
            {
                CacheManager cacheManager = CacheManager.Instance;

                foreach(Ut2DbPredictionData ut2DbPredction in ut2DbPredictions)
                {
                    // Each prediction's aircraft type is filled by looking up its aircraft title
                    // in the shared cache, changing the list before it is returned.
                    ut2DbPredction.aircraftType = cacheManager.ut2Aircraft.Get(ut2DbPredction.aircraftTitle);
                }
            }

            return ut2DbPredictions;
        } // End GetPlannedFlights

        protected override void MakeDatabaseMap()
        {
            _ut2DatabaseMap = Ut2IdMapper.MakeMap();
        } // End MakeDatabaseMap

        /// <summary>
        /// Empty body: this host keeps no agent to release.
        /// </summary>
        public override void CloseAgent()
        {
        }
    } // End class Ut2LocalDatabase
} // End namespace Ut2Interface
