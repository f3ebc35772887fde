/*
 * Decodes a time-of-flight payload of exactly four Int32 entries into m_SensorValues, indexed by
 * SensorValues. Positions 0 to 3 hold the positive and negative X and Y readings. Each getter
 * locks m_DataLock. The payload is removed in a finally block after decoding, or after a count
 * mismatch throws.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using System;
using System.Resources;

namespace Ion.Services.Core
{
  public class SensorDataTimeOfFlight : Ion.Services.Core.SensorData
  {
    // if sensor type specific constructor is needed in future, constructor above can be overridden
    // and additional sensor type specific members can be added

    private enum SensorValues
    {
      /// <summary>
      /// These enum values serve both as array indices and as payload positions, so their order
      /// must match the incoming entries.
      /// </summary>
      XAxisPos = 0,
      XAxisNeg = 1,
      YAxisPos = 2,
      YAxisNeg = 3
    };

    private const int SENSOR_VALUE_COUNT = 4;

    private readonly int[] m_SensorValues = new int[SENSOR_VALUE_COUNT];

    internal SensorDataTimeOfFlight() : base(global::Ion.Framework.Core.SensoryDeviceManager.SensorType.TIME_OF_FLIGHT) { }

    public override void Deserialize(ref VariantList vaList)
    {
      int remaindingDataCnt = InternalDeserialize(ref vaList);

      try
      {
        lock (m_DataLock)
        {
          if (remaindingDataCnt != SENSOR_VALUE_COUNT)
            throw new InvalidOperationException(string.Format("Invalid data count {0} for sensor type {1}", remaindingDataCnt, SensorType));

          // Values are copied without scaling.
          for (int i = 0; i < SENSOR_VALUE_COUNT; i++)
            m_SensorValues[i] = vaList[i].Int32;
        }
      }
      finally { vaList.RemoveRange(0, remaindingDataCnt); }
    }

    public int XAxisPos { get { lock (m_DataLock) { return m_SensorValues[(int)SensorValues.XAxisPos]; } } }
    public int XAxisNeg { get { lock (m_DataLock) { return m_SensorValues[(int)SensorValues.XAxisNeg]; } } }
    public int YAxisPos { get { lock (m_DataLock) { return m_SensorValues[(int)SensorValues.YAxisPos]; } } }
    public int YAxisNeg { get { lock (m_DataLock) { return m_SensorValues[(int)SensorValues.YAxisNeg]; } } }
  }
}
