using System;

namespace Ion.Services.Core.PerceptServices.QrCodeHelper.Interfaces
{
    /// <summary>
    /// The numeric values follow declaration order, so keep new reasons at the end if values are
    /// persisted or exchanged.
    /// </summary>
    public enum QrCodeFailureReason
    {
        None,
        InvalidCode,  /* Generic failure */
        BadFormat,    /* Code is unreadable, important info missing */
        BadId,        /* Sensor ID Mismatch */
        BadOfficer,   /* Officer ID Mismatch */
        BadPassword,  /* Admin Pwd Mismatch */
        BadOemId,     /* OEM ID Mismatch */
        BadLanguage,
        BadWifi,
        BadApn,
        BadCloud,
        BadSilentMode,
        BadWearerInfo,
        BadConfig,    /* Config invalid */
        ConfigError,
        SaveParamsFailed,
        SetParamsFailed,
        BadKey,
        UnsupportedParam,
        WearerIdQrRequired,
        BadWifiPassword,
        UnknownCode = InvalidCode,
    }

    public enum QrCodeStopReason
    {
        Undefined,

        /// <summary>
        /// Spelled "Sucess" in the code; refer to the member by that name.
        /// </summary>
        Timeout,       /* Default timeout */
        Dispose,       /* QR Code Helper Disposed */
        InvalidQrCode, /* QR Code format unrecognized or decoding error */
        UserDemand,    /* ScanStop() was called or similar event */
        Recording,     /* A recording started */
        Sucess         /* QR Code successfully scanned */
    }

    public enum QrCodeType
    {
        Unknown,
        AltetixInitialConfig,
        AltetixWearerIdConfig,
        AltetixNetworkConfig,
        GarsavikConfig,
        UnknownQrCode = Unknown,
    }

    /// <summary>
    /// Flags enum: the modes combine, e.g. WearerIdRequired | NetworkConfiguration = 5, and Normal
    /// (0) means no flag is set.
    /// </summary>
    [Flags]
    public enum QrCodeScanMode
    {
        Normal = 0,
        WearerIdRequired = 1 << 0,
        InitialSetup = 1 << 1,
        NetworkConfiguration = 1 << 2,
        None = Normal,
    }

    public interface IQrCodeConfiguration
    {
        QrCodeType QrCodeType { get; }

        QrCodeFailureReason FailureReason { get; }

        bool CarriesWearerId { get; }
    }

    public interface IQrCodeHelper
    {
        bool Initialize();

        bool QrCodeReaderStarted { get; }

        QrCodeScanMode CurrentScanMode { get; }

        /// <summary>
        /// Defaults to Normal, which means no special mode flags.
        /// </summary>
        bool StartQrCodeReader(QrCodeScanMode scanMode = QrCodeScanMode.Normal);

        bool StopQrCodeReader(QrCodeStopReason reason);

        void GenerateValidQrCodeScanEvent();
    }

    public interface IQrCodeParser
    {
        /// <summary>
        /// Returns a configuration representing success with no parameters, spelled as the member
        /// name shows.
        /// </summary>
        IQrCodeConfiguration GenerateEmptySucessfullConfig();

        /// <summary>
        /// On a false result, config may still carry a FailureReason that explains the rejection.
        /// </summary>
        bool ParseQrCode(byte[] data, out IQrCodeConfiguration config);
    }
}
