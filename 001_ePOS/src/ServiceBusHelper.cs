using System.Globalization;
using Azure.Messaging.ServiceBus;
using Azure.Messaging.ServiceBus.Administration;

namespace ePOS
{
	/// <summary>
	/// Multisite sync on Azure Service Bus: the clients of a namespace, signed with its root shared
	/// access key, and the application properties of a received message.
	/// </summary>
	public static class ServiceBusHelper
	{
		private const string SharedAccessKeyName = "RootManageSharedAccessKey";

		/// <summary>
		/// A namespace name stands for its host in the Service Bus domain; a name with a dot is
		/// already a host.
		/// </summary>
		private static string ConnectionString(string azureNamespace, string sharedAccessKey)
		{
			string host = azureNamespace.Contains(".") ? azureNamespace : azureNamespace + ".servicebus.windows.net";
			return $"Endpoint=sb://{host}/;SharedAccessKeyName={SharedAccessKeyName};SharedAccessKey={sharedAccessKey}";
		}

		public static ServiceBusAdministrationClient CreateAdminClient(string azureNamespace, string sharedAccessKey)
		{
			return new ServiceBusAdministrationClient(ConnectionString(azureNamespace, sharedAccessKey));
		}

		public static ServiceBusClient CreateClient(string azureNamespace, string sharedAccessKey)
		{
			return new ServiceBusClient(ConnectionString(azureNamespace, sharedAccessKey));
		}

		public static string MsgGetStrOrDefault(ServiceBusReceivedMessage msg, string key)
		{
			return msg.ApplicationProperties.TryGetValue(key, out object value) ? value?.ToString() : null;
		}

		public static int MsgGetIntOrDefault(ServiceBusReceivedMessage msg, string key, int defaultValue)
		{
			if (!msg.ApplicationProperties.TryGetValue(key, out object value) || value == null)
				return defaultValue;
			if (value is int i)
				return i;
			return int.TryParse(value.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : defaultValue;
		}
	}
}
