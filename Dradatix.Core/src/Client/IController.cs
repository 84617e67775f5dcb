/*
 * Defines what a client controller exposes: four operations that each take a standard business
 * document message, a client certificate property, and three events raised as a request begins, a
 * response arrives or an error occurs, each handler getting the controller as sender.
 */
namespace Dradatix.Core.Client
{
  using System;
  using System.Security.Cryptography.X509Certificates;

  using Dradatix.Core.Services;

  public delegate void RequestBegunEventHandler(IController sender, StandardBusinessDocumentMessageType request);
  public delegate void ResponseReceivedEventHandler(IController sender, StandardBusinessDocumentMessageType response);
  public delegate void ErrorReceivedEventHandler(IController sender, Exception exception);

  public interface IController : IDisposable
  {
    void Lodge(StandardBusinessDocumentMessageType sbdm);
    void PreLodge(StandardBusinessDocumentMessageType sbdm);
    void PreFill(StandardBusinessDocumentMessageType sbdm);
    void List(StandardBusinessDocumentMessageType sbdm);

    X509Certificate2 ClientCredential { get; set; }

    event RequestBegunEventHandler RequestBegun;
    event ResponseReceivedEventHandler ResponseReceived;
    event ErrorReceivedEventHandler ErrorReceived;
  }
}
