/*
 * Declares LensFeatureMode and IImagingControl, the contract for the lens features of one camera
 * source at a time: exposure mode, iris, focus, zoom move status and absolute positioning. Iris
 * and focus each expose a mode getter, a list of supported modes and a nullable current level, so
 * callers can check what a source offers before they command it.
 */
using Ion.Framework;
using Ion.Services.Media.Common;
using System.Collections.Generic;

namespace Ion.Services.Ports.Common
{
    public enum LensFeatureMode
    {
        Unknown = 0,
        Auto,
        Manual,
        On,
        Off,

        // Other spellings callers use for the members above.
        None = Unknown,
        NotAvailable = Unknown,
        Absolute = Manual,
        AvailableAutoOnly = Auto,
        /// <summary>
        /// AvailableAutoOnly and AvailableAutoAndManual both hold Auto's value 1, so a value read
        /// back cannot tell the two apart.
        /// </summary>
        AvailableAutoAndManual = Auto,
    }

    public interface IImagingControl
    {
        ImagingFeatures SupportedImagingFeatures(string source);
        ImagingMoveOptions SupportedImagingMoveOptions(string source);

        // Exposure
        ExposureMode GetExposureMode(string source);

        // Iris
        LensFeatureMode AutoIrisMode(string source);
        void Iris(string source, PtzIrisCommand irisCommand);
        void AutoIrisOn(string source);
        void AutoIrisOff(string source);
        List<LensFeatureMode> SupportedIrisModes(string source);
        /// <summary>
        /// The level is a float?, so callers must handle a source that reports no value.
        /// </summary>
        float? CurrentIrisLevel(string source);

        // Focus
        void Focus(string source, PtzFocusCommand focusCommand, int speed);
        void AutoFocusOn(string source);
        void AutoFocusOff(string source);
        void TriggerFocus(string source);
        int GetDefaultFocusSpeed(string source);
        void SetDefaultFocusSpeed(string source, int speed);
        LensFeatureMode AutoFocusMode(string source);
        List<LensFeatureMode> SupportedFocusModes(string source);
        float? CurrentFocusLevel(string source);

        void UpdateZoomMoveStatus(string source, PtzMoveStatus status);
        void GotoPosition(string source, PtzPositionType Type, Dictionary<PtzPositionElement, int> Values);
    }
}
