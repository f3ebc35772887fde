namespace Ion.Framework.Core
{
	/// <summary>
	/// Alternate property attributes updated.
	/// </summary>
	public delegate void AlternatePropertyAttributesUpdated (string name, ComponentAttributeAction action);
}
