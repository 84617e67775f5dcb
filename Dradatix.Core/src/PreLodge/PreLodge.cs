namespace Dradatix.Core.PreLodge
{
  using System.Diagnostics;
  using System.ServiceModel;


  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ServiceModel.MessageContractAttribute(WrapperName = "RequestPreLodgeReport", WrapperNamespace = "http://dradatix.dormezo.au/comn/prelodge.02.service", IsWrapped = true)]
  public class RequestPreLodgeReport
  {

    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://dradatix.dormezo.au/comn/sbdm.02.data", Order = 0)]
    public Dradatix.Core.Services.StandardBusinessDocumentMessageType StandardBusinessDocumentMessage;

    public RequestPreLodgeReport()
    {
    }

    public RequestPreLodgeReport(Dradatix.Core.Services.StandardBusinessDocumentMessageType StandardBusinessDocumentMessage)
    {
      this.StandardBusinessDocumentMessage = StandardBusinessDocumentMessage;
    }
  }

  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ServiceModel.MessageContractAttribute(WrapperName = "ResponsePreLodgeReport", WrapperNamespace = "http://dradatix.dormezo.au/comn/prelodge.02.service", IsWrapped = true)]
  public class ResponsePreLodgeReport
  {

    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://dradatix.dormezo.au/comn/sbdm.02.data", Order = 0)]
    public Dradatix.Core.Services.StandardBusinessDocumentMessageType StandardBusinessDocumentMessage;

    public ResponsePreLodgeReport()
    {
    }

    public ResponsePreLodgeReport(Dradatix.Core.Services.StandardBusinessDocumentMessageType StandardBusinessDocumentMessage)
    {
      this.StandardBusinessDocumentMessage = StandardBusinessDocumentMessage;
    }
  }

  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  public class PreLodgeReportCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
  {

    private object[] results;

    public PreLodgeReportCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
        base(exception, cancelled, userState)
    {
      this.results = results;
    }

    public ResponsePreLodgeReport Result
    {
      get
      {
        this.RaiseExceptionIfNecessary();
        return ((ResponsePreLodgeReport)(this.results[0]));
      }
    }
  }

  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  public class PreLodge02Client : System.ServiceModel.ClientBase<IPreLodge02>, IPreLodge02
  {

    private System.ServiceModel.ClientBase<IPreLodge02>.BeginOperationDelegate onBeginPreLodgeReportDelegate;

    private System.ServiceModel.ClientBase<IPreLodge02>.EndOperationDelegate onEndPreLodgeReportDelegate;

    private System.Threading.SendOrPostCallback onPreLodgeReportCompletedDelegate;

    public event System.EventHandler<PreLodgeReportCompletedEventArgs> PreLodgeReportCompleted;

    public PreLodge02Client()
    {
    }

    public PreLodge02Client(string endpointConfigurationName)
        :
            base(Dradatix.Core.Configuration.ServiceEndpoints.Create<IPreLodge02>(endpointConfigurationName))
    {
    }

    public PreLodge02Client(string endpointConfigurationName, string remoteAddress)
        :
            base(Dradatix.Core.Configuration.ServiceEndpoints.Create<IPreLodge02>(endpointConfigurationName, new System.ServiceModel.EndpointAddress(remoteAddress)))
    {
    }

    public PreLodge02Client(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress)
        :
            base(Dradatix.Core.Configuration.ServiceEndpoints.Create<IPreLodge02>(endpointConfigurationName, remoteAddress))
    {
    }

    public PreLodge02Client(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress)
        :
            base(binding, remoteAddress)
    {
    }

    public ResponsePreLodgeReport PreLodgeReport(RequestPreLodgeReport request)
    {
      return base.Channel.PreLodgeReport(request);
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginPreLodgeReport(RequestPreLodgeReport request, System.AsyncCallback callback, object asyncState)
    {
      return base.Channel.BeginPreLodgeReport(request, callback, asyncState);
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public ResponsePreLodgeReport EndPreLodgeReport(System.IAsyncResult result)
    {
      return base.Channel.EndPreLodgeReport(result);
    }

    private System.IAsyncResult OnBeginPreLodgeReport(object[] inValues, System.AsyncCallback callback, object asyncState)
    {
      RequestPreLodgeReport request = ((RequestPreLodgeReport)(inValues[0]));
      return this.BeginPreLodgeReport(request, callback, asyncState);
    }

    private object[] OnEndPreLodgeReport(System.IAsyncResult result)
    {
      ResponsePreLodgeReport retVal = this.EndPreLodgeReport(result);
      return new object[] { retVal };
    }

    private void OnPreLodgeReportCompleted(object state)
    {
      if ((this.PreLodgeReportCompleted != null))
      {
        System.ServiceModel.ClientBase<IPreLodge02>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IPreLodge02>.InvokeAsyncCompletedEventArgs)(state));
        this.PreLodgeReportCompleted(this, new PreLodgeReportCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
      }
    }

    public void PreLodgeReportAsync(Dradatix.Core.PreLodge.RequestPreLodgeReport request)
    {
      this.PreLodgeReportAsync(request, null);
    }

    public void PreLodgeReportAsync(Dradatix.Core.PreLodge.RequestPreLodgeReport request, object userState)
    {
      if ((this.onBeginPreLodgeReportDelegate == null))
      {
        this.onBeginPreLodgeReportDelegate = new System.ServiceModel.ClientBase<IPreLodge02>.BeginOperationDelegate(this.OnBeginPreLodgeReport);
      }
      if ((this.onEndPreLodgeReportDelegate == null))
      {
        this.onEndPreLodgeReportDelegate = new System.ServiceModel.ClientBase<IPreLodge02>.EndOperationDelegate(this.OnEndPreLodgeReport);
      }
      if ((this.onPreLodgeReportCompletedDelegate == null))
      {
        this.onPreLodgeReportCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPreLodgeReportCompleted);
      }
      base.InvokeAsync(this.onBeginPreLodgeReportDelegate, new object[] { request }, this.onEndPreLodgeReportDelegate, this.onPreLodgeReportCompletedDelegate, userState);
    }
  }
}
