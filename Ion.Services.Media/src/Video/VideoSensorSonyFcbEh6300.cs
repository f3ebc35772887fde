/*
 * Exposes a zoom camera module as a video sensor. Attribute-decorated properties cache their
 * settings in m_base, and the camera is driven through m_base by configuration pushes, status
 * reads and one-shot command dictionaries. SetConfigToDestination adds the properties that the
 * current exposure, focus and wide-dynamic-range modes depend on, then pushes them.
 * GetConfigFromDestination and UpdateSensorValues read zoom, focus, iris, shutter, gain, bright
 * and temperature back into the cache. Zoom, focus and iris moves are built by ProcessZoom,
 * ProcessFocus and ProcessIris and sent as one batch, and the cache is refreshed once motion
 * stops. Presets, including home as id Int32.MaxValue, live in m_Presets and are recalled on a
 * pool thread that keeps applying the newest pending request.
 */
using Ion.Services.Core.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Ion.Common;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Data;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Services.Media.Common;
using Ion.Services.Media.VideoInput;

namespace Ion.Services.Media.Video
{
	public class VideoSensorSonyFcbEh6300 : Ion.Services.Media.Video.VideoSensorCommon, Ion.Services.Media.Common.IVideoSensorDayNight
	{
		/// <summary>
		/// Preset store keyed by preset id and created for this sensor's Id. Numbered presets and
		/// home (Int32.MaxValue) share it, and a cleared entry is marked inactive instead of being
		/// removed.
		/// </summary>
		protected VideoSensorPresetsSonyFcb m_Presets = null;

		/// <summary>
		/// Starts false, so a fresh instance sends no home command on its first full push.
		/// </summary>
		private bool m_BootLastZoomModified = false;

		/// <summary>
		/// Pool thread id of the running preset worker, or -1 when none runs. GotoPreset reads it
		/// to decide whether to start a worker, and GotoPresetThread sets it back to -1 in its
		/// finally block.
		/// </summary>
		private Int32 m_GotoPresetThreadId = -1;
		/// <summary>
		/// Guards m_PresetToApply and the start of the worker, so a new request and the worker's
		/// exit check cannot interleave.
		/// </summary>
		private Object m_GotoPresetThreadLock = new Object();
		/// <summary>
		/// Pending preset id for the worker, where -1 means none pending. A later request
		/// overwrites an earlier unread one: with requests 3 then 5 during one move, only 5 is
		/// applied. A caller passing -1 itself cannot be told apart from no request.
		/// </summary>
		private Int32 m_PresetToApply = -1;

		/// <summary>
		/// The supported PTZ command list is the static m_SupportedPtzCommands wrapped read-only.
		/// Static fields are initialized before the first instance is built, so the list is ready
		/// when the base constructor receives it.
		/// </summary>
		public VideoSensorSonyFcbEh6300(VideoSensorBase videoSensorBase) :
			base(videoSensorBase, m_SupportedPtzCommands.AsReadOnly())
		{
			m_base.Version = "0.0.0.0";

			// The preset store is created even when NoSensorControl is set, so the preset methods
			// always have a store to work with.
			m_Presets = new VideoSensorPresetsSonyFcb(Id);
			// Without sensor control no property below is registered and no temperature sensor is
			// created. This matches SupportedImagingFeatures and SupportedImagingMoveOptions
			// reporting nothing in that case.
			if (!m_base.NoSensorControl)
			{
				AddPropertyRegInfo("Mirror");
				AddPropertyRegInfo("BootZoomLevel");
				AddPropertyRegInfo("ZoomLevel");
				AddPropertyRegInfo("BootFocusLevel");
				AddPropertyRegInfo("FocusLevel");
				AddPropertyRegInfo("BootIrisLevel");
				AddPropertyRegInfo("IrisLevel");
				AddPropertyRegInfo("ShutterSpeed");
				AddPropertyRegInfo("GainLevel");
				AddPropertyRegInfo("BrightLevel");
				AddPropertyRegInfo("AutoICR");
				AddPropertyRegInfo("ICR");
				AddPropertyRegInfo("AutoICRThresholdLevel");
				AddPropertyRegInfo("AutoFocus");
				AddPropertyRegInfo("WhiteBalance");
				AddPropertyRegInfo("AutomaticExposure");
				AddPropertyRegInfo("WideDynamicRange");
				AddPropertyRegInfo("UseTransparentSerialPort");
				AddPropertyRegInfo("TransparentSerialPortInstance");
				AddPropertyRegInfo("DigitalZoomEnable");
				AddPropertyRegInfo("BootDigitalZoomLevel");
				AddPropertyRegInfo("DigitalZoomLevel");
				AddPropertyRegInfo("Temperature");
				AddPropertyRegInfo("ColorGain");
				AddPropertyRegInfo("GainLimit");
				AddPropertyRegInfo("BacklightCompensation");
				AddPropertyRegInfo("BootLastZoomLevel");
				AddPropertyRegInfo("Version");

				// Created only when the sensor can be controlled, and given this instance.
				m_VideoTemperatureSensor = new Ion.Services.Media.VideoInput.VideoTemperatureSensor(this);
			}
		}

		/// <summary>
		/// The result depends only on NoSensorControl. It is either the three groups of flags
		/// combined below, or zero.
		/// </summary>
		public override ImagingFeatures SupportedImagingFeatures
		{
			get
			{
				ImagingFeatures supportedImagingFeatures = (ImagingFeatures)0;

				if (!m_base.NoSensorControl)
				{
					supportedImagingFeatures = ImagingFeatures.AutoICR |
						ImagingFeatures.AutoFocus |
						ImagingFeatures.WhiteBalance |
						ImagingFeatures.ShutterSpeed |
						ImagingFeatures.GainLimit |
						ImagingFeatures.BacklightCompensation |
						ImagingFeatures.WideDynamicRange |
						ImagingFeatures.ColorGain |
						ImagingFeatures.UseTransparentSerialPort |
						ImagingFeatures.TransparentSerialPortInstance |
						ImagingFeatures.Version;

					// BrightLevel is in this group. GetConfigFromDestination and
					// UpdateSensorValues test for that flag before requesting and reading the
					// bright value.
					supportedImagingFeatures |= ImagingFeatures.BootZoomLevel |
						ImagingFeatures.ZoomLevel |
						ImagingFeatures.BootFocusLevel |
						ImagingFeatures.FocusLevel |
						ImagingFeatures.BootIrisLevel |
						ImagingFeatures.IrisLevel |
						ImagingFeatures.GainLevel |
						ImagingFeatures.BrightLevel |
						ImagingFeatures.BootDigitalZoomLevel |
						ImagingFeatures.DigitalZoomLevel |
						ImagingFeatures.Temperature |
						ImagingFeatures.BootLastZoomLevel;

					supportedImagingFeatures |= ImagingFeatures.Mirror;
				}
				else
				{
					supportedImagingFeatures = 0;
				}

				return supportedImagingFeatures;
			}
		}

		public override ImagingMoveOptions SupportedImagingMoveOptions
		{
			get
			{
				if (!m_base.NoSensorControl)
				{
					// 4095 sets the low twelve option bits.
					return (ImagingMoveOptions)4095;// 0x0000000000000fff;
				}
				else
				{
					return ImagingMoveOptions.None;
				}
			}
		}

		public override string SensorFormatPossibleValues
		{
			// GetShutterSpeedDic maps 720p, 720p30 and 1080p30 to the 60 table and maps 720p50,
			// 720p25 and 1080p25 to the 50 table.
			get { return String.Format("{0},{1},{2},{3},{4},{5}", "720p", "720p50", "720p30", "720p25", "1080p30", "1080p25"); }
		}

		[Ion.Framework.Property(ComponentAttributeName = "#.mirror", PossibleValues = "MirrorValues", IsPossibleValuesDynamic = true,
			ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
		public String Mirror
		{
			get
			{
				return m_base.Mirror;
			}
			set
			{
				// Lowercasing happens before validation and the lowercased text is what gets
				// stored, so "Both" is checked and saved as "both". A null value throws
				// NullReferenceException from ToLower.
				String tmpMirror = value.ToLower();
				if (!AttributeValidation.CheckStringPossibleValue(tmpMirror, MirrorValues))
				{
					throw new InvalidRangeException();
				}
				else
				{
					m_base.Mirror = tmpMirror;
				}
			}
		}

		/// <summary>
		/// Comma-separated list that the Mirror attribute names as its dynamic possible values and
		/// that the setter validates against.
		/// </summary>
		public String MirrorValues
		{
			get { return "none,vertical,horizontal,both"; }
		}

		[Ion.Framework.Property(ComponentAttributeName = "#.initialzoomlevel", MinValue = 0, MaxValue = 100,
			ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
		public virtual Int32 BootZoomLevel
		{
			get
			{
				return m_base.BootZoomLevel;
			}
			set
			{
				// Validate receives the attribute name with "#" replaced by ComponentName. Every
				// validated setter in this class follows that pattern.
				AttributeValidation.Validate(this, ComponentName + ".initialzoomlevel", value);
				m_base.BootZoomLevel = value;
			}
		}

		[Ion.Framework.Property(ComponentAttributeName = "#.bootlastzoomlevel",
			ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
		public override Boolean BootLastZoomLevel
		{
			get
			{
				return m_base.BootLastZoomLevel;
			}
			set
			{
				AttributeValidation.Validate(this, ComponentName + ".bootlastzoomlevel", value);
				m_base.BootLastZoomLevel = value;
				// The boot-last-zoom change is applied only after the next SetConfigToDestination
				// pushes the whole configuration, where SetLastZoomPosition runs once and the flag
				// is cleared.
				m_BootLastZoomModified = true;	// Defer until tear all configuration deploy
			}
		}

		[Ion.Framework.Property(ComponentAttributeName = "#.currentzoomlevel", MinValue = 0, MaxValue = 100,
			ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
		public override Int32 ZoomLevel
		{
			get
			{
				// GetSensorValue is called before the cached m_base value is returned. Every
				// getter here for a value the camera can change by itself does the same: focus,
				// iris, shutter, gain, bright and digital zoom.
				GetSensorValue();
				return m_base.ZoomLevel;
			}

			set
			{
				AttributeValidation.Validate(this, ComponentName + ".currentzoomlevel", value);
				m_base.ZoomLevel = value;
			}
		}

		[Ion.Framework.Property(ComponentAttributeName = "#.initialfocuslevel", MinValue = 0, MaxValue = 100,
			ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
		public virtual Int32 BootFocusLevel
		{
			get
			{
				// The cached value can exceed 100 when read back from hardware, so reads are
				// clamped to the 0-100 property range.
				if (m_base.BootFocusLevel > 100)
				{
					return 100;
				}
				else
				{
					return m_base.BootFocusLevel;
				}
			}
			set
			{
				AttributeValidation.Validate(this, ComponentName + ".initialfocuslevel", value);
				m_base.BootFocusLevel = value;
			}
		}

		[Ion.Framework.Property(ComponentAttributeName = "#.currentfocuslevel", MinValue = 0, MaxValue = 100,
			ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
		public virtual Int32 FocusLevel
		{
			get
			{
				GetSensorValue();

				// The value refreshed from the sensor may exceed 100, and the clamp keeps reads
				// within MaxValue.
				if (m_base.FocusLevel > 100)
				{
					return 100;
				}
				else
				{
					return m_base.FocusLevel;
				}
			}

			set
			{
				AttributeValidation.Validate(this, ComponentName + ".currentfocuslevel", value);
				m_base.FocusLevel = value;
			}
		}

		[Ion.Framework.Property(ComponentAttributeName = "#.initialirislevel", PossibleValues = "IrisLevelPossibleValues", IsPossibleValuesDynamic = true,
			ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
		public virtual Int32 BootIrisLevel
		{
			get
			{
				return m_base.BootIrisLevel;
			}
			set
			{
				AttributeValidation.Validate(this, ComponentName + ".initialirislevel", value);
				m_base.BootIrisLevel = value;
			}
		}

		/// <summary>
		/// Range text shared by both iris properties. BootIrisLevel validates the value as given,
		/// while IrisLevel first raises 1 through 4 to 5.
		/// </summary>
		public virtual String IrisLevelPossibleValues
		{
			get { return "0 - 17"; }
		}

		[Ion.Framework.Property(ComponentAttributeName = "#.currentirislevel", PossibleValues = "IrisLevelPossibleValues", IsPossibleValuesDynamic = true,
			ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
		public virtual Int32 IrisLevel
		{
			get
			{
				GetSensorValue();
				return m_base.IrisLevel;
			}

			set
			{
				// iris levels 1 to 4 not aplicable for this sensor with extended range
				if ((value >= 1) && (value <= 4)) value = 5;

				// Example: 3 becomes 5 and is validated and stored as 5, while 0 and 5 through 17
				// pass through unchanged.
				AttributeValidation.Validate(this, ComponentName + ".currentirislevel", value);
				m_base.IrisLevel = value;
			}
		}

		[Ion.Framework.Property(ComponentAttributeName = "#.shutterspeed", PossibleValues = "ShutterSpeedPossibleValues", IsPossibleValuesDynamic = true,
			ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
		public override String ShutterSpeed
		{
			get
			{
				GetSensorValue();

				// The table follows the current SensorFormat, so the same hardware index reads
				// back as a different label after a format change: index 14 is 1/725 in the 60
				// table and 1/600 in the 50 table.
				Dictionary<String, Int32> shutterSpeedLut = GetShutterSpeedDic(SensorFormat);

				Int32 shutterSpeedIndex = m_base.ShutterSpeed;
				String shutterSpeed = String.Empty;

				// Reverse lookup from hardware index to label. An index not in the table returns
				// an empty string. If labels shared an index, the last key iterated would win.
				foreach (String fracion in shutterSpeedLut.Keys)
				{
					if (shutterSpeedLut[fracion] == shutterSpeedIndex) shutterSpeed = fracion;
				}

				return shutterSpeed;
			}

			set
			{
				// Lookup is by exact key in the table for the current format. "1/725" is accepted
				// for a 60-table format and rejected with InvalidRangeException for a 50-table
				// format. A null value throws ArgumentNullException from ContainsKey.
				Dictionary<String, Int32> shutterSpeedLut = GetShutterSpeedDic(SensorFormat);

				if (!shutterSpeedLut.ContainsKey(value))
				{
					throw new InvalidRangeException();
				}
				else
				{
					// Only the hardware index is cached, not the label. The getter rebuilds the
					// label from whichever table is current at read time.
					m_base.ShutterSpeed = shutterSpeedLut[value];
				}
			}
		}

		public override String ShutterSpeedPossibleValues
		{
			get
			{
				StringBuilder possibleValues = new StringBuilder();
				// Lists the labels of the current format's table, joined by commas with no spaces,
				// in the dictionary's enumeration order.
				foreach (String fraction in GetShutterSpeedDic(SensorFormat).Keys)
				{
					if (possibleValues.Length != 0)
					{
						possibleValues.Append(',');
					}
					possibleValues.Append(fraction);
				}
				return possibleValues.ToString();
			}
		}

		[Ion.Framework.Property(ComponentAttributeName = "#.gainlevel", PossibleValues = "GainPossibleValues", IsPossibleValuesDynamic = true,
			ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
		public virtual Int32 GainLevel
		{
			get
			{
				GetSensorValue();
				return m_base.GainLevel;
			}
			set
			{
				AttributeValidation.Validate(this, ComponentName + ".gainlevel", value);
				m_base.GainLevel = value;
			}
		}

		/// <summary>
		/// Range text for GainLevel. GainLimit has its own narrower range text, starting at 4.
		/// </summary>
		public virtual String GainPossibleValues
		{
			get { return "0 - 15"; }
		}

		[Ion.Framework.Property(ComponentAttributeName = "#.gainlimit", PossibleValues = "GainLimitPossibleValues", IsPossibleValuesDynamic = true,
			ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
		public virtual Int32 GainLimit
		{
			get
			{
				GetSensorValue();
				return m_base.GainLimit;
			}

			set
			{
				AttributeValidation.Validate(this, ComponentName + ".gainlimit", value);
				m_base.GainLimit = value;
			}
		}

		public virtual String GainLimitPossibleValues
		{
			get { return "4 - 15"; }
		}

		[Ion.Framework.Property(ComponentAttributeName = "#.brightlevel", PossibleValues = "BrightLevelPossibleValues", IsPossibleValuesDynamic = true,
			ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
		public virtual Int32 BrightLevel
		{
			get
			{
				GetSensorValue();
				return m_base.BrightLevel;
			}

			set
			{
				// bright levels 1 to 4 not aplicable for this sensor with
				// extended iris range
				if ((value >= 1) && (value <= 4)) value = 5;

				// Example: 2 is stored as 5, and 0 and 5 through 31 pass through unchanged.
				AttributeValidation.Validate(this, ComponentName + ".brightlevel", value);
				m_base.BrightLevel = value;
			}
		}

		public virtual String BrightLevelPossibleValues
		{
			get { return "0 - 31"; }
		}

		[Ion.Framework.Property(ComponentAttributeName = "#.autoicr", ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
		public override Boolean AutoICR
		{
			get
			{
				return m_base.AutoICR;
			}

			set
			{
				m_base.AutoICR = value;
			}
		}

		[Ion.Framework.Property(ComponentAttributeName = "#.icr", ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
		public override Boolean ICR
		{
			get
			{
				return m_base.ICR;
			}

			set
			{
				m_base.ICR = value;
			}
		}

		[Ion.Framework.Property(ComponentAttributeName = "#.autoicrthreshold", MinValue = 0, MaxValue = 100,
			ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
		public override Int32 AutoICRThresholdLevel
		{
			get
			{
				return m_base.AutoICRThresholdLevel;
			}

			set
			{
				m_base.AutoICRThresholdLevel = value;
			}
		}

		/// <summary>
		/// Cached flag read by Focus, ProcessFocus, SetConfigToDestination and InternalSetPreset.
		/// The manual focus moves set it to false as a side effect.
		/// </summary>
		[Ion.Framework.Property(ComponentAttributeName = "#.autofocus", ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
		public virtual Boolean AutoFocus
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

		[Ion.Framework.Property(ComponentAttributeName = "#.whitebalance", PossibleValues = "WhiteBalancePossibleValues", IsPossibleValuesDynamic = true,
			ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
		public virtual String WhiteBalance
		{
			get
			{
				return m_base.WhiteBalance;
			}

			set
			{
				// ToString on a string returns the same text, and a null value throws
				// NullReferenceException here. The check uses the text as given. "trigger" is the
				// only mode in which TriggerWhiteBalance sends anything.
				if (!AttributeValidation.CheckStringPossibleValue(value.ToString(), WhiteBalancePossibleValues))
				{
					throw new Ion.Framework.InvalidRangeException();
				}
				else
				{
					m_base.WhiteBalance = value;
				}
			}
		}

		public virtual String WhiteBalancePossibleValues
		{
			get { return "auto,indoor,outdoor,outdoorauto,sodiumlampauto,sodiumlamp,trigger"; }
		}

		[Ion.Framework.Property(ComponentAttributeName = "#.automaticexposure", PossibleValues = "AutomaticExposurePossibleValues", IsPossibleValuesDynamic = true,
			ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
		public override ExposureMode AutomaticExposure
		{
			get
			{
				return m_base.AutomaticExposure;
			}
			set
			{
				// The enum name is checked against the five names from
				// AutomaticExposurePossibleValues, and any other ExposureMode value is rejected
				// with InvalidRangeException. This setter is also reached from SetAutoIris,
				// ProcessIris and InternalGotoPreset.
				if (!AttributeValidation.CheckStringPossibleValue(value.ToString(), AutomaticExposurePossibleValues))
				{
					throw new Ion.Framework.InvalidRangeException();
				}
				else
				{
					m_base.AutomaticExposure = value;
				}
			}
		}

		public virtual String AutomaticExposurePossibleValues
		{
			// Formats the enum members by name, giving "auto,bright,iris,shutter,manual".
			get { return String.Format("{0},{1},{2},{3},{4}", ExposureMode.auto, ExposureMode.bright, ExposureMode.iris, ExposureMode.shutter, ExposureMode.manual); }
		}

		/// <summary>
		/// Returns true whether or not NoSensorControl is set.
		/// </summary>
		public override Boolean UseForPtz
		{
			get { return true; }
		}

		[Ion.Framework.Property(ComponentAttributeName = "#.widedynamicrange", PossibleValues = "WideDynamicRangePossibleValues", IsPossibleValuesDynamic = true,
			ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
		public virtual String WideDynamicRange
		{
			get
			{
				return m_base.WideDynamicRange;
			}

			set
			{
				// Validation uses the lowercased text, but the value is stored as given.
				if (!AttributeValidation.CheckStringPossibleValue(value.ToLower(), WideDynamicRangePossibleValues))
				{
					throw new Ion.Framework.InvalidRangeException();
				}
				else
				{
					m_base.WideDynamicRange = value;
				}
			}
		}

		/// <summary>
		/// SetConfigToDestination compares this property against the exact string "off" to decide
		/// whether backlight compensation is sent.
		/// </summary>
		public virtual String WideDynamicRangePossibleValues
		{
			get { return "on,off"; }
		}

		[Ion.Framework.Property(ComponentAttributeName = "#.usetransparentserialport", ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", ExportOrder = 10)]
		public virtual Boolean UseTransparentSerialPort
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

		/// <summary>
		/// Has only a getter, so the value always comes from m_base.
		/// </summary>
		[Ion.Framework.Property(ComponentAttributeName = "#.transparentserialportinstance", ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
		public virtual String TransparentSerialPortInstance
		{
			get
			{
				return m_base.TransparentSerialPortInstance;
			}
		}

		[Ion.Framework.Property(ComponentAttributeName = "#.digitalzoomenable", ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
		public override Boolean DigitalZoomEnable
		{
			get
			{
				return m_base.DigitalZoomEnable;
			}
			set
			{
				// The digital level is zeroed before the enable flag is cleared. Afterwards the
				// precise zoom is re-read, because turning off digital zoom changes the combined
				// zoom position.
				if (!value)
				{
					this.DigitalZoomLevel = 0;
				}

				m_base.DigitalZoomEnable = value;

				if (!value)
				{
					// A PRECISE_ZOOM key with a null value requests that item from
					// GetStatusFromDestination. The returned dictionary is not read here.
					Dictionary<MediaProviderRpcSensorConfig, Object> status = new Dictionary<MediaProviderRpcSensorConfig, Object>();
					status.Add(MediaProviderRpcSensorConfig.PRECISE_ZOOM, null);
					m_base.GetStatusFromDestination(status);
				}
			}
		}

		[Ion.Framework.Property(ComponentAttributeName = "#.initialdigitalzoomlevel", MinValue = 0, MaxValue = 100,
			ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
		public virtual Int32 BootDigitalZoomLevel
		{
			get
			{
				return m_base.BootDigitalZoomLevel;
			}
			set
			{
				AttributeValidation.Validate(this, ComponentName + ".initialdigitalzoomlevel", value);
				m_base.BootDigitalZoomLevel = value;
			}
		}

		[Ion.Framework.Property(ComponentAttributeName = "#.currentdigitalzoomlevel", MinValue = 0, MaxValue = 100,
			ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
		public virtual Int32 DigitalZoomLevel
		{
			get
			{
				GetSensorValue();
				return m_base.DigitalZoomLevel;
			}

			set
			{
				AttributeValidation.Validate(this, ComponentName + ".currentdigitalzoomlevel", value);
				m_base.DigitalZoomLevel = value;
			}
		}

		[Ion.Framework.Property(ComponentAttributeName = "#.colorgain", MinValue = 0, MaxValue = 14,
			ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
		public virtual Int32 ColorGain
		{
			get
			{
				return m_base.ColorGain;
			}
			set
			{
				// The 0 to 14 range comes from the attribute above. The getter makes no
				// GetSensorValue call, so reads return only the cached value.
				AttributeValidation.Validate(this, ComponentName + ".colorgain", value);
				m_base.ColorGain = value;
			}
		}

		/// <summary>
		/// Cached flag that SetConfigToDestination sends only while WideDynamicRange is exactly
		/// "off".
		/// </summary>
		[Ion.Framework.Property(ComponentAttributeName = "#.backlightcompensation", ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
		public virtual Boolean BacklightCompensation
		{
			get
			{
				return m_base.BacklightCompensation;
			}
			set
			{
				m_base.BacklightCompensation = value;
			}
		}

		/// <summary>
		/// Probes the referenced video input with the VISCA auto-detect protocol. A non-zero
		/// version is turned into the dotted Version string by UpdateVersion, while 0 (nothing
		/// detected) leaves Version as it was. The raw value is returned either way.
		/// </summary>
		protected Int32 GetRomVersion()
		{
			Int32 version = 0;

			// Detect romVersion
			VideoSensorBase.DetectType(m_base.ReferencedVideoInput(), MediaProviderRpcSensorAutoDetectProtocol.VISCA, out version);

			if (version != 0)
			{
				UpdateVersion(version);
			}

			return version;
		}

		/// <summary>
		/// Detection runs only while Version still holds the constructor's placeholder, so a failed
		/// probe leaves the placeholder and the next Initialize probes again. Base initialization
		/// follows in both cases.
		/// </summary>
		public override void Initialize()
		{
			if (m_base.Version == "0.0.0.0")
			{
				// Sensor was not detected and will do detection
				GetRomVersion();
			}

			m_base.Initialize();
		}

		/// <summary>
		/// Reports the cached AutoFocus flag without reading the camera.
		/// </summary>
		public override Boolean CurrentAutoFocus
		{
			get
			{
				return AutoFocus; 
			}
		}

		public override Boolean CurrentAutoIris
		{
			get
			{
				Boolean ret = false;

				IonLogger.GetInstance().Log(TraceModule.MEDIA_SERVICE, TraceLevel.LEVEL_VERBOSE,
					"CurrentAutoIris - AutomaticExposure: {0}", AutomaticExposure);

				switch (AutomaticExposure)
				{
					// IRIS and MANUAL fix the iris by hand, and every other mode, including
					// unknown ones, counts as auto iris.
					case ExposureMode.iris:
					case ExposureMode.manual:
						break;
					case ExposureMode.auto:
					case ExposureMode.shutter:
					case ExposureMode.bright:
					default:
						ret = true;
						break;
				}
				return ret;
			}
		}

		/// <summary>
		/// valuesList is passed by ref, so a caller passing null gets back the dictionary built
		/// here, and UpdateSensorValues depends on that. In the emulator the method returns before
		/// building anything, and a null list stays null.
		/// </summary>
		public override void GetConfigFromDestination(ref Dictionary<MediaProviderRpcSensorConfig, Object> valuesList)
		{
			try
			{
				if (ConfigurationSettings.GetInstance().IsEmulator) return;

				// A null list means a full status poll. Bright and temperature are requested only
				// when supported, which UpdateSensorValues relies on when it reads them.
				if (valuesList == null)
				{
					valuesList = new Dictionary<MediaProviderRpcSensorConfig, Object>();
					valuesList.Add(MediaProviderRpcSensorConfig.ZOOM_LEVEL, null);
					valuesList.Add(MediaProviderRpcSensorConfig.DIGITAL_ZOOM_LEVEL, null);
					valuesList.Add(MediaProviderRpcSensorConfig.FOCUS_LEVEL, null);
					valuesList.Add(MediaProviderRpcSensorConfig.IRIS_LEVEL, null);
					valuesList.Add(MediaProviderRpcSensorConfig.SHUTTER_SPEED, null);
					valuesList.Add(MediaProviderRpcSensorConfig.GAIN_LEVEL, null);
					if ((SupportedImagingFeatures & ImagingFeatures.BrightLevel) != 0)
						valuesList.Add(MediaProviderRpcSensorConfig.BRIGHT, null);
					if (HasTemperature)
						valuesList.Add(MediaProviderRpcSensorConfig.TEMPERATURE, null);
				}
				// UpdateSensorValues reads the results back from this same dictionary by key after
				// this call returns.
				m_base.GetStatusFromDestination(valuesList);
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Pushes the named properties to the camera after adding the ones their current modes
		/// depend on, and a null list means every configurable property. tmpAutoManual records
		/// whether the exposure or focus mode was among them, in which case GetSensorValue runs at
		/// the end.
		/// </summary>
		public override void SetConfigToDestination(PropertyNameList propNameList)
		{
			if (ConfigurationSettings.GetInstance().IsEmulator) return;

			Boolean tmpAutoManual = false;

			// The default list has ZoomLevel but no focus, iris, shutter, gain or bright values.
			// Both AutomaticExposure and AutoFocus are in it, so the blocks below add the
			// mode-dependent values.
			if (propNameList == null)
			{
				propNameList = new PropertyNameList();
				propNameList.AddPropertyName("SensorFormat");
				propNameList.AddPropertyName("Mirror");
				propNameList.AddPropertyName("AutoICR");
				propNameList.AddPropertyName("ICR");
				propNameList.AddPropertyName("AutoICRThresholdLevel");
				propNameList.AddPropertyName("WhiteBalance");
				propNameList.AddPropertyName("AutomaticExposure");
				propNameList.AddPropertyName("AutoFocus");
				propNameList.AddPropertyName("WideDynamicRange");
				propNameList.AddPropertyName("UseTransparentSerialPort");
				propNameList.AddPropertyName("DigitalZoomEnable");
				propNameList.AddPropertyName("ZoomLevel");
				propNameList.AddPropertyName("ColorGain");
				propNameList.AddPropertyName("BacklightCompensation");
				// DigitalZoomLevel is pushed only while digital zoom is enabled.
				if (DigitalZoomEnable)
				{
					propNameList.AddPropertyName("DigitalZoomLevel");
				}
			}

			// "AutomaticExposure" requires the values of the selected exposure mode to be sent along
			if (propNameList["AutomaticExposure"] != null)
			{
				tmpAutoManual = true;
				// Example: in shutter mode, a push naming only AutomaticExposure grows to
				// AutomaticExposure, ShutterSpeed and GainLimit. Each add is guarded, so a name
				// already present is not added twice.
				switch (AutomaticExposure)
				{
					case ExposureMode.shutter:
						if (propNameList["ShutterSpeed"] == null)
						{
							propNameList.AddPropertyName("ShutterSpeed");
						}
						if (propNameList["GainLimit"] == null)
						{
							propNameList.AddPropertyName("GainLimit");
						}
						break;
					case ExposureMode.iris:
						if (propNameList["IrisLevel"] == null)
						{
							propNameList.AddPropertyName("IrisLevel");
						}
						if (propNameList["GainLimit"] == null)
						{
							propNameList.AddPropertyName("GainLimit");
						}
						break;
					case ExposureMode.manual:
						if (propNameList["ShutterSpeed"] == null)
						{
							propNameList.AddPropertyName("ShutterSpeed");
						}
						if (propNameList["IrisLevel"] == null)
						{
							propNameList.AddPropertyName("IrisLevel");
						}
						if (propNameList["GainLevel"] == null)
						{
							propNameList.AddPropertyName("GainLevel");
						}
						if (propNameList["GainLimit"] == null)
						{
							propNameList.AddPropertyName("GainLimit");
						}
						break;
					case ExposureMode.bright:
						if (propNameList["BrightLevel"] == null)
						{
							propNameList.AddPropertyName("BrightLevel");
						}
						if (propNameList["GainLimit"] == null)
						{
							propNameList.AddPropertyName("GainLimit");
						}
						break;
					// Auto mode, and any mode not listed above, adds only GainLimit.
					default:
						if (propNameList["GainLimit"] == null)
						{
							propNameList.AddPropertyName("GainLimit");
						}
						break;
				}
			}

			// Get current focus level only when available to the application (in
			// manual focus mode)
			if (propNameList["AutoFocus"] != null)
			{
				if (!AutoFocus)
				{
					propNameList.AddPropertyName("FocusLevel");
				}

				tmpAutoManual = true;
			}

			// If WDR is off add backlight compensation to properties if it does
			// not exist
			if (propNameList["WideDynamicRange"] != null)
			{
				// An exact, case-sensitive comparison with "off".
				if( "off" == this.WideDynamicRange )
				{
					if(propNameList["BacklightCompensation"] == null)
					{
						propNameList.AddPropertyName("BacklightCompensation");
					}
				}
			}

			// If WDR is on remove BLC.
			if( propNameList["BacklightCompensation"] != null )
			{
				// Any value other than exactly "off" counts as on, so backlight compensation is
				// removed even when the caller named it explicitly.
				if( "off" != this.WideDynamicRange )
				{
					propNameList.RemovePropertyName("BacklightCompensation");
				}
			}

			// The base push receives the expanded list, and the steps below run only after it
			// returns.
			m_base.SetConfigToDestination(propNameList);

			// This must run after the base push so the home position is stored at the zoom that
			// was just applied.
			if (m_BootLastZoomModified)
			{
				SetLastZoomPosition();
				m_BootLastZoomModified = false;
			}

			// Updates local cached sensor manual/auto ajustable variables
			if (tmpAutoManual)
			{
				// After an exposure or focus mode change the camera's levels can differ from the
				// cache, so GetSensorValue runs here.
				GetSensorValue();
			}
		}

		/// <summary>
		/// Speedless zoom under the key "Zoom". WIDE sends 1, TELE sends UInt32.MaxValue, and every
		/// other command, including unknown ones through default, sends 0. A stop (0) refreshes the
		/// cache, a continuous move does not.
		/// </summary>
		public override void Zoom(PtzZoomCommand Command)
		{
			UInt32 speed = 0;
			switch (Command)
			{
				default:
				case PtzZoomCommand.STOP:
				case PtzZoomCommand.UP_STEP:
				case PtzZoomCommand.DOWN_STEP:
					speed = 0;
					break;
				case PtzZoomCommand.WIDE:
					speed = 1;
					break;
				case PtzZoomCommand.TELE:
					// In the speedless overload the direction is carried by sign: 1 means wide and
					// UInt32.MaxValue (-1 as unsigned) means tele, and 0 means stop.
					speed = UInt32.MaxValue;
					break;
			}
			Dictionary<String, Object> settings = new Dictionary<String, Object>();
			settings.Add("Zoom", speed);
			m_base.SendCommandsToDestination(settings);
			if (speed == 0)
			{
				UpdateSensorValues();
			}
		}

		/// <summary>
		/// Speed-based zoom goes through ProcessZoom under the key "Zoom_W_Speed". For NO_COMMAND
		/// no key is added, but the empty dictionary is still sent.
		/// </summary>
		public override void Zoom(PtzZoomCommand Command, Int32 Speed)
		{
			Dictionary<String, Object> settings = new Dictionary<String, Object>();
			ProcessZoom(Command, Speed, ref settings);
			m_base.SendCommandsToDestination(settings);
			// Values are refreshed only once motion ends. Continuous moves skip the hardware read
			// until stop.
			if (Speed == 0 || Command == PtzZoomCommand.DOWN_STEP || Command == PtzZoomCommand.UP_STEP || Command == PtzZoomCommand.STOP)
			{
				UpdateSensorValues();
			}
		}

		/// <summary>
		/// Speedless focus under the key "Focus". NEAR sends UInt32.MaxValue, FAR sends 1, and stop
		/// or step commands send 0 and refresh the cache. Auto focus is turned off even for STOP,
		/// because that check runs before the command switch.
		/// </summary>
		public override void Focus(PtzFocusCommand Command)
		{
			UInt32 speed = 0;
			Dictionary<String, Object> settings = new Dictionary<String, Object>();

			// Any manual focus move first drops auto focus and sends that change in the same
			// batch, or the camera would override the move.
			if( this.AutoFocus )
			{
				this.AutoFocus = false;
				settings.Add("AutoFocus", this.AutoFocus);
			}

			switch (Command)
			{
				default:
				case PtzFocusCommand.STOP:
				case PtzFocusCommand.UP_STEP:
				case PtzFocusCommand.DOWN_STEP:
					speed = 0;
					break;
				case PtzFocusCommand.NEAR:
					// NEAR uses MaxValue (-1) and FAR uses 1, which is the opposite sign pairing
					// to zoom's wide and tele, but it matches ProcessFocus.
					speed = UInt32.MaxValue;
					break;
				case PtzFocusCommand.FAR:
					speed = 1;
					break;
			}
			
			settings.Add("Focus", speed);
			
			m_base.SendCommandsToDestination(settings);

			if (speed == 0)
			{
				UpdateSensorValues();
			}
		}

		/// <summary>
		/// Unlike the speedless overload, auto focus is turned off only for a non-zero speed,
		/// inside ProcessFocus.
		/// </summary>
		public override void Focus(PtzFocusCommand Command, Int32 Speed)
		{
			Dictionary<String, Object> settings = new Dictionary<String, Object>();
			ProcessFocus(Command, Speed, ref settings);
			m_base.SendCommandsToDestination(settings);
			// Force update sensor values for 0 speed and no manual focus
			if (Speed == 0 || Command == PtzFocusCommand.STOP || Command == PtzFocusCommand.UP_STEP || Command == PtzFocusCommand.DOWN_STEP)
			{
				UpdateSensorValues();
			}
		}

		/// <summary>
		/// ProcessIris may switch the cached exposure mode to iris or manual and adds that change
		/// to the same batch ahead of the "Iris" step. Only stop and step commands refresh the
		/// cache, while OPEN and CLOSE do not.
		/// </summary>
		public override void Iris(PtzIrisCommand Command)
		{
			Dictionary<String, Object> settings = new Dictionary<String, Object>();
			ProcessIris(Command, ref settings);
			m_base.SendCommandsToDestination(settings);
			switch (Command)
			{
				// Force update of current values
				case PtzIrisCommand.STOP:
				case PtzIrisCommand.UP_STEP:
				case PtzIrisCommand.DOWN_STEP:
					UpdateSensorValues();
					break;
			}
		}

		/// <summary>
		/// Combines the three processors into one batch. Their keys (Zoom_W_Speed, AutoFocus,
		/// Focus_W_Speed, AutomaticExposure, Iris) all differ, so Dictionary.Add never meets a
		/// duplicate here.
		/// </summary>
		public override void Move(PtzZoomCommand ZoomCommand, Int32 ZoomSpeed, PtzFocusCommand FocusCommand, Int32 FocusSpeed, PtzIrisCommand IrisCommand)
		{
			Dictionary<String, Object> settings = new Dictionary<String, Object>();
			ProcessZoom(ZoomCommand, ZoomSpeed, ref settings);
			ProcessFocus(FocusCommand, FocusSpeed, ref settings);
			ProcessIris(IrisCommand, ref settings);

			m_base.SendCommandsToDestination(settings);
			// Force update sensor values for 0 speed or when all movements are stopped
			if ((ZoomSpeed == 0 && FocusSpeed == 0) ||
				((ZoomCommand == PtzZoomCommand.STOP || ZoomCommand == PtzZoomCommand.UP_STEP || ZoomCommand == PtzZoomCommand.DOWN_STEP) &&
				(FocusCommand == PtzFocusCommand.STOP || FocusCommand == PtzFocusCommand.UP_STEP || FocusCommand == PtzFocusCommand.DOWN_STEP) &&
				(IrisCommand == PtzIrisCommand.STOP || IrisCommand == PtzIrisCommand.UP_STEP || IrisCommand == PtzIrisCommand.DOWN_STEP)))
			{
				// Example: ZoomSpeed 0 with FocusSpeed 0 refreshes even while iris is OPEN. With
				// ZoomSpeed 50 a refresh needs every command to be a stop or step, and NO_COMMAND
				// counts as neither.
				UpdateSensorValues();
			}
		}

		/// <summary>
		/// Sends a one-shot focus trigger with a null value, and the cached AutoFocus flag is left
		/// as it is.
		/// </summary>
		public override void TriggerFocus()
		{
			Dictionary<String, Object> settings = new Dictionary<String, Object>();
			settings.Add("TriggerFocus", null);
			m_base.SendCommandsToDestination(settings);
		}

		public override void TriggerWhiteBalance()
		{
			// String.Compare here is case-sensitive, so the command goes out only in the exact
			// "trigger" mode. In any other mode the call does nothing.
			if (String.Compare(this.WhiteBalance, "trigger") == 0)
			{
				Dictionary<String, Object> settings = new Dictionary<String, Object>();
				settings.Add("TriggerWhiteBalance", 0);
				m_base.SendCommandsToDestination(settings);	
			}
		}

		/// <summary>
		/// Does nothing when the flag already matches. Otherwise the change goes through this
		/// class's SetConfigToDestination, which adds FocusLevel when auto focus is turned off and
		/// then calls GetSensorValue. AutoFocus is persisted afterwards.
		/// </summary>
		public override void SetAutoFocus(Boolean On)
		{
			if (this.AutoFocus != On)
			{
				this.AutoFocus = On;
				PropertyNameList focusStatus = new PropertyNameList();
				focusStatus.AddPropertyName("AutoFocus");
				this.SetConfigToDestination(focusStatus);
				this.Persist(new Ion.Framework.PropertyNameList("AutoFocus"));
			}
		}

		/// <summary>
		/// Unlike SetAutoFocus, this pushes through m_base.SetConfigToDestination directly. The
		/// exposure-mode values that this class's SetConfigToDestination would add are therefore
		/// not sent with the mode change, and no GetSensorValue follows.
		/// </summary>
		public override void SetAutoIris(Boolean On)
		{
			IonLogger.GetInstance().Log(TraceModule.VIDEO_SENSOR, TraceLevel.LEVEL_INFO,
			"Try to SetAutoIris: {0}", On);

			PropertyNameList propertyList = new PropertyNameList();

			// In manual iris modes (IRIS, MANUAL) turning auto on goes back to AUTO. In auto modes
			// turning it off picks IRIS from AUTO and MANUAL from SHUTTER or BRIGHT. Requests that
			// match the current state send nothing.
			switch (AutomaticExposure)
			{
				case ExposureMode.iris:
				case ExposureMode.manual:
					if (On)
					{
						AutomaticExposure = ExposureMode.auto;
						propertyList.AddPropertyName("AutomaticExposure");
					}
					break;
				default:
					if (!On)
					{
						if (AutomaticExposure == ExposureMode.auto)
						{
							AutomaticExposure = ExposureMode.iris;
						}
						else
						{
							AutomaticExposure = ExposureMode.manual;
						}
						propertyList.AddPropertyName("AutomaticExposure");
					}
					break;
			}

			// Persisting happens only when a mode change was actually sent.
			if (propertyList.Count > 0)
			{
				IonLogger.GetInstance().Log(TraceModule.VIDEO_SENSOR, TraceLevel.LEVEL_INFO,
					"Send config to destination and AutomaticExposure: {0}", AutomaticExposure);

				m_base.SetConfigToDestination(propertyList);
				this.Persist(new Ion.Framework.PropertyNameList("AutomaticExposure"));
			}
		}

		public override void GotoPreset(Int32 Preset)
		{
			// The unlocked check lets a caller skip the lock when no worker is running. A worker
			// that is just finishing can still clear the id after this read, so the preset written
			// in the else branch is picked up only if the worker's final locked check sees it.
			if (m_GotoPresetThreadId == -1)
			{
				lock (m_GotoPresetThreadLock)
				{
					m_PresetToApply = Preset;
					// The worker reads m_PresetToApply under this same lock, so it cannot run its
					// first pass before the pending preset and the thread id are both set.
					m_GotoPresetThreadId = ThreadManager.GetInstance().GetPoolThread(ThreadManager.GetInstance().SystemThreadPoolId, "GotoPreset", new ThreadStart(GotoPresetThread), true, null);
				}
			}
			else
			{
				lock (m_GotoPresetThreadLock)
				{
					// This will be executed when previous preset is complete
					// and the thread do repeat on internal loop
					m_PresetToApply = Preset;
				}
			}
		}

		/// <summary>
		/// Worker loop: take the pending preset, apply it, refresh the cache, and repeat while new
		/// requests arrived in the meantime. An exception from InternalGotoPreset leaves the loop,
		/// and the finally block still clears the id.
		/// </summary>
		private void GotoPresetThread()
		{
			try
			{
				do
				{
					// The pending preset is taken and reset under the lock, so a request that
					// arrives while a move runs is applied on the next loop pass and not lost.
					// Only the newest request is kept.
					Int32 preset = -1;
					lock (m_GotoPresetThreadLock)
					{
						preset = m_PresetToApply;
						m_PresetToApply = -1;
					}
					// Runs outside the lock, so GotoPreset can queue a newer preset while the
					// camera is moving.
					InternalGotoPreset(preset);
					UpdateSensorValues();
					lock (m_GotoPresetThreadLock)
					{
						// The thread exits only when no request arrived during the last move. The
						// finally block then clears the id so that the next GotoPreset starts a
						// new thread.
						if (m_PresetToApply == -1) return; // Until no new presets are available
					}
				} while (true);
			}
			finally
			{
				m_GotoPresetThreadId = -1;
			}
		}

		/// <summary>
		/// Stores the current camera position and modes under this id, creating the entry when it
		/// does not exist yet.
		/// </summary>
		public override void SetPreset(Int32 Preset)
		{
			InternalSetPreset(Preset);
		}

		/// <summary>
		/// Only marks the entry inactive and saves it, so InternalGotoPreset skips it afterwards
		/// and a later SetPreset reactivates the same entry. An unknown or already inactive id
		/// changes nothing.
		/// </summary>
		public override void ClearPreset(Int32 Preset)
		{
			VideoSensorPresetSonyFcb presetConfig;
			if (m_Presets.TryGetPresetConfiguration(Preset, out presetConfig))
			{
				if (presetConfig.Active)
				{
					presetConfig.Active = false;
					presetConfig.Save();
				}
			}
		}

		public override void GotoHome()
		{
			// Home is stored as the preset with id Int32.MaxValue, so it shares the preset store
			// but never collides with a numbered preset.
			InternalGotoPreset(Int32.MaxValue);
			// Runs on the caller's thread rather than the preset worker, so it is not queued
			// behind a running GotoPreset. A missing or inactive home sends nothing but still
			// refreshes the cache.
			UpdateSensorValues();
		}

		/// <summary>
		/// Stores home in the preset store, unlike SetLastZoomPosition, which sends the camera's
		/// own "SetHome" command.
		/// </summary>
		public override void SetHome()
		{
			InternalSetPreset(Int32.MaxValue);
		}

		/// <summary>
		/// Sends the camera's "ClearHome" command with the value 0u. The home entry that SetHome
		/// wrote to the preset store is not changed here.
		/// </summary>
		public override void ClearHome()
		{
			Dictionary<String, Object> settings = new Dictionary<String, Object>();
			settings.Add("ClearHome", 0u);
			m_base.SendCommandsToDestination(settings);
		}

		public override void Reset()
		{
			PropertyNameList parameters = new PropertyNameList();
			parameters.AddPropertyName("Reset");

			// The reset command goes out first, then the full configuration is pushed so the
			// camera matches the cached settings again, and then privacy zones are re-sent.
			SetConfigToDestination(parameters);
			SetConfigToDestination(null);

			// Reset Privacy Zones
			foreach (IVideoPtzPrivacy pzpInstance in this.m_base.ReferencedVideoInput().Base.VideoPtzPrivacyList)
			{
				// Each privacy zone of the referenced video input gets a full push, since null
				// selects all of its properties.
				pzpInstance.SetConfigToDestination(null);
			}
		}

		public override Boolean SupportPtzPrivacy()
		{
			return true;
		}

		public override void SetPrivacyZone(Int32 Zone, Dictionary<String, Object> Commands)
		{
			m_base.SetPrivacyConfigToDestination(Zone, Commands);
		}

		public override Int32 PrivacyZoneCount()
		{
			return 24;
		}

		/// <summary>
		/// Pan and tilt travel through the privacy configuration path as zone 0, under the keys
		/// "CurrentPan" and "CurrentTilt".
		/// </summary>
		public override void SetPanTilt(Int32 Pan, Int32 Tilt)
		{
			Dictionary<String, Object> commands = new Dictionary<String, Object>();
			commands.Add("CurrentPan", Pan);
			commands.Add("CurrentTilt", Tilt);

			// Call the generic method that supports Pan Tilt
			m_base.SetPrivacyConfigToDestination(0, commands);
		}

		public override Boolean SupportText()
		{
			return true;
		}

		public override Int32 TextLineCount()
		{
			return 11;
		}

		/// <summary>
		/// Line is passed through without a range check against TextLineCount.
		/// </summary>
		public override void SetSensorText(Int32 Line, Dictionary<String, Object> Commands)
		{
			m_base.SetTextConfigToDestination(Line, Commands);
		}

		public override void GotoPosition(Boolean relative, Dictionary<VideoSensorCommand, Int32> Values)
		{
			m_base.GotoPosition(relative, Values);
		}

		public void SetDayNightMode(VideoSensorDayNightMode mode)
		{
			// Forcing a mode turns off automatic switching, and ICR on means night.
			this.AutoICR = false;
			this.ICR = mode == VideoSensorDayNightMode.DN_NIGHT;

			PropertyNameList properties = new PropertyNameList();
			properties.AddPropertyName("AutoICR");
			properties.AddPropertyName("ICR");

			SetConfigToDestination(properties);
		}

		/// <summary>
		/// Reports from the cached ICR flag only, so while AutoICR is on it shows the last cached
		/// state, not a fresh camera read.
		/// </summary>
		public VideoSensorDayNightMode GetDayNightMode()
		{
			if (ICR == false)
			{
				return VideoSensorDayNightMode.DN_DAY;
			}

			return VideoSensorDayNightMode.DN_NIGHT;
		}

		public override VideoSensorAvailableZoomModes AvailableZoomModes
		{
			get { return (VideoSensorAvailableZoomModes.ShutdownRestore | VideoSensorAvailableZoomModes.RestartReStore); }
		}

		public override VideoSensorAvailableFocusModes AvailableFocusModes
		{
			get { return (VideoSensorAvailableFocusModes.Auto | VideoSensorAvailableFocusModes.Manual); }
		}

		/// <summary>
		/// Sends the camera's "SetHome" command with the value 0u. SetConfigToDestination calls
		/// this after its base push when BootLastZoomLevel was changed.
		/// </summary>
		public override void SetLastZoomPosition()
		{
			Dictionary<String, Object> settings = new Dictionary<String, Object>();
			settings.Add("SetHome", 0u);
			m_base.SendCommandsToDestination(settings);
		}

		public override void UpdateVersion(Int32 romVersion)
		{
			if (romVersion != 0)
			{
				m_base.Version = String.Format("{0}.{1}.{2}.{3}", (romVersion >> 12) & 0x0f, (romVersion >> 8) & 0x0f, (romVersion >> 4) & 0x0f, romVersion & 0x0f);
			}
		}

		/// <summary>
		/// Decides whether TEMPERATURE is requested and read. It returns true here, and a derived
		/// sensor can override it.
		/// </summary>
		protected virtual Boolean HasTemperature
		{
			get { return true; }
		}

		/// <summary>
		/// Static, so every instance shares this one list, and the constructor hands it to the base
		/// as read-only.
		/// </summary>
		protected static readonly List<PtzCommandType> m_SupportedPtzCommands = new List<PtzCommandType>
		{
			PtzCommandType.FOCUS, PtzCommandType.ZOOM, PtzCommandType.IRIS,
			PtzCommandType.TRIGGER_FOCUS, PtzCommandType.AUTO_FOCUS, PtzCommandType.GOTO_POSITION,
			PtzCommandType.TRIGGER_WHITE_BALANCE, PtzCommandType.AUTO_DAY_NIGHT, PtzCommandType.BUILT_IN_PTZ_FOCUS,
			PtzCommandType.BUILT_IN_PTZ_ZOOM, PtzCommandType.DISPLAY_TEXT, PtzCommandType.BUILT_IN_PTZ_HOME,
			PtzCommandType.SET_HOME, PtzCommandType.CLEAR_HOME
		};

		/// <summary>
		/// Table that GetShutterSpeedDic picks for 720p, 720p30, 1080p and 1080p30. It has 22
		/// labels with indices running from 21 down to 0, each used once, so the reverse lookup in
		/// ShutterSpeed finds one label per index.
		/// </summary>
		protected readonly Dictionary<String, Int32> m_ShutterSpeedLut60 = new Dictionary<String, Int32>
		{
			{ "1/10000", 21 }, { "1/6000", 20 }, { "1/4000", 19 }, { "1/3000", 18 }, { "1/2000", 17 },
			{ "1/1500", 16 }, { "1/1000", 15 }, { "1/725", 14 }, { "1/500", 13 }, { "1/350", 12 },
			{ "1/250", 11 }, { "1/180", 10 }, { "1/125", 9 }, { "1/100", 8 }, { "1/90", 7 },
			{ "1/60", 6 }, { "1/30", 5 }, { "1/15", 4 }, { "1/8", 3 }, { "1/4", 2 },
			{ "1/2", 1 }, { "1/1", 0 }
		};

		/// <summary>
		/// Table for every other format. It shares indices with the 60 table, and the labels
		/// 1/10000, 1/6000, 1/1000, 1/100, 1/2 and 1/1 appear at the same index in both.
		/// </summary>
		protected readonly Dictionary<String, Int32> m_ShutterSpeedLut50 = new Dictionary<String, Int32>
		{
			{ "1/10000", 21 }, { "1/6000", 20 }, { "1/3500", 19 }, { "1/2500", 18 }, { "1/1750", 17 },
			{ "1/1250", 16 }, { "1/1000", 15 }, { "1/600", 14 }, { "1/425", 13 }, { "1/300", 12 },
			{ "1/215", 11 }, { "1/150", 10 }, { "1/120", 9 }, { "1/100", 8 }, { "1/75", 7 },
			{ "1/50", 6 }, { "1/25", 5 }, { "1/12", 4 }, { "1/6", 3 }, { "1/3", 2 },
			{ "1/2", 1 }, { "1/1", 0 }
		};

		/// <summary>
		/// The comparison ignores case, so "720P30" selects the 60 table. Any other string,
		/// including null or an unlisted format, selects the 50 table, and the initial assignment
		/// is overwritten in both branches.
		/// </summary>
		protected virtual Dictionary<String, Int32> GetShutterSpeedDic(String Format)
		{
			Dictionary<String, Int32> shutterSpeedLut = m_ShutterSpeedLut60;

			if (String.Compare(Format, "720p30", true) == 0 ||
			    String.Compare(Format, "720p", true) == 0 ||
			    String.Compare(Format, "1080p30", true) == 0 ||
			    String.Compare(Format, "1080p", true) == 0)
			{
				shutterSpeedLut = m_ShutterSpeedLut60;
			}
			else
			{
				shutterSpeedLut = m_ShutterSpeedLut50;
			}

			return shutterSpeedLut;
		}

		/// <summary>
		/// status starts null and is filled by GetConfigFromDestination through ref. Any exception,
		/// such as a missing key, is logged at debug level and swallowed: fields assigned before it
		/// keep their new values, and the rest stay unchanged.
		/// </summary>
		protected override void UpdateSensorValues()
		{
			if (ConfigurationSettings.GetInstance().IsEmulator) return;

			// IsAlive is checked because camera moves and preset threads can finish after the
			// sensor was stopped, and polling hardware then would fail.
			if (!IsAlive) return; // May be executed after Stop()

			try
			{
				Dictionary<MediaProviderRpcSensorConfig, Object> status = null;
				// The read and its timestamp are taken together under the instance lock so the
				// cached values and m_VolatileValueTs stay paired.
				lock (this)
				{
					GetConfigFromDestination(ref status);
					m_VolatileValueTs = DateTime.Now;
				}

				// Convert.ToInt32 of a null value gives 0, so a key that is present but left
				// unfilled sets the cached level to 0.
				m_base.ZoomLevel = Convert.ToInt32(status[MediaProviderRpcSensorConfig.ZOOM_LEVEL]);
				m_base.DigitalZoomLevel = Convert.ToInt32(status[MediaProviderRpcSensorConfig.DIGITAL_ZOOM_LEVEL]);
				m_base.FocusLevel = Convert.ToInt32(status[MediaProviderRpcSensorConfig.FOCUS_LEVEL]);
				m_base.IrisLevel = Convert.ToInt32(status[MediaProviderRpcSensorConfig.IRIS_LEVEL]);
				m_base.ShutterSpeed = Convert.ToInt32(status[MediaProviderRpcSensorConfig.SHUTTER_SPEED]);
				m_base.GainLevel = Convert.ToInt32(status[MediaProviderRpcSensorConfig.GAIN_LEVEL]);
				// The bright value is assigned only when the feature flag is set and the key is
				// present, and is skipped otherwise.
				if ((SupportedImagingFeatures & ImagingFeatures.BrightLevel) != 0 && status.ContainsKey(MediaProviderRpcSensorConfig.BRIGHT))
					m_base.BrightLevel = Convert.ToInt32(status[MediaProviderRpcSensorConfig.BRIGHT]);
				// The raw value is divided by 100 as a double, so 4250 becomes 42.5.
				if (HasTemperature)
					m_base.Temperature = Convert.ToInt32(status[MediaProviderRpcSensorConfig.TEMPERATURE]) / 100d;
			}
			catch (Exception e)
			{
				IonLogger.GetInstance().Log(TraceModule.MEDIA_SERVICE, TraceLevel.LEVEL_DEBUG,
					"UpdateSensorValues: {0}", e.ToString());
			}
		}

		private void InternalGotoPreset(Int32 PresetId)
		{
			VideoSensorPresetSonyFcb presetConfig;
			// Inactive or unknown presets are ignored silently. Cached AutoFocus and exposure are
			// updated before sending so later reads match the camera.
			if (m_Presets.TryGetPresetConfiguration(PresetId, out presetConfig) && presetConfig.Active)
			{
				Dictionary<String, Object> settings = new Dictionary<String, Object>();
				this.AutoFocus = presetConfig.AutoFocus;
				// The stored int is cast to the RPC enum and converted back to ExposureMode. The
				// AutomaticExposure setter then validates it and can throw InvalidRangeException
				// before anything is sent.
				this.AutomaticExposure = VideoSensorBase.ConvertBackAutomaticExposure((MediaProviderRpcSensorAutomaticExposureMode)presetConfig.AutomaticExposure);

				// The stored zoom is the precise position saved by InternalSetPreset, sent under a
				// Goto key and cast to UInt32.
				settings.Add("GotoZoom", (UInt32)presetConfig.ZoomLevel);
				settings.Add("AutoFocus", presetConfig.AutoFocus);
				// Focus is sent only for manual-focus presets, and the per-mode values mirror what
				// InternalSetPreset stored for that mode.
				if (!presetConfig.AutoFocus)
					settings.Add("GotoFocus", presetConfig.FocusLevel);
				settings.Add("AutomaticExposure", (UInt32)presetConfig.AutomaticExposure);
				// Auto mode, and any value not listed, sends nothing beyond zoom, focus and the
				// mode itself.
				switch ((MediaProviderRpcSensorAutomaticExposureMode)presetConfig.AutomaticExposure)
				{
					case MediaProviderRpcSensorAutomaticExposureMode.BRIGHT:
						settings.Add("BrightLevel", (UInt32)presetConfig.BrightLevel);
						break;
					case MediaProviderRpcSensorAutomaticExposureMode.IRIS:
						settings.Add("GotoIris", (UInt32)presetConfig.IrisLevel);
						break;
					case MediaProviderRpcSensorAutomaticExposureMode.SHUTTER:
						settings.Add("ShutterSpeed", (UInt32)presetConfig.ShutterSpeed);
						break;
					case MediaProviderRpcSensorAutomaticExposureMode.MANUAL:
						settings.Add("GainLevel", (UInt32)presetConfig.GainLevel);
						settings.Add("GotoIris", (UInt32)presetConfig.IrisLevel);
						settings.Add("ShutterSpeed", (UInt32)presetConfig.ShutterSpeed);
						break;
				}
				m_base.SendCommandsToDestination(settings);
			}
		}

		/// <summary>
		/// Takes a snapshot of the current state: precise zoom always, precise focus only in manual
		/// focus, and the levels the exposure mode uses. Fields for other modes keep whatever an
		/// earlier save stored. Any exception is written to the console and swallowed, so the entry
		/// may be changed in memory without being saved.
		/// </summary>
		private void InternalSetPreset(Int32 PresetId)
		{
			try
			{
				VideoSensorPresetSonyFcb presetConfig;
				if (!m_Presets.TryGetPresetConfiguration(PresetId, out presetConfig))
				{
					presetConfig = m_Presets.CreatePreset(PresetId);
				}
				presetConfig.Active = true;
				// Precise zoom, focus and iris positions are stored so recall can go to the exact
				// position, not the 0-100 level.
				presetConfig.ZoomLevel = m_base.PreciseZoom;
				presetConfig.AutoFocus = this.AutoFocus;
				if (!this.AutoFocus)
					presetConfig.FocusLevel = m_base.PreciseFocus;
				// The cast assumes the two exposure enums share numeric values.
				MediaProviderRpcSensorAutomaticExposureMode mode = (MediaProviderRpcSensorAutomaticExposureMode)this.AutomaticExposure;
				presetConfig.AutomaticExposure = (Int32)mode;

				switch (mode)
				{
					case MediaProviderRpcSensorAutomaticExposureMode.BRIGHT:
						// BrightLevel and GainLevel come through this class's getters, which call
						// GetSensorValue, while shutter speed is the cached m_base index.
						presetConfig.BrightLevel = this.BrightLevel;
						break;
					case MediaProviderRpcSensorAutomaticExposureMode.IRIS:
						presetConfig.IrisLevel = m_base.PreciseIris;
						break;
					case MediaProviderRpcSensorAutomaticExposureMode.SHUTTER:
						presetConfig.ShutterSpeed = m_base.ShutterSpeed;
						break;
					case MediaProviderRpcSensorAutomaticExposureMode.MANUAL:
						presetConfig.GainLevel = this.GainLevel;
						presetConfig.IrisLevel = m_base.PreciseIris;
						presetConfig.ShutterSpeed = m_base.ShutterSpeed;
						break;
				}
				presetConfig.Save();
			}
			catch (Exception e)
			{
				System.Console.WriteLine(e.ToString());
			}
		}

		/// <summary>
		/// Adds one "Zoom_W_Speed" entry unless the command is NO_COMMAND. Speed 0 sends 0 for any
		/// command. Math.Abs makes the sign of Speed irrelevant, and Math.Abs(Int32.MinValue)
		/// throws OverflowException.
		/// </summary>
		private void ProcessZoom(PtzZoomCommand Command, Int32 Speed, ref Dictionary<String, Object> Cmds)
		{
			UInt32 speed = 0;
			if (Command != PtzZoomCommand.NO_COMMAND)
			{
				if (Speed == 0)
				{
					speed = 0;
				}
				else
				{
					switch (Command)
					{
						default:
						case PtzZoomCommand.STOP:
						case PtzZoomCommand.UP_STEP:
						case PtzZoomCommand.DOWN_STEP:
							speed = 0;
							break;
						case PtzZoomCommand.WIDE:
							// Maps a speed of 1..100 to 1..8 with rounding up: 1 gives (8+92)/100
							// = 1, 50 gives (400+92)/100 = 4, 100 gives (800+92)/100 = 8. Speeds
							// above 100 give more than 8, since nothing clamps the input.
							speed = (UInt32)(( Math.Abs(Speed) * 8 + 92) / 100);
							break;
						case PtzZoomCommand.TELE:
							// Tele is sent as the two's complement of the wide value, so the sign
							// carries the direction: speed 100 gives 8, which is sent as
							// 0xFFFFFFF8.
							speed = (UInt32)(0 - ((Math.Abs(Speed) * 8 + 92) / 100));
							break;
					}
				}
				Cmds.Add("Zoom_W_Speed", speed);
			}
		}

		/// <summary>
		/// Works like ProcessZoom but under "Focus_W_Speed". Any non-zero speed first turns auto
		/// focus off in the cache and in the batch, even for STOP or step commands.
		/// </summary>
		private void ProcessFocus(PtzFocusCommand Command, Int32 Speed, ref Dictionary<String, Object> Cmds)
		{
			UInt32 speed = 0;
			if (Command != PtzFocusCommand.NO_COMMAND)
			{
				if (Speed == 0)
				{
					speed = 0;
				}
				else
				{
					if (AutoFocus == true)
					{
						AutoFocus = false;
						Cmds.Add("AutoFocus", AutoFocus);
					}

					switch (Command)
					{
						default:
						case PtzFocusCommand.STOP:
						case PtzFocusCommand.UP_STEP:
						case PtzFocusCommand.DOWN_STEP:
							speed = 0;
							break;
						case PtzFocusCommand.FAR:
							// Same 1..100 to 1..8 mapping as zoom, for example 50 gives 4. FAR is
							// positive and NEAR is the negated value wrapped into UInt32.
							speed = (UInt32)((Math.Abs(Speed) * 8 + 92) / 100);
							break;
						case PtzFocusCommand.NEAR:
							speed = (UInt32)(0 - ((Math.Abs(Speed) * 8 + 92) / 100));
							break;
					}
				}
				Cmds.Add("Focus_W_Speed", speed);
			}
		}
		/// <summary>
		/// Iris moves carry no speed: OPEN is 1, CLOSE is UInt32.MaxValue and all others are 0,
		/// under the key "Iris". Even a STOP switches an auto exposure mode to a manual iris mode,
		/// because the mode check runs before the command switch.
		/// </summary>
		private void ProcessIris(PtzIrisCommand Command, ref Dictionary<String, Object> Cmds)
		{
			UInt32 speed = 0;
			if (Command != PtzIrisCommand.NO_COMMAND)
			{
				// Manual iris ajustment commands need a manual iris exposure mode
				if (AutomaticExposure != ExposureMode.iris && AutomaticExposure != ExposureMode.manual)
				{
					// Auto becomes iris, and shutter or bright become manual. SetAutoIris uses the
					// same mapping when it turns auto iris off.
					if (AutomaticExposure == ExposureMode.auto)
					{
						AutomaticExposure = ExposureMode.iris;
					}
					else
					{
						AutomaticExposure = ExposureMode.manual;
					}
					// The changed mode is cached and sent in this batch, but it is not persisted
					// here.
					Cmds.Add("AutomaticExposure", AutomaticExposure);
				}

				switch (Command)
				{
					default:
					case PtzIrisCommand.STOP:
					case PtzIrisCommand.UP_STEP:
					case PtzIrisCommand.DOWN_STEP:
						speed = 0;
						break;
					case PtzIrisCommand.OPEN:
						speed = 1;
						break;
					case PtzIrisCommand.CLOSE:
						// CLOSE is -1 as unsigned and OPEN is +1, and STOP and the step commands
						// send 0.
						speed = UInt32.MaxValue;
						break;
				}
				Cmds.Add("Iris", speed);
			}
		}
	}
}
