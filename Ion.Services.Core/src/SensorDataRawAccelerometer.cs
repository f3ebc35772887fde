/*
 * Raw accelerometer sample built on the three-axis decoder. Each raw integer is scaled by one
 * millionth, so 9810000 reads as 9.81.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using System.Resources;

namespace Ion.Services.Core
{
  public class SensorDataRawAccelerometer : Ion.Services.Core.SensorData3AxisVector
  {
    internal SensorDataRawAccelerometer() : base(global::Ion.Framework.Core.SensoryDeviceManager.SensorType.RAW_ACCELEROMETER) { }

    protected override double ScalingFactor => 0.000001;
  }
}
