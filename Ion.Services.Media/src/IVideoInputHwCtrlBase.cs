/*
 * Refers back to a video input through a method and offers Refresh and Persist over a
 * property-name list.
 */
using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Media
{
    public interface IVideoInputHwCtrlBase
    {
        IVideoInput ReferencedVideoInput();

        List<PropertyDescription> Refresh(PropertyNameList propertyNames);

        List<PropertyDescription> Persist(PropertyNameList propertyNames);
    }
}
