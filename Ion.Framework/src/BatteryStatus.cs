/*
 * Holds one battery reading as public fields; health starts as BatteryHealth.Unknown and the other
 * fields keep their type defaults until set.
 */
namespace Ion.Framework
{
    public class BatteryStatus
    {
        public bool isCharging;
        public bool isFull;
        public bool isPlugged;
        public bool isLowBattery;
        public uint batteryPct;
        public double temperature;
        public double voltage_V;
        public double current_mA;
        public BatteryHealth health = BatteryHealth.Unknown;
    }
}
