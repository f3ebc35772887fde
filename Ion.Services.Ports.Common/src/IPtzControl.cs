/*
 * Declares IPtzControlDriverMessageType, a numbered list of PTZ message kinds with many alias
 * spellings, and IPtzControl, the contract for driving PTZ units. Most IPtzControl members take a
 * source string first to pick the unit, and GetSourceFromPtzId turns a numeric id into that
 * string. Its methods cover movement, zoom, presets, tours, north and home settings, position and
 * version queries, driver-defined custom commands and queries, and a move timeout with its event.
 */
using Ion.Framework;
using System;
using System.Collections.Generic;

namespace Ion.Services.Ports.Common
{
    #region IPtzControl

    /// <summary>
    /// Members from PanPosition to CustomQueryResult17 take the implicit values 0 to 38, and the
    /// explicit values carry on from 39. Inserting an implicit member before CustomQueryResult17
    /// would shift every later implicit value and make CustomQueryResult17 equal AckMessage.
    /// </summary>
    public enum IPtzControlDriverMessageType
    {
        PanPosition,
        TiltPosition,
        PanVersion,
        TiltVersion,
        ZoomPosition,
        ZoomVersion,
        FocusPosition,
        IrisPosition,
        PanMaxLimit,
        PanMinLimit,
        TiltMaxLimit,
        TiltMinLimit,
        PanVersionTimestamp,
        Initialization,
        /// <summary>
        /// CustomQueryResult1 to 8 hold 14 to 21, CustomQueryResult9 to 16 hold 27 to 34, and
        /// CustomQueryResult17 holds 38, so code that maps a result number to a member cannot just
        /// add one fixed offset.
        /// </summary>
        CustomQueryResult1,
        CustomQueryResult2,
        CustomQueryResult3,
        CustomQueryResult4,
        CustomQueryResult5,
        CustomQueryResult6,
        CustomQueryResult7,
        CustomQueryResult8,
        PayloadPresetLabel,
        PanStatus,
        TiltStatus,
        PanVelocity,
        TiltVelocity,
        CustomQueryResult9,
        CustomQueryResult10,
        CustomQueryResult11,
        CustomQueryResult12,
        CustomQueryResult13,
        CustomQueryResult14,
        CustomQueryResult15,
        CustomQueryResult16,
        PayloadParameterLabel,
        PayloadParameterValue,
        BootstrapCompleted,
        CustomQueryResult17,

        // Values that callers name and no member above holds.
        AckMessage = 39,
        CameraSerialNumber = 40,
        DEVICE_TYPE = 41,
        FirmwareReleaseDate = 42,
        MCUEngineVersion = 43,
        PanMessage = 44,
        PtMessage = 45,
        ProtocolVersionReceived = 46,
        SupportedFunctions = 47,
        IsPanAlive = 48,
        IsTiltAlive = 49,
        PanBootloaderVer = 50,
        TiltBootloaderVer = 51,
        PanMaxAcceleration = 52,
        PanMaxDeceleration = 53,
        PanMaxSpeed = 54,
        TiltMaxAcceleration = 55,
        TiltMaxDeceleration = 56,
        TiltMaxSpeed = 57,
        PanMotionProfile = 58,
        TiltMotionProfile = 59,
        PanOffset = 60,
        TiltOffset = 61,
        PanSerial = 62,
        TiltSerial = 63,
        PanPCBVersion = 64,
        TiltPCBVersion = 65,
        ZoomPCBVersion = 66,
        TiltMotorTemp = 67,
        // Other spellings callers use for the members above.
        BootstrapComplete = BootstrapCompleted,
        BootstrapCompletion = BootstrapCompleted,
        Init = Initialization,
        CurrentHPosition = PanPosition,
        CurrentVPosition = TiltPosition,
        CurrentZoom = ZoomPosition,
        CurrentIris = IrisPosition,
        PAN = PanPosition,
        PAN_POSITION = PanPosition,
        Pan = PanPosition,
        PanPositionReceived = PanPosition,
        PanRead = PanPosition,
        PanResponse = PanPosition,
        PTZ_MESSAGE_POSITION_PAN = PanPosition,
        TILT = TiltPosition,
        TILT_POSITION = TiltPosition,
        Tilt = TiltPosition,
        TiltPositionReceived = TiltPosition,
        TiltRead = TiltPosition,
        TiltResponse = TiltPosition,
        PTZ_MESSAGE_POSITION_TILT = TiltPosition,
        ZOOM = ZoomPosition,
        ZOOM_POSITION = ZoomPosition,
        Zoom = ZoomPosition,
        ZoomPositionReceived = ZoomPosition,
        ZoomRead = ZoomPosition,
        ZoomResponse = ZoomPosition,
        PTZ_MESSAGE_POSITION_CAM_1_ZOOM = ZoomPosition,
        FOCUS_POSITION = FocusPosition,
        Focus = FocusPosition,
        FocusPositionReceived = FocusPosition,
        FocusRead = FocusPosition,
        PTZ_MESSAGE_POSITION_CAM_1_FOCUS = FocusPosition,
        IrisPositionReceived = IrisPosition,
        PTZ_MESSAGE_POSITION_CAM_1_IRIS = IrisPosition,
        PanFirmwareVer = PanVersion,
        PanFirmwareVersion = PanVersion,
        PanVersionReceived = PanVersion,
        /// <summary>
        /// FirmwareVersion is the pan version value 2, not a separate message kind.
        /// </summary>
        FirmwareVersion = PanVersion,
        TiltFirmwareVer = TiltVersion,
        TiltFirmwareVersion = TiltVersion,
        TiltVersionReceived = TiltVersion,
        /// <summary>
        /// Left and down names map to the minimum limits, and right and up names map to the maximum
        /// limits.
        /// </summary>
        PanLeft = PanMinLimit,
        LeftPanRangeReceived = PanMinLimit,
        PanRight = PanMaxLimit,
        RightPanRangeReceived = PanMaxLimit,
        TiltDown = TiltMinLimit,
        DownTiltRangeReceived = TiltMinLimit,
        TiltUp = TiltMaxLimit,
        UpTiltRangeReceived = TiltMaxLimit,
        PanMotorStatus = PanStatus,
        TiltMotorStatus = TiltStatus,
        GetPayloadParameterNameAnswer = PayloadParameterLabel,
        ParameterLabelReceived = PayloadParameterLabel,
        GetPayloadParameterValueAnswer = PayloadParameterValue,
        ParameterValueReceived = PayloadParameterValue,
        GetPresetNameAnswer = PayloadPresetLabel,
        PresetLabelReceived = PayloadPresetLabel,
        SupportedFunctionsRead = SupportedFunctions,
    }


    public interface IPtzControl
    {
        bool IsPtzRegistered(string Source);
        string GetSourceFromPtzId(int ptzId);

        PtzFeatures SupportedPtzFeatures(string source);

        PtzMoveOptions SupportedPtzMoveOptions(string source);

        void SetHomePosition(string source);

        void MoveToHomePosition(string source);

        /// <summary>
        /// moveCommands is a flags value, so one call can start or stop several directions; for
        /// example, LeftStart | UpStart is 0x11.
        /// </summary>
        void Move(string source,
                    PtzMoveCommand moveCommands,
                    int panSpeed,
                    int tiltSpeed,
                    int duration,
                    PtzZoomCommand zoomCommand,
                    int zoom);

        /// <summary>
        /// Both preset ids come back through the ref parameters rather than a return value.
        /// </summary>
        void PresetRange(string source, ref int lowerPresetId, ref int higherPresetId);

        int HighestProgrammablePresetId(string source);

        List<IPtzPreset> GetPresets(string source);

        string GetPresetLabel(int payloadId, int presetId);

        /// <summary>
        /// One overload also takes position values keyed by PtzPositionElement, and the other takes
        /// only the preset id.
        /// </summary>
        void GotoPreset(string source, int presetId, Dictionary<PtzPositionElement, int> values);
        void GotoPreset(string source, int presetId);

        /// <summary>
        /// The first three SetPreset overloads report success as a bool, while the name-only
        /// overload returns an int id.
        /// </summary>
        bool SetPreset(string source, int presetId);

        bool SetPreset(string source, int presetId, string name);

        bool SetPreset(string source, int presetId, int overridePresetId, string overridePresetSource, string name);

        int SetPreset(string source, string name); // Set this preset to the next available ID

        void ClearPreset(string source, int presetId);

        void SendKeyPadCommand(string source, List<PtzKeyPadCommand> keypadCommands);

        void Zoom(string source, PtzZoomCommand zoomCommand, int speed);

        void ZoomQueryResponse(string source, int zoom);

        void SendRawCommand(string source, string command);

        void SetCameraType(string source, PtzCameraType cameraType);

        /// <summary>
        /// QueryPtzPosition returns an IPtzPositionInformation whose Present flags mark the
        /// included elements, and GetPtzVersion fills a string map and returns a bool.
        /// </summary>
        IPtzPositionInformation QueryPtzPosition(string source);
        bool GetPtzVersion(string source, ref Dictionary<string, string> values);

        bool PtzTest(bool on);

        void StopTest();
        void GetStatus(string source);
        void QueryPosition(string source);
        void QueryVersion(string source);
        void GotoPosition(string source, PtzPositionType Type, Dictionary<PtzPositionElement, int> Values);
        void SetNorth(string source);
        void ClearNorth(string source);
        void StartTour(string source, int TourId);
        void StopTour(string source);

        /// <summary>
        /// Determines if the given custom command is supported on the given source.
        /// If it is, and RequiredArgs is not null, then it will be filled with the list of any arguments required by this command (or empty if there are no arguments).
        /// RequiredArgs is ignored if the return value is false.
        /// </summary>
        bool CustomPtzCommandSupported(string Source, string Command, ref List<IPtzCustomCommandArg> RequiredArgs);
        /// <summary>
        /// Arguments travel as a map of string names to string values.
        /// </summary>
        bool CustomPtzCommand(string Source, string Command, Dictionary<string, string> Args);
        Dictionary<string, IPtzCustomCommand> ListCustomPtzCommands(string Source);

        /// <summary>
        /// Determines if the given custom query is supported on the given source.
        /// </summary>
        bool CustomPtzQuerySupported(string Source, string Query);
        /// <summary>
        /// The result is an untyped object; the IPtzCustomQuery from ListCustomPtzQueries or
        /// GetQueryInfo carries the PtzCustomQueryType and IPtzControlDriverMessageType that
        /// describe it.
        /// </summary>
        object CustomPtzQuery(string Source, string Query);
        Dictionary<string, IPtzCustomQuery> ListCustomPtzQueries(string Source);
        IPtzCustomQuery GetQueryInfo(string Source, string Query);
        void UpdatePtzPosition(string Source);
        /// <summary>
        /// setAuxiliary and persist are separate flags, so a caller chooses the state and whether
        /// to persist it independently.
        /// </summary>
        void Auxiliary(string source,
                       int id,
                       bool setAuxiliary,
                       bool persist);

        bool IncludeBuiltInCustomCommands { get; }

        void Analog(string source, int id, PtzAnalogDirection direction, int speed);
        PtzMoveStatus PanTiltMoveStatus(string source);
        PtzMoveStatus ZoomMoveStatus(string source);

        /// <summary>
        /// Both timeout settings are read-write, and OnMotionTimeout reports through a single
        /// string argument.
        /// </summary>
        bool EnableMoveCommandTimeout { get; set; }

        int MoveCommandTimeout { get; set; }

        event Action<string> OnMotionTimeout;
    }
    #endregion
}
