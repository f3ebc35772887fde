/*
 * Has the same shape as IVideoInputHwCtrlBase: a method returning the referenced video input, plus
 * Refresh and Persist over property names.
 */
using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Media
{
    public interface IVideoInputIveMarkingBase
    {
        IVideoInput ReferencedVideoInput();

        List<PropertyDescription> Refresh(PropertyNameList propertyNames);

        List<PropertyDescription> Persist(PropertyNameList propertyNames);
    }
}
