using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using System;
using System.Resources;

namespace Ion.Services.Core
{
  /// <summary>
  /// Base for single-value fixed-point sensors: one Int64 divided by 10000, so 253000 becomes 25.3.
  /// </summary>
  public abstract class SensorDataDouble : Ion.Services.Core.SensorData
  {
    // if sensor type specific constructor is needed in future, constructor above can be overridden
    // and additional sensor type specific members can be added

    private const int   SENSOR_VALUE_COUNT = 1;
    private double      m_Value;

    protected SensorDataDouble(Ion.Framework.Core.SensoryDeviceManager.SensorType sensorType) : base(sensorType) { }

    public override void Deserialize(ref Ion.Framework.Helpers.VariantList vaList)
    {
      int remaindingDataCnt = InternalDeserialize(ref vaList);

      try
      {
        lock (m_DataLock)
        {
          // Any count other than one throws, and the finally block still removes those values from
          // the list.
          if (remaindingDataCnt != SENSOR_VALUE_COUNT)
            throw new InvalidOperationException(string.Format("Invalid data count {0} for sensor type {1}", remaindingDataCnt, SensorType));

          // Read as Int64 before division, so a value over the Int32 range keeps its precision.
          m_Value = vaList[0].Int64 / DOUBLE_SCALING_FACTOR;
        }
      }
      finally { vaList.RemoveRange(0, remaindingDataCnt); }
    }

    public double Value { get { lock (m_DataLock) { return m_Value; } } }
  }
}
