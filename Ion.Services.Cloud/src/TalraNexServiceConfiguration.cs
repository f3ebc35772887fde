using Ion.Framework.Service;

namespace Ion.Services.Cloud
{
	/// <summary>
	/// Configuration store for this service; it adds no default keys.
	/// </summary>
	[Ion.Framework.XmlDataProvider("TalraNexServiceConfiguration.xml", "configuration.xsd")]
	public sealed class TalraNexServiceConfiguration : Ion.Framework.Service.Configuration
	{
		/// <summary>
		/// Creates the configuration.
		/// </summary>
		/// <param name="info">Configuration creation info.</param>
		public TalraNexServiceConfiguration(ConfigurationCreateInfo info) : base(info)
		{
		}
	}
}
