using System;

namespace Ion.Framework.Core
{
	/// <summary>
	/// Auto low light manager.
	/// </summary>
	public interface IAutoLowLightManager : IEventSubscribers, IDisposable
	{
		/// <summary>
		/// When AutoLowLight has been Changed
		/// </summary>
		event AutoLowLightChanged AutoLowLightChanged;

		/// <summary>
		/// Update Cameras and state of manager
		/// </summary>
		/// <param name="start">If set to <c>true</c> start.</param>
		void UpdateStatus (bool start);

		/// <summary>
		/// Determines whether this instance is start.
		/// </summary>
		/// <returns><c>true</c> if this instance is start; otherwise, <c>false</c>.</returns>
		bool IsStart();

		/// <summary>
		/// Gets the target frame rate.
		/// </summary>
		uint TargetFrameRate { get; }

		/// <summary>
		/// Gets the ambient light percentage.
		/// </summary>
		uint AmbientLightPercentage { get; }

		/// <summary>
		/// Gets or sets a value indicating whether this instance is force 25fps or not.
		/// </summary>
		/// <value><c>true</c> if force25fps; otherwise, <c>false</c>.</value>
		bool Force25Fps { get; set; }
	}
}
