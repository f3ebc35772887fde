/*
 * Audio output configuration for AudioOutputConfiguration.xml; when the root node has child
 * elements, the constructor hands six keys and their defaults to GenericConfigurationGuard, one
 * call per key.
 */
namespace Ion.Services.Media.Data
{
    using Ion.Framework.Service;
    using Ion.Framework;

	[XmlDataProvider("AudioOutputConfiguration.xml", "configuration.xsd")]
	public class AudioOutputConfiguration : Configuration
	{
		public AudioOutputConfiguration(ConfigurationCreateInfo info) : base(info)
		{
		    // An empty root node skips every guard below, so none of these defaults are applied.
		    if (info.RootNode.HasElements)
		    {
                this.GenericConfigurationGuard<bool>("Enabled", true);
                this.GenericConfigurationGuard<string>("Ptl", "none");
                this.GenericConfigurationGuard<string>("PtlIo", "none");
                this.GenericConfigurationGuard<string>("PtlPushedState", "on");
                this.GenericConfigurationGuard<string>("CustomName", "Audio Output");
                this.GenericConfigurationGuard<int>("DigitalGainDb", 0);
            }
		}
	}
}
