namespace Ion.Services.Core.BodyCamService.QrCodeHelper;


public enum QrCodeInfos
{
    /// <summary>
    /// Info codes are positive and sit apart from the error codes, which are zero or negative.
    /// </summary>
    None                = 0,        // No information
    NoWifi              = 1,        // NO Wifi included in this QRCode
    /// <summary>
    /// ApnFound reports that the code carried an APN entry.
    /// </summary>
    ApnFound            = 2,
};

public enum QrCodeErrors
{
    /// <summary>
    /// Zero is success and every error is negative, so a value below zero means failure.
    /// </summary>
    Success                             = 0,        // Parsing Success
    InvalidOemId                        = -1,       // Param 1 : OemID validation Failed
    InvalidAdminPassword                = -2,       // Param 2 : AdminPassword validation Failed
    InvalidLanguage                     = -3,       // Param 3 : WearerLanguage validation Failed
    InvalidWifiSsidAndPasskey           = -4,       // Param 4 : AccessPointWifi validation Failed
    InvalidCloudProvider                = -5,       // Param 5 : CloudProvider ID validation Failed
    InvalidSilentMode                   = -6,       // Param 6 : SilentMode validation Failed
    InvalidWearerIdRequired             = -7,       // Param 7 : WearerIdRequired validation Failed
    InvalidWearerIdResetWhenCharging    = -8,       // Param 8 : WearerIdResetWhenCharging validation Failed
    InvalidCurrentWearerId              = -9,       // Param 9 : WearerId validation Failed
    /// <summary>
    /// This has no parameter of its own; from here on the error numbers no longer match
    /// QrCodeParams.
    /// </summary>
    InvalidWearerLanguage               = -10,
    /// <summary>
    /// WifiFallback is param 10 but error -11, because -10 is taken by InvalidWearerLanguage.
    /// </summary>
    InvalidWifiFallBack                 = -11,      // Param 10 : WifiFallBack validation Failed
    /// <summary>
    /// AddApn is param 11 but error -12.
    /// </summary>
    InvalidAddApn                       = -12,      // Param 11 : AddApn validation Failed
    /// <summary>
    /// The -99x values are kept for internal and format failures, well away from the per-parameter
    /// codes.
    /// </summary>
    SaveParamsFailed                    = -996,     // Internal - should not happen.
    SetParamsFailed                     = -997,     // Internal - should not happen.
    UnknownParam                        = -998,     // Used on Param01, param(n) indicates wrong Qr Code
    /// <summary>
    /// Reported when a delimiter is wrong.
    /// </summary>
    MalformedQrCode                     = -999,     // Invalid delimiter
}

// Enum indicating resource delivered by the cloud provider
internal enum QrCodeCloudProviders
{
    /// <summary>
    /// The values are the numeric provider ids carried in the code.
    /// </summary>
    None            = 0,
    Altetix         = 1,
    TalraNex       = 2,
    OmniCloud       = 3                         // For testing purpose
}

internal enum QrCodeParams
{
    /// <summary>
    /// Values are the parameter positions in the code, starting at 1, with 0 not used.
    /// </summary>
    OemId               = 1,
    AdminPassword       = 2,
    Language            = 3,
    WifiSsidAndPasskey  = 4,
    CloudProvider       = 5,
    SilentMode          = 6,
    WearerIdRequired    = 7,
    WearerIdResetWhenCharging = 8,
    CurrentWearerId     = 9,
    WifiFallback        = 10,
    /// <summary>
    /// AddApn is the last parameter; add new ones after it along with their error codes.
    /// </summary>
    AddApn              = 11,

}
