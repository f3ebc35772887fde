namespace Ion.Framework.Android
{
	/// <summary>
	/// Batterystatus.
	/// </summary>
	public struct Batterystatus
	{
		/// <summary>
		/// A struct, so it is copied on assignment. A default instance has all fields false or 0,
		/// and health 0 matches no BatteryHealth member.
		/// </summary>
		public bool isCharging;
		public bool isPlugged;
		public double batteryPct;
		public double temperature; // Celcius
		public double voltage; // mV
		public double current; // mA
		public bool isLowBattery; // will be set by native manager when the battery level falls under android lower limit.
		public BatteryHealth health;
	}
}
