/*
 * Contract for battery access: reading level, current, status and plug state, rescaling the level,
 * and switching charging and input power on or off.
 */
namespace Ion.Framework
{
    public interface IBatteryHelper
    {
        double Rescale(double inVal);
        int GetBatteryLevel();
        int GetCurrentLimit();
        void CheckBatteryTemperature(int currentTemp);
        int GetBatteryCurrent();
        int GetBatteryChargingTerminationCurrent();
        bool IsCharging();
        bool IsChargingDisabled();
        void SetTransportMode(bool disableCharge, bool dischargeOnly);
        void SetDischargeOnly(bool on);
        void SetDisableCharge(bool disable);
        bool IsPlugged();
    }
}
