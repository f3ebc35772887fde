/*
 * Configuration class for payload parameters, tied by its attribute to
 * PayloadParameterConfiguration.xml and configuration.xsd.
 */
namespace Ion.Services.Ports.Data{
	using Ion.Framework;
	using Ion.Framework.Service;
	
	[XmlDataProvider("PayloadParameterConfiguration.xml", "configuration.xsd")]
	public class PayloadParameterConfiguration:Configuration{
		public PayloadParameterConfiguration(ConfigurationCreateInfo info):base(info){}
	}
}
