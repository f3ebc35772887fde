/*
 * Battery control surface: read status and limits, check temperature, and switch charging modes.
 */
namespace Ion.Framework
{
    public interface IBatteryFacade
    {
        BatteryStatus GetBatteryStatus();

        int GetCurrentLimit();

        /// <summary>
        /// Limits come back through out parameters as a min and max pair.
        /// </summary>
        void GetOperatingTemperatureLimit(out int min, out int max);

        void GetChargingTemperatureLimit(out int min, out int max);

        void CheckBatteryTemperature(int currentTemp);

        int GetBatteryChargingTerminationCurrent();

        bool IsChargingDisabled();

        /// <summary>
        /// Sets both charging flags at once, whereas SetDisableCharge and SetDischargeOnly each set
        /// one.
        /// </summary>
        void SetChargingMode(bool disableCharge, bool dischargeOnly);

        bool SetTransportMode();

        void SetDischargeOnly(bool on);

        void SetDisableCharge(bool disable);
    }
}
