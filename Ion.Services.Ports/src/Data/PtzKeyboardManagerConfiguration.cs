/*
 * Configuration class for the PTZ keyboard manager, tied to PtzKeyboardManagerConfiguration.xml
 * and configuration.xsd.
 */
namespace Ion.Services.Ports.Data{
	using Ion.Framework;
	using Ion.Framework.Service;
	
	[XmlDataProvider("PtzKeyboardManagerConfiguration.xml", "configuration.xsd")]
	public class PtzKeyboardManagerConfiguration:Configuration{
		public PtzKeyboardManagerConfiguration(ConfigurationCreateInfo info):base(info){}
	}
}
