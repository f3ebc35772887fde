/*
 * Declares a PTZ privacy item with an instance name, enabled state and a PositionRequired flag,
 * able to export itself and push named properties. Its Base gives the owning video input and
 * Refresh/Persist of property lists.
 */
using Ion.Framework;
using System.Collections.Generic;
using System.IO;

namespace Ion.Services.Media
{
    public interface IVideoPtzPrivacy
    {
        IVideoPtzPrivacyBase Base { get; }
        bool PositionRequired { get; }
        string InstanceName { get; }
        bool Enabled { get; }

        void Export(StreamWriter writer, bool memory);

        void SetConfigToDestination(PropertyNameList propNameList);
    }

    public interface IVideoPtzPrivacyBase
    {
        IVideoInput ReferencedVideoInput();
        List<Framework.Service.PropertyDescription> Refresh(PropertyNameList propertyNames);
        List<Framework.Service.PropertyDescription> Persist(PropertyNameList propertyNames);
    }
}
