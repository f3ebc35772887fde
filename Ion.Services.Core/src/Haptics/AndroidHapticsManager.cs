/*
 * Drives haptics through a command manager. The start path splits a pattern into parallel duration
 * and intensity arrays, plus its repeat index, and sends them; on success it hands the pattern to
 * the base class's UpdatePattern. The stop path sends null arrays with repeat index -1. Both paths
 * run under the base class lock.
 */
using System.Linq;

using Ion.Framework.Android;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Services.Core.Common;

namespace Ion.Services.Core.Haptics
{
    class AndroidHapticsManager : HapticsManager
    {
        private CmdSystemManager m_CmdMgr;
        
        public AndroidHapticsManager(CmdSystemManager cmdSysMgr)
        {
            m_CmdMgr = cmdSysMgr;
        }
       public override IHapticsActionInstance InternalStartHapticsPattern(Pattern pattern)
        {
            IHapticsActionInstance ret = null;
            lock (this.m_Lock)
            {
                // Element i of both arrays describes the same step, so the two Select calls must
                // keep the list order.
                if (!m_CmdMgr.SendHapticsPattern(pattern.Elements.Select(x=> x.Duration).ToArray(),
                                                pattern.Elements.Select(x => x.Intensity).ToArray(), pattern.RepeatIndex))
                {
                    IonLogger.GetInstance().Log(TraceModule.TR_MOD_SERVICE, TraceLevel.TR_LVL_ERR, "SendHapticsPattern Error");
                }
                else
                {
                    ret = UpdatePattern(pattern);
                }
            }

            return ret;
        }

        public override void InternalHapticsStop()
        {
            lock (this.m_Lock)
            {
                if (!m_CmdMgr.SendHapticsPattern(null, null, -1))
                {
                    IonLogger.GetInstance().Log(TraceModule.TR_MOD_SERVICE, TraceLevel.TR_LVL_ERR, "SendHapticsPattern Stop Error");
                }
            }
        }
    }
}
