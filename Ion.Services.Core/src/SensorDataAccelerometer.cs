/*
 * Parses accelerometer packets through the three-axis base class and only overrides the scaling
 * factor applied to the integer axes.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using System.Resources;

namespace Ion.Services.Core
{
  /// <summary>
  /// Accelerometer axes arrive in millionths, so 1500000 becomes 1.5.
  /// </summary>
  public class SensorDataAccelerometer : Ion.Services.Core.SensorData3AxisVector
  {
    /// <summary>
    /// The internal constructor keeps creation inside this assembly.
    /// </summary>
    internal SensorDataAccelerometer() : base(global::Ion.Framework.Core.SensoryDeviceManager.SensorType.ACCELEROMETER) { }

    protected override double ScalingFactor => 0.000001;
  }
}
