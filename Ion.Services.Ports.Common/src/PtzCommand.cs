/*
 * Declares the shared vocabulary for PTZ commands: position elements, flag sets for moves and
 * keypad keys, and move and position kinds. Each enum keeps its core members first and adds extra
 * values and alias names after them. An alias shares its target's number, so parsing accepts any
 * spelling, while formatting a value may print any of its names.
 */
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

        // Other spellings callers use for the members above.
        PAN = Pan,
        PTZ_POSITION_ELEMENT_PAN = Pan,
        PanPosition = Pan,
        PtzPositionElement_Pan = Pan,
        TILT = Tilt,
        PTZ_POSITION_ELEMENT_TILT = Tilt,
        TiltPosition = Tilt,
        PtzPositionElement_Tilt = Tilt,
        ZOOM = Zoom,
        PTZ_POSITION_ELEMENT_ZOOM = Zoom,
        ZoomPosition = Zoom,
        FOCUS = Focus,
        PTZ_POSITION_ELEMENT_FOCUS = Focus,
        PTZ_POSITION_ELEMENT_IRIS = Iris,
        PANSPEED = PanSpeed,
        PTZ_POSITION_ELEMENT_PAN_SPEED = PanSpeed,
        /// <summary>
        /// XVelocity, YVelocity and ZVelocity map to the pan, tilt and zoom speed elements, with
        /// the values 5, 6 and 7.
        /// </summary>
        XVelocity = PanSpeed,
        TILTSPEED = TiltSpeed,
        PTZ_POSITION_ELEMENT_TILT_SPEED = TiltSpeed,
        YVelocity = TiltSpeed,
        ZOOMSPEED = ZoomSpeed,
        PTZ_POSITION_ELEMENT_ZOOM_SPEED = ZoomSpeed,
        ZVelocity = ZoomSpeed,
    }

    [Flags]
    public enum PtzMoveCommand
    {
        /// <summary>
        /// Each direction has its own start bit and stop bit, so one value can start one axis and
        /// stop another; for example, LeftStart | UpStop is 0x21.
        /// </summary>
        None      = 0x0000,
        LeftStart = 0x0001,
        LeftStop  = 0x0002,
        RightStart= 0x0004,
        RightStop = 0x0008,
        UpStart   = 0x0010,
        UpStop    = 0x0020,
        DownStart = 0x0040,
        DownStop  = 0x0080,

        // Values that callers name and no member above holds.
        CENTER = 0x1000,
        STEADY = 0x2000,
        STOP_ZOOM = 0x4000,
        RangeMoveLeft = 0x8000,
        RangeMoveRight = 0x10000,
        RangeMoveUp = 0x20000,
        RangeMoveDown = 0x40000,
        RangeMoveMaximumLeft = 0x80000,
        RangeMoveMaximumRight = 0x100000,
        RangeMoveMaximumUp = 0x200000,
        RangeMoveMaximumDown = 0x400000,
        // Other spellings callers use for the members above.
        // DranetiaD names the start of each direction Boost<direction>.
        BoostLeft = LeftStart,
        BoostRight = RightStart,
        BoostUp = UpStart,
        BoostDown = DownStart,
        Left = LeftStart,
        LEFT = LeftStart,
        LeftMove = LeftStart,
        MoveLeft = LeftStart,
        PanLeft = LeftStart,
        PtzPanLeft = LeftStart,
        Right = RightStart,
        RIGHT = RightStart,
        RightMove = RightStart,
        MoveRight = RightStart,
        PanRight = RightStart,
        PtzPanRight = RightStart,
        Up = UpStart,
        UP = UpStart,
        UpMove = UpStart,
        MoveUp = UpStart,
        TiltUp = UpStart,
        PtzTiltUp = UpStart,
        Down = DownStart,
        DOWN = DownStart,
        DownMove = DownStart,
        MoveDown = DownStart,
        TiltDown = DownStart,
        PtzTiltDown = DownStart,
        StopLeft = LeftStop,
        PtzPanLeftStop = LeftStop,
        StopRight = RightStop,
        PtzPanRightStop = RightStop,
        StopUp = UpStop,
        PtzTiltUpStop = UpStop,
        StopDown = DownStop,
        PtzTiltDownStop = DownStop,
        /// <summary>
        /// PanStop is 0x0A, TiltStop is 0xA0, and Stop, STOP and All are all 0xAA, so HasFlag(Stop)
        /// is true only when all four stop bits are set.
        /// </summary>
        HorizontalStop = LeftStop | RightStop,
        PanStop = LeftStop | RightStop,
        STOP_PAN = LeftStop | RightStop,
        VerticalStop = UpStop | DownStop,
        TiltStop = UpStop | DownStop,
        STOP_TILT = UpStop | DownStop,
        Stop = LeftStop | RightStop | UpStop | DownStop,
        STOP = LeftStop | RightStop | UpStop | DownStop,
        All = LeftStop | RightStop | UpStop | DownStop,
    }

    [Flags]
    public enum PtzKeyPadCommand
    {
        /// <summary>
        /// Sequence is zero, so HasFlag(Sequence) is true for every value; test for it with
        /// equality instead.
        /// </summary>
        Sequence  = 0x00000,
        Clear     = 0x00001,
        Set       = 0x00002,
        First     = 0x00004,
        Alarm     = 0x00008,
        /// <summary>
        /// Digit keys take one bit each, from Zero at 0x10 to Nine at 0x2000, so a two-key press
        /// such as One | Two is 0x60.
        /// </summary>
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
        Close     = 0x80000,

        // Values that callers name and no member above holds.
        PanTiltHome = 0x100000,
        MenuOpen = 0x200000,
        PadEnter = 0x400000,
        FocusFar = 0x800000,
        FocusNear = 0x1000000,
        ZoomIn = 0x2000000,
        ZoomOut = 0x4000000,
        // Other spellings callers use for the members above.
        PadOne = One,
        PadTwo = Two,
        PadThree = Three,
        PadFour = Four,
        PadFive = Five,
        PadSix = Six,
        PadSeven = Seven,
        PadEight = Eight,
        PadNine = Nine,
        /// <summary>
        /// PadTen names the Zero key, 0x10.
        /// </summary>
        PadTen = Zero,
        IrisOpen = Open,
        IrisClose = Close,
        PanRightPlus = Right,
        TiltUpPlus = Up,
    }

    public enum PtzMoveType
    {
        None,
        Absolute,
        Relative,
        Continuous,
        Instantaneous,
        AbsoluteVariableSpeed,

        // Values that callers name and no member above holds.
        PRESET = 6,
        // Other spellings callers use for the members above.
        NONE = None,
        CONTINUOUS = Continuous,
        /// <summary>
        /// ABSOLUTEINSTANT holds Instantaneous (4), and INSTANT holds AbsoluteVariableSpeed (5).
        /// </summary>
        ABSOLUTEINSTANT = Instantaneous,
        INSTANT = AbsoluteVariableSpeed,
    }

    public enum PtzPositionType
    {
        Unknown,
        Absolute,
        Relative,

        // Values that callers name and no member above holds.
        Raw = 3,
        // Other spellings callers use for the members above.
        PTZ_POSITION_ABSOLUTE = Absolute,
        PTZ_POSITION_RELATIVE = Relative,
    }
}
