using System;
using Ion.Framework;
using Ion.Common;

namespace Ion.Services.Ports.Common
{
    public enum PtzPositionElement
    {
        Pan,
        Tilt,
        Zoom,
        Focus,
        Iris,
        PanSpeed,
        TiltSpeed,
        ZoomSpeed,
    }

    /// <summary>
    /// Start and Stop are separate bits per direction, so one value can start one axis and stop
    /// another.
    /// </summary>
    [Flags]
    public enum PtzMoveCommand
    {
        None      = 0x0000,
        LeftStart = 0x0001,
        LeftStop  = 0x0002,
        RightStart= 0x0004,
        RightStop = 0x0008,
        UpStart   = 0x0010,
        UpStop    = 0x0020,
        DownStart = 0x0040,
        DownStop  = 0x0080,
    }

    /// <summary>
    /// Sequence is 0, so it is also the value when no flag is set and cannot be tested with
    /// HasFlag.
    /// </summary>
    [Flags]
    public enum PtzKeyPadCommand
    {
        Sequence  = 0x00000,
        Clear     = 0x00001,
        Set       = 0x00002,
        First     = 0x00004,
        Alarm     = 0x00008,
        Zero      = 0x00010,
        One       = 0x00020,
        Two       = 0x00040,
        Three     = 0x00080,
        Four      = 0x00100,
        Five      = 0x00200,
        Six       = 0x00400,
        Seven     = 0x00800,
        Eight     = 0x01000,
        Nine      = 0x02000,
        Up        = 0x04000,
        Down      = 0x08000,
        Right     = 0x10000,
        Left      = 0x20000,
        Open      = 0x40000,
        Close     = 0x80000
    }

    public enum PtzMoveType
    {
        None,
        Absolute,
        Relative,
        Continuous,
        Instantaneous,
        AbsoluteVariableSpeed
    }

    /// <summary>
    /// Absolute targets use PtzLimits absolute ranges; Relative targets use the RELATIVE ranges.
    /// </summary>
    public enum PtzPositionType
    {
        Unknown,
        Absolute,
        Relative
    }
}
