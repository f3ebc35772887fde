namespace Ion.Framework
{
	/// <summary>
	/// Ptz preset.
	/// </summary>
	public interface IPtzPreset :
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
		/// Gets the protocol.
		/// </summary>
		/// <value>The protocol.</value>
		PtzProtocol Protocol { get; }

		/// <summary>
		/// Gets the name of the preset.
		/// </summary>
		/// <value>The name of the preset.</value>
		string PresetName { get; set; }

		/// <summary>
		/// Determines whether this instance is configured.
		/// </summary>
		/// <value><c>true</c> if this instance is configured; otherwise, <c>false</c>.</value>
		bool IsConfigured { get; set; }

		/// <summary>
		/// Gets the override preset source.
		/// </summary>
		/// <value>The preset override source.</value>
		string OverridePresetSource { get; set; }

		/// <summary>
		/// Gets the preset override identifier.
		/// </summary>
		/// <value>The preset override identifier.</value>
		int OverridePresetId { get; set; }
	}
}
