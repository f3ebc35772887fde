namespace Ion.Framework
{
	/// <summary>
	/// Object that is resettable
	/// reset could mean to delete local cache values etc
	/// </summary>
	public interface IResettable
	{
		/// <summary>
		/// Reset this instance.
		/// </summary>
		void Reset();
	}
}
