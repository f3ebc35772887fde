/*
 * Wraps a single native PWM manager instance from Ion.Framework.Unmanaged.dll behind a lazily
 * created singleton. GetInstance creates the managed wrapper and the native instance together. The
 * two public methods pass the native handle along with the board and CPU split out of
 * BoardInfoBoardCpuInfo, and Dispose deletes the native instance and clears both statics.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using Ion.Framework;

namespace Ion.Services.Ports.Pwm
{
    internal class PwmManagerLibWrap : IDisposable
    {
        /// <summary>
        /// Native handle shared by all calls; IntPtr.Zero means no native instance exists.
        /// </summary>
        private static IntPtr m_UnmanagedManager = IntPtr.Zero;

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true, EntryPoint = "PwmManagerCreateInstance")]
        [SuppressUnmanagedCodeSecurity]
        private static extern IntPtr PwmManagerCreateInstance();

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true, EntryPoint = "PwmManagerDeleteInstance")]
        [SuppressUnmanagedCodeSecurity]
        private static extern void PwmManagerDeleteInstance(IntPtr instance);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true, EntryPoint = "PwmManagerSetPwmEnable")]
        [SuppressUnmanagedCodeSecurity]
        private static extern int PwmManagerSetPwmEnable(IntPtr instance, BoardInfoBoard Board, BoardInfoCpu Cpu, uint pwmNum, uint freq, uint duty);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true, EntryPoint = "PwmManagerSetPwmDisable")]
        [SuppressUnmanagedCodeSecurity]
        private static extern int PwmManagerSetPwmDisable(IntPtr instance, BoardInfoBoard Board, BoardInfoCpu Cpu, uint pwmNum);

        private static PwmManagerLibWrap m_Singleton = null;

        public static PwmManagerLibWrap GetInstance()
        {
            if (m_Singleton == null)
            {
                // The wrapper and the native instance are created together, only on the first call
                // or after Dispose.
                m_Singleton = new PwmManagerLibWrap();
                m_UnmanagedManager = PwmManagerCreateInstance();
            }

            return m_Singleton;
        }

        /// <summary>
        /// After disposal the singleton is cleared, and the next GetInstance call creates a new
        /// native instance.
        /// </summary>
        public void Dispose()
        {
            // When the handle is already zero nothing happens, so a second Dispose does nothing.
            if (m_UnmanagedManager != IntPtr.Zero)
            {
                PwmManagerDeleteInstance(m_UnmanagedManager);
                m_UnmanagedManager = IntPtr.Zero;
                m_Singleton = null;
            }
        }
    
        public void PwmManagerSetPwmEnable(BoardInfoBoardCpuInfo BoardCpu, uint pwmNum, uint freq, uint duty)
        {
            // Splits the board and CPU pair into the separate arguments the native entry point
            // takes.
            PwmManagerSetPwmEnable(m_UnmanagedManager, BoardCpu.BoardId, BoardCpu.CpuId, pwmNum, freq, duty);
        }

        public void PwmManagerSetPwmDisable(BoardInfoBoardCpuInfo BoardCpu, uint pwmNum)
        {
            PwmManagerSetPwmDisable(m_UnmanagedManager, BoardCpu.BoardId, BoardCpu.CpuId, pwmNum);
        }
    }
}
