using System.Collections.Generic;

namespace STB.Ut2SqliteApi {
    /// <summary>
    /// Gives each UT2 database its own block of STB schedule ids, in the order of their names, so
    /// that ids of different databases never collide, in the range that the board keeps for UT2's
    /// predicted flights (3,500,000,000 to 3,999,999,999; BGL schedules have the half below).
    /// </summary>
    public static class Ut2IdMapper {
        private const uint BLOCK_SIZE = 10000000;
        private const uint FIRST_ID = 3500000000;

        /// <summary>
        /// Null when there are no UT2 databases.
        /// </summary>
        public static Dictionary<string, Ut2SqliteData.ID_MAP> MakeMap() {
            string[] databases = Ut2SqliteAgent.GetDatabaseNames();
            if (databases.Length == 0)
                return null;

            Dictionary<string, Ut2SqliteData.ID_MAP> map = new Dictionary<string, Ut2SqliteData.ID_MAP>();
            for (uint i = 0; i < databases.Length; i++) {
                uint start = FIRST_ID + i * BLOCK_SIZE;
                map.Add(databases[i], new Ut2SqliteData.ID_MAP(start, start + BLOCK_SIZE - 1));
            }
            return map;
        }
    }
}
