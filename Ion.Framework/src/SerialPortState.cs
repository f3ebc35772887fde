namespace Ion.Framework
{
	/// <summary>
	/// Serial port state.
	/// </summary>
	public enum SerialPortState {
		/// <summary>
		/// closed is 0, so an unset state reads as closed.
		/// </summary>
		closed,
		open
	}
}
