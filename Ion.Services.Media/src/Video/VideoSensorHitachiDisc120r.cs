/*
 * Connects one camera sensor to the media service. Attributed properties validate administrator
 * input and store it in the shared sensor base object `m_base`. Pan/tilt/zoom, focus and iris
 * requests become string-keyed command dictionaries, which are sent through
 * `m_base.SendCommandsToDestination`. After a movement ends, the volatile zoom, focus and exposure
 * values are read back from the device. Shutter speed and exposure are held in `m_base` as integer
 * codes and shown to users as strings through two lookup tables. Presets and home live in a preset
 * collection and are replayed as command batches. `GotoPreset` does this on a pool thread that
 * keeps only the most recent pending request.
 */
using Ion.Services.Core.Common;
using System;
using System.Collections.Generic;
using System.Text;

using Ion.Framework;
using Ion.Services.Media.Common;
using Ion.Services.Media.Data;
using Ion.Framework.Database;
using Ion.Framework.Logging;
using Ion.Framework.Helpers;

namespace Ion.Services.Media.Video
{
	/// <summary>
	/// Every setting lives in `m_base`, so this class holds no copy of any sensor value. The only
	/// state it owns is the preset collection and the fields that coordinate the preset thread.
	/// </summary>
	public class VideoSensorHitachiDisc120r : VideoSensorCommon
	{
		#region Protected Variables

		/// <summary>
		/// Preset store for this sensor, built from the sensor Id. Home is kept in it as the preset
		/// numbered `int.MaxValue`.
		/// </summary>
		protected VideoSensorPresetsHitachi m_Presets;

		/// <summary>
		/// Maps each shutter label to the code held in `m_base.ShutterSpeed`. The codes are not in
		/// label order: "1/50" maps to 18, which falls between 7 ("1/60") and 6 ("1/30"). The
		/// getter therefore finds a label by scanning the whole table rather than by indexing.
		/// </summary>
		protected static readonly Dictionary<string, int> s_ShutterSpeedLut
			= new Dictionary<string, int>
			{
				{ "1/10000", 16 },
				{ "1/4000", 15 },
				{ "1/2000", 14 },
				{ "1/1000", 13 },
				{ "1/500", 12 },
				{ "1/250", 11 },
				{ "1/180", 10 },
				{ "1/120", 9 },
				{ "1/100", 8 },
				{ "1/60", 7 },
				{ "1/50", 18 },
				{ "1/30", 6 },
				{ "1/15", 5 },
				{ "1/8", 4 },
				{ "1/4", 3 }
			};

		/// <summary>
		/// Maps each aperture label to the code held in `m_base.Exposure`. The codes run from 1 for
		/// "F1.4" to 10 for "F32".
		/// </summary>
		protected static readonly Dictionary<string, int> s_ExposureLut
			= new Dictionary<string, int>
			{
				{ "F1.4", 1 },
				{ "F2.0", 2 },
				{ "F2.8", 3 },
				{ "F4.0", 4 },
				{ "F5.6", 5 },
				{ "F8.0", 6 },
				{ "F11", 7 },
				{ "F16", 8 },
				{ "F22", 9 },
				{ "F32", 10 }
			};

		/// <summary>
		/// Shared by all instances and handed to the base constructor as a read-only wrapper, so
		/// callers cannot add commands to the list.
		/// </summary>
		protected static readonly List<PtzCommandType> m_SupportedPtzCommands
			= new List<PtzCommandType>{
				PtzCommandType.ZOOM_TELE,
				PtzCommandType.ZOOM_WIDE,
				PtzCommandType.ZOOM_POSITION,
				PtzCommandType.FOCUS_FAR,
				PtzCommandType.FOCUS_NEAR,
				PtzCommandType.FOCUS_POSITION,
				PtzCommandType.FOCUS_IMMEDIATE,
				PtzCommandType.IRIS_OPEN,
				PtzCommandType.IRIS_CLOSE,
				PtzCommandType.IRIS_POSITION,
				PtzCommandType.GOTO_HOME,
				PtzCommandType.MOVE,
				PtzCommandType.GOTO_PRESET,
				PtzCommandType.SET_PRESET
			};

		#endregion Protected Variables
		
		/// <summary>
		/// `Id` comes from the base class, so the preset store can only be built after the base
		/// constructor has run.
		/// </summary>
		public VideoSensorHitachiDisc120r( VideoSensorBase videoSensorBase )
			: base( videoSensorBase, m_SupportedPtzCommands.AsReadOnly() )
		{
			m_Presets = new VideoSensorPresetsHitachi( Id );

			// When sensor control is disabled, no property is registered. The two capability
			// properties below also report None in that case, so the sensor exposes no imaging
			// settings at all.
			if ( !m_base.NoSensorControl )
			{
				AddPropertyRegInfo( "Mirror" );
				AddPropertyRegInfo( "BootZoomLevel" );
				AddPropertyRegInfo( "ZoomLevel" );
				AddPropertyRegInfo( "BootFocusLevel" );
				AddPropertyRegInfo( "FocusLevel" );
				AddPropertyRegInfo( "ShutterSpeed" );
				AddPropertyRegInfo( "Exposure" );
				AddPropertyRegInfo( "ICR" );
				AddPropertyRegInfo( "AutoICRThresholdLevel" );
				AddPropertyRegInfo( "AutoFocus" );
				AddPropertyRegInfo( "WhiteBalance" );
				AddPropertyRegInfo( "AutomaticExposure" );
				AddPropertyRegInfo( "UseTransparentSerialPort" );
				AddPropertyRegInfo( "TransparentSerialPortInstance" );
				AddPropertyRegInfo( "DigitalZoomEnable" );
				AddPropertyRegInfo( "BootDigitalZoomLevel" );
				AddPropertyRegInfo( "DigitalZoomLevel" );
				AddPropertyRegInfo( "Defog" );
			}
		}

		public override ImagingFeatures SupportedImagingFeatures
		{
			get
			{
				if ( !m_base.NoSensorControl )
				{
					return (ImagingFeatures.DigitalZoomEnable
							| ImagingFeatures.Defog
							| ImagingFeatures.Mirror
							| ImagingFeatures.Iris
							| ImagingFeatures.Exposure
							| ImagingFeatures.AutoFocus
							| ImagingFeatures.SensorFormat
							| ImagingFeatures.WhiteBalance
							| ImagingFeatures.ICR
							| ImagingFeatures.ICRThresholdLevel
							| ImagingFeatures.BootZoomLevel
							| ImagingFeatures.BootFocusLevel);
				}

				return ImagingFeatures.None;
			}
		}

		public override ImagingMoveOptions SupportedImagingMoveOptions
		{
			get
			{
				if ( !m_base.NoSensorControl )
				{
					return (ImagingMoveOptions.Absolute
							| ImagingMoveOptions.FocusMove
							| ImagingMoveOptions.TriggerFocus
							| ImagingMoveOptions.Preset
							| ImagingMoveOptions.Home
							| ImagingMoveOptions.RelativeReference
							| ImagingMoveOptions.ContinuousZoom
							| ImagingMoveOptions.ContinuousFocus
							| ImagingMoveOptions.ContinuousIris);
				}

				return ImagingMoveOptions.None;
			}
		}

		/// <summary>
		/// Fixed list; the default "720p30" set in `UpdateDefaultConfiguration` is its first entry.
		/// </summary>
		public override string SensorFormatPossibleValues
		{
			get
			{
				return "720p30,720p25";
			}
		}

		[PropertyAttribute(
		   ComponentAttributeName = "#.mirror",
		   PossibleValues = "MirrorValues",
		   IsPossibleValuesDynamic = true,
		   ReadAccess = IonRole.Administrator,
		   WriteAccess = IonRole.Administrator,
		   HttpServiceName = "media",
		   ServiceName = "VideoInputManagerService"
		   )]
		public string Mirror
		{
			get
			{
				return m_base.Mirror;
			}
			set
			{
				// The value is lower-cased before validation, so "Vertical" is accepted as
				// "vertical". A null value throws here, before validation runs.
				string v = value.ToLower();
				// Validation is keyed by the component name plus the suffix of this property's
				// attribute. The same pattern is used by every validated setter below.
				AttributeValidation.Validate( this, ComponentName + ".mirror", v );
				m_base.Mirror = v;
			}
		}

		public string MirrorValues
		{
			get
			{
				return "none,vertical,horizontal,both";
			}
		}


		#region Zoom Properties

		[PropertyAttribute(
		   ComponentAttributeName = "#.initialzoomlevel",
		   MinValue = 0, MaxValue = 100,
		   ReadAccess = IonRole.Administrator,
		   WriteAccess = IonRole.Administrator,
		   HttpServiceName = "media",
		   ServiceName = "VideoInputManagerService"
		   )]
		public virtual int BootZoomLevel
		{
			get
			{
				return m_base.BootZoomLevel;
			}
			set
			{
				AttributeValidation.Validate( this, ComponentName + ".initialzoomlevel", value );
				m_base.BootZoomLevel = value;
			}
		}

		[PropertyAttribute(
		   ComponentAttributeName = "#.currentzoomlevel",
		   MinValue = 0, MaxValue = 100,
		   ReadAccess = IonRole.Administrator,
		   WriteAccess = IonRole.Administrator,
		   HttpServiceName = "media",
		   ServiceName = "VideoInputManagerService"
		   )]
		public override int ZoomLevel
		{
			get
			{
				// `GetSensorValue` runs before the cached base value is read. Focus, shutter
				// speed, exposure and digital zoom getters do the same; these are the values
				// `UpdateSensorValues` writes back into `m_base`.
				GetSensorValue();
				return m_base.ZoomLevel;
			}
			set
			{
				AttributeValidation.Validate( this, ComponentName + ".currentzoomlevel", value );
				m_base.ZoomLevel = value;
			}
		}

		#endregion Zoom Properties

		#region Focus Properties

		/// <summary>
		/// Shared as the possible-values text for both the boot focus level and the current focus
		/// level.
		/// </summary>
		public virtual string FocusRange
		{
			get
			{
				return "0 - 100";
			}
		}

		[PropertyAttribute(
		   ComponentAttributeName = "#.initialfocuslevel",
		   PossibleValues = "FocusRange",
		   IsPossibleValuesDynamic = true,
		   ReadAccess = IonRole.Administrator,
		   WriteAccess = IonRole.Administrator,
		   HttpServiceName = "media",
		   ServiceName = "VideoInputManagerService"
		   )]
		public virtual int BootFocusLevel
		{
			get
			{
				return m_base.BootFocusLevel;
			}
			set
			{
				AttributeValidation.Validate( this, ComponentName + ".initialfocuslevel", value );
				m_base.BootFocusLevel = value;
			}
		}

		[PropertyAttribute(
		   ComponentAttributeName = "#.currentfocuslevel",
		   PossibleValues = "FocusRange",
		   IsPossibleValuesDynamic = true,
		   ReadAccess = IonRole.Administrator,
		   WriteAccess = IonRole.Administrator,
		   HttpServiceName = "media",
		   ServiceName = "VideoInputManagerService"
		   )]
		public virtual int FocusLevel
		{
			get
			{
				GetSensorValue();
				return m_base.FocusLevel;
			}
			set
			{
				AttributeValidation.Validate( this, ComponentName + ".currentfocuslevel", value );
				m_base.FocusLevel = value;
			}
		}

		#endregion Focus Properties
		
		#region Exposure Properties

		[PropertyAttribute(
		   ComponentAttributeName = "#.shutterspeed",
		   PossibleValues = "ShutterSpeedPossibleValues",
		   IsPossibleValuesDynamic = true,
		   ReadAccess = IonRole.Administrator,
		   WriteAccess = IonRole.Administrator,
		   HttpServiceName = "media",
		   ServiceName = "VideoInputManagerService"
		   )]
		public override string ShutterSpeed
		{
			get
			{
				GetSensorValue();
				// `m_base` holds a code, not a label. Example: code 18 is matched to "1/50" by the
				// scan below.
				int id = m_base.ShutterSpeed;
				string res = string.Empty;
				foreach ( string key in s_ShutterSpeedLut.Keys )
				{
					if ( s_ShutterSpeedLut[key] == id )
					{
						// The scan does not stop at a match, so if two labels ever shared a code,
						// the last one enumerated would win. A code missing from the table yields
						// an empty string.
						res = key;
					}
				}

				return res;
			}
			set
			{
				// Only exact table keys are accepted; the lookup is case-sensitive. Example:
				// "1/50" stores 18, while "1/50s" throws `InvalidRangeException`.
				if ( !s_ShutterSpeedLut.ContainsKey( value ) )
					throw new InvalidRangeException();

				m_base.ShutterSpeed = s_ShutterSpeedLut[value];
			}
		}

		public override string ShutterSpeedPossibleValues
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				foreach( string key in s_ShutterSpeedLut.Keys )
				{
					// A comma is added only before the second and later labels, so the result has
					// no leading or trailing separator.
					if ( sb.Length != 0 )
					{
						sb.Append( ',' );
					}
					sb.Append( key );
				}

				return sb.ToString();
			}
		}

		[PropertyAttribute(
			ComponentAttributeName = "#.exposure",
			PossibleValues = "ExposurePossibleValues",
			IsPossibleValuesDynamic = true,
			ReadAccess = IonRole.Administrator,
			WriteAccess = IonRole.Administrator,
			HttpServiceName = "media",
			ServiceName = "VideoInputManagerService"
			)]
		public virtual string Exposure
		{
			get
			{
				GetSensorValue();
				// Same reverse lookup as shutter speed. Example: code 6 returns "F8.0", and an
				// unknown code returns an empty string.
				int id = m_base.Exposure;
				string res = string.Empty;

				foreach ( string key in s_ExposureLut.Keys )
				{
					if ( s_ExposureLut[key] == id )
					{
						res = key;
					}
				}

				return res;
			}
			set
			{
				// Accepts only the exact labels from the exposure table. Example: "F8.0" stores 6,
				// while "f8" throws `InvalidRangeException`.
				if ( !s_ExposureLut.ContainsKey( value ) )
					throw new InvalidRangeException();

				m_base.Exposure = s_ExposureLut[value];
			}
		}

		public virtual string ExposurePossibleValues
		{
			get
			{
                StringBuilder sb = new StringBuilder();
				foreach( string key in s_ExposureLut.Keys )
				{
					if ( sb.Length != 0 )
					{
						sb.Append( ',' );
					}
					sb.Append( key );
				}

				return sb.ToString();
			}
		}

		#endregion Exposure Properties


		[PropertyAttribute(
			ComponentAttributeName = "#.icr",
			ReadAccess = IonRole.Administrator,
			WriteAccess = IonRole.Administrator,
			HttpServiceName = "media",
			ServiceName = "VideoInputManagerService"
			)]
		public override bool ICR
		{
			get
			{
				return m_base.ICR;
			}
			set
			{
				// Unlike most setters in this class, this one performs no validation.
				m_base.ICR = value;
			}
		}

		[PropertyAttribute(
		   ComponentAttributeName = "#.autoicrthreshold",
		   MinValue = -24,
		   MaxValue = 24,
		   ReadAccess = IonRole.Administrator,
		   WriteAccess = IonRole.Administrator,
		   HttpServiceName = "media",
		   ServiceName = "VideoInputManagerService"
		   )]
		public override int AutoICRThresholdLevel
		{
			get
			{
				return m_base.AutoICRThresholdLevel;
			}
			set
			{
				AttributeValidation.Validate( this, ComponentName + ".autoicrthreshold", value );
				// The attribute limits the threshold to the range -24 to 24.
				m_base.AutoICRThresholdLevel = value;
			}
		}

		[PropertyAttribute(
		   ComponentAttributeName = "#.autofocus",
		   ReadAccess = IonRole.Administrator,
		   WriteAccess = IonRole.Administrator,
		   HttpServiceName = "media",
		   ServiceName = "VideoInputManagerService"
		   )]
		public virtual bool AutoFocus
		{
			get
			{
				return m_base.AutoFocus;
			}
			set
			{
				m_base.AutoFocus = value;
			}
		}

		[PropertyAttribute(
		   ComponentAttributeName = "#.whitebalance",
		   PossibleValues = "WhiteBalancePossibleValues",
		   IsPossibleValuesDynamic = true,
		   ReadAccess = IonRole.Administrator,
		   WriteAccess = IonRole.Administrator,
		   HttpServiceName = "media",
		   ServiceName = "VideoInputManagerService"
		   )]
		public virtual string WhiteBalance
		{
			get
			{
				return m_base.WhiteBalance;
			}
			set
			{
				AttributeValidation.Validate( this, ComponentName + ".whitebalance", value );
				m_base.WhiteBalance = value;
			}
		}

		public virtual string WhiteBalancePossibleValues
		{
			get
			{
				return "auto,sodiumlamp,mercurylamp";
			}
		}

		[PropertyAttribute(
			ComponentAttributeName = "#.automaticexposure",
			PossibleValues = "AutomaticExposurePossibleValues",
			IsPossibleValuesDynamic = true,
			ReadAccess = IonRole.Administrator,
			WriteAccess = IonRole.Administrator,
			HttpServiceName = "media",
			ServiceName = "VideoInputManagerService"
			)]
		public override ExposureMode AutomaticExposure
		{
			get
			{
				return m_base.AutomaticExposure;
			}
			set
			{
				m_base.AutomaticExposure = value;
			}
		}

		public virtual string AutomaticExposurePossibleValues
		{
			get
			{
				// Builds the list from the names of nine `ExposureMode` values, so renaming any of
				// those enum members changes the accepted text.
				return string.Format( "{0},{1},{2},{3},{4},{5},{6},{7},{8}",
					ExposureMode.auto,
					ExposureMode.autoplus,
					ExposureMode.AUTO_T,
					ExposureMode.AUTO_T_MIN,
					ExposureMode.USER_GAIN,
					ExposureMode.USER_GAIN_MIN,
					ExposureMode.SHUTTER_MIN,
					ExposureMode.shutter,
					ExposureMode.APERTURE );
			}
		}
		
		[PropertyAttribute(
		   ComponentAttributeName = "#.usetransparentserialport",
		   ReadAccess = IonRole.Administrator,
		   WriteAccess = IonRole.Administrator,
		   HttpServiceName = "media",
		   ServiceName = "VideoInputManagerService",
		   ExportOrder = 10
		   )]
		public virtual bool UseTransparentSerialPort
		{
			get
			{
				return m_base.UseTransparentSerialPort;
			}
			set
			{
				m_base.UseTransparentSerialPort = value;
			}
		}
		
		[PropertyAttribute(
		   ComponentAttributeName = "#.transparentserialportinstance",
		   ReadAccess = IonRole.Administrator,
		   WriteAccess = IonRole.Administrator,
		   HttpServiceName = "media",
		   ServiceName = "VideoInputManagerService"
		   )]
		public virtual string TransparentSerialPortInstance
		{
			// Getter only: the value can be read here but has no setter in this class.
			get
			{
				return m_base.TransparentSerialPortInstance;
			}
		}

		#region Digital Zoom

		[PropertyAttribute(
			ComponentAttributeName = "#.digitalzoomenable",
			ReadAccess = IonRole.Administrator,
			WriteAccess = IonRole.Administrator,
			HttpServiceName = "media",
			ServiceName = "VideoInputManagerService"
			)]
		public override bool DigitalZoomEnable
		{
			get
			{
				return m_base.DigitalZoomEnable;
			}
			set
			{
				// The level is cleared through the validated `DigitalZoomLevel` property before
				// the flag is turned off. This keeps the stored level at zero whenever digital
				// zoom is disabled.
				if ( !value )
				{
					DigitalZoomLevel = 0;
				}

				m_base.DigitalZoomEnable = value;

				if ( !value )
				{
					// Asks the device for the precise zoom status. A null dictionary value marks
					// an entry to be filled in, as in `GetConfigFromDestination`.
					Dictionary<MediaProviderRpcSensorConfig, object> pnl
						= new Dictionary<MediaProviderRpcSensorConfig, object>();
					pnl[MediaProviderRpcSensorConfig.PRECISE_ZOOM] = null;
					m_base.GetStatusFromDestination( pnl );
				}
			}
		}

		[PropertyAttribute(
		   ComponentAttributeName = "#.initialdigitalzoomlevel",
		   MinValue = 0, MaxValue = 100,
		   ReadAccess = IonRole.Administrator,
		   WriteAccess = IonRole.Administrator,
		   HttpServiceName = "media",
		   ServiceName = "VideoInputManagerService"
		   )]
		public virtual int BootDigitalZoomLevel
		{
			get
			{
				return m_base.BootDigitalZoomLevel;
			}
			set
			{
				AttributeValidation.Validate( this, ComponentName + ".initialdigitalzoomlevel", value );
				m_base.BootDigitalZoomLevel = value;
			}
		}

		
		[PropertyAttribute(
		   ComponentAttributeName = "#.currentdigitalzoomlevel",
		   MinValue = 0, MaxValue = 100,
		   ReadAccess = IonRole.Administrator,
		   WriteAccess = IonRole.Administrator,
		   HttpServiceName = "media",
		   ServiceName = "VideoInputManagerService"
		   )]
		public virtual int DigitalZoomLevel
		{
			get
			{
				GetSensorValue();
				return m_base.DigitalZoomLevel;
			}
			set
			{
				AttributeValidation.Validate( this, ComponentName + ".currentdigitalzoomlevel", value );
				m_base.DigitalZoomLevel = value;
			}
		}

		#endregion Digital Zoom

		#region Defog

		[PropertyAttribute(
			ComponentAttributeName = "#.defog",
			PossibleValues = "DefogLevelPossibleValues",
			IsPossibleValuesDynamic = true,
			ReadAccess = IonRole.Administrator,
			WriteAccess = IonRole.Administrator,
			HttpServiceName = "media",
			ServiceName = "VideoInputManagerService"
			)]
		public virtual string Defog
		{
			get
			{
				return m_base.Defog;
			}
			set
			{
				AttributeValidation.Validate( this, ComponentName + ".defog", value );
				m_base.Defog = value;
			}
		}

		public virtual string DefogLevelPossibleValues
		{
			get
			{
				return "off,level1,level2,level3";
			}
		}

		#endregion Defog

		/// <summary>
		/// Writes the factory defaults. Shutter speed and exposure are stored as codes, not labels:
		/// 12 is "1/500" and 6 is "F8.0" in the tables above.
		/// </summary>
		public static void UpdateDefaultConfiguration(VideoSensorConfiguration vsConfiguration)
		{
			vsConfiguration["Mirror"] = "none";
			vsConfiguration["SensorFormat"] = "720p30";
			vsConfiguration["ZoomLevel"] = 0;
			vsConfiguration["ICR"] = false;
			vsConfiguration["AutoICRThresholdLevel"] = 0;
			vsConfiguration["AutoFocus"] = true;
			vsConfiguration["WhiteBalance"] = "auto";
			vsConfiguration["AutomaticExposure"] = "autoplusir2";
			vsConfiguration["FocusLevel"] = 0;
			vsConfiguration["ShutterSpeed"] = 12;
			vsConfiguration["DigitalZoomEnable"] = false;
			vsConfiguration["DigitalZoomLevel"] = 0;
			vsConfiguration["Defog_1"] = "off";
			vsConfiguration["Exposure"] = 6;
		}

		/// <summary>
		/// Returns true whether or not sensor control is disabled.
		/// </summary>
		public override bool UseForPtz
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Fills `valuesList` with current values from the device. The `ref` parameter lets a
		/// caller pass null and get back the dictionary created here; `UpdateSensorValues` relies
		/// on this.
		/// </summary>
		public override void GetConfigFromDestination( ref Dictionary<MediaProviderRpcSensorConfig, object> valuesList )
		{
			try
			{
				// With no list given, a default request is built: optical zoom, digital zoom and
				// focus. Shutter speed is added only in shutter mode and exposure only in aperture
				// mode.
				if ( valuesList == null )
				{
					valuesList = new Dictionary<MediaProviderRpcSensorConfig, object>();
					valuesList.Add( MediaProviderRpcSensorConfig.ZOOM_LEVEL, null );
					valuesList.Add( MediaProviderRpcSensorConfig.DIGITAL_ZOOM_LEVEL, null );
					valuesList.Add( MediaProviderRpcSensorConfig.FOCUS_LEVEL, null );
					if ( AutomaticExposure == ExposureMode.shutter )
					{
						valuesList.Add( MediaProviderRpcSensorConfig.SHUTTER_SPEED, null );
					}

					if ( AutomaticExposure == ExposureMode.APERTURE )
					{
						valuesList.Add( MediaProviderRpcSensorConfig.EXPOSURE, null );
					}
				}

				// Precise iris is always removed from a caller's list before the request is sent.
				if ( valuesList.ContainsKey( MediaProviderRpcSensorConfig.PRECISE_IRIS ) )
				{
					valuesList.Remove( MediaProviderRpcSensorConfig.PRECISE_IRIS );
				}

				m_base.GetStatusFromDestination( valuesList );
			}
			catch ( Exception )
			{
				throw;
			}
		}

		/// <summary>
		/// Pushes the named properties to the device. First the list is expanded with properties
		/// that must travel together. Afterwards, values are reloaded if the exposure or autofocus
		/// mode was part of the push.
		/// </summary>
		public override void SetConfigToDestination( PropertyNameList propNameList )
		{
			bool restart = false;
			if ( propNameList == null )
			{
				// A null list means "push everything". The list stays empty when sensor control is
				// disabled, and digital zoom level is included only when digital zoom is on.
				propNameList = new PropertyNameList();
				if ( !NoSensorControl )
				{
					propNameList.AddPropertyName( "UseTransparentSerialPort" );
					propNameList.AddPropertyName( "Mirror" );
					propNameList.AddPropertyName( "SensorFormat" );
					propNameList.AddPropertyName( "ICR" );
					propNameList.AddPropertyName( "AutoICRThresholdLevel" );
					propNameList.AddPropertyName( "WhiteBalance" );
					propNameList.AddPropertyName( "AutomaticExposure" );
					propNameList.AddPropertyName( "ZoomLevel" );
					propNameList.AddPropertyName( "DigitalZoomEnable" );
					propNameList.AddPropertyName( "AutoFocus" );
					propNameList.AddPropertyName( "Defog" );

					if ( DigitalZoomEnable )
					{
						propNameList.AddPropertyName( "DigitalZoomLevel" );
					}
				}
			}

			// With short-circuit evaluation, the middle test adds `DigitalZoomLevel` to the list
			// whenever `ZoomLevel` is present. This happens even when digital zoom is disabled and
			// the block below is skipped.
			if ( 
				( propNameList["ZoomLevel"] != null )
				&& ( propNameList.AddPropertyName( "DigitalZoomLevel" ) != null )
				&& ( DigitalZoomEnable )
				)
			{
				// Optical and digital zoom are never pushed together. Example: optical 60 with
				// digital 40 resets digital to 0 and drops it from the list. Optical 100 with
				// digital 40 keeps optical at 100, drops `ZoomLevel`, and sends digital 40.
				if ( ( m_base.ZoomLevel != 100 ) 
					|| ( m_base.DigitalZoomLevel == 0 ) )
				{
					m_base.DigitalZoomLevel = 0;
					propNameList.RemovePropertyName( "DigitalZoomLevel" );
				}
				else
				{
					m_base.ZoomLevel = 100;
					propNameList.RemovePropertyName( "ZoomLevel" );
				}
			}

			// A change of exposure mode also sends the parameters that mode uses. Shutter mode
			// sends `ShutterSpeed` and `ICR`; aperture mode sends `Exposure` and `ICR`; auto and
			// autoplus send `ICR` only. Each name is checked before adding so none is listed
			// twice.
			if ( propNameList["AutomaticExposure"] != null )
			{
				restart = true;

				switch ( AutomaticExposure )
				{
				case ExposureMode.shutter:
					if ( propNameList["ShutterSpeed"] == null )
					{
						propNameList.AddPropertyName( "ShutterSpeed" );
					}

					if ( propNameList["ICR"] == null )
					{
						propNameList.AddPropertyName( "ICR" );
					}

					break;
				case ExposureMode.APERTURE:
					if ( propNameList["Exposure"] == null )
					{
						propNameList.AddPropertyName( "Exposure" );
					}

					if ( propNameList["ICR"] == null )
					{
						propNameList.AddPropertyName( "ICR" );
					}

					break;
				case ExposureMode.auto:
				case ExposureMode.autoplus:
					if ( propNameList["ICR"] == null )
					{
						propNameList.AddPropertyName( "ICR" );
					}

					break;
				default:
					break;
				}
			}

			// Switching to manual focus also sends `FocusLevel`, so the lens goes to the stored
			// manual position.
			if ( propNameList["AutoFocus"] != null )
			{
				if ( !AutoFocus )
				{
					propNameList.AddPropertyName( "FocusLevel" );
				}

				restart = true;
			}

			m_base.SetConfigToDestination( propNameList );

			if ( restart )
			{
				// A mode change can move zoom, focus or exposure on the device, so the values are
				// read again after the push.
				GetSensorValue();
			}
		}

		/// <summary>
		/// This overload has no speed argument. The command is turned into a direction word under
		/// the "Zoom" key: 0 stops the zoom, 1 zooms in, and 0xFFFFFFFF zooms out. No values are
		/// read back afterwards.
		/// </summary>
		public override void Zoom( PtzZoomCommand Command )
		{
			uint Speed = 0;

			switch ( Command )
			{
			case PtzZoomCommand.STOP:
			case PtzZoomCommand.ZOOM_TELE:
			case PtzZoomCommand.ZOOM_WIDE:
				Speed = 0;
				break;
			case PtzZoomCommand.ZOOM_IN:
				Speed = 1;
				break;
			case PtzZoomCommand.ZOOM_OUT:
				Speed = 0xFFFFFFFF;
				break;
			}

			Dictionary<string, object> values = new Dictionary<string, object>();
			values["Zoom"] = Speed;

			m_base.SendCommandsToDestination( values );
		}

		public override void Zoom( PtzZoomCommand Command, int Speed )
		{
			Dictionary<string, object> values = new Dictionary<string, object>();
			// Unlike the overload above, this one sends a scaled speed under "Zoom_W_Speed" (see
			// `ProcessZoom`).
			ProcessZoom( Command, Speed, ref values );
			m_base.SendCommandsToDestination( values );

			// Values are read back only once zooming has stopped: a zero speed or a stop-type
			// command.
			if (( Speed == 0 )
			|| ( Command == PtzZoomCommand.STOP )
			|| ( Command == PtzZoomCommand.ZOOM_TELE )
			|| ( Command == PtzZoomCommand.ZOOM_WIDE ))
			{
				UpdateSensorValues();
			}
		}

		public override void Focus( PtzFocusCommand Command )
		{
			uint Speed = 0;
			Dictionary<string, object> values = new Dictionary<string, object>();

			// Autofocus is switched off both locally and in the same batch, with "AutoFocus" added
			// before "Focus". Otherwise the device would still be in autofocus when the manual
			// move arrives.
			if ( AutoFocus )
			{
				AutoFocus = false;
				values.Add( "AutoFocus", AutoFocus );
			}

			switch ( Command )
			{
			case PtzFocusCommand.STOP:
			case PtzFocusCommand.FOCUS_FAR:
			case PtzFocusCommand.FOCUS_NEAR:
				Speed = 0;
				break;
			case PtzFocusCommand.FOCUS_IN:
				Speed = 1;
				break;
			case PtzFocusCommand.FOCUS_OUT:
				Speed = 0xFFFFFFFF;
				break;
			}

			values.Add( "Focus", Speed );

			m_base.SendCommandsToDestination( values );

			// Only stop-type commands produce speed 0, so values are refreshed once the focus has
			// stopped moving.
			if ( Speed == 0 )
			{
				UpdateSensorValues();
			}
		}

		public override void Focus( PtzFocusCommand Command, int Speed )
		{
			Dictionary<string, object> values = new Dictionary<string, object>();
			// `ProcessFocus` turns autofocus off only for a non-stop command with a nonzero speed.
			ProcessFocus( Command, Speed, ref values );
			m_base.SendCommandsToDestination( values );

			if ( ( Speed == 0 )
			|| ( Command == PtzFocusCommand.STOP )
			|| ( Command == PtzFocusCommand.FOCUS_FAR )
			|| ( Command == PtzFocusCommand.FOCUS_NEAR ) )
			{
				UpdateSensorValues();
			}
		}

		public override void Move(
			PtzZoomCommand ZoomCommand, int ZoomSpeed,
			PtzFocusCommand FocusCommand, int FocusSpeed,
			PtzIrisCommand IrisCommand )
		{
			// Zoom, focus and iris are combined into one dictionary and sent in a single call.
			Dictionary<string, object> values = new Dictionary<string, object>();
			ProcessZoom( ZoomCommand, ZoomSpeed, ref values );
			ProcessFocus( FocusCommand, FocusSpeed, ref values );
			ProcessIris( IrisCommand, ref values );
			m_base.SendCommandsToDestination( values );

			// If both speeds are zero, values are always refreshed. Otherwise they are refreshed
			// only when all three commands are stop-type; any active zoom, focus or iris command
			// returns early without reading back.
			if ( ( ZoomSpeed != 0 )
				|| ( FocusSpeed != 0 ) )
			{
				switch ( ZoomCommand )
				{
				case PtzZoomCommand.STOP:
				case PtzZoomCommand.ZOOM_TELE:
				case PtzZoomCommand.ZOOM_WIDE:
					break;
				default:
					return;
				}

				switch ( FocusCommand )
				{
				case PtzFocusCommand.STOP:
				case PtzFocusCommand.FOCUS_FAR:
				case PtzFocusCommand.FOCUS_NEAR:
					break;
				default:
					return;
				}

				switch ( IrisCommand )
				{
				case PtzIrisCommand.STOP:
				case PtzIrisCommand.IRIS_CLOSE:
				case PtzIrisCommand.IRIS_OPEN:
					break;
				default:
					return;
				}
			}

			UpdateSensorValues();
		}

		public override void Iris( PtzIrisCommand Command )
		{
			Dictionary<string, object> values = new Dictionary<string, object>();
			ProcessIris( Command, ref values );
			m_base.SendCommandsToDestination( values );

			// Here values are refreshed after `IRIS_IN` or `IRIS_OUT`. By contrast, `Move` skips
			// the refresh for those commands whenever a zoom or focus speed is nonzero.
			if ( ( Command == PtzIrisCommand.IRIS_IN )
				|| ( Command == PtzIrisCommand.IRIS_OUT ) )
			{
				UpdateSensorValues();
			}
		}

		public override void SetAutoIris( bool On )
		{
			Ion.Framework.Logging.IonLogger.GetInstance().Log(
				TraceModule.VideoInput, TraceLevel.Debug,
				"Try to SetAutoIris: {0}", On );

			PropertyNameList pnl = new PropertyNameList();

			// Auto iris is expressed through the exposure mode. In aperture mode, On switches to
			// auto; in any other mode, Off switches to aperture. If the mode already matches the
			// request, nothing is sent.
			if ( AutomaticExposure == ExposureMode.APERTURE )
			{
				if ( On )
				{
					AutomaticExposure = ExposureMode.auto;
					pnl.AddPropertyName( "AutomaticExposure" );
				}
			}
			else
			{
				if ( !On )
				{
					AutomaticExposure = ExposureMode.APERTURE;
					pnl.AddPropertyName( "AutomaticExposure" );
				}
			}

			if ( pnl.Count > 0 )
			{
				Ion.Framework.Logging.IonLogger.GetInstance().Log(
					TraceModule.VideoInput, TraceLevel.Debug,
					"Send config to destination and AutomaticExposure: {0}", AutomaticExposure );
				// This calls the base push directly, so the override above does not run. No `ICR`
				// or `Exposure` entry is added and no values are reloaded. The new mode is then
				// persisted.
				m_base.SetConfigToDestination( pnl );
				Persist( new PropertyNameList( "AutomaticExposure" ) );
			}
		}

		public override void TriggerFocus()
		{
			Dictionary<string, object> values = new Dictionary<string, object>();
			// A null value carries the trigger with no argument.
			values["TriggerFocus"] = null;

			m_base.SendCommandsToDestination( values );
		}

		public override void SetAutoFocus( bool On )
		{
			// Only a real change is sent. It goes through this class's `SetConfigToDestination`,
			// which adds `FocusLevel` when turning autofocus off and then reloads values.
			if ( AutoFocus != On )
			{
				AutoFocus = On;
				PropertyNameList pnl = new PropertyNameList();
				pnl.AddPropertyName( "AutoFocus" );
				SetConfigToDestination( pnl );
				Persist( new PropertyNameList( "AutoFocus" ) );
			}
		}

		#region Preset Methods

		/// <summary>
		/// -1 means no preset worker is running. Otherwise the field holds the pool thread id.
		/// </summary>
		int m_GotoPresetThreadId = -1;
		object m_GotoPresetThreadLock = new object();
		/// <summary>
		/// Preset waiting to be applied by the worker; -1 means none is pending.
		/// </summary>
		int m_PresetToApply = -1;
		/// <summary>
		/// Only one worker runs at a time. Later calls just overwrite the pending preset, so
		/// intermediate requests are dropped. Example: calls for 3, 5 and 7 in quick succession
		/// apply 3 and then 7.
		/// </summary>
		public override void GotoPreset( int Preset )
		{
			// there cannot be two "gotopreset" threads, update required
			if ( m_GotoPresetThreadId == -1 )
			{
				lock ( m_GotoPresetThreadLock )
				{
					m_PresetToApply = Preset;
					m_GotoPresetThreadId = ThreadManager.GetInstance().GetPoolThread(
						ThreadManager.GetInstance().SystemThreadPoolId,
						"GotoPreset",
						this.GotoPresetThread,
						true );
				}
			}
			else
			{
				lock ( m_GotoPresetThreadLock )
				{
					m_PresetToApply = Preset;
				}
			}
		}

		private void GotoPresetThread()
		{
			try
			{
				do
				{
					int Preset;
					lock ( m_GotoPresetThreadLock )
					{
						// The pending request is taken and cleared under the lock, so a call
						// arriving during the move is seen by the check below.
						Preset = m_PresetToApply;
						m_PresetToApply = -1;
					}

					InternalGotoPreset( Preset );
					UpdateSensorValues();

					// The worker exits only if nothing new arrived while it was moving. The thread
					// id is cleared under the same lock that `GotoPreset` uses to set the pending
					// preset.
					lock ( m_GotoPresetThreadLock )
					{
						// there was anyone waiting for us ?
						if ( m_PresetToApply == -1 )
						{
							m_GotoPresetThreadId = -1;
							break;
						}
					}
				} while ( true );
			}
			finally
			{
				// The id is also cleared if applying a preset throws, so a later `GotoPreset` can
				// start a new worker.
				m_GotoPresetThreadId = -1;
			}
		}

		public override void SetPreset( int Preset )
		{
			InternalSetPreset( Preset );
		}

		/// <summary>
		/// A preset is only marked inactive and saved, never removed. `InternalGotoPreset` then
		/// ignores it. Unknown or already inactive presets are left alone.
		/// </summary>
		public override void ClearPreset( int Preset )
		{
			VideoSensorPresetHitachi pre;
			if ( m_Presets.TryGetPresetConfiguration( Preset, out pre ) 
			&& ( pre.Active ))
			{
				pre.Active = false;
				pre.Save();
			}
		}

		public override void GotoHome()
		{
			// Home is applied synchronously on the caller's thread, unlike `GotoPreset`.
			InternalGotoPreset( int.MaxValue );
			UpdateSensorValues();
		}

		public override void SetHome()
		{
			InternalSetPreset( int.MaxValue );
		}

		public override void ClearHome()
		{
			VideoSensorPresetHitachi pre;
			if ( m_Presets.TryGetPresetConfiguration( int.MaxValue, out pre )
			&& ( pre.Active ))
			{
				pre.Active = false;
				pre.Save();
			}
		}

		#endregion Preset Methods


		public override void Reset()
		{
		}

		public override VideoSensorAvailableZoomModes AvailableZoomModes
		{
			get
			{
				return (VideoSensorAvailableZoomModes.ContinuousOptical
					| VideoSensorAvailableZoomModes.Absolute);
			}
		}

		public override VideoSensorAvailableFocusModes AvailableFocusModes
		{
			get
			{
				return (VideoSensorAvailableFocusModes.Absolute
					| VideoSensorAvailableFocusModes.ContinuousFocus);
			}
		}

		protected override void UpdateSensorValues()
		{
			// Passing null makes `GetConfigFromDestination` build the default request. The values
			// are then read back from that same dictionary.
			Dictionary<MediaProviderRpcSensorConfig, object> valuesList = null;

			lock ( this )
			{
				GetConfigFromDestination( ref valuesList );
				// The fetch and this timestamp update are done under one lock on the instance.
				m_VolatileValueTs = DateTime.Now;
			}

			// `Convert.ToInt32` turns a null entry into 0, so a value the device did not fill
			// becomes 0 rather than an error.
			m_base.ZoomLevel = Convert.ToInt32( valuesList[MediaProviderRpcSensorConfig.ZOOM_LEVEL] );
			m_base.FocusLevel = Convert.ToInt32( valuesList[MediaProviderRpcSensorConfig.FOCUS_LEVEL] );
			m_base.DigitalZoomLevel = Convert.ToInt32( valuesList[MediaProviderRpcSensorConfig.DIGITAL_ZOOM_LEVEL] );

			// Shutter speed and exposure were requested only in their matching exposure mode, so
			// each is copied only if present.
			if ( valuesList.ContainsKey( MediaProviderRpcSensorConfig.SHUTTER_SPEED ) )
			{
				m_base.ShutterSpeed = Convert.ToInt32( valuesList[MediaProviderRpcSensorConfig.SHUTTER_SPEED] );
			}

			if ( valuesList.ContainsKey( MediaProviderRpcSensorConfig.EXPOSURE ) )
			{
				m_base.Exposure = Convert.ToInt32( valuesList[MediaProviderRpcSensorConfig.EXPOSURE] );
			}
		}

		private void InternalGotoPreset( int PresetId )
		{
			VideoSensorPresetHitachi pre;
			// Missing and inactive presets do nothing; `GotoPresetThread` still refreshes values
			// afterwards.
			if ( ( m_Presets.TryGetPresetConfiguration( PresetId, out pre ) )
			&& ( pre.Active ) )
			{
				Dictionary<string, object> values = new Dictionary<string, object>();

				// The local state is updated first, so cached `AutoFocus` and exposure mode match
				// what the batch below sets on the device.
				AutoFocus = pre.AutoFocus;
				AutomaticExposure = VideoSensorBase.ConvertBackAutomaticExposure( (MediaProviderRpcSensorAutomaticExposureMode)pre.AutomaticExposure );

				values.Add( "GotoZoom", (UInt32)pre.ZoomLevel );
				values.Add( "AutoFocus", pre.AutoFocus );
				// A focus position is sent only for a preset saved with manual focus.
				if ( !pre.AutoFocus )
				{
					values.Add( "GotoFocus", pre.FocusLevel );
				}

				values.Add( "AutomaticExposure", (UInt32)pre.AutomaticExposure );
				// The preset stores the provider's exposure mode number. Only shutter and exposure
				// modes carry an extra parameter.
				switch ( (MediaProviderRpcSensorAutomaticExposureMode)pre.AutomaticExposure )
				{
				case MediaProviderRpcSensorAutomaticExposureMode.SHUTTER:
					values.Add( "ShutterSpeed", (UInt32)pre.ShutterSpeed );
					break;
				case MediaProviderRpcSensorAutomaticExposureMode.EXPOSURE:
					values.Add( "Exposure", (UInt32)pre.Exposure );
					break;
				}

				m_base.SendCommandsToDestination( values );
			}
		}

		private void InternalSetPreset( int PresetId )
		{
			try
			{
				VideoSensorPresetHitachi pre;
				if ( !m_Presets.TryGetPresetConfiguration( PresetId, out pre ) )
				{
					pre = m_Presets.CreatePreset( PresetId );
				}

				pre.Active = true;
				// Captures the precise zoom and, for manual focus only, the precise focus. With
				// autofocus on, the preset keeps whatever focus level it held before.
				pre.ZoomLevel = m_base.PreciseZoom;
				pre.AutoFocus = AutoFocus;
				if ( !AutoFocus )
				{
					pre.FocusLevel = m_base.PreciseFocus;
				}

				// `ExposureMode` is cast numerically to the provider's mode enum. The two enums'
				// numbers must line up for a preset to replay the same mode.
				MediaProviderRpcSensorAutomaticExposureMode ae = (MediaProviderRpcSensorAutomaticExposureMode)AutomaticExposure;
				pre.AutomaticExposure = (int)ae;
				switch ( ae )
				{
				case MediaProviderRpcSensorAutomaticExposureMode.SHUTTER:
					pre.ShutterSpeed = m_base.ShutterSpeed;
					break;
				case MediaProviderRpcSensorAutomaticExposureMode.EXPOSURE:
					pre.Exposure = m_base.Exposure;
					break;
				}

				pre.Save();
			}
			catch ( Exception ex )
			{
				// Errors are written to the console and swallowed, so the caller is not told that
				// the preset was not saved.
				Console.WriteLine( ex.ToString() );
			}
		}

		private void ProcessZoom( PtzZoomCommand Command, int Speed, ref Dictionary<string, object> Cmds )
		{
			UInt32 wZoom = 0;

			// A stop command adds no key at all. Tele and wide still add the key with speed 0.
			if ( Command != PtzZoomCommand.STOP )
			{
				if ( Speed == 0 )
				{
					wZoom = 0;
				}
				else
				{
					// Maps a speed magnitude of 1 to 100 onto 1 to 18 with integer division.
					// Example: 1 gives (18+82)/100 = 1, 50 gives 982/100 = 9, and 100 gives
					// 1882/100 = 18.
					int delta = ( Math.Abs( Speed ) * 18 + 82 ) / 100;

					switch ( Command )
					{
					case PtzZoomCommand.STOP:
					case PtzZoomCommand.ZOOM_TELE:
					case PtzZoomCommand.ZOOM_WIDE:
						wZoom = 0;
						break;
					case PtzZoomCommand.ZOOM_IN:
						wZoom = (UInt32)delta;
						break;
					case PtzZoomCommand.ZOOM_OUT:
						// Zooming out sends the negative step as a wrapped unsigned word. In the
						// default unchecked context, a delta of 9 becomes 0xFFFFFFF7.
						wZoom = (UInt32)( 0 - delta );
						break;
					}
				}

				Cmds.Add( "Zoom_W_Speed", wZoom );
			}
		}

		private void ProcessFocus( PtzFocusCommand Command, int Speed, ref Dictionary<string, object> Cmds )
		{
			UInt32 wFocus = 0;

			if ( Command != PtzFocusCommand.STOP )
			{
				if ( Speed == 0 )
				{
					wFocus = 0;
				}
				else
				{
					// Autofocus is turned off only for a real move. Its key goes into the batch
					// before the speed, in the same dictionary.
					if ( AutoFocus )
					{
						AutoFocus = false;
						Cmds.Add( "AutoFocus", AutoFocus );
					}

					// Maps a speed magnitude of 1 to 100 onto 1 to 31. Example: 1 gives 100/100 =
					// 1, 50 gives 1619/100 = 16, and 100 gives 3169/100 = 31. Focusing out wraps
					// the negative step the same way as zoom.
					int delta = ( Math.Abs( Speed ) * 31 + 69 ) / 100;

					switch ( Command )
					{
					case PtzFocusCommand.STOP:
					case PtzFocusCommand.FOCUS_FAR:
					case PtzFocusCommand.FOCUS_NEAR:
						wFocus = 0;
						break;
					case PtzFocusCommand.FOCUS_IN:
						wFocus = (UInt32)delta;
						break;
					case PtzFocusCommand.FOCUS_OUT:
						wFocus = (UInt32)( 0 - delta );
						break;
					}
				}

				Cmds.Add( "Focus_W_Speed", wFocus );
			}
		}

		private void ProcessIris( PtzIrisCommand Command, ref Dictionary<string, object> Cmds )
		{
			UInt32 wIris = 0;

			if ( Command != PtzIrisCommand.STOP )
			{
				// Any iris command other than stop forces aperture mode, both locally and in the
				// batch, before the iris word is added.
				if ( AutomaticExposure != ExposureMode.APERTURE )
				{
					AutomaticExposure = ExposureMode.APERTURE;
					Cmds.Add( "AutomaticExposure", AutomaticExposure );
				}

				switch ( Command )
				{
				case PtzIrisCommand.STOP:
				case PtzIrisCommand.IRIS_OPEN:
				case PtzIrisCommand.IRIS_CLOSE:
					wIris = 0;
					break;
				case PtzIrisCommand.IRIS_IN:
					wIris = 1;
					break;
				case PtzIrisCommand.IRIS_OUT:
					// Iris uses fixed direction words, not scaled speeds: 1 opens in one direction
					// and 0xFFFFFFFF goes the other way.
					wIris = 0xFFFFFFFF;
					break;
				}

				Cmds.Add( "Iris", wIris );
			}
		}
	}
}
