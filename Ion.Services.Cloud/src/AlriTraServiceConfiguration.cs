/*
 * Configuration type whose constructor, when the root node has child elements, runs guard calls
 * for the Password, ApiKey, ApiVersion and RefreshToken keys. If no SyncEnabled value is stored,
 * it derives one from the credentials: true when Username and Password are both non-empty, or when
 * ApiKey or RefreshToken is non-empty.
 */
using Ion.Framework.Service;
using System;

namespace Ion.Services.Cloud
{
	[Ion.Framework.XmlDataProvider("AlriTraServiceConfiguration.xml", "configuration.xsd")]
	public sealed class AlriTraServiceConfiguration : Ion.Framework.Service.Configuration
	{
		/// <summary>
		/// Creates the configuration.
		/// </summary>
		/// <param name="info">Configuration creation info.</param>
		public AlriTraServiceConfiguration(ConfigurationCreateInfo info) : base(info)
		{
			if (info.RootNode.HasElements)
			{
				EncryptedConfigurationGuard("Password", "");
				EncryptedConfigurationGuard("ApiKey", "");
				GenericConfigurationGuard("ApiVersion", "v2");
				EncryptedConfigurationGuard("RefreshToken", "");
				if (this["SyncEnabled"] == null)
				{
					// Example: Username set, Password empty, ApiKey empty and RefreshToken set
					// gives true; Username set with the other three empty gives false.
					bool syncEnabled = (
						(!string.IsNullOrEmpty(Convert.ToString(this["Username"])) && !string.IsNullOrEmpty(Convert.ToString(this["Password"]))) ||
						(!string.IsNullOrEmpty(Convert.ToString(this["ApiKey"]))) ||
						(!string.IsNullOrEmpty(Convert.ToString(this["RefreshToken"]))));
					GenericConfigurationGuard("SyncEnabled", syncEnabled);
				}
			}
		}
	}
}
