namespace STB.Board
{
    /// <summary>
    /// The columns of a DataTable of arrival state texts (Data/NLS/ArrivalStates.txt): one line
    /// "flightType,state,translation" a row.
    /// </summary>
    public static class AirlineArrivalStates
    {
        public enum COLUMNS { FLIGHT_TYPE, STATE, TRANSLATION }
    }

    /// <summary>
    /// The columns of a DataTable of departure state texts (Data/NLS/DepartureStates.txt).
    /// </summary>
    public static class AirlineDepartureStates
    {
        public enum COLUMNS { FLIGHT_TYPE, STATE, TRANSLATION }
    }
}
