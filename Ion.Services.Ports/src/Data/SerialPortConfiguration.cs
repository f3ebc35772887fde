/*
 * Serial port settings; with a non-empty XML root the constructor guards Enabled and
 * TcpPortEnabled with true, ignoring any exception they throw.
 */
namespace Ion.Services.Ports.Data{
	using Ion.Framework;
	using Ion.Framework.Service;
	
	[XmlDataProvider("SerialPortConfiguration.xml", "configuration.xsd")]
	public class SerialPortConfiguration:Configuration{
		public SerialPortConfiguration(ConfigurationCreateInfo info):base(info){
			if(info.RootNode.HasElements){
				try{
					this.GenericConfigurationGuard<bool>("Enabled", true);
					this.GenericConfigurationGuard<bool>("TcpPortEnabled", true);
				}catch{}
			}
		}
	}
}
