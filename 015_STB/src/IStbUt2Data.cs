using System.CodeDom.Compiler;
using System.ServiceModel;
using FSObjects;
using STB.Ut2SqliteApi;
using System.Collections.Generic;
using System;

[GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[ServiceContractAttribute(Namespace = "http://StbDataTransport", ConfigurationName = "IStbUt2Data")]
public interface IStbUt2Data
{

    [OperationContractAttribute(Action = "http://StbDataTransport/IStbUt2Data/GetFlight", ReplyAction = "http://StbDataTransport/IStbUt2Data/GetFlightResponse")]
    Ut2DbFlightData GetFlight(string dbName, int dbId);

    [OperationContractAttribute(Action = "http://StbDataTransport/IStbUt2Data/GetFlightR", ReplyAction = "http://StbDataTransport/IStbUt2Data/GetFlightRResponse")]
    Ut2DbFlightData GetFlightR(int repeatPeriod, int databaseId);

    [OperationContractAttribute(Action = "http://StbDataTransport/IStbUt2Data/GetAirbourneGroup", ReplyAction = "http://StbDataTransport/IStbUt2Data/GetAirbourneGroupResponse")]
    Ut2DbFlightGroup GetAirbourneGroup(string database, int flightId);

    [OperationContractAttribute(Action = "http://StbDataTransport/IStbUt2Data/GetGroundGroup", ReplyAction = "http://StbDataTransport/IStbUt2Data/GetGroundGroupResponse")]
    Ut2DbFlightGroup GetGroundGroup(string database, int flightId, int linkedFlightId);

    [OperationContractAttribute(Action = "http://StbDataTransport/IStbUt2Data/GetPredictions", ReplyAction = "http://StbDataTransport/IStbUt2Data/GetPredictionsResponse")]
    List<Ut2DbPredictionData> GetPredictions(string airportICAO,
            uint startTime, uint endTime, byte dailySlider,

            byte weeklySlider);

    [OperationContractAttribute(Action = "http://StbDataTransport/IStbUt2Data/GetIdMap", ReplyAction = "http://StbDataTransport/IStbUt2Data/GetIdMapResponse")]
    Dictionary<string, Ut2SqliteData.ID_MAP> GetIdMap();

    [OperationContractAttribute(Action = "http://StbDataTransport/IStbUt2Data/GetStbDsVersion", ReplyAction = "http://StbDataTransport/IStbUt2Data/GetStbDsVersionResponse")]
    string GetStbDsVersion();


    [OperationContractAttribute(Action = "http://StbDataTransport/IStbUt2Data/ViewAI", ReplyAction = "http://StbDataTransport/IStbUt2Data/ViewAIResponse")]
    bool ViewAI(uint fsObjectId);

    [OperationContractAttribute(Action = "http://StbDataTransport/IStbUt2Data/IsViewAiCameraDeployed", ReplyAction = "http://StbDataTransport/IStbUt2Data/IsViewAiCameraDeployedResponse")]
    bool IsViewAiCameraDeployed();

    [OperationContractAttribute(Action = "http://StbDataTransport/IStbUt2Data/DeployViewAiCamera", ReplyAction = "http://StbDataTransport/IStbUt2Data/DeployViewAiCameraResponse")]
    bool DeployViewAiCamera(ref string errorMsg);

    [OperationContractAttribute(Action = "http://StbDataTransport/IStbUt2Data/CreateAndLoadAiFlightPlan", ReplyAction = "http://StbDataTransport/IStbUt2Data/CreateAndLoadAiFlightPlanResponse")]
    bool CreateAndLoadAiFlightPlan(
        uint simObjectId,
        string departureIcao,
        string arrivalIcao,
        ushort cruiseAlt);

    [OperationContractAttribute(Action = "http://StbDataTransport/IStbUt2Data/CreateAirbourneAi", ReplyAction = "http://StbDataTransport/IStbUt2Data/CreateAirbourneAiResponse")]
    bool CreateAirbourneAi(uint requestId, string title, string registration, int flightNumber, FlightPlannerBase plan);

    [OperationContractAttribute(Action = "http://StbDataTransport/IStbUt2Data/GetStbDsCreatedAiId", ReplyAction = "http://StbDataTransport/IStbUt2Data/GetStbDsCreatedAiIdResponse")]
    uint GetStbDsCreatedAiId(uint requestId);
}
