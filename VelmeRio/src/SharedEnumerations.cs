/*
 * Collects enumerations shared across the program for camera control, display, on-screen text,
 * RTCP and system load.
 */
using System;

namespace VelmeRio
{
    /// <summary>
    /// Each capability is one bit, so a source with continuous pan-tilt and presets reports 0x201.
    /// </summary>
    [Flags]
    public enum DatasourcePtzCapabilities
    {
        None                    = 0x000,
        PanTiltContinuous       = 0x001,
        PanTiltAbsolute         = 0x002,
        PanTiltRelative         = 0x004,
        AnalogZoomContinuous    = 0x008,
        AnalogZoomAbsolute      = 0x010,
        AnalogZoomRelative      = 0x020,
        DigitalZoomContinuous   = 0x040,
        DigitalZoomAbsolute     = 0x080,
        DigitalZoomRelative     = 0x100,
        Presets                 = 0x200,
        HomePreset              = 0x400
    }




    /// <summary>
    /// Each value equals the angle in degrees, so casting to int gives the rotation directly.
    /// </summary>
    public enum DisplayOrientation
    {
        Degrees_0   = 0,
        Degrees_90  = 90,
        Degrees_180 = 180,
        Degrees_270 = 270,
    }




    public enum DpiType
    {
        Effective = 0,
        Angular   = 1,
        Raw       = 2,
    }




    public enum GenericByteDataType
    {
        VideoBlocks,
        VideoStream,
        AudioStream,
        MetadataStream,
        MultiPacket,
        Reserved,
        Unknown
    }




    public enum HwDeviceType
    {
        HWDEV_TYPE_DIRECT3D9  = 0,
        HWDEV_TYPE_DIRECT3D11 = 1,
    }




    public enum InterlacingMode
    {
        Interlaced,
        Progressive
    }




    public enum OsdAlignment
    {
        Absolute,
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight
    }




    /// <summary>
    /// Numbering starts at one, so a zero value matches no named font; the same holds for OsdSize.
    /// </summary>
    public enum OsdFont
    {
        Arial  = 1,
        Impact = 2,
    }




    public enum OsdSize
    {
        Size1 = 1,
        Size2 = 2,
        Size3 = 3,
        Size4 = 4,
        Size5 = 5,
        Size6 = 6,
        Size7 = 7,
    }




    internal enum P2PActiveClientStatus
    {
        Invalid,
        NotConnected,
        Connecting,
        Connected,
        ServerNotFound,
        Unauthorized,
        UriNotFound,
        UnsupportedCompression,
        ResourcesUnavailable
    }




    /// <summary>
    /// The numbers are the RTCP packet type codes: 200 for a sender report and 201 for a receiver
    /// report.
    /// </summary>
    public enum RtcpPacketType
    {
        Unknown        = 0,
        SenderReport   = 200,
        ReceiverReport = 201,
    }




    /// <summary>
    /// No member is zero, so an empty status is an unnamed value, and both flags together give
    /// 0x03.
    /// </summary>
    [Flags]
    public enum SystemOverloadStatus
    {
        HighCpu    = 0x01,
        HighMemory = 0x02,
    }
}
