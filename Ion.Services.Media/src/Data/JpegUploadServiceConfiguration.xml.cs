/*
 * JPEG upload service configuration for JpegUploadServiceConfiguration.xml; the constructor always
 * guards JpegMode, defaulting to the enum name "JpegUploadOptimized", with no check on the root
 * node's elements.
 */
namespace Ion.Services.Media.Data
{
    using Ion.Framework.Service;
    using Ion.Services.Media.Common;
    using Ion.Framework;

	[XmlDataProvider("JpegUploadServiceConfiguration.xml", "configuration.xsd")]
	public class JpegUploadServiceConfiguration : Configuration
	{
		public JpegUploadServiceConfiguration(ConfigurationCreateInfo info) : base(info)
		{
            this.GenericConfigurationGuard<string>("JpegMode", JpegUploadJpegMode.JpegUploadOptimized.ToString());
        }
	}
}
