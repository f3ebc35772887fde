/*
 * Decoder base part that refers to a video output and offers export plus Refresh and Persist. Both
 * take a property-name list and return property descriptions.
 */
using System.Collections.Generic;
using System.IO;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Services.Media.Common;

namespace Ion.Services.Media
{
    public interface IVideoDecoderBase
    {
        IVideoOutput ReferencedVideoOutput
        {
            get;
        }

        void Export(StreamWriter writer, bool memory);

        List<PropertyDescription> Refresh(PropertyNameList propertyNames);

        List<PropertyDescription> Persist(PropertyNameList propertyNames);
    }
}
