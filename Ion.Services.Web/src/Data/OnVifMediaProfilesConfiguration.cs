/*
 * Defines a configuration bound to an XML file and schema; its constructor passes the integer
 * BoardId, with a default of 0, to the base guard helper.
 */
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Web.Data
{
    [XmlDataProvider("OnVifMediaProfilesConfiguration.xml", "configuration.xsd")]
    public sealed class OnVifMediaProfilesConfiguration : Configuration
    {
        public OnVifMediaProfilesConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {
            base.GenericConfigurationGuard<int>("BoardId", 0);
        }
    }
}
