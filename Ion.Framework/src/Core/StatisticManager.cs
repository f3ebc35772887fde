/*
 * Keeps a single process-wide registry of statistic categories, each backed by properties that
 * return List<StatisticElement>, and turns their values into an XML-like text dump. Register fills
 * m_Categories, either through reflection over [Statistic] properties or from attributes that a
 * provider hands out. A timer calls Record, which reads the recorded elements into m_Recorded, a
 * per-category, per-element queue of timestamped samples trimmed to Samples entries. WriteTo and
 * its string wrappers read current values, recorded samples or both, and m_LockObject guards both
 * dictionaries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security;
using System.Text;
using System.Threading;
using Ion.Framework.Logging;

namespace Ion.Framework.Core
{
    /// <summary>
    /// Collects the statistics of the registered services. A service publishes a category with a
    /// [Statistic("category")] property returning a List&lt;StatisticElement&gt;; the manager reads
    /// the current values on request (instance statistics) and, every RecordFrequency seconds,
    /// records the values of the elements marked as recorded, keeping the last Samples records.
    /// </summary>
    public class StatisticManager : IStatisticsManager, IDisposable
    {
        #region Constants
        /// <summary>
        /// With both defaults, one sample is taken per minute and 60 are kept, so the history
        /// covers about one hour.
        /// </summary>
        private const int c_DefaultRecordFrequency = 60;
        private const int c_DefaultSamples = 60;
        #endregion

        #region Private types
        /// <summary>
        /// One recorded reading. The timestamp is UTC and is shared by every element recorded in
        /// the same Record pass.
        /// </summary>
        private class RecordedSample
        {
            public DateTime Timestamp;
            public object Value;
        }
        #endregion

        #region Members
        private static StatisticManager s_Instance;
        private static readonly object s_InstanceLock = new object();

        private readonly object m_LockObject = new object();
        /// <summary>
        /// Keyed by category name. A second registration under an existing name adds a source to
        /// the same StatisticInfo instead of replacing it.
        /// </summary>
        private readonly Dictionary<string, StatisticInfo> m_Categories = new Dictionary<string, StatisticInfo>();
        /// <summary>
        /// Category name, then element name, then samples with the oldest first. An entry appears
        /// only after its element has been recorded once.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, LinkedList<RecordedSample>>> m_Recorded =
            new Dictionary<string, Dictionary<string, LinkedList<RecordedSample>>>();
        /// <summary>
        /// Set to null by Dispose, which makes ScheduleRecording do nothing afterwards.
        /// </summary>
        private Timer m_RecordTimer;
        private bool m_LogToConsole;
        private int m_RecordFrequency = c_DefaultRecordFrequency;
        private int m_Samples = c_DefaultSamples;
        #endregion

        private StatisticManager()
        {
            // The timer is created disabled. ScheduleRecording then arms it with the current
            // frequency, so the first record comes one full period after construction.
            m_RecordTimer = new Timer(OnRecordTimer, null, Timeout.Infinite, Timeout.Infinite);
            ScheduleRecording();
        }

        public static StatisticManager GetInstance()
        {
            // The lock lets only one thread create the instance. After Dispose has cleared
            // s_Instance, the next call builds a fresh manager with no categories.
            lock (s_InstanceLock)
            {
                if (s_Instance == null)
                {
                    s_Instance = new StatisticManager();
                }
                return s_Instance;
            }
        }

        #region Properties
        /// <summary>
        /// Writes each recorded value to the console as well.
        /// </summary>
        public bool LogToConsole
        {
            get { return m_LogToConsole; }
            set { m_LogToConsole = value; }
        }

        /// <summary>
        /// Seconds between two recordings; 0 stops the recording.
        /// </summary>
        public int RecordFrequency
        {
            get { return m_RecordFrequency; }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value");
                m_RecordFrequency = value;
                // This is applied at once. A new period restarts the countdown, and 0 disarms the
                // timer.
                ScheduleRecording();
            }
        }

        /// <summary>
        /// Milliseconds between two recordings of the monitored resources: RecordFrequency in
        /// milliseconds.
        /// </summary>
        public int MonitorFrequency
        {
            get { return RecordFrequency * 1000; }
            // Integer division drops the remainder. For example, 1500 ms becomes 1 second, and
            // anything below 1000 ms becomes 0, which stops recording.
            set { RecordFrequency = value / 1000; }
        }

        /// <summary>
        /// Number of records kept per element.
        /// </summary>
        public int Samples
        {
            get { return m_Samples; }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value");
                // The lock keeps Record from appending while the existing queues are cut down. The
                // oldest samples are dropped first, so with 0 every queue is emptied.
                lock (m_LockObject)
                {
                    m_Samples = value;
                    foreach (Dictionary<string, LinkedList<RecordedSample>> category in m_Recorded.Values)
                    {
                        foreach (LinkedList<RecordedSample> samples in category.Values)
                        {
                            while (samples.Count > m_Samples)
                                samples.RemoveFirst();
                        }
                    }
                }
            }
        }
        #endregion

        #region Registration
        /// <summary>
        /// Registers every [Statistic] property of the object, and the statistics an
        /// IStatisticProviders hands out.
        /// </summary>
        public void Register(object obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");

            // Non-public and inherited attributes count too. Each matching attribute instance is
            // given the property it sits on before it is passed to the two-argument Register.
            foreach (PropertyInfo property in obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
            {
                foreach (StatisticAttribute sa in property.GetCustomAttributes(typeof(StatisticAttribute), true))
                {
                    sa.Method = property;
                    Register(obj, sa);
                }
            }

            // Attributes from a provider must already carry their Method and Category. The
            // two-argument overload rejects them otherwise.
            IStatisticProviders providers = obj as IStatisticProviders;
            if (providers != null)
            {
                IEnumerator<StatisticAttribute> enumerator = providers.GetStatisticProviders();
                // A null enumerator is accepted and simply means there is nothing to add.
                while (enumerator != null && enumerator.MoveNext())
                {
                    Register(obj, enumerator.Current);
                }
            }
        }

        /// <summary>
        /// Registers the statistic property (sa.Method) of the object under sa.Category. The
        /// property must return a List&lt;StatisticElement&gt;.
        /// </summary>
        public void Register(object obj, StatisticAttribute sa)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            if (sa == null || sa.Method == null || string.IsNullOrEmpty(sa.Category))
                throw new ArgumentException("The statistic attribute needs a category and a property.", "sa");
            // The check passes for List<StatisticElement> itself or a type derived from it. A
            // property declared as IEnumerable or object is rejected.
            if (!typeof(List<StatisticElement>).IsAssignableFrom(sa.Method.PropertyType))
                throw new ArgumentException(string.Format("Statistic property {0} must return a List<StatisticElement>.", sa.Method.Name), "sa");

            lock (m_LockObject)
            {
                StatisticInfo info;
                if (m_Categories.TryGetValue(sa.Category, out info))
                {
                    // When sa.Source is set, values are read from that object rather than from the
                    // one being registered.
                    info.RegisterSource(sa.Method, sa.Source ?? obj, sa.Dynamic);
                }
                else
                {
                    m_Categories[sa.Category] = new StatisticInfo(sa.Category, sa.Method, sa.Source ?? obj, sa.Dynamic);
                }
            }
        }
        #endregion

        #region Queries
        /// <summary>
        /// Current value of the element of the category with that exact name; null when there is
        /// none.
        /// </summary>
        public object GetStatistic(string category, string name)
        {
            // A null category is looked up as the empty string, because Dictionary rejects null
            // keys.
            StatisticInfo info = GetCategory(category);
            if (info == null)
                return null;

            // The element list is narrowed to the requested name, and the loop then keeps only an
            // exact match. Unlike WriteTo, this reads element.Value directly, so an exception from
            // it reaches the caller.
            foreach (StatisticElement element in info.GetStatisticElements(new[] { name }, false))
            {
                if (element.Name == name)
                    return element.Value;
            }
            return null;
        }

        /// <summary>
        /// Current values of the categories (all when category is null or empty), limited to the
        /// elements whose name starts with one of the filters (all when elementFilter is null).
        /// </summary>
        public string GetInstanceStatistics(string[] category, string[] elementFilter)
        {
            return WriteToString(StatisticFilter.instance, category, elementFilter);
        }

        /// <summary>
        /// Recorded values of the categories, as GetInstanceStatistics selects them.
        /// </summary>
        public string GetRecordedStatistics(string[] category, string[] elementFilter)
        {
            return WriteToString(StatisticFilter.recorded, category, elementFilter);
        }

        /// <summary>
        /// Writes the statistics as XML elements:
        /// &lt;category name=".."&gt;&lt;statistic name=".."&gt;value&lt;/statistic&gt;...&lt;/category&gt;, the
        /// recorded ones with one &lt;sample time=".."&gt; per record.
        /// </summary>
        public void WriteTo(StreamWriter writer, StatisticFilter filter, string[] category, string[] elementFilter)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");

            // SelectCategories returns a copy taken under the lock, so current values are read
            // here without holding m_LockObject.
            foreach (StatisticInfo info in SelectCategories(category))
            {
                writer.WriteLine("<category name=\"{0}\">", SecurityElement.Escape(info.Category));
                if (filter == StatisticFilter.instance || filter == StatisticFilter.all)
                {
                    foreach (StatisticElement element in info.GetStatisticElements(elementFilter, false))
                    {
                        // SafeValue turns a failing element into null, which Convert.ToString then
                        // writes as empty text.
                        writer.WriteLine("<statistic name=\"{0}\">{1}</statistic>", SecurityElement.Escape(element.Name), FormatValue(element, SafeValue(element)));
                    }
                }
                if (filter == StatisticFilter.recorded || filter == StatisticFilter.all)
                {
                    WriteRecorded(writer, info, elementFilter);
                }
                writer.WriteLine("</category>");
            }
            // The flush is needed because WriteToString reads the underlying MemoryStream only
            // after the writer has been closed.
            writer.Flush();
        }
        #endregion

        #region Recording
        private void ScheduleRecording()
        {
            // Seconds are converted to the millisecond period that the timer needs. For example,
            // the default 60 gives a due time and period of 60000.
            int period = m_RecordFrequency * 1000;
            // This is null in two cases: while the constructor is still creating the timer, and
            // after Dispose.
            if (m_RecordTimer != null)
            {
                if (period > 0)
                    m_RecordTimer.Change(period, period);
                else
                    m_RecordTimer.Change(Timeout.Infinite, Timeout.Infinite);
            }
        }

        private void OnRecordTimer(object state)
        {
            // The callback runs on a thread-pool thread, where an unhandled exception would end
            // the process, so failures are only logged.
            try
            {
                Record();
            }
            catch (Exception ex)
            {
                IonLogger.GetInstance().Log(TraceModule.Framework, "StatisticManager: recording failed", ex);
            }
        }

        /// <summary>
        /// Records the current value of every recorded element.
        /// </summary>
        internal void Record()
        {
            // One timestamp is taken for the whole pass, so all samples from the same tick line up
            // in the dump.
            DateTime now = DateTime.UtcNow;
            foreach (StatisticInfo info in SelectCategories(null))
            {
                foreach (StatisticElement element in info.GetStatisticElements(null, true))
                {
                    // The value is read before the lock is taken, so a slow or throwing collector
                    // does not hold up queries or WriteTo.
                    object value = SafeValue(element);
                    lock (m_LockObject)
                    {
                        Dictionary<string, LinkedList<RecordedSample>> recordedCategory;
                        // The nested dictionaries are created lazily on the first sample of a
                        // category or element.
                        if (!m_Recorded.TryGetValue(info.Category, out recordedCategory))
                        {
                            recordedCategory = new Dictionary<string, LinkedList<RecordedSample>>();
                            m_Recorded[info.Category] = recordedCategory;
                        }
                        LinkedList<RecordedSample> samples;
                        if (!recordedCategory.TryGetValue(element.Name, out samples))
                        {
                            samples = new LinkedList<RecordedSample>();
                            recordedCategory[element.Name] = samples;
                        }
                        samples.AddLast(new RecordedSample { Timestamp = now, Value = value });
                        // This keeps at most Samples entries. For example, with Samples at 60, the
                        // 61st append drops the oldest sample.
                        while (samples.Count > m_Samples)
                            samples.RemoveFirst();
                    }
                    // The console line uses the same shared timestamp and the raw value, which may
                    // be null.
                    if (m_LogToConsole)
                    {
                        Console.WriteLine("{0} - statistic {1} = {2}", now.ToString("yyyy-MM-ddTHH.mm.ss.fff"), element.Name, value);
                    }
                }
            }
        }

        private void WriteRecorded(StreamWriter writer, StatisticInfo info, string[] elementFilter)
        {
            // The whole write happens under the lock, so Record cannot change a queue while it is
            // being enumerated.
            lock (m_LockObject)
            {
                Dictionary<string, LinkedList<RecordedSample>> recordedCategory;
                if (!m_Recorded.TryGetValue(info.Category, out recordedCategory))
                    return;

                foreach (KeyValuePair<string, LinkedList<RecordedSample>> entry in recordedCategory)
                {
                    // Recorded elements are matched by the same name-prefix rule that the element
                    // filter uses elsewhere.
                    if (!MatchesFilter(entry.Key, elementFilter))
                        continue;
                    writer.WriteLine("<statistic name=\"{0}\">", SecurityElement.Escape(entry.Key));
                    foreach (RecordedSample sample in entry.Value)
                    {
                        // Timestamps are UTC, hence the literal Z. Recorded values are always
                        // escaped, even those of CDATA elements.
                        writer.WriteLine("<sample time=\"{0}\">{1}</sample>", sample.Timestamp.ToString("yyyy-MM-ddTHH:mm:ssZ"), SecurityElement.Escape(Convert.ToString(sample.Value)));
                    }
                    writer.WriteLine("</statistic>");
                }
            }
        }
        #endregion

        #region Private methods
        private StatisticInfo GetCategory(string category)
        {
            lock (m_LockObject)
            {
                StatisticInfo info;
                // TryGetValue leaves info null for an unknown category, and null is returned in
                // that case.
                m_Categories.TryGetValue(category ?? string.Empty, out info);
                return info;
            }
        }

        private List<StatisticInfo> SelectCategories(string[] category)
        {
            lock (m_LockObject)
            {
                List<StatisticInfo> list = new List<StatisticInfo>();
                // A null or empty array selects every category.
                if (category == null || category.Length == 0)
                {
                    list.AddRange(m_Categories.Values);
                }
                else
                {
                    foreach (string name in category)
                    {
                        StatisticInfo info;
                        // Unknown and null names are skipped, and a repeated name is added only
                        // once.
                        if (name != null && m_Categories.TryGetValue(name, out info) && !list.Contains(info))
                            list.Add(info);
                    }
                }
                return list;
            }
        }

        private static bool MatchesFilter(string name, string[] filter)
        {
            // A null filter matches every name, while an empty array matches none.
            if (filter == null)
                return true;
            foreach (string f in filter)
            {
                // This is a prefix match. For example, the filter "Cpu" matches both "CpuLoad" and
                // "CpuTemp".
                if (name.StartsWith(f))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A collector that throws gives an empty value rather than breaking the dump.
        /// </summary>
        private static object SafeValue(StatisticElement element)
        {
            try
            {
                return element.Value;
            }
            catch (Exception ex)
            {
                IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Warn, "StatisticManager: statistic {0} failed: {1}", element.Name, ex.Message);
                // The failure is logged at warning level and the dump continues, with this element
                // left empty.
                return null;
            }
        }

        private static string FormatValue(StatisticElement element, object value)
        {
            string text = Convert.ToString(value);
            if (element.IsCData)
                return "<![CDATA[" + text.Replace("]]>", "]]]]><![CDATA[>") + "]]>";
            // Non-CDATA values have their XML special characters escaped.
            return SecurityElement.Escape(text);
        }

        private string WriteToString(StatisticFilter filter, string[] category, string[] elementFilter)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // The encoding is UTF-8 without a byte-order mark, so the returned string does not
                // begin with a BOM character.
                using (StreamWriter writer = new StreamWriter(ms, new UTF8Encoding(false)))
                {
                    WriteTo(writer, filter, category, elementFilter);
                }
                // This runs after the writer has been disposed, which closes the stream. ToArray
                // still returns the buffered bytes after that.
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }
        #endregion

        public void Dispose()
        {
            // The instance lock is taken so that clearing s_Instance cannot interleave with
            // GetInstance creating or returning it.
            lock (s_InstanceLock)
            {
                if (m_RecordTimer != null)
                {
                    m_RecordTimer.Dispose();
                    m_RecordTimer = null;
                }
                // Only the current singleton clears the shared reference, so disposing an older
                // instance leaves a newer one in place.
                if (s_Instance == this)
                    s_Instance = null;
            }
        }
    }
}
