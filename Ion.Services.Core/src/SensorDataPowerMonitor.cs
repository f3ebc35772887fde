/*
 * Decodes a power monitor payload of exactly three Int64 fixed-point entries into voltage, power
 * and current. Each is divided by DOUBLE_SCALING_FACTOR under m_DataLock. The payload is removed
 * in a finally block, so a mismatched count throws after the list has moved past this record.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using System;
using System.Resources;

namespace Ion.Services.Core
{
  public class SensorDataPowerMonitor : Ion.Services.Core.SensorData
  {
    // if sensor type specific constructor is needed in future, constructor above can be overridden
    // and additional sensor type specific members can be added

    private const int  SENSOR_VALUE_COUNT = 3;

    private double     m_Voltage;
    private double     m_Power;
    private double     m_Current;

    internal SensorDataPowerMonitor() : base(global::Ion.Framework.Core.SensoryDeviceManager.SensorType.POWER_MONITOR) { }

    public override void Deserialize(ref VariantList vaList)
    {
      int remaindingDataCnt = InternalDeserialize(ref vaList);

      try
      {
        lock (m_DataLock)
        {
          if (remaindingDataCnt != SENSOR_VALUE_COUNT)
            throw new InvalidOperationException(string.Format("Invalid data count {0} for sensor type {1}", remaindingDataCnt, SensorType));

          // Position fixes meaning: voltage first, then power, then current. For example, 120000
          // becomes 12.0.
          m_Voltage = vaList[0].Int64 / DOUBLE_SCALING_FACTOR;
          m_Power   = vaList[1].Int64 / DOUBLE_SCALING_FACTOR;
          m_Current = vaList[2].Int64 / DOUBLE_SCALING_FACTOR;
        }
      }
      finally { vaList.RemoveRange(0, remaindingDataCnt); }
    }

    public double Voltage  { get { lock (m_DataLock) { return m_Voltage; } } }
    public double Power    { get { lock (m_DataLock) { return m_Power; } } }
    public double Current  { get { lock (m_DataLock) { return m_Current; } } }
  }
}
