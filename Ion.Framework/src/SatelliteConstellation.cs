namespace Ion.Framework
{
	/// <summary>
	/// Satellite constellation.
	/// </summary>
	public enum SatelliteConstellation
	{
		/// <summary>
		/// Unknown the specified value.
		/// </summary>
		Unknown,
		/// <summary>
		/// GP s the specified value.
		/// </summary>
		GPS,
		/// <summary>
		/// SBA s the specified value.
		/// </summary>
		SBAS,
		/// <summary>
		/// Glonass the specified value.
		/// </summary>
		Glonass,
		/// <summary>
		/// QZSS the specified value.
		/// </summary>
		QZSS,
		/// <summary>
		/// Beidou the specified value.
		/// </summary>
		Beidou,
		/// <summary>
		/// Galileo the specified value.
		/// </summary>
		Galileo,
		/// <summary>
		/// IRNSS the specified value.
		/// </summary>
		IRNSS,
	}
}
