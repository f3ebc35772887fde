/*
 * Configuration class tied by its attribute to an XML file and schema. Its constructor hands the
 * create info to the base class, then calls the base guard for three string profile keys, two
 * H.264 and one MJPEG, each with an empty-string argument.
 */
using Ion.Framework;

namespace Ion.Services.Devices.Data
{
    /// <summary>
    /// Configuration of the DeviceManagerService
    /// </summary>
    [XmlDataProvider("DeviceManagerServiceConfiguration.xml", "configuration.xsd")]
    public sealed class DeviceManagerServiceConfiguration : Ion.Framework.Service.Configuration
    {
        public DeviceManagerServiceConfiguration(Ion.Framework.Service.ConfigurationCreateInfo info)
            : base(info)
        {
            base.GenericConfigurationGuard<string>("PrimaryH264Profile", string.Empty);
            base.GenericConfigurationGuard<string>("SecondaryH264Profile", string.Empty);
            base.GenericConfigurationGuard<string>("PrimaryMJPEGProfile", string.Empty);
        }
    }
}
