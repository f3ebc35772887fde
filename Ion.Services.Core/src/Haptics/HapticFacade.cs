/*
 * Drives the device's haptic actuator through a native handle held by a single process-wide
 * facade, offering named built-in vibration patterns as well as caller-defined ones.
 * CreateInstance builds the facade only when not on the emulator and only when the product reports
 * the haptics feature. A pattern is serialized into a VariantList and sent to the native layer; a
 * repeating pattern is represented by a nested action object whose Stop calls back into
 * StopPattern, which clears the facade's current-action slot on success. While that slot is set,
 * or while haptics are disabled, new start requests return null, and Dispose stops a running
 * pattern before releasing the handle.
 */
using Ion.Common;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Interfaces;
using Ion.Framework.Logging;
using Ion.Services.Core.Common;
using System;
using System.Collections.Generic;


namespace Ion.Services.Core.Haptics
{
    public sealed class HapticFacade : IHapticFacade, IDisposable
    {
        /// <summary>
        /// Handle returned to callers for a repeating pattern; it stays active until its stop
        /// callback reports success, so a failed stop can be retried by calling Stop again.
        /// </summary>
        private sealed class HapticsActionInstance : IHapticsActionInstance
        {
            public HapticsActionInstance(Func<bool> stopCallback)
            {
                this.m_StopCallback = stopCallback;
                this.m_Active = true;
            }

            /// <summary>
            /// Finalizing a handle that is still active also tries to stop the pattern through the
            /// callback.
            /// </summary>
            ~HapticsActionInstance()
            {
                this.Stop();
            }

            public bool IsActive
            {
                get
                {
                    return this.m_Active;
                }
            }

            public void Stop()
            {
                this.ResetInstances();
            }

            private void ResetInstances()
            {
                lock(m_Lock)
                {
                    if(this.IsActive)
                    {
                        // The callback is HapticFacade.StopPattern; only a true result marks this
                        // handle inactive and drops the callback, and once inactive, later calls
                        // skip the callback.
                        if (this.m_StopCallback.Invoke())
                        {
                            this.m_Active = false;
                            this.m_StopCallback = null;
                        }
                    }
                }
            }
            private Func<bool> m_StopCallback;
            private bool m_Active;
            private readonly object m_Lock = new object();
        }

        /// <summary>
        /// Each element is duration first, then intensity in 0..100, with 0 acting as a pause.
        /// Repeat index 0 makes the sequence loop from its first element, so starting it yields an
        /// action handle.
        /// </summary>
        private static readonly Pattern INDENTIFY_PATTERN = new Pattern(new List<IPatternElement>()
            {
                new PatternElement(750, 100),
                new PatternElement(250, 0),
                new PatternElement(500, 100),
                new PatternElement(250, 0),
                new PatternElement(250, 100),
                new PatternElement(1500, 0)
            }, 0);

        /// <summary>
        /// A repeat index of -1 plays once, and StartHapticsPattern creates no action handle for
        /// such a pattern.
        /// </summary>
        private static readonly Pattern SHORT_PATTERN = new Pattern(new List<IPatternElement>()
            {new PatternElement(250, 100)}, -1);

        private static readonly Pattern LONG_PATTERN = new Pattern(new List<IPatternElement>()
            {new PatternElement(750, 100)}, -1);

        private static readonly Pattern RECORDING_STOP_PATTERN = new Pattern(new List<IPatternElement>()
            {new PatternElement(250, 100)}, -1);

        private static readonly Pattern BUTTONPRESSED_PATTERN = new Pattern(new List<IPatternElement>()
            {new PatternElement(40, 100)}, -1);

        private static readonly Pattern QRCODESUCCESS_PATTERN = new Pattern(new List<IPatternElement>()
            {new PatternElement(250, 100)}, -1);

        private static readonly Pattern QRCODEERROR_PATTERN = new Pattern(new List<IPatternElement>()
            {new PatternElement(1500, 100)}, -1);

        private static readonly Pattern SNAPSHOT_SUCCESS_PATTERN = new Pattern(new List<IPatternElement>()
            {
                new PatternElement(40, 100),
                new PatternElement(40, 0),
                new PatternElement(40, 100)
            }, -1);

        /// <summary>
        /// Lookup used by the enum overload of StartHapticsPattern; an enum value missing from this
        /// table makes that overload throw ArgumentException.
        /// </summary>
        internal static readonly Dictionary<PredifinedHapticsPattern, Pattern> PATTERNS
            = new Dictionary<PredifinedHapticsPattern, Pattern>()
            {
                { PredifinedHapticsPattern.Short,   SHORT_PATTERN },
                { PredifinedHapticsPattern.Long,    LONG_PATTERN },
                { PredifinedHapticsPattern.RecordingStop,  RECORDING_STOP_PATTERN },
                { PredifinedHapticsPattern.Identify,       INDENTIFY_PATTERN },
                { PredifinedHapticsPattern.ButtonPressed,  BUTTONPRESSED_PATTERN },
                { PredifinedHapticsPattern.QRCodeSuccess,  QRCODESUCCESS_PATTERN },
                { PredifinedHapticsPattern.QRCodeError,    QRCODEERROR_PATTERN },
                { PredifinedHapticsPattern.SnapshotSuccess,  SNAPSHOT_SUCCESS_PATTERN }
            };

        private static HapticFacade ms_Inst = null;
        private static readonly object ms_InstLock = new object();
        /// <summary>
        /// Non-null while a repeating pattern started by this facade has not been stopped
        /// successfully; while set, it blocks further starts.
        /// </summary>
        private HapticsActionInstance m_CurrActiveInst;

        internal static HapticFacade CreateInstance(IProductManager productManager, IConfigurationSettings configuration, ILogger logger)
        {
            lock(ms_InstLock)
            {
                if (configuration == null)
                {
                    throw new ArgumentNullException("configuration");
                }

                if (logger == null)
                {
                    throw new ArgumentNullException("logger");
                }

                if (productManager == null)
                {
                    throw new ArgumentNullException("productManager");
                }

                // IsFeatureSupported may return null, which counts as unsupported, so the method
                // returns null without touching hardware.
                if (configuration.IsEmulator || !(productManager.IsFeatureSupported("haptics") ?? false))
                {
                    return null;
                }

                if (ms_Inst != null)
                {
                    throw new InvalidOperationException("Trying to create the haptic instance a second time. Check if the previous instance was correctly disposed.");
                }

                var wrapper = IonServicesCoreUnmanaged.Wrapper;
                var unmanagedInst = wrapper.HapticGetUnmanagedInstance();
                // A zero native handle leaves the singleton null, so the caller gets null along
                // with a logged error.
                if(IntPtr.Zero != unmanagedInst)
                {
                    ms_Inst = new HapticFacade(unmanagedInst, wrapper, logger);
                }
                else
                {
                    logger.Log(TraceModule.Component, TraceLevel.Error, "Could not get an instance of the Haptic hardware access!");
                }
                return ms_Inst;
            }
        }

        private IntPtr m_UnmanagedInst = System.IntPtr.Zero;
        private readonly object m_Lock = new object();
        private bool m_DisposedValue = false;

        private bool m_Disabled = false;

        private readonly IonServicesCoreUnmanaged m_UnmanagedWrapper;
        private readonly ILogger m_Logger;

        private HapticFacade(System.IntPtr hwAccessPtr, IonServicesCoreUnmanaged wrapper, ILogger logger)
        {
            this.m_UnmanagedInst = hwAccessPtr;
            this.m_UnmanagedWrapper = wrapper;
            this.m_Logger = logger;
        }

        ~HapticFacade()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The active pattern is stopped before the handle is released because StopPattern still
        /// needs a valid handle. Clearing ms_Inst afterwards lets CreateInstance build a new facade
        /// and makes later start calls on this one throw.
        /// </summary>
        void Dispose(bool disposing)
        {
            if (!this.m_DisposedValue)
            {
                if(this.m_CurrActiveInst != null)
                {
                    this.m_CurrActiveInst.Stop();
                }

                if (IntPtr.Zero != this.m_UnmanagedInst)
                {
                    this.m_UnmanagedWrapper.HapticReleaseUnmanagedInstance(this.m_UnmanagedInst);
                    this.m_UnmanagedInst = System.IntPtr.Zero;
                }
                HapticFacade.ms_Inst = null;
                this.m_DisposedValue = true;
            }
        }

        public IHapticsActionInstance StartHapticsPattern(PredifinedHapticsPattern pattern)
        {
            IHapticsActionInstance ret;

            Pattern selectedPattern;
            if(PATTERNS.TryGetValue(pattern, out selectedPattern))
            {
                ret = StartHapticsPattern(selectedPattern);
            }
            else
            {
                throw new ArgumentException(string.Format("Unknown Haptics Pattern {0}", pattern));
            }

            return ret;
        }

        public IHapticsActionInstance StartHapticsPattern(IPattern pattern)
        {
            // Checks the static slot as well as this object's own flag, so the call throws once
            // the singleton slot has been cleared.
            if(HapticFacade.ms_Inst == null || this.m_DisposedValue)
            {
                throw new InvalidOperationException("The haptic instance no longer exist");
            }

            lock (this.m_Lock)
            {
                if (!this.m_Disabled)
                {
                    if (this.m_CurrActiveInst == null)
                    {
                        // Layout sent to the native side: element count at index 0, then a
                        // duration and an intensity for each element, then the repeat index. For
                        // SNAPSHOT_SUCCESS this gives 3, 40, 100, 40, 0, 40, 100, -1 at indexes 0
                        // through 7.
                        uint index = 0;
                        var conf = new VariantList();
                        conf.Insert(pattern.Elements.Count, index++);
                        foreach (var i in pattern.Elements)
                        {
                            conf.Insert(i.Duration, index++);
                            conf.Insert(i.Intensity, index++);
                        }
                        conf.Insert(pattern.RepeatIndex, index);

                        IntPtr serializedData;
                        conf.SerializeToUnmanaged(out serializedData);
                        var ret = this.m_UnmanagedWrapper.HapticStartPattern(this.m_UnmanagedInst, serializedData);
                        // The serialized stream is released right after the native call, whatever
                        // that call returned.
                        VariantList.VariantListReleaseStream(serializedData);

                        if (ret == IonResult.Success)
                        {
                            // Only looping patterns get a handle; a one-shot pattern or a native
                            // failure leaves m_CurrActiveInst null, so null is returned in those
                            // cases too.
                            if (pattern.RepeatIndex != -1)
                            {
                                this.m_CurrActiveInst = new HapticsActionInstance(this.StopPattern);
                            }
                        }
                        else
                        {
                            this.m_Logger.Log(TraceModule.Component, TraceLevel.Warning, string.Format("Unmanaged HapticStartPattern Error, returned: {0}", ret));
                        }

                        return this.m_CurrActiveInst;
                    }
                    else
                    {
                        // A pattern is already looping, so the request is dropped rather than
                        // queued.
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Disabling stops a looping pattern and makes later starts return null; re-enabling only
        /// clears the flag and restarts nothing.
        /// </summary>
        public void SetDisable(bool isDisabled)
        {
            if (HapticFacade.ms_Inst == null)
            {
                throw new InvalidOperationException("The haptic instance no longer exist");
            }

            this.m_Disabled = isDisabled;
            if (isDisabled)
            {
                if (this.m_CurrActiveInst != null)
                {
                    this.m_CurrActiveInst.Stop();
                }
            }
        }

        /// <summary>
        /// Passed to the action handle as its stop callback. It runs under the facade lock and
        /// returns false on a native failure, so the handle stays active.
        /// </summary>
        private bool StopPattern()
        {
            bool ret = false;
            lock (this.m_Lock)
            {
                var result = this.m_UnmanagedWrapper.HapticStopPattern(this.m_UnmanagedInst);
                if (result == IonResult.Success)
                {
                    this.m_CurrActiveInst = null;
                    ret = true;
                }
                else
                {
                    this.m_Logger.Log(TraceModule.Component, TraceLevel.Warning, string.Format("Unmanaged HapticStopPattern Error, returned: {0}", result));
                }
            }

            return ret;
        }
    }
}
