/*
 * Holds the decoders, P2P output connections and texts of a video output. Each has add and remove
 * methods plus a lookup, and the part also offers export, refresh and persist.
 */
using System.Collections.Generic;
using System.IO;
using Ion.Framework;
using Ion.Framework.Point_to_Point;
using Ion.Framework.Service;
using Ion.Services.Media.Common;

namespace Ion.Services.Media
{
    public interface IVideoOutputBase
    {
        List<IVideoDecoder> VideoDecoderList
        {
            get;
        }

        List<IP2PMediaOutputConnection> P2PConnectionList
        {
            get;
        }

        List<IVideoOutputText> VideoOutputTextList
        {
            get;
        }

        void AddVideoDecoder(IVideoDecoder videoDecoder);
        void RemoveVideoDecoder(IVideoDecoder videoDecoder);
        /// <summary>
        /// Decoders are looked up by VideoDecoderType, which IVideoDecoder exposes as a writable
        /// value.
        /// </summary>
        IVideoDecoder GetVideoDecoder(VideoDecoderType type);

        void AddP2PConnection(IP2PMediaOutputConnection connection);
        void RemoveP2PConnection(IP2PMediaOutputConnection connection);
        /// <summary>
        /// Connections and texts are looked up by int instance.
        /// </summary>
        IP2PMediaOutputConnection GetP2PConnection(int Instance);

        void AddVideoOutputText(IVideoOutputText text);
        void RemoveVideoOutputText(IVideoOutputText text);
        IVideoOutputText GetVideoOutputText(int instance);

        void Export(StreamWriter writer, bool memory);
        List<PropertyDescription> Refresh(PropertyNameList propertyNames);
        List<PropertyDescription> Persist(PropertyNameList propertyNames);
    }
}
