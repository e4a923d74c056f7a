using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace STB.Ut2SqliteApi {
    /// <summary>
    /// The departures from and arrivals at an airport that UT2's schedules hold within a window of
    /// week minutes [startTime, endTime], which wraps round the end of the week when endTime is the
    /// smaller. Daily databases take the window as minutes of the day. A leg flies when its density
    /// is within the traffic density slider (percent) of its database.
    /// </summary>
    public class Ut2SqlitePredictAgent {
        private const uint MINUTES_IN_DAY = 1440;
        private const uint MINUTES_IN_WEEK = 10080;

        private string _airportICAO;
        private uint _startTime;
        private uint _endTime;
        private byte _dailySlider;
        private byte _weeklySlider;

        public Ut2SqlitePredictAgent(string airportICAO, uint startTime, uint endTime, byte dailySlider, byte weeklySlider) {
            _airportICAO = airportICAO;
            _startTime = startTime;
            _endTime = endTime;
            _dailySlider = dailySlider;
            _weeklySlider = weeklySlider;
        }

        public static bool ArePredictionsAvailable() {
            return Ut2SqliteAgent.AreDatabasesAvailable();
        }

        public List<Ut2DbPredictionData> Get() {
            List<Ut2DbPredictionData> predictions = new List<Ut2DbPredictionData>();
            foreach (string database in Ut2SqliteAgent.GetDatabaseNames()) {
                bool isWeekly = database.StartsWith(Ut2SqliteAgent.WEEKLY_PREFIX);
                uint period = isWeekly ? MINUTES_IN_WEEK : MINUTES_IN_DAY;
                byte slider = isWeekly ? _weeklySlider : _dailySlider;
                using (SqliteConnection connection = Ut2SqliteAgent.Open(database)) {
                    // Departures come before arrivals for each database. Each query is ordered by
                    // its own time column, so the whole list is not sorted by time.
                    Add(predictions, connection, database, Ut2SqliteData.DIRECTION.DEPART, period, slider);
                    Add(predictions, connection, database, Ut2SqliteData.DIRECTION.ARRIVE, period, slider);
                }
            }
            return predictions;
        }

        private void Add(List<Ut2DbPredictionData> predictions, SqliteConnection connection, string database,
                Ut2SqliteData.DIRECTION direction, uint period, byte slider) {
            bool isDeparture = direction == Ut2SqliteData.DIRECTION.DEPART;
            string airport = isDeparture ? "f.depAirport" : "f.arrAirport";
            string time = isDeparture ? "f.depTime" : "f.arrTime";
            // When start is greater than end the window wraps: with start 10000 and end 100 it
            // takes 10000 to 10079 and 0 to 100. Both bounds are inclusive.
            string sql = Ut2SqliteAgent.SELECT_FLIGHTS + "WHERE " + airport + " = @icao AND f.density <= @slider AND " +
                "((@start <= @end AND " + time + " BETWEEN @start AND @end) OR (@start > @end AND (" + time + " >= @start OR " + time + " <= @end))) " +
                "ORDER BY " + time;

            using (SqliteCommand command = new SqliteCommand(sql, connection)) {
                command.Parameters.AddWithValue("@icao", _airportICAO);
                command.Parameters.AddWithValue("@slider", (int)slider);
                // Week minutes reduce to minutes of the day for daily databases. A window of 1400
                // to 1500 becomes 1400 to 60 and goes through the wrap branch.
                command.Parameters.AddWithValue("@start", (long)(_startTime % period));
                command.Parameters.AddWithValue("@end", (long)(_endTime % period));
                using (SqliteDataReader reader = command.ExecuteReader()) {
                    while (reader.Read()) {
                        Ut2DbPredictionData p = new Ut2DbPredictionData();
                        p.database = database;
                        // Columns are read by position, so these indices follow the column order
                        // of SELECT_FLIGHTS.
                        p.dbId = System.Convert.ToInt32(reader[0]);
                        p.direction = direction;
                        p.callsign = reader.GetString(2);
                        p.flightNumber = System.Convert.ToString(reader[3]);
                        // The remote airport is the far end of the leg: column 5 for a departure
                        // and column 4 for an arrival.
                        p.remoteAirport = reader.GetString(isDeparture ? 5 : 4);
                        p.aircraftRegistration = reader.GetString(6);
                        p.aircraftTitle = reader.GetString(7);
                        p.depTime = System.Convert.ToInt32(reader[8]);
                        p.arrTime = System.Convert.ToInt32(reader[9]);
                        p.prevDBFlightID = Ut2SqliteAgent.Neighbour(reader, 10);
                        p.nextDBFlightID = Ut2SqliteAgent.Neighbour(reader, 11);
                        predictions.Add(p);
                    }
                }
            }
        }
    }
}
