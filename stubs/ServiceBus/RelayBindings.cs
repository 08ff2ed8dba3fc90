// Stand-in for Microsoft.ServiceBus (the Azure relay for WCF): the relay bindings that FormService
// puts on its relay endpoints. They are real WCF bindings, but their transport cannot reach any relay
// service: opening a host that listens on them fails as it does when the relay namespace is unreachable.
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Microsoft.ServiceBus
{
	public enum EndToEndBasicHttpSecurityMode
	{
		None,
		Transport,
	}

	public enum EndToEndWebHttpSecurityMode
	{
		None,
		Transport,
	}

	public enum RelayClientAuthenticationType
	{
		RelayAccessToken,
		None,
	}

	public class BasicHttpRelaySecurity
	{
		public EndToEndBasicHttpSecurityMode Mode { get; set; }
		public RelayClientAuthenticationType RelayClientAuthenticationType { get; set; }
	}

	public class WebHttpRelaySecurity
	{
		public EndToEndWebHttpSecurityMode Mode { get; set; }
		public RelayClientAuthenticationType RelayClientAuthenticationType { get; set; }
	}

	/// <summary>SOAP over the relay: text encoding on the relay transport.</summary>
	public class BasicHttpRelayBinding : Binding
	{
		public BasicHttpRelaySecurity Security { get; } = new BasicHttpRelaySecurity();
		public TransferMode TransferMode { get; set; }
		public long MaxBufferPoolSize { get; set; }
		public long MaxReceivedMessageSize { get; set; }
		public int MaxBufferSize { get; set; }

		public override string Scheme => Security.Mode == EndToEndBasicHttpSecurityMode.Transport ? "https" : "http";

		public override BindingElementCollection CreateBindingElements()
		{
			return new BindingElementCollection { new TextMessageEncodingBindingElement(MessageVersion.Soap11, System.Text.Encoding.UTF8), new RelayTransportBindingElement(Scheme) };
		}
	}

	/// <summary>REST over the relay: web encoding on the relay transport.</summary>
	public class WebHttpRelayBinding : Binding
	{
		public WebHttpRelaySecurity Security { get; } = new WebHttpRelaySecurity();
		public TransferMode TransferMode { get; set; }
		public long MaxBufferPoolSize { get; set; }
		public long MaxReceivedMessageSize { get; set; }
		public int MaxBufferSize { get; set; }
		public WebContentTypeMapper ContentTypeMapper { get; set; }

		public override string Scheme => Security.Mode == EndToEndWebHttpSecurityMode.Transport ? "https" : "http";

		public override BindingElementCollection CreateBindingElements()
		{
			return new BindingElementCollection { new WebMessageEncodingBindingElement { ContentTypeMapper = ContentTypeMapper }, new RelayTransportBindingElement(Scheme) { ManualAddressing = true } };
		}
	}

	/// <summary>
	/// The relay transport. No relay service is reachable from here, so building its listener (which
	/// ServiceHost.Open does) throws the error of an unreachable endpoint.
	/// </summary>
	public class RelayTransportBindingElement : TransportBindingElement
	{
		private readonly string scheme;

		public RelayTransportBindingElement(string scheme)
		{
			this.scheme = scheme;
		}

		public override string Scheme => scheme;

		public override BindingElement Clone() => new RelayTransportBindingElement(scheme) { ManualAddressing = ManualAddressing };

		public override bool CanBuildChannelListener<TChannel>(BindingContext context) => true;

		public override IChannelListener<TChannel> BuildChannelListener<TChannel>(BindingContext context)
		{
			throw new EndpointNotFoundException($"The relay endpoint '{context.ListenUriBaseAddress}' could not be reached: no relay service is available.");
		}
	}
}
