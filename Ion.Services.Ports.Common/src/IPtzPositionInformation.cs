/*
 * Reports a PTZ position as up to four elements, each with a value, a base and a string form. The
 * Present flags say which of Pan, Tilt, Zoom and Focus are filled; each flag is its own bit, so
 * they combine, and Pan | Zoom is 0x05.
 */
using System;

namespace Ion.Services.Ports.Common
{
    [Flags]
    public enum PtzPositionInformationElements
    {
        None  = 0,
        Pan   = 0x01,
        Tilt  = 0x02,
        Zoom  = 0x04,
        Focus = 0x08,

        // Other spellings callers use for the members above.
        PAN = Pan,
        TILT = Tilt,
        ZOOM = Zoom,
        FOCUS = Focus,
    }

    public interface IPtzPositionInformation
    {
        PtzPositionInformationElements Present { get; }
        IPtzPositionInformationElement Pan   { get; }
        IPtzPositionInformationElement Tilt  { get; }
        IPtzPositionInformationElement Zoom  { get; }
        IPtzPositionInformationElement Focus { get; }
    }

    public interface IPtzPositionInformationElement
    {
        int Value { get; }
        int Base  { get; }

        string ToString();
    }
}
