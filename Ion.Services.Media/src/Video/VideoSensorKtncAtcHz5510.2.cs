/*
 * Adapts VideoSensorSonyFcbEv7100 to another sensor model: it overrides the choice lists for white
 * balance, wide dynamic range, defog and gain limit, reports a temperature reading, and replaces
 * both configuration transfer methods. The choice-list getters return null, and both transfer
 * methods have empty bodies that do not call the base versions.
 */
using System;
using System.Collections.Generic;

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
	public class VideoSensorKtncAtcHz5510 : VideoSensorSonyFcbEv7100
	{
		public override string WhiteBalancePossibleValues
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return null; }
		}

		public override string WideDynamicRangePossibleValues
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
		/// Protected, so only this class and its subclasses, including VideoSensorKtncAtcHz5512w,
		/// read it; always true here.
		/// </summary>
		protected override bool HasTemperature
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return true; }
		}

		/// <summary>
		/// Does not call base.SetConfigToDestination, so nothing in propNameList reaches the
		/// VideoSensorSonyFcbEv7100 handling.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void SetConfigToDestination(PropertyNameList propNameList)
		{
		}

		/// <summary>
		/// valuesList stays exactly as the caller passed it, since the body neither assigns nor
		/// fills it.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void GetConfigFromDestination(ref Dictionary<MediaProviderRpcSensorConfig, System.Object> valuesList)
		{
		}

	}
}
