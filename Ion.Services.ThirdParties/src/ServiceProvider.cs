/*
 * Builds this provider's third-party services when registration runs. It asks the product manager
 * about four feature keys, and each supported feature adds one service instance to a list. The
 * list then goes to the base class in a single call. Services whose feature is unsupported are not
 * constructed here.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Interfaces;
using Ion.Framework.Service;
using Ion.Services.ThirdParties.Clearance;
using Ion.Services.ThirdParties.Lantedor;
using Ion.Services.ThirdParties.Garsavik;
using System.Collections.Generic;


namespace Ion.Services.ThirdParties
{
    /// <summary>
    /// Third-party services provider
    /// </summary>
    [ServiceIdentifier("ThirdPartiesServicesProviders")]
    [ServiceCategory("02D4E93E-7FE6-4cbd-A2E2-A20D134A2233")]
    [ServiceVersion("1.0")]
    [System.ComponentModel.DisplayName("Third-Party Services Providers")]
    [System.ComponentModel.Description("Publish and register all third-party services")]
    public class ServiceProvider : BaseServiceProvider
    {
        /// <summary>
        /// Construct the object
        /// </summary>
        public ServiceProvider()
            : base("ThirdPartiesServicesProviders")
        {}

        /// <summary>
        /// Register the services
        /// </summary>
        public override void RegisterServices()
        {
            // Holds only the services whose feature check passes; if none pass, it stays empty and
            // is still handed on.
            List<IService> serviceList = new List<IService>();

            IProductManager pm = ProductManager.GetInstance();

            // The checks are independent, so any mix of the four services can result, and list
            // order follows the order of these checks.
            if (pm.IsFeatureSupported("sps.protocol") == true)
            {
                serviceList.Add(new SpsServerService());
            }

            if (pm.IsFeatureSupported("lantedor.bwc.role") == true)
            {
                serviceList.Add(new LantedorIntegrationManagerService());
            }

            if (pm.IsFeatureSupported("garsavik.mqtt.clearance") == true)
            {
                serviceList.Add(new ClearanceService());
            }

            if (pm.IsFeatureSupported("garsavik.bwc") == true)
            {
                serviceList.Add(new GarsavikBwcService());
            }

            // Calls the base overload that takes the list, not this parameterless override.
            RegisterServices(serviceList);
        }
    }
}
