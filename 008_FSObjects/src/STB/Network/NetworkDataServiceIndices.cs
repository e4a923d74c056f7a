namespace STB.Network
{
    /// <summary>
    /// The cache types a remote board asks the data service for (IStbAirportData.GetCacheObject);
    /// the service reads them as CacheManager.CACHE_TYPE, so the values are that enum's.
    /// </summary>
    public enum NETWORK_DATA_SERVICE_INDICES : byte
    {
        AIRPORT = FSObjects.CacheManager.CACHE_TYPE.FACILITY,
        FLIGHTPLAN = FSObjects.CacheManager.CACHE_TYPE.SCHEDULE,
        PARKING = FSObjects.CacheManager.CACHE_TYPE.PARKING
    }
}
