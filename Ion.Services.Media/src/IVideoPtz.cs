/*
 * Combines the common PTZ and temporary-text contracts with a Base that reports its video input
 * and refreshes or persists named properties.
 */
using Ion.Framework;
using Ion.Services.Media.Common;
using System.Collections.Generic;

namespace Ion.Services.Media
{
    public interface IVideoPtz : ICommonVideoPtz, ITemporaryText
    {
        IVideoPtzBase Base { get; }
    }

    public interface IVideoPtzBase
    {
        IVideoInput ReferencedVideoInput();
        List<Framework.Service.PropertyDescription> Refresh(PropertyNameList propertyNames);
        List<Framework.Service.PropertyDescription> Persist(PropertyNameList propertyNames);
    }
}
