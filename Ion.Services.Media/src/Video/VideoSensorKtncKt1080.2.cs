/*
 * Extends VideoSensorSonyFcbMa132 with day/night switching through IVideoSensorDayNight, offered
 * both as the string property DayNightMode with its choice list and as the enum-based
 * SetDayNightMode and GetDayNightMode methods. It also overrides the imaging features, the sensor
 * format choices, ShutterSpeed and both configuration transfer methods. The getters return null or
 * defaults and the setters and methods have empty bodies, so the string property and the enum
 * methods share no state.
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
	public class VideoSensorKtncKt1080 : VideoSensorSonyFcbMa132, IVideoSensorDayNight
	{
		public override ImagingFeatures SupportedImagingFeatures
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return default(ImagingFeatures); }
		}

		public override string SensorFormatPossibleValues
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return null; }
		}

		/// <summary>
		/// Published as #.daynightmode, with choices named by DayNightModePossibleValues; the
		/// setter discards its value.
		/// </summary>
		[Property(ComponentAttributeName = "#.daynightmode",
				   PossibleValues = "DayNightModePossibleValues",
				   IsPossibleValuesDynamic = true,
				   ReadAccess = Access.Observer,
				   WriteAccess = Access.Observer,
				   HttpServiceName = "media",
				   ServiceName = "VideoInputManagerService",
				   IsCodeDefined = true
			   )]
		public virtual string DayNightMode
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return null; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { }
		}

		public virtual string DayNightModePossibleValues
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return null; }
		}

		/// <summary>
		/// Overrides ShutterSpeed from VideoSensorSonyFcbMa132 and states the attribute again, with
		/// choices named by ShutterSpeedPossibleValues, which this class does not override.
		/// </summary>
		[Property(ComponentAttributeName = "#.shutterspeed",
		   PossibleValues = "ShutterSpeedPossibleValues",
		   IsPossibleValuesDynamic = true,
		   ReadAccess = Access.Observer,
		   WriteAccess = Access.Observer,
		   HttpServiceName = "media",
		   ServiceName = "VideoInputManagerService",
		   IsCodeDefined = true
	   )]
		public override string ShutterSpeed
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return null; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { }
		}

		/// <summary>
		/// Neither transfer method calls its base version, so the VideoSensorSonyFcbMa132 handling
		/// of propNameList and valuesList does not run for this type.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void SetConfigToDestination(PropertyNameList propNameList)
		{}


		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void GetConfigFromDestination(ref Dictionary<MediaProviderRpcSensorConfig, System.Object> valuesList)
		{}

		/// <summary>
		/// Public and non-virtual; the body ignores mode, so it has no effect on what
		/// GetDayNightMode returns.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void SetDayNightMode(VideoSensorDayNightMode mode)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public VideoSensorDayNightMode GetDayNightMode()
		{
		    // Returns the enum's zero value, whatever mode was last set.
		    return default(VideoSensorDayNightMode);
		}


		/// <summary>
		/// Accepts any name and value pair and returns true, so every pair passes this check.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool IsShutterSpeedSupported(KeyValuePair<string, int> kvp)
		{
		    return true;
		}
	}
}
