// Compile stand-in for CefSharp's Cef, CefSettings and BrowserSettings (CefSharp.Core / CefSharp.Wpf):
// the members VelmeRio calls. Initialize only records the settings; no browser process is started.
namespace CefSharp
{
    /// <summary>
    /// Log levels of the browser process.
    /// </summary>
    public enum LogSeverity
    {
        Default = 0,
        Verbose,
        Info,
        Warning,
        Error,
        Disable = 99
    }

    /// <summary>
    /// Process-wide browser start-up; may run once per process.
    /// </summary>
    public static class Cef
    {
        /// <summary>
        /// Settings given to the one successful <see cref="Initialize"/>; null before it.
        /// </summary>
        public static CefSharp.Wpf.CefSettings Settings { get; private set; }

        public static bool IsInitialized { get { return Settings != null; } }

        /// <summary>
        /// Records the settings; a second call returns false, as the browser allows one start.
        /// </summary>
        public static bool Initialize(CefSharp.Wpf.CefSettings settings)
        {
            if (Settings != null)
                return false;
            Settings = settings ?? new CefSharp.Wpf.CefSettings();
            return true;
        }
    }

    /// <summary>
    /// Per-browser settings.
    /// </summary>
    public class BrowserSettings
    {
        public BrowserSettings(bool autoDispose)
        {
            AutoDispose = autoDispose;
        }

        public bool AutoDispose { get; private set; }
    }
}

namespace CefSharp.Wpf
{
    /// <summary>
    /// Process-wide settings for <see cref="CefSharp.Cef.Initialize"/>.
    /// </summary>
    public class CefSettings
    {
        public CefSharp.LogSeverity LogSeverity { get; set; }
    }
}
