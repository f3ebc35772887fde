/*
 * A configuration type tied by its attribute to WebServerConfiguration.xml and configuration.xsd,
 * adding no members.
 */
#pragma warning disable
using Ion.Framework;

namespace Ion.Services.Web.Data
{
	[XmlDataProvider("WebServerConfiguration.xml", "configuration.xsd")]
	public sealed class WebServerServiceConfiguration : Ion.Framework.Service.Configuration
	{
	}
}
