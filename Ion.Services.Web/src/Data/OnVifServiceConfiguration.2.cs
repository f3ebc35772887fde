/*
 * A configuration type tied by its attribute to OnVifServiceConfiguration.xml and
 * configuration.xsd, adding no members.
 */
#pragma warning disable
using Ion.Framework;

namespace Ion.Services.Web.Data
{
	[XmlDataProvider("OnVifServiceConfiguration.xml", "configuration.xsd")]
	public sealed class OnVifServiceConfiguration : Ion.Framework.Service.Configuration
	{
	}
}
