namespace Ion.Framework
{
	/// <summary>
	/// Onvif property operation.
	/// </summary>
	public enum OnvifPropertyOperation
	{
		/// <summary>
		/// Initialized the specified value.
		/// </summary>
		Initialized,
		/// <summary>
		/// Deleted the specified value.
		/// </summary>
		Deleted,
		/// <summary>
		/// Changed the specified value.
		/// </summary>
		Changed
	}
}
