/*
 * Configuration class for PWM output settings, tied by its attribute to PwmOutputConfiguration.xml
 * and configuration.xsd.
 */
namespace Ion.Services.Ports.Data{
	using Ion.Framework;
	using Ion.Framework.Service;
	
	[XmlDataProvider("PwmOutputConfiguration.xml", "configuration.xsd")]
	public class PwmOutputConfiguration:Configuration{
		public PwmOutputConfiguration(ConfigurationCreateInfo info):base(info){}
	}
}
