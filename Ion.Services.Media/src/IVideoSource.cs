/*
 * Declares a video stream source in two layers. The front interface carries encoder settings such
 * as resolution, frame rate, quantizer limits, bitrate, GOP and multicast, plus commands for
 * I-frames, JPEG snapshots, statistics and stream requests. IVideoSourceBase holds initialization
 * by stream id, SDP field strings and export. Several settings appear on both layers:
 * VideoSourceType, Resolution, the multicast addresses and the port.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Services.Media.Common;
using System;
using System.Collections.Generic;

namespace Ion.Services.Media
{
    public interface IVideoSource : IDisposable, IDatabase, IDataObject, IApiComponent
    {
        IVideoSourceBase Base { get; }

        int EncoderNo { get; }
        int VideoInputUniqueId { get; }
        uint StreamManagerStreamId { get; }
        string FullName { get; }
        string Uri { get; }

        VideoSourceType VideoSourceType { get; set; }

        string Resolution { get; set; }
        string ResolutionPossibleValues { get; }

        int SkipRate { get; set; }

        double FrameRate { get; set; }

        string Profile { get; set; }

        int Quality { get; set; }

        /// <summary>
        /// QpRange is read-only, while MinQp and MaxQp are separately settable bounds.
        /// </summary>
        Int32Range QpRange { get; }
        int MinQp { get; set; }
        int MaxQp { get; set; }

        int BitRate { get; set; }

        string RateControl { get; set; }

        int KeyFrameInterval { get; set;}

        int IntraInterval { get; set; }

        string GopStructure { get; set; }

        string FrameFormat { get; set; }

        string VbrAggressiveness { get; set; }

        bool MotionBitMapEnable { get; set; }

        bool MulticastAuto { get; set; }

        string MulticastIPAddress { get; set; }

        string MulticastIPv6Address { get; set; }

        int MulticastPort { get; set; }

        int MulticastTTL { get; set; }

        bool MultipartCompliant { get; set; }

        string MultipartHeaderBoundry { get; set; }

        string MultipartBodyBoundry { get; set; }

        string ClientUri { get; }

        string ResolutionList { get; }

        bool FtpJpegMode { get; set; }

        bool SourcePresent { get; set; }

        string CustomName { get; set; }

        void GetConfigFromDestination(PropertyNameList propNameList);
        void SetConfigToDestination(PropertyNameList propNameList);

        bool RequestIFrame();

        /// <summary>
        /// Returns the JPEG data as a byte array rather than as a stream.
        /// </summary>
        byte[] RequestJpeg();

        /// <summary>
        /// The list is passed by ref, so an implementation may append to it or replace it with a
        /// new list.
        /// </summary>
        void GetSourceStatistics(ref List<StatisticElement> seList, string pathBase);

        bool IsCurrentResolutionValid();

        bool StreamRequest(bool Enable);

        /// <summary>
        /// VideoSourceIndex is settable and unsigned, unlike the read-only, signed EncoderNo.
        /// </summary>
        uint VideoSourceIndex { get; set; }

        string SubComponentName { get; }

        void UpdateComponentName();
        void RefreshMulticastPort();
    }

    public interface IVideoSourceBase
    {
        /// <summary>
        /// The stream id given here is a uint, the same type as StreamManagerStreamId on the front
        /// interface.
        /// </summary>
        void Initialize(uint StreamId);

        void Shutdown();

        /// <summary>
        /// Each of the three SDP field strings is get-only on this interface.
        /// </summary>
        string SdpSpropField
        {
            get;
        }

        string SdpPpropField
        {
            get;
        }

        string SdpVpropField
        {
            get;
        }
        VideoSourceType VideoSourceType { get; set; }

        string Resolution { get; set; }

        string MulticastIPAddress { get; set; }

        string MulticastIPv6Address { get; set; }

        int MulticastPort { get; set; }

        void SetDirtySdp();

        IVideoInput ReferencedVideoInput();

        void Export(System.IO.StreamWriter writer, bool memory);
        List<Framework.Service.PropertyDescription> Refresh(PropertyNameList propertyNames);
        List<Framework.Service.PropertyDescription> Persist(PropertyNameList propertyNames);
    }
}
