[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.ServiceModel.ServiceContractAttribute(Namespace="http://StbDataTransport", ConfigurationName="IStbAirportData")]
public interface IStbAirportData
{
    [System.ServiceModel.OperationContractAttribute(Action="http://StbDataTransport/IStbAirportData/GetCacheObject", ReplyAction="http://StbDataTransport/IStbAirportData/GetCacheObjectResponse")]
    byte[] GetCacheObject(byte cacheType, int offset, int length);

    [System.ServiceModel.OperationContractAttribute(Action="http://StbDataTransport/IStbAirportData/GetAirportIndex", ReplyAction="http://StbDataTransport/IStbAirportData/GetAirportIndexResponse")]
    byte[] GetAirportIndex();
}
