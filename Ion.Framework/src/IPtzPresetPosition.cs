namespace Ion.Framework
{
	/// <summary>
	/// Ptz preset position.
	/// </summary>
	public interface IPtzPresetPosition :
		IDataObject,
		IApiComponent
	{
		/// <summary>
		/// Gets the preset identifier.
		/// </summary>
		/// <value>The preset identifier.</value>
		int PresetId { get; }

		/// <summary>
		/// Gets the source.
		/// </summary>
		/// <value>The source.</value>
		string Source { get; }

		/// <summary>
		/// Gets the pan.
		/// </summary>
		/// <value>The pan.</value>
		int Pan { get; set; }

		/// <summary>
		/// Gets the tilt.
		/// </summary>
		/// <value>The tilt.</value>
		int Tilt { get; set; }

		/// <summary>
		/// Gets the zoom.
		/// </summary>
		/// <value>The zoom.</value>
		int Zoom { get; set; }
	}
}
