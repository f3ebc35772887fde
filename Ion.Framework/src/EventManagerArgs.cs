/*
 * Event payload carrying a source name, topic, time stamp, originating board and CPU, and a
 * dictionary of named arguments. The constructors choose which of these differ from their
 * defaults, and the indexer reads and writes the argument dictionary by key.
 */
using System;
using System.Collections.Generic;

namespace Ion.Framework
{
    [Serializable]
    public class EventManagerArgs : EventArgs
    {
        Dictionary<string, object> m_Args = new Dictionary<string, object>();
        /// <summary>
        /// Creation time in UTC, unless the timestamp constructor supplies one.
        /// </summary>
        DateTime m_Timestamp = DateTime.UtcNow;
        String m_Source = string.Empty;
        string m_TopicName = string.Empty;
        BoardInfoBoardCpuInfo m_SourceCpu = new BoardInfoBoardCpuInfo(BoardInfoBoard.BOARDINFO_BOARD0, BoardInfoCpu.BOARDINFO_CPU0);

        public EventManagerArgs(String source)
        {
            m_Source = source;  
        }

        public EventManagerArgs(String source, BoardInfoBoardCpuInfo sourceCpu)
        {
            m_Source = source;
            m_SourceCpu = sourceCpu;
        }

        public EventManagerArgs(DateTime timestamp, String source)
        {
            m_Timestamp = timestamp;
            m_Source = source;
        }

        /// <summary>
        /// Keeps the other event's time stamp and shares its very argument dictionary, so later
        /// changes made through either object show in both. The topic, source CPU and Message are
        /// not taken over.
        /// </summary>
        public EventManagerArgs(EventManagerArgs args, String source)
        {
            m_Timestamp = args.Timestamp;
            m_Source = source;
            m_Args = args.Args;
        }

        /// <summary>
        /// A ready-made message that an event channel sends as it is, instead of one built from
        /// the source and arguments; none by default.
        /// </summary>
        public String Message { get; set; }

        public DateTime Timestamp
        {
            get { return m_Timestamp; }
        }

        public String TopicName
        {
            set { m_TopicName = value; }
            get { return m_TopicName; }
        }

        public String Source
        {
            get { return m_Source; }
            set { m_Source = value; }
        }

        public BoardInfoBoardCpuInfo SourceCpu
        {
            get { return m_SourceCpu; }
        }

        public Dictionary<string, object> Args
        {
            get { return m_Args; }
        }

        public object this[string key]
        {
            // A missing key gives null instead of throwing, so a stored null and an absent key
            // look alike. The setter adds a key or replaces its value.
            get { return m_Args.ContainsKey(key) ? m_Args[key] : null; }
            set { m_Args[key] = value; }
        }
    }
}
