/*
 * Base for decoded sensor samples. InternalDeserialize reads a fixed five-entry header from the
 * front of a VariantList, checks that the payload count it announces is present, strips the header
 * and returns that count. Each subclass's Deserialize then reads and removes its own payload.
 * Header fields are exposed as read-only properties, and m_DataLock guards them along with
 * subclass values.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using System;
using System.Resources;
using static Ion.Framework.Core.SensoryDeviceManager;

namespace Ion.Services.Core
{
  public abstract class SensorData: Ion.Services.Core.ISensorData
  {
    /// <summary>
    /// Number of header entries in front of every payload: positions 0 to 4, with position 4
    /// holding the payload count.
    /// </summary>
    private const Int32 MIN_DATA_CNT = 5;

    protected const Double DOUBLE_SCALING_FACTOR = 10000.0;
    readonly protected Object m_DataLock = new Object();

    public SensorType SensorType { get; private set; }
    public Boolean IsCalibrated  { get; private set; }
    public UInt64 Timestamp { get; private set; }
    public UInt64 MonotonicTimestamp { get; private set; }
    public DateTime TimestampUtc { get; private set; }
    public TimeSpan MonotonicTimeSpan { get; private set; }

    protected SensorData(SensorType sensorType) { SensorType = sensorType; }

    public abstract void Deserialize(ref VariantList vaList);


    /// <summary>
    /// Header times are in 100-nanosecond units, and dividing by 10000 gives milliseconds. For
    /// example, 25000000 becomes 2500 ms, which is added to m_UTCBaseTime for TimestampUtc.
    /// </summary>
    protected const Double TIME_100NS_TO_MS = 10000.0;
    readonly DateTime m_UTCBaseTime = new DateTime(1601, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <returns>Remaining data value count</returns>
    protected Int32 InternalDeserialize(ref VariantList vaList)
    {
      Int32 remaindingDataCnt = -1;
      lock (m_DataLock)
      {
        if (vaList.Count >= MIN_DATA_CNT)
        {
          IsCalibrated      = vaList[1].Boolean;
          Timestamp         = vaList[2].UInt64;
          TimestampUtc      = m_UTCBaseTime.AddMilliseconds(Timestamp / TIME_100NS_TO_MS);
          MonotonicTimestamp= vaList[3].UInt64;
          MonotonicTimeSpan = TimeSpan.FromMilliseconds(MonotonicTimestamp / TIME_100NS_TO_MS);
          remaindingDataCnt = (Int32)vaList[4].UInt32;

          // Entry 0 is not read but is removed with the rest of the header. For example, 9 entries
          // with a count of 4 pass (9 >= 5 + 4) and leave 4 entries. With 8 entries the method
          // throws and nothing is removed.
          if (vaList.Count >= MIN_DATA_CNT + remaindingDataCnt)
            vaList.RemoveRange(0, MIN_DATA_CNT); //skip processed fields
          else
            throw new InvalidOperationException(string.Format("Invalid data count {0} for sensor type {1}", remaindingDataCnt, SensorType));
        }
        else
          throw new InvalidOperationException(string.Format("Invalid data count {0} for sensor type {1}", remaindingDataCnt, SensorType));
      }
      return remaindingDataCnt;
    }
  }
}
