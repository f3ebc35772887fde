/*
 * Specialises VideoSensorSonyFcbEv7100 for another sensor by overriding the supported imaging
 * features, the choice lists for wide dynamic range, automatic exposure, defog and gain limit, the
 * temperature flag and SetConfigToDestination. Unlike VideoSensorKtncAtcHz5510, it overrides
 * neither WhiteBalancePossibleValues nor GetConfigFromDestination, so both are inherited.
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
	public class VideoSensorKtncAtcHz7833 : VideoSensorSonyFcbEv7100
	{
		public override ImagingFeatures SupportedImagingFeatures
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return default(ImagingFeatures); }
		}

		public override string WideDynamicRangePossibleValues
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return null; }
		}
	
		/// <summary>
		/// Overrides the exposure choice list, which VideoSensorKtncAtcHz5510 leaves to the base
		/// class; returns null.
		/// </summary>
		public override string AutomaticExposurePossibleValues
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return null; }
		}

		public override string DefogPossibleValues
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return null; }
		}

		public override string GainLimitPossibleValues
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return null; }
		}

		/// <summary>
		/// Fixed to true, matching VideoSensorKtncAtcHz5510.
		/// </summary>
		protected override bool HasTemperature
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return true; }
		}

		/// <summary>
		/// Empty and without a base call, so propNameList is not applied, while reads still go
		/// through the inherited GetConfigFromDestination.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void SetConfigToDestination(PropertyNameList propNameList)
		{
		}
	}

}
