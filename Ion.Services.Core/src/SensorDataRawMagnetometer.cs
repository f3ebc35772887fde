/*
 * Raw magnetometer sample built on the three-axis decoder, which leaves its integers unscaled.
 */
using Ion.Framework.Core;

namespace Ion.Services.Core
{
  public class SensorDataRawMagnetometer : Ion.Services.Core.SensorData3AxisVector
  {
    internal SensorDataRawMagnetometer() : base(global::Ion.Framework.Core.SensoryDeviceManager.SensorType.RAW_MAGNETOMETER) { }
  }
}
