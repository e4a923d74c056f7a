[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
public class StbUt2DataClient : System.ServiceModel.ClientBase<IStbUt2Data>, IStbUt2Data {
    
    public StbUt2DataClient() {
    }
    
    public StbUt2DataClient(string endpointConfigurationName) : 
            base(endpointConfigurationName) {
    }
    
    public StbUt2DataClient(string endpointConfigurationName, string remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    public StbUt2DataClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    public StbUt2DataClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(binding, remoteAddress) {
    }
    
    public STB.Ut2SqliteApi.Ut2DbFlightData GetFlight(string dbName, int dbId) {
        return base.Channel.GetFlight(dbName, dbId);
    }
    
    public STB.Ut2SqliteApi.Ut2DbFlightData GetFlightR(int repeatPeriod, int databaseId) {
        return base.Channel.GetFlightR(repeatPeriod, databaseId);
    }
    
    public STB.Ut2SqliteApi.Ut2DbFlightGroup GetAirbourneGroup(string database, int flightId) {
        return base.Channel.GetAirbourneGroup(database, flightId);
    }
    
    public STB.Ut2SqliteApi.Ut2DbFlightGroup GetGroundGroup(string database, int flightId, int linkedFlightId) {
        return base.Channel.GetGroundGroup(database, flightId, linkedFlightId);
    }
    
    public System.Collections.Generic.List<STB.Ut2SqliteApi.Ut2DbPredictionData> GetPredictions(string airportICAO, uint startTime, uint endTime, byte dailySlider, byte weeklySlider) {
        return base.Channel.GetPredictions(airportICAO, startTime, endTime, dailySlider, weeklySlider);
    }
    
    public System.Collections.Generic.Dictionary<string, STB.Ut2SqliteApi.Ut2SqliteData.ID_MAP> GetIdMap() {
        return base.Channel.GetIdMap();
    }
    
    public string GetStbDsVersion() {
        return base.Channel.GetStbDsVersion();
    }
    
    public bool ViewAI(uint fsObjectId) {
        return base.Channel.ViewAI(fsObjectId);
    }
    
    public bool IsViewAiCameraDeployed() {
        return base.Channel.IsViewAiCameraDeployed();
    }
    
    public bool DeployViewAiCamera(ref string errorMsg) {
        return base.Channel.DeployViewAiCamera(ref errorMsg);
    }
    
    public bool CreateAndLoadAiFlightPlan(uint simObjectId, string departureIcao, string arrivalIcao, ushort cruiseAlt) {
        return base.Channel.CreateAndLoadAiFlightPlan(simObjectId, departureIcao, arrivalIcao, cruiseAlt);
    }

    public bool CreateAirbourneAi(uint requestId, string title, string registration, int flightNumber, FSObjects.FlightPlannerBase plan){
        return base.Channel.CreateAirbourneAi(requestId, title, registration, flightNumber, plan);
    }

    public uint GetStbDsCreatedAiId(uint requestId){
        return base.Channel.GetStbDsCreatedAiId(requestId);
    }
}
