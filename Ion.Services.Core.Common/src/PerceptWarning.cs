/*
 * Warning flags combined into one int with each member owning a single bit, for example
 * StorageFull | Reboot gives 1 + 32 = 33, and None = 0 means no warning.
 */
namespace Ion.Services.Core.Common
{
    using System;

    [Flags]
    public enum PerceptWarning
    {
        None = 0,
        StorageFull = 1 << 0,
        Shutdown = 1 << 1,
        FirmwareUpdate = 1 << 2,
        StorageRemoved = 1 << 3,
        ResetConfiguration = 1 << 4,
        Reboot = 1 << 5,
        FirmwareUpdateFailed = 1 << 6,
        ShutdownLowBattery = 1 << 7,
        Snapshot = 1 << 8,
        OrientationNotCalibrated = 1 << 9,
        ArchiveFull = 1 << 10,
        UnformattedStorage = 1 << 11,
        QrWifiConnecting = 1 << 12,
        TransportCharge = 1 << 13,
        /// <summary>
        /// Bit 15 is declared before bit 14; the values, not the order, decide each flag.
        /// </summary>
        TransportDischarge = 1 << 15,
        TransportDisconnect = 1 << 14,
        Privacy = 1 << 16,
        RecorderNotReady = 1 << 17
    }
}
