namespace Ion.Framework
{
	/// <summary>
	/// Ptz interface.
	/// </summary>
	public enum PtzInterface
	{
		/// <summary>
		/// serialport is 0. sensorandserialinterface is its own value, not a combination of flags.
		/// </summary>
		serialport,
		canbus,
		virtualinterface,
		sensorinterface,
		sensorandserialinterface,
		// Members other parts name.
		none = 5,
		analog = 6,
		dvp = 7,
		ip = 8,
		itvptz = 9,
	}
}
