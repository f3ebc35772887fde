/*
 * Configuration type tagged with an XML file name and a schema name; its constructor only passes
 * the creation info to the base Configuration and adds nothing.
 */
using Ion.Framework.Service;

namespace Ion.Services.Cloud
{
	[Ion.Framework.XmlDataProvider("CloudMediaGatewayManagerServiceConfiguration.xml", "configuration.xsd")]
	public sealed class CloudMediaGatewayManagerServiceConfiguration : Ion.Framework.Service.Configuration
	{
		/// <summary>
		/// Creates the configuration.
		/// </summary>
		/// <param name="info">Configuration creation info.</param>
		public CloudMediaGatewayManagerServiceConfiguration(ConfigurationCreateInfo info) : base(info)
		{
		}
	}
}
