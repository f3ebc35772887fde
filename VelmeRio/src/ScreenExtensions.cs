/*
 * Adds a GetDpi extension to Screen: it locates the monitor holding a point just inside the
 * screen's top-left corner, then asks Shcore for that monitor's horizontal and vertical DPI of the
 * requested type.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace VelmeRio
{
    /// <summary>
    /// Helper class to expose some of the dpi routines to windows forms.
    /// </summary>
    public static class ScreenExtensions
    {
        [DllImport("User32.dll")]
        private static extern nint MonitorFromPoint([In] System.Drawing.Point pt, [In] uint dwFlags);

        [DllImport("Shcore.dll")]
        private static extern nint GetDpiForMonitor([In] nint hmonitor, [In] DpiType dpiType, out uint dpiX, out uint dpiY);

        public static void GetDpi(this Screen screen, DpiType dpiType, out uint dpiX, out uint dpiY)
        {
            // One pixel in from the top-left corner lies within this screen's bounds, so the
            // lookup lands on this screen's monitor.
            var pnt = new Point(screen.Bounds.Left + 1, screen.Bounds.Top + 1);
            var mon = MonitorFromPoint(pnt, 2/*MONITOR_DEFAULTTONEAREST*/);
            GetDpiForMonitor(mon, dpiType, out dpiX, out dpiY);
        }
    }
}
