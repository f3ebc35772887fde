/*
 * Keeps any sensor payload without interpreting it. Each payload entry's Value is copied into a
 * new array, which then replaces Data in one assignment. A count of zero gives an empty array.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using System;
using System.Resources;
using static Ion.Framework.Core.SensoryDeviceManager;

namespace Ion.Services.Core
{
  public class SensorDataDefault : Ion.Services.Core.SensorData
  {
    public Object[] Data { get; private set; } = new Object[] { };

    public SensorDataDefault(global::Ion.Framework.Core.SensoryDeviceManager.SensorType sensorType) : base(sensorType) { }

    public override void Deserialize(ref VariantList vaList)
    {
      Int32 remaindingDataCnt = InternalDeserialize(ref vaList);

      try
      {
        Object[] newData = new object[remaindingDataCnt];
        for (int i = 0; i < remaindingDataCnt; i++)
          newData[i] = vaList[i].Value;

        Data = newData;
      }
      finally { vaList.RemoveRange(0, remaindingDataCnt); }
    }
  }
}
