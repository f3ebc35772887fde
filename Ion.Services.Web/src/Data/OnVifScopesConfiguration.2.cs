/*
 * A configuration type tied by its attribute to OnVifScopesConfiguration.xml and
 * configuration.xsd, adding no members.
 */
#pragma warning disable
using Ion.Framework;

namespace Ion.Services.Web.Data
{
	[XmlDataProvider("OnVifScopesConfiguration.xml", "configuration.xsd")]
	public sealed class OnVifScopesConfiguration : Ion.Framework.Service.Configuration
	{
	}
}
