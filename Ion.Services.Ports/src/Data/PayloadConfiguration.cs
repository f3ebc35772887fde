/*
 * Configuration class for payload settings, tied by its attribute to PayloadConfiguration.xml and
 * configuration.xsd.
 */
namespace Ion.Services.Ports.Data{
	using Ion.Framework;
	using Ion.Framework.Service;
	
	[XmlDataProvider("PayloadConfiguration.xml", "configuration.xsd")]
	public class PayloadConfiguration:Configuration{
		public PayloadConfiguration(ConfigurationCreateInfo info):base(info){}
	}
}
