/*
 * Implements ICommonVideoPtz as a fixed test double. Only FullName, ControlProtocol, PtzId and
 * SerialPortId can be set, and a test fills them to choose the protocol, address and serial port.
 * Every other property returns a constant. The methods store nothing, so a position, zoom or north
 * set through this object reads back as zero.
 */
using System.Collections.Generic;
using System.IO;
using Ion.Framework;
using Ion.Services.Media.Common;

namespace Ion.Services.Ports.Tests
{
    /// <summary>
    /// The PTZ settings of a video input as the media services hand them to
    /// PtzManager.Register: a Pelco-D family head on a serial port, no sensor.
    /// </summary>
    public class CameraPtz : ICommonVideoPtz
    {
        public string FullName { get; set; }
        public PtzProtocol ControlProtocol { get; set; }
        public int PtzId { get; set; }
        public string SerialPortId { get; set; }

        /// <summary>
        /// Enabled and BypassPresetCreation are the only flags that return true; pan, tilt, zoom
        /// and focus speeds top out at 100.
        /// </summary>
        public bool Enabled { get { return true; } }
        public int PtzSubId { get { return 0; } }
        public string VideoInputId { get { return "1:0"; } }
        public int MinPanSpeed { get { return 0; } }
        public int MinTiltSpeed { get { return 0; } }
        public int MaxPanSpeed { get { return 100; } }
        public int MaxTiltSpeed { get { return 100; } }
        public int MaxZoomSpeed { get { return 100; } }
        public int MaxFocusSpeed { get { return 100; } }
        public bool EFlipSupported { get { return false; } }
        public bool ReverseSupported { get { return false; } }
        public bool BuiltIn { get { return false; } }
        public bool OverrideDefaultSpeed { get { return false; } }
        public bool PositionRequired { get { return false; } }
        public bool BypassPresetCreation { get { return true; } }
        public bool OverrideMaximumNumberOfProgrammablePresets { get { return false; } }
        public int OverridedMaximumNumberOfProgrammablePresets { get { return 0; } }
        public bool EnableProportionalSpeed { get { return false; } }
        public int ProportionalSpeedRatio { get { return 0; } }

        public ICommonVideoSensor GetVideoSensor()
        {
            // No sensor is attached, so any caller that asks for one gets null.
            return null;
        }

        public void SetPtzPosition(int Pan, int Tilt)
        {
        }

        public void GetPtzPosition(out int Pan, out int Tilt)
        {
            Pan = 0;
            Tilt = 0;
        }

        public void SetPtzZoom(int Zoom)
        {
        }

        public void GetPtzZoom(out int Zoom)
        {
            Zoom = 0;
        }

        public void SetNorth(int Pan)
        {
        }

        public int GetNorth()
        {
            return 0;
        }

        public List<KeyValuePair<int, int>> GetTour(int i)
        {
            // Returns a new empty list on each call, so a caller that adds to it does not change
            // what later calls return.
            return new List<KeyValuePair<int, int>>();
        }

        public bool HighSpeedPositionQuery()
        {
            return false;
        }

        public void Export(StreamWriter writer, bool memory)
        {
        }

        public void MoveStart()
        {
        }

        public void MoveStop()
        {
        }
    }
}
