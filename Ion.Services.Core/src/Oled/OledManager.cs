/*
 * Drives a small character OLED through a native instance created once per process: GetInstance
 * returns the single OledManager, whose calls into the unmanaged wrapper are serialized by one
 * static lock and skipped once Dispose has released the handle. A DisplayScreen is shown by
 * assigning Screen, which detaches the previous screen, attaches the new one so it redraws itself
 * through SetdMsg, and starts a one-shot timer. When that timer fires after DisplayOnTimeout
 * milliseconds, DisplayOffOLed detaches the screen, replaces it with DisplayScreen.Empty and
 * clears the display; assigning Empty does the same at once.
 */
using Ion.Framework;
using Ion.Framework.Logging;
using Ion.Services.Cloud.Common;
using Ion.Services.Core.Common;
using System;
using System.CodeDom.Compiler;
using System.Threading;

namespace Ion.Services.Core.Oled
{
    internal class OledManager : IOledManager, IDisposable
    {
        /// <summary>
        /// Display size in rows and characters, reported through MaxRow and MaxCol.
        /// </summary>
        private const int MAX_ROW = 2;
        private const int MAX_COL = 16;

        private static OledManager ms_Singleton = null;

        private static readonly object s_LockObject = new object();

        private readonly ILogger m_Logger;

        private readonly Timer m_TimerDisplayOnOled;

        private bool m_IsOn;

        private DisplayScreen m_Screen = DisplayScreen.Empty;

        private readonly IonServicesCoreUnmanaged m_UnmanagedWrapper;

        private IntPtr m_UnmanagedManager = IntPtr.Zero;

        private uint m_ContrastPct = 0;
        /// <summary>
        /// Milliseconds the display stays on after a screen is assigned; read each time Screen is
        /// set.
        /// </summary>
        public int DisplayOnTimeout { get; set; } = 10000;

        /// <summary>
        /// Singleton instance construction class
        /// </summary>
        OledManager()
        {
            // Created without a due time, so the timer stays idle until Screen starts it.
            this.m_TimerDisplayOnOled = new Timer(DisplayOffOLed);
            this.m_UnmanagedWrapper   = IonServicesCoreUnmanaged.Wrapper;
            this.m_UnmanagedManager   = m_UnmanagedWrapper.OledManagerCreateInstance(); 
            m_Logger = IonLogger.GetInstance();
        }

        /// <summary>
        /// Static class method to allow access to the manager instance
        /// </summary>
        /// <returns></returns>
        public static IOledManager GetInstance()
        {
            // The lock makes concurrent first calls create a single instance.
            lock (s_LockObject)
            {
                if (ms_Singleton == null)
                {
                    ms_Singleton = new OledManager();
                }
            }
            return ms_Singleton;
        }

        public DisplayScreen Screen
        {
            set
            {
                try
                {
                    // The old screen is detached before the swap so it stops sending to the
                    // display; reassigning the same screen detaches and reattaches it, which
                    // redraws it and restarts the timer.
                    m_Screen.OledManager = null;

                    m_Screen = value;

                    if (value != DisplayScreen.Empty)
                    {
                        // Attaching makes the screen redraw itself; the timer is one-shot because
                        // its period is Infinite.
                        value.OledManager = this;
                        m_IsOn = true;
                        this.m_TimerDisplayOnOled.Change(DisplayOnTimeout, Timeout.Infinite);
                    }
                    else
                    {
                        m_IsOn = false;
                        Clear();
                        this.m_TimerDisplayOnOled.Change(Timeout.Infinite, Timeout.Infinite);
                    }
                }
                catch (Exception exc)
                {
                    m_Logger.Log(TraceModule.TRACEMODULE_EXCEPTION, TraceLevel.TRACELEVEL_ERROR, string.Format("Display Screen ex: {0}", exc));
                }
            }

            get
            {
                return this.m_Screen;
            }

        }

        public bool IsOledOn
        {
            get
            {
                return m_IsOn;
            }
        }

        public int MaxRow { get { return MAX_ROW; } }

        public int MaxCol { get { return MAX_COL; } }

        /// <summary>
        /// A percentage: values above 100 and the current value are ignored, so setting 0 before
        /// any other value never reaches native code.
        /// </summary>
        public uint Contrast
        {
            set
            {
                // Don't allow wasteful or invalid contrast updating, so check for change and valid level and execute only as needed
                if (m_ContrastPct != value && value <= 100)
                {
                    m_ContrastPct = value;
                    this.m_UnmanagedWrapper.OledManagerSetContrast(this.m_UnmanagedManager, this.m_ContrastPct);
                }
            }

            get { return m_ContrastPct; }
        }

        /// <summary>
        /// Runs on a thread-pool thread when the timer fires.
        /// </summary>
        public void DisplayOffOLed(object unused)
        {
            m_IsOn = false;
            this.m_Screen.OledManager = null;
            this.m_Screen = DisplayScreen.Empty;
            this.Clear();
            this.m_TimerDisplayOnOled.Change(Timeout.Infinite, Timeout.Infinite);
        }

        public void Clear()
        {
            try
            {
                lock (s_LockObject)
                {
                    if (m_UnmanagedManager != IntPtr.Zero)
                    {
                        this.m_UnmanagedWrapper.OledManagerClear(this.m_UnmanagedManager);
                    }
                }
            }
            catch (Exception exc)
            {
                m_Logger.Log(TraceModule.TRACEMODULE_EXCEPTION, TraceLevel.TRACELEVEL_ERROR, string.Format("Display Screen ex: {0}", exc));
            }
        }

        public void SetOrientation(Common.Orientation orientation)
        {
            try
            {
                lock (s_LockObject)
                {
                    if (m_UnmanagedManager != IntPtr.Zero)
                    {
                        this.m_UnmanagedWrapper.OledManagerSetOrientation(this.m_UnmanagedManager, (int)orientation);
                    }
                }
            }
            catch (Exception exc)
            {
                m_Logger.Log(TraceModule.TRACEMODULE_EXCEPTION, TraceLevel.TRACELEVEL_ERROR, string.Format("Display Screen ex: {0}", exc));
            }
        }

        /// <summary>
        /// Sends one run of indices starting at a row and column; an empty array is skipped. Row
        /// and column are cut to a byte, so 256 becomes 0.
        /// </summary>
        internal void SetdMsg(int row, int col, byte[] msg)
        {
            try
            {
                lock (s_LockObject)
                {
                    if ((m_UnmanagedManager != IntPtr.Zero) && (msg.Length > 0))
                    {
                        this.m_UnmanagedWrapper.OledManagerSetdMsg(this.m_UnmanagedManager, (byte)row, (byte)col, msg, msg.Length);
                    }
                }
            }
            catch (Exception exc)
            {
                m_Logger.Log(TraceModule.TRACEMODULE_EXCEPTION, TraceLevel.TRACELEVEL_ERROR, string.Format("Display Screen ex: {0}", exc));
            }
        }

        #region IDisposable Support

        /// <summary>
        /// Release the unmanaged memory
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Clearing the handle makes Clear, SetOrientation and SetdMsg skip native calls
            // afterwards.
            if (disposing)
            {
                m_UnmanagedWrapper.OledManagerDeleteInstance(m_UnmanagedManager);
                m_UnmanagedManager = IntPtr.Zero;
            }
        }

        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion IDisposable Support
    }
}
