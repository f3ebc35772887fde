/*
 * Sets up the RTSP server configuration tied to RtspServerConfiguration.xml and adjusts it in the
 * constructor. When GetInstance reports a non-empty VMSProduct and ServerPort is 554, the port is
 * moved to 665; session, RTCP and authentication keys are then guarded with defaults. An
 * AuthenticationMode of None or Windows, compared ignoring case, is then rewritten to Basic. Both
 * rewrites use the TransactionScope and Enlist(true) pattern and throw
 * RtspServerConfigurationGuardFailed when enlistment fails.
 */
using System;
using System.Transactions;
using Ion.Framework;
using Ion.Framework.Service;
using static Ion.Framework.Core.ConfigurationSettings;
namespace Ion.Services.Media.Data;

[XmlDataProvider("RtspServerConfiguration.xml", "configuration.xsd")]
public sealed class RtspServerServiceConfiguration : Configuration
{
    public RtspServerServiceConfiguration(ConfigurationCreateInfo info)
        : base(info)
    {
        // Use non-standard RTSP port if other VMS product is enabled
        if (!string.IsNullOrEmpty(GetInstance().VMSProduct) && base["ServerPort"] != null && Convert.ToInt32(base["ServerPort"]) == 554)
        {
            using TransactionScope ts = new TransactionScope(TransactionScopeOption.Required);
            
            if (!Enlist(true))
            {
                throw new Exception(ExceptionMessages.RtspServerConfigurationGuardFailed);
            }
            
            // Example: with a VMS product set, 554 becomes 665, while any other stored port, such
            // as 8554, stays as it is.
            base["ServerPort"] = 665;
            
            ts.Complete();
        }

        GenericConfigurationGuard<int>("SessionTimeout", 30);
        GenericConfigurationGuard<bool>("SendRtcpReports", true);
        GenericConfigurationGuard<string>("AuthenticationMode", AuthenticationMode.Basic.ToString());
        GenericConfigurationGuard<bool>("AllowMD5", false);

        // This check runs after the AuthenticationMode guard, so it sees whatever value that guard
        // left in place.
        if (string.Equals(Convert.ToString(base["AuthenticationMode"]), AuthenticationMode.None.ToString(), StringComparison.OrdinalIgnoreCase) || 
            string.Equals(Convert.ToString(base["AuthenticationMode"]), AuthenticationMode.Windows.ToString(), StringComparison.OrdinalIgnoreCase))
        {
            using TransactionScope ts = new TransactionScope(TransactionScopeOption.Required);

            if (!Enlist(true))
            {
                throw new Exception(ExceptionMessages.RtspServerConfigurationGuardFailed);
            }

            base["AuthenticationMode"] = AuthenticationMode.Basic.ToString();

            ts.Complete();
        }
    }
}
