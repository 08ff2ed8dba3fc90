using System.Globalization;
using Azure.Messaging.ServiceBus;
using Azure.Messaging.ServiceBus.Administration;

namespace StandardUtilities
{
    /// <summary>
    /// Multisite sync on Azure Service Bus: the clients of a namespace, signed with its root shared
    /// access key, and the application properties of a received message.
    /// </summary>
    public static class ServiceBusHelper
    {
        /// <summary>
        /// A namespace name stands for its host in the Service Bus domain; a name with a dot is
        /// already a host (so a setting can point it at any machine).
        /// </summary>
        private static string ConnectionString(string azureNamespace, string sharedAccessKey)
        {
            string host = azureNamespace.Contains(".") ? azureNamespace : azureNamespace + ".servicebus.windows.net";
            return $"Endpoint=sb://{host}/;SharedAccessKeyName=RootManageSharedAccessKey;SharedAccessKey={sharedAccessKey}";
        }

        public static ServiceBusAdministrationClient CreateAdminClient(string azureNamespace, string sharedAccessKey)
        {
            return new ServiceBusAdministrationClient(ConnectionString(azureNamespace, sharedAccessKey));
        }

        public static ServiceBusClient CreateClient(string azureNamespace, string sharedAccessKey)
        {
            return new ServiceBusClient(ConnectionString(azureNamespace, sharedAccessKey));
        }

        /// <summary>
        /// The application property as text, or null when it is not there.
        /// </summary>
        public static string MsgGetStrOrDefault(this ServiceBusReceivedMessage msg, string propertyName)
        {
            return msg.ApplicationProperties.TryGetValue(propertyName, out object value) ? value?.ToString() : null;
        }

        /// <summary>
        /// The application property as an int (a number or a number text), else the default.
        /// </summary>
        public static int MsgGetIntOrDefault(this ServiceBusReceivedMessage msg, string propertyName, int defaultValue)
        {
            if (!msg.ApplicationProperties.TryGetValue(propertyName, out object value) || value == null) { return defaultValue; }
            if (value is int i) { return i; }
            return int.TryParse(value.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : defaultValue;
        }
    }
}
