/*
 * Presents the clip index through the archive interfaces as a partial class: queries, removals and
 * size lookups forward to the index's own methods, and clips are handed out as IArchiveEntry.
 * Recording sessions are rebuilt on each request by reading every clip's session id from its ASF
 * header, caching it per path in m_ClipSessionIds, and taking the completed flag from the ids
 * OnEndOfSession stored. OnFileCreated is the recorder's entry point: it finds or adds the clip,
 * reads its session id, and fills timing, size and media info under m_IndexLock. It then flags the
 * day as changed and fires RecorderClipUpdated, and at end of session also fires the completion
 * event. m_SessionLock guards the session cache, the completed set and the shared header reader;
 * m_IndexLock guards the storage, input, day and clip tree.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Ion.Framework.Core;
using Ion.Framework.Logging;

namespace Ion.Framework.VideoArchive
{
    /// <summary>
    /// The video index seen through the archive interfaces the recorder, groomer, asset archiver
    /// and web services use: queries return the indexed clips as archive entries, and recording
    /// sessions are the clips grouped by the RecordingSessionId their ASF header carries.
    /// </summary>
    public partial class VideoArchiveIndex : IArchiveIndex, IArchiveIndexRecordingSession, IArchiveIndexDebug
    {
        /// <summary>
        /// Session id of each clip file already read, by full path (Guid.Empty: none).
        /// </summary>
        private readonly Dictionary<string, Guid> m_ClipSessionIds = new Dictionary<string, Guid>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Ids passed to OnEndOfSession, kept in memory; GetAllRecordingSessions reads it to set
        /// IsCompleted.
        /// </summary>
        private readonly HashSet<Guid> m_CompletedSessions = new HashSet<Guid>();
        /// <summary>
        /// Guards m_ClipSessionIds, m_CompletedSessions and m_SessionReader together.
        /// </summary>
        private readonly object m_SessionLock = new object();
        /// <summary>
        /// Created on the first session-id read and reused afterwards; every call on it in this
        /// file is made while m_SessionLock is held.
        /// </summary>
        private AsfHelper m_SessionReader;

        /// <summary>
        /// The recording sessions of the video archive.
        /// </summary>
        public static IArchiveIndexRecordingSession GetArchiveIndexRecordingSessionInstance()
        {
            // Returns the same object GetInstance gives, seen through the session interface.
            return GetInstance();
        }

        public List<IArchiveEntry> QueryForEntries(string filter1, string filter2, DateTime startDate, DateTime endDate, bool includeFilePath = false)
        {
            // The cast holds because the query yields VideoTimeRange clips, which are archive
            // entries.
            return QueryAvailableVideo(filter1, filter2, startDate, endDate, includeFilePath).Cast<IArchiveEntry>().ToList();
        }

        /// <summary>
        /// The oldest clips of the inputs; with mustIncludeAudio only clips whose file has an audio
        /// stream (which needs the file path, so it is looked up).
        /// </summary>
        public List<IArchiveEntry> QueryForOldestEntries(string filter1, string filter2, bool allowLocked, bool includeFilePath, bool mustIncludeAudio = false)
        {
            // With mustIncludeAudio the file path is always requested, so the returned entries
            // carry it even when includeFilePath is false.
            List<VideoTimeRange> clips = QueryOldestVideoForInput(filter1, filter2, allowLocked, includeFilePath || mustIncludeAudio);
            if (mustIncludeAudio)
            {
                // Each clip's file is opened and parsed here, so the cost grows with the clip
                // count; a missing or unreadable file drops the clip.
                clips = clips.Where(ClipHasAudio).ToList();
            }
            return clips.Cast<IArchiveEntry>().ToList();
        }

        public long GetArchiveSizeFromPath(string path)
        {
            return GetBasePathArchiveSize(path);
        }

        public string GetEntryFullPath(IArchiveEntry archiveEntry)
        {
            // Clips resolve their path through the index; other entries report their own FullPath,
            // and a null entry gives null.
            VideoTimeRange clip = archiveEntry as VideoTimeRange;
            if (clip != null)
            {
                return GetVideoFileFullPath(clip);
            }
            return archiveEntry == null ? null : archiveEntry.FullPath;
        }

        public string ArchiveFileExist(string path)
        {
            return VideoFileExist(path);
        }

        /// <summary>
        /// Drops every indexed clip of the matching inputs (for example the inputs of a removed
        /// device); the files themselves stay.
        /// </summary>
        public void RemoveArchiveEntries(string unitWildcard, string inputWildcard)
        {
            // Both wildcards and the full date range select every clip of the matching inputs,
            // whatever its day.
            foreach (VideoTimeRange clip in QueryAvailableVideo(unitWildcard, inputWildcard, DateTime.MinValue, DateTime.MaxValue, false))
            {
                OnFileRemoved(clip);
            }
        }

        public bool RemoveArchiveEntry(IArchiveEntry entry)
        {
            VideoTimeRange clip = entry as VideoTimeRange;
            if (clip != null)
            {
                return OnFileRemoved(clip);
            }
            // Entries that are not clips are removed by their path; a null entry returns false
            // without any removal.
            return entry != null && OnFileRemoved(entry.FullPath);
        }

        public bool RemoveArchiveEntry(string filePath)
        {
            return OnFileRemoved(filePath);
        }

        /// <summary>
        /// Writes the index cache of the days that changed now, instead of at the next timer tick.
        /// </summary>
        public void Save()
        {
            // Save and ForceCommitIndex make the same call.
            PersistIndexCache(null);
        }

        public void ForceCommitIndex()
        {
            PersistIndexCache(null);
        }

        /// <summary>
        /// The recording sessions of the indexed clips; a session is completed once the recorder
        /// reported its end (OnEndOfSession).
        /// </summary>
        public IEnumerable<VideoArchiveRecordingSession> GetAllRecordingSessions()
        {
            Dictionary<Guid, VideoArchiveRecordingSession> sessions = new Dictionary<Guid, VideoArchiveRecordingSession>();
            // File paths are requested because GetClipSessionId opens each clip to read its
            // session id.
            foreach (VideoTimeRange clip in QueryAvailableVideo("*", "*", DateTime.MinValue, DateTime.MaxValue, true))
            {
                Guid sessionId = GetClipSessionId(clip);
                // Clips whose id is Guid.Empty (missing file, failed read, or a header with no id)
                // belong to no session and are left out.
                if (sessionId == Guid.Empty)
                {
                    continue;
                }

                VideoArchiveRecordingSession session;
                if (!sessions.TryGetValue(sessionId, out session))
                {
                    session = new VideoArchiveRecordingSession(sessionId);
                    // The completed flag is read once, when the session is first met in this pass.
                    lock (m_SessionLock)
                    {
                        session.IsCompleted = m_CompletedSessions.Contains(sessionId);
                    }
                    sessions.Add(sessionId, session);
                }
                // Each clip is added under its start time.
                session.AddOrUpdateTimeRange(clip.Start, clip);
            }
            // Nothing is kept between calls: each request rebuilds all sessions, though the
            // per-path cache spares rereading files.
            return sessions.Values.ToList();
        }

        /// <summary>
        /// The session with that id, or null when no indexed clip belongs to it.
        /// </summary>
        public VideoArchiveRecordingSession GetRecordingSession(Guid sessionId)
        {
            // Builds every session and then picks one; Guid.Empty never matches, since clips
            // without an id are skipped.
            return GetAllRecordingSessions().FirstOrDefault(session => session.SessionId == sessionId);
        }

        /// <summary>
        /// Marks the session as completed: its last clip ended at end.
        /// </summary>
        public void OnEndOfSession(Guid sessionId, DateTime end)
        {
            // Adding an id twice is harmless, but the log line and the event below are produced on
            // every call.
            lock (m_SessionLock)
            {
                m_CompletedSessions.Add(sessionId);
            }
            m_Logger.Log(TraceModule.VideoArchive, TraceLevel.Debug, "Recording session {0} completed at {1}", sessionId, end);
            EventManagerArgs args = new EventManagerArgs("VideoArchiveIndex");
            args[EventArgsNames.SessionId] = sessionId;
            EventManager.GetInstance().Fire("VideoArchiveIndex", "System/VideoArchiveSessionCompleted", args);
        }

        /// <summary>
        /// Looks in the cache first; on a miss it reads the file's header and caches the result.
        /// </summary>
        private Guid GetClipSessionId(VideoTimeRange clip)
        {
            string path = clip.FullPath;
            lock (m_SessionLock)
            {
                Guid known;
                if (m_ClipSessionIds.TryGetValue(path, out known))
                {
                    return known;
                }
            }

            // The cache check and the file read use separate lock blocks, so two threads missing
            // on the same path may both read it; both write the same key.
            lock (m_SessionLock)
            {
                Guid sessionId = Guid.Empty;
                try
                {
                    FileInfo file = new FileInfo(path);
                    if (file.Exists)
                    {
                        // Shared lazily created reader, the same one OnFileCreated uses.
                        if (m_SessionReader == null)
                        {
                            m_SessionReader = new AsfHelper(false);
                        }
                        sessionId = m_SessionReader.GetRecordingSessionId(file);
                    }
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.VideoArchive, TraceLevel.Warn, "Cannot read the recording session of {0}: {1}", path, ex.Message);
                }

                // Guid.Empty is cached too, so a missing or unreadable file is not retried until
                // OnFileCreated overwrites the entry for that path.
                m_ClipSessionIds[path] = sessionId;
                return sessionId;
            }
        }

        private bool ClipHasAudio(VideoTimeRange clip)
        {
            try
            {
                string path = GetVideoFileFullPath(clip);
                if (string.IsNullOrEmpty(path) || !File.Exists(path))
                {
                    return false;
                }
                AsfFileParser.AsfFileParser parser = new AsfFileParser.AsfFileParser(path);
                // The parse has to succeed before the stream check is consulted; a failed parse or
                // any exception gives false.
                return parser.ParseFile(true, false, false) && AsfHelper.AsfHasAudio(parser);
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.VideoArchive, TraceLevel.Warn, "Cannot read the streams of {0}: {1}", clip.File, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Reads the stream properties, the events and the wearer of a clip from its ASF header
        /// into its entry, where the clip range builders take them.
        /// </summary>
        private static void ReadMediaInfo(VideoTimeRange clip, FileInfo file)
        {
            // A fresh reader per call: the method is static and cannot use m_SessionReader.
            // OnFileCreated calls it while holding m_IndexLock, so the file is read under that
            // lock.
            AsfHelper reader = new AsfHelper(false);
            AsfFilesEventsInfo events;
            AsfStreamInfo streamInfo;
            // MediaInfo is replaced only when the events read succeeds; otherwise the clip keeps
            // its previous value. WearerId is set in either case.
            if (reader.GetAsfFileEvents(file, out events, out streamInfo))
            {
                clip.MediaInfo = new VideoArchiveMediaInfo { StreamInfo = streamInfo, EventsInfo = events };
            }
            clip.WearerId = reader.GetAsfWearerId(file);
        }

        /// <summary>
        /// Indexes a clip the recorder has just closed: the clip starts at startTime and lasts
        /// duration (its video videoDuration). Its recording session is read from the file; with
        /// endOfSession the session is completed as well.
        /// </summary>
        public bool OnFileCreated(string filePath, DateTime startTime, TimeSpan duration, TimeSpan videoDuration, LockState lockState, bool hasAudio, bool hasBeenRepaired, bool endOfSession)
        {
            string basePath, unitName, inputName;
            DateTime day;
            FileInfo file;
            // The path must split into base path, unit, input, day and file; otherwise nothing is
            // indexed and false is returned.
            if (!ParseArchiveFilePath(filePath, out basePath, out unitName, out inputName, out day, out file))
            {
                return false;
            }

            VideoTimeRange clip = FindClip(basePath, unitName, inputName, day, file.Name);
            if (clip == null)
            {
                // A clip not yet in the index is first added by the three-argument overload, then
                // looked up again; if it is still absent the call fails.
                OnFileCreated(filePath, startTime, lockState);
                clip = FindClip(basePath, unitName, inputName, day, file.Name);
                if (clip == null)
                {
                    return false;
                }
            }

            Guid sessionId = Guid.Empty;
            try
            {
                // The id is read again even if cached, overwriting an earlier Guid.Empty for this
                // path; when the read throws, the cache is left unchanged and the clip gets
                // Guid.Empty.
                lock (m_SessionLock)
                {
                    if (m_SessionReader == null)
                    {
                        m_SessionReader = new AsfHelper(false);
                    }
                    sessionId = m_SessionReader.GetRecordingSessionId(new FileInfo(filePath));
                    m_ClipSessionIds[filePath] = sessionId;
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.VideoArchive, TraceLevel.Warn, "Cannot read the recording session of {0}: {1}", filePath, ex.Message);
            }

            DateTime end;
            lock (m_IndexLock)
            {
                // Example: Start 10:00:00 with duration 30 s gives End 10:00:30, and videoDuration
                // 28 s gives VideoEnd 10:00:28. A zero or negative duration leaves End at Start,
                // and a zero or negative videoDuration makes VideoEnd equal End.
                clip.End = duration > TimeSpan.Zero ? clip.Start + duration : clip.Start;
                clip.VideoEnd = videoDuration > TimeSpan.Zero ? clip.Start + videoDuration : clip.End;
                clip.FileSize = new FileInfo(filePath).Length;
                clip.LockState = lockState;
                clip.HasAudio = hasAudio;
                clip.RecordingSessionId = sessionId;
                clip.State = VideoClipState.Present;
                ReadMediaInfo(clip, new FileInfo(filePath));
                // End is captured under the lock so the completion below reports the value set
                // here.
                end = clip.End;
                // Flags the day for the next index cache write; MarkDayChanged takes no lock of
                // its own, so it stays inside this block.
                MarkDayChanged(basePath, unitName, inputName, day);
            }

            if (hasBeenRepaired)
            {
                m_Logger.Log(TraceModule.VideoArchive, TraceLevel.Info, "Clip {0} was repaired before indexing.", filePath);
            }
            // The clip is in the index: its listeners (recorder, asset generators) take it from here.
            clip.DirectoryPath = Path.GetDirectoryName(filePath);
            EventManagerArgs args = new EventManagerArgs("VideoArchiveIndex");
            args[EventArgsNames.ActionArchive] = "archived";
            args[EventArgsNames.Clip] = filePath;
            args[EventArgsNames.FullPath] = filePath;
            args[EventArgsNames.Input] = inputName;
            // UTC with milliseconds in invariant culture, such as 2000-01-01T12:00:00.000Z; a time
            // of unspecified kind is treated as local before conversion.
            args[EventArgsNames.CreationTime] = startTime.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture);
            args[EventArgsNames.HasBeenRepaired] = hasBeenRepaired;
            args[EventArgsNames.EndOfSession] = endOfSession;
            args[EventArgsNames.SessionId] = sessionId;
            args[EventArgsNames.VideoTimeRange] = clip;
            EventManager.GetInstance().Fire("VideoArchiveIndex", "System/RecorderClipUpdated", args);
            // Completion needs a known session id; endOfSession with Guid.Empty only travels in
            // the event.
            if (endOfSession && sessionId != Guid.Empty)
            {
                OnEndOfSession(sessionId, end);
            }
            return true;
        }

        /// <summary>
        /// Checks every indexed clip against the archive password, so each clip tells whether it
        /// can still be opened (IsDecryptable).
        /// </summary>
        public void RefreshEncryptionStatusOnAllArchive(string password)
        {
            // Clips are gathered under the index lock, then their files are checked outside it, so
            // the slow decryption checks do not hold the lock.
            List<VideoTimeRange> clips = new List<VideoTimeRange>();
            lock (m_IndexLock)
            {
                foreach (VideoArchiveStorage storage in m_StorageList.Values)
                {
                    foreach (VideoArchiveInput input in storage.VideoInputList.Values)
                    {
                        foreach (VideoArchiveInputDate date in input.VideoDateline.Values)
                        {
                            foreach (VideoTimeRange clip in date.VideoTimeline.Values)
                            {
                                // Sets DirectoryPath from the input's storage path and the day
                                // folder (yyyy-MM-dd) before FullPath is read below.
                                clip.DirectoryPath = Path.Combine(input.StoragePath, date.Date.ToString("yyyy-MM-dd"));
                                clips.Add(clip);
                            }
                        }
                    }
                }
            }

            foreach (VideoTimeRange clip in clips)
            {
                FileInfo file = new FileInfo(clip.FullPath);
                // A missing file counts as decryptable, and a null password is checked as an empty
                // string.
                bool decryptable = !file.Exists || AsfHelper.IsFileDecryptable(file, password ?? string.Empty);
                lock (m_IndexLock)
                {
                    // Each flag is written back under the index lock, clip by clip.
                    clip.IsDecryptable = decryptable;
                }
            }
        }

        private VideoTimeRange FindClip(string basePath, string unitName, string inputName, DateTime day, string fileName)
        {
            if (String.IsNullOrEmpty(unitName))
            {
                // Without a unit the default archive unit is used; with input in1 and default unit
                // U the key looked up is "in1:U".
                unitName = this.DefaultArchiveUnit;
            }
            string fullInput = String.Format("{0}:{1}", inputName, unitName);
            lock (m_IndexLock)
            {
                VideoArchiveStorage storage;
                VideoArchiveInput input;
                VideoArchiveInputDate date;
                if (m_StorageList.TryGetValue(basePath, out storage) && storage.VideoInputList.TryGetValue(fullInput, out input) &&
                    input.VideoDateline.TryGetValue(day, out date))
                {
                    // Linear scan of the day's timeline by file name; the first match is returned.
                    return date.VideoTimeline.Values.FirstOrDefault(range => range.File == fileName);
                }
            }
            // Null when the storage, the input or the day is missing, or when no clip of that day
            // has the name.
            return null;
        }

        private void MarkDayChanged(string basePath, string unitName, string inputName, DateTime day)
        {
            // Resolves the same "input:unit" key as FindClip, with the default unit for an empty
            // name.
            if (String.IsNullOrEmpty(unitName))
            {
                unitName = this.DefaultArchiveUnit;
            }
            VideoArchiveStorage storage;
            VideoArchiveInput input;
            VideoArchiveInputDate date;
            if (m_StorageList.TryGetValue(basePath, out storage) && storage.VideoInputList.TryGetValue(String.Format("{0}:{1}", inputName, unitName), out input) &&
                input.VideoDateline.TryGetValue(day, out date))
            {
                // A day not found in the tree is silently skipped; otherwise it is flagged as
                // changed.
                date.Persisted = false;
            }
        }
    }
}
