/*
 * Holds a data row together with an unsigned deleteBy value, both set once in the constructor and
 * exposed read-only, and renders selected columns of that row as one line of text.
 */
using System;
using System.Linq.Expressions;
using System.Text;
using System.Data;

namespace STB.Board
{
    public sealed class StbOperatedFlight
    {
        private UInt32 _deleteBy;

        public UInt32 deleteBy
        {
            get { return _deleteBy; }
        }

        private DataRow _record;

        public DataRow record
        {
            get { return _record; }
        }

        public StbOperatedFlight(DataRow record, UInt32 deleteBy)
        {
            _record   = record;
            _deleteBy = deleteBy;
        }

        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();

            // Columns are appended in the order 2, 15, 5, 0, 18, 1, 17, each followed by a space,
            // so the result always ends with a trailing space; a column holding DBNull appends as
            // empty text.
            sb.Append(this._record[2]);  sb.Append(" ");
            sb.Append(this._record[15]); sb.Append(" ");
            sb.Append(this._record[5]);  sb.Append(" ");
            sb.Append(this._record[0]);  sb.Append(" ");
            sb.Append(this._record[18]); sb.Append(" ");
            sb.Append(this._record[1]);  sb.Append(" ");
            sb.Append(this._record[17]); sb.Append(" ");
            return sb.ToString();
        }
    }
}
