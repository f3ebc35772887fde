/*
 * Holds what one Altetix QR code yielded: its settings, a raw error code and an info code.
 * FailureReason turns that error code into a coarser reason each time it is read. The parser fills
 * these public fields in place through ref. The nullable flags stay null unless the code carried a
 * line for them.
 */
using Ion.Services.Core.PerceptServices.QrCodeHelper.Interfaces;

namespace Ion.Services.Core.PerceptServices.QrCodeHelper
{
    /// <summary>
    /// Describes the information a QR Code can contain and the error encountered while parsing it.
    /// </summary>
    class AltetixQrCodeConfiguration : IQrCodeConfiguration
    {
        public QrCodeType QrCodeType { get; set; }

        public QrCodeErrors ErrorCode;
        public QrCodeInfos InfoCode;

        /// <summary>
        /// Computed on every read, so it always follows the current ErrorCode and nothing goes
        /// stale when a parser changes the error.
        /// </summary>
        public QrCodeFailureReason FailureReason => GetFailureReason(ErrorCode);

        public string AdminPassword;

        public string Language;
        public string WifiSsid;
        public string WifiPasskey;
        /// <summary>
        /// Starts as true, and the parser skips any WifiFallback line, so a parsed code never
        /// changes this value.
        /// </summary>
        public bool WifiFallback = true;

        public string AddApnModule;
        public string[] AddApn;
        public QrCodeCloudProviders? CloudProvider;
        /// <summary>
        /// Null means the code had no silent-mode line, while "0" or "1" sets false or true.
        /// </summary>
        public bool? SilentMode;

        public bool? WearerIdRequired;

        public bool? WearerIdResetWhenCharging;

        public string WearerId;

        public string WearerLanguage;

        /// <summary>
        /// Whitespace counts as absent, so an ID of "  " gives false, just like null or empty.
        /// </summary>
        public bool CarriesWearerId => !string.IsNullOrWhiteSpace(WearerId);

        private static QrCodeFailureReason GetFailureReason(QrCodeErrors errorCode)
        {
            switch (errorCode)
            {
                case QrCodeErrors.Success:
                    return QrCodeFailureReason.None;
                case QrCodeErrors.MalformedQrCode:
                    return QrCodeFailureReason.BadFormat;
                case QrCodeErrors.InvalidAdminPassword:
                    return QrCodeFailureReason.BadPassword;
                case QrCodeErrors.InvalidOemId:
                    return QrCodeFailureReason.BadOemId;
                case QrCodeErrors.InvalidCurrentWearerId:
                    return QrCodeFailureReason.BadId;
                case QrCodeErrors.InvalidWifiSsidAndPasskey:
                    return QrCodeFailureReason.BadWifi;
                case QrCodeErrors.InvalidWifiPassword:
                    return QrCodeFailureReason.BadWifiPassword;
                case QrCodeErrors.InvalidAddApn:
                    return QrCodeFailureReason.BadApn;
                case QrCodeErrors.InvalidLanguage:
                // Both language errors map to one reason, so callers cannot tell the config
                // language from the wearer language.
                case QrCodeErrors.InvalidWearerLanguage:
                    return QrCodeFailureReason.BadLanguage;
                case QrCodeErrors.InvalidCloudProvider:
                    return QrCodeFailureReason.BadCloud;
                case QrCodeErrors.InvalidSilentMode:
                    return QrCodeFailureReason.BadSilentMode;
                case QrCodeErrors.InvalidWearerIdRequired:
                // Both wearer flags share BadWearerInfo, so the reason alone does not say which
                // flag was bad.
                case QrCodeErrors.InvalidWearerIdResetWhenCharging:
                    return QrCodeFailureReason.BadWearerInfo;
                case QrCodeErrors.InvalidWifiFallBack:
                    return QrCodeFailureReason.BadConfig;
                case QrCodeErrors.SaveParamsFailed:
                    return QrCodeFailureReason.SaveParamsFailed;
                case QrCodeErrors.SetParamsFailed:
                    return QrCodeFailureReason.SetParamsFailed;
                case QrCodeErrors.UnknownParam:
                    return QrCodeFailureReason.UnsupportedParam;
                // Any other value, including an undefined number cast to QrCodeErrors, maps to
                // InvalidCode.
                default:
                    return QrCodeFailureReason.InvalidCode;
            }
        }
    }
}
