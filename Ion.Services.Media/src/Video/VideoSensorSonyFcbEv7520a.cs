/*
 * Adapts the VideoSensorSonyFcbEv7520 wrapper. BrightLevel is unregistered and the Bright flag
 * masked out, automatic exposure offers four modes, and independent 2D/3D noise reduction is
 * reported as available. On null, SetConfigToDestination builds a full default list that includes
 * the separate 2D and 3D noise-reduction settings, then delegates to the base. After such a full
 * push it may send AutoICR and ICR through the base two more times.
 */
using Ion.Framework;
using Ion.Framework.Helpers;

namespace Ion.Services.Media.Video
{
	public class VideoSensorSonyFcbEv7520a : VideoSensorSonyFcbEv7520
	{
		public VideoSensorSonyFcbEv7520a(VideoSensorBase videoSourceBase) : base(videoSourceBase)
		{
			// This keeps registration in step with the Bright flag masked out of
			// SupportedImagingFeatures.
			RemovePropertyRegInfo("BrightLevel");
		}

		#region Properties

		public override ImagingFeatures SupportedImagingFeatures
		{
			get
			{
				// The AND NOT clears only Bright and keeps the other inherited flags.
				return base.SupportedImagingFeatures & ~ImagingFeatures.Bright;
			}
		}

		#endregion

		#region Possible Values

		public override string AutomaticExposurePossibleValues
		{
			// This list replaces the inherited list rather than extending it.
			get { return "auto,shutter,iris,manual"; }
		}

		/// <summary>
		/// Returns true for every instance of this model, without querying the device.
		/// </summary>
		public override bool NRIndependent2d3dAvailable()
		{
			return true;
		}

		#endregion

		#region Methods

		public override void SetConfigToDestination(PropertyNameList propNameList)
		{
			// Records whether the caller passed null, so the AutoICR sequence below runs only
			// after a full push and never for a partial list.
			bool isResetCalled = false;
			if (propNameList == null)
			{
				isResetCalled = true;
				propNameList = new PropertyNameList();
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
				propNameList.AddPropertyName("NoiseReductionIndependent2d3d");
				propNameList.AddPropertyName("NoiseReduction2d");
				propNameList.AddPropertyName("NoiseReduction3d");
				propNameList.AddPropertyName("HighSensitivity");
				propNameList.AddPropertyName("ColorGain");
				propNameList.AddPropertyName("GainLimit");
				propNameList.AddPropertyName("BacklightCompensation");
			}

			// The full push runs first; the extra sends below check AutoICR as it stands after
			// this call.
			base.SetConfigToDestination(propNameList);


			//Sony FCB-EV7520A lose the zoom in case the camera reset when AutoICR is set to true.
			//It's a device sub version bug. Work around : AutoICR to false and ICR to true  
			if (isResetCalled && BootLastZoomLevel && AutoICR)
			{
				// First pass: AutoICR off and ICR on, sent as a two-name list so that only these
				// two settings reach the base.
				this.AutoICR = false;
				this.ICR = true;
				PropertyNameList propNameList_LastZoomLevel = new PropertyNameList();
				propNameList_LastZoomLevel.AddPropertyName("AutoICR");
				propNameList_LastZoomLevel.AddPropertyName("ICR");
				base.SetConfigToDestination(propNameList_LastZoomLevel);

				// The second pass sets AutoICR true and ICR false, so the object ends in that
				// state whatever ICR held before the call.
				this.AutoICR = true;
				this.ICR = false;
				PropertyNameList propNameList_AutoICR = new PropertyNameList();
				propNameList_AutoICR.AddPropertyName("AutoICR");
				propNameList_AutoICR.AddPropertyName("ICR");
				base.SetConfigToDestination(propNameList_AutoICR);
			}
		}

		#endregion
	}
}
