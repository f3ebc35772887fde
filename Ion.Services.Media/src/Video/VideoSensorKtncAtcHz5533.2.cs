/*
 * Specialises VideoSensorHitachiDisc120r for another sensor by overriding the supported imaging
 * features and move options and the choice lists for sensor format, automatic exposure and focus
 * range. Every override returns null or its type's default, and the static constructor is empty.
 */
using Ion.Framework;
using Ion.Interfaces;
using Ion.CommonLib;
using Ion.Tracing;
using Ion.Tracing.Extended;
using Ion.Services.Media.Video;

using Ion.Services.Media.Data;
using Ion.Services.Media.Common;
using Ion.Services.Media.Services;
using Ion.OperatingSystemServices;
using Ion.OperatingSystemServices.Configuration;
using Ion.CommonStructs;

namespace Ion.Services.Media.Video
{
	public class VideoSensorKtncAtcHz5533 : VideoSensorHitachiDisc120r
    {
		/// <summary>
		/// Overriding replaces the base getter even for callers that hold the object as
		/// VideoSensorHitachiDisc120r.
		/// </summary>
		public override ImagingFeatures SupportedImagingFeatures
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return default(ImagingFeatures); }
		}

		public override ImagingMoveOptions SupportedImagingMoveOptions
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return default(ImagingMoveOptions); }
		}

		/// <summary>
		/// Returns null in place of the base sensor format choices.
		/// </summary>
		public override string SensorFormatPossibleValues
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return null; }
		}

		public override string AutomaticExposurePossibleValues
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return null; }
		}

		/// <summary>
		/// Overridden with a getter only; it returns null.
		/// </summary>
		public override string FocusRange
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return null; }
		}

		/// <summary>
		/// Initalise.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static VideoSensorKtncAtcHz5533()
		{
		}

	}
}
