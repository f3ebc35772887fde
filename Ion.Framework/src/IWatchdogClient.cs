namespace Ion.Framework
{
	/// <summary>
	/// Watchdog client.
	/// </summary>
	public interface IWatchdogClient
	{
		/// <summary>
		/// Gets the name of the watchdog client.
		/// </summary>
		/// <value>The name of the watchdog client.</value>
		string WatchdogClientName { get; }

		/// <summary>
		/// Validate this instance.
		/// </summary>
		/// <returns><c>true</c>, if was validated, <c>false</c> otherwise.</returns>
		bool Validate();
	}
}
