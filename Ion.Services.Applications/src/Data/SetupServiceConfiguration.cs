/*
 * Declares a sealed Configuration subtype with no members of its own, tagged through
 * XmlDataProvider with an XML file name and a schema file name.
 */
namespace Ion.Services.Applications.Data
{
    using Ion.Framework;
    using Ion.Framework.Service;

    [XmlDataProvider("SetupServiceConfiguration.xml", "configuration.xsd")]
    public sealed class SetupServiceConfiguration : Configuration
    {
    }
}
