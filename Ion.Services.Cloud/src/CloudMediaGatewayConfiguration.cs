/*
 * Configuration type whose constructor passes a fixed account name to GenericConfigurationGuard
 * for the CloudAccountName key after the base constructor has handled the creation info.
 */
using Ion.Framework.Service;

namespace Ion.Services.Cloud
{
	[Ion.Framework.XmlDataProvider("CloudMediaGatewayConfiguration.xml", "configuration.xsd")]
	public sealed class CloudMediaGatewayConfiguration : Ion.Framework.Service.Configuration
	{
		/// <summary>
		/// Creates the configuration.
		/// </summary>
		/// <param name="info">Configuration creation info.</param>
		public CloudMediaGatewayConfiguration(ConfigurationCreateInfo info) : base(info)
		{
			GenericConfigurationGuard("CloudAccountName", "ALTETIX");
		}
	}
}
