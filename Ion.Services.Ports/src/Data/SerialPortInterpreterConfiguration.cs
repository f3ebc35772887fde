/*
 * Configuration class for the serial port interpreter, tied to
 * SerialPortInterpreterConfiguration.xml and configuration.xsd.
 */
namespace Ion.Services.Ports.Data{
	using Ion.Framework;
	using Ion.Framework.Service;
	
	[XmlDataProvider("SerialPortInterpreterConfiguration.xml", "configuration.xsd")]
	public class SerialPortInterpreterConfiguration:Configuration{
		public SerialPortInterpreterConfiguration(ConfigurationCreateInfo info):base(info){}
	}
}
