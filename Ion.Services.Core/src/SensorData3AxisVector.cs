/*
 * Shared decoder for three-axis readings. Deserialize takes the payload count from
 * InternalDeserialize and requires exactly four entries. It scales the first three Int32 values by
 * ScalingFactor into X, Y and Z, and removes the payload in a finally block. Subclasses set only
 * the sensor type and, where needed, the scale.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using System;
using System.Resources;

namespace Ion.Services.Core
{
  public abstract class SensorData3AxisVector : Ion.Services.Core.SensorData
  {
    // if sensor type specific constructor is needed in future, constructor above can be overridden
    // and additional sensor type specific members can be added

    private enum SensorValue
    {
      XAxis = 0,
      YAxis = 1,
      ZAxis = 2
    };

    private const int SENSOR_AXIS_VALUE_COUNT = 3;
    /// <summary>
    /// The fourth payload entry is counted and removed, but its value is not stored by this class.
    /// </summary>
    private const int SENSOR_VALUE_COUNT      = SENSOR_AXIS_VALUE_COUNT + 1; /*timestamp*/

    private readonly double[] m_SensorValues = new double[SENSOR_AXIS_VALUE_COUNT];

    protected SensorData3AxisVector(Ion.Framework.Core.SensoryDeviceManager.SensorType sensorType) : base(sensorType) { }

    /// <summary>
    /// The default of 1.0 keeps the raw integer. A subclass returning 0.000001 turns 2500000 into
    /// 2.5.
    /// </summary>
    protected virtual double ScalingFactor => 1.0;

    public override void Deserialize(ref VariantList vaList)
    {
      int remaindingDataCnt = InternalDeserialize(ref vaList);

      try
      {
        lock (m_DataLock)
        {
          // When the count does not match, the method throws, but the finally block still removes
          // the stated number of entries, so the list moves past this record.
          if (remaindingDataCnt != SENSOR_VALUE_COUNT)
            throw new InvalidOperationException(string.Format("Invalid data count {0} for sensor type {1}", remaindingDataCnt, SensorType));

          for (int i = 0; i < SENSOR_AXIS_VALUE_COUNT; i++)
            m_SensorValues[i] = vaList[i].Int32 * ScalingFactor;
        }
      }
      finally { vaList.RemoveRange(0, remaindingDataCnt); }
    }

    public double XAxis
    {
      get { lock (m_DataLock) { return m_SensorValues[(int)SensorValue.XAxis]; } }
    }

    public double YAxis
    {
      get { lock (m_DataLock) { return m_SensorValues[(int)SensorValue.YAxis]; } }
    }

    public double ZAxis
    {
      get { lock (m_DataLock) { return m_SensorValues[(int)SensorValue.ZAxis]; } }
    }
  }
}
