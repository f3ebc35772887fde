namespace Ion.Framework.Core
{
	/// <summary>
	/// Component attribute removed.
	/// </summary>
	public delegate void ComponentAttributeRemoved (PropertyAttribute propertyAttribute);
}
