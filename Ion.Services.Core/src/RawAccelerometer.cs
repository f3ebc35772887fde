/*
 * Defines a three-axis raw accelerometer device that inherits its axis handling from
 * Base3AxisVector and registers itself with the service manager when it is constructed.
 */
using Ion.Framework;
using Ion.Framework.Core;
using System.Collections.Generic;
using System.Resources;

namespace Ion.Services.Core
{
  /// <summary>
  /// Raw accelerometer device with no calibration: ParseCalibration returns null.
  /// </summary>
  class RawAccelerometer : Base3AxisVector
  {

    public RawAccelerometer() : base("system.rawaccelerometer","RawAccelerometer", global::Ion.Framework.Core.SensoryDeviceManager.SensorType.RAW_ACCELEROMETER)
    {
      // The base constructor has already run at this point, so the device is set up before it is
      // registered.
      ServiceManager.GetInstance().RegisterComponentAttributes(this);
    }

    protected override List<int> ParseCalibration(string CalibrationString)
    {
      return null;
    }
  }
}
