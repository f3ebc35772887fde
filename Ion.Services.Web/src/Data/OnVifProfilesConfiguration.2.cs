/*
 * A configuration type tied by its attribute to OnVifProfilesConfiguration.xml and
 * configuration.xsd, adding no members.
 */
#pragma warning disable
using Ion.Framework;

namespace Ion.Services.Web.Data
{
	[XmlDataProvider("OnVifProfilesConfiguration.xml", "configuration.xsd")]
	public sealed class OnVifProfilesConfiguration : Ion.Framework.Service.Configuration
	{
	}
}
