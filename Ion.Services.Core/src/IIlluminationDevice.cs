/*
 * Illumination device contracts: a base interface with a type string and liveness flag, a
 * device-type enum, and an extended illuminator adding mode, brightness, beam width and associated
 * video input settings.
 */
using Ion.Framework;

namespace Ion.Services.Core;

public interface IIlluminationDevice : IDataObject
{
    string Type { get; }
    bool IsAlive { get; } // check if we can communicate with the device
}

public enum IlluminationDeviceType
{
    Zenvonia,
    Flir,
    Flashlight,
    AimFlir
}

public interface IZenvoniaIlluminatorDevice : IIlluminationDevice
{
    string Mode { get; set; }
    string ModePossibleValues { get; }
    int Brightness { get; set; }
    bool BeamWidthEnabled { get;  set; }
    int BeamWidth { get; set; }
    int MaxBeamWidth { get; }
    int AssociatedVideoInputId { get; set; }
}
