/*
 * Keeps one process-wide haptics manager that checks vibration patterns and tracks which repeating
 * pattern is playing. Callers pick a predefined pattern or pass their own. The base class checks
 * silent mode and the repeat index, then a subclass sends the pattern to the device and calls
 * UpdatePattern, which returns a stoppable handle only for repeating patterns. Stopping goes from
 * the handle's Stop through StopPattern to the subclass's InternalHapticsStop. m_Lock is shared
 * with subclasses so the active handle and the device commands change together.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Ion.Framework;
using Ion.Framework.Android;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Services.Core.Common;

namespace Ion.Services.Core.Haptics
{
    public abstract class HapticsManager
    {
        /// <summary>
        /// RepeatIndex 0 loops the whole sequence from its first step, so this pattern runs until
        /// stopped; one cycle lasts 750+250+500+250+250+1500 = 3500 Duration units, with the
        /// intensity 0 steps acting as gaps.
        /// </summary>
        static readonly Pattern INDENTIFY_PATTERN = new Pattern()
            {
                RepeatIndex = 0,
                Elements = new List<PatternElement>() {
                    new PatternElement() { Duration = 750,  Intensity = 255 },
                    new PatternElement() { Duration = 250,  Intensity = 0   },
                    new PatternElement() { Duration = 500,  Intensity = 255 },
                    new PatternElement() { Duration = 250,  Intensity = 0   },
                    new PatternElement() { Duration = 250,  Intensity = 255 },
                    new PatternElement() { Duration = 1500, Intensity = 0   }
                }
            };

        /// <summary>
        /// RepeatIndex -1 means play once, so this pattern gets no handle back from UpdatePattern.
        /// </summary>
        static readonly Pattern SHORT_PATTERN = new Pattern()
        {
            RepeatIndex = -1,
            Elements = new List<PatternElement>() {
                    new PatternElement() { Duration = 250, Intensity = 255 }
                    }
        };

        static readonly Pattern LONG_PATTERN = new Pattern()
        {
            RepeatIndex = -1,
            Elements = new List<PatternElement>() {
                    new PatternElement() { Duration = 750, Intensity = 255 }
                    }
        };

        static readonly Pattern BUTTONPRESSED_PATTERN = new Pattern()
        {
            RepeatIndex = -1,
            Elements = new List<PatternElement>() {
                    new PatternElement() { Duration = 40, Intensity = 255 }
                    }
        };

        /// <summary>
        /// Three pulses of 40 separated by two gaps of 40, played once.
        /// </summary>
        static readonly Pattern QRCODESUCCESS_PATTERN = new Pattern()
        {
            RepeatIndex = -1,
            Elements = new List<PatternElement>() {
                    new PatternElement() { Duration =  40, Intensity = 255 },
                    new PatternElement() { Duration =  40, Intensity =   0 },
                    new PatternElement() { Duration =  40, Intensity = 255 },
                    new PatternElement() { Duration =  40, Intensity =   0 },
                    new PatternElement() { Duration =  40, Intensity = 255 },
                    }
        };

        static readonly Pattern QRCODEERROR_PATTERN = new Pattern()
        {
            RepeatIndex = -1,
            Elements = new List<PatternElement>() {
                    new PatternElement() { Duration = 1500, Intensity = 255 }
                    }
        };

        /// <summary>
        /// Lookup table for the enum overload of StartHapticsPattern; a value missing here is
        /// logged and yields null.
        /// </summary>
        static readonly Dictionary<PredifinedHapticsPattern, Pattern> PATTERNS = new Dictionary<PredifinedHapticsPattern, Pattern>()
        {
            { PredifinedHapticsPattern.Short, SHORT_PATTERN },
            { PredifinedHapticsPattern.Long, LONG_PATTERN },
            { PredifinedHapticsPattern.Identify, INDENTIFY_PATTERN },
            { PredifinedHapticsPattern.ButtonPressed, BUTTONPRESSED_PATTERN },
            { PredifinedHapticsPattern.QRCodeSuccess, QRCODESUCCESS_PATTERN },
            { PredifinedHapticsPattern.QRCodeError, QRCODEERROR_PATTERN }
        };

        static HapticsManager ms_Inst = null;

        protected object m_Lock = new object();
        private bool m_SilentActive = false;
        /// <summary>
        /// Handle of the repeating pattern now playing, or null; one-shot patterns never occupy it.
        /// </summary>
        private HapticsActionInstance m_CurrActiveInst = null;

        /// <summary>
        /// Handle given to callers of a repeating pattern. IsActive turns false once the pattern is
        /// replaced or stopped, after which Stop does nothing.
        /// </summary>
        private class HapticsActionInstance : IHapticsActionInstance
        {
            private HapticsManager m_Mgr;

            public HapticsActionInstance(HapticsManager mgr)
            {
                m_Mgr = mgr;
                IsActive = false;
            }

            public bool IsActive { get; set; }

            public void Stop()
            {
                if (IsActive)
                {
                    m_Mgr.StopPattern(this);
                }
            }
        }

        protected HapticsManager()
        {
        }

        /// <summary>
        /// Creates the manager once, and only on the OMNI board family; on any other board it
        /// returns null. Later calls return the existing instance and ignore cmdSysMgr.
        /// </summary>
        internal static HapticsManager CreateInstance(CmdSystemManager cmdSysMgr)
        {
            if (ms_Inst == null)
            {
                if (BoardInfoWrapper.GetBoardFamily() == BoardInfoBoardFamily.BOARD_FAMILY_OMNI)
                {
                    ms_Inst = new AndroidHapticsManager(cmdSysMgr);
                }
            }

            return ms_Inst;
        }

        /// <summary>
        /// Stop runs StopPattern, which takes m_Lock again; C# Monitor locks are reentrant, so this
        /// nested lock does not deadlock.
        /// </summary>
        internal void ReleaseInstance()
        {
            lock(this.m_Lock)
            {
                if (m_CurrActiveInst != null)
                {
                    m_CurrActiveInst.Stop();
                    m_CurrActiveInst = null;
                }
                ms_Inst = null;
            }
        }
    
        public static HapticsManager GetInstance()
        {
            if (ms_Inst == null)
            {
                IonLogger.GetInstance().Log(TraceModule.TR_MOD_SERVICE, TraceLevel.TR_LVL_ERR, "Trying to get Haptics instance when not yet created");
            }

            return ms_Inst;
        }

        public IHapticsActionInstance StartHapticsPattern(PredifinedHapticsPattern pattern)
        {
            IHapticsActionInstance ret = null;

            // On an emulator nothing is sent and null is returned before the pattern is even
            // looked up.
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return ret;
            }

            Pattern actFormat = null;
            if (PATTERNS.TryGetValue(pattern, out actFormat))
            {
                ret = StartHapticsPattern(actFormat);
            }
            else
            {
                IonLogger.GetInstance().Log(TraceModule.TR_MOD_SERVICE, TraceLevel.TR_LVL_ERR, "Unknown Haptics Pattern {0}", pattern);
            }

            return ret;
        }

        public IHapticsActionInstance StartHapticsPattern(Pattern pattern)
        {
            // While silent mode is on, every request returns null without validation.
            if (!m_SilentActive)
            {
                // Valid repeat indexes run from -1 to Count-1; for example a 5-step pattern
                // accepts -1 to 4 and rejects 5.
                if (pattern.RepeatIndex >= pattern.Elements.Count())
                {
                    IonLogger.GetInstance().Log(TraceModule.TR_MOD_SERVICE, TraceLevel.TR_LVL_ERR, "Haptics repeat index bigger than the sequence");
                    return null;
                }

                if (pattern.RepeatIndex < -1)
                {
                    IonLogger.GetInstance().Log(TraceModule.TR_MOD_SERVICE, TraceLevel.TR_LVL_ERR, "Haptics repeat index is invalid ({0})", pattern.RepeatIndex);
                    return null;
                }

                return InternalStartHapticsPattern(pattern);
            }
            else
            {
                return null;
            }
        }

        public abstract IHapticsActionInstance InternalStartHapticsPattern(Pattern pattern);

        /// <summary>
        /// Called by a subclass after the device accepted the pattern; the Android subclass holds
        /// m_Lock here. Any earlier handle is deactivated first, even when the new pattern is
        /// one-shot, because the device now plays the new one.
        /// </summary>
        protected IHapticsActionInstance UpdatePattern(Pattern pattern)
        {
            IHapticsActionInstance ret = null;

            if (m_CurrActiveInst != null)
            {
                m_CurrActiveInst.IsActive = false;
                m_CurrActiveInst = null;
            }

            if (-1 != pattern.RepeatIndex)
            {
                HapticsActionInstance newInst = new HapticsActionInstance(this);
                newInst.IsActive = true;
                m_CurrActiveInst = newInst;

                ret = m_CurrActiveInst;
            }

            return ret;
        }

        public abstract void InternalHapticsStop();

        private void StopPattern(IHapticsActionInstance inst)
        {
            lock (this.m_Lock)
            {
                // The identity check keeps a stale handle from stopping a newer pattern. State is
                // cleared before InternalHapticsStop, so the handle reads inactive even if the
                // device command fails.
                if (inst == m_CurrActiveInst)
                {
                    Console.WriteLine("Stop Haptics Pattern");
                    m_CurrActiveInst.IsActive = false;
                    m_CurrActiveInst = null;
                    InternalHapticsStop();
                }
            }
        }

        public void SetSilentMode(bool active)
        {
            m_SilentActive = active;
            // Turning silent mode on stops the current repeating pattern; turning it off restarts
            // nothing.
            if (active && m_CurrActiveInst != null)
            {
                StopPattern(m_CurrActiveInst);
            }
        }
    }
}
