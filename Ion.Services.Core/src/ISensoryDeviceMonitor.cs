/*
 * Monitor that delivers sensory data to registered callbacks. Clients register or unregister per
 * nullable sensor type, and the monitored sensors can be replaced from a list.
 */
#region inclusions
using Ion.Framework;
using Ion.Framework.Core;
using System.Collections.Generic;

#endregion

namespace Ion.Services.Core
{
    public interface ISensoryDeviceMonitor
    {
        void Initialize();
        void Shutdown();
        void RegisterClient(System.Nullable<SensoryDeviceManager.SensorType> type, NewSensoryDeviceData client);
        void UnregisterClient(System.Nullable<SensoryDeviceManager.SensorType> type, NewSensoryDeviceData client);
        void UpdateSensorDevices(List<SensoryDeviceManager.SensorType> sensorList);
    }
}
