namespace Dradatix.Core.Lodge {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://dradatix.dormezo.au/comn/lodge.02.service", ConfigurationName="Dradatix.Core.Lodge.ILodge02")]
    public interface ILodge02 {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dradatix.dormezo.au/services/lodge.02.service/LodgeReport", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Dradatix.Core.Services.base64Binary))]
        ResponseLodgeReport LodgeReport(RequestLodgeReport request) ;
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://dradatix.dormezo.au/services/lodge.02.service/LodgeReport", ReplyAction="*")]
        System.IAsyncResult BeginLodgeReport(RequestLodgeReport request, System.AsyncCallback callback, object asyncState);
        
        ResponseLodgeReport EndLodgeReport(System.IAsyncResult result);
    }
}
