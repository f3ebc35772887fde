namespace Ion.Framework.Core
{
	/// <summary>
	/// Clean user data.
	/// </summary>
	public delegate void CleanUserData();
}
