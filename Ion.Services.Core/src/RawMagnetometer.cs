/*
 * Defines a three-axis raw magnetometer device on Base3AxisVector that registers its component
 * attributes with the service manager on construction.
 */
using Ion.Framework.Core;
using System.Collections.Generic;
using ServiceManager = Ion.Framework.Core.ServiceManager;

namespace Ion.Services.Core
{
  /// <summary>
  /// Raw magnetometer device with no calibration: ParseCalibration returns null.
  /// </summary>
  class RawMagnetometer : Base3AxisVector
  {
    public RawMagnetometer() : base("system.rawmagnetometer", "RawMagnetometer", global::Ion.Framework.Core.SensoryDeviceManager.SensorType.RAW_MAGNETOMETER)
    {
      // The using alias binds ServiceManager to Ion.Framework.Core, so this call reaches the
      // framework's shared instance.
      ServiceManager.GetInstance().RegisterComponentAttributes(this);
    }

    protected override List<int> ParseCalibration(string CalibrationString)
    {
      return null;
    }
  }
}
