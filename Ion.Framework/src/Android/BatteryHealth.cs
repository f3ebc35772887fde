namespace Ion.Framework.Android
{
	/// <summary>
	/// Battery health.
	/// </summary>
	public enum BatteryHealth
	{
		/// <summary>
		/// Unknown is 1, so a zeroed value matches no member.
		/// </summary>
		Unknown = 1,
		Good,
		Overheat,
		Dead,
		OverVoltage,
		UnspecifiedFaillure,
		Cold = 6,
	}
}
