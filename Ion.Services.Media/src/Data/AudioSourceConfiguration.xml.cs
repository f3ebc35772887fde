/*
 * Passes fallback values to GenericConfigurationGuard for an audio source's settings when the root
 * node has elements. It also resets one exact multicast address and port pair before MulticastAuto
 * is guarded. The reset writes three keys after Enlist(true) inside one required TransactionScope,
 * so they commit together when scope.Complete runs.
 */
namespace Ion.Services.Media.Data
{
    using System;
    using Ion.Framework.Service;
    using Ion.Framework;
    using Ion.Services.Media.Common;
    using System.Transactions;

	[XmlDataProvider("AudioSourceConfiguration.xml", "configuration.xsd")]
	public class AudioSourceConfiguration : Configuration
	{
		public AudioSourceConfiguration(ConfigurationCreateInfo info) : base(info)
		{
            if (info.RootNode.HasElements)
		    {
                this.GenericConfigurationGuard<bool>("AlwaysOn", false);


                // Both null checks come first so the conversions only see stored values. A match
                // needs the address string exactly as written here and a port that converts to
                // 1024; any other pair is kept.
                if (this["MulticastIPAddress"] != null && this["MulticastPort"] != null && Convert.ToString(this["MulticastIPAddress"]) == "239.255.255.255" && Convert.ToInt32(this["MulticastPort"]) == 1024)
                {
                    using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        Enlist(true);
                        this["MulticastIPv6Address"] = string.Empty;
                        this["MulticastIPAddress"] = string.Empty;
                        // After this reset a later load no longer matches the pair, so the reset
                        // does not repeat.
                        this["MulticastPort"] = -1;
                        scope.Complete();
                    }
                }
                // Applied after the address check, so it does not depend on the old values.
                this.GenericConfigurationGuard<bool>("MulticastAuto", true);                

                this.GenericConfigurationGuard<string>("ChannelType", AudioChannelType.Mixdown.ToString());

                this.GenericConfigurationGuard<string>("CustomName", string.Empty);
            }
		}
	}
}
