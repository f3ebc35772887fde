/*
 * Audio decoder configuration for AudioDecoderConfiguration.xml; when the root node has child
 * elements, the constructor guards CustomName with the default "Audio Decoder".
 */
namespace Ion.Services.Media.Data
{
    using Ion.Framework.Service;
    using Ion.Framework;

	[XmlDataProvider("AudioDecoderConfiguration.xml", "configuration.xsd")]
	public class AudioDecoderConfiguration : Configuration
	{
		public AudioDecoderConfiguration(ConfigurationCreateInfo info) : base(info)
		{
		    if (info.RootNode.HasElements)
		    {
                this.GenericConfigurationGuard<string>("CustomName", "Audio Decoder");
            }
		}
	}
}
