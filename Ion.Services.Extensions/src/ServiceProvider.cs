using System.ComponentModel;
using Ion.Framework;
using System.Collections.Generic;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Framework.Interfaces;
using Ion.Framework.Service;

namespace Ion.Services.Extensions
{
    //================================================================================
    /// <summary>
    /// Service Provider class for Extension services.  
    /// Note: It is important to set all Service attributes properly.
    /// </summary>
    //================================================================================
    [DisplayName("Extension Services Provider")]
    [Description("Publish and register all extension services")]
    [ServiceIdentifier("ExtensionServicesProviders")]
    [ServiceCategory("02D4E93E-7FE6-4cbd-A2E2-A20D134A2233")]
    [ServiceVersion("1.0")]
    public class ServiceProvider : BaseServiceProvider
    {
        // --------------------------------------
        // Constructors
        // --------------------------------------

        //================================================================================
        /// <summary>
        /// Default constructor, mandatory
        /// </summary>
        //================================================================================
        public ServiceProvider() : base("ExtensionServicesProviders")
        {
        }

        // --------------------------------------
        // Public methods
        // --------------------------------------

        //================================================================================
        /// <summary>
        /// Service Providers are expected to implement this method if they
        /// are not using the default registration mechanism.  The mechanism below provides
        /// temporary support for services that need to register other services.
        /// </summary>
        //================================================================================
        public override void RegisterServices()
        {
            // An empty list is valid and registers nothing.
            List<IService> services = new List<IService>();

            //-------------------------------------
            // Register Extension Services 
            //-------------------------------------
            {
                IProductManager productManager = ProductManager.GetInstance();
                // The extension manager is registered only when both "extensions" and
                // "branozo" are supported; otherwise HttpExtensionService finds no manager.
                if (productManager.IsFeatureSupported("extensions") == true)
                {
                    if (productManager.IsFeatureSupported("branozo") == true)
                    {
                        services.Add(new ExtensionManagerService());
                    }
                }
            }

            //-------------------------------------
            // Base call will do the rest
            //-------------------------------------
            base.RegisterServices(services);
        }

    }
}
