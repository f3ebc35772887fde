/*
 * Decodes a six-entry GPS payload. Five Int64 fixed-point values, each divided by
 * DOUBLE_SCALING_FACTOR, give latitude, longitude, speed, acceleration and heading. A Boolean says
 * whether the header timestamp is GPS time. Fields are written and read under m_DataLock.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using System;
using System.Resources;

namespace Ion.Services.Core
{
  public class SensorDataGps : Ion.Services.Core.SensorData
  {
    // if sensor type specific constructor is needed in future, constructor above can be overridden
    // and additional sensor type specific members can be added

    private const int  SENSOR_VALUE_COUNT    = 6;

    private double     m_Latitude;
    private double     m_Longitude;
    private double     m_Speed;
    private double     m_Acceleration;
    private double     m_Heading;
    private bool       m_TimestampIsGpsTime;

    internal SensorDataGps() : base(global::Ion.Framework.Core.SensoryDeviceManager.SensorType.GPS) { }

    public override void Deserialize(ref VariantList vaList)
    {
      int remaindingDataCnt = InternalDeserialize(ref vaList);

      try
      {
        lock (m_DataLock)
        {
          // Any other count throws. The finally block still removes that many entries, so a
          // following record stays at the front of the list.
          if (remaindingDataCnt != SENSOR_VALUE_COUNT)
            throw new InvalidOperationException(string.Format("Invalid data count {0} for sensor type {1}", remaindingDataCnt, SensorType));

          // The divisor fixes four decimal places, so 603456789 becomes 60345.6789. The order of
          // the fields is fixed by position.
          m_Latitude           = vaList[0].Int64 / DOUBLE_SCALING_FACTOR;
          m_Longitude          = vaList[1].Int64 / DOUBLE_SCALING_FACTOR;
          m_Speed              = vaList[2].Int64 / DOUBLE_SCALING_FACTOR;
          m_Acceleration       = vaList[3].Int64 / DOUBLE_SCALING_FACTOR;
          m_Heading            = vaList[4].Int64 / DOUBLE_SCALING_FACTOR;
          m_TimestampIsGpsTime = vaList[5].Boolean;
        }
      }
      finally { vaList.RemoveRange(0, remaindingDataCnt); }
    }

    public double Latitude           { get { lock (m_DataLock) { return m_Latitude; } } }
    public double Longitude          { get { lock (m_DataLock) { return m_Longitude; } } }
    public double Speed              { get { lock (m_DataLock) { return m_Speed; } } }
    public double Acceleration       { get { lock (m_DataLock) { return m_Acceleration; } } }
    public double Heading            { get { lock (m_DataLock) { return m_Heading; } } }
    public bool   TimestampIsGpsTime { get { lock (m_DataLock) { return m_TimestampIsGpsTime; } } }
  }
}
