/*
 * Describes a PTZ custom command by instance name, name, raw command text, enabled state and
 * whether it needs confirmation, with export and destination writing. Its Base links to the video
 * input and handles property Refresh/Persist.
 */
using Ion.Framework;
using System.Collections.Generic;
using System.IO;

namespace Ion.Services.Media
{
    public interface IVideoPtzCustomCommand
    {
        IVideoPtzCustomCommandBase Base { get; }

        string InstanceName { get; }

        bool Enabled { get; }

        string Name { get; }

        string RawCommand { get; }

        bool NeedConfirmation { get; }

        void Export(StreamWriter writer, bool memory);

        void SetConfigToDestination(PropertyNameList propNameList);
    }

    public interface IVideoPtzCustomCommandBase
    {
        IVideoInput ReferencedVideoInput();
        List<Framework.Service.PropertyDescription> Refresh(PropertyNameList propertyNames);
        List<Framework.Service.PropertyDescription> Persist(PropertyNameList propertyNames);
    }
}
