/*
 * Defines result codes for applying a QR code. Zero means success, -1 to -12 flag an invalid
 * parameter, and values near -1000 flag general failures; QrCodeInfos adds informational flags.
 */
using Ion.Framework.Logging;

namespace Ion.Services.Core
{
    public enum QrCodeErrors
    {
        Success = 0,
        /// <summary>
        /// These match the negated QrCodeParams value only through -9; from -10 on they diverge, so
        /// they cannot be derived by negation.
        /// </summary>
        InvalidOemId = -1,
        InvalidAdminPassword = -2,
        InvalidLanguage = -3,
        InvalidWifiSsidAndPasskey = -4,
        InvalidCloudProvider = -5,
        InvalidSilentMode = -6,
        InvalidWearerIdRequired = -7,
        InvalidWearerIdResetWhenCharging = -8,
        InvalidCurrentWearerId = -9,
        InvalidWearerLanguage = -10,
        InvalidWifiFallBack = -11,
        InvalidAddApn = -12,
        SaveParamsFailed = -996,
        SetParamsFailed = -997,
        UnknownParam = -998,
        MalformedQrCode = -999
    }

    public enum QrCodeInfos
    {
        None = 0,
        NoWifi = 1,
        ApnFound = 2,
    }
}
