/*
 * Configuration class for input pin settings, tied by its attribute to InputPinConfiguration.xml
 * and configuration.xsd.
 */
namespace Ion.Services.Ports.Data{
	using Ion.Framework;
	using Ion.Framework.Service;
	
	[XmlDataProvider("InputPinConfiguration.xml", "configuration.xsd")]
	public class InputPinConfiguration:Configuration{
		public InputPinConfiguration(ConfigurationCreateInfo info):base(info){}
	}
}
