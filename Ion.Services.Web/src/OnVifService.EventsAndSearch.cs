/*
 * Handles the ONVIF event and search side of the service. Each Send* method builds an
 * EventManagerArgs with a topic and named arguments and hands it to RaiseEvent. The subscriber
 * registry, search sessions and the API mapping cache are shared dictionaries guarded by s_Lock.
 * The cached event video time ranges are guarded by m_LockEVTR, and VideoClipRangeBuilder rebuilds
 * them before every read. A search starts with CreateSearchSession, which queues a session and
 * seeds its per-recording start points; GetNextRecordingInformation then pages results and moves
 * those start points forward, so later calls skip ranges already returned.
 */
namespace Ion.Services.Web
{
  using System;
  using DateTime = System.DateTime;
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;
  using System.Text;
  using System.Threading;
  using System.Xml;
  using System.Xml.Linq;
  using System.Xml.Serialization;
  using System.Xml.XPath;

  using Media.Common;

  using OnVif.Common;
  using OnVif.Serializer;
  using OnVif.Helper;

  using Ion.Framework;
  using Ion.Framework.Core;
  using Ion.Framework.Helpers;
  using Ion.Framework.Service;
  using Ion.Soap.Common;

  public partial class OnVifService
  {
    #region Private Methods

    /// <summary>
    /// Pushes the current state for each topic that at least one subscriber has registered, through
    /// the usual broadcast path. If any step throws, all remaining steps are abandoned without any
    /// report.
    /// </summary>
    private void SendInitialEventsForEventSubscription()
    {
      // The event got dispatched a bit too early, but the client might not be ready
      Thread.Sleep(100);

      try
      {
        var recordingJobConfigurations = this.GetRecordingJobConfigurations;
        var pm = ServiceManager.GetInstance();

        // Only checks whether some subscriber has the topic; the subscriber that is found is never
        // used.
        var resultRecordingConfig = this.m_Subscribers.Values.FirstOrDefault(x => x.IsTopicRegistered("tns1:RecordingConfig/JobState"));
        if (resultRecordingConfig != null)
        {
          recordingJobConfigurations.ForEach(x =>
                                              {
                                                // Empty parts are dropped and only the first two
                                                // parts are rejoined, so "a:b:c" is sent as "a:b". A
                                                // token with fewer than two parts throws, and the
                                                // outer catch stops the rest.
                                                var parsedRecordingToken = x.RecordingToken.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                                                var recordingTokenNoTrack = parsedRecordingToken[0] + ":" + parsedRecordingToken[1];
                                                this.SendRecordingJobStateChangedEvent(recordingTokenNoTrack, x.Mode);
                                              });
        }

        // Sending initial recording state for all recordings.
        var resultHistoryRecording = this.m_Subscribers.Values.FirstOrDefault(x => x.IsTopicRegistered("tns1:RecordingHistory/Recording/State"));
        if (resultHistoryRecording != null)
        {
          // This event keeps the full token, unlike the job state event above. Mode "Active" maps
          // to true, and every other mode string maps to false.
          recordingJobConfigurations.ForEach(
            x =>
            {
              var isRecording = x.Mode == "Active";
              this.SendRecordingHistoryStateChangedEvent(x.RecordingToken, isRecording);
            });
        }

        var resultHistoryTrigger = this.m_Subscribers.Values.FirstOrDefault(x => x.IsTopicRegistered("tns1:Device/Trigger/Relay"));
        if (resultHistoryTrigger != null)
        {
          // Each instance name with the "outputrelay_" prefix is passed on, but
          // SendOutputRelayTriggerEvent only raises an event when that instance has an onvifstate
          // property.
          pm.GetPropertyInstanceNames("outputrelay_", true).ForEach(
            x =>
            {
              // Send initial state only for inputs supporting onvif
              this.SendOutputRelayTriggerEvent(x);
            });
        }
      }
      catch
      {
        // Ignore
      }
    }

    /// <summary>
    /// An id of -1 removes every subscriber, and an id that is not registered does nothing. Each
    /// removed subscriber has its async dispatch stopped, leaves the local map and is unregistered
    /// from the HttpEventManager.
    /// </summary>
    public void UnRegisterEventSubscriber(int id)
    {
      lock (s_Lock)
      {
        List<int> subscriberIdList = null;
        if (id == -1)
        {
          // The keys are copied first because removing entries while enumerating the live Keys
          // collection would throw.
          subscriberIdList = new List<int>(this.m_Subscribers.Keys);
        }
        else if (this.m_Subscribers.ContainsKey(id))
        {
          subscriberIdList = new List<int> { id };
        }

        if (subscriberIdList != null && subscriberIdList.Count > 0)
        {
          foreach (var identifier in subscriberIdList)
          {
            var subscriber = this.m_Subscribers[identifier];
            subscriber.StopAsyncDispatchEvent();
            this.m_Subscribers.Remove(identifier);
            HttpEventManager.GetInstance().Unregister(subscriber);
          }
        }
      }
    }

    /// <summary>
    /// An unknown id is ignored. A timeout of zero or less renews the subscription but keeps the
    /// existing heartbeat.
    /// </summary>
    public void RenewEventSubscriber(int id, int timeout)
    {
      lock (s_Lock)
      {
        if (this.m_Subscribers.ContainsKey(id))
        {
          var entry = this.m_Subscribers[id];
          entry.Renew();

          if (timeout > 0)
          {
            entry.Heartbeat = timeout;
          }
        }
      }
    }

    /// <summary>
    /// Returns null when the id is not registered.
    /// </summary>
    public HttpEventManagerEntry GetEventManagerEntry(int id)
    {
      HttpEventManagerEntry entry = null;

      lock (s_Lock)
      {
        this.m_Subscribers.TryGetValue(id, out entry);
      }

      return entry;
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Returns null when no URI has been cached for the action.
    /// </summary>
    public Uri IonApiMapping(string action)
    {
      Uri uri = null;

      lock (s_Lock)
      {
        this.m_IonApiMappingUri.TryGetValue(action, out uri);
      }

      return uri;
    }

    /// <summary>
    /// Replaces any URI already stored for the same action.
    /// </summary>
    public void CacheIonApiMappingUri(string action, Uri uri)
    {
      lock (s_Lock)
      {
        this.m_IonApiMappingUri[action] = uri;
      }
    }

    public void SendMediaProfileChangedEvent(string token)
    {
      // All the Send* events follow the same pattern: the source name "OnVifService", named
      // arguments, a topic name, then RaiseEvent with that same topic.
      var a = new EventManagerArgs("OnVifService");
      a.Args.Add("Token", token);
      a.TopicName = "tns1:Media/ProfileChanged";
      this.RaiseEvent("OnVifService", a.TopicName, a);
    }

    public void SendMediaConfigurationChangedEvent(string token, string type)
    {
      var a = new EventManagerArgs("OnVifService");
      a.Args.Add("Token", token);
      a.Args.Add("Type", type);
      a.TopicName = "tns1:Media/ConfigurationChanged";
      this.RaiseEvent("OnVifService", a.TopicName, a);
    }

    public void SendOutputRelayTriggerEvent(string token)
    {
      var cm = ServiceManager.GetInstance();
      // No event is raised when the relay has no onvifstate property. A null property value
      // becomes an empty string through Convert.ToString.
      var onVifStatePd = cm.GetPropertyDescription(token + ".onvifstate");
      if (onVifStatePd != null)
      {
        var a = new EventManagerArgs("OnVifService");
        a.Args.Add("Token", token);
        a.Args.Add("State", Convert.ToString(onVifStatePd.Value));
        a.TopicName = "tns1:Device/Trigger/Relay";
        this.RaiseEvent("OnVifService", a.TopicName, a);
      }
    }

    public void SendRecordingJobStateChangedEvent(string token, string state)
    {
      // The job configuration is refreshed before the state information is read, so the Info
      // argument reflects the current job.
      this.UpdateRecordingJobConfiguration(token);
      var recordingJobStateInformation = this.GetRecordingJobStateInformation(token);

      var stringBuilder = new StringBuilder(1024);
      using (var textWriter = new StringWriter(stringBuilder))
      {
        // The state information is written as an XML fragment without a declaration and passed as
        // the string argument "Info".
        using (var xmlWriter = XmlWriter.Create(textWriter, new XmlWriterSettings { OmitXmlDeclaration = true, Encoding = Encoding.UTF8, ConformanceLevel = ConformanceLevel.Fragment }))
        {
          recordingJobStateInformation.WriteXml(xmlWriter);
          // Closing the writer flushes everything into the StringBuilder before ToString reads it
          // below.
          xmlWriter.Close();
        }
      }

      var a = new EventManagerArgs("OnVifService");
      a.Args.Add("Token", token);
      a.Args.Add("State", state);
      a.Args.Add("Info", stringBuilder.ToString());
      a.TopicName = "tns1:RecordingConfig/JobState";
      this.RaiseEvent("OnVifService", a.TopicName, a);
    }

    public void SendRecordingConfigurationChangedEvent(string token, string configuration)
    {
      var a = new EventManagerArgs("OnVifService");
      a.Args.Add("Token", token);
      a.Args.Add("Configuration", configuration);
      a.TopicName = "tns1:RecordingConfig/RecordingConfiguration";
      this.RaiseEvent("OnVifService", a.TopicName, a);
    }

    public void SendRecordingJobConfigurationChangedEvent(string token, string configuration)
    {
      var a = new EventManagerArgs("OnVifService");
      a.Args.Add("Token", token);
      a.Args.Add("Configuration", configuration);
      a.TopicName = "tns1:RecordingConfig/RecordingJobConfiguration";
      this.RaiseEvent("OnVifService", a.TopicName, a);
    }

    public void SendRecordingTrackConfigurationChangedEvent(string recordingToken, string trackToken, string configuration)
    {
      var a = new EventManagerArgs("OnVifService");
      a.Args.Add("RecordingToken", recordingToken);
      a.Args.Add("TrackToken", trackToken);
      a.Args.Add("Configuration", configuration);
      a.TopicName = "tns1:RecordingConfig/TrackConfiguration";
      this.RaiseEvent("OnVifService", a.TopicName, a);
    }

    public void SendRecordingHistoryStateChangedEvent(string recordingToken, bool isRecording)
    {
      var manager = ThreadManager.GetInstance();
      // The event is raised on a ThreadManager pool thread rather than on the caller's thread. The
      // token and flag are packed into a list in a fixed order, which
      // InternalSendRecordingHistoryStateChangedEvent unpacks by position.
      manager.GetPoolThread(manager.SystemThreadPoolId, "RecordingHistoryEvent", InternalSendRecordingHistoryStateChangedEvent, true, null, new List<object> { recordingToken, isRecording });
    }

    private void InternalSendRecordingHistoryStateChangedEvent(object args)
    {
      var parameters = (List<object>)args;
      // A list that does not hold exactly two items is silently ignored. Otherwise item 0 must be
      // a string and item 1 a bool, or the casts throw.
      if (parameters.Count == 2)
      {
        var recordingToken = (string)parameters[0];
        var isRecording = (bool)parameters[1];

        var a = new EventManagerArgs("OnVifService");
        a.Args.Add("RecordingToken", recordingToken);
        a.Args.Add("IsRecording", isRecording);
        a.TopicName = "tns1:RecordingHistory/Recording/State";
        this.RaiseEvent("OnVifService", a.TopicName, a);
      }
    }

    /// <summary>
    /// Each read refreshes the cached capabilities first, so every get does that work again.
    /// </summary>
    public OnVif.Recording.Capabilities GetRecordingServiceCapabilities
    {
      get
      {
        this.CreateOrUpdateRecordingServiceCapabilities();
        return m_RecordingCapabilities;
      }
    }

    public OnVif.Search.Capabilities GetSearchServiceCapabilities
    {
      get
      {
        this.CreateOrUpdateSearchServiceCapabilities();
        return m_SearchCapabilities;
      }
    }

    public OnVif.Replay.Capabilities GetReplayServiceCapabilities
    {
      get
      {
        this.CreateOrUpdateReplayServiceCapabilities();
        return m_ReplayCapabilities;
      }
    }

    /// <summary>
    /// Keeps the first three colon-separated parts, so "a:b:c:d" becomes "a:b:c". Input with three
    /// or fewer parts comes back unchanged, and empty parts are kept.
    /// </summary>
    public string ExtractBaseRecordingToken(string input)
    {
      return input.Split(':').Take(3).Aggregate((a, b) => a + ":" + b);
    }

    public SearchSession CreateSearchSession(SearchScope scope, int maxMatches, string keepAlive, SearchSessionType searchType)
    {
      SearchSession ss = null;
      if (searchType == SearchSessionType.Recording)
      {
        ss = new SearchRecordingSession();
      }
      else if (searchType == SearchSessionType.Event)
      {
        ss = new SearchEventSession();
      }
      else if (searchType == SearchSessionType.Metadata)
      {
        ss = new SearchMetadataSession();
      }
      
      // The device id is read from the call context here, and later searches build their time
      // ranges for this board.
      ss.DeviceId = GetCurrentBoardIdFromCallContext();
      lock (s_Lock)
      {
        ss.Scope = scope;
        ss.SearchType = searchType;
        ss.MaxMatches = maxMatches;
        // keepAlive is an xs:duration string, so "PT10S" gives ten seconds and a Timeout ten
        // seconds from now. A malformed string throws FormatException.
        ss.KeepAlive = XmlConvert.ToTimeSpan(keepAlive);
        ss.Timeout = DateTime.UtcNow.Add(ss.KeepAlive);

        // For now no search cancellation/termination is supported
        this.m_SearchSessions[ss.Token] = ss;

        var searchRecordingSession = ss as SearchRecordingSession;

        if (searchRecordingSession != null)
        {
          // Recording configuration is refreshed first, so m_Recordings.Keys holds the current
          // recordings.
          this.UpdateRecordingConfiguration(null);

          // A null scope, or a scope with no included recordings, searches all known recordings.
          // Included tokens are cut to their base three-part form. Sources are recorded only when
          // given, and an empty SourceTokens list later means no source filter.
          if (scope == null)
          {
            searchRecordingSession.RecordingTokens.AddRange(this.m_Recordings.Keys);
          }
          else
          {
            if (scope.IncludedRecordings != null && scope.IncludedRecordings.Length != 0)
            {
              searchRecordingSession.RecordingTokens.AddRange(scope.IncludedRecordings.Select(token => ExtractBaseRecordingToken(token)));
            }
            else
            {
              searchRecordingSession.RecordingTokens.AddRange(this.m_Recordings.Keys);
            }
            if (scope.IncludedSources != null && scope.IncludedSources.Length != 0)
              searchRecordingSession.SourceTokens.AddRange(scope.IncludedSources.Select(s => s.Token));
          }
          // Each recording gets its track configuration refreshed and a start point of
          // DateTime.MinValue, so the first page may include every range of that recording. Tokens
          // listed twice share one entry.
          searchRecordingSession.RecordingTokens.ForEach(
            x =>
            {
              UpdateTrackConfiguration(x);
              ss.LastSearchEntry[x] = DateTime.MinValue;
            });
        }
        ss.State = SearchState.Queued;
      }

      return ss;
    }

    /// <summary>
    /// Returns null for an unknown session token.
    /// </summary>
    public SearchSession GetSearchSession(string token)
    {
      SearchSession ss = null;
      lock (s_Lock)
      {
        this.m_SearchSessions.TryGetValue(token, out ss);
      }

      return ss;
    }

    /// <summary>
    /// The ranges are rebuilt only for the two-part source taken from the token, but the lookup
    /// uses the full token. Start and end are the first and last list entries in the builder's
    /// order. If there is no entry, both stay null and the count stays 0.
    /// </summary>
    public void GetRecordingTimeRange(string recordingToken, out EventVideoTimeRange start, out EventVideoTimeRange end, out int nbRecordings)
    {
      start = null;
      end = null;
      nbRecordings = 0;
      lock (m_LockEVTR)
      {
        var parsedRecordingToken = recordingToken.Split(':');
        var actualRecordingToken = parsedRecordingToken[0] + ":" + parsedRecordingToken[1];
        VideoClipRangeBuilder.BuildEventVideoTimeRange(GetCurrentBoardIdFromCallContext(), m_EventVideoTimeRanges ,desiredSource: actualRecordingToken);

        List<VideoClipRangeBuilder.EventVideoTimeRange> vtr = null;
        if (m_EventVideoTimeRanges.TryGetValue(recordingToken, out vtr))
        {
          if (vtr.Count() > 0)
          {
            start = ConversionHelper.ConvertEventVideoTimeRange(vtr[0]);
            end = ConversionHelper.ConvertEventVideoTimeRange(vtr[vtr.Count - 1]);
          }
          nbRecordings = vtr.Count;
        }
      }
    }

    /// <summary>
    /// The full range set is rebuilt here, and the latest range is taken as the last entry in the
    /// list.
    /// </summary>
    public void GetLatestRecordingTimeRange(string recordingToken, out EventVideoTimeRange latestVideoTimeRange)
    {
      latestVideoTimeRange = null;
      lock (m_LockEVTR)
      {
        VideoClipRangeBuilder.BuildEventVideoTimeRange(GetCurrentBoardIdFromCallContext(), m_EventVideoTimeRanges);

        List<VideoClipRangeBuilder.EventVideoTimeRange> list = null;
        if (m_EventVideoTimeRanges.TryGetValue(recordingToken, out list) && list.Count > 0)
        {
          latestVideoTimeRange = ConversionHelper.ConvertEventVideoTimeRange(list[list.Count - 1]);
        }
      }
    }

    /// <summary>
    /// Returns Unknown for an unknown session. Otherwise it marks the session Searching, rebuilds
    /// the ranges for the session's board and lazily turns each range of each recording into a
    /// RecordingInformation.
    /// </summary>
    public SearchState GetNextRecordingInformation(string token, int maxResult, List<RecordingInformation> result)
    {
      lock (m_LockEVTR)
      {
        SearchSession searchSession;
        if (!this.m_SearchSessions.TryGetValue(token, out searchSession))
        {
          return SearchState.Unknown;
        }

        var recordingSearchSession = searchSession as SearchRecordingSession;
        recordingSearchSession.State = SearchState.Searching;

        VideoClipRangeBuilder.BuildEventVideoTimeRange(recordingSearchSession.DeviceId, m_EventVideoTimeRanges);

        var recordingResult = recordingSearchSession.RecordingTokens
                              .SelectMany(sourceRecordingToken =>
                                {
                                  List<VideoClipRangeBuilder.EventVideoTimeRange> list;
                                  if (!m_EventVideoTimeRanges.TryGetValue(sourceRecordingToken, out list))
                                  {
                                    // A recording with no ranges gets an empty list stored, so
                                    // later lookups find the key.
                                    list = new List<VideoClipRangeBuilder.EventVideoTimeRange>();
                                    m_EventVideoTimeRanges[sourceRecordingToken] = list;
                                  }

                                  DateTime lastEntry;
                                  var startpoint = recordingSearchSession.LastSearchEntry.TryGetValue(sourceRecordingToken, out lastEntry) ? lastEntry : DateTime.MinValue;

                                  // Truncate to seconds
                                  return list.Select(etr => new
                                    {
                                      SourceToken = sourceRecordingToken,
                                      EventRange = etr,
                                      Startpoint = startpoint,
                                      CStart = new DateTime(etr.StartEventResult.Time.Ticks - (etr.StartEventResult.Time.Ticks % TimeSpan.TicksPerSecond), etr.StartEventResult.Time.Kind),
                                      CEnd = new DateTime(etr.EndEventResult.Time.Ticks - (etr.EndEventResult.Time.Ticks % TimeSpan.TicksPerSecond), etr.EndEventResult.Time.Kind)
                                    });
                                })
                              .Select(item => CreateRecordingInformation(item.SourceToken, item.EventRange, item.Startpoint, item.CStart, item.CEnd, recordingSearchSession));
        recordingResult = recordingResult.Where(ri => ri != null);
        var ie = recordingResult.GetEnumerator();
        // Takes at most maxResult items. One more MoveNext then decides the outcome: if nothing
        // remains the session is Completed, and otherwise it stays Searching for the next call.
        for (int i = 0; i < maxResult && ie.MoveNext(); ++i)
        {
          result.Add(ie.Current);
        }

        if (!ie.MoveNext())
        {
          recordingSearchSession.State = SearchState.Completed;
        }

        // Add updating LastSearchEntry because If recordingResult is empty earlier time may come at next time
        if (result.Any())
        {
          // result is the caller's list, so its last item sets LastSearchDateTime.
          recordingSearchSession.LastSearchDateTime = result.Last().LatestRecording;

          // Each page that returns data extends the session lifetime by one keep-alive from now.
          recordingSearchSession.Timeout = DateTime.UtcNow.AddSeconds(recordingSearchSession.KeepAlive.TotalSeconds);
          foreach (var recordToken in recordingSearchSession.RecordingTokens)
          {
            List<VideoClipRangeBuilder.EventVideoTimeRange> ranges;
            // For each recording this finds the last returned item whose token matches one of that
            // recording's ranges. A recording with no such item keeps its old start point.
            var last = m_EventVideoTimeRanges.TryGetValue(recordToken, out ranges) ? result.LastOrDefault(ri => ranges.Any(r => r.RecordingToken == ri.RecordingToken)) : null;
            if (last != null)
            {
              var tokenLatest = last.LatestRecording;
              // The start point moves to one second past the truncated latest time, so
              // 12:00:05.700 becomes 12:00:06. A range ending at 12:00:05.x then truncates to
              // 12:00:05, which is not later than the start point, and is skipped next time.
              recordingSearchSession.LastSearchEntry[recordToken] = new DateTime(tokenLatest.Ticks - tokenLatest.Ticks % TimeSpan.TicksPerSecond, tokenLatest.Kind).AddSeconds(1.0);
            }
          }
        }

        return recordingSearchSession.State;
      }
    }

    /// <summary>
    /// Builds the result for one range, or returns null to skip it. With start point S: a truncated
    /// start at or after S keeps the real start, and a truncated end after S keeps the real end. A
    /// range that straddles S, such as 12:00:03 to 12:00:10 with S at 12:00:06, starts at S in UTC.
    /// A range that ends at or before S yields neither time and is skipped.
    /// </summary>
    private RecordingInformation CreateRecordingInformation(string sourceToken, VideoClipRangeBuilder.EventVideoTimeRange eventRange, DateTime startpoint, DateTime cStart, DateTime cEnd, SearchRecordingSession ss)
    {
      var result = new RecordingInformation();
      if (cStart >= startpoint)
      {
        result.EarliestRecording = eventRange.StartEventResult.Time;
        result.EarliestRecordingSpecified = true;
      }

      if (cEnd > startpoint)
      {
        result.LatestRecording = eventRange.EndEventResult.Time;
        result.LatestRecordingSpecified = true;
      }

      if (cEnd > startpoint && cStart < startpoint)
      {
        result.EarliestRecording = startpoint.ToUniversalTime();
        result.EarliestRecordingSpecified = true;
      }

      // Skip this recording, if earliest recording and latest recording info are not set
      if (!result.EarliestRecordingSpecified && !result.LatestRecordingSpecified)
        return null;

      var parsedSourceToken = sourceToken.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
      RecordMode recordMode;
      // The mode is read from the property named by the first two token parts. NotRecorded maps to
      // Stopped, any other parsed mode maps to Recording, and an unparsable value also maps to
      // Stopped.
      var recordState = Convert.ToString(ServiceManager.GetInstance().GetPropertyDescription(parsedSourceToken[0] + ":" + parsedSourceToken[1] + ".recording.recordingmode").Value);
      if (Enum.TryParse(recordState, out recordMode))
      {
        result.RecordingStatus = recordMode == RecordMode.NotRecorded ? RecordingStatus.Stopped : RecordingStatus.Recording;
      }
      else
      {
        result.RecordingStatus = RecordingStatus.Stopped;
      }

      result.RecordingToken = eventRange.RecordingToken;

      // Returns a MediaProfile if track is fixed
      var profile = eventRange.VideoTrackAttribute == null ? null : GetFixedMediaProfile(eventRange.VideoTrackAttribute.TrackInformation.TrackToken);
      if (profile != null)
      {
        result.Source = new RecordingSourceInformation
          {
            SourceId = profile.token,
            Name = "Recorded clip for " + eventRange.VideoTrackAttribute.TrackInformation.TrackToken,
            Description = string.Empty,
            Location = string.Empty,
            Address = string.Empty
          };
      }
      else
      {
        result.Source = this.m_Recordings[sourceToken].Source;
      }

      result.Content = result.Source.Name;

      var tracks = new List<TrackInformation>();

      // Tracks are listed video first, then audio, so there are zero to two entries.
      if (eventRange.VideoTrackAttribute != null)
      {
        tracks.Add(ConversionHelper.ConvertTrackInformation(eventRange.VideoTrackAttribute.TrackInformation));
      }

      if (eventRange.AudioTrackAttribute != null)
      {
        tracks.Add(ConversionHelper.ConvertTrackInformation(eventRange.AudioTrackAttribute.TrackInformation));
      }

      result.Track = tracks.ToArray();

      // Skip this recording, if an XPath filter for RecoringInformation is specified and this recording does not satisfy it.
      if (ss.Scope != null && ss.Scope.RecordingInformationFilter != null)
      {
        if (!EvaluateXPathCondition(result, ss.Scope.RecordingInformationFilter))
          return null;
      }

      // Only the filter for video is implemented as the search search stage
      // guarantees that all four compatible tracks, audio in/out and video
      // in/out, are contained as a group if any of them is in the search
      // conditions.
      if (ss.SourceTokens.Any() && ss.SourceTokens.Contains(result.Source.SourceId) == false)
      {
        return null;
      }


      return result;
    }

    /// <summary>
    /// Serializers are cached by full type name under s_Lock. If the factory has none, a
    /// SoapException is thrown.
    /// </summary>
    private bool EvaluateXPathCondition(RecordingInformation ri, string xpathExpression)
    {
      var type = ri.GetType();
      var name = type.Namespace + "." + type.Name;

      XmlSerializer serializer;
      lock (s_Lock)
      {
        if (!s_SerializerCache.TryGetValue(name, out serializer))
        {
          serializer = OnVifFactory.GetSerializer(ri.GetType());
          if (serializer == null)
          {
            throw new SoapException("GetNextRecordingInformation", SoapErrorCode.Receiver, SoapErrorSubCode.Action, SoapErrorSubSubCode.ActionNotSupported, SoapFaultDetail.InvalidToken);
          }

          s_SerializerCache[name] = serializer;
        }
      }

      using (var stream = new MemoryStream())
      {
        // CloseOutput is false so the memory stream stays open after the writer is disposed and
        // can be rewound and read.
        var settings = new XmlWriterSettings { OmitXmlDeclaration = true, Encoding = Encoding.UTF8, CloseOutput = false };

        using (var writer = XmlWriter.Create(stream, settings))
        {
          serializer.Serialize(writer, ri, s_Namespaces);
          writer.Flush();
        }

        stream.Position = 0;
        
        var root = XDocument.Load(stream);
        var nsmgr = new XmlNamespaceManager(new NameTable());
        // Filters can use the tt prefix for the ONVIF schema namespace.
        nsmgr.AddNamespace("tt", "http://www.onvif.org/ver10/schema");
        var evaluated = root.XPathEvaluate(xpathExpression, nsmgr);
        var nodes = evaluated as IEnumerable<object>;
        // A node-set result is true when it is non-empty. A scalar goes through Convert.ToBoolean,
        // so a non-zero number is true and a string other than "true" or "false" throws.
        return nodes != null ? nodes.Any() : Convert.ToBoolean(evaluated);
      }
    }

    public EventVideoTimeRange GetEventVideoTimeRange(string recordingToken)
    {
      lock (m_LockEVTR)
      {
        VideoClipRangeBuilder.BuildEventVideoTimeRange(GetCurrentBoardIdFromCallContext(), m_EventVideoTimeRanges);

        string[] source = recordingToken.Split(':');
        // The lookup key is the first three token parts. A token with fewer parts throws
        // IndexOutOfRangeException.
        var sourceRecordingToken = source[0] + ":" + source[1] + ":" + source[2];

        List<VideoClipRangeBuilder.EventVideoTimeRange> list;
        if (!this.m_EventVideoTimeRanges.TryGetValue(sourceRecordingToken, out list))
        {
          list = new List<VideoClipRangeBuilder.EventVideoTimeRange>();
          this.m_EventVideoTimeRanges[sourceRecordingToken] = list;
        }
        // First throws InvalidOperationException when no range carries exactly this token,
        // including when the list was just created empty.
        return ConversionHelper.ConvertEventVideoTimeRange(list.First(x => x.RecordingToken == recordingToken));
      }
    }
    #endregion
  }
}
