/*
 * Extends the VideoSensorSonyFcbEh6300 wrapper with defog, wide-dynamic-range bright tuning, noise
 * reduction and high sensitivity. Each is a property that checks its value and writes through to
 * m_base. Both the registration and the feature flags depend on m_base.NoSensorControl: when it is
 * set, nothing extra is registered and the feature set becomes None. The format list gains 1080p
 * and 1080p50 only for certain board and product combinations. SetConfigToDestination supplies a
 * default list on null before delegating.
 */
using System;
using Ion.Framework;
using Ion.Framework.Helpers;

namespace Ion.Services.Media.Video
{
	public class VideoSensorSonyFcbEv7100 : VideoSensorSonyFcbEh6300
	{
		public VideoSensorSonyFcbEv7100(VideoSensorBase videoSourceBase) : base(videoSourceBase)
		{
			// With NoSensorControl set, these six properties stay unregistered, which mirrors the
			// getter below reporting no features at all.
			if (!m_base.NoSensorControl)
			{
				AddPropertyRegInfo("Defog");
				AddPropertyRegInfo("WDBrightLevel");
				AddPropertyRegInfo("WDBrightCompensation");
				AddPropertyRegInfo("WDBrightCompensationLevel");
				AddPropertyRegInfo("NoiseReduction");
				AddPropertyRegInfo("HighSensitivity");				
			}
		}

		#region Properties

		public override ImagingFeatures SupportedImagingFeatures
		{
			get
			{
				ImagingFeatures features = base.SupportedImagingFeatures;
				// When NoSensorControl is set the result is None, which discards even the
				// inherited flags. Subclasses then OR their own flags onto this result.
				if (!m_base.NoSensorControl)
					features |= ImagingFeatures.Defog | ImagingFeatures.WideDynamicRange
					| ImagingFeatures.NoiseReduction | ImagingFeatures.HighSensitivity;
				else
					features = ImagingFeatures.None;
				return features;
			}
		}

		#endregion
		#region Possible Values

		public override string SensorFormatPossibleValues
		{
			get
			{
				string possibleValues = base.SensorFormatPossibleValues;
				// The board type comes from the board id of the referenced video input, and the
				// product id from a parameterless call; both are read on every access.
				Ion.Framework.BoardInfoBoardType boardType = Ion.Framework.BoardInfoWrapper.GetBoardType(
					(Ion.Framework.BoardInfoBoard)m_base.ReferencedVideoInput().BoardId);
				Ion.Framework.BoardInfoProductId productId = Ion.Framework.BoardInfoWrapper.GetProductId();
				// 1080p and 1080p50 are appended for any Xf board, and for an Xf2 board only when
				// the product is SHO_4000_100. Otherwise the inherited list is returned unchanged.
				if (boardType == Ion.Framework.BoardInfoBoardType.Xf || (boardType == Ion.Framework.BoardInfoBoardType.Xf2
					&& productId == Ion.Framework.BoardInfoProductId.SHO_4000_100))
				{
					possibleValues += String.Format(",{0},{1}", "1080p", "1080p50");
				}
				return possibleValues;
			}
		}

		/// <summary>
		/// This list replaces the base list; VideoSensorSonyFcbEs8230 narrows it again to off,veon.
		/// </summary>
		public override string WideDynamicRangePossibleValues
		{
			get
			{
				return "on,off,veon";
			}
		}

		[Property(ComponentAttributeName = "#.defog", PossibleValues = "DefogPossibleValues", IsPossibleValuesDynamic = true, ReadAccess = 4, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
		public virtual string Defog
		{
			get
			{
				return m_base.Defog;
			}
			set
			{
				// A value that CheckStringPossibleValue rejects against DefogPossibleValues throws
				// before m_base is changed.
				if (!AttributeValidation.CheckStringPossibleValue(value, DefogPossibleValues))
					throw new InvalidRangeException();
				m_base.Defog = value;
			}
		}

		/// <summary>
		/// The Defog setter reads this on every call, so an override changes which values it
		/// accepts.
		/// </summary>
		public virtual string DefogPossibleValues
		{
			get { return "off,on"; }
		}

		#endregion

		[Property(ComponentAttributeName = "#.wdbrightlevel", MinValue = 0, MaxValue = 6, ReadAccess = 4, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
		public virtual int WDBrightLevel
		{
			get
			{
				return m_base.WDBrightLevel;
			}
			set
			{
				// The inclusive range 0 to 6 matches MinValue and MaxValue in the attribute; -1 or
				// 7 throws and leaves m_base unchanged.
				if ((value < 0) || (value > 6))
					throw new InvalidRangeException();
				m_base.WDBrightLevel = value;
			}
		}

		[Property(ComponentAttributeName = "#.wdbrightcompensation", MinValue = 0, MaxValue = 3, ReadAccess = 4, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
		public virtual int WDBrightCompensation
		{
			get
			{
				return m_base.WDBrightCompensation;
			}
			set
			{
				// The inclusive range is 0 to 3, matching the attribute.
				if ((value < 0) || (value > 3))
					throw new InvalidRangeException();
				m_base.WDBrightCompensation = value;
			}
		}

		[Property(ComponentAttributeName = "#.wdbrightcompensationlevel", MinValue = 0, MaxValue = 2, ReadAccess = 4, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
		public virtual int WDBrightCompensationLevel
		{
			get
			{
				return m_base.WDBrightCompensationLevel;
			}
			set
			{
				// The inclusive range is 0 to 2, matching the attribute.
				if ((value < 0) || (value > 2))
					throw new InvalidRangeException();
				m_base.WDBrightCompensationLevel = value;
			}
		}

		[Property(ComponentAttributeName = "#.noisereduction", MinValue = 0, MaxValue = 5, ReadAccess = 4, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
		public virtual int NoiseReduction
		{
			get
			{
				return m_base.NoiseReduction;
			}
			set
			{
				// The inclusive range is 0 to 5, matching the attribute.
				if ((value < 0) || (value > 5))
					throw new InvalidRangeException();
				m_base.NoiseReduction = value;
			}
		}

		[Property(ComponentAttributeName = "#.highsensitivity", ReadAccess = 4, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
		public virtual bool HighSensitivity
		{
			get
			{
				return m_base.HighSensitivity;
			}
			set
			{
				m_base.HighSensitivity = value;
			}
		}

		#region Methods

		public override void SetConfigToDestination(Ion.Framework.PropertyNameList propNameList)
		{
			// Null requests the full default set. Unlike VideoSensorSonyFcbEv7500, this list has
			// no ImageStabilization or GainLimit entry.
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
				// DigitalZoomLevel is sent only while digital zoom is enabled at the time of the
				// call.
				if (DigitalZoomEnable)
					propNameList.AddPropertyName("DigitalZoomLevel");
				propNameList.AddPropertyName("Defog");
				propNameList.AddPropertyName("WideDynamicRange");
				propNameList.AddPropertyName("WDBrightLevel");
				propNameList.AddPropertyName("WDBrightCompensation");
				propNameList.AddPropertyName("WDBrightCompensationLevel");
				propNameList.AddPropertyName("NoiseReduction");
				propNameList.AddPropertyName("HighSensitivity");
				propNameList.AddPropertyName("ColorGain");
				propNameList.AddPropertyName("BacklightCompensation");
			}

			base.SetConfigToDestination(propNameList);
		}

		#endregion
	}
}
