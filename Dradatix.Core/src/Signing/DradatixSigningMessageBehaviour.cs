using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace Dradatix.Core.Signing
{
	/// <summary>
	/// Endpoint behaviour that signs every outgoing request with the client certificate of the endpoint
	/// and a token from the security token service at the given url.
	/// </summary>
	public class DradatixSigningMessageBehaviour : IEndpointBehavior
	{
		Uri url;
		int keySize;
		int timeToLive;
		List<string> claims;

		public DradatixSigningMessageBehaviour(Uri url, int keySize, int timeToLive, List<string> claims)
		{
			this.url = url;
			this.keySize = keySize;
			this.timeToLive = timeToLive;
			this.claims = claims;
		}

		public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
		{
			// The certificate is the one set on the client's ClientCredentials before the first call;
			// the token is asked for the endpoint's own address.
			ClientCredentials credentials = endpoint.EndpointBehaviors.OfType<ClientCredentials>().FirstOrDefault();
			clientRuntime.ClientMessageInspectors.Add(new DradatixSigningMessageInspector(endpoint.Address.Uri, url, keySize, timeToLive,
				credentials == null ? null : credentials.ClientCertificate.Certificate, claims));
		}

		public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
		{
		}

		public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
		{
		}

		public void Validate(ServiceEndpoint endpoint)
		{
		}
	}
}
