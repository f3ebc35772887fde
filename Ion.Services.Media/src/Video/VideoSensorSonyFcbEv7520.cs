/*
 * Adds split 2D/3D noise reduction, highlight correction and a wider defog list on top of the
 * inherited sensor settings. Each setting forwards to m_base, and the integer setters first pass
 * the value to AttributeValidation.Validate under the attribute's component name. The constructor
 * reads the ROM version once into m_RomVersion. NRIndependent2d3dAvailable compares it and drives
 * three things: the 2D/3D registrations, their IsAttributeActiveProperty and whether
 * SetConfigToDestination sends those values.
 */
using System;
using Ion.Framework;
using Ion.Framework.Helpers;

namespace Ion.Services.Media.Video
{
	/// <summary>
	/// Adds the split 2D/3D noise reduction and highlight correction settings. The 2D/3D settings
	/// are only available from a certain ROM version on.
	/// </summary>
	public class VideoSensorSonyFcbEv7520 : VideoSensorSonyFcbEv7500
	{		
		/// <summary>
		/// Assigned only in the constructor. For example, a ROM version of 1535 makes
		/// NRIndependent2d3dAvailable return false, and 1536 makes it return true.
		/// </summary>
		private int m_RomVersion;

		public VideoSensorSonyFcbEv7520(VideoSensorBase videoSourceBase) : base(videoSourceBase)
		{
			// The ROM version is read once, here, so the 2D/3D availability check below never
			// reads it again later.
			m_RomVersion = GetRomVersion();
			// These three registrations depend on the availability check, so on older ROMs they
			// stay inactive.
			AddPropertyRegInfo("NoiseReductionIndependent2d3d", new Func<bool>(NRIndependent2d3dAvailable));
			AddPropertyRegInfo("NoiseReduction2d", new Func<bool>(NRIndependent2d3dAvailable));
			AddPropertyRegInfo("NoiseReduction3d", new Func<bool>(NRIndependent2d3dAvailable));
			// The highlight correction settings have no availability check, so they are registered
			// on every ROM version.
			AddPropertyRegInfo("HighlightCorrectionLevel");
			AddPropertyRegInfo("HighlightCorrectionMaskLevel");
		}

		#region Possible Values

		/// <summary>
		/// Replaces the inherited "off,on" list. A Defog setter that checks DefogPossibleValues, as
		/// the one in VideoSensorSonyFcbEv7100 does, accepts "low", "mid" and "high" and rejects
		/// "on".
		/// </summary>
		public override string DefogPossibleValues
		{
			get { return "off,low,mid,high"; }
		}

		public virtual bool NRIndependent2d3dAvailable()
		{
			// ROM 1536 (0x600) and later support independent 2D/3D noise reduction.
			return m_RomVersion >= 1536; //in hexa: 0x600
		}	

		#endregion

		/// <summary>
		/// IsAttributeActiveProperty names the same method used as the registration condition, so
		/// the attribute and its registration switch on and off together. The bool is forwarded
		/// without validation.
		/// </summary>
		[Property(ComponentAttributeName = "#.noisereductionindependent2d3d", ReadAccess = 4, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "NRIndependent2d3dAvailable")]
		public virtual bool NoiseReductionIndependent2d3d
		{
			get
			{
				return m_base.NoiseReductionIndependent2d3d;
			}
			set
			{
				m_base.NoiseReductionIndependent2d3d = value;
			}
		}

		[Property(ComponentAttributeName = "#.noisereduction2d", MinValue = 0, MaxValue = 5, ReadAccess = 4, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "NRIndependent2d3dAvailable")]
		public virtual int NoiseReduction2d
		{
			get
			{
				return m_base.NoiseReduction2d;
			}
			set
			{
				// This is checked against the attribute's MinValue and MaxValue, which give a
				// range of 0-5.
				AttributeValidation.Validate(this, ComponentName + ".noisereduction2d", value);
				m_base.NoiseReduction2d = value;
			}
		}

		[Property(ComponentAttributeName = "#.noisereduction3d", MinValue = 0, MaxValue = 5, ReadAccess = 4, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "NRIndependent2d3dAvailable")]
		public virtual int NoiseReduction3d
		{
			get
			{
				return m_base.NoiseReduction3d;
			}
			set
			{
				// Validated against the same 0-5 range as the 2D value.
				AttributeValidation.Validate(this, ComponentName + ".noisereduction3d", value);
				m_base.NoiseReduction3d = value;
			}
		}

		[Property(ComponentAttributeName = "#.highlightcorrectionlevel", MinValue = 0, MaxValue = 3, ReadAccess = 4, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
		public virtual int HighlightCorrectionLevel
		{
			get
			{
				return m_base.HighlightCorrectionLevel;
			}
			set
			{
				// The accepted range of 0-3 comes from MinValue and MaxValue in the attribute
				// above, so changing the attribute changes what this setter accepts.
				AttributeValidation.Validate(this, ComponentName + ".highlightcorrectionlevel", value);
				m_base.HighlightCorrectionLevel = value;
			}
		}

		[Property(ComponentAttributeName = "#.highlightcorrectionmasklevel", MinValue = 0, MaxValue = 3, ReadAccess = 4, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
		public virtual int HighlightCorrectionMaskLevel
		{
			get
			{
				return m_base.HighlightCorrectionMaskLevel;
			}
			set
			{
				// Like the correction level, this is limited to 0-3 by the attribute's bounds.
				AttributeValidation.Validate(this, ComponentName + ".highlightcorrectionmasklevel", value);
				m_base.HighlightCorrectionMaskLevel = value;
			}
		}


		#region Methods

		/// <summary>
		/// The default list here adds ImageStabilization after Defog, the highlight correction
		/// values after noise reduction and GainLimit after ColorGain. A non-null list is passed to
		/// the base unchanged, in the caller's order.
		/// </summary>
		public override void SetConfigToDestination(Ion.Framework.PropertyNameList propNameList)
		{
			if (propNameList == null)
			{
				propNameList = new Ion.Framework.PropertyNameList();
				propNameList.AddPropertyName("SensorFormat");
				propNameList.AddPropertyName("Mirror");
				propNameList.AddPropertyName("AutoICR");
				propNameList.AddPropertyName("ICR");
				propNameList.AddPropertyName("AutoICRThresholdLevel");
				propNameList.AddPropertyName("WhiteBalance");
				propNameList.AddPropertyName("AutomaticExposure");
				propNameList.AddPropertyName("AutoFocus");				
				propNameList.AddPropertyName("UseTransparentSerialPort");
				propNameList.AddPropertyName("DigitalZoomEnable");				
				propNameList.AddPropertyName("ZoomLevel");
				// DigitalZoomEnable is read when this method is called. Its level is listed after
				// both the enable switch and ZoomLevel.
				if (DigitalZoomEnable)
					propNameList.AddPropertyName("DigitalZoomLevel");
				propNameList.AddPropertyName("Defog");
				propNameList.AddPropertyName("ImageStabilization");
				propNameList.AddPropertyName("WideDynamicRange");
				propNameList.AddPropertyName("WDBrightLevel");
				propNameList.AddPropertyName("WDBrightCompensation");
				propNameList.AddPropertyName("WDBrightCompensationLevel");
				propNameList.AddPropertyName("NoiseReduction");
				// The 2D/3D values are only sent when the ROM supports them.
				if (NRIndependent2d3dAvailable())
				{
					propNameList.AddPropertyName("NoiseReductionIndependent2d3d");
					propNameList.AddPropertyName("NoiseReduction2d");
					propNameList.AddPropertyName("NoiseReduction3d");
				}
				propNameList.AddPropertyName("HighlightCorrectionLevel");
				propNameList.AddPropertyName("HighlightCorrectionMaskLevel");
				propNameList.AddPropertyName("HighSensitivity");
				propNameList.AddPropertyName("ColorGain");
				propNameList.AddPropertyName("GainLimit");
				propNameList.AddPropertyName("BacklightCompensation");
			}

			// The base always receives a non-null list here, so any default list of its own is
			// bypassed.
			base.SetConfigToDestination(propNameList);
		}

		#endregion
	}
}
