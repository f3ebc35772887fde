/*
 * Registers the web services when the framework calls RegisterServices. OnVifService is added only
 * when the render-useless mode is off and the product supports "onvif.protocol". WebServerService
 * is added whenever "http.server" is supported. Both lists go to the base provider in one call.
 */
namespace Ion.Services.Web
{
    using System.Collections.Generic;

    using Ion.Framework;
    using Ion.Framework.Core;
    using Ion.Framework.Helpers;
    using Ion.Framework.Service;
    using System.ComponentModel;
    using Ion.Framework.Interfaces;

    /// <summary>
    /// Register and manage this service
    /// </summary>
    [DisplayName("Web Services Providers")]
    [Description("Publish and register all web services")]
    [ServiceIdentifier("WebServicesProvider")]
    [ServiceCategory("02D4E93E-7FE6-4cbd-A2E2-A20D134A2233")]
    [ServiceVersion("1.0")]
    public class ServiceProvider : BaseServiceProvider
    {
        public ServiceProvider()
            : base("WebServicesProvider")
        {
        }

		/// <summary>
		/// Entry point that ion uses to register your services
		/// </summary>
		public override void RegisterServices()
        {
            List<IService> services = new List<IService>();

            // When render-useless mode is active, OnVifService is not registered even if the
            // feature is supported.
            bool renderUselessIons = ServiceManager.GetInstance().IsRenderUselessActive();

            IProductManager productMgr = Ion.Framework.Core.ProductManager.GetInstance();
            if (!renderUselessIons)
            {
                // GetValueOrDefault turns an unknown (null) feature answer into false, so the
                // service is registered only on an explicit true.
                if (productMgr.IsFeatureSupported("onvif.protocol").GetValueOrDefault())
                {
                    services.Add(new OnVifService());
                }
            }
            
            // The HTTP server check does not depend on render-useless mode; with neither feature
            // supported, an empty list is registered.
            if(productMgr.IsFeatureSupported("http.server").GetValueOrDefault())
            {
                services.Add(new WebServerService());
            }

            base.RegisterServices(services);
        }
    }
}
