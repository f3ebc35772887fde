namespace Ion.Framework
{
	/// <summary>
	/// Metadata output format.
	/// </summary>
	public enum MetadataOutputFormat
	{
		/// <summary>
		/// Default is 0, so an unset format reads as Default.
		/// </summary>
		Default,
		Gpx,
		Json,
		Custom,
		// Members other parts name.
		Xml = 4,
		CSV = 5,
	}
}
