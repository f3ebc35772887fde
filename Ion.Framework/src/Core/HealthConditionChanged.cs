namespace Ion.Framework.Core
{
	/// <summary>
	/// Health condition changed.
	/// </summary>
	public delegate void HealthConditionChanged (HealthConditionType type, HealthCondition oldHealthCondition, HealthCondition newHealthCondition, EventManagerArgs args);
}
