using System;
using System.Collections.Generic;
using System.Threading;
using Ion.Framework.Logging;

namespace Ion.Framework.Core
{
    /// <summary>
    /// Watches the statistics named by the registered thresholds. Every few seconds it reads each
    /// statistic from the StatisticManager and fires the threshold's topic when the value crosses
    /// it: an int or long value outside [min, max], a string value equal to the filter, or a bool
    /// value equal to the given one. The topic fires once per crossing; it fires again only after
    /// the value came back within the threshold. A threshold that lists board types only applies
    /// on those boards.
    /// </summary>
    /// <remarks>
    /// The event arguments hold "category", "name", "value" and "state" ("crossed").
    /// </remarks>
    public class ThresholdManager : IThresholdManager
    {
        #region Constants
        private const int c_CheckPeriodMs = 5000;
        #endregion

        #region Members
        private static ThresholdManager s_Instance;
        private static readonly object s_InstanceLock = new object();

        private readonly object m_LockObject = new object();
        private readonly Dictionary<ThresholdAttribute, bool> m_Thresholds = new Dictionary<ThresholdAttribute, bool>();
        private Timer m_CheckTimer;
        #endregion

        private ThresholdManager()
        {
            m_CheckTimer = new Timer(OnCheckTimer, null, Timeout.Infinite, Timeout.Infinite);
        }

        public static ThresholdManager GetInstance()
        {
            lock (s_InstanceLock)
            {
                if (s_Instance == null)
                {
                    s_Instance = new ThresholdManager();
                }
                return s_Instance;
            }
        }

        public void Register(ThresholdAttribute ta)
        {
            if (ta == null)
                throw new ArgumentNullException("ta");

            lock (m_LockObject)
            {
                if (m_Thresholds.ContainsKey(ta))
                    return;
                m_Thresholds.Add(ta, false);
                if (m_Thresholds.Count == 1 && m_CheckTimer != null)
                    m_CheckTimer.Change(c_CheckPeriodMs, c_CheckPeriodMs);
            }
        }

        public void Unregister(ThresholdAttribute ta)
        {
            if (ta == null)
                return;

            lock (m_LockObject)
            {
                m_Thresholds.Remove(ta);
                if (m_Thresholds.Count == 0 && m_CheckTimer != null)
                    m_CheckTimer.Change(Timeout.Infinite, Timeout.Infinite);
            }
        }

        private void OnCheckTimer(object state)
        {
            try
            {
                Check();
            }
            catch (Exception ex)
            {
                IonLogger.GetInstance().Log(TraceModule.Framework, "ThresholdManager: check failed", ex);
            }
        }

        /// <summary>
        /// Evaluates every threshold once.
        /// </summary>
        internal void Check()
        {
            List<ThresholdAttribute> thresholds;
            lock (m_LockObject)
            {
                thresholds = new List<ThresholdAttribute>(m_Thresholds.Keys);
            }

            BoardInfoBoardType boardType = BoardInfoBoardType.BOARDINFO_BOARDID_INVALID;
            bool boardTypeKnown = false;

            foreach (ThresholdAttribute ta in thresholds)
            {
                if (ta.BoardTypes.Count > 0)
                {
                    if (!boardTypeKnown)
                    {
                        boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.BOARDINFO_BOARD_LOCAL);
                        boardTypeKnown = true;
                    }
                    if (!ta.BoardTypes.Contains(boardType))
                        continue;
                }

                object value = StatisticManager.GetInstance().GetStatistic(ta.StatisticCategory, ta.StatisticName);
                if (value == null)
                    continue;

                bool crossed = IsCrossed(ta, value);
                bool wasCrossed;
                lock (m_LockObject)
                {
                    if (!m_Thresholds.TryGetValue(ta, out wasCrossed))
                        continue;
                    m_Thresholds[ta] = crossed;
                }

                if (crossed && !wasCrossed)
                {
                    EventManagerArgs args = new EventManagerArgs("ThresholdManager");
                    args.Args["category"] = ta.StatisticCategory;
                    args.Args["name"] = ta.StatisticName;
                    args.Args["value"] = value;
                    args.Args["state"] = "crossed";
                    EventManager.GetInstance().Fire(this, ta.Topic, args);
                }
            }
        }

        /// <summary>
        /// Whether the statistic value is beyond the threshold.
        /// </summary>
        internal static bool IsCrossed(ThresholdAttribute ta, object value)
        {
            if (ta.IsIntThreshold || ta.IsLongThreshold)
            {
                long number;
                try
                {
                    number = Convert.ToInt64(value);
                }
                catch (FormatException)
                {
                    return false;
                }
                catch (InvalidCastException)
                {
                    return false;
                }
                catch (OverflowException)
                {
                    return true;
                }
                // The int overloads leave the long bounds at their full range and the long
                // overloads the int bounds, so both ranges can be tested.
                return number < ta.IntMinValue || number > ta.IntMaxValue || number < ta.LongMinValue || number > ta.LongMaxValue;
            }
            if (ta.IsStringThreshold)
            {
                return string.Equals(Convert.ToString(value), ta.StringValue, StringComparison.OrdinalIgnoreCase);
            }
            if (ta.IsBoolThreshold)
            {
                bool boolValue;
                if (value is bool)
                    boolValue = (bool)value;
                else if (!bool.TryParse(Convert.ToString(value), out boolValue))
                    return false;
                return boolValue == ta.BoolValue;
            }
            return false;
        }

        public void Dispose()
        {
            lock (s_InstanceLock)
            {
                if (m_CheckTimer != null)
                {
                    m_CheckTimer.Dispose();
                    m_CheckTimer = null;
                }
                lock (m_LockObject)
                {
                    m_Thresholds.Clear();
                }
                if (s_Instance == this)
                    s_Instance = null;
            }
        }
    }
}
