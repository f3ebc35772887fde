using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using System.Resources;

namespace Ion.Services.Core
{
  /// <summary>
  /// Radar distance as a raw integer; RadarSensor publishes it as ZAxisNeg in mm.
  /// </summary>
  public class SensorDataRadar : Ion.Services.Core.SensorDataInt
  {
    internal SensorDataRadar() : base(global::Ion.Framework.Core.SensoryDeviceManager.SensorType.RADAR) { }

    /// <summary>
    /// Z axis distance signed down (down is negative)
    /// </summary>
    public int ZAxisNeg => Value;
  }
}
