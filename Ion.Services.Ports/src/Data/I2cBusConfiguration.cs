/*
 * Configuration class for I2C bus settings, tied by its attribute to I2cBusConfiguration.xml and
 * configuration.xsd.
 */
namespace Ion.Services.Ports.Data{
	using Ion.Framework;
	using Ion.Framework.Service;
	
	[XmlDataProvider("I2cBusConfiguration.xml", "configuration.xsd")]
	public class I2cBusConfiguration:Configuration{
		public I2cBusConfiguration(ConfigurationCreateInfo info):base(info){}
	}
}
