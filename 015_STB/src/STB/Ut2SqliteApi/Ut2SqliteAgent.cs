using System;
using System.Data;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;

using STB.Utilities;

namespace STB.Ut2SqliteApi {
    /// <summary>
    /// Reads flight legs from UT2's schedule databases (UT2*.db in UT2's folder of the simulator;
    /// UT2W... repeat weekly, the others daily). A database is named by its file name, as UT2 names
    /// it in PlaneInfo.DBPath.
    /// </summary>
    public static class Ut2SqliteAgent {
        private const string DATABASE_PATTERN = "UT2*.db";
        internal const string WEEKLY_PREFIX = "UT2W";

        /// <summary>
        /// A leg with its airline and aircraft, then the ids of the aircraft's legs before and after
        /// it; the schedule repeats, so the first leg follows the last.
        /// </summary>
        internal const string SELECT_FLIGHTS =
            "SELECT f.id, al.code, al.callsign, f.number, f.depAirport, f.arrAirport, ac.registration, ac.title, f.depTime, f.arrTime, " +
            "COALESCE((SELECT p.id FROM flights p WHERE p.aircraft = f.aircraft AND p.depTime < f.depTime ORDER BY p.depTime DESC LIMIT 1), " +
            "(SELECT p.id FROM flights p WHERE p.aircraft = f.aircraft ORDER BY p.depTime DESC LIMIT 1)), " +
            "COALESCE((SELECT n.id FROM flights n WHERE n.aircraft = f.aircraft AND n.depTime > f.depTime ORDER BY n.depTime LIMIT 1), " +
            "(SELECT n.id FROM flights n WHERE n.aircraft = f.aircraft ORDER BY n.depTime LIMIT 1)) " +
            "FROM flights f JOIN aircraft ac ON ac.id = f.aircraft JOIN airlines al ON al.id = ac.airline ";

        public static bool AreDatabasesAvailable() {
            return GetDatabaseNames().Length > 0;
        }

        public static Ut2DbFlightData GetFlight(string database, int flightId) {
            using (SqliteConnection connection = Open(database))
                return GetFlight(connection, flightId);
        }

        /// <summary>
        /// An airborne leg with the legs before and after it. A leg that is not in the database
        /// leaves currentFlight null.
        /// </summary>
        public static Ut2DbFlightGroup GetAirbourneGroup(string database, int flightId) {
            Ut2DbFlightGroup group = new Ut2DbFlightGroup();
            using (SqliteConnection connection = Open(database)) {
                group.currentFlight = GetFlight(connection, flightId);
                if (group.currentFlight == null) {
                    group.errorMsg = NotFound(database, flightId);
                    return group;
                }
                if (group.currentFlight.prevDBFlightID != -1)
                    group.previousFlight = GetFlight(connection, group.currentFlight.prevDBFlightID);
                if (group.currentFlight.nextDBFlightID != -1)
                    group.nextFlight = GetFlight(connection, group.currentFlight.nextDBFlightID);
            }
            return group;
        }

        /// <summary>
        /// An aircraft on the ground waits for its departure flightId, having arrived by
        /// linkedFlightId; -1 means none. An id that is not in the database is named in errorMsg.
        /// </summary>
        public static Ut2DbFlightGroup GetGroundGroup(string database, int flightId, int linkedFlightId) {
            Ut2DbFlightGroup group = new Ut2DbFlightGroup();
            using (SqliteConnection connection = Open(database)) {
                if (flightId != -1) {
                    group.currentFlight = GetFlight(connection, flightId);
                    if (group.currentFlight == null)
                        group.errorMsg = NotFound(database, flightId);
                }
                if (linkedFlightId != -1) {
                    group.previousFlight = GetFlight(connection, linkedFlightId);
                    if (group.previousFlight == null)
                        group.errorMsg = NotFound(database, linkedFlightId);
                }
            }
            return group;
        }

        internal static string[] GetDatabaseNames() {
            string folder = GetFolder();
            if (!Directory.Exists(folder))
                return new string[0];
            string[] names = Directory.GetFiles(folder, DATABASE_PATTERN).Select(Path.GetFileName).ToArray();
            Array.Sort(names, StringComparer.Ordinal);
            return names;
        }

        /// <summary>
        /// Opens a database read only; it belongs to UT2. A missing database throws.
        /// </summary>
        internal static SqliteConnection Open(string database) {
            string path = Path.Combine(GetFolder(), database);
            SqliteConnection connection = new SqliteConnection(String.Format("Data Source={0};Version=3;Read Only=True;FailIfMissing=True", path));
            connection.Open();
            return connection;
        }

        /// <summary>
        /// An aircraft with a single leg is its own neighbour, which is no neighbour (-1).
        /// </summary>
        internal static int Neighbour(IDataRecord record, int column) {
            int id = Convert.ToInt32(record[column]);
            return id == Convert.ToInt32(record[0]) ? -1 : id;
        }

        private static Ut2DbFlightData GetFlight(SqliteConnection connection, int flightId) {
            using (SqliteCommand command = new SqliteCommand(SELECT_FLIGHTS + "WHERE f.id = @id", connection)) {
                command.Parameters.AddWithValue("@id", flightId);
                using (SqliteDataReader reader = command.ExecuteReader()) {
                    if (!reader.Read())
                        return null;
                    Ut2DbFlightData flight = new Ut2DbFlightData();
                    flight.carrierCode = reader.GetString(1);
                    flight.flightNumber = Convert.ToString(reader[3]);
                    flight.depAirport = reader.GetString(4);
                    flight.arrAirport = reader.GetString(5);
                    flight.registration = reader.GetString(6);
                    flight.depTime = Convert.ToInt32(reader[8]);
                    flight.arrTime = Convert.ToInt32(reader[9]);
                    flight.prevDBFlightID = Neighbour(reader, 10);
                    flight.nextDBFlightID = Neighbour(reader, 11);
                    return flight;
                }
            }
        }

        private static string NotFound(string database, int flightId) {
            return String.Format("Flight {0} is not in UT2 database {1}.", flightId, database);
        }

        /// <summary>
        /// UT2's folder as a path for the SQLite library, which opens files itself: FileHelper's
        /// backslashes become this system's separator.
        /// </summary>
        private static string GetFolder() {
            return FileHelper.Instance.getUt2SimFile("").Replace('\\', Path.DirectorySeparatorChar);
        }
    }
}
