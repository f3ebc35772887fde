namespace Ion.Framework
{
	/// <summary>
	/// Joining network handler.
	/// </summary>
	public delegate void JoiningNetworkHandler(IOverlayNode node, string directoryContent);
}
