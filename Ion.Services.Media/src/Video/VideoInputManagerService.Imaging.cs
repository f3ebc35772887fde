/*
 * Imaging and lens requests for a named video input are passed on to that input's video sensor,
 * which GetVideoSensorFromVideoInput finds, mostly while m_LockObject is held. Queries fall back
 * to None, an empty list or 0 when no sensor is found. Commands return without effect when the
 * sensor is missing or does not implement ICommonVideoSensor. QR code calls go to the VideoInput
 * found by GetVideoInput, and zoom move status goes to a service looked up by the name
 * "PtzManager". Small nested and internal types hold sensor position history, lock state changes
 * and alarm timing.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using Ion.Framework;
using Ion.Framework.Data;
using Ion.Framework.Helpers;
using Ion.Framework.Service;

using Ion.Services.Core.Common;
using Ion.Services.Media.Common;
using Ion.Services.Media.Data;
using Ion.Services.Ports.Common;

namespace Ion.Services.Media.Video
{
    public partial class VideoInputManagerService : BaseService, IVideoInputManager, IBaseVideoInputManager, IEventSubscribers, IStatisticProviders, IImagingControl, IMediaProvider
    {
        #region [=====  Methods  =====]

        #region Ptz

        /// <summary>
        /// The sensor lookup runs inside m_LockObject, so it cannot run at the same time as other
        /// members that take the same lock; an unknown source gives ImagingFeatures.None.
        /// </summary>
        public ImagingFeatures SupportedImagingFeatures(string source)
        {
            lock (m_LockObject)
            {
                var sensor = GetVideoSensorFromVideoInput(source);
                if (sensor != null)
                {
                    return sensor.SupportedImagingFeatures;
                }
            }

            return ImagingFeatures.None;
        }

        /// <summary>
        /// Works like SupportedImagingFeatures, falling back to ImagingMoveOptions.None when no
        /// sensor resolves.
        /// </summary>
        public ImagingMoveOptions SupportedImagingMoveOptions(string source)
        {
            lock (m_LockObject)
            {
                var sensor = GetVideoSensorFromVideoInput(source);
                if (sensor != null)
                {
                    return sensor.SupportedImagingMoveOptions;
                }
            }

            return ImagingMoveOptions.None;
        }

        /// <summary>
        /// Returns the sensor's AutomaticExposure value, or ExposureMode.None when the source has
        /// no sensor.
        /// </summary>
        public ExposureMode GetExposureMode(string source)
        {
            lock (m_LockObject)
            {
                var sensor = GetVideoSensorFromVideoInput(source);
                if (sensor != null)
                {
                    return sensor.AutomaticExposure;
                }
            }

            return ExposureMode.None;
        }

        /// <summary>
        /// The `as` cast yields null both for an unknown source and for a sensor without
        /// ICommonVideoSensor, so either case returns quietly.
        /// </summary>
        public void Iris(string source, PtzIrisCommand irisCommand)
        {
            lock (m_LockObject)
            {
                var sensor = GetVideoSensorFromVideoInput(source) as ICommonVideoSensor;
                if (sensor == null)
                {
                    return;
                }

                sensor.Iris(irisCommand);
            }
        }

        public void AutoIrisOn(string source)
        {
            lock (m_LockObject)
            {
                var sensor = GetVideoSensorFromVideoInput(source) as ICommonVideoSensor;
                // The null-conditional call behaves the same as the explicit null check in
                // AutoIrisOff.
                sensor?.SetAutoIris(true);
            }
        }

        public void AutoIrisOff(string source)
        {
            lock (m_LockObject)
            {
                var sensor = GetVideoSensorFromVideoInput(source) as ICommonVideoSensor;
                if (sensor == null)
                {
                    return;
                }

                sensor.SetAutoIris(false);
            }
        }

        /// <summary>
        /// `== true` turns the null from a missing sensor into false, so a missing sensor and an
        /// unsupported SetAutoIrisMode both give None; a supporting sensor with CurrentAutoIris
        /// true gives Auto.
        /// </summary>
        public LensFeatureMode AutoIrisMode(string source)
        {
            lock (m_LockObject)
            {
                var sensor = GetVideoSensorFromVideoInput(source);
                if (sensor?.SupportPtzCommand(PtzCommandType.SetAutoIrisMode) == true)
                {
                    return sensor.CurrentAutoIris ? LensFeatureMode.Auto : LensFeatureMode.Manual;
                }
            }

            return LensFeatureMode.None;
        }

        /// <summary>
        /// Auto and Manual are offered together only when the sensor supports both SetAutoIrisMode
        /// and PreciseIris; otherwise the caller gets an empty list, not null.
        /// </summary>
        public List<LensFeatureMode> SupportedIrisModes(string source)
        {
            var result = new List<LensFeatureMode>();
            lock (m_LockObject)
            {
                var sensor = GetVideoSensorFromVideoInput(source);
                if (sensor?.SupportPtzCommand(PtzCommandType.SetAutoIrisMode) == true && sensor.SupportPtzCommand(PtzCommandType.PreciseIris))
                {
                    result.Add(LensFeatureMode.Auto);
                    result.Add(LensFeatureMode.Manual);
                }
            }

            return result;
        }

        public float? CurrentIrisLevel(string source)
        {
            // Starts at 0, so a source without a sensor reports 0f rather than null.
            var result = 0;
            lock (m_LockObject)
            {
                var sensor = GetVideoSensorFromVideoInput(source);
                if (sensor != null)
                {
                    result = sensor.PreciseIris;
                }
            }

            // Widens the integer level to float, for example 42 becomes 42.0f.
            return Convert.ToSingle(result);
        }

        /// <summary>
        /// The speed is passed to the sensor unchanged; no range check happens here.
        /// </summary>
        public void Focus(string source, PtzFocusCommand focusCommand, int speed)
        {
            lock (m_LockObject)
            {
                var sensor = GetVideoSensorFromVideoInput(source) as ICommonVideoSensor;
                if (sensor == null)
                {
                    return;
                }

                sensor.Focus(focusCommand, speed);
            }
        }

        public void AutoFocusOn(string source)
        {
            lock (m_LockObject)
            {
                var sensor = GetVideoSensorFromVideoInput(source) as ICommonVideoSensor;
                if (sensor == null)
                {
                    return;
                }

                sensor.SetAutoFocus(true);
            }
        }

        public void AutoFocusOff(string source)
        {
            lock (m_LockObject)
            {
                var sensor = GetVideoSensorFromVideoInput(source) as ICommonVideoSensor;
                if (sensor == null)
                {
                    return;
                }

                sensor.SetAutoFocus(false);
            }
        }

        public void TriggerFocus(string source)
        {
            lock (m_LockObject)
            {
                var sensor = GetVideoSensorFromVideoInput(source) as ICommonVideoSensor;
                if (sensor == null)
                {
                    return;
                }

                sensor.TriggerFocus();
            }
        }

        /// <summary>
        /// Returns 100 for every source, whatever source is given.
        /// </summary>
        public int GetDefaultFocusSpeed(string source)
        {
            // There is no configuration set yet...
            return 100;
        }

        public void SetDefaultFocusSpeed(string source, int speed) { }

        /// <summary>
        /// Unlike AutoIrisMode, this is not gated on SupportPtzCommand, so any resolved sensor
        /// reports Auto or Manual.
        /// </summary>
        public LensFeatureMode AutoFocusMode(string source)
        {
            lock (m_LockObject)
            {
                var sensor = GetVideoSensorFromVideoInput(source);
                if (sensor != null)
                    return sensor.CurrentAutoFocus ? LensFeatureMode.Auto : LensFeatureMode.Manual;
            }

            return LensFeatureMode.None;
        }

        /// <summary>
        /// Same rule as SupportedIrisModes, but it requires SetAutoFocusMode and PreciseFocus.
        /// </summary>
        public List<LensFeatureMode> SupportedFocusModes(string source)
        {
            var result = new List<LensFeatureMode>();
            lock (m_LockObject)
            {
                var sensor = GetVideoSensorFromVideoInput(source);
                if (sensor?.SupportPtzCommand(PtzCommandType.SetAutoFocusMode) == true && sensor.SupportPtzCommand(PtzCommandType.PreciseFocus))
                {
                    result.Add(LensFeatureMode.Auto);
                    result.Add(LensFeatureMode.Manual);
                }
            }

            return result;
        }

        public float? CurrentFocusLevel(string source)
        {
            int result = 0;
            IVideoSensor sensor;

            // Handled outside the lock statement.
            sensor = GetVideoSensorFromVideoInput(source);
            if (sensor != null)
            {
                // As in CurrentIrisLevel, a missing sensor leaves the result at 0.
                result = sensor.PreciseFocus;
            }

            return Convert.ToSingle(result);
        }

        /// <summary>
        /// No lock is taken here. values must not be null, because TryGetValue on a null dictionary
        /// throws NullReferenceException.
        /// </summary>
        public void GotoPosition(string source, PtzPositionType type, Dictionary<PtzPositionElement, int> values)
        {
            var sensor = GetVideoSensorFromVideoInput(source);
            if (sensor == null)
                return;

            // Convert the Port Position Type Dict to a Video Sensor Command Dict! [Both the Collection and enum names are different!]
            var data = new Dictionary<VideoSensorCommand, int>();
            // Only the Pan, Tilt and Zoom entries are copied into sensor command keys; any other
            // element in values is dropped.
            if (values.TryGetValue(PtzPositionElement.Pan, out var value))
            {
                data.Add(VideoSensorCommand.Pan, value);
            }

            if (values.TryGetValue(PtzPositionElement.Tilt, out value))
            {
                data.Add(VideoSensorCommand.Tilt, value);
            }

            if (values.TryGetValue(PtzPositionElement.Zoom, out value))
            {
                data.Add(VideoSensorCommand.Zoom, value);
            }

            // The sensor is called only when at least one axis was mapped; for example {Pan: 10,
            // Tilt: 5} sends Pan=10 and Tilt=5, while an empty dictionary sends nothing.
            if (data.Count > 0)
            {
                // The flag is true only for PtzPositionType.Relative; every other position type
                // passes false.
                sensor.GotoPosition(type == PtzPositionType.Relative, data);
            }
        }

        public void UpdateZoomMoveStatus(string source, PtzMoveStatus status)
        {
            // The service is looked up on every call; if no service has that name, or it is not an
            // IImagingControl, the status update is dropped.
            var ptzManager = m_SvcMgr.GetService("PtzManager") as IImagingControl;
            ptzManager?.UpdateZoomMoveStatus(source, status);
        }

        /// <summary>
        /// Triggers the output on one of the two brightness threshold filters.
        /// </summary>
        /// <param name="videoInput">The Video Input name being referenced. Must be valid.</param>
        /// <param name="trigger">Whether Threshold 1 is active (true) or Threshold 2 is active (false).</param>
        public void TriggerBrightnessFilter(string videoInput, bool trigger)
        {
            // Calls the three-argument overload with the source type string "Analog", the name of
            // VideoSourceType.Analog.
            TriggerBrightnessFilter(videoInput, VideoSourceType.Analog.ToString(), trigger);
        }

        #endregion Ptz

        #region QrCode

        /// <summary>
        /// Names that do not resolve, or inputs that are not a VideoInput, are ignored without
        /// error.
        /// </summary>
        public void SetQrCodeProcessing(string videoInputName, bool enable)
        {
            var splitter = GetVideoInput(videoInputName) as VideoInput;
            splitter?.SetQrCodeProcessing(enable);
        }

        public bool GetQrCodeSocketId(string videoInputName, ref string id)
        {
            var splitter = GetVideoInput(videoInputName) as VideoInput;
            // Returns false and leaves id untouched when the input is missing; otherwise it
            // returns whatever the VideoInput reports, and that call may write id.
            return (splitter != null && splitter.GetQrCodeSocketId(ref id));
        }

        #endregion QrCode

        /// <summary>
        /// Holds a counter and the previous zoom, focus and iris values, each previous value
        /// starting at -1 rather than 0.
        /// </summary>
        private class SensorPositionInfo
        {
            public int counter;
            public int oldZoom = -1;
            public int oldFocus = -1;
            public int oldIris = -1;
        }

        #endregion [=====  Methods  =====]

        #region Events

        // Helper class to verify state changes on Video Inputs that turns off auto.lenslock feature.
        private class LockStateUpdate
        {
            public InputLockState NewState;
            /// <summary>
            /// Records the millisecond tick count at construction, so a later Environment.TickCount
            /// minus this value gives the time since the state change.
            /// </summary>
            public int ChangeTicks = Environment.TickCount;
        }

        /// <summary>
        /// Sends a property list containing only "Enabled" to every video source of x.VIInstance,
        /// so each source pushes just that setting to its destination; an empty source list does
        /// nothing.
        /// </summary>
        internal static void UpdateVideoSourcesEnabled(VideoInputObjects x)
        {
            var vi = x.VIInstance;
            var properties = new PropertyNameList("Enabled"); // Hard coded - notify the video sources that the enabled state was updated.
            foreach (var splitter in vi.VideoSourceList)
            {
                splitter.SetConfigToDestination(properties);
            }
        }
        #endregion Events
    }

    /// <summary>
    /// Timing and state for one alarm; EventTime starts at DateTime.MinValue and both delays start
    /// at -1.
    /// </summary>
    internal class AlarmInfo
    {
        public bool IsTriggered;
        public DateTime EventTime = DateTime.MinValue;
        public AlarmState State;
        public int DelayOn = -1;
        public int DelayOff = -1;
        public EventManagerArgs Args;
    }
}
