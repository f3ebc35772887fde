namespace Ion.Services.Bluetooth.Common
{
    public enum WeaponHolsterState
    {
        /// <summary>
        /// Na marks an unknown state, for example before the first sensor report.
        /// </summary>
        Na = -1,
        WeaponHolstered = 0,     // Holster Sensor is in contact with weapon
        WeaponDrawn = 1,         // Holster Sensor has been separated from the weapon
    }

    public interface IBleDeviceHolsterInfo : IBleDeviceInfo
    {

        WeaponHolsterState HolsterState
        {
            get;
        }

        // Battery Stats
        int BatteryLevel
        {
            get;
        }
    }
}
