/*
 * Temperature sample reusing the single-integer decoder. Temperature returns the decoded Value
 * unchanged.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using System.Resources;

namespace Ion.Services.Core
{
  public class SensorDataTemperature : Ion.Services.Core.SensorDataInt
  {
    internal SensorDataTemperature() : base(global::Ion.Framework.Core.SensoryDeviceManager.SensorType.TEMPERATURE_DEPRECATED) { }

    public int Temperature => Value;
  }
}
