/*
 * Exposes a camera sensor's settings (Mirror, ShutterSpeed, AutomaticExposure, two digital zoom
 * levels, Defog, WhiteBalance, WbRGain, WbBGain, Brightness, Sharpness, Saturation, LensType and
 * AgcLimit) as component properties through the Property attribute. Each string setting names a
 * companion choice-list property through PossibleValues, while each integer setting carries
 * MinValue and MaxValue bounds instead. The getters return null, zero or their type's default, and
 * the setters and the configuration, reset and white-balance methods have empty bodies. The static
 * constructor fills two shutter-speed tables whose lowest keys carry Ntsc or Pal suffixes, and
 * GetShutterSpeedDic picks one of them by format name.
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
using System.Security.Cryptography;

namespace Ion.Services.Media.Video
{
	public partial class VideoSensorHitachiRd550r : VideoSensorCommon
	{
		/// <summary>
		/// Overrides the base getter, so code that holds this object as a VideoSensorCommon also
		/// gets default(ImagingFeatures) from it.
		/// </summary>
		public override ImagingFeatures SupportedImagingFeatures
		{
			// NoInlining stops the JIT from folding this accessor into its callers, so it always
			// runs as its own call; each accessor and method in these files carries the same
			// attribute.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return default(ImagingFeatures); }
		}

		public override ImagingMoveOptions SupportedImagingMoveOptions
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return default(ImagingMoveOptions); }
		}

		/// <summary>
		/// Returns null for the sensor format choice list, whatever format the sensor is in.
		/// </summary>
		public override string SensorFormatPossibleValues
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return null; }
		}

		/// <summary>
		/// Published as #.mirror under the media HTTP service and VideoInputManagerService,
		/// readable and writable at Observer access. PossibleValues holds the name MirrorValues as
		/// a plain string, so renaming that property means editing this string as well.
		/// </summary>
		[Property(ComponentAttributeName = "#.mirror",
			PossibleValues = "MirrorValues",
			IsPossibleValuesDynamic = true,
			ReadAccess = Access.Observer,
			WriteAccess = Access.Observer,
			HttpServiceName = "media",
			ServiceName = "VideoInputManagerService",
			IsCodeDefined = true
			)]
		public string Mirror
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return null; }
			// Discards the value, so a read after a write still returns null.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { }
		}

		/// <summary>
		/// Choice list named by the Mirror attribute; it carries no attribute of its own and
		/// returns null.
		/// </summary>
		public string MirrorValues
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return null; }
		}

		/// <summary>
		/// Overrides the base ShutterSpeed and declares the attribute again on the override,
		/// pointing PossibleValues at ShutterSpeedPossibleValues, which this class also overrides.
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
		/// Returns null; it does not read the shutter-speed tables built in the static constructor.
		/// </summary>
		public override string ShutterSpeedPossibleValues
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return null; }
		}

		/// <summary>
		/// Typed as ExposureMode rather than a string, yet it still names a string choice list,
		/// AutomaticExposurePossibleValues.
		/// </summary>
		[Property(ComponentAttributeName = "#.automaticexposure",
				   PossibleValues = "AutomaticExposurePossibleValues",
				   IsPossibleValuesDynamic = true,
				   ReadAccess = Access.Observer,
				   WriteAccess = Access.Observer,
				   HttpServiceName = "media",
				   ServiceName = "VideoInputManagerService",
				   IsCodeDefined = true
			   )]
		public override ExposureMode AutomaticExposure
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return default(ExposureMode); }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { }
		}

		/// <summary>
		/// Virtual, so a subclass can supply its own exposure choices; here it returns null.
		/// </summary>
		public virtual string AutomaticExposurePossibleValues
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return null; }
		}

		/// <summary>
		/// Published as #.initialdigitalzoomlevel although the property is BootDigitalZoomLevel, so
		/// a search by either name does not find the other. Values are bounded from 0 to 100.
		/// </summary>
		[Property(ComponentAttributeName = "#.initialdigitalzoomlevel",
				   MinValue = 0,
				   MaxValue = 100,
				   ReadAccess = Access.Observer,
				   WriteAccess = Access.Observer,
				   HttpServiceName = "media",
				   ServiceName = "VideoInputManagerService",
				   IsCodeDefined = true
			   )]
		public virtual int BootDigitalZoomLevel
		{
			// Returns 0, the lower bound of the declared range.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return 0; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { }
		}

		/// <summary>
		/// Published as #.currentdigitalzoomlevel for DigitalZoomLevel, with the same 0 to 100
		/// range as the initial zoom level.
		/// </summary>
		[Property(ComponentAttributeName = "#.currentdigitalzoomlevel",
		   MinValue = 0,
		   MaxValue = 100,
		   ReadAccess = Access.Observer,
		   WriteAccess = Access.Observer,
		   HttpServiceName = "media",
		   ServiceName = "VideoInputManagerService",
		   IsCodeDefined = true
	   )]
		public virtual int DigitalZoomLevel
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return 0; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { }
		}

		/// <summary>
		/// The companion list is DefogLevelPossibleValues, not DefogPossibleValues, so the
		/// PossibleValues string must match that exact name.
		/// </summary>
		[Property(ComponentAttributeName = "#.defog",
				   PossibleValues = "DefogLevelPossibleValues",
				   IsPossibleValuesDynamic = true,
				   ReadAccess = Access.Observer,
				   WriteAccess = Access.Observer,
				   HttpServiceName = "media",
				   ServiceName = "VideoInputManagerService",
				   IsCodeDefined = true
			   )]
		public virtual string Defog
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return null; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { }
		}

		public virtual string DefogLevelPossibleValues
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return null; }
		}

		/// <summary>
		/// Published as #.whitebalance with choices named by WhiteBalancePossibleValues;
		/// TriggerWhiteBalance is a separate method and does not read this property.
		/// </summary>
		[Property(ComponentAttributeName = "#.whitebalance",
				   PossibleValues = "WhiteBalancePossibleValues",
				   IsPossibleValuesDynamic = true,
				   ReadAccess = Access.Observer,
				   WriteAccess = Access.Observer,
				   HttpServiceName = "media",
				   ServiceName = "VideoInputManagerService",
				   IsCodeDefined = true
			   )]
		public virtual string WhiteBalance
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return null; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { }
		}

		public virtual string WhiteBalancePossibleValues
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return null; }
		}

		/// <summary>
		/// WbRGain and WbBGain share the range 0 to 20, the same as Brightness, Sharpness and
		/// Saturation.
		/// </summary>
		[Property(ComponentAttributeName = "#.wbrgain",
				   MinValue = 0,
				   MaxValue = 20,
				   ReadAccess = Access.Observer,
				   WriteAccess = Access.Observer,
				   HttpServiceName = "media",
				   ServiceName = "VideoInputManagerService",
				   IsCodeDefined = true
			   )]
		public virtual int WbRGain
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return 0; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { }
		}

		[Property(ComponentAttributeName = "#.wbbgain",
				   MinValue = 0,
				   MaxValue = 20,
				   ReadAccess = Access.Observer,
				   WriteAccess = Access.Observer,
				   HttpServiceName = "media",
				   ServiceName = "VideoInputManagerService",
				   IsCodeDefined = true
			   )]
		public virtual int WbBGain
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return 0; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { }
		}

		/// <summary>
		/// Brightness, Sharpness and Saturation are each bounded from 0 to 20, and each getter
		/// returns 0, which lies inside that range.
		/// </summary>
		[Property(ComponentAttributeName = "#.brightness",
				   MinValue = 0,
				   MaxValue = 20,
				   ReadAccess = Access.Observer,
				   WriteAccess = Access.Observer,
				   HttpServiceName = "media",
				   ServiceName = "VideoInputManagerService",
				   IsCodeDefined = true
			   )]
		public virtual int Brightness
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return 0; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { }
		}

		[Property(ComponentAttributeName = "#.sharpness",
				   MinValue = 0,
				   MaxValue = 20,
				   ReadAccess = Access.Observer,
				   WriteAccess = Access.Observer,
				   HttpServiceName = "media",
				   ServiceName = "VideoInputManagerService",
				   IsCodeDefined = true
			   )]
		public virtual int Sharpness
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return 0; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { }
		}

		[Property(ComponentAttributeName = "#.saturation",
				   MinValue = 0,
				   MaxValue = 20,
				   ReadAccess = Access.Observer,
				   WriteAccess = Access.Observer,
				   HttpServiceName = "media",
				   ServiceName = "VideoInputManagerService",
				   IsCodeDefined = true
			   )]
		public virtual int Saturation
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return 0; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { }
		}

		/// <summary>
		/// A string choice whose list comes, by name, from LensTypePossibleValues.
		/// </summary>
		[Property(ComponentAttributeName = "#.lenstype",
				   PossibleValues = "LensTypePossibleValues",
				   IsPossibleValuesDynamic = true,
				   ReadAccess = Access.Observer,
				   WriteAccess = Access.Observer,
				   HttpServiceName = "media",
				   ServiceName = "VideoInputManagerService",
				   IsCodeDefined = true
			   )]
		public virtual string LensType
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return null; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { }
		}

		public virtual string LensTypePossibleValues
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return null; }
		}

		/// <summary>
		/// AgcLimit is bounded from 0 to 18, narrower than the 0 to 20 range of the gain and
		/// picture settings above.
		/// </summary>
		[Property(ComponentAttributeName = "#.agclimit",
			   MinValue = 0,
			   MaxValue = 18,
			   ReadAccess = Access.Observer,
			   WriteAccess = Access.Observer,
			   HttpServiceName = "media",
			   ServiceName = "VideoInputManagerService",
			   IsCodeDefined = true
		   )]
		public virtual int AgcLimit
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return 0; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { }
		}


		/// <summary>
		/// Static, so it needs no sensor instance; the body is empty and leaves vsConfiguration as
		/// it was.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void UpdateDefaultConfiguration(VideoSensorConfiguration vsConfiguration)
		{
		}

		/// <summary>
		/// valuesList is passed by ref, but the empty body neither replaces the caller's dictionary
		/// nor adds entries to it.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void GetConfigFromDestination(ref Dictionary<MediaProviderRpcSensorConfig, System.Object> valuesList)
		{
		}



		/// <summary>
		/// The body is empty and does not call base.SetConfigToDestination, so no property in
		/// propNameList is applied.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void SetConfigToDestination(PropertyNameList propNameList)
		{
		}

		/// <summary>
		/// Reset and TriggerWhiteBalance below both override with empty bodies and neither calls
		/// its base version.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void Reset()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void TriggerWhiteBalance()
		{
		}

		/// <summary>
		/// Chooses the shutter-speed table by video format: GetShutterSpeedDic("NTSC") returns
		/// s_ShutterSpeedLutN, while "PAL", "ntsc" or null all return s_ShutterSpeedLutP.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private Dictionary<string, int> GetShutterSpeedDic(string Format)
		{
			// String == compares ordinally and case-sensitively, and a null Format compares
			// unequal without throwing.
			if ("NTSC" == Format)
			{
				// Returns the shared static dictionary itself, so a caller that changes it changes
				// it for every instance.
				return s_ShutterSpeedLutN;
			}
			else
			{
				return s_ShutterSpeedLutP;
			}
		}





		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void GetSensorValue()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void UpdateSensorValues()
		{
		}

		/// <summary>
		/// Cmds is passed by ref, yet the empty body leaves both the reference and its contents
		/// unchanged whatever Command and Speed are; ProcessFocus below has the same shape.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ProcessZoom(PtzZoomCommand Command, int Speed, ref Dictionary<string, System.Object> Cmds)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ProcessFocus(PtzFocusCommand Command, int Speed, ref Dictionary<string, System.Object> Cmds)
		{
		}

		/// <summary>
		/// Runs once, before the first instance is created or any static member is used, so both
		/// tables and the command list exist before GetShutterSpeedDic can be called.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static VideoSensorHitachiRd550r()
		{
		    // Thirteen entries: the keys ShutterSpeed3 to ShutterSpeed12 map to the number in
		    // their name, and the three lowest values, 2, 1 and 0, use Ntsc-suffixed keys. The
		    // collection initializer calls Add, which throws ArgumentException on a repeated key,
		    // so each new entry needs a distinct name.
		    s_ShutterSpeedLutN = new global::System.Collections.Generic.Dictionary<string, int>()
		    {
		        { "ShutterSpeed12", 12 },
		        { "ShutterSpeed11", 11 },
		        { "ShutterSpeed10", 10 },
		        { "ShutterSpeed9", 9 },
		        { "ShutterSpeed8", 8 },
		        { "ShutterSpeed7", 7 },
		        { "ShutterSpeed6", 6 },
		        { "ShutterSpeed5", 5 },
		        { "ShutterSpeed4", 4 },
		        { "ShutterSpeed3", 3 },
		        { "ShutterSpeedNtsc2", 2 },
		        { "ShutterSpeedNtsc1", 1 },
		        { "ShutterSpeedNtsc0", 0 }
		    };
		    // Holds the same thirteen values as the NTSC table and differs only in the keys for 2,
		    // 1 and 0, which carry a Pal suffix; looking up ShutterSpeedNtsc2 in this table
		    // therefore fails, while ShutterSpeed7 yields 7 in both.
		    s_ShutterSpeedLutP = new global::System.Collections.Generic.Dictionary<string, int>()
		    {
		        { "ShutterSpeed12", 12 },
		        { "ShutterSpeed11", 11 },
		        { "ShutterSpeed10", 10 },
		        { "ShutterSpeed9", 9 },
		        { "ShutterSpeed8", 8 },
		        { "ShutterSpeed7", 7 },
		        { "ShutterSpeed6", 6 },
		        { "ShutterSpeed5", 5 },
		        { "ShutterSpeed4", 4 },
		        { "ShutterSpeed3", 3 },
		        { "ShutterSpeedPal2", 2 },
		        { "ShutterSpeedPal1", 1 },
		        { "ShutterSpeedPal0", 0 }
		    };
		    // Assigned here as an empty list, shared by every instance because the constructor is
		    // static.
		    m_SupportedPtzCommands = new System.Collections.Generic.List<PtzCommandType>();
		}
	}
}
