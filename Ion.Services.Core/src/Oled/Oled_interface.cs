/*
 * Types for an OLED display: a padding style, an on/off callback signature, and a disposable
 * manager holding the current screen, size limits, contrast, on-timeout and orientation.
 */
using System;
using Ion.Services.Core.Common;

namespace Ion.Services.Core.Oled
{
    public enum AutoPadStyle
    {
        PaddingSpacesRight,
        PaddingSpacesLeft
    }

    public delegate void DisplayScreenStateChange(bool on);

    public interface IOledManager : IDisposable
    {
        DisplayScreen Screen { get; set; }
        bool IsOledOn { get; }
        int DisplayOnTimeout { get; set; }
        /// <summary>
        /// Takes a single object parameter named unused, which matches the shape of a timer
        /// callback.
        /// </summary>
        void DisplayOffOLed(object unused);
        int MaxRow { get; }
        int MaxCol { get; }
        uint Contrast { get; set; }
        void Clear();
        void SetOrientation(Orientation orientation);
    }
}
