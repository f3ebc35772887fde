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
	}
}
