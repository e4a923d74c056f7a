namespace STB.Board
{
    /// <summary>
    /// Brief Airport Description for display and selection on a screen.  Serves as a structure for storing special
    /// entries in a collection along with proper expressions.
    /// </summary>
    public sealed class AirportSummary
    {
        private string _code;
        private string _airportDescription;
        public AirportSummary(string Code, string Description)
        {
            _code = Code;
            _airportDescription = Description;
        }
        public string Code { get { return _code; } set { _code = value; } }
        public string AirportDescription { get { return _airportDescription; } set { _airportDescription = value; } }

        /// <summary>
        /// "_ALL" marks the special entry that stands for all airports instead of one code; the
        /// check is case-sensitive.
        /// </summary>
        public bool IsSpecial()
        {
            return (Code == "_ALL");

        }

        /// <summary>
        /// The description is what a list or combo box shows for this entry.
        /// </summary>
        public override string ToString()
        {
            return _airportDescription;
        }

    }

}
