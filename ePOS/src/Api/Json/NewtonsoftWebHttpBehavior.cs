using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Runtime.Serialization.Json;
using System.ServiceModel.Web;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ePOS.Api.Json
{
	/// <summary>
	/// REST endpoint behaviour whose JSON is read and written by Newtonsoft.Json instead of WCF's
	/// serializer. The request body comes raw (RawContentTypeMapper); the parameters named in the
	/// operation's UriTemplate come from the address. Operations that take or return a Stream keep
	/// WCF's own formatters.
	/// </summary>
	public class NewtonsoftWebHttpBehavior : WebHttpBehavior
	{
		protected override IDispatchMessageFormatter GetRequestDispatchFormatter(OperationDescription operation, ServiceEndpoint endpoint)
		{
			if (operation.Messages[0].Body.Parts.Any(p => p.Type == typeof(Stream)))
				return base.GetRequestDispatchFormatter(operation, endpoint);
			return new NewtonsoftJsonDispatchFormatter(operation, endpoint);
		}

		protected override IDispatchMessageFormatter GetReplyDispatchFormatter(OperationDescription operation, ServiceEndpoint endpoint)
		{
			if (operation.Messages.Count < 2 || operation.Messages[1].Body.ReturnValue == null
				|| operation.Messages[1].Body.ReturnValue.Type == typeof(void) || operation.Messages[1].Body.ReturnValue.Type == typeof(Stream))
				return base.GetReplyDispatchFormatter(operation, endpoint);
			return new NewtonsoftJsonDispatchFormatter(operation, endpoint);
		}

		/// <summary>
		/// Mono's own web error handler answers only a missing endpoint; any other failed request is
		/// written as a SOAP fault that the web encoder cannot write, and the process ends. It gets
		/// what .NET's web behaviour gives it: an HTTP 500 with no body.
		/// </summary>
		protected override void AddServerErrorHandlers(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
		{
			base.AddServerErrorHandlers(endpoint, endpointDispatcher);
			endpointDispatcher.ChannelDispatcher.ErrorHandlers.Add(new HttpErrorHandler());
		}

		private class HttpErrorHandler : IErrorHandler
		{
			public bool HandleError(Exception error) => false;

			public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
			{
				if (fault != null)
					return;
				fault = Message.CreateMessage(version, null);
				fault.Properties.Add(HttpResponseMessageProperty.Name, new HttpResponseMessageProperty { StatusCode = HttpStatusCode.InternalServerError });
			}
		}

		private class NewtonsoftJsonDispatchFormatter : IDispatchMessageFormatter
		{
			private readonly OperationDescription operation;
			private readonly Uri endpointUri;
			private readonly UriTemplate uriTemplate;
			private readonly HashSet<string> uriVariables;
			private readonly bool isWrappedRequest;
			private readonly QueryStringConverter converter = new QueryStringConverter();

			public NewtonsoftJsonDispatchFormatter(OperationDescription operation, ServiceEndpoint endpoint)
			{
				this.operation = operation;
				this.endpointUri = endpoint.Address.Uri;
				var webGet = operation.Behaviors.Find<WebGetAttribute>();
				var webInvoke = operation.Behaviors.Find<WebInvokeAttribute>();
				string template = webGet?.UriTemplate ?? webInvoke?.UriTemplate;
				if (template == null && webGet != null)
				{
					// WCF's template for a GET without one: the operation name, every parameter in the query.
					template = operation.Name + "?" + string.Join("&", operation.Messages[0].Body.Parts.Select(p => $"{p.Name}={{{p.Name}}}"));
				}
				uriVariables = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
				if (template != null)
				{
					uriTemplate = new UriTemplate(template);
					uriVariables.UnionWith(uriTemplate.PathSegmentVariableNames);
					uriVariables.UnionWith(uriTemplate.QueryValueVariableNames);
				}
				var bodyStyle = webGet != null ? webGet.BodyStyle : webInvoke?.BodyStyle ?? WebMessageBodyStyle.Bare;
				isWrappedRequest = bodyStyle == WebMessageBodyStyle.Wrapped || bodyStyle == WebMessageBodyStyle.WrappedRequest;
			}

			public void DeserializeRequest(Message message, object[] parameters)
			{
				// The dispatcher's match of the address, or (on Mono, which keeps none) the template
				// matched here against the address the request came to.
				var match = (message.Properties.TryGetValue("UriTemplateMatchResults", out object m) ? m as UriTemplateMatch : null)
					?? uriTemplate?.Match(endpointUri, message.Headers.To ?? message.Properties.Via);
				var bodyParts = new List<MessagePartDescription>();
				foreach (var part in operation.Messages[0].Body.Parts)
				{
					if (uriVariables.Contains(part.Name))
					{
						string value = match?.BoundVariables[part.Name] ?? match?.QueryParameters[part.Name];
						parameters[part.Index] = value == null ? (part.Type.IsValueType ? Activator.CreateInstance(part.Type) : null) : converter.ConvertStringToValue(value, part.Type);
					}
					else
					{
						bodyParts.Add(part);
					}
				}

				if (bodyParts.Count == 0 || message.IsEmpty)
					return;

				string json = Encoding.UTF8.GetString(ReadRawBody(message));
				if (string.IsNullOrWhiteSpace(json))
					return;

				if (bodyParts.Count == 1 && !isWrappedRequest)
				{
					parameters[bodyParts[0].Index] = JsonConvert.DeserializeObject(json, bodyParts[0].Type);
				}
				else
				{
					JObject wrapper = JObject.Parse(json);
					foreach (var part in bodyParts)
					{
						parameters[part.Index] = wrapper.GetValue(part.Name, StringComparison.OrdinalIgnoreCase)?.ToObject(part.Type);
					}
				}
			}

			/// <summary>
			/// The reply is Newtonsoft's JSON, handed to the web encoder as a JSON body (the XML
			/// reading of that JSON), so the encoder writes it back out unchanged.
			/// </summary>
			public Message SerializeReply(MessageVersion messageVersion, object[] parameters, object result)
			{
				// Mono's dispatcher hands back the Task of a task-based operation without awaiting
				// it: the reply is then the Task's result.
				if (result is Task task)
				{
					task.GetAwaiter().GetResult();
					result = operation.Messages[1].Body.ReturnValue.Type.IsGenericType ? task.GetType().GetProperty("Result").GetValue(task) : null;
				}
				byte[] body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(result));
				XmlDictionaryReader jsonReader = JsonReaderWriterFactory.CreateJsonReader(body, XmlDictionaryReaderQuotas.Max);
				Message reply = Message.CreateMessage(messageVersion, operation.Messages[1].Action, jsonReader);
				reply.Properties.Add(WebBodyFormatMessageProperty.Name, new WebBodyFormatMessageProperty(WebContentFormat.Json));
				var httpResponse = new HttpResponseMessageProperty();
				httpResponse.Headers[HttpResponseHeader.ContentType] = "application/json; charset=utf-8";
				reply.Properties.Add(HttpResponseMessageProperty.Name, httpResponse);
				return reply;
			}

			/// <summary>
			/// The raw request body: Mono keeps it as a stream on its own message type, .NET reads it
			/// as base64 in a Binary element.
			/// </summary>
			private static byte[] ReadRawBody(Message message)
			{
				if (message.GetType().GetProperty("Stream")?.GetValue(message) is Stream stream)
				{
					using (var ms = new MemoryStream())
					{
						stream.CopyTo(ms);
						return ms.ToArray();
					}
				}
				using (XmlDictionaryReader reader = message.GetReaderAtBodyContents())
				{
					reader.ReadStartElement("Binary");
					return reader.ReadContentAsBase64();
				}
			}
		}
	}
}
