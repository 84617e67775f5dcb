namespace Dradatix.Core.Lodge
{
  using System.Diagnostics;
  using System.ServiceModel;



  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ServiceModel.MessageContractAttribute(WrapperName = "RequestLodgeReport", WrapperNamespace = "http://dradatix.dormezo.au/comn/lodge.02.service", IsWrapped = true)]
  public class RequestLodgeReport
  {

    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://dradatix.dormezo.au/comn/sbdm.02.data", Order = 0)]
    public Dradatix.Core.Services.StandardBusinessDocumentMessageType StandardBusinessDocumentMessage;

    public RequestLodgeReport()
    {
    }

    public RequestLodgeReport(Dradatix.Core.Services.StandardBusinessDocumentMessageType StandardBusinessDocumentMessage)
    {
      this.StandardBusinessDocumentMessage = StandardBusinessDocumentMessage;
    }
  }
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ServiceModel.MessageContractAttribute(WrapperName = "ResponseLodgeReport", WrapperNamespace = "http://dradatix.dormezo.au/comn/lodge.02.service", IsWrapped = true)]
  public class ResponseLodgeReport
  {

    [System.ServiceModel.MessageHeaderAttribute(Namespace = "http://dradatix.dormezo.au/comn/core.02.data")]
    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public Dradatix.Core.Services.NonRepudiationType NonRepudiation;

    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://dradatix.dormezo.au/comn/sbdm.02.data", Order = 0)]
    public Dradatix.Core.Services.StandardBusinessDocumentMessageType StandardBusinessDocumentMessage;

    public ResponseLodgeReport()
    {
    }

    public ResponseLodgeReport(Dradatix.Core.Services.NonRepudiationType NonRepudiation, Dradatix.Core.Services.StandardBusinessDocumentMessageType StandardBusinessDocumentMessage)
    {
      this.NonRepudiation = NonRepudiation;
      this.StandardBusinessDocumentMessage = StandardBusinessDocumentMessage;
    }
  }
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  public class LodgeReportCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
  {

    private object[] results;

    public LodgeReportCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
        base(exception, cancelled, userState)
    {
      this.results = results;
    }

    public ResponseLodgeReport Result
    {
      get
      {
        this.RaiseExceptionIfNecessary();
        return ((ResponseLodgeReport)(this.results[0]));
      }
    }
  }

  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  public class Lodge02Client : System.ServiceModel.ClientBase<ILodge02>, ILodge02
  {

    private System.ServiceModel.ClientBase<ILodge02>.BeginOperationDelegate onBeginLodgeReportDelegate;

    private System.ServiceModel.ClientBase<ILodge02>.EndOperationDelegate onEndLodgeReportDelegate;

    private System.Threading.SendOrPostCallback onLodgeReportCompletedDelegate;

    public event System.EventHandler<LodgeReportCompletedEventArgs> LodgeReportCompleted;

    public Lodge02Client()
    {
    }

    public Lodge02Client(string endpointConfigurationName)
        :
            base(Dradatix.Core.Configuration.ServiceEndpoints.Create<ILodge02>(endpointConfigurationName))
    {
    }

    public Lodge02Client(string endpointConfigurationName, string remoteAddress)
        :
            base(Dradatix.Core.Configuration.ServiceEndpoints.Create<ILodge02>(endpointConfigurationName, new System.ServiceModel.EndpointAddress(remoteAddress)))
    {
    }

    public Lodge02Client(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress)
        :
            base(Dradatix.Core.Configuration.ServiceEndpoints.Create<ILodge02>(endpointConfigurationName, remoteAddress))
    {
    }

    public Lodge02Client(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress)
        :
            base(binding, remoteAddress)
    {
    }

    public ResponseLodgeReport LodgeReport(RequestLodgeReport request)
    {
      return base.Channel.LodgeReport(request);
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginLodgeReport(RequestLodgeReport request, System.AsyncCallback callback, object asyncState)
    {
      return base.Channel.BeginLodgeReport(request, callback, asyncState);
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public ResponseLodgeReport EndLodgeReport(System.IAsyncResult result)
    {
      return base.Channel.EndLodgeReport(result);
    }

    private System.IAsyncResult OnBeginLodgeReport(object[] inValues, System.AsyncCallback callback, object asyncState)
    {
      RequestLodgeReport request = ((RequestLodgeReport)(inValues[0]));
      return BeginLodgeReport(request, callback, asyncState);
    }

    private object[] OnEndLodgeReport(System.IAsyncResult result)
    {
      ResponseLodgeReport retVal = EndLodgeReport(result);
      return new object[] { retVal };
    }

    private void OnLodgeReportCompleted(object state)
    {
      if ((this.LodgeReportCompleted != null))
      {
        System.ServiceModel.ClientBase<ILodge02>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ILodge02>.InvokeAsyncCompletedEventArgs)(state));
        this.LodgeReportCompleted(this, new LodgeReportCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
      }
    }

    public void LodgeReportAsync(RequestLodgeReport request)
    {
      this.LodgeReportAsync(request, null);
    }

    public void LodgeReportAsync(RequestLodgeReport request, object userState)
    {
      if ((this.onBeginLodgeReportDelegate == null))
      {
        this.onBeginLodgeReportDelegate = new System.ServiceModel.ClientBase<ILodge02>.BeginOperationDelegate(this.OnBeginLodgeReport);
      }
      if ((this.onEndLodgeReportDelegate == null))
      {
        this.onEndLodgeReportDelegate = new System.ServiceModel.ClientBase<ILodge02>.EndOperationDelegate(this.OnEndLodgeReport);
      }
      if ((this.onLodgeReportCompletedDelegate == null))
      {
        this.onLodgeReportCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLodgeReportCompleted);
      }
      base.InvokeAsync(this.onBeginLodgeReportDelegate, new object[] { request }, this.onEndLodgeReportDelegate, this.onLodgeReportCompletedDelegate, userState);
    }
  }
}
