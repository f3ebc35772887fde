#region Using Directives

using System.ComponentModel;
using Ion.Framework;
using Ion.Framework.Service;
using System.Collections.Generic;
using Ion.Framework.Core;

#endregion Using Directives

namespace Ion.Services.Applications
{
    /// <summary>
    /// This class is responsible for publishing and registering any services that 
    /// the process class has. It inherits from the base class ServiceProvider and 
    /// wraps up the published web method for this process.
    /// </summary>
    [DisplayName("Application Services Providers")]
    [Description("Publish and register all setup services")]
    [ServiceIdentifier("ApplicationServicesProvider")]
    [ServiceCategory("BC323011-BDFB-40C1-8F25-38644757610C")]
    [ServiceVersion("1.0")]
    public class ServiceProvider : BaseServiceProvider
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ServiceProvider()
            : base("ApplicationServicesProvider")
        {
        }

        /// <summary>
        /// This will create all web method services that can be called for remote execution.
        /// You should give each service a GUID that will identify the service for the entire system
        /// across all services
        /// </summary>
        public override void RegisterServices()
        {

            // Services are collected first and handed to the base class in one call, so any
            // service added later must be put in this list before registration.
            List<IService> serviceList = new List<IService>();
            // The setup service is published only when the product reports the "setup" feature as
            // supported; otherwise an empty list is still passed on, so the provider registers
            // nothing rather than failing.
            if (ProductManager.GetInstance().IsFeatureSupported("setup") == true)
            {
                serviceList.Add(new SetupService());
            }

            // publish the given web methods
            base.RegisterServices(serviceList);
        }
    }
}
