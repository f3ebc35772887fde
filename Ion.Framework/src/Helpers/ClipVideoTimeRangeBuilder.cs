/*
 * Groups archived video entries into clip ranges of contiguous, same-format video for each video
 * input, and reports the overall time span of the archive. BuildClipVideoTimeRange queries the
 * archive index for each input within an optional window. It seeds a range with an entry whose
 * stream info is present and whose start, rounded down to the second, lies in the window. It then
 * appends the following entries until there is a gap of more than two seconds or a change of
 * stream instance, resolution, wearer, framerate or bitrate. Finished ranges are appended to the
 * list the caller passes in. GetArchiveTimeRange pools the oldest and newest entries from every
 * archive index search instance into one start and end.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Ion.Framework.VideoArchive;
using Ion.Framework.Logging;
using Ion.Framework.Core;
using Ion.Framework.AsfFileParser;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Build clip with stream info
    /// </summary>
    class ClipVideoTimeRangeBuilder : IClipVideoTimeRangeBuilder
    {
        /// <summary>
        /// Read once when the builder is created and lowercased; it keys every archive query below,
        /// with an empty string passed in its place if it is null.
        /// </summary>
        private readonly string m_SerialNumber = Convert.ToString(ServiceManager.GetInstance().GetPropertyDescriptionValue("system.serialnum", false, false)).ToLower();

        /// <summary>
        /// Build video time range
        /// </summary>
        /// <param name="clipVideoTimeRanges">clip video range list</param>
        /// <param name="inputStartPoint">start of range</param>
        /// <param name="inputEndPoint">end of range</param>
        /// <param name="desiredSource">Source of the clip</param>
        public void BuildClipVideoTimeRange(IList<VideoClipRangeBuilder.ClipRange> clipVideoTimeRanges, DateTime? inputStartPoint = null, DateTime? inputEndPoint = null, string desiredSource = null)
        {
            var vai = VideoArchiveIndex.GetInstance() as IVideoArchiveIndexSearch;
            var logger = IonLogger.GetInstance();

            try
            {
                // An explicit source limits the work to that one input; otherwise every property
                // instance name returned for the videoinput_ prefix is processed in turn.
                List<string> vinputs;
                if (desiredSource != null)
                {
                    vinputs = new List<string> { desiredSource };
                }
                else
                {
                    vinputs = ServiceManager.GetInstance().GetPropertyInstanceNames("videoinput_", true, true);
                }
                // All sources append to the same caller list, in source order. The try surrounds
                // the whole ForEach, so an exception for one source ends the loop: later sources
                // are skipped and ranges already added stay in the list.
                vinputs.ForEach(source =>
                {
                    // A missing bound means unbounded: MinValue and MaxValue let the window checks
                    // below pass for any date.
                    DateTime startPoint = DateTime.MinValue;
                    DateTime endPoint = DateTime.MaxValue;

                    if (inputStartPoint.HasValue)
                    {
                        startPoint = inputStartPoint.Value;
                    }

                    if (inputEndPoint.HasValue)
                    {
                        endPoint = inputEndPoint.Value;
                    }

                    logger.Log(TraceModule.VideoArchive, TraceLevel.Debug, string.Format("BuildEventVideoTimeRange for source: {0} - start: {1:MM-ddTHH:mm:ss.fff}, end: {2:MM-ddTHH:mm:ss.fff}...", source, startPoint, endPoint));

                    // The loop below compares each entry only with the one just before it, so
                    // ranges follow the order in which the index returns entries.
                    var entryList = vai.QueryForEntries(m_SerialNumber ?? "", source ?? "", startPoint, endPoint, false);

                    if (entryList.Count == 0)
                    {
                        logger.Log(TraceModule.VideoArchive, TraceLevel.Debug, "QueryForEntries for source: " + source + " returns no clips");
                        return;
                    }
                    else
                    {
                        logger.Log(TraceModule.VideoArchive, TraceLevel.Debug, string.Format("QueryForEntries for source: {0} returns {1} clips from: {2:MM-ddTHH:mm:ss.fff} - to: {3:MM-ddTHH:mm:ss.fff}", source, entryList.Count, entryList[0].Start, entryList[entryList.Count - 1].End));
                    }

                    // index and current move together. The inner merge loop advances index past
                    // every entry it absorbs, so the outer loop resumes at the entry that stopped
                    // the merge. An element that is not a VideoTimeRange makes current null, which
                    // ends this source.
                    var index = 0;
                    var current = entryList[index] as VideoTimeRange;
                    while (current != null && index < entryList.Count)
                    {
                        // start of the clip is rounded down to the nearest second
                        var originalStart = current.Start;
                        // Subtracting the sub-second ticks truncates to the earlier second and
                        // keeps Kind: 10:00:05.750 becomes 10:00:05.000. With startPoint at
                        // 10:00:05.500, that entry is rejected because its truncated start falls
                        // before the window.
                        var start = new DateTime(originalStart.Ticks - (originalStart.Ticks % TimeSpan.TicksPerSecond), originalStart.Kind);
                        logger.Log(TraceModule.VideoArchive, TraceLevel.Debug, string.Format("To evaluate - cstart: {0:MM-ddTHH:mm:ss.fff}", start));

                        VideoClipRangeBuilder.ClipRange clipRange = null;
                        // Add the clip when its rounded down start is included in the selected range
                        if (current != null && start >= startPoint && start <= endPoint && current.MediaInfo != null && current.MediaInfo.StreamInfo != null)
                        {
                            // The range keeps the unrounded start and takes its format fields from
                            // this first entry. Later entries join only when they match it on the
                            // split test below, so these fields describe the whole range.
                            clipRange = new VideoClipRangeBuilder.ClipRange();
                            clipRange.VideoSource = source;
                            clipRange.WearerId = current.WearerId;
                            clipRange.TimeRange.StartDate = current.Start;

                            clipRange.VideoInfo.VideoFramerate = (int)current.MediaInfo.StreamInfo.VideoFramerate;
                            clipRange.VideoInfo.VideoBitrate = (int)current.MediaInfo.StreamInfo.VideoBitrate;
                            clipRange.VideoInfo.VideoHeight = (int)current.MediaInfo.StreamInfo.VideoHeight;
                            clipRange.VideoInfo.VideoWidth = (int)current.MediaInfo.StreamInfo.VideoWidth;
                            // Only the stream type is consulted: AVC maps to encoding value 3 and
                            // every other type maps to value 2.
                            clipRange.VideoInfo.VideoCodec = (VideoClipRangeBuilder.VideoEncoding)(current.MediaInfo.StreamInfo.VideoStreamType == AsfVideoSpecificData.CodecType.AVC ? 3 : 2);
                            clipRange.VideoInfo.VideoProfileId = current.MediaInfo.StreamInfo.VideoProfileId;
                            // Audio fields are filled only when the entry carries an audio stream
                            // id above zero; otherwise AudioInfo keeps what a new ClipRange starts
                            // with.
                            if (current != null && current.MediaInfo?.StreamInfo?.AltetixAudioStreamId > 0)
                            {
                                clipRange.AudioInfo.AudioProfileId = VideoClipRangeBuilder.ProfileId_AudioCodec; 
                                // The cast binds before the division, so this is integer division
                                // of the sampling rate: 48000 gives 48 and 44100 gives 44.
                                clipRange.AudioInfo.AudioBitrate = (int)current.MediaInfo.StreamInfo.AudioSamplingRate / 1000;
                                // Only AAC maps to AAC; TWOS and any other codec id both map to
                                // G711.
                                switch (current.MediaInfo.StreamInfo.AudioCodecId)
                                {
                                    case AsfAudioSpecificData.CodecId.TWOS:
                                        clipRange.AudioInfo.AudioCodec = VideoClipRangeBuilder.AudioEncoding.G711;
                                        break;
                                    case AsfAudioSpecificData.CodecId.AAC:
                                        clipRange.AudioInfo.AudioCodec = VideoClipRangeBuilder.AudioEncoding.AAC;
                                        break;
                                    default:
                                        clipRange.AudioInfo.AudioCodec = VideoClipRangeBuilder.AudioEncoding.G711;
                                        break;
                                }
                            }
                            clipRange.Clips.Add(current);

                            logger.Log(TraceModule.VideoArchive, TraceLevel.Debug, String.Format("Start a range for source: {0} start: {1:MM-ddTHH:mm:ss.fff}", source, current.Start));
                        }
                        else
                        {
                            // A rejected entry produces no range. At the end of the list current
                            // stays on the rejected entry, and the while condition then stops
                            // because index equals the count.
                            logger.Log(TraceModule.VideoArchive, TraceLevel.Debug, "INVALID entry for source: " + source + " - clip " + current.File + " clips");
                            index++;
                            if (index < entryList.Count)
                                current = entryList[index] as VideoTimeRange;
                            continue;
                        }


                        // If no entry follows, the for loop does not run and next stays null, so
                        // storing this range ends the outer loop.
                        VideoTimeRange next = null;
                        index++;
                        for (; index < entryList.Count; index++)
                        {
                            next = entryList[index] as VideoTimeRange;
                            if (next == null)
                            {
                                break;
                            }

                            // The gap runs from the previous entry's end to the next entry's
                            // start. If the end is 10:00:05.000, a start at 10:00:07.500 (2.5 s)
                            // begins a new range, while a start at 10:00:06.900 (1.9 s) is merged.
                            // Overlaps give a negative gap and are merged.
                            if (next.Start.Subtract(current.End).TotalSeconds > 2)
                            {
                                // too big of a gap
                                break;
                            }

                            // If either entry lacks stream info, the format comparison is skipped
                            // and the entry is merged on the time test alone.
                            if (current?.MediaInfo?.StreamInfo != null && next?.MediaInfo?.StreamInfo != null)
                            {
                                var nextVideoInstance = StreamIdGenerator.GetVideoInstanceString(next.MediaInfo.StreamInfo.AltetixVideoStreamId);
                                var nextAudioInstance = StreamIdGenerator.GetAudioInstanceString(next.MediaInfo.StreamInfo.AltetixAudioStreamId);
                                // Height and width are joined in the same order on both sides, so
                                // any change in either dimension splits the range.
                                var nextVideoResolution = $"{next.MediaInfo.StreamInfo.VideoHeight}x{next.MediaInfo.StreamInfo.VideoWidth}";
                                var nextWearerId = next.WearerId;
                                var nextVideoFramerate = next.MediaInfo.StreamInfo.VideoFramerate;
                                var nextVideoBitrate = next.MediaInfo.StreamInfo.VideoBitrate;

                                var currentVideoInstance = StreamIdGenerator.GetVideoInstanceString(current.MediaInfo.StreamInfo.AltetixVideoStreamId);
                                var currentAudioInstance = StreamIdGenerator.GetAudioInstanceString(current.MediaInfo.StreamInfo.AltetixAudioStreamId);
                                var currentVideoResolution = $"{current.MediaInfo.StreamInfo.VideoHeight}x{current.MediaInfo.StreamInfo.VideoWidth}";
                                var currentWearerId = current.WearerId;
                                var currentVideoFramerate = current.MediaInfo.StreamInfo.VideoFramerate;
                                var currentVideoBitrate = current.MediaInfo.StreamInfo.VideoBitrate;

                                if (currentVideoInstance != nextVideoInstance || currentVideoResolution != nextVideoResolution || currentAudioInstance != nextAudioInstance || currentWearerId != nextWearerId || currentVideoFramerate != nextVideoFramerate || currentVideoBitrate != nextVideoBitrate)
                                {
                                    // Split the clip range when video stream id, resolution, audio stream id, wearer id, framerate or bitrate changes
                                    break;
                                }
                            }

                            // The merged entry becomes current so that the next gap is measured
                            // from its end.
                            current = next;
                            clipRange.Clips.Add(current);
                        }

                        // find the end of the clip
                        // The end of the clip is rounded down to the nearest second
                        var originalEnd = current.End;
                        // The end is truncated like the start. EndDate is taken from the last
                        // merged entry's VideoEnd, not its End, and only when the truncated end
                        // reaches startPoint.
                        var end = new DateTime(originalEnd.Ticks - (originalEnd.Ticks % TimeSpan.TicksPerSecond), originalEnd.Kind);
                        // Set the end when the clip overlaps the selected range
                        if (current != null && end >= startPoint && start <= endPoint)
                        {
                            logger.Log(TraceModule.VideoArchive, TraceLevel.Debug, string.Format("Find the end of a range for source: {0} end: {1:MM-ddTHH:mm:ss.fff}", source, current.VideoEnd));
                            clipRange.TimeRange.EndDate = current.VideoEnd;
                        }
                        // If the merge broke, the breaking entry seeds the next pass and index
                        // already points at it. If the list ran out, next is the last merged entry
                        // and index equals the count, so the loop ends.
                        current = next;


                        clipVideoTimeRanges.Add(clipRange);
                    }

                    // The count and listing cover the caller's whole list, including ranges from
                    // earlier sources or ranges that were already in it, not only this source's.
                    logger.Log(TraceModule.VideoArchive, TraceLevel.Debug, string.Format("Building ClipRange done - Source: {0} - Clip ranges: {1}", desiredSource, clipVideoTimeRanges.Count));
                    foreach (var range in clipVideoTimeRanges)
                    {
                        logger.Log(TraceModule.VideoArchive, TraceLevel.Debug, string.Format("     ClipRange - Source: {0} - start: {1:MM-ddTHH:mm:ss.fff} - end: {2:MM-ddTHH:mm:ss.fff}", range.VideoSource, range.TimeRange.StartDate, range.TimeRange.EndDate));
                        logger.Log(TraceModule.VideoArchive, TraceLevel.Debug, string.Format("                 WearerId: {0} - Video: {1}x{2} - #Files: {3}", range.WearerId, range.VideoInfo.VideoWidth, range.VideoInfo.VideoHeight, range.Clips.Count));
                    }
                    logger.Log(TraceModule.VideoArchive, TraceLevel.Debug, "...BuildEventVideoTimeRange completed");
                });
            }
            catch(Exception ex)
            {
                logger.Log(TraceModule.VideoArchive, ex);
            }
        }

        /// <summary>
        /// Get archieve time range
        /// </summary>
        /// <param name="desiredSource">Source of the clip</param>
        /// <returns></returns>
        public VideoClipRangeBuilder.TimeRange GetArchiveTimeRange(string desiredSource)
        {
            // Stays null unless at least one oldest entry and one newest entry were found across
            // all instances.
            VideoClipRangeBuilder.TimeRange archiveSummary = null;

            var vais = VideoArchiveIndex.GetArchiveIndexSearchInstance();
            var oldestVideos = new List<IArchiveEntry>();
            var newestVideos = new List<VideoTimeRange>();
            // Each search instance contributes its own oldest and newest entries for the source;
            // results are pooled before the extremes are picked.
            vais.ForEach(x =>
            {
                oldestVideos.AddRange(x.QueryForOldestEntries(null, desiredSource, true, false, false));
                newestVideos.AddRange(x.QueryNewestVideoTimeRangeForInput(null, desiredSource, false));
            });

            if (oldestVideos.Count > 0 && newestVideos.Count > 0)
            {
                archiveSummary = new VideoClipRangeBuilder.TimeRange { StartDate = oldestVideos.FirstOrDefault().Start, EndDate = newestVideos.FirstOrDefault().End };

                // Get the real archive start
                if (oldestVideos.Count > 1)
                {
                    // The Where predicate reads StartDate on each step, so it keeps moving to
                    // strictly earlier starts. With a seed of 08:00 and pooled starts of 08:00 and
                    // 07:30, StartDate ends at 07:30, the minimum.
                    foreach (var entry in oldestVideos.Cast<IArchiveEntry>().Where(entry => entry.Start < archiveSummary.StartDate))
                    {
                        archiveSummary.StartDate = entry.Start;
                    }
                }

                // Get the real archive end
                if (newestVideos.Count > 1)
                {
                    // The end is found the same way, keeping the latest End among the pooled
                    // newest entries.
                    foreach (var entry in newestVideos.Cast<IArchiveEntry>().Where(entry => entry.End > archiveSummary.EndDate))
                    {
                        archiveSummary.EndDate = entry.End;
                    }
                }
            }
            return archiveSummary;
        }
    }
}
