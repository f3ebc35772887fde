namespace Ion.Framework
{
	/// <summary>
	/// Packages location.
	/// </summary>
	public enum PackagesLocation
	{
		/// <summary>
		/// Values are implicit, 0 to 3 in this order.
		/// </summary>
		altetix,
		altetixdebug,
		production,
		debug,
	}
}
