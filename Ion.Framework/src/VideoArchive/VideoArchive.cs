
/*
 * Holds archive event data and a per-session recording timeline. VideoArchiveEvent records one
 * alarm change with its source, state and time, and VideoArchiveEventsInfo groups an initial
 * state, alarm definitions, initial sources and an event list, with a readable dump.
 * VideoArchiveRecordingSession keeps VideoTimeRange entries sorted by timestamp under a single
 * lock: Source and Start come from the earliest entry, End from the latest, and readers receive
 * Clone() results.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Ion.Framework.VideoArchive
{
	public class VideoArchiveEvent {
		public String Source = String.Empty;
		public IAlarm Alarm;
		public Boolean On;
		public UInt64 UpdatedState;
		public DateTime Timestamp = DateTime.MinValue;

		public override string ToString() {
			return String.Format("VideoArchiveEvent: [{0} / {1} / {2} / {3} / {4}]", Alarm, On, UpdatedState, Source, Timestamp);
		}
	}

	public class VideoArchiveEventsInfo {
		public UInt64 InitialState;
		public Dictionary<Int32, IAlarm> EventsDefinition = new Dictionary<Int32, IAlarm>();
		public Dictionary<Int32, String> InitialSource = new Dictionary<Int32, String>();
		public List<VideoArchiveEvent> Events = new List<VideoArchiveEvent>();

		public override string ToString() {
			// Each entry goes on its own line followed by a comma, the last one included.
			String output = String.Format("VideoArchiveEventsInfo: InitialState: {0}\nEventsDefinition: [\n", InitialState);
			foreach(KeyValuePair<Int32, IAlarm> entry in EventsDefinition) {
				output += String.Format("{0}: {1},\n", entry.Key, entry.Value);
			}
			output += "]\n\nInitialSource: [\n";
			foreach(KeyValuePair<Int32, String> initSource in InitialSource) {
				output += String.Format("{0}: {1},\n", initSource.Key, initSource.Value);
			}
			output += "]\n\nEvents: [\n";
			foreach(VideoArchiveEvent evt in Events) {
				output += String.Format("{0},\n", evt);
			}
			output += "]\n";
			return output;
		}
	}

	public class VideoArchiveMediaInfo {
		public AsfStreamInfo StreamInfo;
		public AsfFilesEventsInfo EventsInfo;
	}

	public class VideoArchiveRecordingSession
	{
		private readonly object m_Lock = new object();
		/// <summary>
		/// Keys sort ascending, so the first value is the earliest range and the last is the
		/// latest; every member that touches this list holds m_Lock.
		/// </summary>
		private readonly SortedList<DateTime, VideoTimeRange> m_Timeline = new SortedList<DateTime, VideoTimeRange>();

		public VideoArchiveRecordingSession(Guid sessionId)
		{
			SessionId = sessionId;
		}

		public Guid SessionId { get; }

		public bool IsCompleted { get; set; }

		public string Source
		{
			get
			{
				lock (m_Lock)
				{
					// Null for an empty timeline, or when the earliest stored range is null.
					return m_Timeline.Values.FirstOrDefault()?.Source;
				}
			}
		}

		public DateTime? Start
		{
			get
			{
				lock (m_Lock)
				{
					return m_Timeline.Values.FirstOrDefault()?.Start;
				}
			}
		}

		public DateTime? End
		{
			get
			{
				lock (m_Lock)
				{
					// Taken from the range with the latest key, which need not be the greatest End
					// among all ranges.
					return m_Timeline.Values.LastOrDefault()?.End;
				}
			}
		}

		public IReadOnlyList<VideoTimeRange> Timeline
		{
			get
			{
				lock (m_Lock)
				{
					// return a copy to avoid modifications
					return m_Timeline.Select(kv => kv.Value.Clone()).ToList().AsReadOnly();
				}
			}
		}

		public int TimelineCount
		{
			get
			{
				lock (m_Lock)
				{
					return m_Timeline.Count;
				}
			}
		}

		public void AddOrUpdateTimeRange(DateTime timestamp, VideoTimeRange range)
		{
			lock (m_Lock)
			{
				// Inserts or replaces: adding twice at one timestamp keeps only the second range.
				m_Timeline[timestamp] = range;
			}
		}

		public bool RemoveTimeRange(DateTime timestamp)
		{
			lock (m_Lock)
			{
				return m_Timeline.Remove(timestamp);
			}
		}

		public bool TryGetTimeRange(DateTime timestamp, out VideoTimeRange range)
		{
			range = null;
			lock (m_Lock)
			{
				// Returns false both for a missing key and for a null stored range; range is null
				// in either case.
				if (!m_Timeline.TryGetValue(timestamp, out var stored))
				{
					return false;
				}
				range = stored?.Clone();
				return range != null;
			}
		}
	}
}
