namespace Ion.Framework
{
	/// <summary>
	/// Production validation.
	/// </summary>
	public interface IProductionValidation
	{
		/// <summary>
		/// Determines whether the production is valid.
		/// </summary>
		/// <returns><c>true</c> if the production is valid; otherwise, <c>false</c>.</returns>
		bool IsProductionValid();
	}
}
