/*
 * PTZ manager settings; with a non-empty XML root the constructor guards TwoWireCommandDelay (25),
 * KeepAliveInterval (100), EnableMoveCommandTimeout (false) and MoveCommandTimeout (10).
 */
namespace Ion.Services.Ports.Data{
	using Ion.Framework;
	using Ion.Framework.Service;
	
	[XmlDataProvider("PtzManagerConfiguration.xml", "configuration.xsd")]
	public class PtzManagerConfiguration:Configuration{
		public PtzManagerConfiguration(ConfigurationCreateInfo info)
			:base(info){
			if(info.RootNode.HasElements){
				this.GenericConfigurationGuard("TwoWireCommandDelay", 25);
				this.GenericConfigurationGuard("KeepAliveInterval", 100);
				this.GenericConfigurationGuard("EnableMoveCommandTimeout", false);
				this.GenericConfigurationGuard("MoveCommandTimeout", 10);
			}
		}
	}
}
