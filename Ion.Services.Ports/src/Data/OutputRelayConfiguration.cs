/*
 * Relay output settings, tied to OutputRelayConfiguration.xml; the constructor passes
 * DefaultState, RelayMode, PulseDuration and OnVifState, each with a paired value, to
 * GenericConfigurationGuard.
 */
namespace Ion.Services.Ports.Data{
	using Ion.Framework;
	using Ion.Framework.Service;
	
	[XmlDataProvider("OutputRelayConfiguration.xml", "configuration.xsd")]
	public class OutputRelayConfiguration:Configuration{
		public OutputRelayConfiguration(ConfigurationCreateInfo info):base(info){
			// An empty root node skips every guard call.
			if(info.RootNode.HasElements){
				GenericConfigurationGuard("DefaultState", "open");
				GenericConfigurationGuard("RelayMode", "bistable");
				GenericConfigurationGuard("PulseDuration", 1);
				GenericConfigurationGuard("OnVifState", "inactive");
				GenericConfigurationGuard("DefaultState", "open");
			}
		}
	}
}
