/*
 * Describes one PTZ unit: its position, zoom and north bearing, its tours, protocol and serial
 * addressing, its speed limits and preset overrides, and export to a text writer. The unit leads
 * to its sensor through GetVideoSensor and inherits MoveStart and MoveStop from ITemporaryText.
 */
using Ion.OnVif.Client;
using Ion.Framework;
using System.Collections.Generic;
using System.IO;

namespace Ion.Services.Media.Common
{
    public interface ICommonVideoPtz : ITemporaryText
    {
        ICommonVideoSensor GetVideoSensor();

        void SetPtzPosition(int Pan, int Tilt);
        /// <summary>
        /// Results come back through out parameters and mirror the Set calls above.
        /// </summary>
        void GetPtzPosition(out int Pan, out int Tilt);
        void SetPtzZoom(int Zoom);
        void GetPtzZoom(out int Zoom);
        void SetNorth(int Pan);
        int GetNorth();
        List<KeyValuePair<int, int>> GetTour(int i);
        bool HighSpeedPositionQuery();

        string FullName { get; }
        bool Enabled { get; }
        PtzProtocol ControlProtocol { get; }
        int PtzId { get; }         // WireId
        int PtzSubId { get; }      // SubSerialId
        string SerialPortId { get; }
        string VideoInputId { get; }

        int MinPanSpeed { get; }
        int MinTiltSpeed { get; }
        int MaxPanSpeed { get; }
        int MaxTiltSpeed { get; }

        int MaxZoomSpeed { get; }
        int MaxFocusSpeed { get; }

        bool EFlipSupported { get; }
        bool ReverseSupported { get; }

        void Export(StreamWriter writer, bool memory);

        bool BuiltIn { get; }
        bool OverrideDefaultSpeed { get; }
        bool PositionRequired { get; }
        bool BypassPresetCreation { get; }
        bool OverrideMaximumNumberOfProgrammablePresets { get; }
        /// <summary>
        /// Pairs by name with the bool above; ProportionalSpeedRatio pairs with
        /// EnableProportionalSpeed in the same way.
        /// </summary>
        int OverridedMaximumNumberOfProgrammablePresets { get; }

        bool EnableProportionalSpeed { get; }
        int ProportionalSpeedRatio { get; }

    }
}
