/*
 * Warning bits that combine into one value through the Flags attribute, each member a distinct
 * power of two. TransportDisconnect (16384) is declared after TransportDischarge (32768), so
 * declaration order differs from bit order.
 */
using System;

namespace Ion.Services.Core
{
    [Flags]
    public enum BCWarning
    {
        None = 0,
        StorageFull = 1,
        Shutdown = 2,
        FirmwareUpdate = 4,
        StorageRemoved = 8,
        ResetConfiguration = 16,
        Reboot = 32,
        FirmwareUpdateFailed = 64,
        ShutdownLowBattery = 128,
        Snapshot = 256,
        MagnetometerNotCalibrated = 512,
        ArchiveFull = 1024,
        UnformattedStorage = 2048,
        QrWifiConnecting = 4096,
        TransportCharge = 8192,
        TransportDischarge = 32768,
        TransportDisconnect = 16384,
        Privacy = 65536,
        RecorderNotReady = 131072,
    }
}
