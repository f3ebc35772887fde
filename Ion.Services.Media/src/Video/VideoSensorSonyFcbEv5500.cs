/*
 * Adds image stabilization to the VideoSensorSonyFcbEv7100 wrapper and replaces its format list
 * with two 720p formats. The constructor registers ImageStabilization, the feature getter ORs in
 * its flag, and the property forwards to m_base. SetConfigToDestination fills a default list on
 * null, then delegates to the base.
 */
using System;
using Ion.Framework;
using Ion.Framework.Helpers;

namespace Ion.Services.Media.Video
{
	public class VideoSensorSonyFcbEv5500 : VideoSensorSonyFcbEv7100
	{
		public VideoSensorSonyFcbEv5500(VideoSensorBase videoSourceBase) : base(videoSourceBase)
		{
			// This registration is unconditional, unlike the base constructor's registrations,
			// which are skipped when m_base.NoSensorControl is set.
			AddPropertyRegInfo("ImageStabilization");
		}

		#region Properties

		public override ImagingFeatures SupportedImagingFeatures
		{
			// The flag is ORed onto whatever the base getter returns, including its None result.
			get { return base.SupportedImagingFeatures | ImagingFeatures.ImageStabilization; }
		}

		#endregion
		#region Possible Values

		public override string SensorFormatPossibleValues
		{
			// Because base is not called, this list replaces the inherited one, so the
			// board-dependent 1080p entries from VideoSensorSonyFcbEv7100 never appear.
			get { return String.Format("{0},{1}", "720p", "720p50"); }
		}

		#endregion

		/// <summary>
		/// Values pass to m_base with no range check here.
		/// </summary>
		[Property(ComponentAttributeName = "#.imagestabilization", ReadAccess = 4, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
		public virtual bool ImageStabilization
		{
			get
			{
				return m_base.ImageStabilization;
			}
			set
			{
				m_base.ImageStabilization = value;
			}
		}

		#region Methods

		public override void SetConfigToDestination(Ion.Framework.PropertyNameList propNameList)
		{
			// Null requests the full default set. This list has no HighSensitivity or GainLimit
			// entry.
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
				if (DigitalZoomEnable)
					propNameList.AddPropertyName("DigitalZoomLevel");
				propNameList.AddPropertyName("Defog");
				propNameList.AddPropertyName("ImageStabilization");
				// This list sends WideDynamicRangeFcbEv where the sibling models send
				// WideDynamicRange.
				propNameList.AddPropertyName("WideDynamicRangeFcbEv");
				propNameList.AddPropertyName("WDBrightLevel");
				propNameList.AddPropertyName("WDBrightCompensation");
				propNameList.AddPropertyName("WDBrightCompensationLevel");
				propNameList.AddPropertyName("NoiseReduction");
				propNameList.AddPropertyName("ColorGain");
				propNameList.AddPropertyName("BacklightCompensation");
			}

			base.SetConfigToDestination(propNameList);
		}


		#endregion
	}
}
