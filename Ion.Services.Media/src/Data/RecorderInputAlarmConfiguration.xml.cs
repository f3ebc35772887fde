/*
 * Recorder input alarm configuration for RecorderInputAlarmConfiguration.xml; the constructor adds
 * nothing beyond the base class.
 */
namespace Ion.Services.Media.Data
{
    using Ion.Framework.Service;
    using Ion.Framework;

	[XmlDataProvider("RecorderInputAlarmConfiguration.xml", "configuration.xsd")]
	public class RecorderInputAlarmConfiguration : Configuration
	{
		public RecorderInputAlarmConfiguration(ConfigurationCreateInfo info) : base(info)
		{
		}
	}
}
