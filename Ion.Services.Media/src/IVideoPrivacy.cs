/*
 * Declares a privacy object that exports itself to a StreamWriter and pushes named properties to
 * its destination. Its base exposes the owning video input and property Refresh/Persist.
 */
using Ion.Framework;
using System.Collections.Generic;
using System.IO;

namespace Ion.Services.Media
{
    public interface IVideoPrivacy
    {
        IVideoPrivacyBase Base { get; }

        void Export(StreamWriter writer, bool memory);

        void SetConfigToDestination(PropertyNameList propNameList);
    }

    public interface IVideoPrivacyBase
    {
        IVideoInput ReferencedVideoInput();
        List<Framework.Service.PropertyDescription> Refresh(PropertyNameList propertyNames);
        List<Framework.Service.PropertyDescription> Persist(PropertyNameList propertyNames);
    }
}
