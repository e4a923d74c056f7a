namespace Traffic_Board
 {
    /// <summary>
    /// Keeps track of the name of an airport and its display name. This exists for the sole reason of 
    /// being able to display the name in the Location text box, while also sending the Code to the Simulator
    /// so you don't have to modify the (messy) Simulator.
    /// </summary>
    public sealed class AirportSummary
    {
        private string _code;
        private string _airportDescription;

        public AirportSummary ( string Code, string Description )
        {
            _code               = Code;
            _airportDescription = Description;
        }

        #region Properties
        public string Code
        {
            get
            {
                return _code;
            }
            set
            {
                _code = value;
            }
        }

        public string AirportDescription
        {
            get
            {
                return _airportDescription;
            }
            set
            {
                _airportDescription = value;
            }
        }
        #endregion

        /// <summary>
        /// The comparison is exact and case-sensitive, so only the code "_ALL" marks the entry as
        /// special.
        /// </summary>
        public bool IsSpecial()
        {
            return ( Code == "_ALL" );
        }

        /// <summary>
        /// List and combo controls show ToString, so the user sees the description while Code stays
        /// available to pass to the simulator.
        /// </summary>
        public override string ToString()
        {
            return ( _airportDescription );
        }
    }
}
