/*
 * Configuration class for CAN bus settings, tied by its attribute to CanBusConfiguration.xml and
 * configuration.xsd.
 */
namespace Ion.Services.Ports.Data{
	using Ion.Framework;
	using Ion.Framework.Service;
	
	[XmlDataProvider("CanBusConfiguration.xml", "configuration.xsd")]
	public class CanBusConfiguration:Configuration{
		public CanBusConfiguration(ConfigurationCreateInfo info):base(info){}
	}
}
