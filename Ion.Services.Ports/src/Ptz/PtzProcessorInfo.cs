/*
 * Holds the per-source PTZ state: configuration, driver, serial port, sensor and CAN bus
 * references, preset and motion tracking, and a position-changed signal. The capability properties
 * read through PtzControlDriver, so it must be set before any of them is read.
 */
using Ion.Framework;
using Ion.Services.Ports.Common;
using Ion.Services.Media.Common;
using System.Threading;

namespace Ion.Services.Ports.Ptz
{
    /// <summary>
    /// This is a helper class for containing ptz infos.
    /// </summary>
    internal class PtzProcessorInfo
    {
        public string VideoInputId
        {
            get
            {
                // Returns the text after the first underscore, so "payload_3:0" becomes "3:0".
                // Without an underscore, IndexOf returns -1 and the whole string is returned.
                return VideoPtz.VideoInputId.Substring(VideoPtz.VideoInputId.IndexOf('_') + 1);
            }
        }

        public string Source;

        public ICommonVideoPtz VideoPtz;
        public IPtzControlDriver PtzControlDriver;
        public ISerialPort SerialPort;
        public ICommonVideoSensor VideoSensor;
        public ICanBus CanBus;

        public string SupportedCommands
        {
            get
            {
                string supportedCommands = "PanSpeed,TiltSpeed,PanSpeed,ZoomSpeed,IrisSpeed,FocusSpeed,GoHome,GotoPreset,SetPreset,ClearPreset";
                // The auxiliary commands are appended only when the driver reports
                // AuxiliarySupported.
                if (PtzControlDriver.AuxiliarySupported)
                {
                    supportedCommands += ",SetAuxOn,SetAuxOff";
                }
                return supportedCommands;
            }
        }

        public int MaximumNumberOfPresets
        {
            get
            {
                return PtzControlDriver.MaximumNumberOfPresets;
            }
        }

        public int MaximumNumberOfAuxiliary
        {
            get
            {
                if (PtzControlDriver.AuxiliarySupported)
                {
                    return PtzControlDriver.MaximumNumberOfAuxiliary;
                }
                // Reports 0 whenever auxiliaries are unsupported, whatever count the driver itself
                // holds.
                return 0;
            }
        }

        public int MaximumNumberOfPresetTours
        {
            get
            {
                return PtzControlDriver.MaximumNumberOfPresetTours;
            }
        }

        public string GetPositionMode
        {
            get
            {
                return "Pull";
            }
        }

        public int CurrentPreset;
        public int LastSetPreset;
        public int LastGotoPreset;
        public int LastZoomSpeed;
        public PtzZoomCommand LastZoomCommand;
        /// <summary>
        /// Starts as none, and MoveTimeoutCheckThread reads these flags to choose its stop
        /// commands.
        /// </summary>
        public PtzManager.MotionType CurrentMotion = PtzManager.MotionType.none;
        /// <summary>
        /// Compared with Environment.TickCount by the timeout thread, where 0 excludes this
        /// processor from the check.
        /// </summary>
        public int LastCommandReceivedTicks;
        public PtzMoveStatus PanTiltMoveStatus;
        public PtzMoveStatus ZoomMoveStatus;
        /// <summary>
        /// Starts unsignalled and is set by InternalAnalog. As a ManualResetEvent it stays set
        /// until something resets it.
        /// </summary>
        public ManualResetEvent PositionChangedEvent = new System.Threading.ManualResetEvent(false);

        public System.Collections.Generic.List<IPayload> Payloads = new System.Collections.Generic.List<IPayload>();

    }
}
