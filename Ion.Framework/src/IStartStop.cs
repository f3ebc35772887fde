namespace Ion.Framework
{
	/// <summary>
	/// Start/Stop an object.
	/// </summary>
	public interface IStartStop {
		/// <summary>
		/// Start the instance specified args.
		/// </summary>
		/// <param name="args">Arguments.</param>
		bool Start (params object[] args);

		/// <summary>
		/// Stop the instance.
		/// </summary>
		void Stop ();
	}
}
