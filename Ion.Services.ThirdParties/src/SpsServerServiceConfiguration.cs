using Ion.Framework;
using Ion.Framework.Service;


namespace Ion.Services.ThirdParties
{
    /// <summary>
    /// SPS Server service configuration class
    /// </summary>
    [XmlDataProvider("SpsServerServiceConfiguration.xml", "configuration.xsd")]
    public sealed class SpsServerServiceConfiguration : Configuration
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="info">Configuration create info</param>
        public SpsServerServiceConfiguration(ConfigurationCreateInfo info) :
            base(info)
        { }
    }
}
