using System;
using System.Linq;
using System.Text;
using System.Data;

namespace Traffic_Board
{
    /// <summary>
    /// A class encapsulating the data recorded from a sqlite query of the stb schedule.
    /// </summary>
    public sealed class StbOperatedFlight
    {
        // Id of the flight that will delete this flight record
        #region _deleteBy_
        private uint _deleteBy;
        #endregion // _deleteBy_

        // Data obtained as a row in a datatable returned by sqlite query
        // It is the full set of data returned by the query
        #region _record_
        private DataRow _record;
        #endregion // _record_

        /// <summary>
        /// The full row data obtained from a query of the schedule database.
        /// </summary>
        public DataRow record { get { return _record; } }

        // Id of flight that will delete this flight record.
        public uint deleteBy { get { return _deleteBy; } }

        /// <summary>
        /// Creates an instance of StbOperatedFlight.
        /// </summary>
        /// <param name="record">Full set of data from a row returned by a sqlite query of the schedule.</param>
        /// <param name="deleteBy">id of flight that will overwrite this one.</param>
        public StbOperatedFlight(DataRow record, uint deleteBy)
        {
            // The row is kept by reference, not copied, so later changes to the source table show
            // through here.
            _record = record;
            _deleteBy = deleteBy;
        }

        /// <summary>
        /// Override of the System.Object.ToString function.
        /// </summary>
        /// <returns>A description of the string content.</returns>
        public override string ToString()
        {
            // Fields are picked by column position, so this output depends on the column order of
            // the schedule query; a row with fewer than 19 columns throws.
            StringBuilder sb = new StringBuilder();
            sb.Append(_record[2]);
            sb.Append(" ");
            sb.Append(_record[15]);
            sb.Append(" ");
            sb.Append(_record[5]);
            sb.Append(" ");
            sb.Append(_record[0]);
            sb.Append(" ");
            sb.Append(_record[18]);
            sb.Append(" ");
            sb.Append(_record[1]);
            sb.Append(" ");
            sb.Append(_record[17]);
            sb.Append(" ");
            return sb.ToString();
        } // End ToString
    } // End class StbOperatedFlight
} // End namespace Traffic_Board
