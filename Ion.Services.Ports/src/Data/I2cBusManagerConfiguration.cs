/*
 * Configuration class for the I2C bus manager, tied by its attribute to
 * I2cBusManagerConfiguration.xml and configuration.xsd.
 */
namespace Ion.Services.Ports.Data{
	using Ion.Framework;
	using Ion.Framework.Service;
	
	
	[XmlDataProvider("I2cBusManagerConfiguration.xml", "configuration.xsd")]
	public class I2cBusManagerConfiguration:Configuration{
		public I2cBusManagerConfiguration(ConfigurationCreateInfo info):base(info){}
	}
}
