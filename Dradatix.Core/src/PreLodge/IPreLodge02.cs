namespace Dradatix.Core.PreLodge {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://dradatix.dormezo.au/comn/prelodge.02.service", ConfigurationName="Dradatix.Core.PreLodge.IPreLodge02")]
    public interface IPreLodge02 {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dradatix.dormezo.au/services/prelodge.02.service/PreLodgeReport", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Dradatix.Core.Services.base64Binary))]
        ResponsePreLodgeReport PreLodgeReport(RequestPreLodgeReport request) ;
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://dradatix.dormezo.au/services/prelodge.02.service/PreLodgeReport", ReplyAction="*")]
        System.IAsyncResult BeginPreLodgeReport(RequestPreLodgeReport request, System.AsyncCallback callback, object asyncState);
        
        ResponsePreLodgeReport EndPreLodgeReport(System.IAsyncResult result);
    }
}
