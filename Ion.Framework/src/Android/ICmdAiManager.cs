namespace Ion.Framework.Android
{
	/// <summary>
	/// Cmd ai manager.
	/// </summary>
	public interface ICmdAiManager
	{
		/// <summary>
		/// Starts the model.
		/// </summary>
		/// <returns><c>true</c>, if model was started, <c>false</c> otherwise.</returns>
		/// <param name="modelWidth">Model width.</param>
		/// <param name="modelHeight">Model height.</param>
		/// <param name="modelId">Model identifier.</param>
		/// <param name="modePath">Mode path.</param>
		/// <param name="dexFileName">Dex file name.</param>
		/// <param name="modelName">Model name.</param>
		/// <param name="classFilter">Class filter.</param>
		/// <param name="colorSpace">Color space.</param>
		/// <param name="confidenceLevel">Confidence level.</param>
		bool StartModel (uint modelWidth, uint modelHeight, string modelId, string modePath, string dexFileName, string modelName, string classFilter, string colorSpace, int confidenceLevel);

		/// <summary>
		/// Setups the ai encoder.
		/// </summary>
		/// <returns><c>true</c>, if ai encoder was setup, <c>false</c> otherwise.</returns>
		/// <param name="width">Width.</param>
		/// <param name="height">Height.</param>
		bool SetupAiEncoder (uint width, uint height);

		/// <summary>
		/// Starts the ai encoder.
		/// </summary>
		/// <returns><c>true</c>, if ai encoder was started, <c>false</c> otherwise.</returns>
		bool StartAiEncoder();

		/// <summary>
		/// Stops the ai encoder.
		/// </summary>
		/// <returns><c>true</c>, if ai encoder was stopped, <c>false</c> otherwise.</returns>
		bool StopAiEncoder();

		/// <summary>
		/// Binds the encoder to a camera.
		/// </summary>
		/// <returns><c>true</c>, if encoder was bound with camera, <c>false</c> otherwise.</returns>
		/// <param name="cameraId">Camera identifier.</param>
		bool BindEncoder(string cameraId);

		/// <summary>
		/// Unbinds the encoder from a camera.
		/// </summary>
		/// <returns><c>true</c>, if encoder was unbinded from the camera, <c>false</c> otherwise.</returns>
		bool UnbindEncoder();

		/// <summary>
		/// Stops the model.
		/// </summary>
		/// <returns><c>true</c>, if model was stopped, <c>false</c> otherwise.</returns>
		/// <param name="modelId">Model identifier.</param>
		bool StopModel (string modelId);

		/// <summary>
		/// Sets the confidence level.
		/// </summary>
		/// <returns><c>true</c>, if confidence level was set, <c>false</c> otherwise.</returns>
		/// <param name="confidenceLevel">Confidence level.</param>
		/// <param name="modelId">Model identifier.</param>
		bool SetConfidenceLevel (int confidenceLevel, string modelId);

		/// <summary>
		/// Sets the overlay type.
		/// </summary>
		/// <returns><c>true</c>, if overlay type was set, <c>false</c> otherwise.</returns>
		/// <param name="overlayType">Overlay type.</param>
		/// <param name="modelId">Model identifier.</param>
		bool SetOverlayType (string overlayType, string modelId);
	}
}
