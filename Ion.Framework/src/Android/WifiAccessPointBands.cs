namespace Ion.Framework.Android
{
	/// <summary>
	/// Wifi access point bands.
	/// </summary>
	public enum WifiAccessPointBands
	{
		/// <summary>
		/// BAND_2_4GHZ is 0 and BAND_5GHZ is 1.
		/// </summary>
		BAND_2_4GHZ, // 2.4GHz band
		BAND_5GHZ, // 5GHz band
		// Other spellings of the members above, used by other parts (same values).
		Band_5GHz = BAND_5GHZ,
		Band_2_4GHz = BAND_2_4GHZ,
	}
}
