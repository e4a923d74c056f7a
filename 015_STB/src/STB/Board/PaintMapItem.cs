/*
 * Pairs a paint title with a call sign. Both values are set by the constructor and can be changed
 * later through properties.
 */
using System.Collections.Generic;

namespace STB.Board
{
    public class PaintMapItem : IComparer<string>
    {
        private string _paintTitle;
        private string _callSign;

        public PaintMapItem(string paintTitle, string callSign)
        {
            this._paintTitle = paintTitle;
            this._callSign = callSign;
        }


        public string PaintTitle
        {
            get { return this._paintTitle; }
            set { this._paintTitle = value; }
        }

        public string CallSign
        {
            get { return this._callSign; }
            set { this._callSign = value; }
        }


        /// <summary>
        /// Treats any two strings as equal by always returning zero, ignoring both arguments and
        /// this item's own fields.
        /// </summary>
        public int Compare(string X, string Y)
        {
            return 0;
        }


    }
}
