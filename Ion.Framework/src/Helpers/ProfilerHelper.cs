/*
 * Times code sections by wall clock, grouped under an owner name, and keeps running statistics for
 * each owner and section pair. Start records a Stopwatch timestamp under a key made of the owner,
 * the section and the calling thread, and the matching Stop on the same thread turns that into an
 * elapsed time and folds it into the section's statistics. Create only sets an owner's
 * description, and is not needed before Start or Stop. ToString and ToXml read the same
 * statistics. All shared state sits in static dictionaries guarded by one lock.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Security;
using System.Text;
using System.Threading;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Times named sections of code: Start and Stop with the same owner and section measure one
    /// run (per thread); the counts, total, longest and last durations of each section are kept
    /// and can be dumped as text or XML.
    /// </summary>
    public static class ProfilerHelper
    {
        /// <summary>
        /// Running statistics for one section. Count is at least 1 once the section exists, because
        /// a Section is only created in Stop, which then increments Count.
        /// </summary>
        private class Section
        {
            public long Count;
            public TimeSpan Total;
            public TimeSpan Longest;
            public TimeSpan Last;
        }

        /// <summary>
        /// One owner's description and its sections, keyed by section name, with a null section
        /// stored under the empty string.
        /// </summary>
        private class Profile
        {
            public string Description = string.Empty;
            public readonly Dictionary<string, Section> Sections = new Dictionary<string, Section>();
        }

        private static readonly object s_LockObj = new object();
        private static readonly Dictionary<string, Profile> s_Profiles = new Dictionary<string, Profile>();
        /// <summary>
        /// Open runs, keyed by Key(owner, section, thread), mapped to the Stopwatch timestamp taken
        /// at Start.
        /// </summary>
        private static readonly Dictionary<string, long> s_Running = new Dictionary<string, long>();

        /// <summary>
        /// Names an owner (a group of sections) with its description.
        /// </summary>
        public static void Create(string owner, string description)
        {
            lock (s_LockObj)
            {
                GetProfile(owner).Description = description ?? string.Empty;
            }
        }

        public static void Start(string owner, string section)
        {
            lock (s_LockObj)
            {
                // A second Start for the same owner and section on the same thread, before any
                // Stop, overwrites the timestamp, so the earlier run is never counted.
                s_Running[Key(owner, section)] = Stopwatch.GetTimestamp();
            }
        }

        /// <summary>
        /// Ends the run begun by Start on this thread; a Stop without Start is ignored.
        /// </summary>
        public static void Stop(string owner, string section)
        {
            // The timestamp is taken before waiting for the lock, so time spent waiting on other
            // threads is not added to the run.
            long now = Stopwatch.GetTimestamp();
            lock (s_LockObj)
            {
                string key = Key(owner, section);
                long started;
                if (!s_Running.TryGetValue(key, out started))
                    return;
                // Removing the key makes a second Stop without a new Start a no-op.
                s_Running.Remove(key);

                // Converts ticks to time. For example, a difference of 25,000 ticks at a Frequency
                // of 10,000,000 gives 0.0025 s, which is 2.5 ms.
                TimeSpan elapsed = TimeSpan.FromSeconds((now - started) / (double)Stopwatch.Frequency);
                Profile profile = GetProfile(owner);
                Section stats;
                // Null and empty section names share one entry, matching how Key formats a null
                // name.
                if (!profile.Sections.TryGetValue(section ?? string.Empty, out stats))
                {
                    stats = new Section();
                    profile.Sections[section ?? string.Empty] = stats;
                }
                stats.Count++;
                stats.Total += elapsed;
                stats.Last = elapsed;
                if (elapsed > stats.Longest)
                    stats.Longest = elapsed;
            }
        }

        /// <summary>
        /// One line per section: "owner/section count=.. average=..ms longest=..ms last=..ms".
        /// </summary>
        public static new string ToString()
        {
            StringBuilder sb = new StringBuilder();
            lock (s_LockObj)
            {
                foreach (KeyValuePair<string, Profile> profile in s_Profiles)
                {
                    foreach (KeyValuePair<string, Section> section in profile.Value.Sections)
                    {
                        Section s = section.Value;
                        // Average is Total divided by Count; for example, 3 runs totalling 9 ms
                        // give 3 ms. Math.Max guards the division, although Count is never 0 here.
                        sb.AppendFormat("{0}/{1} count={2} average={3:0.###}ms longest={4:0.###}ms last={5:0.###}ms",
                            profile.Key, section.Key, s.Count, s.Total.TotalMilliseconds / Math.Max(1, s.Count),
                            s.Longest.TotalMilliseconds, s.Last.TotalMilliseconds);
                        sb.AppendLine();
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// The statistics of the owners listed (all when null) as
        /// &lt;profiler&gt;&lt;owner name description&gt;&lt;section name count average longest last/&gt;...
        /// </summary>
        public static string ToXml(List<string> owners)
        {
            StringBuilder sb = new StringBuilder("<profiler>");
            lock (s_LockObj)
            {
                foreach (KeyValuePair<string, Profile> profile in s_Profiles)
                {
                    // Owners that are not in the list are skipped, even if they have sections. A
                    // null list means every owner is written.
                    if (owners != null && !owners.Contains(profile.Key))
                        continue;
                    // Owner names, descriptions and section names are escaped so that quotes and
                    // angle brackets cannot break the attributes.
                    sb.AppendFormat("<owner name=\"{0}\" description=\"{1}\">", SecurityElement.Escape(profile.Key), SecurityElement.Escape(profile.Value.Description));
                    foreach (KeyValuePair<string, Section> section in profile.Value.Sections)
                    {
                        Section s = section.Value;
                        // The invariant culture keeps '.' as the decimal separator in the
                        // attribute values.
                        sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture,
                            "<section name=\"{0}\" count=\"{1}\" average=\"{2:0.###}\" longest=\"{3:0.###}\" last=\"{4:0.###}\"/>",
                            SecurityElement.Escape(section.Key), s.Count, s.Total.TotalMilliseconds / Math.Max(1, s.Count),
                            s.Longest.TotalMilliseconds, s.Last.TotalMilliseconds);
                    }
                    sb.Append("</owner>");
                }
            }
            sb.Append("</profiler>");
            return sb.ToString();
        }

        private static Profile GetProfile(string owner)
        {
            Profile profile;
            // A null owner is stored under the empty string, so it shares a profile with "".
            if (!s_Profiles.TryGetValue(owner ?? string.Empty, out profile))
            {
                profile = new Profile();
                s_Profiles[owner ?? string.Empty] = profile;
            }
            return profile;
        }

        private static string Key(string owner, string section)
        {
            // The thread id in the key means a Stop only ends a run that was started on the same
            // thread; a Start on another thread is a separate run.
            return string.Format("{0}|{1}|{2}", owner, section, Thread.CurrentThread.ManagedThreadId);
        }
    }
}
