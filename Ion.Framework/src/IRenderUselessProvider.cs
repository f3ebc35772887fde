namespace Ion.Framework
{
	/// <summary>
	/// Render useless provider.
	/// </summary>
	public interface IRenderUselessProvider
	{
		/// <summary>
		/// Determines whether render useless is active.
		/// </summary>
		/// <returns><c>true</c> if this instance is render useless active; otherwise, <c>false</c>.</returns>
		bool IsRenderUselessActive();
	}
}
