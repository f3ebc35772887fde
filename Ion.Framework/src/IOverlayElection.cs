namespace Ion.Framework
{
	/// <summary>
	/// Overlay network election algorithim
	/// </summary>
	/// <remarks>
	/// None of these methods are threadsafe, and it is upto the implementer to protect against the mean.
	/// </remarks>
	public interface IOverlayElection
	{
		/// <summary>
		/// Vote
		/// </summary>
		/// <returns><c>true</c>, if node is elected, <c>false</c> otherwise.</returns>
		bool Vote();
	}
}
