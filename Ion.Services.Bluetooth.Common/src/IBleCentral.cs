/*
 * Declares the BLE scanner contract: start and stop a scan, report its status, and return the
 * devices found, optionally filtered by type and name.
 */
using System;
using System.Collections.Generic;

namespace Ion.Services.Bluetooth.Common
{
    public enum BleScannerStatus
    {
        Na = -1,
        BleScannerIdle = 0,          // Ble central scanner idle
        BleScannerRunning = 1,        // Ble central scanner is running
        BleScannerError = 2,          // Ble central scanner error
    }

    public interface IBleCentralScanner
    {

        /// <summary>
        /// Without an argument, the duration passed is ScannerDefines.BLE_SCAN_DURATION_MS, which
        /// is 10000 ms.
        /// </summary>
        bool StartBleScanner(UInt32 scanDurationMs = ScannerDefines.BLE_SCAN_DURATION_MS);

        bool StopBleScanner();

        BleScannerStatus ScannerStatus
        {
            get;
        }

        List<IBleScannedDeviceInfo> GetScannedBleDeviceInfos(List<string> filterTypes = null, List<string> filterNames = null);

    }
}
