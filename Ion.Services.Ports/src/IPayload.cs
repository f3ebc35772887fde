/*
 * Describes per-port settings records. IPayload carries a port id, the serial line setup and
 * analog channel assignments. IPayloadManager looks a payload up by source, lists all payloads and
 * resets their presets.
 */
using System;
using System.Collections.Generic;

using Ion.Framework;
using Ion.Services.Ports.Common;
using Ion.Services.Ports.Serial;

namespace Ion.Services.Ports
{
    /// <summary>
    /// Unknown is the first member, value 0, so it is the default for an unset analog type.
    /// </summary>
    public enum AnalogType
    {
        Unknown,
        Zoom,
        Focus,
        Iris
    }

    /// <summary>
    /// Every entry in payload table represents one serial port in the system.
    /// Entry fields provide information about this serial port, which can be used by the system components.
    /// </summary>
    public interface IPayload : IPayloadCommon, Framework.IDatabase
    {
        #region Id and Source
        UInt16 PortId { get; set; }
        #endregion

        #region Serial Setup
        /// <summary>
        /// Here the mode is a SerialPortMode and StopBits an int, while SerialPortPhysical takes
        /// Mode and StopBits as strings.
        /// </summary>
        SerialPortMode SerialMode { get; set; }

        int BaudRate { get; set; }

        int DataBits { get; set; }

        int StopBits { get; set; }

        String Parity { get; set; }

        int ReadTimeout { get; set; }

        int WriteTimeout { get; set; }
        #endregion

        #region Analog
        /// <summary>
        /// Channels 1 to 3 each have a type with minimum and maximum speeds; channel 4 has a type
        /// and a minimum speed.
        /// </summary>
        AnalogType Analog1Type { get; set; }
        int Analog1MinSpeed { get; set; }
        int Analog1MaxSpeed { get; set; }

        AnalogType Analog2Type { get; set; }
        int Analog2MinSpeed { get; set; }
        int Analog2MaxSpeed { get; set; }

        AnalogType Analog3Type { get; set; }
        int Analog3MinSpeed { get; set; }
        int Analog3MaxSpeed { get; set; }

        AnalogType Analog4Type { get; set; }
        int Analog4MinSpeed { get; set; }
        #endregion
    }

    public interface IPayloadManager
    {
        IPayload GetPayload(String source);
        IList<IPayload> GetPayloads();
        void ResetPayloadPresets();
    }
}
