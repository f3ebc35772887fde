/*
 * Splits a device protocol into battery, button, LED, light and diagnostic interfaces, which
 * IRinnoProtocol combines with connection control.
 */
using Ion.Framework;

namespace Ion.Services.Core.Interfaces
{
    public interface IRinnoProtocol : IRinnoProtocolBattery, IRinnoProtocolButton, IRinnoProtocolLed, IRinnoProtocolLight, IRinnoProtocolDiagnostic
    {
        bool IsConnected();
        /// <summary>
        /// Connect returns a bool so the caller can test success, while IsConnected reports the
        /// state without attempting a connection.
        /// </summary>
        bool Connect();
        void Disconnect();
    }

    public interface IRinnoProtocolBattery
    {
        string GetAllBatteryInfo();
        bool IsBatteryCharging();
        bool IsBatteryPlugged();
        int GetBatteryLevel();
        /// <summary>
        /// Readings use mixed types: temperature and voltage are double, while current and level
        /// are int.
        /// </summary>
        double GetBatteryTemperature();
        int GetBatteryCurrent();
        double GetBatteryVoltage();
        BatteryHealth GetBatteryHealth();
        bool EnableBatteryChargeSharing(bool enable);
        void SetTransportMode();
    }

    public interface IRinnoProtocolDiagnostic
    {
        string GetVersion();
        /// <summary>
        /// The boot count is unsigned, so it can never be negative.
        /// </summary>
        uint GetBootCount();
        void ResetBootCount();
        void RebootByReset();
    }
}
