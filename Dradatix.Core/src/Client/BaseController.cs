/*
 * Base for controllers that send a standard business document message to one of four services
 * (lodge, pre-lodge, pre-fill or list). They report the outcome through events instead of return
 * values. The public operations route to protected Send*Request methods, which build a client from
 * an endpoint name resolved by ServiceEndpoints. All of them end in Send, which attaches the
 * certificate, makes the call, and then closes or aborts the client.
 */
namespace Dradatix.Core.Client
{
  using System;
  using System.ServiceModel;
  using System.Security.Cryptography.X509Certificates;

  using Dradatix.Core.Services;
  using Dradatix.Core.List;
  using Dradatix.Core.Lodge;
  using Dradatix.Core.PreFill;
  using Dradatix.Core.PreLodge;

  /// <summary>
  /// Sends each request with a new client for the matching endpoint, signed with ClientCredential,
  /// and reports it through the events: RequestBegun before the call, then ResponseReceived with the
  /// reply's message or ErrorReceived with the exception. Each operation sends at once unless a
  /// subclass overrides it.
  /// </summary>
  public abstract class BaseController : IController
  {
    /// <summary>
    /// Set this before any operation. Send copies it into each new client's credentials just before
    /// calling, so a change affects only later requests.
    /// </summary>
    public X509Certificate2 ClientCredential { get; set; }

    public event RequestBegunEventHandler RequestBegun;
    public event ResponseReceivedEventHandler ResponseReceived;
    public event ErrorReceivedEventHandler ErrorReceived;

    public virtual void Lodge(StandardBusinessDocumentMessageType sbdm)
    {
      SendLodgeRequest(sbdm);
    }

    public virtual void PreLodge(StandardBusinessDocumentMessageType sbdm)
    {
      SendPreLodgeRequest(sbdm);
    }

    public virtual void PreFill(StandardBusinessDocumentMessageType sbdm)
    {
      SendPreFillRequest(sbdm);
    }

    public virtual void List(StandardBusinessDocumentMessageType sbdm)
    {
      SendListRequest(sbdm);
    }

    /// <summary>
    /// Nothing is held between requests, because each client is closed or aborted inside Send.
    /// </summary>
    public virtual void Dispose()
    {
    }

    protected void SendLodgeRequest(StandardBusinessDocumentMessageType sbdm)
    {
      Lodge02Client client = new Lodge02Client("Lodge.02.Port");
      // The lambda delays the call until Send has attached the certificate. It also unwraps the
      // reply's message, so all four paths report the same type.
      Send(client, client.ClientCredentials, sbdm, () => client.LodgeReport(new RequestLodgeReport(sbdm)).StandardBusinessDocumentMessage);
    }

    protected void SendPreLodgeRequest(StandardBusinessDocumentMessageType sbdm)
    {
      PreLodge02Client client = new PreLodge02Client("PreLodge.02.Port");
      Send(client, client.ClientCredentials, sbdm, () => client.PreLodgeReport(new RequestPreLodgeReport(sbdm)).StandardBusinessDocumentMessage);
    }

    protected void SendPreFillRequest(StandardBusinessDocumentMessageType sbdm)
    {
      PreFill02Client client = new PreFill02Client("PreFill.02.Port");
      Send(client, client.ClientCredentials, sbdm, () => client.PreFillReport(new RequestPreFillReport(sbdm)).StandardBusinessDocumentMessage);
    }

    protected void SendListRequest(StandardBusinessDocumentMessageType sbdm)
    {
      List02Client client = new List02Client("List.02.Port");
      Send(client, client.ClientCredentials, sbdm, () => client.List(new RequestList(sbdm)).StandardBusinessDocumentMessage);
    }

    private void Send(ICommunicationObject client, System.ServiceModel.Description.ClientCredentials credentials,
      StandardBusinessDocumentMessageType sbdm, Func<StandardBusinessDocumentMessageType> call)
    {
      if (RequestBegun != null)
        RequestBegun(this, sbdm);
      StandardBusinessDocumentMessageType response;
      try
      {
        // Assigned inside the try, so a failure here is reported through ErrorReceived like a
        // failed call.
        credentials.ClientCertificate.Certificate = ClientCredential;
        response = call();
        // Reached only after a successful call. If Close throws, the handler aborts the client and
        // reports that error, and ResponseReceived is not raised.
        client.Close();
      }
      catch (Exception ex)
      {
        // The exception is not rethrown, so callers learn of a failure only through ErrorReceived
        // and miss it if no handler is attached.
        client.Abort();
        if (ErrorReceived != null)
          ErrorReceived(this, ex);
        return;
      }
      // Raised outside the try, so an exception from a ResponseReceived handler reaches the caller
      // instead of ErrorReceived.
      if (ResponseReceived != null)
        ResponseReceived(this, response);
    }
  }
}
