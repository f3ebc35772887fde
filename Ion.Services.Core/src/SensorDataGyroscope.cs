/*
 * Gyroscope sample built on the three-axis decoder. Each raw integer is scaled by one millionth,
 * so 1500000 reads as 1.5.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using System.Resources;

namespace Ion.Services.Core
{
  public class SensorDataGyroscope : Ion.Services.Core.SensorData3AxisVector
  {
    internal SensorDataGyroscope() : base(global::Ion.Framework.Core.SensoryDeviceManager.SensorType.GYROSCOPE) { }

    protected override double ScalingFactor => 0.000001;
  }
}
