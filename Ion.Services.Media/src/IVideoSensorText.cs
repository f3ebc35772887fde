/*
 * Declares a sensor text overlay built on the temporary-text contract, with an instance name, a
 * PositionRequired flag, export and destination writing. Its Base reports the video input and
 * refreshes or persists named properties.
 */
using Ion.Framework;
using Ion.Services.Media.Common;
using System.Collections.Generic;
using System.IO;

namespace Ion.Services.Media
{
    public interface IVideoSensorText : ITemporaryText
    {
        IVideoSensorTextBase Base { get; }
        bool PositionRequired { get; }
        string InstanceName { get; }
        void Export(StreamWriter writer, bool memory);
        void SetConfigToDestination(PropertyNameList propNameList);
    }

    public interface IVideoSensorTextBase
    {
        IVideoInput ReferencedVideoInput();
        List<Framework.Service.PropertyDescription> Refresh(PropertyNameList propertyNames);
        List<Framework.Service.PropertyDescription> Persist(PropertyNameList propertyNames);
    }
}
