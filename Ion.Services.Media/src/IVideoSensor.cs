/*
 * Splits a video sensor into two parts. The front interface carries frame rate, export and
 * configuration transfer. The Base covers the sensor's lifecycle through Initialize, CreateSensor,
 * DeleteSensor and Shutdown, along with capture rate and liveness.
 */
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Services.Media.Common;
using Ion.Services.Media.Video;
using System.Collections.Generic;
using System.Threading;

namespace Ion.Services.Media
{
    public interface IVideoSensor : ICommonVideoSensor, IDataObject, IApiComponent, IImagingFeatures
    {
        IVideoSensorBase Base { get; }

        double SourceFrameRate { get; }
        bool Force25Fps { get; }

        void RegisterProperties();
        void Export(System.IO.StreamWriter writer, bool memory);
        /// <summary>
        /// The dictionary is passed by ref, so an implementation may fill it or replace it with a
        /// new instance.
        /// </summary>
        void GetConfigFromDestination(ref Dictionary<MediaProviderRpcSensorConfig, object> valuesList);
        void SetConfigToDestination(PropertyNameList propNameList);
    }

    public interface IVideoSensorBase
    {
        void Initialize();

        void Shutdown();

        bool CreateSensor();

        void DeleteSensor();

        /// <summary>
        /// Gets or sets the capture rate.
        /// </summary>
        /// <value>The capture rate.</value>
        int CaptureRate { get; set; }

        int ManagedCaptureRate { get; }
        IVideoInput ReferencedVideoInput();

        /// <summary>
        /// A ManualResetEvent stays signaled after Set until Reset is called, so every waiter is
        /// released.
        /// </summary>
        ManualResetEvent PositionChangeEvent { get; }
        List<Framework.Service.PropertyDescription> Refresh(PropertyNameList propertyNames);
        List<Framework.Service.PropertyDescription> Persist(PropertyNameList propertyNames);

        bool IsAlive { get; }

        void DoConfigureSensor(VariantList configList);
    }
}
