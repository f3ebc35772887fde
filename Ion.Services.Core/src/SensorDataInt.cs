using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using System;
using System.Resources;

namespace Ion.Services.Core
{
  /// <summary>
  /// Base for single-integer sensors: the one value is stored as Int32 with no scaling.
  /// </summary>
  public abstract class SensorDataInt : Ion.Services.Core.SensorData
  {
    // if sensor type specific constructor is needed in future, constructor above can be overridden
    // and additional sensor type specific members can be added

    private const int   SENSOR_VALUE_COUNT = 1;
    private int         m_Value;

    protected SensorDataInt(Ion.Framework.Core.SensoryDeviceManager.SensorType sensorType) : base(sensorType) { }

    public override void Deserialize(ref VariantList vaList)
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

          // Read as Int32, with no fixed-point division, unlike SensorDataDouble.
          m_Value = vaList[0].Int32;
        }
      }
      finally { vaList.RemoveRange(0, remaindingDataCnt); }
    }

    public int Value { get { lock (m_DataLock) { return m_Value; } } }
  }
}
