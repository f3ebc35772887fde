namespace Ion.Services.Web
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Ion.Services.Web.OnVif.Common;
    using DateTime = System.DateTime;

    /// <summary>
    /// OnVif Search Session class
    /// There is no order in the recording/source/track list
    /// </summary>
    public class SearchSession
    {
        /// <summary>
        /// Absolute time at which the session expires.
        /// </summary>
        public DateTime Timeout
        {
            get;
            set;
        }

        /// <summary>
        /// recorder id
        /// </summary>
        public int DeviceId
        {
            get;
            set;
        }

        public SearchScope Scope
        {
            get;
            set;
        }

        public SearchSessionType SearchType
        {
            get;
            set;
        }

        /// <summary>
        /// Debug dump of the session; scope lines only appear when the lists are non-null.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("SearchSession");
            sb.AppendLine("\tToken: " + this.Token);
            sb.AppendLine(string.Format("\tDeviceId: {0}", this.DeviceId));
            sb.AppendLine(string.Format("\tTimeout: {0}", this.Timeout));

            if (this.Scope?.IncludedRecordings != null)
            {
                sb.AppendLine("\tScope IncludedRecordings: " + string.Join(",", this.Scope.IncludedRecordings));
            }

            if (this.Scope?.IncludedSources != null)
            {
                sb.Append("\tScope IncludedSources: ");
                this.Scope.IncludedSources.ToList().ForEach(x =>
                {
                    // Leaves a trailing ", " after the last source.
                    sb.Append(x.Token + ", ");
                }
                );
                sb.AppendLine();
            }

            sb.AppendLine(string.Format("\tState: {0}", this.State));
            sb.AppendLine(string.Format("\tSearchType: {0}", this.SearchType));

            return sb.ToString();
        }
        
        /// <summary>
        /// The onvif input search token
        /// </summary>
        public string Token
        {
            get;
            set;
        } = Guid.NewGuid().ToString();

        /// <summary>
        /// The onvif keep alive timeout. Supported values are Zero, Positive Infinite or Positive Duration
        /// </summary>
        public TimeSpan KeepAlive
        {
            get;
            set;
        } = TimeSpan.Zero;

        /// <summary>
        /// Last time when search was called, used to check timeout
        /// </summary>
        public DateTime LastSearchDateTime
        {
            get;
            // MinValue means no search has been made yet.
            set;
        } = DateTime.MinValue;

        /// <summary>
        /// The onvif response max matches until the end of search
        /// </summary>
        public int MaxMatches
        {
            get;
            // MaxValue means no limit on matches.
            set;
        } = int.MaxValue;

        /// <summary>
        /// The onvif search state
        /// </summary>
        public SearchState State
        {
            get;
            set;
        } = SearchState.Unknown;

        /// <summary>
        /// The onvif search more attribute, indicate this search session has more items to find, set false when a found event with more=false is made
        /// </summary>
        public bool More
        {
            get;
            set;
        } = true;

        /// <summary>
        /// Dictionary of LastSearchEntry indexed by recordingToken
        /// </summary>
        public Dictionary<string, DateTime> LastSearchEntry { get; } = new Dictionary<string, DateTime>();

    }

    /// <summary>
    /// OnVif Search Recording Session class
    /// </summary>
    public class SearchRecordingSession : SearchSession
    {
        /// <summary>
        /// Recording in which search this recording
        /// </summary>
        public List<string> RecordingTokens { get; } = new List<string>();

        /// <summary>
        /// Source in which search this recording
        /// </summary>
        public List<string> SourceTokens { get; } = new List<string>();
    }

    /// <summary>
    /// OnVif Search Event Session class
    /// </summary>
    public class SearchEventSession : SearchSession, ICloneable
    {
        /// <summary>
        /// Search History
        /// </summary>
        public List<SearchEventSession> SearchHistory { get; } = new List<SearchEventSession>();

        /// <summary>
        /// The onvif search start point
        /// </summary>
        public DateTime StartPoint
        {
            get;
            set;
        } = DateTime.MinValue;

        /// <summary>
        /// The onvif search end point
        /// </summary>
        public DateTime EndPoint
        {
            get;
            set;
        } = DateTime.MaxValue;

        /// <summary>
        /// The onvif search include state attribute
        /// </summary>
        public bool IncludeStartState
        {
            get;
            set;
        }

        /// <summary>
        /// The onvif search filter
        /// </summary>
        public EventFilter Filter
        {
            get;
            set;
        }

        /// <summary>
        /// Shallow copy: Scope and Filter are shared with the source, and SearchHistory and
        /// LastSearchEntry start empty in the clone.
        /// </summary>
        public object Clone()
        {
            return new SearchEventSession()
            {
            Token = Token,
            KeepAlive = KeepAlive,
            Timeout = Timeout,
            LastSearchDateTime = LastSearchDateTime,
            DeviceId = DeviceId,
            Scope = Scope,
            MaxMatches = MaxMatches,
            State = State,
            SearchType = SearchType,
            StartPoint = StartPoint,
            EndPoint = EndPoint,
            IncludeStartState = IncludeStartState,
            Filter = Filter
            };
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("SearchEventSession");
            // Base text already ends with a newline, so the output holds a blank line and only its
            // first line gets the tab.
            sb.AppendLine("\t" + base.ToString());
            sb.AppendLine("\tStartPoint: " + StartPoint.ToString("yyyy-MM-ddTHH:mm:ss.fff"));
            sb.AppendLine("\tEndPoint: " + EndPoint.ToString("yyyy-MM-ddTHH:mm:ss.fff"));
            return sb.ToString();
        }
    }

    /// <summary>
    /// OnVif Search Metadata Session class
    /// </summary>
    public class SearchMetadataSession : SearchSession
    {
        /// <summary>
        /// The onvif search start point
        /// </summary>
        public DateTime StartPoint
        {
            get;
            set;
        } = DateTime.MinValue;

        /// <summary>
        /// The onvif search end point
        /// </summary>
        public DateTime EndPoint
        {
            get;
            set;
        } = DateTime.MaxValue;

        /// <summary>
        /// The onvif search filter
        /// </summary>
        public MetadataFilter Filter
        {
            get;
            set;
        }
    }
}
