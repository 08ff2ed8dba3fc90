using System;
using System.ComponentModel.Design;
using GUIs.Raw.Loader;

namespace GUIs.Raw.Host
{
    /// <summary>
    /// Creates the designer hosts; services added here are seen by every surface it creates.
    /// </summary>
    public class HostSurfaceManager : DesignSurfaceManager
    {
        public void AddService(Type type, object serviceInstance)
        {
            ServiceContainer.AddService(type, serviceInstance);
        }

        protected override DesignSurface CreateDesignSurfaceCore(IServiceProvider parentProvider)
        {
            return new HostSurface(parentProvider);
        }

        /// <summary>
        /// A new document with a root component of rootComponentType.
        /// </summary>
        public HostControl GetNewHost(Type rootComponentType, LoaderType loaderType)
        {
            return GetNewHost(new BasicHostLoader(rootComponentType));
        }

        /// <summary>
        /// A document loaded from the XML layout in fileName.
        /// </summary>
        public HostControl GetNewHost(string fileName)
        {
            return GetNewHost(new BasicHostLoader(fileName));
        }

        private HostControl GetNewHost(BasicHostLoader loader)
        {
            HostSurface surface = (HostSurface)CreateDesignSurface();
            surface.Loader = loader;
            surface.BeginLoad(loader);
            // a document that failed to load is reported to the caller
            foreach (object error in surface.LoadErrors)
                throw error as Exception ?? new InvalidOperationException(error.ToString());
            return new HostControl(surface);
        }
    }
}
