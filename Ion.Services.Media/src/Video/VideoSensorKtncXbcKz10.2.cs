/*
 * Defines a sensor type derived from VideoSensorSonyFcbEh6300. It overrides the feature,
 * sensor-format, white-balance and gain-limit lists to return null. It adds two operator-level
 * properties with fixed values, and its push of configuration to the device does nothing.
 */
using Ion.Common;
using Ion.Framework;
using Ion.Services.Media.Data;

namespace Ion.Services.Media.Video
{
	public class VideoSensorKtncXbcKz10 : VideoSensorSonyFcbEh6300
	{
		public override ImagingFeatures SupportedImagingFeatures
		{ get { return null; } }

		public override string SensorFormatPossibleValues
		{
			get
			{
				return null;
			}
		}
		public override string WhiteBalancePossibleValues
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// The attribute declares a range of 0 to 5. The getter always returns 0 and the setter
		/// drops the value, so a write never shows up in a later read.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName = "#.noisereduction",
			MinValue = 0, MaxValue = 5,
			ReadAccess = UserRole.Operator, WriteAccess = UserRole.Operator,
			HttpServiceName = "media", ServiceName = "VideoInputManagerService",
			IsCodeDefined = true)]
		public virtual int NoiseReduction { get { return 0; } set { } }
		/// <summary>
		/// Reads always yield true, and any assigned value is ignored.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName = "#.highsensitivity",
			ReadAccess = UserRole.Operator, WriteAccess = UserRole.Operator,
			HttpServiceName = "media", ServiceName = "VideoInputManagerService",
			IsCodeDefined = true)]
		public virtual bool HighSensitivity { get { return true; } set { } }

		public override string GainLimitPossibleValues
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// This override has an empty body and does not call the base method, so no property in
		/// propNameList reaches the device.
		/// </summary>
		public override void SetConfigToDestination(PropertyNameList propNameList)
		{
		}
	}
}
