/*
 * Declares the QR-code configuration contract, which covers reader start and stop, apply progress,
 * language and public info mode. It also holds enums for QR parameter ids, cloud provider choices
 * and power supply types.
 */
using MimeKit;

using Ion.Framework.Wifi;
using Ion.Framework.Logging;

using Ion.Services.Cloud.Common;
using Ion.Services.Core.Settings;
using Ion.Services.Core.Management;
using Ion.Framework.Net;
using Ion.Framework.Android;
using Ion.Framework.Core;
using Ion.Framework.Emm;

namespace Ion.Services.Core
{
    public interface IQrCodeConfiguration
    {
        bool ApplyQRCodeInProgress { get; }
        string DefaultLanguage { set; }
        bool QrCodeReaderStarted { get; }

        bool StartQrCodeReader();
        bool StopQrCodeReader(bool force = false);
        void GenerateValidQrCodeScanEvent();

        void StartPublicInfoQrMode();
        void StopPublicInfoQrMode();
    }

    /// <summary>
    /// Qr Code parameters.
    /// </summary>
    enum QrCodeParams
    {
        /// <summary>
        /// Numbering starts at 1 and each later member takes the next value, so AddApn is 11;
        /// inserting a member in the middle shifts every value after it.
        /// </summary>
        OemId = 1,
        AdminPassword,
        Language,
        WifiSsidAndPasskey,
        CloudProvider,
        SilentMode,
        WearerIdRequired,
        WearerIdResetWhenCharging,
        CurrentWearerId,
        WifiFallback,
        AddApn
    }

    enum QrCodeCloudProviders
    {
        /// <summary>
        /// None takes value 0, the default for this enum.
        /// </summary>
        None,
        Altetix,
        TalraNex,
        OmniCloud
    }

    public enum PowerSupplyType
    {
        /// <summary>
        /// Values are explicit, 0 through 19, so any code that casts raw integers to this enum
        /// depends on them staying fixed.
        /// </summary>
        POWER_SUPPLY_TYPE_UNKNOWN = 0,
        POWER_SUPPLY_TYPE_BATTERY = 1,
        POWER_SUPPLY_TYPE_UPS = 2,
        POWER_SUPPLY_TYPE_MAINS = 3,
        POWER_SUPPLY_TYPE_USB = 4,
        POWER_SUPPLY_TYPE_USB_DCP = 5,
        POWER_SUPPLY_TYPE_USB_CDP = 6,
        POWER_SUPPLY_TYPE_USB_ACA = 7,
        POWER_SUPPLY_TYPE_USB_HVDCP = 8,
        POWER_SUPPLY_TYPE_USB_HVDCP_3 = 9,
        POWER_SUPPLY_TYPE_USB_PD = 10,
        POWER_SUPPLY_TYPE_WIRELESS = 11,
        POWER_SUPPLY_TYPE_USB_FLOAT = 12,
        POWER_SUPPLY_TYPE_BMS = 13,
        POWER_SUPPLY_TYPE_PARALLEL = 14,
        POWER_SUPPLY_TYPE_MAIN = 15,
        POWER_SUPPLY_TYPE_WIPOWER = 16,
        POWER_SUPPLY_TYPE_TYPEC = 17,
        POWER_SUPPLY_TYPE_UFP = 18,
        POWER_SUPPLY_TYPE_DFP = 19
    }

}
