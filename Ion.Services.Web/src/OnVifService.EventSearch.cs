/*
 * Serves paged event searches: GetNextEvent takes a session created earlier, resolves which video
 * input sources it covers, and merges recording-state, GPS and snapshot events into one
 * time-ordered page. On the first call of a queued session, recording time ranges are built into
 * m_EventVideoTimeRanges under m_LockEVTR. Later calls reuse those ranges. Each event kind has its
 * own search token, and LastSearchEntry stores the time of the last result returned under that
 * token, so the next call resumes just after it. The session map and the session's state, More
 * flag and LastSearchEntry are changed under s_Lock. GenerateRecordingHistoryNotificationMessage
 * turns each builder's XML into the notification body and topic of a result.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting.Messaging;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Soap.Common;
using Ion.Services.Core.Common;
using Ion.Services.Media;
using Ion.Services.Media.Common;
using Ion.Services.Media.SnapshotRecorder;
using Ion.Services.Ports.Common;
using Ion.Services.Web.Data;
using Ion.Services.Web.OnVif.Common;
using Ion.Services.Web.OnVif.Media2.Common;

using Microsoft.Win32;

namespace Ion.Services.Web
{
    public partial class OnVifService : BaseService, IOnVifService, IOnVifServiceMedia, IOnVifServicePtz, IOnVifServiceRecording, IOnVifServiceIo, IOnVifServiceAnalytic
    {
        /// <summary>
        /// Returns the video input source names the session covers. Included sources are resolved
        /// first, falling back to every known video input when none are given. Included recordings
        /// then narrow that list. The result can be empty.
        /// </summary>
        private List<string> GetSearchEventSources(SearchEventSession ss)
        {
            List<string> sources = new List<string>();

            // Every known video input name starting with "videoinput_". Sources found through the
            // scope are checked against this list, and it is used whole when the scope names no
            // source.
            List<string> videoInputSources = ServiceManager.GetInstance().GetPropertyInstanceNames("videoinput_", true, true);

            // The board id from the call context selects which profile and media profile indexes
            // the scope tokens are looked up in. With no source scope, it also selects the board
            // filter below.
            int boardId = GetCurrentBoardIdFromCallContext();
            Dictionary<string, Profile> availableProfiles = GetProfilesIndexForBoard(boardId);
            Dictionary<string, MediaProfile> availableMediaProfiles = GetMediaProfilesIndexForBoard(boardId);

            /// Do we have any scope to filter?
            if (ss.Scope != null && ss.Scope.IncludedSources != null && ss.Scope.IncludedSources.Length > 0)
            {
                // Each scope token is tried in turn as a profile token, as a media profile token
                // and as a direct video input name, so one token can add sources through more than
                // one of these checks.
                foreach (SourceReference id in ss.Scope.IncludedSources)
                {
                    /// profile token is valid token as per ordering of the videoinputs
                    if (availableProfiles.TryGetValue(id.Token, out Profile profile))
                    {
                        /// filter duplicates
                        if (profile.VideoSourceConfiguration != null
                           && !sources.Contains(profile.VideoSourceConfiguration.token))
                        {
                            sources.Add(profile.VideoSourceConfiguration.token);
                        }
                    }

                    if (availableMediaProfiles.TryGetValue(id.Token, out MediaProfile mediaProfile))
                    {
                        /// filter duplicates
                        if (mediaProfile.Configurations.VideoSource != null
                            && !sources.Contains(mediaProfile.Configurations.VideoSource.token))
                        {
                            sources.Add(mediaProfile.Configurations.VideoSource.token);
                        }
                    }

                    // A direct video input name is accepted only if it is one of the known video
                    // inputs listed above.
                    if (id.Token.StartsWith("videoinput_")
                            && videoInputSources.Contains(id.Token))
                    {
                        sources.Add(id.Token);
                    }
                }
            }
            else
            {
                // Above 100, only names ending in ":" plus the board id are kept. For example,
                // board 101 keeps "videoinput_1:101" and drops "videoinput_1".
                if (boardId > 100)
                {
                    sources.AddRange(videoInputSources.Where(s => s.EndsWith(string.Format(":{0}", boardId))));
                }
                else
                {
                    sources.AddRange(videoInputSources);
                }
            }

            // Included recordings act as a second filter. A source survives only if some
            // recording's base token begins with the source name.
            if (ss.Scope != null && ss.Scope.IncludedRecordings != null && ss.Scope.IncludedRecordings.Length > 0)
            {
                // The loop walks backwards so that RemoveAt does not shift entries that have not
                // been checked yet.
                for (int i = sources.Count - 1; i >= 0; i--)
                {
                    string videoInputSource = sources[i];
                    /// flag to see if we should remove it
                    bool isIncluded = false;
                    foreach (string includedRecordingToken in ss.Scope.IncludedRecordings)
                    {
                        /// check if included recording token is 
                        /// containing the source part in videoinput_x
                        string baseRecordingToken = ExtractBaseRecordingToken(includedRecordingToken);
                        // This is a prefix test on the base token returned by
                        // ExtractBaseRecordingToken. A base token of "videoinput_1:x" keeps source
                        // "videoinput_1".
                        if (baseRecordingToken.StartsWith(videoInputSource))
                        {
                            isIncluded = true;
                            break;
                        }
                    }

                    if (!isIncluded)
                    {
                        /// remove all sources that are not used (filtered)
                        sources.RemoveAt(i);
                    }
                }
            }

            return sources;
        }

        /// <summary>
        /// Builds the events for one recording time range. A track-state and recording-state pair
        /// is built for the range start when start state is asked for and the range touches the
        /// window. A second pair is built for the range end when the end falls inside the window.
        /// There can be up to four results, in the order start track, start recording, end track,
        /// end recording.
        /// </summary>
        private IEnumerable<FindEventResult> GetRecordingEvent(SearchEventSession ss, EventVideoTimeRange etr, Dictionary<string, TrackConfiguration> trackList, DateTime startpoint, DateTime endpoint)
        {
            // The capacity of four matches the largest number of results one range can give.
            List<FindEventResult> result = new List<FindEventResult>(4);
            string videoTrackToken = null;

            /// we need the video track
            foreach (KeyValuePair<string, TrackConfiguration> trackItem in trackList)
            {
                if (trackItem.Value.TrackType == OnVif.Common.TrackType.Video)
                {
                    videoTrackToken = trackItem.Key;
                    break;
                }
            }

            // Event times are cut down to whole seconds while keeping their Kind. For example,
            // 10:00:05.730 becomes 10:00:05. This matches the window bounds, which the caller
            // truncates the same way.
            DateTime trimmedStartEventTime = new DateTime(etr.StartEventResult.Time.Ticks - (etr.StartEventResult.Time.Ticks % TimeSpan.TicksPerSecond), etr.StartEventResult.Time.Kind);
            DateTime trimmedEndEventTime = new DateTime(etr.EndEventResult.Time.Ticks - (etr.EndEventResult.Time.Ticks % TimeSpan.TicksPerSecond), etr.EndEventResult.Time.Kind);

            bool shouldReportStartLogicalState = false;
            // Start state is reported when the range starts inside the window, or when the window
            // starts inside the range. For example, a range of 10:00–10:30 with a window of
            // 10:10–11:00 takes the second branch.
            if (ss.IncludeStartState)
            {
                if (trimmedStartEventTime >= startpoint
                     && trimmedStartEventTime <= endpoint)
                {
                    shouldReportStartLogicalState = true;
                }
                else if (startpoint >= trimmedStartEventTime
                         && startpoint <= trimmedEndEventTime
                         && trimmedStartEventTime <= endpoint)
                {
                 /// There is overlap. Report logical state at start of search range.
                 shouldReportStartLogicalState = true;
                }
            }

            // The builder comes from a pool and goes back when the using block ends. It is reused
            // for every message here, which is why it is reset before each message after the
            // first.
            using (var builder = OnvifEventMessageBuilder.OnvifEventMessageBuilderPool.Checkout())
            {
                FindEventResult startEventEventResultTrack = null, startEventEventResultRecording = null;
                if (shouldReportStartLogicalState)
                {
                    // The result keeps the untruncated event time. Only the window comparisons use
                    // the trimmed value.
                    startEventEventResultTrack = new FindEventResult()
                    {
                        RecordingToken = etr.RecordingToken,
                        TrackToken = videoTrackToken,
                        StartStateEvent = true,
                        Time = etr.StartEventResult.Time,
                        Event = new NotificationMessageHolderType()
                    };

                    builder.SetTimestamp(startEventEventResultTrack.Time);
                    builder.SetPropertyOperation(PropertyOperation.Changed.ToString());
                    builder.AddSourceItem("RecordingToken", etr.RecordingToken);
                    builder.AddSourceItem("Track", videoTrackToken);
                    // The boolean is lowered to "true" or "false" for the XML data item.
                    builder.AddDataItem("IsDataPresent", true.ToString().ToLower());
                    builder.SetTopic("tns1:RecordingHistory/Track/State");

                    // Copies the builder's message and topic into the result's Event.
                    GenerateRecordingHistoryNotificationMessage(startEventEventResultTrack.Event, builder, "tns1:RecordingHistory/Track/State");

                    startEventEventResultRecording = new FindEventResult()
                    {
                        RecordingToken = etr.RecordingToken,
                        TrackToken = videoTrackToken,
                        StartStateEvent = true,
                        Time = etr.StartEventResult.Time,
                        Event = new NotificationMessageHolderType()
                    };

                    // Reset clears the track message's source and data items so they do not leak
                    // into the recording message.
                    builder.Reset();
                    builder.SetTimestamp(startEventEventResultRecording.Time);
                    builder.SetPropertyOperation(PropertyOperation.Changed.ToString());
                    builder.AddSourceItem("RecordingToken", etr.RecordingToken);
                    builder.AddDataItem("IsRecording", true.ToString().ToLower());
                    builder.SetTopic("tns1:RecordingHistory/Recording/State");

                    GenerateRecordingHistoryNotificationMessage(startEventEventResultRecording.Event, builder, "tns1:RecordingHistory/Recording/State");
                }

                FindEventResult endEventEventResultTrack = null, endEventEventResultRecording = null;
                // End events are reported only when the trimmed range end lies inside the window.
                // A range running past the window end gives no end pair on this call.
                if (trimmedEndEventTime >= startpoint && trimmedEndEventTime <= endpoint)
                {
                    endEventEventResultTrack = new FindEventResult()
                    {
                        RecordingToken = etr.RecordingToken,
                        TrackToken = videoTrackToken,
                        StartStateEvent = false,
                        Time = etr.EndEventResult.Time,
                        Event = new NotificationMessageHolderType()
                    };

                    // The builder may still hold the start-state recording message, so it is
                    // cleared first.
                    builder.Reset();
                    builder.SetTimestamp(endEventEventResultTrack.Time);
                    builder.SetPropertyOperation(PropertyOperation.Changed.ToString());
                    builder.AddSourceItem("RecordingToken", etr.RecordingToken);
                    builder.AddSourceItem("Track", videoTrackToken);
                    builder.AddDataItem("IsDataPresent", false.ToString().ToLower());
                    builder.SetTopic("tns1:RecordingHistory/Track/State");

                    GenerateRecordingHistoryNotificationMessage(endEventEventResultTrack.Event, builder, "tns1:RecordingHistory/Track/State");

                    endEventEventResultRecording = new FindEventResult()
                    {
                        RecordingToken = etr.RecordingToken,
                        TrackToken = videoTrackToken,
                        StartStateEvent = false,
                        Time = etr.EndEventResult.Time,
                        Event = new NotificationMessageHolderType()
                    };

                    builder.Reset();
                    builder.SetTimestamp(endEventEventResultRecording.Time);
                    builder.SetPropertyOperation(PropertyOperation.Changed.ToString());
                    builder.AddSourceItem("RecordingToken", etr.RecordingToken);
                    builder.AddDataItem("IsRecording", false.ToString().ToLower());
                    builder.SetTopic("tns1:RecordingHistory/Recording/State");

                    GenerateRecordingHistoryNotificationMessage(endEventEventResultRecording.Event, builder, "tns1:RecordingHistory/Recording/State");
                }

                // Results are added in a fixed order: start track, start recording, end track, end
                // recording.
                if (startEventEventResultTrack != null)
                {
                    result.Add(startEventEventResultTrack);
                }

                if (startEventEventResultRecording != null)
                {
                    result.Add(startEventEventResultRecording);
                }

                if (endEventEventResultTrack != null)
                {
                    result.Add(endEventEventResultTrack);
                }

                if (endEventEventResultRecording != null)
                {
                    result.Add(endEventEventResultRecording);
                }
            }

            return result;
        }

        /// <summary>
        /// Walks the cached time ranges of one recording and returns one group of results for each
        /// range that produced any. The whole list is built before it returns, so ss.More has been
        /// updated by the time the caller reads it.
        /// </summary>
        private List<IEnumerable<FindEventResult>> GetNextRecordingEvents(SearchEventSession ss, string searchToken, string srcRecToken, int maxResult)
        {
            /// flatten sources
            List<string> sources = new List<string>();
            ss.Scope?.IncludedSources?.ToList().ForEach(x => sources.Add(x.Token));

            List<IEnumerable<FindEventResult>> resultList = new List<IEnumerable<FindEventResult>>();

            // The track configuration is refreshed before the lookup. A recording token that has
            // no tracks raises an InvalidToken SOAP fault.
            UpdateTrackConfiguration(srcRecToken);

            if (!m_RecordingTracks.TryGetValue(srcRecToken, out Dictionary<string, TrackConfiguration> trackList))
            {
                throw new SoapException("GetNextRecordingEvents", SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.InvalidToken, SoapFaultDetail.InvalidToken);
            }

            // m_LockEVTR guards m_EventVideoTimeRanges, which GetNextEvent also fills under the
            // same lock.
            lock (m_LockEVTR)
            {
                // A recording with no cached ranges gets an empty list stored for it. The walk
                // then finds nothing and clears More.
                if (!m_EventVideoTimeRanges.TryGetValue(srcRecToken, out List<VideoClipRangeBuilder.EventVideoTimeRange> evtrList))
                {
                    evtrList = new List<VideoClipRangeBuilder.EventVideoTimeRange>();
                    m_EventVideoTimeRanges[srcRecToken] = evtrList;
                }

                // The window bounds are truncated to whole seconds, the same way as the event
                // times they are compared with.
                DateTime startpoint = new DateTime(ss.StartPoint.Ticks - (ss.StartPoint.Ticks % TimeSpan.TicksPerSecond), ss.StartPoint.Kind);
                DateTime endpoint = new DateTime(ss.EndPoint.Ticks - (ss.EndPoint.Ticks % TimeSpan.TicksPerSecond), ss.EndPoint.Kind);

                if (ss.LastSearchEntry.ContainsKey(searchToken))
                {
                    // StartPoint is exclusive: the search resumes at the second after the last result.
                    var adjustedLastSearchedTime = ss.LastSearchEntry[searchToken];
                    // For example, a last result at 10:00:05.4 makes the search resume at
                    // 10:00:06.
                    startpoint = new DateTime(adjustedLastSearchedTime.Ticks - (adjustedLastSearchedTime.Ticks % TimeSpan.TicksPerSecond), adjustedLastSearchedTime.Kind).AddSeconds(1);
                }

                int index, resultCount;
                // The walk keeps going while the count is at or below maxResult, so the last range
                // taken can push the count past it. With maxResult 2, one range of four results
                // stops the walk at 4.
                for (index = 0, resultCount = 0; (index < evtrList.Count) && (resultCount <= maxResult); ++index)
                {
                    var etr = evtrList[index];
                    DateTime trimmedStartEventTime = new DateTime(etr.StartEventResult.Time.Ticks - (etr.StartEventResult.Time.Ticks % TimeSpan.TicksPerSecond), etr.StartEventResult.Time.Kind);
                    DateTime trimmedEndEventTime = new DateTime(etr.EndEventResult.Time.Ticks - (etr.EndEventResult.Time.Ticks % TimeSpan.TicksPerSecond), etr.EndEventResult.Time.Kind);

                    // Ranges lying wholly before or after the window are skipped without building
                    // anything.
                    if (startpoint > trimmedEndEventTime || endpoint < trimmedStartEventTime)
                        continue;

                    IEnumerable<FindEventResult> rangeResults = GetRecordingEvent(ss, Ion.Services.Web.OnVif.Helper.ConversionHelper.ConvertEventVideoTimeRange(etr), trackList, startpoint, endpoint);

                    // A range can give no results. For example, it may start before the window
                    // with start state off and end after the window.
                    if (rangeResults.Any())
                    {
                        resultCount += rangeResults.Count();
                        resultList.Add(rangeResults);
                    }
                }

                // More is cleared only when every range was visited. Stopping early on the count
                // leaves More as it was.
                if (index >= evtrList.Count)
                {
                    ss.More = false; // no more
                }
            }

            return resultList;
        }

        /// <summary>
        /// Yields one GeoLocation event for each stored GPS entry with status "Online" between the
        /// window bounds. As an iterator, its body runs only as the caller calls MoveNext. More is
        /// cleared only after the last entry has been yielded.
        /// </summary>
        private IEnumerable<FindEventResult> GetNextGpsEvents(SearchEventSession ss, String token)
        {
            var gpsrecorder = (IMetadataRecorderService)ServiceManager.GetInstance().GetService("MetadataRecorderService");
            if (gpsrecorder != null)
            {
                var beginPoint = ss.StartPoint;
                var endPoint = ss.EndPoint;

                // The resume point is one tick after the last returned time, because both query
                // bounds are inclusive.
                if (ss.LastSearchEntry.ContainsKey(token))
                {
                    // The query's bounds are inclusive: resume after the last result returned.
                    beginPoint = ss.LastSearchEntry[token].AddTicks(1);
                }

                var predicate = "@status = \"Online\"";
                var results = gpsrecorder.XElementQuery(MetadataProvider.Gps, beginPoint, endPoint, predicate);
                foreach (var result in results)
                {
                    FindEventResult finresult = null;
                    using (var builder = OnvifEventMessageBuilder.OnvifEventMessageBuilderPool.Checkout())
                    {
                        // The "ticks" attribute is read as UTC ticks for the event time. The same
                        // string is also used as the event's source token.
                        var strTicks = result.Attribute("ticks").Value;
                        var atTime = new DateTime(Convert.ToInt64(strTicks), DateTimeKind.Utc);
                        // The location element is written as text from the "lat" and "long"
                        // attributes of the entry.
                        var geolocation = "<tt:GeoLocation lat='" + result.Attribute("lat").Value + "' lon='" + result.Attribute("long").Value + "'/>";
                        builder.AddSourceItem("Token", strTicks);
                        builder.AddDataItem(OnvifItemType.SimpleItem, "CurrentLocation", geolocation);
                        builder.SetTopic("tns1:Monitoring/GeoLocation");
                        builder.SetTimestamp(atTime);
                        builder.SetPropertyOperation(PropertyOperation.Changed.ToString());

                        finresult = new FindEventResult()
                        {
                            RecordingToken = string.Empty,
                            TrackToken = string.Empty,
                            StartStateEvent = false,
                            Time = atTime,
                            Event = new NotificationMessageHolderType()
                        };

                        GenerateRecordingHistoryNotificationMessage(finresult.Event, builder, "tns1:Monitoring/GeoLocation");
                    }

                    yield return finresult;
                }

                ss.More = false;
            }
        }

        /// <summary>
        /// Yields one snapshot event for each index entry of this source between the window bounds.
        /// The entry's full path is turned into a path relative to its archive base, with forward
        /// slashes. Entries outside every base path give no event.
        /// </summary>
        private IEnumerable<FindEventResult> GetNextSnapshotEvents(SearchEventSession ss, String source, String searchToken, String recToken)
        {
            ISnapshotIndex index = SnapshotIndex.GetInstance();
            if (index != null)
            {
                List<String> archivePaths = index.ArchiveBasePathList;
                var beginPoint = ss.StartPoint;
                var endPoint = ss.EndPoint;

                if (ss.LastSearchEntry.ContainsKey(searchToken))
                {
                    // The query's bounds are inclusive: resume after the last result returned.
                    beginPoint = ss.LastSearchEntry[searchToken].AddTicks(1);
                }

                var searchResults = index.QueryForEntries("*", source, beginPoint, endPoint, true);

                foreach (var result in searchResults)
                {
                    var correctedPath = String.Empty;
                    foreach(string path in archivePaths)
                    {
                        if (result.FullPath.StartsWith(path))
                        {
                            // Replace removes every match of the base path, not only the leading
                            // one. For example, "D:\archive\" on "D:\archive\cam1\a.jpg" gives
                            // "cam1/a.jpg".
                            correctedPath = result.FullPath.Replace(path, "");
                            correctedPath = correctedPath.Replace("\\", "/");
                            break;
                        }
                    }

                    // An empty corrected path means no archive base matched, so the entry is
                    // skipped.
                    if(!String.IsNullOrEmpty(correctedPath))
                    {
                        FindEventResult finresult = null;
                        using (var builder = OnvifEventMessageBuilder.OnvifEventMessageBuilderPool.Checkout())
                        {
                            var atTime = result.Start;
                            builder.AddSourceItem("RecordingToken", recToken);
                            builder.AddDataItem(OnvifItemType.DataItem, "Shapshot", correctedPath);
                            builder.SetTopic("tns1:Monitoring/Snapshot");
                            builder.SetTimestamp(atTime);

                            finresult = new FindEventResult()
                            {
                                RecordingToken = recToken,
                                TrackToken = string.Empty,
                                StartStateEvent = false,
                                Time = atTime,
                                Event = new NotificationMessageHolderType()
                            };

                            GenerateRecordingHistoryNotificationMessage(finresult.Event, builder, "tns1:Monitoring/Snapshot");
                        }

                        yield return finresult;
                    }
                }

                ss.More = false;
            }
        }

        /// <summary>
        /// Fills result with the next page of events for a search token and returns the session's
        /// new state. Unknown tokens give SearchState.Unknown.
        /// </summary>
        public SearchState GetNextEvent(string token, int maxResult, List<FindEventResult> result)
        {
            // The lowered system serial number forms recording tokens such as "videoinput_1:" plus
            // the serial.
            string deviceId = Convert.ToString(ServiceManager.GetInstance().GetPropertyDescription("system.serialnum").Value).ToLower();

            SearchEventSession ss = null;
            SearchSession ssTemp = null;
            SearchState state = SearchState.Unknown;
            // The state the session had before this call is saved, because only a queued session
            // builds its time ranges.
            lock (s_Lock)
            {
                if (!m_SearchSessions.TryGetValue(token, out ssTemp)) // existing search token
                {
                    return SearchState.Unknown;
                }

                ss = ssTemp as SearchEventSession;

                /// Store the state for further uses
                state = ss.State;

                /// Mark as searching
                ss.State = SearchState.Searching;
            }

            List<string> sources = GetSearchEventSources(ss);

            // Time ranges are built only on the first call of a session, while it is still Queued
            // as FindEvents made it. Later calls reuse the cached ranges under the same lock.
            if (state == SearchState.Queued)
            {
                lock (m_LockEVTR)
                {
                    if (sources.Count == 0)
                    {
                        // With no sources resolved, ranges are built for every source of the
                        // device.
                        VideoClipRangeBuilder.BuildEventVideoTimeRange(ssTemp.DeviceId, m_EventVideoTimeRanges);
                    }
                    else
                    {
                        sources.ForEach((source) => VideoClipRangeBuilder.BuildEventVideoTimeRange(ssTemp.DeviceId, m_EventVideoTimeRanges, desiredSource: source));
                    }
                }
            }

            // The page size is capped by the session's MaxMatches.
            maxResult = Math.Min(ss.MaxMatches, maxResult);

            List<String> itemTopics = new List<String>();
            List<NextEventSearch> enumeratorList = new List<NextEventSearch>();
            // Each filter element's inner text is taken as one topic name to match.
            if (ss.Filter != null && ss.Filter.Any != null)
            {
                foreach (XmlElement filter in ss.Filter.Any)
                {
                    itemTopics.Add(filter.InnerText);
                }
            }

            /// Get recording search filter
            string scopeFilter = ss.Scope?.RecordingInformationFilter ?? String.Empty;
            // Pulls the TrackType value out of the recording information filter. For example,
            // "TrackType = 'Video'" gives "Video". If nothing matches, the group's value is an
            // empty string.
            string pattern = "TrackType\\s*=\\s*(\"|')(?<TrackType>\\w+)(\"|')";
            string trackTypeFilter = Regex.Match(scopeFilter, pattern).Groups["TrackType"].Value;
            m_Logger.Log(TraceModule.Services, TraceLevel.Verbose, $"scopeFilter : {scopeFilter}, trackTypeFilter : {trackTypeFilter}");

            // Recording state is searched when no topic filter is given or the recording-state
            // topic is named, and the track type is unset or video. GPS and snapshot events are
            // searched only when asked for. For example, no topics with TrackType 'gps' searches
            // GPS only.
            bool searchForRecordingState = (itemTopics.Count == 0 || itemTopics.Contains("tns1:RecordingHistory/Recording/State")) &&
                                           (String.IsNullOrEmpty(trackTypeFilter) || String.Equals(trackTypeFilter, "video", StringComparison.OrdinalIgnoreCase));
            bool searchForGps = (itemTopics.Contains("tns1:Monitoring/GeoLocation") || String.Equals(trackTypeFilter, "gps", StringComparison.OrdinalIgnoreCase));
            bool searchForSnapshot = (itemTopics.Contains("tns1:Monitoring/Snapshot") || String.Equals(trackTypeFilter, "image", StringComparison.OrdinalIgnoreCase));

            // Whether a source's range walk stopped before its last range: each walk clears More
            // when it reads all its ranges, so it is kept here for the source alone.
            bool more = false;
            if (searchForRecordingState)
            {
                foreach (string sourceToken in sources)
                {
                    // Each source gets its own search token, so LastSearchEntry keeps a separate
                    // resume point for each source.
                    string recordingToken = String.Concat(sourceToken, ":", deviceId);
                    string searchTokenForSource = String.Concat(recordingToken, "Recording");
                    IEnumerator<IEnumerable<FindEventResult>> enumerator = GetNextRecordingEvents(ss, searchTokenForSource, recordingToken, maxResult).GetEnumerator();
                    // This reads the More value left by the walk just run. The flag is then set
                    // back to true so the next source's walk starts from true.
                    more |= ss.More;
                    ss.More = true;
                    // The first MoveNext loads Current for the merge loop. A false value means
                    // this source has nothing to give.
                    bool hasValue = enumerator.MoveNext();
                    enumeratorList.Add(new NextEventSearch() { Token = searchTokenForSource, Enumerator = enumerator, HasValue = hasValue });
                }
            }

            if (searchForGps)
            {
                // There is one GPS search for the whole session, keyed by the session token plus
                // "Gps".
                var searchTokenForGps = String.Concat(token, "Gps");
                // Each GPS result is wrapped as a one-item group, so every enumerator hands out
                // groups the same way. The GPS query itself runs at the first MoveNext.
                IEnumerator<IEnumerable<FindEventResult>> enumerator = GetNextGpsEvents(ss, searchTokenForGps)
                                                                                    .Select(s => new FindEventResult[] { s }).GetEnumerator();
                bool hasValue = enumerator.MoveNext();
                enumeratorList.Add(new NextEventSearch() { Token = searchTokenForGps, Enumerator = enumerator, HasValue = hasValue });
            }

            if (searchForSnapshot)
            {
                foreach (string sourceToken in sources)
                {
                    string recordingToken = String.Concat(sourceToken, ":", deviceId);
                    string searchTokenForSource = String.Concat(recordingToken, "Snapshot");
                    // Snapshot searches run per source, like recording searches, but each result
                    // becomes its own one-item group.
                    IEnumerator<IEnumerable<FindEventResult>> enumerator = GetNextSnapshotEvents(ss, sourceToken, searchTokenForSource, recordingToken)
                                                                                        .Select(s => new FindEventResult[] { s }).GetEnumerator();
                    bool hasValue = enumerator.MoveNext();
                    enumeratorList.Add(new NextEventSearch() { Token = searchTokenForSource, Enumerator = enumerator, HasValue = hasValue });
                }
            }

            lock (s_Lock)
            {
                // Merges all the enumerators by time. Each step takes the group whose first result
                // is earliest, appends the whole group, and advances that enumerator. For example,
                // a GPS group at 10:00:03 comes before a recording group at 10:00:05. The loop
                // runs while the count is at or below maxResult, so the last group can take it
                // past.
                while (result.Count <= maxResult && enumeratorList.Any(s => s.HasValue))
                {
                    var oldestEvent = enumeratorList
                                         .Where(s => s.HasValue)
                                         .OrderBy(s => s.Enumerator.Current.First().Time).First();
                    result.AddRange(oldestEvent.Enumerator.Current);
                    // The time of the last appended result becomes this token's resume point for
                    // the next call.
                    ss.LastSearchEntry[oldestEvent.Token] = result[result.Count - 1].Time;
                    oldestEvent.HasValue = oldestEvent.Enumerator.MoveNext();
                }

                /// more to check? A source's walk not done or a group left unread keeps the search on
                ss.More = more || enumeratorList.Any(s => s.HasValue);
                // With nothing left to read, the session is completed and its last search time is
                // set to the window end.
                if (!ss.More)
                {
                    ss.State = SearchState.Completed;

                    // Give back filter range for next search.
                    // StartPoint is exclusive.
                    ss.LastSearchDateTime = ss.EndPoint;
                }
                /// Do we have any result?
                else if (result.Any())
                {
                    /// Only if we have results we mark the last search time and we set it relative to UTC NOW
                    ss.LastSearchDateTime = DateTime.UtcNow;
                }
            }

            // Searching is returned while More is set. Completed is returned once every source is
            // used up.
            return ss.State;
        }

        /// <summary>
        /// Fills a notification holder from the builder. The body is the schema Message element
        /// found inside the first notification Message of the builder's XML. The topic is the given
        /// string under the ConcreteSet dialect. First throws if the builder's XML has no
        /// notification Message.
        /// </summary>
        private void GenerateRecordingHistoryNotificationMessage(NotificationMessageHolderType messageHolder, OnvifEventMessageBuilder builder, string topic)
        {
            var bodyXelement = XElement.Parse(builder.ToString());
            // Only the inner schema Message element is kept as the event body, from the notification
            // message within the stream's event. The topic is set separately below.
            messageHolder.Message = bodyXelement.Descendants(XName.Get("Message", "http://docs.oasis-open.org/wsn/b-2")).First()
                                                .Element(XName.Get("Message", "http://www.onvif.org/ver10/schema"))
                                                .ToXmlElement();

            var xmlDocument = new XmlDocument() { XmlResolver = null };

            // The topic string becomes the single text node of the topic expression.
            var XmlNodeElement = xmlDocument.CreateNode(XmlNodeType.Text, "Topic", "http://docs.oasis-open.org/wsn/b-2");
            XmlNodeElement.InnerText = topic;
            List<XmlNode> Any = new List<XmlNode>() { XmlNodeElement };
            messageHolder.Topic = new TopicExpressionType()
            {
                Dialect = "http://www.onvif.org/ver10/tev/topicExpression/ConcreteSet",
                Any = Any.ToArray()
            };
        }

        /// <summary>
        /// Looks up a metadata search session and marks it Completed without adding any results.
        /// Unknown tokens give SearchState.Unknown.
        /// </summary>
        public SearchState GetNextMetadata(string token, int maxResult, List<FindMetadataResult> result)
        {
            SearchMetadataSession ss = null;

            /// Global lock for now
            lock (s_Lock)
            {
                if (!m_SearchSessions.TryGetValue(token, out SearchSession ssTemp)) // existing search token
                {
                    return SearchState.Unknown;
                }

                ss = ssTemp as SearchMetadataSession;

                ss.State = SearchState.Completed;
            }

            return ss.State;
        }
    }
}
