/*
 * Describes a video output on a board input, with writable connector, format, HD format and layout
 * strings. It holds a decoder list, and its Base part carries connections and texts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Point_to_Point;
using Ion.Framework.Service;

namespace Ion.Services.Media
{
    public interface IVideoOutput
    {
        int Id
        {
            get;
        }

        string VideoOutputId
        {
            get;
        }

        int BoardId
        {
            get;
        }

        int BoardInput
        {
            get;
        }

        BoardInfoBoardCpuInfo RemoteCpu
        {
            get;
        }

        /// <summary>
        /// Base gives the IVideoOutputBase, which holds the decoder, P2P connection and text lists
        /// with add and remove methods.
        /// </summary>
        IVideoOutputBase Base
        {
            get;
        }

        String OutputConnector
        {
            get;
            set;
        }

        String OutputFormat
        {
            get;
            set;
        }

        String OutputHdFormat
        {
            get;
            set;
        }

        String Layout
        {
            get;
            set;
        }

        /// <summary>
        /// The same decoder list type is also exposed on IVideoOutputBase.
        /// </summary>
        List<IVideoDecoder> VideoDecoderList
        {
            get;
        }

        void Export(StreamWriter writer, bool memory);
        void SetConfigToDestination(PropertyNameList propNameList);
    }
}
