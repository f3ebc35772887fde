/*
 * Look display configuration for LookDisplayConfiguration.xml; the constructor adds nothing beyond
 * the base class.
 */
namespace Ion.Services.Media.Data
{
    using Ion.Framework.Service;
    using Ion.Framework;

	[XmlDataProvider("LookDisplayConfiguration.xml", "configuration.xsd")]
	public class LookDisplayConfiguration : Configuration
	{
		public LookDisplayConfiguration(ConfigurationCreateInfo info) : base(info)
		{
		}
	}
}
