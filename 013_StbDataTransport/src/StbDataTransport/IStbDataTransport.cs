/*
 * Declares the two service contracts that StbDataService implements, both under one namespace. One
 * contract serves raw serialised objects from the airport, parking and schedule caches, plus the
 * airport index. The other serves UT2 flight, group, prediction and id-map data, and forwards
 * AI-aircraft and camera requests towards the UI. Calls on the second contract that touch the
 * simulator only raise broker events and return straight away.
 */
using System;
using System.Collections.Generic;

using System.ServiceModel;

using STB.Ut2SqliteApi;

namespace StbDataTransport
{
    [ServiceContract(Namespace = "http://StbDataTransport")]
    public interface IStbAirportData
    {
        /// <summary>
        /// offset and length locate one serialised object in the store chosen by cacheType;
        /// one-byte replies stand for a closed or unknown cache rather than data.
        /// </summary>
        [OperationContract]
        byte[] GetCacheObject(byte cacheType, Int32 offset, Int32 length);

        [OperationContract]
        byte[] GetAirportIndex();
    }

    [ServiceContract(Namespace = "http://StbDataTransport")]
    public interface IStbUt2Data
    {
        [OperationContract]
        Ut2DbFlightData GetFlight(string dbName, Int32 dbId);

        [OperationContract]
        Ut2DbFlightGroup GetAirbourneGroup(string database, Int32 flightId);

        [OperationContract]
        Ut2DbFlightGroup GetGroundGroup(string database, Int32 flightId, Int32 linkedFlightId);

        [OperationContract]
        List<Ut2DbPredictionData> GetPredictions(string airportICAO, uint startTime, uint endTime, byte dailySlider, byte weeklySlider);

        [OperationContract]
        Dictionary<String, Ut2SqliteData.ID_MAP> GetIdMap();

        [OperationContract]
        string GetStbDsVersion();

        [OperationContract]
        bool ViewAI(UInt32 fsObjectId);

        [OperationContract]
        bool IsViewAiCameraDeployed();

        /// <summary>
        /// errorMsg is passed by ref so the deployer's failure text reaches the client together
        /// with the false result.
        /// </summary>
        [OperationContract]
        bool DeployViewAiCamera(ref string errorMsg);

        [OperationContract]
        bool CreateAndLoadAiFlightPlan(UInt32 simObjectId, string departureIcao, string arrivalIcao, UInt16 cruiseAlt);

        /// <summary>
        /// This only queues the creation; the client later asks GetStbDsCreatedAiId with the same
        /// requestId to learn the simulator object id.
        /// </summary>
        [OperationContract]
        bool CreateAirbourneAi(UInt32 requestId, string title, string registration, int flightNumber, FSObjects.FlightPlannerBase plan);

        /// <summary>
        /// Returns 0 until the id has been recorded, and each stored id can be read only once
        /// because reading removes it.
        /// </summary>
        [OperationContract]
        UInt32 GetStbDsCreatedAiId(UInt32 requestId);
    }
}
