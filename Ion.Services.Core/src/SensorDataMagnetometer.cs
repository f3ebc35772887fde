/*
 * Magnetometer sample built on the three-axis decoder, with the raw integers left unscaled.
 */
using Ion.Framework.Core;

namespace Ion.Services.Core
{
  public class SensorDataMagnetometer : Ion.Services.Core.SensorData3AxisVector
  {
    internal SensorDataMagnetometer() : base(global::Ion.Framework.Core.SensoryDeviceManager.SensorType.MAGNETOMETER) { }
  }
}
