/*
 * Wraps one native rendering device, held as a raw handle and created by the unmanaged library,
 * and forwards window and layout events to it. CreateInstance must run before the other wrapper
 * methods, because each passes the stored handle as-is, which is zero until then. Dispose and the
 * finalizer close and delete the native instance, and afterwards the handle is zero again.
 */
using System;
using System.Runtime.InteropServices;
using Ion.Framework.Helpers;

namespace VelmeRio
{
    public class DXDevice : IDisposable
    {
        /// <summary>
        /// Registers a native window class under the given name; DXVideoPanel calls it before
        /// CreateWindowEx names that class.
        /// </summary>
        [DllImport("VelmeRio.Unmanaged.dll", SetLastError = true)]
        public static extern void HwDeviceRegisterWindowClass([MarshalAs(UnmanagedType.LPWStr)] string wndClassName);

        /// <summary>
        /// Calls Dispose, which does nothing once the handle is already zero, so an earlier
        /// explicit Dispose makes this a no-op.
        /// </summary>
        ~DXDevice()
        {
            Dispose();
        }

        [DllImport("VelmeRio.Unmanaged.dll", SetLastError = true)]
        internal static extern IntPtr HwDeviceCreateInstance(HwDeviceType type);

        [DllImport("VelmeRio.Unmanaged.dll", SetLastError = true)]
        internal static extern void HwDeviceDeleteInstance(IntPtr device);

        [DllImport("VelmeRio.Unmanaged.dll", SetLastError = true)]
        internal static extern bool HwDeviceInit(IntPtr device, IntPtr hwnd);

        [DllImport("VelmeRio.Unmanaged.dll", SetLastError = true)]
        internal static extern bool HwDeviceReset(IntPtr device);

        [DllImport("VelmeRio.Unmanaged.dll", SetLastError = true)]
        internal static extern void HwDeviceClose(IntPtr device);

        [DllImport("VelmeRio.Unmanaged.dll", SetLastError = true)]
        internal static extern void HwDeviceOnWindowResized(IntPtr device, int width, int height);

        [DllImport("VelmeRio.Unmanaged.dll", SetLastError = true)]
        internal static extern void HwDeviceOnVisibilityChanged(IntPtr device, bool isVisible);

        [DllImport("VelmeRio.Unmanaged.dll", SetLastError = true)]
        internal static extern void HwDeviceSetLayoutConfig(IntPtr device, ViewLayoutConfiguration layoutConfig);

        [DllImport("VelmeRio.Unmanaged.dll", SetLastError = true)]
        internal static extern void HwDeviceSetMaximisedTile(IntPtr device, int tileNum);

        /// <summary>
        /// Zero means no native instance exists; CreateInstance sets it and DeleteInstance clears
        /// it.
        /// </summary>
        private IntPtr m_Device = IntPtr.Zero;

        public DXDevice()
        {
        }

        /// <summary>
        /// Close must come before DeleteInstance, since DeleteInstance frees the handle and sets it
        /// to zero, so a second Dispose skips both calls.
        /// </summary>
        public void Dispose()
        {
            if (m_Device != IntPtr.Zero)
            {
                Close();
                DeleteInstance();
            }
        }

        public IntPtr Instance
        {
            get { return m_Device; }
        }

        /// <summary>
        /// Throws if a handle is already held, so each wrapper owns at most one native instance at
        /// a time; after DeleteInstance it can be created again.
        /// </summary>
        public void CreateInstance(HwDeviceType type)
        {
            if (m_Device != IntPtr.Zero)
            {
                throw new Exception("Unmanaged hw device has already been created.");
            }

            m_Device = HwDeviceCreateInstance(type);
        }

        /// <summary>
        /// Throws on a zero handle, so deleting twice without an intervening CreateInstance raises
        /// an exception rather than freeing twice.
        /// </summary>
        public void DeleteInstance()
        {
            if (m_Device == IntPtr.Zero)
            {
                throw new Exception("Unmanaged hw device has not been created or has already been deleted.");
            }

            HwDeviceDeleteInstance(m_Device);
            m_Device = IntPtr.Zero;
        }

        /// <summary>
        /// Returns the native result of binding the device to the given window handle; the device
        /// must already have been created.
        /// </summary>
        public bool Init(IntPtr hwnd)
        {
            return HwDeviceInit(m_Device, hwnd);
        }

        public void Close()
        {
            HwDeviceClose(m_Device);
        }

        public void OnWindowResized(int width, int height)
        {
            HwDeviceOnWindowResized(m_Device, width, height);
        }

        public void OnVisibilityChanged(bool isVisible)
        {
            HwDeviceOnVisibilityChanged(m_Device, isVisible);
        }

        public void SetLayoutConfig(ViewLayoutConfiguration layoutConfig)
        {
            HwDeviceSetLayoutConfig(m_Device, layoutConfig);
        }

        public void SetMaximisedTile(int tileNum)
        {
            HwDeviceSetMaximisedTile(m_Device, tileNum);
        }
    }
}
