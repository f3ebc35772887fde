/*
 * Illumination device with settable mode, brightness, beam width and its enable flag, read-only
 * MaxBeamWidth, and an associated video input id.
 */
using Ion.Framework;

namespace Ion.Services.Core.Common
{
    public interface IZenvoniaIlluminatorDevice : IIlluminationDevice
    {
        string Mode { get; set; }
        string ModePossibleValues { get; }
        int Brightness { get; set; }
        bool BeamWidthEnabled { get; set; }
        int BeamWidth { get; set; }
        int MaxBeamWidth { get; }
        int AssociatedVideoInputId { get; set; }
    }
}
