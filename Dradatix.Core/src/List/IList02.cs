namespace Dradatix.Core.List {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://dradatix.dormezo.au/comn/list.02.service", ConfigurationName="Dradatix.Core.List.IList02")]
    public interface IList02 {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dradatix.dormezo.au/services/list.02.service/List", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Dradatix.Core.Services.base64Binary))]
        ResponseList List(RequestList request) ;
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://dradatix.dormezo.au/services/list.02.service/List", ReplyAction="*")]
        System.IAsyncResult BeginList(RequestList request, System.AsyncCallback callback, object asyncState);
        
        ResponseList EndList(System.IAsyncResult result);
    }
}
