/*
 * QR code enums: cloud providers, informational results, signed error codes, the parameter ids a
 * code can carry, and error states for one code family.
 */
namespace Ion.Services.Core.PerceptServices.QrCodeHelper
{
    internal enum QrCodeCloudProviders
    {
        /// <summary>
        /// None is 0, the default for an uninitialized field, so a provider that was never set
        /// reads as None.
        /// </summary>
        None = 0,
        Altetix,
        TalraNex,
        OmniCloud
    }

    public enum QrCodeInfos
    {
        None = 0,
        NoWifi,
        ApnFound
    }

    public enum QrCodeErrors
    {
        /// <summary>
        /// Success is 0 and every failure is negative. From -1 to -9 the codes mirror QrCodeParams
        /// negated (OemId = 1, InvalidOemId = -1), but after that they diverge: -10 is a wearer
        /// language error, and WifiFallback = 10 pairs with -11.
        /// </summary>
        Success = 0,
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
        InvalidWifiPassword = -13,
        /// <summary>
        /// The codes from -996 to -999 sit apart from the per-parameter range and cover failures
        /// not tied to a single parameter.
        /// </summary>
        SaveParamsFailed = -996,
        SetParamsFailed = -997,
        UnknownParam = -998,
        MalformedQrCode = -999,
    }

    internal enum QrCodeParams
    {
        OemId = 1,
        AdminPassword = 2,
        Language = 3,
        WifiSsidAndPasskey = 4,
        CloudProvider = 5,
        SilentMode = 6,
        WearerIdRequired = 7,
        WearerIdResetWhenCharging = 8,
        CurrentWearerId = 9,
        WifiFallback = 10,
        AddApn = 11,
    }

    internal enum GarsavikQrCodeErrors
    {
        Success = 0,
        EncryptionKeyMissing,
        DecryptFailed,
        ArchiveCorrupted,
        MissingConfigXml,
        BadXml,
        OfficerMissing,
        Unknown,
        /// <summary>
        /// None is an alias of Success, and both are 0, so converting 0 to text may give either
        /// name; compare values rather than names.
        /// </summary>
        None = Success,
    }
}
