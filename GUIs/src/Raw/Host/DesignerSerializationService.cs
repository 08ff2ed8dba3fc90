/*
 * Serves designer copy and paste through the ComponentSerializationService that the provider
 * supplies. Serialize puts each given object into one new store and closes it before returning it.
 * Deserialize casts its argument to SerializationStore, so it accepts only the stores that
 * Serialize returns.
 */
using System;
using System.Collections;
using System.ComponentModel.Design.Serialization;

namespace GUIs.Raw.Host
{
    /// <summary>
    /// Serializes components for copy and paste through the surface's ComponentSerializationService.
    /// </summary>
    internal class DesignerSerializationService : IDesignerSerializationService
    {
        private readonly IServiceProvider _provider;

        public DesignerSerializationService(IServiceProvider provider)
        {
            _provider = provider;
        }

        /// <summary>
        /// Looked up on every access, not cached.
        /// </summary>
        private ComponentSerializationService SerializationService
        {
            get { return (ComponentSerializationService)_provider.GetService(typeof(ComponentSerializationService)); }
        }

        public ICollection Deserialize(object serializationData)
        {
            return SerializationService.Deserialize((SerializationStore)serializationData);
        }

        public object Serialize(ICollection objects)
        {
            SerializationStore store = SerializationService.CreateStore();
            foreach (object o in objects)
                SerializationService.Serialize(store, o);
            // Closing ends the store, so it is complete before it is handed out.
            store.Close();
            return store;
        }
    }
}
