/*
 * Controls one video sensor: its type and format, zoom, focus and iris both as values and as PTZ
 * moves, exposure and shutter, presets and home, privacy zones, on-screen text lines, and the ICR
 * and AutoICR settings. The supported imaging features come from IImagingFeatures.
 */
using Ion.OnVif.Client;
using Ion.Framework;
using System.Collections.Generic;

namespace Ion.Services.Media.Common
{
    public interface ICommonVideoSensor : IDataObject, IApiComponent, IImagingFeatures
    {
        // IVideoSensor members
        int VideoInputUniqueId { get; }
        VideoSensorType SensorType { get; }
        /// <summary>
        /// Thermal is an alias of Infrared, so both names compare equal here.
        /// </summary>
        CameraImageType CameraImageType { get; }
        string SensorFormatInternal { get; set; }
        string SensorFormat { get; set; }
        string SensorFormatPossibleValues { get; }
        bool UseForPtz { get; }

        int PreciseZoom { get; set; }

        /// <summary>
        /// Focus can only be read here, while zoom and iris also have setters.
        /// </summary>
        int PreciseFocus { get; }
        int PreciseIris { get; set; }

        bool CurrentAutoFocus { get; }
        bool CurrentAutoIris { get; }

        bool IsAlive { get; }
        bool SensorDetected { get; }

        ExposureMode AutomaticExposure { get; set; }

        string ShutterSpeed { get; set; }
        string ShutterSpeedPossibleValues { get; }

        bool DigitalZoomEnable { get; set; }

        int ZoomLevel { get; }

        bool BootLastZoomLevel { get; }

        // PTZ commands
        // NOTE! If you implement the PTZ-commands here  
        // then you must also support the SupportPtzCommand
        // and PtzCommandValid methods.
        bool SupportPtzCommand(PtzCommandType Command);
        bool PtzCommandValid(PtzCommandType Command);
        void Zoom(PtzZoomCommand Command);
        /// <summary>
        /// Zoom and Focus each have a default-speed overload and one with an explicit speed; Iris
        /// has no speed overload.
        /// </summary>
        void Zoom(PtzZoomCommand Command, int Speed);
        void Focus(PtzFocusCommand Command);
        void Focus(PtzFocusCommand Command, int Speed);
        void Iris(PtzIrisCommand Command);
        /// <summary>
        /// Moves zoom, focus and iris in one call; only the iris part takes no speed.
        /// </summary>
        void Move(PtzZoomCommand ZoomCommand, int ZoomSpeed,
            PtzFocusCommand FocusCommand, int FocusSpeed,
            PtzIrisCommand IrisCommand);
        void TriggerFocus();
        void SetAutoFocus(bool On);
        void SetAutoIris(bool On);

        /// <summary>
        /// Keys come from VideoSensorCommand, which covers zoom, focus, iris, pan and tilt, so
        /// several axes can go in one call.
        /// </summary>
        void GotoPosition(bool relative, Dictionary<VideoSensorCommand, int> Values);

        void TriggerWhiteBalance();

        void TriggerImageCalibration(uint keepShutterOpen);

        bool SupportPtzPrivacy();
        void SetPrivacyZone(int Zone, Dictionary<string, object> Commands);
        int PrivacyZoneCount();

        void SetPanTilt(int Pan, int Tilt);

        bool SupportText();
        int TextLineCount();
        void SetSensorText(int Line, Dictionary<string, object> Commands);

        // Presets
        void GotoPreset(int Preset);
        void SetPreset(int Preset);
        void ClearPreset(int Preset);

        // Home
        void GotoHome();
        void SetHome();
        void ClearHome();

        bool ICR { get; set; }
        bool AutoICR { get; set; }
        int AutoICRThresholdLevel { get; set; }

        /// <summary>
        /// Both are flags types, so a sensor can report several modes at once, e.g. AnalogOnly |
        /// DigitalOnly = 5.
        /// </summary>
        VideoSensorAvailableZoomModes AvailableZoomModes { get; }
        VideoSensorAvailableFocusModes AvailableFocusModes { get; }

        void Reset();

        void SetLastZoomPosition();

        void SlowCapture(bool enable);
    }
}
