/*
 * Restores noise reduction on top of the VideoSensorSonyFcbEs8230 wrapper, which had removed it.
 * The constructor registers NoiseReduction again after the base constructor unregistered it, and
 * the feature getter ORs the flag back in after the base cleared it. The class also narrows the
 * iris and bright ranges. When called with null it pushes a default list that includes
 * NoiseReduction, then delegates to the base.
 */
using Ion.Framework;
using Ion.Framework.Helpers;

namespace Ion.Services.Media.Video
{
	public class VideoSensorSonyFcbEr8530 : VideoSensorSonyFcbEs8230
	{
		public VideoSensorSonyFcbEr8530(VideoSensorBase videoSourceBase) : base(videoSourceBase)
		{
			// The property is re-added after VideoSensorSonyFcbEs8230's RemovePropertyRegInfo
			// call, because base constructors run first.
			AddPropertyRegInfo("NoiseReduction");
		}

		public override ImagingFeatures SupportedImagingFeatures
		{
			// This flag was cleared by the base getter, so it is ORed in again here.
			get { return base.SupportedImagingFeatures | ImagingFeatures.NoiseReduction; }
		}

		#region Possible Values

		public override string IrisLevelPossibleValues
		{
			// This range replaces the base range of 5 - 21.
			get { return "0 - 25"; }
		}

		public override string BrightLevelPossibleValues
		{
			get
			{
				// The range depends on HighSensitivity at the time of the read: 0 - 41 when it is
				// on and 0 - 37 when it is off. Both bounds are four steps above the
				// VideoSensorSonyFcbEs8230 ranges.
				return HighSensitivity ? "0 - 41" : "0 - 37";
			}
		}

		#endregion

		#region Methods

		public override void SetConfigToDestination(Ion.Framework.PropertyNameList propNameList)
		{
			// Null requests the full default set. Unlike the base list, this one sends
			// NoiseReduction between WDBrightCompensationLevel and HighSensitivity.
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
