/*
 * Sensory device control: initialize and shut down, calibrate a named sensor, report sampling
 * statistics, refresh pulled devices.
 */
#region inclusions
#endregion

namespace Ion.Services.Core
{
    public interface ISensoryDeviceMgr
    {
        void Initialize();
        void Shutdown();
        bool CalibrateSensor(string Sensor);
        bool StatisticAvailable();
        string GetSamplings();
        void UpdatePullSensorDevices();
    }
}
