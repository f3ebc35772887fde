/*
 * Decides at registration time, from product feature flags, which asset archiver services exist
 * and hands them to the base provider. RegisterServices builds the list and passes it to the base
 * RegisterServices overload in a single call.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Services.AssetArchiver.AltetixAssetsArchiver;

namespace Ion.Services.AssetArchiver
{
    /// <summary>
    /// Service provider for all the asset archiver related services.
    /// </summary>
    [DisplayName("Asset Archiver Services Providers")]
    [Description("Publish and register all Asset Archiver related services")]
    [ServiceIdentifier(ProviderName)]
    [ServiceCategory("02D4E93E-7FE6-4cbd-A2E2-A20D134A2233")]
    [ServiceVersion("1.0")]
    public class ServiceProvider : BaseServiceProvider
    {
        /// <summary>
        /// Used both in the ServiceIdentifier attribute and as the base constructor argument, so it
        /// has to stay a compile-time constant.
        /// </summary>
        private const string ProviderName = "AssetArchiverServicesProviders";

        /// <summary>
        /// Constructor.
        /// </summary>
        public ServiceProvider() : base(ProviderName)
        {
        }

        /// <summary>
        /// Dispose this provider.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Creates and registers the list of services in this service provider.
        /// </summary>
        public override void RegisterServices()
        {
            var services = new List<IService>();
            // The archiver service needs the provider feature plus at least one of the two asset
            // features. For example, provider on, automatic upload on and asset management off
            // gives only AssetArchiverService.
            if (ProductManager.GetInstance().IsFeatureSupported(FeatureNameIds.ProviderAssetArchiverServices) == true &&
                (ProductManager.GetInstance().IsFeatureSupported(FeatureNameIds.AltetixAssetsManagement) == true ||
                 ProductManager.GetInstance().IsFeatureSupported(FeatureNameIds.garsaVikAssetAutomaticUpload) == true))
            {
                services.Add(new AssetArchiverService());
                if (ProductManager.GetInstance().IsFeatureSupported(FeatureNameIds.AltetixAssetsManagement) == true)
                {
                    services.Add(new AltetixAssetService());
                }
            }
            // The list is empty when the feature checks above fail.
            RegisterServices(services);
        }
    }
}
