/*
 * Keeps a video archive within configured storage limits by running a background loop that deletes
 * recorded clips and reports when recording should stop or move to another storage path. Callers
 * register storage base paths with allowed sizes and per-input retention settings, then call
 * ActivateGrooming with a callback, after which PerformGrooming runs about every 30 seconds until
 * DeactivateGrooming. Each pass compares archive size with the summed allowed sizes and deletes
 * the oldest clips, or the clips furthest past retention, until the overflow above 85 percent is
 * freed. It then checks per-path drive usage against 90 percent and invokes the callback with a
 * full flag and a suggested path. Separate public methods lock, unlock and delete clips by
 * updating the shared VideoArchiveIndex under their own lock.
 */
using System;
using System.IO;
using System.Threading;
using System.Collections;
using System.Collections.Generic;

using Ion.Framework;
using Ion.Framework.Logging;
using Ion.Framework.Helpers;
using Ion.Framework.VideoArchive;

using Ion.Services.Core;
using Ion.Services.Media;
using Ion.Services.Media.Common;

namespace Ion.Services.Media.Groomimg {
  public class Groomer {

    private const string GROOMING_TIMER_NAME = "Groomer";
    /// <summary>
    /// Seconds between the starts of grooming passes; GroomerThread multiplies it by 1000 to get
    /// its wait in milliseconds.
    /// </summary>
    private const int GROOMING_PERIOD = 30;
    /// <summary>
    /// Percent of a path's allowed size at which IsStorageDriveFull reports that path full.
    /// </summary>
    private const int GROOMING_STORAGEFULL_THRESHOLD = 90;
    /// <summary>
    /// Percent of the total allowed size that grooming frees space down to; PerformGrooming also
    /// treats reaching it as archive full.
    /// </summary>
    private const int GROOMING_ARCHIVEFULL_THRESHOLD = 85;
    /// <summary>
    /// Seconds a cached free-space reading for a base path stays in use before
    /// GetStorageDriveFreeSpace asks StorageMonitor again.
    /// </summary>
    private const int GROOMING_BASE_PATH_FREE_SPACE_CACHE_VALID_SEC = 10;

    private ILogger m_Logger;

    /// <summary>
    /// Serializes LockClip, UnlockClip and DeleteClip against each other.
    /// </summary>
    private object m_GroomerLock = new object();
    private ThreadManagerStopHandler m_GroomerThreadStopHandler;
    /// <summary>
    /// Pool thread id of the running groomer, or -1 when none; StartGroomer and StopGroomer test
    /// for -1 to decide whether to act.
    /// </summary>
    private int m_GroomerThreadId = -1;
    /// <summary>
    /// Starts empty with a maximum count of one: the thread waits on it between passes and
    /// StopGroomer releases it to end that wait early.
    /// </summary>
    private Semaphore m_GroomerThreadWaitSem = new Semaphore(0, 1);
    /// <summary>
    /// Read by GroomerThread on each iteration; it is cleared before the thread is stopped so the
    /// loop exits.
    /// </summary>
    private bool m_GroomerLoop = false;
    private VideoArchiveIndex m_ArchiveIndex;

    /// <summary>
    /// Passed as the thread name when the pool thread is requested.
    /// </summary>
    private string m_GroomerName = GROOMING_TIMER_NAME;
    private RecorderGroomingMethod m_GroomerMethod;
    /// <summary>
    /// Storage base paths with their allowed sizes, keyed by path; changes and most reads lock on
    /// the list itself.
    /// </summary>
    private SortedList<string, GroomerStorage> m_GroomerStorageList = new SortedList<string, GroomerStorage>();
    /// <summary>
    /// Path reported to the callback as current; the first AddGroomingStorage call sets it when
    /// empty, and ActivateGrooming requires it to be non-empty.
    /// </summary>
    private string m_CurrentRecordingBasePath = string.Empty;
    /// <summary>
    /// Retention settings keyed by full input name; DoRetentionGrooming looks candidates up here by
    /// their Input.
    /// </summary>
    private Dictionary<string, GroomerInput> m_GroomerInputs = new Dictionary<string, GroomerInput>();
    /// <summary>
    /// Start of the current two-hour window for the groomed-size log.
    /// </summary>
    private DateTime m_LastGroomingLog = DateTime.Now;
    /// <summary>
    /// Full state last reported through the callback; PerformGrooming compares against it so it
    /// logs only on transitions.
    /// </summary>
    private bool m_StorageFull;
    private OnStorageFull m_StorageFullDelegate;
    // cached storage free space
    private Dictionary<string, DateTime> m_StorageFreeSpaceUpdate = new Dictionary<string, DateTime>();
    private Dictionary<string, long> m_StorageFreeSpaceCache = new Dictionary<string, long>();
    /// <summary>
    /// Sum of FileSize of groomed clips since m_LastGroomingLog, reset each time it is logged.
    /// </summary>
    private long m_TotalGroomedSize;

    /// <summary>
    /// Retention setting for one input, stored by ConfigureInputRetention.
    /// </summary>
    internal struct GroomerInput {
      // video1_1:*
      public string FullInputName;
      // time in days.
      public uint RetentionTime;
      // true to delete video strictly once its retention time has passed.
      public bool StrictRetentionTime;
    }

    /// <summary>
    /// One storage base path and the size the groomer may use there; AllowedSize is always above
    /// zero because AddGroomingStorage rejects other sizes.
    /// </summary>
    internal struct GroomerStorage {
      public string BasePath;
      public long AllowedSize;
    }

    /// <summary>
    /// Called by PerformGrooming with whether recording should stop and the base path it recommends
    /// for recording.
    /// </summary>
    public delegate void OnStorageFull(bool storageFull, string recommendedStorageBasePath);

    /// <summary>
    /// Takes the shared logger and archive index instances; no thread starts until
    /// ActivateGrooming.
    /// </summary>
    public Groomer() {
      m_Logger = Ion.Framework.Logging.IonLogger.GetInstance();
      m_ArchiveIndex = VideoArchiveIndex.GetInstance();
    }

    #region Properties
    public int GroomingPeriod {
      get { return GROOMING_PERIOD; }
    }

    public int StorageFullThreshold {
      get { return GROOMING_STORAGEFULL_THRESHOLD; }
    }

    public int ArchiveFullThreshold {
      get { return GROOMING_ARCHIVEFULL_THRESHOLD; }
    }

    /// <summary>
    /// Selects the branch in PerformGrooming; any value other than Chronological or RetentionTime
    /// makes every pass throw.
    /// </summary>
    public RecorderGroomingMethod GroomingMethod {
      get { return m_GroomerMethod; }
      set { m_GroomerMethod = value; }
    }
    
    public string CurrentRecordingBasePath {
      get { return m_CurrentRecordingBasePath; }
      set { m_CurrentRecordingBasePath = value; }
    }
    #endregion

    #region Grooming Configuration
    /// <summary>
    /// Adds or replaces the entry for fullInputName, so reconfiguring an input overwrites its
    /// earlier retention and strict flag.
    /// </summary>
    public void ConfigureInputRetention(string fullInputName, uint retentionTime, bool strict) {
      lock (m_GroomerInputs) {
        GroomerInput i = new GroomerInput();
        i.FullInputName = fullInputName;
        i.RetentionTime = retentionTime;
        i.StrictRetentionTime = strict;
        // If this stream already exist, then we are probably re-configuring the retention time.
        if (m_GroomerInputs.ContainsKey(fullInputName)) {
          m_GroomerInputs[fullInputName] = i;
        }
        else {
          m_GroomerInputs.Add(fullInputName, i);
        }
      }
    }

    /// <summary>
    /// Ignores a null or empty path and any size of zero or less. An existing path gets its allowed
    /// size replaced. The first path added while no current path is set becomes the current
    /// recording path.
    /// </summary>
    public void AddGroomingStorage(string basePath, long size) {
      if (string.IsNullOrEmpty(basePath) || (size <= 0)) {
        return;
      }

      GroomerStorage gs = new GroomerStorage();
      gs.BasePath = basePath;
      gs.AllowedSize = size;
      lock (m_GroomerStorageList) {
        if (m_GroomerStorageList.ContainsKey(basePath)) {
          m_GroomerStorageList[basePath] = gs;
        }
        else {
          m_GroomerStorageList.Add(basePath, gs);
        }
      }

      if (String.IsNullOrEmpty(m_CurrentRecordingBasePath)) {
        m_CurrentRecordingBasePath = basePath;
      }
    }

    /// <summary>
    /// Removes the path from the storage list only; the current recording path is left unchanged,
    /// yet PerformGrooming expects it to remain a key in the list.
    /// </summary>
    public void RemoveGroomingStorage(string basePath) {
      if (string.IsNullOrEmpty(basePath)) {
        return;
      }

      lock (m_GroomerStorageList) {
        if (m_GroomerStorageList.ContainsKey(basePath)) {
          m_GroomerStorageList.Remove(basePath);
        }
      }
    }

    /// <summary>
    /// Clears the storage list and the current path, so ActivateGrooming returns false until a path
    /// is added again.
    /// </summary>
    public void ResetGroomingStorage() {
      m_CurrentRecordingBasePath = string.Empty;
      lock (m_GroomerStorageList) {
        m_GroomerStorageList.Clear();
      }
    }

    /// <summary>
    /// Returns the allowed size for basePath, or -1 when the path is not registered.
    /// </summary>
    public long GetAllowedStorageSize(string basePath) {
      long retval = -1;
      if (m_GroomerStorageList.ContainsKey(basePath)) {
        retval = m_GroomerStorageList[basePath].AllowedSize;
      }
      return retval;
    }

    /// <summary>
    /// Sums the allowed sizes of all registered paths and gives 0 when there are none; for example
    /// 500 GB and 300 GB give 800 GB.
    /// </summary>
    public long GetTotalAllowedStorageSize() {
      long total = 0;
      lock (m_GroomerStorageList) {
        foreach (GroomerStorage gs in m_GroomerStorageList.Values) {
          total += gs.AllowedSize;
        }
      }
      return total;
    }
    #endregion

    #region Grooming Thread
    /// <summary>
    /// Starts the loop only when a callback is given and a current recording path exists, and
    /// returns false without starting otherwise. Calling it again while running replaces the
    /// callback but starts no second thread.
    /// </summary>
    public bool ActivateGrooming (OnStorageFull storageFullDelegate) {
      bool retval = false;
      if ((storageFullDelegate != null) &&
        (m_CurrentRecordingBasePath != string.Empty)) {
        m_StorageFullDelegate = storageFullDelegate;
        StartGroomer();
        retval = true;
      }
      return retval;
    }

    public void DeactivateGrooming() {
      StopGroomer();
    }

    /// <summary>
    /// Creates the stop handler once and requests a system pool thread only if none is recorded.
    /// The loop flag is set before the request so the new thread does not leave its loop at once.
    /// </summary>
    private void StartGroomer () {
      if (m_GroomerThreadStopHandler == null) {
        m_GroomerThreadStopHandler = new ThreadManagerStopHandler(GroomerThreadStop);
      }
      if (m_GroomerThreadId == -1) {
        m_GroomerLoop = true;
        m_GroomerThreadId = ThreadManager.GetInstance().GetPoolThread(ThreadManager.GetInstance().SystemThreadPoolId, m_GroomerName, new ThreadStart(GroomerThread), true, m_GroomerThreadStopHandler);
      }
    }

    /// <summary>
    /// Clears the loop flag, then releases the semaphore so a thread waiting between passes wakes
    /// at once and sees the flag, then asks ThreadManager to stop the thread, passing 1000.
    /// Resetting the id lets StartGroomer start a new thread later.
    /// </summary>
    private void StopGroomer () {
      if (m_GroomerThreadId != -1) {
        m_GroomerLoop = false;
        try {
          m_GroomerThreadWaitSem.Release(1);
        }
        catch (SemaphoreFullException) {
          // We may receive SemaphoreFullException, if StopThread doesnt work
          // due to lockup
        }
        ThreadManager.GetInstance().StopThread(m_GroomerThreadId, 1000);
        m_GroomerThreadId = -1;
      }
    }

    /// <summary>
    /// Stop handler given to ThreadManager: returns true for a ThreadAbortException or once the
    /// loop flag is cleared, and false otherwise.
    /// </summary>
    private bool GroomerThreadStop(int threadId, Exception e) {
      if (e is ThreadAbortException) {
        return true;
      }
      if (!m_GroomerLoop) {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Runs passes until the loop flag is cleared. An exception from a pass, such as the
    /// unsupported-method one, is logged unless it is an IOException, and the loop pauses one
    /// second before the next pass.
    /// </summary>
    private void GroomerThread () {
      while (m_GroomerLoop) {
        try {
          DateTime start = DateTime.Now;

          PerformGrooming();

          TimeSpan duration = DateTime.Now - start;
          // Waits the rest of the period, at least 1 ms and at most the full period. Example: a
          // 4200 ms pass leaves 25800 ms, a 40000 ms pass leaves 1 ms, and a negative elapsed time
          // from a clock change is capped at 30000 ms.
          int delay = Math.Min(Math.Max((GROOMING_PERIOD * 1000) - (int)duration.TotalMilliseconds, 1), GROOMING_PERIOD * 1000);
          
          // waits for thread stop, or the rest of the grooming period
          m_GroomerThreadWaitSem.WaitOne(delay, false);
        }
        catch (ThreadAbortException) {
        }
        catch (Exception e) {
          // this is to prevent console flooding.
          if (!(e is IOException)) {
            m_Logger.Log(TraceModule.Media, e);
          }
          Thread.Sleep(1000);
        }
      }
    }
    #endregion

    #region Private
    /// <summary>
    /// One grooming pass: deletion only happens once the archive index reports ready, but the
    /// full-state check and callback below run on every pass.
    /// </summary>
    private void PerformGrooming() {
      // The effective size can exceed the index size when the drives have less free space than the
      // index accounts for; see GetEffectiveArchiveSize.
      long curSize = GetEffectiveArchiveSize();
      long maxSize = GetTotalAllowedStorageSize();

      // Groom storage
      if (m_ArchiveIndex.IndexReady) {
        m_Logger.Log(TraceModule.Media, TraceLevel.Debug, "Grooming storage space: {0} / {1} ({2}%)",
          StringUtility.BytesToReadable(curSize, maxSize),
          StringUtility.BytesToReadable(maxSize),
          (curSize * 100) / maxSize);
        // Logs and resets the groomed total at most once per two hours, checked on each pass.
        if (DateTime.Now.Subtract(m_LastGroomingLog).TotalHours >= 2) {
          m_Logger.Log(TraceModule.Media, TraceLevel.Information, "Groomed size: {0} since last 2 hours", m_TotalGroomedSize);
          m_LastGroomingLog = DateTime.Now;
          m_TotalGroomedSize = 0;
        }

        switch (GroomingMethod) {
          case RecorderGroomingMethod.Chronological: {
              DoChronologicalGrooming(curSize, maxSize);
              break;
            }
          case RecorderGroomingMethod.RetentionTime: {
              // Strict deletion runs first regardless of space; sizes are then re-read so
              // size-based retention grooming frees only what is still over the threshold.
              DoStrictRetentionGrooming();
              // re-read curSize since archive index has changed
              curSize = GetEffectiveArchiveSize();
              maxSize = GetTotalAllowedStorageSize();
              DoRetentionGrooming(curSize, maxSize);
              break;
            }
          default: throw new Exception("Unsupported grooming method.");
        }
      }

      // The full check uses the index total rather than the effective size. Example: 1000 GB
      // allowed gives a threshold of 850 GB.
      curSize = m_ArchiveIndex.GetTotalArchiveSize();
      maxSize = GetTotalAllowedStorageSize();
      long storageThreshold = maxSize * ArchiveFullThreshold / 100;
      if (curSize >= storageThreshold) {
        // Archive full
        if (!m_StorageFull) {
          m_Logger.Log(TraceModule.Media, TraceLevel.Alert, "Video archive is full.  Stop recording.");
          m_StorageFull = true;
          m_StorageFullDelegate(m_StorageFull, m_CurrentRecordingBasePath);
        }
      }
      else {
        // check for storage usage
        bool storageFull = false;
        string recommendedStoragePath = m_CurrentRecordingBasePath;
        uint averageStoragePercent = 100;
        lock (m_GroomerStorageList) {
          // m_CurrentRecordingBasePath must be a key of the storage list here, or the indexer
          // throws and the pass ends in GroomerThread's handler.
          GroomerStorage gs = m_GroomerStorageList[m_CurrentRecordingBasePath];
          storageFull = IsStorageDriveFull(gs.BasePath, gs.AllowedSize);
          // Other paths are examined only when the current one is at or above 90 percent.
          // storageFull then stays true only if every path is full, and the recommendation becomes
          // the path with the lowest percent under 100. Example: current at 95 percent and another
          // path at 60 percent gives not full and a switch to the 60 percent path.
          if (storageFull) {
            foreach (GroomerStorage s in m_GroomerStorageList.Values) {
              storageFull &= IsStorageDriveFull(s.BasePath, s.AllowedSize);
              uint p = GetStorageDrivePercent(s.BasePath, s.AllowedSize);
              if (p < averageStoragePercent) {
                recommendedStoragePath = s.BasePath;
                averageStoragePercent = p;
              }
            }
          }
        }
        if (m_StorageFull && !storageFull) {
          // resume
          m_Logger.Log(TraceModule.Media, TraceLevel.Alert, "Video archive no longer full.  Resume recording.");
        }
        else if (!m_StorageFull && storageFull) {
          // full
          m_Logger.Log(TraceModule.Media, TraceLevel.Alert, "Video archive storage full.  Stop recording.");
        }
        m_StorageFull = storageFull;
        if (recommendedStoragePath != m_CurrentRecordingBasePath) {
          m_Logger.Log(TraceModule.Media, TraceLevel.Alert, "Recording storage full: {0}.  Switching to: {1}.", 
            m_CurrentRecordingBasePath, recommendedStoragePath);
        }
        // Called on every pass that is not archive full, so the receiver gets the recommendation
        // even when nothing changed.
        m_StorageFullDelegate(m_StorageFull, recommendedStoragePath);
      }
    }

    // IMPORTANT: This method uses ClipLocking
    private void DoChronologicalGrooming(long currentSize, long maxSize) {
      // Frees the amount above 85 percent of maxSize. Example: maxSize 1000 GB and currentSize 900
      // GB give a threshold of 850 GB, so at least 50 GB is removed, and the last clip may
      // overshoot that amount.
      long storageThreshold = maxSize * ArchiveFullThreshold / 100;
      if (currentSize > storageThreshold) {
        // Archive overflow.  Groom chronologically oldest video first.
        long remainingSizeToGroom = currentSize - storageThreshold;
        long groomedSize = 0;
        m_Logger.Log(TraceModule.Media, TraceLevel.Debug, "Chronological groomer needs to free up {0}.",
          StringUtility.BytesToReadable(remainingSizeToGroom));

        VideoArchiveIndex archiveIndex = VideoArchiveIndex.GetInstance();
        // Starts with the oldest clip of each input matched by the wildcard query; each deleted
        // clip is replaced by the next-oldest clip of its own input, so the list holds a frontier
        // across inputs.
        List<VideoTimeRange> groomingCandidates =
          archiveIndex.QueryOldestVideoForInput("*", "videoinput_*:*", false, false);
        while ((groomingCandidates.Count > 0) &&
               (groomedSize < remainingSizeToGroom)) {
          // find chronologically oldest candidate
          VideoTimeRange candidate = groomingCandidates[0];
          // Linear scan for the earliest Start; on equal starts the candidate nearer the front
          // wins.
          foreach (VideoTimeRange v in groomingCandidates) {
            if (v.Start < candidate.Start) {
              candidate = v;
            }
          }
          groomingCandidates.Remove(candidate);

          // NOTE: This contains ClipLocking
          string filePath = archiveIndex.GetVideoFileFullPath(candidate);
          // The index entry is removed before the file, and the cached free space for the clip's
          // base path is dropped so the next reading reflects the deletion.
          if (filePath != null) {
            m_ArchiveIndex.OnFileRemoved(filePath);
            RemoveGroomedFile(filePath);
            // remove storage free space cache
            this.InvalidatePathCache(candidate.FullPath);
          }
          else {
            // This should never happen.  If it does, then other components have changed archive
            // without updating index.  Cleanup index.
            m_Logger.Log(TraceModule.Media, TraceLevel.Alert,
              "Unable to locate file {0}.  The file may already have been removed.", candidate.File);
            m_ArchiveIndex.OnFileRemoved(candidate);
          }
          // Size counts whether or not a file was found, so missing files still bring the loop to
          // its end.
          groomedSize += candidate.FileSize;
          Thread.Sleep(1);

          // Now pull next video in the input line.
          string shortInputName = candidate.Input.Substring(candidate.Input.LastIndexOf(':') + 1);
          string shortInputCollection = candidate.Input.Substring(0, candidate.Input.LastIndexOf(':'));
          // Queried again after the index update, so the same input's next-oldest clip joins the
          // candidates.
          List<VideoTimeRange> newGroomingCandidates =
            archiveIndex.QueryOldestVideoForInput(shortInputName, shortInputCollection, false, false);
          groomingCandidates.AddRange (newGroomingCandidates);
        }

        m_TotalGroomedSize += groomedSize;
      }
    }

    // IMPORTANT: This method uses ClipLocking
    private void DoStrictRetentionGrooming() {
      DateTime now = DateTime.Now.ToUniversalTime();

      // search for 'StrictRetentionTime' videos do delete
      lock (m_GroomerInputs) {
        foreach (GroomerInput gi in m_GroomerInputs.Values) {
          if (gi.StrictRetentionTime) {
            string shortInputName = gi.FullInputName.Substring(gi.FullInputName.LastIndexOf(':') + 1);
            string shortInputCollection = gi.FullInputName.Substring(0, gi.FullInputName.LastIndexOf(':'));
            // Example: RetentionTime 7 puts the cutoff seven days before the current UTC time, and
            // the query covers DateTime.MinValue up to that cutoff.
            DateTime retentionStart = now.AddDays(-((int)gi.RetentionTime));
            VideoArchiveIndex archiveIndex = VideoArchiveIndex.GetInstance();
            List<VideoTimeRange> groomingCandidates =
              archiveIndex.QueryAvailableVideo(shortInputName, shortInputCollection, System.DateTime.MinValue, retentionStart, false);
            foreach (VideoTimeRange v in groomingCandidates) {
              // Only clips that ended before the cutoff are removed; a clip overlapping it is
              // kept. The inputs lock is held through all deletions, so ConfigureInputRetention
              // waits until this finishes.
              if (v.End < retentionStart) {
                // NOTE: This contains ClipLocking
                string filePath = archiveIndex.GetVideoFileFullPath(v);
                if (filePath != null) {
                  m_ArchiveIndex.OnFileRemoved(filePath);
                  RemoveGroomedFile(filePath);
                }
                else {
                  // This should never happen.  If it does, then other components have changed archive
                  // without updating index.  Cleanup index.
                  m_Logger.Log(TraceModule.Media, TraceLevel.Alert,
                    "Unable to locate file {0}.  The file may already have been removed.", v.File);
                  m_ArchiveIndex.OnFileRemoved(v);
                }
                Thread.Sleep(1);
              }
            }
          }
        } // foreach
      } // lock
    }

    // IMPORTANT: This method uses ClipLocking
    private void DoRetentionGrooming(long currentSize, long maxSize) {
      // Same frontier loop and 85 percent target as DoChronologicalGrooming, but each round
      // deletes the candidate furthest past its input's retention, which can include clips still
      // inside retention when space is short. The free-space cache is not invalidated here.
      long storageThreshold = maxSize * ArchiveFullThreshold / 100;
      if (currentSize > storageThreshold) {
        // Archive overflow.  Groom video furthest past its retention time first.
        long remainingSizeToGroom = currentSize - storageThreshold;
        long groomedSize = 0;
        DateTime now = DateTime.Now.ToUniversalTime();
        
        m_Logger.Log(TraceModule.Media, TraceLevel.Debug, "Retention groomer needs to free up {0}.", 
          StringUtility.BytesToReadable(remainingSizeToGroom));

        VideoArchiveIndex archiveIndex = VideoArchiveIndex.GetInstance();
        List<VideoTimeRange> groomingCandidates =
          archiveIndex.QueryOldestVideoForInput("*", "videoinput_*:*", false, false);
        while ((groomingCandidates.Count > 0) &&
               (groomedSize < remainingSizeToGroom)) {
          // find candidate with the largest retention violation
          VideoTimeRange bestCandidate = groomingCandidates[0];
          // Starting from TimeSpan.MinValue lets any configured candidate replace the default; if
          // no candidate's Input is configured, the first in the list is taken.
          TimeSpan bestCandidateRetentionViolation = TimeSpan.MinValue;
          lock (m_GroomerInputs) {
            foreach (VideoTimeRange v in groomingCandidates) {
              GroomerInput gi;
              // this media object may have been removed from grooming
              if (m_GroomerInputs.ContainsKey(v.Input)) {
                gi = m_GroomerInputs[v.Input];
                // Violation is how long before the retention cutoff the clip ended, positive when
                // past retention. Example: 7-day retention and a clip that ended 10 days ago give
                // 3 days, while 30-day retention and a clip that ended 20 days ago give minus 10
                // days, so the first is chosen.
                TimeSpan retentionViolation = now.AddDays(-(long)gi.RetentionTime) - v.End;
                // Using >= lets a later candidate win a tie.
                if (retentionViolation >= bestCandidateRetentionViolation) {
                  bestCandidate = v;
                  bestCandidateRetentionViolation = retentionViolation;
                }
              }
            }
          } // lock
          groomingCandidates.Remove(bestCandidate);

          // NOTE: This contains ClipLocking
          string filePath = archiveIndex.GetVideoFileFullPath(bestCandidate);
          if (filePath != null) {
            m_ArchiveIndex.OnFileRemoved(filePath);
            RemoveGroomedFile(filePath);
          }
          else {
            // This should never happen.  If it does, then other components have changed archive
            // without updating index.  Cleanup index.
            m_Logger.Log(TraceModule.Media, TraceLevel.Alert,
              "Unable to locate file {0}.  The file may already have been removed.", bestCandidate.File);
            m_ArchiveIndex.OnFileRemoved(bestCandidate);
          }
          groomedSize += bestCandidate.FileSize;
          Thread.Sleep(1);

          // Now pull next video in the input line.
          string shortInputName = bestCandidate.Input.Substring(bestCandidate.Input.LastIndexOf(':') + 1);
          string shortInputCollection = bestCandidate.Input.Substring(0, bestCandidate.Input.LastIndexOf(':'));
          List<VideoTimeRange> newGroomingCandidates =
            archiveIndex.QueryOldestVideoForInput(shortInputName, shortInputCollection, false, false);
          groomingCandidates.AddRange (newGroomingCandidates);
        }

        m_TotalGroomedSize += groomedSize;
      }
    }

    /// <summary>
    /// Deletes the file, then tries a non-recursive delete of its folder so empty folders
    /// disappear; a non-empty folder throws and that is ignored. Only a failed file delete is
    /// logged.
    /// </summary>
    private void RemoveGroomedFile(string filePath) {
      try {
        File.Delete(filePath);
        // remove parent dir if empty.
        try {
          DirectoryInfo di = new DirectoryInfo(Path.GetDirectoryName(filePath));
          // dont delete non-empty dir
          di.Delete(false);
        }
        catch { }
      }
      catch {
        m_Logger.Log(TraceModule.Media, TraceLevel.Warning, "Unable to delete groomed file: {0}", filePath);
      }
    }

    // Call only while holding caller's ClipLock
    private long GetEffectiveArchiveSize() {
      // Assumption:
      //   multiple groomer storage could be placed on same disk, which can cause false positive StorageFullThreshold.
      //   We find remaining storage size of each drive where groomer storage points.  If drive reports less space
      //   remaining than expected, includes that difference as 'used space' to calculate storage size.
      long currentSize = m_ArchiveIndex.GetTotalArchiveSize();
      long maxSize = GetTotalAllowedStorageSize();

      // Find disk space consumed by other processes
      lock (m_GroomerStorageList) {
        foreach (GroomerStorage gs in m_GroomerStorageList.Values) {
          maxSize -= GetStorageDriveFreeSpace(gs.BasePath);
        }
      }
      // Returns the larger of the index size and the space counted as used across all paths.
      // Example: allowed 500 GB plus 500 GB with 200 GB and 300 GB free gives 500 GB used, so an
      // index size of 400 GB returns 500 GB.
      return Math.Max(currentSize, maxSize);
    }
    #endregion
    
    #region ClipLocking
    // returns successfully locked files
    public List<string> LockClip(List<string> FilesToLock) {
      List<string> successful = new List<string>();
      lock (m_GroomerLock) {
        foreach (string f in FilesToLock) {
          bool b = m_ArchiveIndex.OnFileUserLockUpdated(f, LockState.Locked);
          if (b) {
            successful.Add(f);
          }
        }
        m_ArchiveIndex.ForceCommitIndex();
      }
      return successful;
    }

    /// <summary>
    /// Mirror of LockClip using LockState.Unlocked.
    /// </summary>
    public List<string> UnlockClip(List<string> FilesToUnlock) {
      List<string> successful = new List<string>();
      lock (m_GroomerLock) {
        foreach (string f in FilesToUnlock) {
          bool b = m_ArchiveIndex.OnFileUserLockUpdated(f, LockState.Unlocked);
          if (b) {
            successful.Add(f);
          }
        }
        m_ArchiveIndex.ForceCommitIndex();
      }
      return successful;
    }

    /// <summary>
    /// Removes each file from the index first and deletes it from disk only if the index accepted
    /// the removal. A file whose disk delete fails is logged and left out of the result but stays
    /// out of the index. Unlike RemoveGroomedFile, empty folders are kept.
    /// </summary>
    public List<string> DeleteClip(List<string> FilesToDelete) {
      List<string> successful = new List<string>();
      lock (m_GroomerLock) {
        foreach (string f in FilesToDelete) {
          bool b = m_ArchiveIndex.OnFileRemoved(f);
          if (b) {
            try {
              File.Delete(f);
              successful.Add(f);
            }
            catch {
              m_Logger.Log(TraceModule.Media, TraceLevel.Warning, "Error while deleting file {0}", f);
            }
          }
        }
        m_ArchiveIndex.ForceCommitIndex();
      }
      return successful;
    }
    #endregion

    #region Storage Monitor
    /// <summary>
    /// Returns free space for basePath, asking StorageMonitor at most once per 10 seconds per path.
    /// Example: a reading at t=0 is reused for a call at t=9.9 s, and a call at t=10 s refetches.
    /// </summary>
    private long GetStorageDriveFreeSpace(string basePath) {
      long freeSpace = 0;

      DateTime now = DateTime.Now;
      DateTime lastQueried;
      bool refetch = true;
      if (m_StorageFreeSpaceUpdate.TryGetValue (basePath, out lastQueried)) {
        // check for expiration
        if ((now - lastQueried).TotalSeconds < GROOMING_BASE_PATH_FREE_SPACE_CACHE_VALID_SEC) {
          // cache is valid
          refetch = false;
        }
      }
      if (refetch) {
        // fetch from OS
        freeSpace = StorageMonitor.GetInstance().GetFreeSpace(basePath);
        // save cache
        m_StorageFreeSpaceUpdate [basePath] = now;
        m_StorageFreeSpaceCache [basePath] = freeSpace;
      }
      else {
        // fetch from cache
        freeSpace = m_StorageFreeSpaceCache[basePath];
      }
      return freeSpace;
    }

    /// <summary>
    /// Drops both cached entries for the first cached base path that prefixes Path, forcing the
    /// next reading for that path to refetch; other paths keep their cache.
    /// </summary>
    private void InvalidatePathCache (string Path) {
      List<string> keys = new List<string>(m_StorageFreeSpaceUpdate.Keys);
      for (int i=0; i<keys.Count; i++) {
        if (Path.StartsWith (keys [i])) {
          m_StorageFreeSpaceUpdate.Remove (keys [i]);
          m_StorageFreeSpaceCache.Remove (keys [i]);
          return;
        }
      }
    }

    // returns the larger of archive percent and used space percent (100 - free space percent).
    // ex) if archive = 70%, and free space = 90%, then returned percent = 70.  If archive = 70%
    // and free space = 20%, then returned percent = 100 - 20 = 80.
    private uint GetStorageDrivePercent(string basePath, long allowedSize) {
      long archiveSize = m_ArchiveIndex.GetBasePathArchiveSize(basePath);
      // Both percentages divide by allowedSize, which is never zero because AddGroomingStorage
      // rejects it, and are capped at 100. Example: 100 GB allowed, 40 GB archived and 15 GB free
      // give 40 and 85, so 85 is returned.
      long archivePercent = Math.Min(archiveSize * 100 / allowedSize, 100);
      long freeSpace = GetStorageDriveFreeSpace(basePath);
      long freePercent = Math.Min(freeSpace * 100 / allowedSize, 100);
      return (uint)Math.Max(archivePercent, 100 - freePercent);
    }

    private bool IsStorageDriveFull(string basePath, long allowedSize) {
      // Full at 90 percent or more, measured by the larger of archive share and drive usage.
      bool retval = GetStorageDrivePercent(basePath, allowedSize) >= StorageFullThreshold;
      return retval;
    }
    #endregion

  }
}
