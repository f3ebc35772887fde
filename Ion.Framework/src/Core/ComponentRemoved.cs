namespace Ion.Framework.Core
{
	/// <summary>
	/// Component removed.
	/// </summary>
	public delegate void ComponentRemoved (string componentName);
}
