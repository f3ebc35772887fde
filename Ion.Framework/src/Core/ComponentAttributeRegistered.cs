namespace Ion.Framework.Core
{
	/// <summary>
	/// Component attribute registered.
	/// </summary>
	public delegate void ComponentAttributeRegistered (PropertyAttribute propertyAttribute);
}
