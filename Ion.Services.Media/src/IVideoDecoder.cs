/*
 * Describes a video decoder through several ids, names and writable type, enable and on-screen
 * text settings. Its Base part refers to a video output and carries the refresh and persist
 * operations.
 */
using System.IO;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Services.Media.Common;

namespace Ion.Services.Media
{
    public interface IVideoDecoder
    {
        /// <summary>
        /// Base gives the IVideoDecoderBase, which holds the video output reference and the Refresh
        /// and Persist operations.
        /// </summary>
        IVideoDecoderBase Base
        {
            get;
        }

        int Id
        {
            get;
        }

        int InternalId
        {
            get;
        }

        uint StreamManagerStreamId
        {
            get;
        }

        /// <summary>
        /// Refers to a video output by int id, while Base.ReferencedVideoOutput returns an output
        /// object.
        /// </summary>
        int VideoOutputUniqueId
        {
            get;
        }

        string FullName
        {
            get;
        }

        string Uri
        {
            get;
        }

        /// <summary>
        /// Writable decoder type. IVideoOutputBase.GetVideoDecoder looks decoders up by this same
        /// VideoDecoderType.
        /// </summary>
        VideoDecoderType VideoDecoderType
        {
            get;
            set;
        }

        bool Enabled
        {
            get;
            set;
        }

        string Codec
        {
            get;
        }

        /// <summary>
        /// The top and bottom on-screen texts are independent writable strings.
        /// </summary>
        string OsdScreenTopText
        {
            get;
            set;
        }

        string OsdScreenBottomText
        {
            get;
            set;
        }

        void Export(StreamWriter writer, bool memory);
        void SetConfigToDestination(PropertyNameList propNameList);
    }
}
