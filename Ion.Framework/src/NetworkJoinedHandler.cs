namespace Ion.Framework
{
	/// <summary>
	/// Network joined handler.
	/// </summary>
	public delegate void NetworkJoinedHandler(IOverlayNode node);
}
