/*
 * Adds image stabilization to the VideoSensorSonyFcbEv7100 wrapper. The constructor registers
 * ImageStabilization after the base constructor's registrations, and the feature getter ORs its
 * flag into the inherited set. The property forwards reads and writes to m_base.
 * SetConfigToDestination fills in a default list on null, then delegates to the base.
 */
using Ion.Framework;
using Ion.Framework.Helpers;

namespace Ion.Services.Media.Video
{
	public class VideoSensorSonyFcbEv7500 : VideoSensorSonyFcbEv7100
	{
		public VideoSensorSonyFcbEv7500(VideoSensorBase videoSourceBase) : base(videoSourceBase)
		{
			// This registration is unconditional, while the base constructor's registrations
			// depend on m_base.NoSensorControl.
			AddPropertyRegInfo("ImageStabilization");
		}

		#region Properties

		public override ImagingFeatures SupportedImagingFeatures
		{
			// The flag is ORed onto whatever the base getter returns, including its None result
			// when NoSensorControl is set.
			get { return base.SupportedImagingFeatures | ImagingFeatures.ImageStabilization; }
		}

		/// <summary>
		/// Values pass to m_base with no check in this class.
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
		#endregion

		#region Methods

		public override void SetConfigToDestination(Ion.Framework.PropertyNameList propNameList)
		{
			// The order matches the VideoSensorSonyFcbEv7100 list, with ImageStabilization added
			// after Defog and GainLimit added before BacklightCompensation.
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
				propNameList.AddPropertyName("WideDynamicRange");
				propNameList.AddPropertyName("WDBrightLevel");
				propNameList.AddPropertyName("WDBrightCompensation");
				propNameList.AddPropertyName("WDBrightCompensationLevel");
				propNameList.AddPropertyName("NoiseReduction");
				propNameList.AddPropertyName("HighSensitivity");
				propNameList.AddPropertyName("ColorGain");
				propNameList.AddPropertyName("GainLimit");
				propNameList.AddPropertyName("BacklightCompensation");
			}

			base.SetConfigToDestination(propNameList);
		}

		#endregion
	}
}
