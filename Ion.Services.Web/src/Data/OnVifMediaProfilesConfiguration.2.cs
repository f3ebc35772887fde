/*
 * A configuration type tied by its attribute to OnVifMediaProfilesConfiguration.xml and
 * configuration.xsd, adding no members.
 */
#pragma warning disable
using Ion.Framework;

namespace Ion.Services.Web.Data
{
	[XmlDataProvider("OnVifMediaProfilesConfiguration.xml", "configuration.xsd")]
	public sealed class OnVifMediaProfilesConfiguration : Ion.Framework.Service.Configuration
	{
	}
}
