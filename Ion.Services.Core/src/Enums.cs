using System;

namespace Ion.Services.Core
{
    /// <summary>
    ///  PTZ camera type
    /// </summary>
    public enum PtzCameraType
    {
        /// <summary>
        ///  PTZ camera
        /// </summary>
        Camera,
        /// <summary>
        ///  PTZ IR
        /// </summary>
        IR
    }

    /// <summary>
    /// PTZ Camera command type
    /// </summary>
    public enum PtzCommandType
    {
        /// <summary>
        /// None
        /// </summary>
        None,
        /// <summary>
        /// 2.	Set Home Position command
        /// This command is sent to the PTZ driver to set its current pan, tilt and zoom position as the home position.
        /// </summary>
        SetHomePosition,
        /// <summary>
        /// 3.	Move to Home Position command
        /// This command is sent to the PTZ driver to reposition the PTZ device to its preset home (i.e. “zero”) encoder/stepper/position as set by the Set Home Position command.    
        /// </summary>
        MoveToHomePosition,
        /// <summary>
        /// 4.	Move command
        /// This command is sent to the PTZ driver to reposition (pan and tilt) the PTZ device to one of the nine (9) zones.    
        /// </summary>
        Move,
        /// <summary>
        /// 5.	PTZ Zoom command
        /// </summary>
        Zoom,
        /// <summary>
        /// 6.	Iris command
        /// </summary>
        Iris,
        /// <summary>
        /// 7.	PTZ Focus command
        /// </summary>
        Focus,
        /// <summary>
        /// Send a Raw custom Command to PTZ Camera
        /// </summary>
        SendRawCommand,
        /// <summary>
        /// 9.	Query and Set Preset Range Command
        /// </summary>
        PresetRange,
        /// <summary>
        /// 10.	Goto Preset Command
        /// </summary>
        GotoPreset,
        /// <summary>
        /// 11.	Define Preset Command
        /// </summary>
        SetPreset,
        /// <summary>
        /// 12.	Clear Preset Command
        /// </summary>
        ClearPreset,
        /// <summary>
        /// Send KeyPad Command to PTZ device
        /// </summary>
        SendKeyPadCommand,
        /// <summary>
        /// Set Camera type PTZ or Ir command to PTZ device
        /// </summary>
        SetCameraType,
        /// <summary>
        /// Zoom Query Response
        /// </summary>
        ZoomQueryResponse,
        /// <summary>
        /// Pan Tilt Query Response
        /// </summary>
        QueryPosition,
        /// <summary>
        /// 27.  PTZ Version Query
        /// </summary>
        QueryVersion,
        /// <summary>
        ///     Trigger Focus
        /// </summary>
        TriggerFocus,
        /// <summary>
        /// Turn Auto Focus off
        /// </summary>
        AutoFocusOff,
        /// <summary>
        /// Turn Auto Iris Off
        /// </summary>
        AutoIrisOff,
        /// <summary>
        /// 23.	Goto PTZ Coordinates Command
        /// </summary>
        GotoPosition,
        /// <summary>
        /// These members have no numbers assigned, so each takes the next integer after
        /// GotoPosition. Adding or moving a member anywhere above shifts every later value. This
        /// matters wherever the integer is stored or exchanged instead of the name.
        /// </summary>
        AutoFocusOn,
        AutoIrisOn,
        /// <summary>
        /// SetNorth and ClearNorth are adjacent, with values one apart, like the other paired
        /// commands in this list.
        /// </summary>
        SetNorth,
        ClearNorth,
        NtcipMove,
        /// <summary>
        /// CustomCommand and CustomQuery stay last. Appending new members after them keeps the
        /// values of all earlier members unchanged.
        /// </summary>
        CustomCommand,
        CustomQuery


    }

    /// <summary>
    /// PTZ Move
    /// </summary>
    public enum PtzMove
    {
        /// <summary>
        /// Home
        /// </summary>
        home,
        /// <summary>
        /// Up
        /// </summary>
        up,
        /// <summary>
        /// Down
        /// </summary>
        down,
        /// <summary>
        /// Left
        /// </summary>
        left,
        /// <summary>
        /// Right
        /// </summary>
        right,
        /// <summary>
        /// Up_left
        /// </summary>
        upleft,
        /// <summary>
        /// Up_right
        /// </summary>
        upright,
        /// <summary>
        /// Down left
        /// </summary>
        downleft,
        /// <summary>
        /// Dowm_right
        /// </summary>
        downright,
        /// <summary>
        /// Scan
        /// </summary>
        scan
    }

    /// <summary>
    /// PTZ Zoom commands
    /// </summary>
    [Flags]
    public enum PtzZoomCommand
    {
        /// <summary>
        /// None
        /// </summary>
        none = 0,
        /// <summary>
        /// Zoom in start
        /// </summary>
        instart = 1,
        /// <summary>
        /// Zoom in stop
        /// </summary>
        instop = 2,
        /// <summary>
        /// Zoom out start
        /// </summary>
        outstart = 4,
        /// <summary>
        /// Zoom out stop
        /// </summary>
        outstop = 8
    }

    /// <summary>
    /// PTZ Iris commands
    /// </summary>
    [Flags]
    public enum PtzIrisCommand
    {
        /// <summary>
        /// None
        /// </summary>
        none = 0,
        /// <summary>
        /// Open start
        /// </summary>
        openstart = 1,
        /// <summary>
        /// Open Stop
        /// </summary>
        openstop = 2,
        /// <summary>
        /// Close start
        /// </summary>
        closestart = 4,
        /// <summary>
        /// Close Stop
        /// </summary>
        closestop = 8
    }

    /// <summary>
    /// PTZ Focus commands
    /// </summary>
    [Flags]
    public enum PtzFocusCommand
    {
        /// <summary>
        /// None
        /// </summary>
        none = 0,
        /// <summary>
        /// Near start
        /// </summary>
        nearstart = 1,
        /// <summary>
        /// Near Stop
        /// </summary>
        nearstop = 2,
        /// <summary>
        /// Far start
        /// </summary>
        farstart = 4,
        /// <summary>
        /// Far Stop
        /// </summary>
        farstop = 8
    }


    /// <summary>
    /// GPS status
    /// </summary>
    public enum GpsStatus
    {
        /// <summary>
        /// Searching
        /// </summary>
        Searching = 0,
        /// <summary>
        /// Online
        /// </summary>
        Online,
        /// <summary>
        /// Offline
        /// </summary>
        Offline
    }

    /// <summary>
    /// Each member's integer is its position, starting at 0. For example STREAMID_TYPE_SERIAL is 4
    /// and STREAMID_TYPE_VIDEO_PLAYBACK is 6.
    /// </summary>
    public enum StreamIdGeneratorStreamType

    {
        /// <summary>
        /// Values run from 0 upward in declaration order. New members belong at the end so that
        /// existing values keep their numbers.
        /// </summary>
        STREAMID_TYPE_VIDEO_INPUT,
        STREAMID_TYPE_VIDEO_OUTPUT,
        STREAMID_TYPE_AUDIO_INPUT,
        STREAMID_TYPE_AUDIO_OUTPUT,
        STREAMID_TYPE_SERIAL,
        STREAMID_TYPE_EXTERNAL_VIDEO_INPUT,
        STREAMID_TYPE_VIDEO_PLAYBACK,
        
    };

    public enum StreamIdGeneratorVideoCompression

    {
        /// <summary>
        /// Implicit values 0, 1 and 2 in this order. Reordering changes the integer behind each
        /// name.
        /// </summary>
        STREAMID_COMPRESSION_VIDEO_H264HI,
        STREAMID_COMPRESSION_VIDEO_H264LO,
        STREAMID_COMPRESSION_VIDEO_MJPEG,
    };

    public enum StreamIdGeneratorVideoDataType

    {
        /// <summary>
        /// Implicit values 0, 1 and 2. A zero-initialised field reads as the first member.
        /// </summary>
        STREAMID_DATATYPE_VIDEO,
        STREAMID_DATATYPE_VIDEO_MOTION_VECTORS,
        STREAMID_DATATYPE_OBJECTS,
    };

    public enum StreamIdGeneratorAudioCompression
    {
        /// <summary>
        /// The first member is 0, so a default-initialised value reads as no audio compression.
        /// </summary>
        STREAMID_COMPRESSION_AUDIO_NONE,
        STREAMID_COMPRESSION_AUDIO_GSM,
    };
}
