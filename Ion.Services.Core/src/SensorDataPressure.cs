/*
 * Reads a single fixed-point pressure value through SensorDataDouble and exposes it under the name
 * Pressure.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using System.Resources;

namespace Ion.Services.Core
{
  /// <summary>
  /// Pressure as a fixed-point double; 1013250 becomes 101.325.
  /// </summary>
  public class SensorDataPressure : Ion.Services.Core.SensorDataDouble
  {
    internal SensorDataPressure() : base(global::Ion.Framework.Core.SensoryDeviceManager.SensorType.PRESSURE) { }

    /// <summary>
    /// Returns the base Value unchanged, with no further scaling.
    /// </summary>
    public double Pressure => Value;
  }
}
