/*
 * Binds the ONVIF scopes configuration to its XML file and schema; the constructor adds nothing
 * beyond the base.
 */
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Web.Data
{
    [XmlDataProvider("OnVifScopesConfiguration.xml", "configuration.xsd")]
    public sealed class OnVifScopesConfiguration : Configuration
    {
        public OnVifScopesConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {
        }
    }
}
