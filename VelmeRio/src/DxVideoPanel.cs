/*
 * Hosts a native child window inside WPF and attaches a rendering device to it. When WPF builds
 * the host, the code registers the window class, creates a 1920x1080 child window, creates a
 * Direct3D 11 or Direct3D 9 device depending on VelmeRioHelper.UseDX11Impl, initialises it on that
 * window and then raises VideoPanelInitialised. When WPF destroys the host, the device is closed
 * and deleted before the window itself is destroyed.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows;
using System.Windows.Interop;
using Ion.Framework.Helpers;

namespace VelmeRio
{
    public class DXVideoPanel : HwndHost
    {
        public DXVideoPanel()
        {
        }

        /// <summary>
        /// Its native handle is zero until BuildWindowCore has run.
        /// </summary>
        public DXDevice RenderingTarget
        {
            get { return m_HwDevice; }
        }

        public delegate void OnVideoPanelInitialisedHandler(DXVideoPanel sender);
        /// <summary>
        /// Raised at the end of BuildWindowCore, after the device is created and initialised, so
        /// handlers can already use RenderingTarget.
        /// </summary>
        public virtual event OnVideoPanelInitialisedHandler VideoPanelInitialised;

        protected override HandleRef
            BuildWindowCore(HandleRef hwndParent)
        {
            // The class has to be registered before CreateWindowEx below refers to it by name.
            DXDevice.HwDeviceRegisterWindowClass(m_WndClassName);

            m_HwndHost = CreateWindowEx(0, m_WndClassName, "",
                WS_CHILD | WS_VISIBLE,
                0, 0, m_HostWidth, m_HostHeight,
                hwndParent.Handle, (IntPtr) HOST_ID,
                IntPtr.Zero, 0);

            if (VelmeRioHelper.UseDX11Impl)
            {
                m_HwDevice.CreateInstance(HwDeviceType.HWDEV_TYPE_DIRECT3D11);
            }
            else
            {
                m_HwDevice.CreateInstance(HwDeviceType.HWDEV_TYPE_DIRECT3D9);
            }

            // The child window handle from CreateWindowEx becomes the device's target.
            m_HwDevice.Init(m_HwndHost);

            VideoPanelInitialised?.Invoke(this);

            return new HandleRef(this, m_HwndHost);
        }

        protected override void DestroyWindowCore(HandleRef hwnd)
        {
            // The device is released while its window still exists; the window is destroyed only
            // afterwards.
            m_HwDevice.Close();
            m_HwDevice.DeleteInstance();

            DestroyWindow(hwnd.Handle);
        }

        // Win32 constants. 
        internal const int WM_PAINT = 0x000F;
        internal const int WM_ERASE_BKGND = 0x0014;
        internal const int WS_CHILD = 0x40000000,
        WS_VISIBLE = 0x10000000,
            HOST_ID = 0x00000002,
            WS_VSCROLL = 0x00200000,
            WS_BORDER = 0x00800000,
            LISTBOX_ID = 0x00000001,
            LBS_NOTIFY = 0x00000001;

        // Win32 method.
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        internal static extern IntPtr CreateWindowEx(
            int dwExStyle,
            string lpszClassName,
            string lpszWindowName,
            int style,
            int x, int y,
            int width, int height,
            IntPtr hwndParent,
            IntPtr hMenu,
            IntPtr hInst,
            [MarshalAs(UnmanagedType.AsAny)] object pvParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        internal static extern bool DestroyWindow(IntPtr hwnd);

        readonly string m_WndClassName = "DxVideoPanel";
        IntPtr m_HwndHost = IntPtr.Zero;
        readonly DXDevice m_HwDevice = new DXDevice();

        /// <summary>
        /// Initial width and height in pixels passed to CreateWindowEx.
        /// </summary>
        readonly int m_HostWidth = 1920;
        readonly int m_HostHeight = 1080;
    }
}
