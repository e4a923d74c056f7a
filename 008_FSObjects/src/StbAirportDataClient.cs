using System.ServiceModel;


[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
public class StbAirportDataClient : System.ServiceModel.ClientBase<IStbAirportData>, IStbAirportData {
    
    public StbAirportDataClient() {
    }

    public StbAirportDataClient(string endpointConfigurationName) : 
            base(endpointConfigurationName) {
    }

    public StbAirportDataClient(string endpointConfigurationName, string remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }

    public StbAirportDataClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }

    public StbAirportDataClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(binding, remoteAddress) {
    }

    public byte[] GetCacheObject(byte cacheType, int offset, int length)
    {
        return base.Channel.GetCacheObject(cacheType, offset, length);
    }

    public byte[] GetAirportIndex() {
        return base.Channel.GetAirportIndex();
    }
}
