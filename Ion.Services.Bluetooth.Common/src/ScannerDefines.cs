/*
 * Holds the default BLE scan length of 10000 milliseconds, used by StartBleScanner.
 */
namespace Ion.Services.Bluetooth.Common
{
    public static class ScannerDefines
    {
        public const uint BLE_SCAN_DURATION_MS = 10000;     // Scan for 10 seconds
    }
}
