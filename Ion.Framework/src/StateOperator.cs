namespace Ion.Framework
{
	/// <summary>
	/// State operator.
	/// </summary>
	public enum StateOperator
	{
		/// <summary>
		/// Or the specified value.
		/// </summary>
		Or,

		/// <summary>
		/// And the specified value.
		/// </summary>
		And
	}
}
