/*
 * Data holders for events of a stream: AsfFilesEventsInfo pairs a StreamId with sixteen-slot
 * arrays of event definitions and initial sources and a list of AsfFilesEvents entries.
 */
using System;

namespace Ion.Framework.VideoArchive
{
    using System.Collections.Generic;

    public class AsfFilesEvents
    {
        public bool On = false;
        public int Id = -1;
        public string Source = String.Empty;
        public DateTime Timestamp = DateTime.MinValue;
        public int UpdatedState = 0;
    }

    public class AsfFileEventDefinition
    {
        public string AlarmName = String.Empty;
        public int AlarmHash = 0;
    }

    public class AsfFilesEventsInfo
    {
        public int StreamId = 0;
        public int InitialState = 0;
        /// <summary>
        /// Only the sixteen-slot array is allocated, so each slot is null until filled.
        /// </summary>
        public AsfFileEventDefinition[] EventsDefinition = new AsfFileEventDefinition[16];
        public string[] InitialSource = new string[16];
        public List<AsfFilesEvents> Events = new List<AsfFilesEvents>();
    }
}
