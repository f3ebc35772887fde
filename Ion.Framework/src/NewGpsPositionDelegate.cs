namespace Ion.Framework
{
	/// <summary>
	/// GPS position delegate.
	/// </summary>
	public delegate void NewGpsPositionDelegate (IGpsPosition position);
}
