using Ion.Framework.TimerManager;

namespace Ion.Services.Core.BodyCamService.QrCodeHelper.Interfaces;


public interface IQrCodeHelper
{
    /// <summary>
    /// Call once before starting the reader.
    /// </summary>
    bool Initialize();
    /// <summary>
    /// The timer that ends a scan when stopAfterTimerExpiration is set.
    /// </summary>
    IonTimer QrCodeScanTimer { get; }
    bool QrCodeReaderStarted { get; }

    /// <summary>
    /// Returns false if the reader cannot be started.
    /// </summary>
    bool StartQrCodeReader(bool stopAfterTimerExpiration);
    /// <summary>
    /// The reason is recorded with the stop.
    /// </summary>
    bool StopQrCodeReader(QrCodeStopReason reason);
    /// <summary>
    /// Raises a scan success event without reading a code.
    /// </summary>
    void GenerateValidQrCodeScanEvent();

}

public interface IQrCodeParser
{
    /// <summary>
    /// This is an Iproconfig only methods used for unit test of module
    /// that bypasses the setup.
    ///
    /// The goal was to avoid polluting the QRCodeParser by mocking the parsing mechanism
    ///
    /// The module picking on BwcStarted/appInformatonContinue wants to do the unit test
    /// without clearning all the conditions set by HkComms
    /// </summary>
    /// <returns>An empty success Iproconfig</returns>
    IQrCodeConfiguration GenerateEmptySucessfullConfig();

    /// <summary>
    /// Parse QR Code data to Config Update
    /// return True and out value when parsing is successfull
    /// </summary>
    bool ParseQrCode(byte[] data, out IQrCodeConfiguration config);
}

public interface IQrCodeConfiguration
{
    /// <summary>
    /// Unknown is 0, for codes that parse but whose type cannot be found.
    /// </summary>
    QrCodeType QrCodeType { get; }
}

public enum QrCodeStopReason
{
    /// <summary>
    /// Undefined is 0, the default when no reason is set.
    /// </summary>
    Undefined = 0,
    Timeout,
    Dispose,
    InvalidQrCode,
    UserDemand,
    Recording,
    /// <summary>
    /// Spelled Sucess; keep that spelling when matching on it.
    /// </summary>
    Sucess
}

public enum QrCodeType
{
    /// <summary>
    /// GarsavikConfig is the type of GenerateEmptySucessfullConfig.
    /// </summary>
    Unknown = 0,
    AltetixInitialConfig,
    AltetixWearerIdConfig,
    AltetixNetworkConfig,
    GarsavikConfig
}
