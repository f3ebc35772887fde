/*
 * Plain data for a QR code configuration, together with its error and info result codes: Wi-Fi,
 * APN, language, admin password, cloud provider and wearer id settings.
 */
namespace Ion.Services.Core
{
    internal class QrCodeConfiguration
    {
        public QrCodeErrors errorCode;

        public QrCodeInfos infoCode;

        public bool IsInitialConfig;

        public bool IsWearerIdConfig;

        public bool IsNetworkConfig;

        public string AdminPassword;

        public string Language;

        public string WifiSsid;

        public string WifiPasskey;

        public bool WifiFallback = true;

        public string addApnModule;

        public string[] addApn;

        public QrCodeCloudProviders? CloudProvider;

        /// <summary>
        /// Nullable, so a value that was not given stays distinct from false.
        /// </summary>
        public bool? SilentMode;

        public bool? WearerIdRequired;

        public bool? WearerIdResetWhenCharging;

        public string WearerId;

        public string WearerLanguage;
    }
}
