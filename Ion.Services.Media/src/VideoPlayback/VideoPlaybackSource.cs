/*
 * Drives native playback of archived recordings for one video input. The constructor creates an
 * unmanaged playback source. SetPlaybackParameters then loads the archive entries for the
 * requested range into a time line, passes range and rate settings to native code and starts a
 * buffering thread, and Play, Pause, Stop and Close forward to the native handle. The buffering
 * thread hands one file at a time to native code and moves backward, forward or stops as native
 * code answers. m_VideoTimeLineLock guards the time line and the thread bookkeeping shared between
 * callers and that thread. CurrentInput must be set before the query and parameter methods run,
 * since they dereference it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

using Ion.Framework.AsfFileParser;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.VideoArchive;
using Ion.Services.Media.Common;
using Ion.Services.Media.Playback;
using Ion.Framework;

namespace Ion.Services.Media.VideoPlayback
{
    internal class VideoPlaybackSource : IVideoPlaybackSource, IDisposable
    {
        #region members

        /// <summary>
        /// Makes Dispose idempotent, so the native instance is deleted at most once.
        /// </summary>
        private bool m_Disposed = false;
        private readonly uint m_VideoStreamId;
        private readonly uint m_AudioStreamId;

        /// <summary>
        /// Supplies the unit and input used for every archive index query, and the name shown by
        /// FullName and Uri.
        /// </summary>
        private IVideoPlaybackInput m_CurrentInput;

        // timeline
        private List<IArchiveEntry> m_VideoTimeLine;

        private readonly ILogger m_Logger = IonLogger.GetInstance();

        private VideoArchiveIndex m_videoIndex = VideoArchiveIndex.GetInstance();
        /// <summary>
        /// Native playback handle. Every method that touches native code first checks it against
        /// IntPtr.Zero and does nothing while it is zero.
        /// </summary>
        private IntPtr m_UnmanagedSource = IntPtr.Zero;
        /// <summary>
        /// Stays -1 while no buffering thread runs. The thread resets it to -1 on exit, so the next
        /// SetPlaybackParameters can start a new one, unless it starts one itself.
        /// </summary>
        private int m_VideoBufferingThreadId = -1;
        /// <summary>
        /// Set when SetPlaybackParameters finds a buffering thread running. The thread clears it
        /// each time it takes up the time line; ending with it set, it starts a new thread.
        /// </summary>
        private bool m_VideoBufferingPending;
        private readonly object m_VideoTimeLineLock = new object();
        /// <summary>
        /// m_VideoInfo and m_AudioInfo cache the last parsed stream data, keyed by the path they
        /// were read from, so repeated queries on the same oldest file skip parsing.
        /// </summary>
        private AsfStreamInfo m_VideoInfo;
        private AsfAudioSpecificData m_AudioInfo;
        private AsfFileParser m_Parser;
        private string m_VideoInfoPath = string.Empty;
        private string m_AudioInfoPath = string.Empty;

        #endregion

        public VideoPlaybackSource(uint videoStreamId, uint audioStreamId, string password)
        {
            m_VideoStreamId = videoStreamId;
            m_AudioStreamId = audioStreamId;
            // Each native call below takes this handle, so a failed creation leaves every method
            // returning false or doing nothing.
            m_UnmanagedSource = LibWrap.VideoPlaybackSourceCreateInstance(videoStreamId, audioStreamId);
            Password = password;
        }

        #region IDisposable Members

        ~VideoPlaybackSource()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Both the finalizer and Dispose reach here. The handle is released either way, since it
        /// is unmanaged and not tied to the disposing flag.
        /// </summary>
        public void Dispose(bool disposing)
        {
            if (!m_Disposed)
            {
                if (m_UnmanagedSource != IntPtr.Zero)
                {
                    LibWrap.PlaybackSourceDeleteInstance(m_UnmanagedSource);
                    m_UnmanagedSource = IntPtr.Zero;
                }

                m_Disposed = true;
            }
        }

        #endregion

        #region override Object

        public override string ToString()
        {
            return FullName;
        }

        #endregion

        #region IVideoPlaybackSource Members

        public string FullName
        {
            get
            {
                if (m_CurrentInput != null)
                {
                    // Joins the input with the lower-cased Local source type name; for example, an
                    // input "Cam2" gives "cam2.local".
                    return string.Format("{0}.{1}", m_CurrentInput.Input, VideoSourceTypeLegacy.Local.ToString()).ToLower();
                }

                return string.Empty;
            }
        }

        public string Password { get; private set; }

        public string Uri
        {
            get
            {
                if (m_CurrentInput != null)
                {
                    return m_CurrentInput.Uri;
                }

                return string.Empty;
            }
        }

        public uint VideoStreamManagerStreamId
        {
            get
            {
                return m_VideoStreamId;
            }
        }

        public uint AudioStreamManagerStreamId
        {
            get
            {
                return m_AudioStreamId;
            }
        }

        public IVideoPlaybackInput CurrentInput
        {
            get
            {
                return m_CurrentInput;
            }

            set
            {
                m_CurrentInput = value;
            }
        }

        public StreamingState StreamingState
        {
            get;
            set;
        }

        public bool IsSuspendResumeSupported
        {
            get
            {
                return false;
            }
        }

        public TimeSpan SuspendedDuration
        {
            get
            {
                return TimeSpan.Zero;
            }
        }

        /// <summary>
        /// The return value only says whether the archive has an oldest entry for the input. If
        /// parsing that file fails, the method still returns true with videoInfo null.
        /// </summary>
        public bool QueryVideoInfo(out AsfStreamInfo videoInfo)
        {
            bool result = true;

            videoInfo = null;

            List<IArchiveEntry> entries = m_videoIndex.QueryForOldestEntries("*", m_CurrentInput.Input, true, true, false);

            if (entries != null && entries.Count > 0)
            {
                IArchiveEntry entry = entries[0];

                if (entry.FullPath.Equals(m_VideoInfoPath))
                {
                    videoInfo = m_VideoInfo;
                }
                else
                {
                    // The cache is updated only when parsing succeeds, so a failing file is parsed
                    // again on the next call.
                    if (AsfHelper.GetVideoInfo(new FileInfo(entry.FullPath), out videoInfo, Password))
                    {
                        m_VideoInfo = videoInfo;
                        m_VideoInfoPath = entry.FullPath;
                    }
                }
            }
            else
            {
                result = false;
            }

            return result;
        }

        public bool QueryAudioInfo(out AsfAudioSpecificData audioInfo)
        {
            audioInfo = null;

            // This query differs from the one in QueryVideoInfo only in its last argument.
            IArchiveEntry entry = m_videoIndex.QueryForOldestEntries("*", m_CurrentInput.Input, true, true, true).FirstOrDefault();

            if (entry != null)
            {
                if (entry.FullPath.Equals(m_AudioInfoPath))
                {
                    audioInfo = m_AudioInfo;
                }
                else
                {
                    try
                    {
                        AsfFileParser parser = new AsfFileParser(entry.FullPath);
                        parser.ParseFile(true, false, true);
                        
                        // Takes the first stream whose type is audio from the header's stream
                        // property list. A file without one leaves the cache untouched and the
                        // method returns false.
                        AsfStreamPropertyObject audioStream = parser
                            .GetTopLevelObject<AsfHeaderObject>(TopLevelObjectType.Header)
                            .GetHeaderObjectList<AsfStreamPropertyObject>(HeaderObjectType.StreamProperty)
                            .Where(sp => (sp.StreamType == StreamType.Audio)).FirstOrDefault();
                        if (audioStream != null)
                        {
                            m_AudioInfo = (AsfAudioSpecificData)audioStream.StreamSpecificData;
                            audioInfo = m_AudioInfo;
                            m_AudioInfoPath = entry.FullPath;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Parse failures are only logged, so the caller sees false through the
                        // null audioInfo.
                        m_Logger.Log(TraceModule.VideoService, TraceLevel.Debug, "QueryAudioInfo exception : " + ex.Message);
                    }
                }
            }

            return audioInfo != null;
        }

        public bool SetPlaybackParameters(TimeSpan rangeStart, TimeSpan rangeEnd, double scale, double speed, bool rateControl, bool keyframesOnly, Double keyframesInterval, ref DateTime startTime)
        {
            if (m_UnmanagedSource == IntPtr.Zero)
            {
                return false;
            }

            // The time line is re-queried when none is loaded or an explicit range is given. A
            // call with both bounds zero reuses the loaded time line; on a first call it queries
            // the whole archive from DateTime.MinValue to DateTime.MaxValue.
            if (m_VideoTimeLine == null || rangeStart != TimeSpan.Zero || rangeEnd != TimeSpan.Zero)
            {
                DateTime start = DateTime.MinValue;
                DateTime end = DateTime.MaxValue;

                if (rangeStart != TimeSpan.Zero)
                {
                    // rangeStart and rangeEnd are absolute times expressed as offsets from
                    // DateTime.MinValue, so adding them back gives the UTC instant.
                    start = DateTime.SpecifyKind(DateTime.MinValue + rangeStart, DateTimeKind.Utc);

                }
                if (rangeEnd != TimeSpan.Zero)
                {
                    end = DateTime.SpecifyKind(DateTime.MinValue + rangeEnd, DateTimeKind.Utc);
                }

                List<IArchiveEntry> entries = m_videoIndex.QueryForEntries(m_CurrentInput.Unit, 
                    m_CurrentInput.Input, start, end, false);

                if (entries == null || entries.Count == 0)
                {
                    m_Logger.Log(TraceModule.VideoService, TraceLevel.Debug, "SetPlaybackParameters - Video time line not found for unit: {0}, input: {1}", m_CurrentInput.Unit, m_CurrentInput.Input);
                    // No native parameters are set and no thread is started when the range has no
                    // recordings.
                    return false;
                }

                lock (m_VideoTimeLineLock)
                {
                    m_VideoTimeLine = entries;
                }
            }

            // When neither rate is given, speed defaults to 1 with rate control and to 100 without
            // it, and scale defaults to 1. If only one of them is missing, the missing one becomes
            // 1.
            if (double.IsNaN(speed) && double.IsNaN(scale))
            {
                if (rateControl)
                {
                    speed = 1d;
                }
                else
                {

                    speed = 100d;
                }
                scale = 1d;
            }
            else
            {
                if (double.IsNaN(scale))
                {
                    scale = 1d;
                }
                if (double.IsNaN(speed))
                {
                    speed = 1d;
                }
            }

            int start32 = -1;
            int end32 = -1;

            // Native code takes these as hundredths. For example, scale 1.5 gives 150, speed 100
            // gives 10000, and a key frame interval of 0.5 gives 50; the interval is sent as 0
            // unless keyframesOnly is set.
            int scaleInt = (int)(scale * 100);
            int speedInt = (int)(speed * 100);
            int keyframesOnlyInt = keyframesOnly == true ? 1 : 0;
            int keyframesIntervalInt = keyframesOnly == true ? (int)(keyframesInterval * 100) : 0;


            // This is the span from DateTime.MinValue to the Unix epoch; subtracting it turns the
            // range offsets into Unix seconds.
            TimeSpan unixStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc) - DateTime.MinValue;

            if (rangeStart != TimeSpan.Zero)
            {
                // The start is rounded down and the end rounded up, so the whole-second range
                // still covers the request: 100.4 s becomes 100 for a start and 101 for an end. A
                // value of -1 leaves that bound open.
                start32 = (int)Math.Floor(rangeStart.TotalSeconds - unixStart.TotalSeconds);
            }

            if (rangeEnd != TimeSpan.Zero)
            {
                end32 = (int)Math.Ceiling(rangeEnd.TotalSeconds - unixStart.TotalSeconds);
            }

            m_Logger.Log(TraceModule.VideoService, TraceLevel.Debug, "SetPlaybackParameters - start: {0}, end: {1}, scale: {2}", start32, end32, scaleInt);

            LibWrap.PlaybackSourceSetParameters(m_UnmanagedSource, start32, end32, scaleInt, speedInt, keyframesOnlyInt, keyframesIntervalInt, 0, Password);

            // The reported start time is measured against the first file of the time line, using
            // the Unix start second computed above.
            startTime = GetStartTime(start32, m_VideoTimeLine[0]);

            // Only one buffering thread per source. A second call while one is running updates the
            // native parameters only, and the running thread picks up the new timeline, or starts
            // a new thread for it when it is ending.
            lock (m_VideoTimeLineLock)
            {
                if (m_VideoBufferingThreadId == -1)
                {
                    string threadName = string.Format("PbSrcBuffer_{0}", m_VideoStreamId);

                    // The returned id marks a running thread until the thread resets it to -1 on
                    // exit.
                    m_VideoBufferingThreadId = ThreadManager.GetInstance().CreateThread(threadName,
                        new ThreadStart(VideoBufferingThread),
                        true, null);
                }
                else
                {
                    m_VideoBufferingPending = true;
                    m_Logger.Log(TraceModule.VideoService, TraceLevel.Debug, "Try to use a VideoPlaybackSource that doesn't have been released. Please verify if a pause has been executed before");
                }
            }

            return true;
        }

        /// <summary>
        /// Converts a Unix start second into the presentation time of the key frame that playback
        /// will begin from, inside the given file. For example, if the file starts at second 1000
        /// and start is 1030, the offset into the file is 30 s. If the last index entry at or
        /// before 30 s points to a packet whose video key frame has presentation time 31000 ms, and
        /// the preroll is 3000 ms, the result is the file start plus 28 s.
        /// </summary>
        private DateTime GetStartTime(int start, IArchiveEntry entry)
        {
            DateTime unixStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            int fileStart;

            TimeSpan ts = entry.Start - unixStart;

            fileStart = (int)ts.TotalSeconds;


            // A start before the file begins, including -1 for an open start, returns the file's
            // own start unchanged.
            if (start < fileStart)
            {
                return entry.Start;
            }
            
            int filetime = start - fileStart;
            byte streamNumber = 0;
            uint dpID = 0;
            double offset = 0;
            double mediaStart = 0;

            try
            {
                string path = m_videoIndex.GetEntryFullPath(entry);
                m_Parser = new AsfFileParser(path);
                m_Parser.ParseFile(true, false, true);

                AsfSimpleIndexObject simpleIndexObject = m_Parser.GetTopLevelObject<AsfSimpleIndexObject>(TopLevelObjectType.SimpleIndex);

                AsfHeaderObject header = m_Parser.GetTopLevelObject<AsfHeaderObject>(TopLevelObjectType.Header);

                List<AsfStreamPropertyObject> streamPropertyObjects = header.GetHeaderObjectList<AsfStreamPropertyObject>(HeaderObjectType.StreamProperty);

                AsfFilePropertyObject file = header.GetHeaderObject<AsfFilePropertyObject>(HeaderObjectType.FileProperty);

                // The data object is read here but not used afterwards.
                AsfDataObject data = m_Parser.GetTopLevelObject<AsfDataObject>(TopLevelObjectType.Data);

                // The preroll is subtracted from presentation times below so that offsets count
                // from the file start.
                ts = file.Preroll;

                mediaStart = ts.TotalMilliseconds;

                // FirstOrDefault yields stream number 0 when the file declares no video stream,
                // and then no payload below matches.
                streamNumber = streamPropertyObjects.Where((sp) =>
                {
                    return sp.StreamType == StreamType.Video;
                })
                .Select((sp) =>
                {
                    return (byte)sp.StreamNumber;
                }).FirstOrDefault();

                // The last simple index entry whose seek time is at or before the offset gives the
                // packet to inspect. With no such entry, LastOrDefault gives packet 0.
                dpID = simpleIndexObject.IndexEntries.Where((ie) =>
                {
                    return ie.SeekTime.TotalSeconds <= filetime;
                }).Select((ie) =>
                {
                    return ie.PacketNumber;
                }).LastOrDefault();



                IDataPacket dp = m_Parser.ParsePacket((int)dpID);

                foreach (IDataPacketPayload itemp in dp.Payloads)
                {
                    if (itemp.StreamNumber == streamNumber)
                    {
                        // Only a payload that starts a key frame object counts, since playback can
                        // begin only at such a frame. If none is found in the packet, the offset
                        // stays 0.
                        if (itemp.OffsetInMediaObject == 0 && itemp.IsKey)
                        {
                            ts = itemp.PresentationTime;
                            offset = ts.TotalMilliseconds - mediaStart;
                            break;
                        }
                    }
                }

            }
            catch (Exception)
            {
                // On any parse failure the offset stays 0, and the file's start time is returned.
                m_Logger.Log(TraceModule.VideoService, TraceLevel.Debug, "GetStartTime - No asf start time");
            }
            
            return entry.Start.AddMilliseconds(offset);
        }

        /// <summary>
        /// Runs on the thread started by SetPlaybackParameters. It snapshots the time line under
        /// the lock, then repeatedly passes one file's path and Unix range to native code until
        /// native code answers NotPlaying or the index drops below 0.
        /// </summary>
        private void VideoBufferingThread()
        {
            List<IArchiveEntry> entries = null;
            DateTime unixStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            lock (m_VideoTimeLineLock)
            {
                entries = m_VideoTimeLine;
            }
 
            try
            {
                if (entries != null && entries.Count > 0)
                {
                    int i = 0;
                    VideoTimeRange entry = new VideoTimeRange();
                    int start = 0; 
                    int end = 0;

                    while (i >= 0)
                    {
                        lock (m_VideoTimeLineLock)
                        {
                            // Clearing the pending flag here means a parameter change made before
                            // this point is handled by this thread, not by a new one.
                            m_VideoBufferingPending = false;
                            //check if entries has been changed and will return to index 0
                            if (!Object.ReferenceEquals(entries, m_VideoTimeLine))
                            {
                                entries = m_VideoTimeLine;
                                // A new time line from SetPlaybackParameters restarts buffering
                                // from its first entry.
                                i = 0;
                            }
                        }

                        string path = string.Empty;

                        if (i < entries.Count)
                        {
                            entry = entries[i] as VideoTimeRange;

                            start = (int)(entry.Start - unixStart).TotalSeconds;
                            end = (int)(entry.End - unixStart).TotalSeconds;

                            path = m_videoIndex.GetEntryFullPath(entry);
                            // When the index cannot resolve a path, the entry's own stored path is
                            // used instead.
                            if (path == null)
                            {
                                path = entry.FullPath;
                            }
                        }
                        else
                        {
                            // Past the last entry, native code receives an empty path with range
                            // -1, leaving the next step to its answer.
                            entry = new VideoTimeRange();
                            start = -1;
                            end = -1;
                        }


                        m_Logger.Log(TraceModule.VideoService, TraceLevel.Verbose, "Buffering new file: {0} ({1} - {2})", path, start, end);

                        LibWrap.PlaybackBuffering LibWrapBufferState = LibWrap.PlaybackBufferringSetFile(m_UnmanagedSource, start, end, path);

                        m_Logger.Log(TraceModule.VideoService, TraceLevel.Verbose, "VideoBufferingThread - Current state : {0}",  LibWrapBufferState);

                       // Moving back from index 0 makes i -1 and ends the loop.
                       // SeekCurrentVideoFile and any state not listed here resend the same entry
                       // on the next pass.
                       switch(LibWrapBufferState)
                        {
                            case LibWrap.PlaybackBuffering.PreviousVideoFile:
                                i--;
                                break;
                            case LibWrap.PlaybackBuffering.NextVideoFile:
                                i++;
                                break;
                            case LibWrap.PlaybackBuffering.NotPlaying:
                                i = -1;
                                break;
                            case LibWrap.PlaybackBuffering.SeekCurrentVideoFile:
                                break;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.VideoService, "Playback thread terminated with exception", ex);
            }

            m_Logger.Log(TraceModule.VideoService, TraceLevel.Debug, "Release the VideoBuffering thread");
            // Reset even after an exception, so a later SetPlaybackParameters can start a new
            // thread. Parameters set while this thread was ending get a new thread here.
            lock (m_VideoTimeLineLock)
            {
                m_VideoBufferingThreadId = -1;
                if (m_VideoBufferingPending)
                {
                    m_VideoBufferingPending = false;
                    m_VideoBufferingThreadId = ThreadManager.GetInstance().CreateThread(string.Format("PbSrcBuffer_{0}", m_VideoStreamId),
                        new ThreadStart(VideoBufferingThread),
                        true, null);
                }
            }
        }

        public bool Play()
        {
            bool value = false;
            if (m_UnmanagedSource != IntPtr.Zero)
            {
                m_Logger.Log(TraceModule.VideoService, TraceLevel.Debug, "Play video clip");
                // The result is false when no native handle exists; otherwise it is the native
                // call's result.
                value = LibWrap.PlaybackSourcePlay(m_UnmanagedSource);
            }

            return value;
        }

        public bool Pause()
        {
            bool value = false;
            if (m_UnmanagedSource != IntPtr.Zero)
            {
                m_Logger.Log(TraceModule.VideoService, TraceLevel.Debug, "Pause video clip");
                value = LibWrap.PlaybackSourcePause(m_UnmanagedSource);
            }

            return value;
        }

        public bool Stop()
        {
            bool value = false;
            if (m_UnmanagedSource != IntPtr.Zero)
            {
                m_Logger.Log(TraceModule.VideoService, TraceLevel.Debug, "Stop video clip");
                value = LibWrap.PlaybackSourceStop(m_UnmanagedSource);
            }

            // Dropping the time line forces the next SetPlaybackParameters to query the archive
            // again, even for a zero range.
            lock (m_VideoTimeLineLock)
            {
                m_VideoTimeLine = null;
            }

            return value;
        }

        public bool Close()
        {
            bool value = false;
            if (m_UnmanagedSource != IntPtr.Zero)
            {
                m_Logger.Log(TraceModule.VideoService, TraceLevel.Debug, "Close video clip");
                value = LibWrap.PlaybackSourceClose(m_UnmanagedSource);
            }

            return value;
        }

        public bool ActivateStream()
        {
            // The result only reflects whether a native handle exists, because the native
            // activation call's outcome is not checked.
            bool result = true;
            if (m_UnmanagedSource != IntPtr.Zero)
            {
                m_Logger.Log(TraceModule.VideoService, TraceLevel.Debug, "Activate the streaming");
                LibWrap.PlaybackSourceActivateStream(m_UnmanagedSource);
            }
            else
            {
                result = false;
                m_Logger.Log(TraceModule.VideoService, TraceLevel.Verbose, "Cannot activate the stream because the unmanaged is not ready");
            }
            return result;
        }

        public void UpdatePassword(string password)
        {
            // The new password takes effect for later info queries and the next
            // SetPlaybackParameters, not for parameters already sent to native code.
            Password = password;
        }

        /// <summary>
        /// Enable seamless streams
        /// </summary>
        public void EnableSeamless()
        {
            // This does nothing when no native handle exists.
            if (m_UnmanagedSource != IntPtr.Zero)
            {
                LibWrap.PlaybackSourceEnableSeamless(m_UnmanagedSource);
            }
        }

        #endregion
    }
}
