using System;

namespace Ion.Framework
{
	/// <summary>
	/// Metadata provider.
	/// </summary>
	[Flags]
	public enum MetadataProvider
	{
		/// <summary>
		/// One bit per provider, up to Radar at 1 &lt;&lt; 11 (2048). All is their OR, 4095, so a
		/// new provider must also be added to All.
		/// </summary>
		None			 = 0,
		Gps				 = 1,
		Canbus			 = 1 << 1,
		SystemResource   = 1 << 2,
		Analytic         = 1 << 3,
		Events           = 1 << 4,
		Accelerometer    = 1 << 5,
		Barometer        = 1 << 6,
		Gyroscope        = 1 << 7,
		Magnetometer     = 1 << 8,
		Orientation      = 1 << 9,
		TimeOfFlight	 = 1 << 10,
		Radar			 = 1 << 11,
		All              = Gps | Canbus | SystemResource | Analytic | Events |
							Accelerometer | Barometer | Gyroscope | Magnetometer |
							Orientation | TimeOfFlight | Radar,
		// Members other parts name.
		Custom = 0x1000,
		/// <summary>
		/// The metadata the recorder saved to tags (the XML the recorder writes beside a recording).
		/// </summary>
		SaveToTag = 1 << 13,
	}
}
