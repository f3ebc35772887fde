/*
 * Declares a video text overlay built on ITemporaryText, with Export and SetConfigToDestination
 * calls, and a Base part that gives the owning video input and Refresh and Persist for a property
 * list.
 */
using Ion.Framework;
using Ion.Services.Media.Common;
using System.Collections.Generic;
using System.IO;

namespace Ion.Services.Media
{
    public interface IVideoText : ITemporaryText
    {
        IVideoTextBase Base { get; }

        bool PositionRequired { get; }

        void Export(StreamWriter writer, bool memory);

        void SetConfigToDestination(PropertyNameList propNameList);
    }

    public interface IVideoTextBase
    {
        IVideoInput ReferencedVideoInput();
        List<Framework.Service.PropertyDescription> Refresh(PropertyNameList propertyNames);
        List<Framework.Service.PropertyDescription> Persist(PropertyNameList propertyNames);
    }
}
