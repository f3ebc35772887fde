namespace Ion.Framework
{
	/// <summary>
	/// Payload parameter.
	/// </summary>
	public interface IPayloadParameter
	{
		/// <summary>
		/// Gets the id.
		/// </summary>
		/// <value>The id.</value>
		int Id { get; }

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		string Name { get; set; }

		/// <summary>
		/// Gets or sets the value.
		/// </summary>
		/// <value>The value.</value>
		int Value { get; set; }

		/// <summary>
		/// Gets or sets the max value.
		/// </summary>
		/// <value>The max value.</value>
		int MaxValue { get; set; }
	}
}
