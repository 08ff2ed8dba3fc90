// Stand-in for Microsoft.ServiceBus (the Azure relay for WCF): the credentials that FormService gives
// each relay endpoint. They are only held; no relay service is contacted with them.
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace Microsoft.ServiceBus
{
	public class TokenProvider
	{
		public string KeyName { get; }
		public string SharedAccessKey { get; }

		protected TokenProvider(string keyName, string sharedAccessKey)
		{
			KeyName = keyName;
			SharedAccessKey = sharedAccessKey;
		}

		public static TokenProvider CreateSharedAccessSignatureTokenProvider(string keyName, string sharedAccessKey)
		{
			return new TokenProvider(keyName, sharedAccessKey);
		}
	}

	/// <summary>Endpoint behaviour that carries the relay credentials.</summary>
	public class TransportClientEndpointBehavior : IEndpointBehavior
	{
		public TokenProvider TokenProvider { get; set; }

		public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }
		public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime) { }
		public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher) { }
		public void Validate(ServiceEndpoint endpoint) { }
	}

	public static class ServiceBusEnvironment
	{
		/// <summary>The address of a relay endpoint in a namespace, e.g. http://ns.servicebus.windows.net/path.</summary>
		public static System.Uri CreateServiceUri(string scheme, string serviceNamespace, string servicePath)
		{
			return new System.Uri($"{scheme}://{serviceNamespace}.servicebus.windows.net/{servicePath?.TrimStart('/')}");
		}
	}
}
