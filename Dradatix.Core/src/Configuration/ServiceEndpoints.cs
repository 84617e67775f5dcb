namespace Dradatix.Core.Configuration
{
  using System;
  using System.Collections.Generic;
  using System.Collections.Specialized;
  using System.Configuration;
  using System.Linq;
  using System.ServiceModel;
  using System.ServiceModel.Channels;
  using System.ServiceModel.Description;
  using System.Text;

  using Dradatix.Core.Signing;

  /// <summary>
  /// Maps the endpoint names the clients are built with ("List.02.Port", "Lodge.02.Port",
  /// "PreFill.02.Port", "PreLodge.02.Port") to a SOAP 1.2 binding, an address and the signing
  /// behaviour, in place of the client endpoint configuration the .NET client no longer reads.
  /// The values come from the application's appSettings; a key missing there takes its default,
  /// which points at the reporting service stand-in on 127.0.0.1.
  /// </summary>
  public static class ServiceEndpoints
  {
    /// <summary>
    /// Keys: "Dradatix.ServiceUrl" (base address of the service), an endpoint name (the full address
    /// of that endpoint), "Dradatix.TokenServiceUrl", "Dradatix.KeySize", "Dradatix.TimeToLive" and
    /// "Dradatix.Claims" (';'-separated). Values set here at run time take effect for clients made after.
    /// </summary>
    public static NameValueCollection Settings = new NameValueCollection(ConfigurationManager.AppSettings);

    private static readonly Dictionary<string, string> Defaults = new Dictionary<string, string>
    {
      { "Dradatix.ServiceUrl", "http://127.0.0.1:8088/" },
      { "Dradatix.TokenServiceUrl", "http://127.0.0.1:8088/sts" },
      { "Dradatix.KeySize", "512" },
      { "Dradatix.TimeToLive", "30" },
      { "Dradatix.Claims", "" },
    };

    private static readonly Dictionary<string, string> Paths = new Dictionary<string, string>
    {
      { "List.02.Port", "services/list.02.service" },
      { "Lodge.02.Port", "services/lodge.02.service" },
      { "PreFill.02.Port", "services/prefill.02.service" },
      { "PreLodge.02.Port", "services/prelodge.02.service" },
    };

    public static string Setting(string key)
    {
      return Settings[key] ?? Defaults[key];
    }

    public static ServiceEndpoint Create<TContract>(string endpointConfigurationName)
    {
      string address = Settings[endpointConfigurationName]
        ?? new Uri(new Uri(Setting("Dradatix.ServiceUrl")), Paths[endpointConfigurationName]).ToString();
      return Create<TContract>(endpointConfigurationName, new EndpointAddress(address));
    }

    public static ServiceEndpoint Create<TContract>(string endpointConfigurationName, EndpointAddress address)
    {
      if (!Paths.ContainsKey(endpointConfigurationName))
        throw new InvalidOperationException("No endpoint named '" + endpointConfigurationName + "'.");

      ServiceEndpoint endpoint = new ServiceEndpoint(ContractDescription.GetContract(typeof(TContract)), CreateBinding(address.Uri), address);
      endpoint.Name = endpointConfigurationName;
      List<string> claims = Setting("Dradatix.Claims").Split(';', StringSplitOptions.RemoveEmptyEntries).ToList();
      endpoint.EndpointBehaviors.Add(new DradatixSigningMessageBehaviour(new Uri(Setting("Dradatix.TokenServiceUrl")),
        int.Parse(Setting("Dradatix.KeySize")), int.Parse(Setting("Dradatix.TimeToLive")), claims));
      return endpoint;
    }

    private static Binding CreateBinding(Uri address)
    {
      HttpTransportBindingElement transport = address.Scheme == Uri.UriSchemeHttps ? new HttpsTransportBindingElement() : new HttpTransportBindingElement();
      transport.MaxReceivedMessageSize = int.MaxValue;
      return new CustomBinding(new TextMessageEncodingBindingElement(MessageVersion.Soap12, Encoding.UTF8), transport);
    }
  }
}
