using System.Collections.Generic;
using System.ComponentModel;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Interfaces;
using Ion.Framework.Service;
using Ion.Services.Cloud.BranoZo;
using Ion.Services.Cloud.Common;

namespace Ion.Services.Cloud
{
    /// <summary>
    /// Service provider for the cloud services.
    /// </summary>
    [DisplayName("Cloud Services Providers")]
    [Description("Publish and register all cloud services")]
    [ServiceIdentifier(ProviderName)]
    [ServiceCategory("02D4E93E-7FE6-4cbd-A2E2-A20D134A2233")]
    [ServiceVersion("1.0")]
    public class ServiceProvider : BaseServiceProvider
    {
        private const string ProviderName = CloudServiceIdentifiers.CloudServicesProviders;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ServiceProvider() : base(ProviderName)
        {
        }

        /// <summary>
        /// Creates and registers the cloud services of the product: none without the cloud
        /// provider feature; BranoZoService behind the "branozo" feature. AlriTra, OmniCloud and
        /// the cloud manager have no feature of their own: each is switched by its Enabled setting.
        /// </summary>
        public override void RegisterServices()
        {
            var services = new List<IService>();
            IProductManager productManager = ProductManager.GetInstance();
            if (productManager.IsFeatureSupported(FeatureNameIds.ProviderCloudServices) == true)
            {
                services.Add(new CloudManagerService());
                services.Add(new AlriTraService());
                services.Add(new OmniCloudService());

                if (productManager.IsFeatureSupported(FeatureNameIds.BranoZo) == true)
                {
                    services.Add(new BranoZoService());
                }
            }
            // Called even with an empty list, so the provider always completes registration.
            RegisterServices(services);
        }
    }
}
