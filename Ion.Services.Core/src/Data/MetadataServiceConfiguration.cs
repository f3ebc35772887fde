/*
 * Declares the metadata service settings, bound to their XML file and schema. The constructor
 * passes two sampling keys to the guard with values 60 and 5; the code does not state their units.
 */
using Ion.Framework;
using Ion.Framework.Service;
using System.Transactions;

namespace Ion.Services.Core.Data
{
    /// <summary>
    /// Controls the Metadata Service.
    /// </summary>
    [XmlDataProvider("MetadataServiceConfiguration.xml", "configuration.xsd")]
    public sealed class MetadataServiceConfiguration : Framework.Service.Configuration
    {
        public MetadataServiceConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {
            base.GenericConfigurationGuard("GpsSampling", 60);
            base.GenericConfigurationGuard("SystemResourceSampling", 5);
        }
    }
}
