namespace Dradatix.Core.PreFill {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://dradatix.dormezo.au/comn/prefill.02.service", ConfigurationName="Dradatix.Core.PreFill.IPreFill02")]
    public interface IPreFill02 {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dradatix.dormezo.au/services/prefill.02.service/PreFillReport", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Dradatix.Core.Services.base64Binary))]
        ResponsePreFillReport PreFillReport(RequestPreFillReport request) ;
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://dradatix.dormezo.au/services/prefill.02.service/PreFillReport", ReplyAction="*")]
        System.IAsyncResult BeginPreFillReport(RequestPreFillReport request, System.AsyncCallback callback, object asyncState);
        
        ResponsePreFillReport EndPreFillReport(System.IAsyncResult result);
    }
}
