/*
 * Defines a variant of VideoSensorSonyFcbEh6300 whose sensor-format list is null and whose
 * configuration push does nothing.
 */
using Ion.Common;
using Ion.Framework;
using Ion.Services.Media.Data;

namespace Ion.Services.Media.Video
{
	public class VideoSensorSonyFcbEh3150 : VideoSensorSonyFcbEh6300
	{
		public override string SensorFormatPossibleValues
		{
			get
			{
				return null;
			}
		}

		public override void SetConfigToDestination(PropertyNameList propNameList)
		{
		}
	}
}
