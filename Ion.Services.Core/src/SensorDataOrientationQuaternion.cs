/*
 * Parses a quaternion packet into four doubles under the data lock, and exposes each component
 * through a locked getter. Deserialize takes the count that InternalDeserialize returns and throws
 * on any count other than four. Its finally block removes that many entries from the list, so the
 * next reader starts at index zero.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using System;
using System.Resources;

namespace Ion.Services.Core
{
  /// <summary>
  /// Quaternion packet: four fixed-point components in X, Y, Z, W order.
  /// </summary>
  public class SensorDataOrientationQuaternion : Ion.Services.Core.SensorData
  {
    private enum SensorValues
    {
      XAxis = 0,
      YAxis = 1,
      ZAxis = 2,
      WAxis = 3
    };

    private const int SENSOR_VALUE_COUNT = 4;

    /// <summary>
    /// The readonly array is reused for each packet, and a rejected packet leaves the previous
    /// components in place because the throw comes before any write.
    /// </summary>
    private readonly double[] m_SensorValues = new double[SENSOR_VALUE_COUNT];

    internal SensorDataOrientationQuaternion() : base(global::Ion.Framework.Core.SensoryDeviceManager.SensorType.ORIENTATION_QUATERNION) { }

    public override void Deserialize(ref VariantList vaList)
    {
      int remaindingDataCnt = InternalDeserialize(ref vaList);

      try
      {
        lock (m_DataLock)
        {
          if (remaindingDataCnt != SENSOR_VALUE_COUNT)
            throw new InvalidOperationException(string.Format("Invalid data count {0} for sensor type {1}", remaindingDataCnt, SensorType));

          // The enum order must match the wire order, since the index is both array slot and list
          // position.
          for (int i = 0; i < SENSOR_VALUE_COUNT; i++)
            m_SensorValues[i] = vaList[i].Int64 / DOUBLE_SCALING_FACTOR;
        }
      }
      finally { vaList.RemoveRange(0, remaindingDataCnt); }
    }

    /// <summary>
    /// Each getter takes the lock on its own, so reading X and then W can return components from
    /// two different packets.
    /// </summary>
    public double XAxis { get { lock (m_DataLock) { return m_SensorValues[(int)SensorValues.XAxis]; } } }
    public double YAxis { get { lock (m_DataLock) { return m_SensorValues[(int)SensorValues.YAxis]; } } }
    public double ZAxis { get { lock (m_DataLock) { return m_SensorValues[(int)SensorValues.ZAxis]; } } }
    public double WAxis { get { lock (m_DataLock) { return m_SensorValues[(int)SensorValues.WAxis]; } } }
  }
}
