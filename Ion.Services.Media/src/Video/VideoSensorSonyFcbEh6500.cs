/*
 * Adds image stabilization to the VideoSensorSonyFcbEh6300 wrapper. The constructor registers the
 * property, the feature getter adds its flag, and the property reads and writes straight through
 * to m_base. When SetConfigToDestination receives null it builds a default property list and then
 * passes that list to the base.
 */
using Ion.Framework;
using Ion.Framework.Helpers;

namespace Ion.Services.Media.Video
{
	public class VideoSensorSonyFcbEh6500 : VideoSensorSonyFcbEh6300
	{
		public VideoSensorSonyFcbEh6500(VideoSensorBase videoSourceBase) : base(videoSourceBase)
		{
			// The base constructor has already run, so this registration is added to the ones it
			// made.
			AddPropertyRegInfo("ImageStabilization");
		}

		#region Properties

		public override ImagingFeatures SupportedImagingFeatures
		{
			// The bitwise OR keeps every inherited flag and adds ImageStabilization, so a subclass
			// can keep extending the set the same way.
			get { return base.SupportedImagingFeatures | ImagingFeatures.ImageStabilization; }
		}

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
			// Null means push every setting, so this method decides which names are sent and in
			// what order.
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
				propNameList.AddPropertyName("WideDynamicRange");
				propNameList.AddPropertyName("UseTransparentSerialPort");
				propNameList.AddPropertyName("DigitalZoomEnable");
				propNameList.AddPropertyName("ZoomLevel");
				// DigitalZoomEnable is read when the call is made, so DigitalZoomLevel is only
				// pushed while digital zoom is enabled.
				if (DigitalZoomEnable)
					propNameList.AddPropertyName("DigitalZoomLevel");
				propNameList.AddPropertyName("ImageStabilization");
				propNameList.AddPropertyName("ColorGain");
				propNameList.AddPropertyName("GainLimit");
				propNameList.AddPropertyName("BacklightCompensation");
			}

			// A list passed in by the caller goes to the base unchanged.
			base.SetConfigToDestination(propNameList);
		}

		#endregion
	}
}
