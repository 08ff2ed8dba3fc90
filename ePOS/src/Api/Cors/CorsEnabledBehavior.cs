/*
 * Adds one reply inspector to the endpoint's dispatch runtime when the behavior is applied; the
 * other IEndpointBehavior members do nothing. The inspector ignores requests and, just before each
 * reply leaves, makes sure the reply has an HTTP response property and then sets the three CORS
 * headers on it.
 */
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace ePOS.Api.Cors
{
	/// <summary>
	/// CORS support for a REST endpoint: every reply carries the headers that let a browser page of
	/// another origin call the API.
	/// </summary>
	public class CorsEnabledBehavior : IEndpointBehavior
	{
		public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }

		public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime) { }

		public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
		{
			endpointDispatcher.DispatchRuntime.MessageInspectors.Add(new CorsHeaderMessageInspector());
		}

		public void Validate(ServiceEndpoint endpoint) { }

		private class CorsHeaderMessageInspector : IDispatchMessageInspector
		{
			public object AfterReceiveRequest(ref Message request, System.ServiceModel.IClientChannel channel, System.ServiceModel.InstanceContext instanceContext)
			{
				// Nothing is carried from the request to the reply, so the correlation state is
				// null.
				return null;
			}

			public void BeforeSendReply(ref Message reply, object correlationState)
			{
				// With no reply message there is nothing to put headers on.
				if (reply == null)
					return;

				HttpResponseMessageProperty httpResponse;
				// An existing property is reused so that a status or headers already set for this
				// reply are kept; one is added only when missing.
				if (reply.Properties.TryGetValue(HttpResponseMessageProperty.Name, out object property))
				{
					httpResponse = (HttpResponseMessageProperty)property;
				}
				else
				{
					httpResponse = new HttpResponseMessageProperty();
					reply.Properties.Add(HttpResponseMessageProperty.Name, httpResponse);
				}
				// Any origin may call; Authorization is in the allowed headers so a page can send
				// the bearer token.
				httpResponse.Headers["Access-Control-Allow-Origin"] = "*";
				httpResponse.Headers["Access-Control-Allow-Methods"] = "GET, POST, PUT, DELETE, OPTIONS";
				httpResponse.Headers["Access-Control-Allow-Headers"] = "Content-Type, Accept, Authorization, X-Requested-With";
			}
		}
	}
}
