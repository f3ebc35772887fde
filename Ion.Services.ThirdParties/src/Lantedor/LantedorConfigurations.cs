namespace Ion.Services.ThirdParties.Lantedor
{
    using Framework;
    using Framework.Service;
    /// <summary>
    /// LantedorBWCRoleConfiguration validates lantedorBWCRoleConfiguration.xml.
    /// </summary>
    [XmlDataProvider("LantedorBWCRoleConfiguration.xml", "configuration.xsd")]
    public class LantedorBWCRoleConfiguration : Configuration
    {
        /// <param name="info">Required when creating a configuration from raw Xml data.</param>
        public LantedorBWCRoleConfiguration(ConfigurationCreateInfo info) : base(info)
        {
            // Reads RootNode.HasElements and discards the result; a null RootNode throws here.
            _ = info.RootNode.HasElements;
        }
    }

    /// <summary>
    /// LantedorIntegrationManagerConfiguration validates LantedorIntegrationManagerConfiguration.xml.
    /// </summary>
    [XmlDataProvider("LantedorIntegrationManagerConfiguration.xml", "configuration.xsd")]
    public class LantedorIntegrationManagerConfiguration : Configuration
    {
        /// <param name="info">Required when creating a configuration from raw Xml data.</param>
        public LantedorIntegrationManagerConfiguration(ConfigurationCreateInfo info) : base(info)
        {
            // Sets up "BwcRoleEnabled" with false as the default value when the configuration is
            // created.
            GenericConfigurationGuard("BwcRoleEnabled", false);
        }
    }
}
