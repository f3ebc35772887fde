/*
 * Tracks, through one shared instance, the health of registered components and of condition types.
 * Entries keyed by identifier carry a category, a description, a state and a set of error codes,
 * each with a time and extra text. Setting a state or removing an error code raises
 * HealthCheckStatusChanged after the lock is released. Per-type conditions are read with emulated
 * values taking precedence over set ones, and a change in the effective condition records the
 * earlier value and raises HealthCheckConditionChanged. One lock object guards the entry and
 * condition dictionaries.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;

namespace Ion.Framework.Core
{
    public class HealthCheckManager : IHealthCheckManager
    {
        static HealthCheckManager s_Manager;
        /// <summary>
        /// Returns the one shared instance, created on the first call.
        /// </summary>
        public static HealthCheckManager GetInstance()
        {
            if (s_Manager == null)
            {
                s_Manager = new HealthCheckManager();
                s_Manager.m_HealthCheckInfoCollection = new Dictionary<string, HealthCheckInfo>();
            }

            return s_Manager;
        }

        private HealthCheckManager()
        {
        }

        private object m_LockObject = new object();
        private Dictionary<string, HealthCheckInfo> m_HealthCheckInfoCollection = new Dictionary<string, HealthCheckInfo>();

        public HealthCheckState this[string identifier]
        {
            get
            {
                lock (m_LockObject)
                {
                    // An unregistered identifier reads as unknown instead of throwing.
                    return m_HealthCheckInfoCollection.ContainsKey(identifier) ? m_HealthCheckInfoCollection[identifier].State : HealthCheckState.unknown;
                }
            }
            set
            {
                lock (m_LockObject)
                {
                    // Setting an unregistered identifier, or the state it already has, is ignored
                    // and raises no event. Otherwise the event fires after the lock is released,
                    // so handlers run without holding it.
                    if (!m_HealthCheckInfoCollection.ContainsKey(identifier) || m_HealthCheckInfoCollection[identifier].State == value)
                    {
                        return;
                    }
                    m_HealthCheckInfoCollection[identifier].State = value;
                }
                RaiseHealthCheckStatusChanged();
            }
        }

        public void Register(string identifier, string category, string description)
        {
            lock (m_LockObject)
            {
                // A second registration of an existing identifier is ignored, keeping the first
                // category, description, state and error codes.
                if (!m_HealthCheckInfoCollection.ContainsKey(identifier))
                {
                    m_HealthCheckInfoCollection[identifier] = new HealthCheckInfo()
                    {
                        Identifier = identifier,
                        Category = category,
                        Description = description
                    };
                }
            }
        }

        public void Register(HealthCheckAttribute hca)
        {
            lock (m_LockObject)
            {
                if (!m_HealthCheckInfoCollection.ContainsKey(hca.Identifier))
                {
                    // Unlike the string overload, this one copies the initial state from the
                    // attribute, whereas the other leaves the enum default.
                    m_HealthCheckInfoCollection[hca.Identifier] = new HealthCheckInfo()
                    {
                        Category = hca.Category,
                        Description = hca.Description,
                        Identifier = hca.Identifier,
                        State = hca.State
                    };
                }
            }
        }

        public void Unregister(string identifier)
        {
            lock (m_LockObject)
            {
                if (m_HealthCheckInfoCollection.ContainsKey(identifier))
                {
                    m_HealthCheckInfoCollection.Remove(identifier);
                }
            }
        }

        public void AddErrorCode(string identifier, HealthCheckErrorCode errorCode)
        {
            AddErrorCode(identifier, string.Empty, errorCode);
        }

        public void AddErrorCode(string identifier, string additionalInfo, HealthCheckErrorCode errorCode)
        {
            lock (m_LockObject)
            {
                // Codes for an unregistered identifier are dropped. Adding the same code again
                // replaces its info and time. The state is not changed and no event is raised.
                if (!m_HealthCheckInfoCollection.ContainsKey(identifier))
                {
                    return;
                }

                m_HealthCheckInfoCollection[identifier].ErrorCodes[errorCode] = new HealthCheckErrorInfo()
                {
                    AdditionalInfo = additionalInfo,
                    Date = DateTime.Now
                };
            }
        }

        public void RemoveErrorCode(string identifier, HealthCheckErrorCode errorCode)
        {
            lock (m_LockObject)
            {
                if (!m_HealthCheckInfoCollection.ContainsKey(identifier))
                {
                    return;
                }

                // Removing the last code sets the state to healthy, whatever it was. A registered
                // identifier raises the event even when the code was not present, while an unknown
                // one returns before the event.
                m_HealthCheckInfoCollection[identifier].ErrorCodes.Remove(errorCode);
                if (m_HealthCheckInfoCollection[identifier].ErrorCodes.Count == 0)
                {
                    m_HealthCheckInfoCollection[identifier].State = HealthCheckState.healthy;
                }
            }
            RaiseHealthCheckStatusChanged();
        }

        #region Health conditions and status
        /// <summary>
        /// Every health condition type, to ask for the worst condition of all.
        /// </summary>
        public static readonly List<HealthConditionType> ALL_HEALTH_COND_LIST =
            Enum.GetValues(typeof(HealthConditionType)).Cast<HealthConditionType>().Distinct().ToList();

        /// <summary>
        /// Set conditions, which are read as the real value for a type when no emulated one exists.
        /// </summary>
        private readonly Dictionary<HealthConditionType, HealthCondition> m_Conditions = new Dictionary<HealthConditionType, HealthCondition>();
        /// <summary>
        /// The effective condition each type had before its last change.
        /// </summary>
        private readonly Dictionary<HealthConditionType, HealthCondition> m_PreviousConditions = new Dictionary<HealthConditionType, HealthCondition>();
        /// <summary>
        /// Forced conditions that override the real ones while emulation is on.
        /// </summary>
        private readonly Dictionary<HealthConditionType, HealthCondition> m_EmulatedConditions = new Dictionary<HealthConditionType, HealthCondition>();
        /// <summary>
        /// Three values in the order system, sensor, battery.
        /// </summary>
        private float[] m_EmulatedTemperatures;
        private IBatteryFacade m_BatteryFacade;

        /// <summary>
        /// Raised after a state or the error codes of an entry changed.
        /// </summary>
        public event HealthCheckStatusChangedHandler HealthCheckStatusChanged;

        /// <summary>
        /// Raised when the health condition of a type changes.
        /// </summary>
        public event HealthConditionChanged HealthCheckConditionChanged;

        private void RaiseHealthCheckStatusChanged()
        {
            // Copies the delegate first, so a handler removed at the same moment does not leave
            // null to be called.
            HealthCheckStatusChangedHandler handler = HealthCheckStatusChanged;
            if (handler != null)
            {
                handler();
            }
        }

        /// <summary>
        /// The subCategory is not stored; this behaves exactly like the three-argument Register.
        /// </summary>
        public void Register(string identifier, string category, string description, string subCategory)
        {
            Register(identifier, category, description);
        }

        /// <summary>
        /// An operating-system service followed as an entry of the "windowsservice" category.
        /// </summary>
        public void RegisterWindowsService(string serviceName, string description, string subCategory)
        {
            Register(serviceName, "windowsservice", description, subCategory);
        }

        public void UnregisterWindowsService(string serviceName)
        {
            Unregister(serviceName);
        }

        /// <summary>
        /// Every error code of every entry with its additional information.
        /// </summary>
        public KeyValuePair<HealthCheckErrorCode, string>[] GetAllErrorCodesAndInfo()
        {
            lock (m_LockObject)
            {
                // Flattens the codes of every entry into one array, so the same code held by two
                // entries appears twice.
                return m_HealthCheckInfoCollection.Values
                    .SelectMany(info => info.ErrorCodes.Select(ec => new KeyValuePair<HealthCheckErrorCode, string>(ec.Key, ec.Value.AdditionalInfo)))
                    .ToArray();
            }
        }

        /// <summary>
        /// The overall state: the worst one of the entries (critical, then degraded, then healthy),
        /// "unknown" when no entry tells.
        /// </summary>
        public string ExportHealthCheckStatus()
        {
            // Severity ranks the states, so entries that are healthy, degraded and healthy give
            // "degraded". An empty collection, or one holding only unknown states, gives
            // "unknown".
            HealthCheckState worst = HealthCheckState.unknown;
            lock (m_LockObject)
            {
                foreach (HealthCheckInfo info in m_HealthCheckInfoCollection.Values)
                {
                    if (Severity(info.State) > Severity(worst))
                    {
                        worst = info.State;
                    }
                }
            }
            return worst.ToString();
        }

        /// <summary>
        /// Any state other than the three named ones ranks as unknown, so it never beats unknown.
        /// </summary>
        private static int Severity(HealthCheckState state)
        {
            switch (state)
            {
                case HealthCheckState.critical: return 3;
                case HealthCheckState.degraded: return 2;
                case HealthCheckState.healthy: return 1;
                default: return 0;
            }
        }

        /// <summary>
        /// The condition of a type: the emulated one while emulation is on, else the last one set
        /// (Nothreat until then).
        /// </summary>
        public HealthCondition CurrentHealthCondition(HealthConditionType type)
        {
            lock (m_LockObject)
            {
                HealthCondition condition;
                // Short-circuits, so the set condition is read only when no emulated one exists.
                if (m_EmulatedConditions.TryGetValue(type, out condition) || m_Conditions.TryGetValue(type, out condition))
                {
                    return condition;
                }
                return HealthCondition.Nothreat;
            }
        }

        /// <summary>
        /// The worst current condition of the types.
        /// </summary>
        public HealthCondition CurrentHealthCondition(List<HealthConditionType> typeList)
        {
            // Max uses the enum's numeric order, so the condition with the highest value counts as
            // the worst.
            return typeList == null || typeList.Count == 0 ? HealthCondition.Nothreat : typeList.Max(type => CurrentHealthCondition(type));
        }

        public HealthCondition PreviousHealthCondition(HealthConditionType type)
        {
            lock (m_LockObject)
            {
                HealthCondition condition;
                return m_PreviousConditions.TryGetValue(type, out condition) ? condition : HealthCondition.Nothreat;
            }
        }

        public HealthCondition PreviousHealthCondition(List<HealthConditionType> typeList)
        {
            return typeList == null || typeList.Count == 0 ? HealthCondition.Nothreat : typeList.Max(type => PreviousHealthCondition(type));
        }

        /// <summary>
        /// Forces the condition of a type (enabled) or gives the real one back (disabled), for tests
        /// from the command console.
        /// </summary>
        public void ChangeHealthConditionEmulation(bool enabled, HealthConditionType type, HealthCondition condition)
        {
            // The effective condition is read before the change so NotifyConditionChange can
            // compare it with the one after. Disabling a type that had no emulation changes
            // nothing and raises nothing.
            HealthCondition before = CurrentHealthCondition(type);
            lock (m_LockObject)
            {
                if (enabled)
                {
                    m_EmulatedConditions[type] = condition;
                }
                else
                {
                    m_EmulatedConditions.Remove(type);
                }
            }
            NotifyConditionChange(type, before);
        }

        private void NotifyConditionChange(HealthConditionType type, HealthCondition before)
        {
            // When the effective value did not change, nothing is recorded and no event is raised.
            // Otherwise the earlier value is stored as previous, and the handler gets the type,
            // before, after, and arguments carrying type and condition as strings.
            HealthCondition after = CurrentHealthCondition(type);
            if (after == before)
            {
                return;
            }
            lock (m_LockObject)
            {
                m_PreviousConditions[type] = before;
            }

            EventManagerArgs args = new EventManagerArgs("HealthCheckManager");
            args["type"] = type.ToString();
            args["condition"] = after.ToString();
            HealthConditionChanged handler = HealthCheckConditionChanged;
            if (handler != null)
            {
                handler(type, before, after, args);
            }
        }

        /// <summary>
        /// Temperatures (system, sensor, battery, in degrees) to report instead of the measured ones.
        /// </summary>
        public void ChangeTemperatureEmulation(float system, float sensor, float battery)
        {
            lock (m_LockObject)
            {
                // Replaced as a whole under the lock, in the order system, sensor, battery.
                m_EmulatedTemperatures = new float[] { system, sensor, battery };
            }
        }

        /// <summary>
        /// The battery access the battery conditions are read from.
        /// </summary>
        public void SetBatteryFacade(IBatteryFacade helper)
        {
            m_BatteryFacade = helper;
        }

        /// <summary>
        /// Drops every subscriber of both events, while entries and conditions stay.
        /// </summary>
        public void Dispose()
        {
            HealthCheckStatusChanged = null;
            HealthCheckConditionChanged = null;
        }
        #endregion

        public HealthCheckErrorCode[] GetErrorCodes(string identifier)
        {
            lock (m_LockObject)
            {
                // Null for an unregistered identifier, or an empty array for one with no codes.
                if (!m_HealthCheckInfoCollection.ContainsKey(identifier))
                {
                    return null;
                }

                var result = new HealthCheckErrorCode[m_HealthCheckInfoCollection[identifier].ErrorCodes.Count];
                m_HealthCheckInfoCollection[identifier].ErrorCodes.Keys.CopyTo(result, 0);
                return result;
            }
        }

        /// <summary>
        /// Writes XML-like lines grouped by category. Entries are sorted by category, so each group
        /// opens once with the category plus "s" and closes when the category changes or at the
        /// end; categories "a" and "b" give &lt;as&gt;…&lt;/as&gt; then &lt;bs&gt;…&lt;/bs&gt;. The
        /// sort is unstable, so order within a category is not fixed.
        /// </summary>
        public void ExportHealthCheckInformation(StreamWriter writer)
        {
            lock (m_LockObject)
            {
                List<HealthCheckInfo> list = new List<HealthCheckInfo>();
                foreach (HealthCheckInfo info in m_HealthCheckInfoCollection.Values)
                {
                    list.Add(info);
                }
                list.Sort(new HealthCheckInfoCategoryComparer());

                string lastCategory = null;
                foreach (HealthCheckInfo info in list)
                {
                    if (lastCategory == null)
                    {
                        lastCategory = info.Category;
                        writer.WriteLine(string.Format("<{0}s>", lastCategory));
                    }
                    else if (lastCategory != info.Category)
                    {
                        writer.WriteLine(string.Format("</{0}s>", lastCategory));
                        lastCategory = info.Category;
                        writer.WriteLine(string.Format("<{0}s>", lastCategory));
                    }

                    writer.WriteLine(string.Format("<{0} name='{1}' state='{2}'>", info.Category, info.Description, info.State));
                    if (info.ErrorCodes.Count > 0)
                    {
                        var ec = info.ErrorCodes.GetEnumerator();
                        while (ec.MoveNext())
                        {
                            writer.WriteLine(string.Format("<error.code id='{0}' date.time='{1}' additional.info='{2}'/>", 
                                ec.Current.Key, 
                                ec.Current.Value.Date, 
                                ec.Current.Value.AdditionalInfo));
                        }
                    }
                    writer.WriteLine(string.Format("</{0}>", info.Category));
                }
                if (lastCategory != null)
                {
                    writer.WriteLine(string.Format("</{0}s>", lastCategory));
                }
            }
        }
    }

    /// <summary>
    /// Mutable record of one entry, where each error code appears at most once as a key.
    /// </summary>
    class HealthCheckInfo
    {
        public string Identifier;
        public string Category;
        public string Description;
        public HealthCheckState State;
        public Dictionary<HealthCheckErrorCode, HealthCheckErrorInfo> ErrorCodes = new Dictionary<HealthCheckErrorCode, HealthCheckErrorInfo>();
    }

    class HealthCheckErrorInfo
    {
        public string AdditionalInfo = string.Empty;
        /// <summary>
        /// Defaults to the creation time in local time.
        /// </summary>
        public DateTime Date = DateTime.Now;
    }

    class HealthCheckInfoCategoryComparer : IComparer<HealthCheckInfo>
    {
        public int Compare(HealthCheckInfo h1, HealthCheckInfo h2)
        {
            // Orders by category with culture-sensitive comparison, and a null category sorts
            // first.
            return string.Compare(h1.Category, h2.Category);
        }
    }
}
