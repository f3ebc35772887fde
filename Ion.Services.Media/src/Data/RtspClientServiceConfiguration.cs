/*
 * Sets up the RTSP client configuration tied to RtspClientServiceConfiguration.xml and guards one
 * key, SendRtcpReports, with a default of true.
 */
using Ion.Framework;
using System.Transactions;
using Ion.Framework.Service;

namespace Ion.Services.Media.Data
{
    [XmlDataProvider("RtspClientServiceConfiguration.xml", "configuration.xsd")]
    public sealed class RtspClientServiceConfiguration : Configuration
    {
        public RtspClientServiceConfiguration(ConfigurationCreateInfo info) : base (info)
        {
           GenericConfigurationGuard<bool>("SendRtcpReports", true);
        }
    }
}
