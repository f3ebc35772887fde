/*
 * Decodes an orientation sample. The payload count must equal SENSOR_VALUE_COUNT. The first entry
 * becomes the angle type, and the next three Int64 values, divided by DOUBLE_SCALING_FACTOR, give
 * pan, tilt and roll. The payload is removed in a finally block, after decoding or after a count
 * mismatch throws.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using System;
using System.Resources;

namespace Ion.Services.Core
{
  public class SensorDataOrientation : Ion.Services.Core.SensorData
  {
    public enum OrientationAngleType
    {
      ORIENTATION_ANGLES_TYPE_1       = 0,
      ORIENTATION_ANGLES_TYPE_INVALID = -1
    };

    private const int SENSOR_VALUE_COUNT = 5;

    private OrientationAngleType m_AngleType;
    private double m_Pan;
    private double m_Tilt;
    private double m_Roll;

    internal SensorDataOrientation() : base(global::Ion.Framework.Core.SensoryDeviceManager.SensorType.ORIENTATION) { }

    public override void Deserialize(ref VariantList vaList)
    {
      int remaindingDataCnt = InternalDeserialize(ref vaList);

      try
      {
        lock (m_DataLock)
        {
          if (remaindingDataCnt != SENSOR_VALUE_COUNT)
            throw new InvalidOperationException(string.Format("Invalid data count {0} for sensor type {1}", remaindingDataCnt, SensorType));

          // The cast does not check the value, so any Int32 becomes an OrientationAngleType,
          // including values that have no named member.
          m_AngleType = (OrientationAngleType)vaList[0].Int32;
          // For example, 1800000 divided by 10000.0 gives 180.0.
          m_Pan = vaList[1].Int64 / DOUBLE_SCALING_FACTOR;
          m_Tilt = vaList[2].Int64 / DOUBLE_SCALING_FACTOR;
          m_Roll = vaList[3].Int64 / DOUBLE_SCALING_FACTOR;
        }
      }
      finally { vaList.RemoveRange(0, remaindingDataCnt); }
    }

    public OrientationAngleType AngleType { get { lock (m_DataLock) { return m_AngleType; } } }
    public double Pan { get { lock (m_DataLock) { return m_Pan; } } }
    public double Tilt { get { lock (m_DataLock) { return m_Tilt; } } }
    public double Roll { get { lock (m_DataLock) { return m_Roll; } } }
  }
}
