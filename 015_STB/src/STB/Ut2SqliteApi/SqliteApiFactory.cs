using System;
using Mono.Data.Sqlite;

namespace STB.Ut2SqliteApi {
    /// <summary>
    /// The SQLite provider behind the UT2 database readers; UnitTest (the board's "Run unit tests"
    /// menu) checks that a database can be opened and queried through it.
    /// </summary>
    public static class SqliteApiFactory {

        /// <summary>
        /// Opens an in-memory database and runs one query. Returns null on success, else the failure.
        /// </summary>
        public static string UnitTest() {
            try {
                using (SqliteConnection connection = new SqliteConnection("Data Source=:memory:")) {
                    connection.Open();
                    using (SqliteCommand command = new SqliteCommand("SELECT 1", connection)) {
                        object result = command.ExecuteScalar();
                        if (Convert.ToInt32(result) != 1) {
                            return "SqliteApiFactory: unexpected query result " + result;
                        }
                    }
                }
            }
            catch (Exception e) {
                return "SqliteApiFactory: " + e.Message;
            }
            return null;
        }
    }
}
