/*
 * Disposable sensor contract that exposes its type and accepts incoming sensory data.
 */
#region inclusions
using Ion.Framework.Core;

#endregion

namespace Ion.Services.Core
{
    public interface ISensor
        : System.IDisposable
    {
        SensoryDeviceManager.SensorType SensorType { get; }
        void UpdateSensoryData(ISensorData data);
    }

}
