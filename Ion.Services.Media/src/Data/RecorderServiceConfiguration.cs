/*
 * Sets up the recorder configuration, which its XmlDataProvider attribute ties to
 * RecorderConfiguration.xml, and corrects it in the constructor. Most keys are passed to
 * GenericConfigurationGuard with a typed default, and three keys are rewritten in place. Each
 * rewrite opens a TransactionScope and needs Enlist(true) to succeed before it writes through the
 * base indexer. It then calls Complete so the write can commit when the scope is disposed, and a
 * failed Enlist throws before anything is written. The three rewrites turn a ServerDetectMethod of
 * Disabled into PingServer, an auto VideoArchiveBasePath in any letter case into an empty string,
 * and a ServerDetectTimeout below 10 into 10.
 */
using System;
using System.Transactions;
using Ion.Framework;
using Ion.Framework.Service;
namespace Ion.Services.Media.Data
{
    [XmlDataProvider("RecorderConfiguration.xml", "configuration.xsd")]
    public class RecorderServiceConfiguration : Configuration
    {
        public RecorderServiceConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {
            GenericConfigurationGuard<bool>("RecordingState", false);
            GenericConfigurationGuard<bool>("UseLocalTime", false);
            GenericConfigurationGuard<string>("StorageServerAddress", "localhost");
            GenericConfigurationGuard<int>("StorageServerHttpPort", 80);
            GenericConfigurationGuard<int>("StorageServerRtspPort", 554);
            GenericConfigurationGuard<int>("MaximumFileSize", 128);
            // The null check skips the rewrite when the key is absent; the match against Disabled
            // that follows is exact and case-sensitive, unlike the archive path check below.
            if (base["ServerDetectMethod"] != null)
            {
                using TransactionScope ts = new TransactionScope(TransactionScopeOption.Required);
                if (base["ServerDetectMethod"] as string == "Disabled")
                {
                    if (!Enlist(true))
                    {
                        throw new Exception(ExceptionMessages.RecorderConfigurationGuardFailed);
                    }
                    base["ServerDetectMethod"] = "PingServer";
                    ts.Complete();
                }
            }
            GenericConfigurationGuard<string>("SignatureFormat", "SHA256FnF");
            GenericConfigurationGuard<string>("EncryptionKey", string.Empty);
            GenericConfigurationGuard<uint>("ContinuousRecordingRetentionTime", 30u);
            GenericConfigurationGuard<string>("ArchiveProfiles", "Auto");
            if (base["VideoArchiveBasePath"] != null)
            {
                using TransactionScope ts2 = new TransactionScope(TransactionScopeOption.Required);
                // With ignoreCase set, auto, Auto and AUTO all match; the cast expects the stored
                // value to be a string and throws InvalidCastException for any other type.
                if (string.Compare((string)base["VideoArchiveBasePath"], "auto", ignoreCase: true) == 0)
                {
                    // Use default paths based on device.
                    if (!Enlist(true))
                    {
                        throw new Exception(ExceptionMessages.RecorderConfigurationGuardFailed);
                    }
                    base["VideoArchiveBasePath"] = string.Empty;
                    ts2.Complete();
                }
            }
            GenericConfigurationGuard<string>("Salt", string.Empty);
            // Ensure correct lower bound on server detect timeout.
            if (base["ServerDetectTimeout"] != null && Convert.ToInt32(base["ServerDetectTimeout"]) < 10)
            {
                using TransactionScope ts3 = new TransactionScope(TransactionScopeOption.Required);
                if (!Enlist(true))
                {
                    throw new Exception(ExceptionMessages.RecorderConfigurationGuardFailed);
                }
                // Example: a stored timeout of 3 becomes 10, while 10 or more is left alone;
                // Convert.ToInt32 throws on text that is not a number.
                base["ServerDetectTimeout"] = 10;
                ts3.Complete();
            }
        }
    }
}
