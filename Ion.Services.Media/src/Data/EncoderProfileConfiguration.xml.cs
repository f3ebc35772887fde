/*
 * Encoder profile configuration for EncoderProfileConfiguration.xml; the constructor adds nothing
 * beyond the base class.
 */
namespace Ion.Services.Media.Data
{
    using Ion.Framework.Service;
    using Ion.Framework;

	[XmlDataProvider("EncoderProfileConfiguration.xml", "configuration.xsd")]
	public class EncoderProfileConfiguration : Configuration
	{
		public EncoderProfileConfiguration(ConfigurationCreateInfo info) : base(info)
		{
		}
	}
}
