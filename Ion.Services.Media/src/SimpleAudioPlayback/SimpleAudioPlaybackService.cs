/*
 * Plays the audio files listed by the media index service through a native playback source, and
 * can interrupt that playback with a built-in siren alarm. Public calls such as Play, Pause, Next,
 * Prev and Alarm change the shared flags and the playlist index, then drive the native source
 * through the LibWrap calls. A background thread feeds the native source one file at a time from
 * the playlist, or the siren while the alarm is on. Two single-count semaphores hand control
 * between them: starting playback wakes the thread, and stopping waits until the thread reports
 * that playback has ended. Durations come from parsing WAV or MP3 headers, because the thread
 * gives the native source each file's start and end offsets.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using Ion.Services.Media.Common;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Services.Media.Audio;
using Ion.Services.Media.Playback;
using LibWrap = Ion.Services.Media.Playback.LibWrap;

namespace Ion.Services.Media.SimpleAudioPlayback
{
   [System.ComponentModel.DisplayName("Simple Audio Playback Service")]
   [System.ComponentModel.Description("Simple Audio Playback service")]
   [ServiceIdentifier("SimpleMAudioPlaybackService")]
   [ServiceCategory("1733D522-70C8-4222-84A6-9A50653D8F20")]
   [ServiceVersion("1.0")]
   [ServiceConfiguration("Ion.Services.Media.Data.SimpleMediaIndexServiceConfiguration, Ion.Services.Media")]
   [HealthCheck("SimpleMediaIndexService", "SimpleMAudioPlaybackService", "internalservice", "Internal Services", HealthCheckState.unknown)]
   public class SimpleAudioPlaybackService : BaseService, 
                                    ISimpleAudioPlayback,
                                    IEventSubscribers
   {
      /// <summary>
      /// Identifier of the private data store directory where the siren file is written and cached.
      /// </summary>
      private static readonly Guid m_PrivateStore = new Guid("acd9183f-2f61-4d73-8a4f-6548f0c4c1e2");
      private const string m_AlarmFileName = "Siren.Wav";
      private const string m_AlarmFileNameMp3 = "Siren.mp3";
      /// <summary>
      /// Resolved in OnServicesRegistered; the playlist methods and GetPlaylistInfo need it, so
      /// they are only usable after that event.
      /// </summary>
      private ISimpleMediaIndex m_MediaIndex;
      private AudioOutputManagerService m_AudioOutput;
      /// <summary>
      /// Native playback source handle, created in Initialize and released in Shutdown; IntPtr.Zero
      /// means no source, and most helpers then do nothing.
      /// </summary>
      private IntPtr m_Unmanaged = IntPtr.Zero;
      private bool m_Repeat;
      /// <summary>
      /// What the caller asked for: true after Play, false after Pause. It is reported as Playing,
      /// and it decides whether playback resumes after an alarm or after a track change.
      /// </summary>
      private bool m_UserPlay;
      /// <summary>
      /// Whether the native source is actually running: set by InternalPlay and cleared when the
      /// buffering thread receives NotPlaying. It can differ from m_UserPlay, for example while a
      /// pause is still waiting for the stream to end.
      /// </summary>
      private bool m_Playing;
      /// <summary>
      /// While true, the buffering thread feeds the siren instead of the playlist, and user play
      /// and pause calls only record intent.
      /// </summary>
      private bool m_Alarm;
      /// <summary>
      /// Set only when the siren file was written and its header parsed; without it Alarm always
      /// returns false.
      /// </summary>
      private bool m_AlarmPresent;
      private PlaylistEntry m_AlarmFile;
      private int m_CurrentPlaylistIndex;
      /// <summary>
      /// Running start offset in seconds of the file being buffered, passed to the native source
      /// with start plus duration as the end. It grows by each finished file's duration and is
      /// reset to 0 when playback is repositioned.
      /// </summary>
      private int m_CurrentFileStart;
      private ThreadManagerStopHandler m_FileBufferingThreadStopHandler;
      /// <summary>
      /// ThreadManager id of the buffering thread; -1 means no thread, so start and stop are each
      /// done only once.
      /// </summary>
      private int m_FileBufferingThreadId = -1;
      private bool m_FileBufferingLoop = true;
      /// <summary>
      /// Seconds into the interrupted track at which playback resumes after an alarm; -1 means
      /// start from the beginning.
      /// </summary>
      private int m_ElapseSecAlarm = -1;
      /// <summary>
      /// Guards the playlist and the current index against the concurrent public calls, storage
      /// change handling and play information queries.
      /// </summary>
      private object m_PlaylistLock = new object();
      /// <summary>
      /// Initial count 0, maximum 1: InternalPlay releases it to wake the buffering thread, which
      /// waits on it while nothing is playing.
      /// </summary>
      private System.Threading.Semaphore m_PlayStartSem = new Semaphore(0, 1);
      /// <summary>
      /// Initial count 0, maximum 1: the buffering thread releases it when the native source
      /// reports NotPlaying, and InternalStop waits on it for up to 200 ms.
      /// </summary>
      private System.Threading.Semaphore m_PlayStopSem = new Semaphore(0, 1);
      private bool m_InputTriggered;
      private bool m_LogActive;
      private bool m_UseMp3 = true;
      private List<PlaylistEntry> m_Playlist = new List<PlaylistEntry>();
      /// <summary>
      /// Bitrates in bits per second, indexed by row bitrate index minus 1 (header values 1 to 14)
      /// and by a column chosen in ParseMp3FrameHeader from version and layer.
      /// </summary>
      private readonly static int[,] MP3_BITRATE_INDEX =
      {
          {32000, 32000,  32000,  32000,  8000},  /* Index  01 */
          {64000, 48000,  40000,  48000,  16000}, /* Index  02 */
          {96000, 56000,  48000,  56000,  24000}, /* Index  03 */
          {128000,    64000,  56000,  64000,  32000}, /* Index  04 */
          {160000,    80000,  64000,  80000,  40000},     /* Index  05 */
          {192000,    96000,  80000,  96000,  48000},     /* Index  06 */
          {224000,    112000, 96000,  112000, 56000},     /* Index  07 */
          {256000,    128000, 112000, 128000, 64000},     /* Index  08 */
          {288000,    160000, 128000, 144000, 80000},     /* Index  09 */
          {320000,    192000, 160000, 160000, 96000},     /* Index  10 */
          {352000,    224000, 192000, 176000, 112000},    /* Index  11 */
          {384000,    256000, 224000, 192000, 128000},    /* Index  12 */
          {416000,    320000, 256000, 224000, 144000},    /* Index  13 */
          {448000,    384000, 320000, 256000, 160000}     /* Index  14 */
      };
      
      /// <summary>
      /// Layer and version codes as they appear in the two-bit header fields extracted in
      /// ParseMp3FrameHeader; a version field of 1 or a layer field of 0 matches none of them and
      /// makes the header invalid.
      /// </summary>
      private const int LAYER_I = 3;
      private const int LAYER_II = 2;
      private const int LAYER_III = 1;
      private const int VER_1 = 3;
      private const int VER_2 = 2;
      private const int VER_25 = 0;

      #region Life cycle

      /// <summary>
      /// Construct a new SimpleAudioPlayback service.
      /// </summary>
      public SimpleAudioPlaybackService()
      {
      }

      #endregion

      #region BaseService

      /// <summary>
      /// Initialize the service data and cache the alarm file
      /// </summary>
      /// <returns>true is initialization is successful, false otherwise</returns>
      public override bool InitializeDatabase()
      {
         // Writes the embedded siren to the private store once, then parses it to learn its
         // duration. Any exception marks the service critical and fails initialization.
         try
         {
            // Cache alarm file
            DirectoryInfo dirInfo = EnvironmentInfo.GetPrivateDataStoreDirectory(m_PrivateStore, true);
            string alarmFile = string.Empty;

            // With no directory the file path stays empty, so the check below skips caching and
            // the alarm stays unavailable.
            if (null != dirInfo)
            {
               if (m_UseMp3)
               {
                  alarmFile = Path.Combine(dirInfo.FullName, m_AlarmFileNameMp3);
               }
               else
               {
                  alarmFile = Path.Combine(dirInfo.FullName, m_AlarmFileName);
               }

               // An existing file is reused as is, so the resource is written only on the first
               // run or after the file is removed.
               if (!File.Exists(alarmFile))
               {
                  if (m_UseMp3)
                  {
                     // Write mp3 audio file to disk
                     File.WriteAllBytes(alarmFile, Resource.Siren_mp3);
                  }
                  else
                  {
                     // Write wav audio file to disk
                     using (BinaryWriter bin = new BinaryWriter(new FileStream(alarmFile, FileMode.Create, FileAccess.Write)))
                     {
                        // Copies the resource stream in 1024-byte chunks, each time writing only
                        // the bytes actually read, until its position reaches its length.
                        UnmanagedMemoryStream sourceStream = Resource.Siren;
                        int bufferSize = 1024;
                        byte[] data = new byte[bufferSize];

                        while (sourceStream.Position != sourceStream.Length)
                        {
                           int bytesRead = sourceStream.Read(data, 0, bufferSize);
                           bin.Write(data, 0, bytesRead);
                        }
                     }
                  }
               }
            }

            // The alarm is marked present only when the header parses; an unreadable file leaves
            // m_AlarmPresent false without failing initialization.
            if (!string.IsNullOrEmpty(alarmFile) && File.Exists(alarmFile))
            {
               TimeSpan duration;
               uint     sampling;

               if (m_UseMp3)
               {
                  if (GetAudioMp3FileInfo(alarmFile, out duration, out sampling))
                  {
                     // The duration is truncated to whole seconds here, while playlist entries are
                     // rounded.
                     m_AlarmFile = new PlaylistEntry()
                     {
                        Name     = alarmFile,
                        Duration = (int)duration.TotalSeconds
                     };

                     m_AlarmPresent = true;
                  }
               }
               else
               {
                  if (GetAudioWavFileInfo(alarmFile, out duration, out sampling))
                  {
                     m_AlarmFile = new PlaylistEntry()
                     {
                        Name     = alarmFile,
                        Duration = (int)duration.TotalSeconds
                     };

                     m_AlarmPresent = true;
                  }
               }
            }
         }
         catch
         {
            // Critical service identification error
            HealthCheckManager.GetInstance()[Description.Identifier] = Ion.Framework.HealthCheckState.critical;
            HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);
            return false;
         }

         // Only an unknown state is promoted to healthy, so a critical state set elsewhere is
         // kept; errors reading or writing the health state are ignored.
         try
         {
            // If the service is in failed state leave it in that state
            if (HealthCheckManager.GetInstance()[Description.Identifier] == HealthCheckState.unknown)
            {
               HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.healthy;
            }
         }
         catch
         {
         }

         return true;
      }

      /// <summary>
      /// Initialize the service
      /// </summary>
      /// <returns>true is initialization is successful, false otherwise</returns>
      public override bool Initialize()
      {
         // Creates the native source on output 0 of the Sonic board in the chosen format, then
         // starts the buffering thread; any failure marks the service critical and returns false.
         try
         {
            // Initializes service
            base.Initialize();

            // Initialize Unmanaged playback source
            // Sonic board, out 0
            uint streamId = StreamIdGenerator.GetAudioOutputStreamId(BoardInfoBoard.Sonic, 0);

            LibWrap.PlaybackSourceType sourceType;
            if (m_UseMp3)
            {
               sourceType = LibWrap.PlaybackSourceType.Mp3;
            }
            else
            {
               sourceType = LibWrap.PlaybackSourceType.Wav;
            }

            m_Unmanaged = LibWrap.PlaybackSourceCreateInstance(sourceType, streamId);

            // Start disk buffering
            StartFileBuffering();
         }
         catch (Exception e)
         {
            // Critical service identification error
            HealthCheckManager.GetInstance()[Description.Identifier] = Ion.Framework.HealthCheckState.critical;
            HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);
            m_Logger.Log(Ion.Framework.Logging.TraceModule.Service, "Initialization error", e);
            return false;
         }

         // If the service is in failed state leave it in that state
         if (HealthCheckManager.GetInstance()[Description.Identifier] == HealthCheckState.unknown)
         {
            HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.healthy;
         }

         return true;
      }

      /// <summary>
      /// Shutsdown the service.
      /// </summary>
      public override void Shutdown()
      {
         // Stop file buffering
         StopFileBuffering();

         // The buffering thread is stopped first so that it no longer passes this handle to the
         // native source once the instance is deleted.
         LibWrap.PlaybackSourceDeleteInstance(m_Unmanaged);
         m_Unmanaged = IntPtr.Zero;

         // Shutdown service
         base.Shutdown();
      }

      /// <summary>
      /// Validates the service.
      /// </summary>
      /// <returns>always returns true</returns>
      public override bool Validate()
      {
         return true;
      }

      #endregion

      #region ISimpleAudioPlayback

      /// <summary>
      /// Raised after each playlist rebuild with whether any storage is indexed and the number of
      /// entries.
      /// </summary>
      public event SimpleAudioPlayback_PlaylistChanged OnPlaylistChanged;

      /// <summary>
      /// Gets the playlist informations
      /// </summary>
      public void GetPlaylistInfo(ref bool PlaylistValid,
                                  ref int  FileCount)
      {
         // Valid means at least one indexed storage exists, even if none of its files parsed as
         // audio.
         PlaylistValid = (m_MediaIndex.GetIndexedStorages().Count > 0);
         FileCount     = m_Playlist.Count;
      }

      /// <summary>
      /// Starts continue playback of the active scope files.
      /// </summary>
      public bool Play()
      {
         bool ret = true;

         // With an empty playlist nothing changes and false is returned. During an alarm only
         // m_UserPlay is recorded, and it decides whether playback resumes when the alarm ends.
         if (m_Playlist.Count > 0)
         {
            m_UserPlay = true;

            if (!m_Alarm)
            {
               ret = InternalPlay();
            }
         }
         else
         {
            ret = false;
         }

         return ret;
      }

      /// <summary>
      /// Pauses playback of the active scope files.
      /// </summary>
      public bool Pause()
      {
         bool ret = true;

         if (m_Playlist.Count > 0)
         {
            m_UserPlay = false;

            // As with Play, during an alarm only the intent is stored, so the siren keeps
            // sounding.
            if (!m_Alarm)
            {
               ret = InternalPause();
            }
         }
         else
         {
            ret = false;
         }

         return ret;
      }

      /// <summary>
      /// Moves to the next file
      /// </summary>
      public bool Next()
      {
         return InternalNextPrev(true);
      }

      /// <summary>
      /// Moves to the previous file
      /// </summary>
      public bool Prev()
      {
         return InternalNextPrev(false);
      }

      /// <summary>
      /// Sets Repeat state
      /// </summary>
      public bool SetRepeat(bool On)
      {
         bool ret = false;

         if (m_Playlist.Count > 0)
         {
            // The XOR is true only when the requested state differs, so the native repeat flag is
            // updated only on a change; an unchanged request still returns true.
            if (On ^ Repeat)
            {
               this.Repeat = On;
               UpdatePlaybackRepeat();
            }
            
            ret = true;
         }

         return ret;
      }

      /// <summary>
      /// Starts Alarm.
      /// </summary>
      public bool Alarm(bool On)
      {
         bool ret = false;

         // Returns false only when no siren is cached; a request for the current state is a no-op
         // that returns true.
         if (m_AlarmPresent)
         {
            // Three cases: leaving the alarm stops the siren; entering it during playback saves
            // the position and stops; entering it while idle clears any saved position.
            if (On ^ m_Alarm)
            {
               // On or Off
               if (m_Alarm)
               {
                  // We're about to go out of the Alarm mode.
                  // Stop the current playback.
                  this.InternalPause();
                  this.InternalStop();
               }
               else if (m_Playing)
               {
                  // Pause and store the time in the file. The pause we issue here allows the system
                  // to stop the current playing file (if playing normally) so we can reinitialize
                  // it completely after the alarm.
                  this.InternalPause();

                  // The native source is asked which file and elapsed second it reached, because
                  // the buffering thread may have moved past the file the index pointed at when
                  // playback started.
                  int bufferElapse = 0;
                  int totalDuration = 0;
                  string currentFilename = string.Empty;
                  bool playing = false;

                  this.GetPlayInformation(ref bufferElapse, ref totalDuration, ref currentFilename, ref playing);
                  // Syncs the playlist index to the file that was playing, so that playback after
                  // the alarm resumes on it.
                  this.SetCurrentFile(currentFilename);
                  // Saved in seconds; for example 95 means that InternalPlay, called after the
                  // alarm, passes 95 to the native source as the resume point.
                  m_ElapseSecAlarm = bufferElapse;

                  // We pause the playback for the time of the alarm.
                  this.InternalStop();
               }
               else
               {
                  m_ElapseSecAlarm = -1;
               }

               // Set before InternalPlay so that it sees the alarm state: during the alarm it
               // forces repeat and ignores the saved position.
               m_Alarm = On;

               if (On)
               {
                  // Start the alarm
                  LibWrap.PlaybackSourceSetParameters(m_Unmanaged, -1, -1, 100, 100, 0, 0, 1, null);
                  // The buffering thread picks the siren file because m_Alarm is now true, and the
                  // siren loops because the repeat argument is 1.
                  this.InternalPlay();
               }
               else
               {
                  // End of the alarm resuming play.
                  if (m_UserPlay)
                  {
                     // We need to play
                     // This will reactivate the play if the service was playing before the alarm
                     // If stop we will resume at the position we left before the playback.
                     // this will also reactivate the streaming.
                     m_CurrentFileStart = 0;
                     this.InternalPlay();
                     // Cleared after the resume so that later plays start at the beginning of the
                     // file.
                     m_ElapseSecAlarm = -1;
                  }
                  else
                  {
                     // Not resuming: the parameters are reset with the user's repeat flag, and the
                     // saved position is kept until the next InternalPlay uses and clears it.
                     LibWrap.PlaybackSourceSetParameters(m_Unmanaged, -1, -1, 100, 100, 0, 0, this.m_Repeat ? 1 : 0, null);
                     m_CurrentFileStart = 0;
                  }
               }

               ret = true;
            }
            else
            {
               ret = true;
            }
         }

         return ret;
      }

      /// <summary>
      /// Gets audio info
      /// </summary>
      public bool GetPlayInformation(ref int  Elapse,
                                     ref int  Total,
                                     ref string TrackName,
                                     ref bool Playing)
      {
         bool ret = false;

         if (IntPtr.Zero != m_Unmanaged)
         {
            // The native call fills a buffer of up to 255 characters with the current file name
            // and reports the elapsed time in milliseconds, converted to seconds below.
            int bufferLenChar = 255;

            StringBuilder trackName = new StringBuilder(bufferLenChar);

            LibWrap.PlaybackSourceGetPlaybackInfo(m_Unmanaged, ref Elapse, bufferLenChar, trackName);
            TrackName = trackName.ToString();
            Playing = m_UserPlay;
            Elapse = Elapse / 1000;

            lock (m_PlaylistLock)
            {
               Total = 0;

               // While the native source plays, the total is looked up by exact name, and it stays
               // 0 if no entry matches (the siren during an alarm, for instance). Otherwise the
               // current playlist entry is reported with zero elapsed time.
               if ((string.IsNullOrEmpty(TrackName) == false) && m_Playing)
               {
                  ret = true;

                  for (int i = 0; i < m_Playlist.Count; i++)
                  {
                     if (string.Compare(m_Playlist[i].Name, TrackName) == 0)
                     {
                        Total = m_Playlist[i].Duration;
                        break;
                     }
                  }
               }
               else
               {
                  Elapse = 0;

                  if (m_Playlist.Count > 0)
                  {
                     TrackName = m_Playlist[m_CurrentPlaylistIndex].Name;
                     Total = m_Playlist[m_CurrentPlaylistIndex].Duration;
                     ret = true;
                  }
                  else
                  {
                     ret = false;
                  }
               }
            }
         }
         return ret;
      }

      #endregion

      #region Public interface

      /// <summary>
      /// Indicates whether to loop the playlist.
      /// </summary>
      public bool Repeat
      {
         get
         {
            return this.m_Repeat;
         }

         set
         {
            m_Repeat = value;
         }
      }

      /// <summary>
      /// Indicates playing state
      /// </summary>
      public bool Playing
      {
         get
         {
            return m_UserPlay;
         }
      }

      public bool InAlarm
      {
         get
         {
            return m_Alarm;
         }
         set
         {
            m_Alarm = value;
         }
      }

      #endregion

      #region Event Handling

      /// <summary>
      /// Called when logging is activated or deactivated for a module.
      /// </summary>
      /// <param name="sender">The sender of the event.</param>
      /// <param name="topicName">The name of th topic.</param>
      /// <param name="e">The event arguments.</param>
      [EventSubscriber("System/ActivateLog")]
      public void OnActivateLog(object sender, string topicName, EventArgs e)
      {
         EventManagerArgs args = (EventManagerArgs)e;
         string moduleName = args["module"] as string;

         // The module name is compared without regard to case; only the module named audiopb
         // toggles this service's extra logging.
         if (0 == string.Compare(moduleName, "audiopb", true))
         {
            m_LogActive = (bool)args["enable"];
            m_Logger.Log(Ion.Framework.Logging.TraceModule.Hardware,
                         Framework.Logging.TraceLevel.Information,
                         "SimpleAudioPlaybackService: Log Active set to {0}.",
                         m_LogActive);
         }
      }

      /// <summary>
      /// Called when all of the services are registered.
      /// We use this to get notified when a storage changes
      /// </summary>
      /// <param name="sender">The sender of the event.</param>
      /// <param name="topicName">The name of th topic.</param>
      /// <param name="e">The event arguments.</param>
      [EventSubscriber("System/OnServicesRegistered")]
      public void OnServicesRegistered(object sender, string topicName, EventArgs e)
      {
         // Cache required services
         m_MediaIndex = ServiceManager.GetInstance().GetService("SimpleMediaIndexService") as ISimpleMediaIndex;
         // Both services are looked up by name once all services are registered; the media index
         // must be present, since its event is subscribed and the playlist is built right after.
         m_AudioOutput = ServiceManager.GetInstance().GetService("AudioOutputManagerService") as AudioOutputManagerService;
         m_MediaIndex.OnStorageChanged += new SimpleMediaIndex_StorageChangedDelegate(MediaIndex_OnStorageChanged);
         GeneratePlaylistFromIndex();
      }
      
      [EventSubscriber("InputPin/StateChange")]
      public void OnInputStateChanged(object sender, string topicName, EventArgs e)
      {
         EventManagerArgs args = (EventManagerArgs)e;

         // Only events from inputpin_1:0 are inspected, and a state value of on is matched
         // exactly.
         if (0 == string.Compare(args.Source, "inputpin_1:0"))
         {
            bool state = false;
            
            // Event state check
            if (0 == string.Compare("on", Convert.ToString(args["state"])))
            {
               state = true;
            }
         }
      }
      #endregion        

      #region Storage Handling

      private void MediaIndex_OnStorageChanged()
      {
         // Playback is paused and stopped before the playlist is cleared, so that no file from the
         // old list is still being buffered.
         if (m_UserPlay)
         {
            // Pause current playing audio source
            this.InternalPause();
         }

         if (m_Playing)
         {
            // Stop current playing audio soureces
            this.InternalStop();
         }

         // GeneratePlaylistFromIndex takes the same lock again; Monitor locks are re-entrant, so
         // the nested lock does not block.
         lock (m_PlaylistLock)
         {
            // Clear playlist
            m_Playlist.Clear();

            GeneratePlaylistFromIndex();
         }
      }

      /// <summary>
      /// Generate playlist
      /// </summary>
      private void GeneratePlaylistFromIndex()
      {
         // Appends the audio files whose headers parse to the playlist, skipping the rest, then
         // resets the index to the first entry and notifies subscribers.
         lock (m_PlaylistLock)
         {
            IList<string> files = m_MediaIndex.GetFilesForMedia(MediaType.Audio);
            

            for (int i = 0; i < files.Count; ++i)
            {
               TimeSpan duration;
               uint sampling = 0;
               bool ok = false;

               if (m_UseMp3)
               {
                  ok = GetAudioMp3FileInfo(files[i], out duration, out sampling);
               }
               else
               {
                  ok = GetAudioWavFileInfo(files[i], out duration, out sampling);
               }

               if (ok)
               {
                  
                  // The duration is rounded to whole seconds: a file of 250.4 s is stored as 250,
                  // one of 250.6 s as 251.
                  m_Playlist.Add(new PlaylistEntry()
                  {
                     Name     = files[i],
                     Duration = (int)Math.Round(duration.TotalSeconds)
                  });
               }
            }
            m_CurrentPlaylistIndex = 0;
            
            if (null != OnPlaylistChanged)
            {
               OnPlaylistChanged(m_MediaIndex.GetIndexedStorages().Count > 0, m_Playlist.Count);
            }
         }
      }

      #endregion

      #region Internal Helpers

      /// <summary>
      /// Applies repeat and start parameters, marks the source as playing, wakes the buffering
      /// thread, then starts the native playback; m_Playing is cleared again if the native play
      /// fails.
      /// </summary>
      private bool InternalPlay()
      {
         bool ret = false;

         if (m_LogActive)
         {
            m_Logger.Log(Ion.Framework.Logging.TraceModule.Hardware,
                         Framework.Logging.TraceLevel.Information,
                         "SapSvc: InternalPlay");
         }

         UpdatePlaybackRepeat();

         if (IntPtr.Zero != m_Unmanaged)
         {
            // The saved position is passed only outside an alarm; the repeat argument is 1 during
            // an alarm or when the user enabled repeat.
            LibWrap.PlaybackSourceSetParameters(m_Unmanaged, m_Alarm ? -1 : m_ElapseSecAlarm, -1, 100, 100, 0, 0, (m_Repeat || m_Alarm) ? 1 : 0, null);
            if (!m_Alarm)
            {
               m_ElapseSecAlarm = -1;
            }
            
            // Set before the semaphore is released so that the woken buffering thread sees
            // m_Playing and starts feeding files.
            m_Playing = true;
            try
            {
               // Release throws on a semaphore already at its maximum count of one, which the
               // empty catch absorbs when a wake-up is still pending.
               m_PlayStartSem.Release();
            }
            catch
            {
            }
          
            ret = LibWrap.PlaybackSourcePlay(m_Unmanaged);
            
            // The stream is activated only after the native play succeeds.
            if (ret)
            {
               /* Activate playback */
               LibWrap.PlaybackSourceActivateStream(m_Unmanaged);
            }
            else
            {
               m_Playing = false;
            }
         }

         return ret;
      }

      /// <summary>
      /// Pauses the native source if one exists; false when there is none or the native call fails.
      /// </summary>
      private bool InternalPause()
      {
         bool ret = false;

         if (m_LogActive)
         {
            m_Logger.Log(Ion.Framework.Logging.TraceModule.Hardware,
                         Framework.Logging.TraceLevel.Information,
                         "SapSvc: InternalPause");
         }

         if (IntPtr.Zero != m_Unmanaged)
         {
            ret = LibWrap.PlaybackSourcePause(m_Unmanaged);
         }

         return ret;
      }

      /// <summary>
      /// Closes the native source and then waits up to 200 ms for the buffering thread to confirm
      /// NotPlaying; a timeout is logged and returns false.
      /// </summary>
      private bool InternalStop()
      {
         bool ret = true;

         if (m_LogActive)
         {
            m_Logger.Log(Ion.Framework.Logging.TraceModule.Hardware,
                         Framework.Logging.TraceLevel.Information,
                         "SapSvc: InternalStop");
         }

         // ret starts true, so the close always runs.
         if (ret)
         {
            /* Close empties queues */
            ret = LibWrap.PlaybackSourceClose(m_Unmanaged);
         }

         if (ret)
         {
            ret = m_PlayStopSem.WaitOne(200);

            // If timeout wait fails
            if (false == ret)
            {
               m_Logger.Log(Ion.Framework.Logging.TraceModule.Hardware,
                            Framework.Logging.TraceLevel.Information,
                            "SapSvc: m_PlayStopSem wait failed");
            }
         }

         return ret;
      }

      /// <summary>
      /// Outside an alarm, stops playback, syncs the index to the file actually playing, moves one
      /// step, resets the position and offset, and resumes if the user was playing. During an alarm
      /// only the index moves, and it takes effect when the alarm ends.
      /// </summary>
      private bool InternalNextPrev(bool Next)
      {
         bool ret = false;

         if (m_LogActive)
         {
            m_Logger.Log(Ion.Framework.Logging.TraceModule.Hardware,
                         Framework.Logging.TraceLevel.Information,
                         "SapSvc: InternalNextPrev {0}", Next);
         }

         if ((m_Playlist.Count > 0) && (IntPtr.Zero != m_Unmanaged))
         {
            if (!m_Alarm)
            {
               // Captured before the stop, because InternalStop lets the buffering thread clear
               // m_Playing.
               bool waslPlaying = m_Playing;

               ret = true;
               if (m_UserPlay)
               {
                  ret = InternalPause();
               }

               // A failed pause or a stop timeout skips the index move and returns false.
               if (ret && m_Playing)
               {
                  ret = InternalStop();
               }

               if (ret)
               {
                  // The index is synced to the file reported by the native source, because the
                  // buffering thread may have advanced through several entries since play started.
                  if (waslPlaying)
                  {
                     // We get current playing file and set the playlist
                     // index to this file.
                     int bufferLenChar = 255;
                     StringBuilder filename = new StringBuilder(bufferLenChar);
                     int elapse = 0;

                     LibWrap.PlaybackSourceGetPlaybackInfo(m_Unmanaged, ref elapse, bufferLenChar, filename);
                     SetCurrentFile(filename.ToString());
                  }

                  // The index wraps at both ends: with 3 entries, next from index 2 gives 0 and
                  // previous from 0 gives 2.
                  if (Next)
                  {
                     /* Go to next file */
                     GotoNextFile();
                  }
                  else
                  {
                     /* Goto previous file */
                     GotoPrevFile();
                  }

                  /* Reset elapse */
                  LibWrap.PlaybackSourceSetParameters(m_Unmanaged, -1, -1, 100, 100, 0, 0, m_Repeat ? 1 : 0, null);
                  // The saved alarm position and the running offset are cleared so the new file
                  // starts at its beginning.
                  m_ElapseSecAlarm = -1;
                  m_CurrentFileStart = 0;

                  if (m_UserPlay)
                  {
                     ret = InternalPlay();
                  }
               }
            }
            else
            {
               // During an alarm the siren keeps playing; only the index moves and any saved
               // position is dropped, so that playback after the alarm begins the chosen file from
               // its start.
               ret = true;
               if (Next)
               {
                  /* Go to next file */
                  GotoNextFile();
               }
               else
               {
                  /* Goto previous file */
                  GotoPrevFile();
               }

               m_ElapseSecAlarm = -1;
            }
         }

         return ret;
      }

      /// <summary>
      /// Updates the playback repeat status.
      /// </summary>
      private void UpdatePlaybackRepeat()
      {
         if (IntPtr.Zero != m_Unmanaged)
         {
            LibWrap.PlaybackSourceSetRepeat(m_Unmanaged, m_Repeat ? 1 : 0);
         }
      }
      
      /// <summary>
      /// Moves the index to the first entry whose name matches exactly and with case; an unmatched
      /// name, such as an empty one, leaves the index unchanged.
      /// </summary>
      private void SetCurrentFile(string CurrentFile)
      {
         lock (m_PlaylistLock)
         {
            int foundIdx = -1;

            for (int i = 0; (i < m_Playlist.Count) && (foundIdx == -1); i++)
            {
               if (string.Compare(CurrentFile, m_Playlist[i].Name) == 0)
               {
                  foundIdx = i;
               }
            }

            if (foundIdx != -1)
            {
               m_CurrentPlaylistIndex = foundIdx;
            }
         }
      }

      /// <summary>
      /// Advances the index, wrapping to 0 past the last entry.
      /// </summary>
      private void GotoNextFile()
      {
         lock (m_PlaylistLock)
         {
            m_CurrentPlaylistIndex++;
            if (m_CurrentPlaylistIndex >= m_Playlist.Count)
            {
               m_CurrentPlaylistIndex = 0;
            }
         }
      }

      /// <summary>
      /// Moves the index back, wrapping from 0 to the last entry.
      /// </summary>
      private void GotoPrevFile()
      {
         lock (m_PlaylistLock)
         {
            if (m_CurrentPlaylistIndex == 0)
            {
               m_CurrentPlaylistIndex = m_Playlist.Count - 1;
            }
            else
            {
               m_CurrentPlaylistIndex--;
            }
         }
      }

      /// <summary>
      /// Starts buffering playlist file to Unmanaged playback source
      /// </summary>
      private void StartFileBuffering()
      {
         // The stop handler is created once and reused; a thread is created only if none is
         // running, with the loop flag set before it starts.
         if (m_FileBufferingThreadStopHandler == null)
         {
            m_FileBufferingThreadStopHandler = new ThreadManagerStopHandler(FileBufferingThreadStop);
         }

         if (-1 == m_FileBufferingThreadId)
         {
            m_FileBufferingLoop = true;
            m_FileBufferingThreadId = ThreadManager.GetInstance().CreateThread("DiskWatch", FileBuffering, true, m_FileBufferingThreadStopHandler);
         }
      }

      /// <summary>
      /// Stop buffering
      /// </summary>
      private void StopFileBuffering()
      {
         // The loop flag is cleared before StopThread so that both the loop and the stop handler
         // see that stopping was requested; StopThread is given 500 ms.
         if (m_FileBufferingThreadId != -1)
         {
            m_FileBufferingLoop = false;
            ThreadManager.GetInstance().StopThread(m_FileBufferingThreadId, 500);
            m_FileBufferingThreadId = -1;
         }
      }

      /// <summary>
      /// FileBuffering thread unblocking stop handler
      /// </summary>
      private bool FileBufferingThreadStop(int threadId, Exception e)
      {
         // Returns true only after the loop flag was cleared, that is, only for a stop requested
         // through StopFileBuffering.
         if (m_FileBufferingLoop == false)
         {
            return true;
         }

         return false;
      }

      /// <summary>
      /// Buffers file to unmanaged playback source
      /// </summary>
      private void FileBuffering()
      {
         // Each pass hands one file to the native source and reacts to its answer; errors are
         // logged and the loop continues until the flag is cleared.
         while (m_FileBufferingLoop)
         {
            try
            {
               bool semaph = false;
               // While idle the thread waits up to 2.5 s for a start signal, so it rechecks the
               // loop flag at least that often.
               if (!m_Playing)
               {
                  semaph = m_PlayStartSem.WaitOne(2500);
               }

               if ((m_Playing || semaph) && IntPtr.Zero != m_Unmanaged)
               {
                  PlaylistEntry currFile;

                  // The file comes from the playlist at the current index, or the siren during an
                  // alarm.
                  if (!m_Alarm)
                  {
                     currFile  = m_Playlist[m_CurrentPlaylistIndex];
                  }
                  else
                  {
                     currFile = this.m_AlarmFile;
                  }

                  // Passes the running offset as the start and the offset plus the file's duration
                  // as the end. For example, after two finished files of 180 s and 200 s, a third
                  // file of 150 s is given 380 to 530.
                  LibWrap.PlaybackBuffering bufferResp = LibWrap.PlaybackBufferringSetFile(m_Unmanaged, m_CurrentFileStart, m_CurrentFileStart + currFile.Duration, currFile.Name);
                  switch (bufferResp)
                  {
                     // The native source has moved on: the offset grows by this file's duration,
                     // and the playlist advances except during an alarm, where the siren is fed
                     // again.
                     case LibWrap.PlaybackBuffering.NextVideoFile:
                        m_CurrentFileStart += currFile.Duration;
                        if (!m_Alarm)
                        {
                           GotoNextFile();
                        }
                        break;

                     // Only the index steps back here; the running offset is left as is.
                     case LibWrap.PlaybackBuffering.PreviousVideoFile:
                        {
                           if (!m_Alarm)
                           {
                              GotoPrevFile();
                           }
                        }
                        break;
                  
                     // Playback ended: the flag is cleared so the loop returns to waiting, and
                     // InternalStop is signalled.
                     case LibWrap.PlaybackBuffering.NotPlaying:
                        m_Playing = false;
                        try
                        {
                           m_PlayStopSem.Release();
                        }
                        catch
                        {
                        }
                        break;
                  }
               }
            }
            catch (Exception e)
            {
               m_Logger.Log(Framework.Logging.TraceModule.Playback, e);
            }
         }
      }


      /// <summary>
      /// Get audio information
      /// </summary>
      private bool GetAudioWavFileInfo(string    Filename,
                                       out TimeSpan Duration,
                                       out uint  Sampling)
      {
         // Checks the RIFF and WAVE ids and that the RIFF size plus 8 equals the file length, then
         // reads the fmt, optional fact and data chunks in that order. Any mismatch, short read or
         // exception yields false.
         bool valid = true;
         Duration = new TimeSpan();
         Sampling = 0;

         FileInfo fileInfoObj = new FileInfo(Filename);

         FileStream fileStream = null;
         BinaryReader binReader = null;
         try
         {
            fileStream = File.OpenRead(Filename);
            binReader = new BinaryReader(fileStream);

            // ReadBytes returns fewer bytes at end of file; indexing a short array throws, which
            // the catch turns into false.
            byte[] part = binReader.ReadBytes(4);
            if (part[0] == 'R' && part[1] == 'I' && part[2] == 'F' && part[3] == 'F')
            {
               if (binReader.ReadInt32() + 8 == fileInfoObj.Length)
               {
                  part = binReader.ReadBytes(4);
                  if (part[0] == 'W' && part[1] == 'A' && part[2] == 'V' && part[3] == 'E')
                  {
                  }
                  else
                  {
                     valid = false;
                  }
               }
               else
               {
                  valid = false;
               }
            }
            else
            {
               valid = false;
            }

            uint formatTag = 0;
            uint sampling = 0;
            uint byteSize = 0;
            uint dataSize = 0;

            if (valid)
            {
               part = binReader.ReadBytes(4);
               if (part[0] == 'f' && part[1] == 'm' && part[2] == 't' && part[3] == ' ')
               {
                  int chunkSize = binReader.ReadInt32();
                  // Of the fmt fields the code keeps the format tag, the sample rate and the block
                  // size, skipping the channel count, bytes per second and bits per sample; a
                  // longer chunk has its extra bytes skipped using the 16-bit size that follows.
                  if (chunkSize >= 16)
                  {
                     formatTag = binReader.ReadUInt16();
                     binReader.ReadUInt16();
                     sampling = binReader.ReadUInt32();
                     binReader.ReadUInt32();
                     byteSize = binReader.ReadUInt16();
                     binReader.ReadUInt16();
                     if (chunkSize > 16)
                     {
                        int skipBytes = binReader.ReadUInt16();
                        fileStream.Seek(skipBytes, SeekOrigin.Current);
                     }
                  }
                  else
                  {
                     valid = false;
                  }
               }
               else
               {
                  valid = false;
               }
            }

            // Formats other than PCM must be followed by a fact chunk, which is skipped before the
            // data chunk.
            if (valid && formatTag != WaveFormat.PCM)
            {
               part = binReader.ReadBytes(4);
               if (part[0] == 'f' && part[1] == 'a' && part[2] == 'c' && part[3] == 't')
               {
                  uint chunkSize = binReader.ReadUInt32();
                  fileStream.Seek(chunkSize, SeekOrigin.Current);
               }
               else
               {
                  valid = false;
               }
            }

            if (valid)
            {
               part = binReader.ReadBytes(4);
               if (part[0] == 'd' && part[1] == 'a' && part[2] == 't' && part[3] == 'a')
               {
                  dataSize = binReader.ReadUInt32();
                  // A data size larger than the bytes left after the header makes the file
                  // invalid.
                  if (dataSize > fileInfoObj.Length - fileStream.Position)
                  {
                     valid = false;
                  }
               }
               else
               {
                  valid = false;
               }
            }

            // Only PCM, A-law and mu-law data are accepted.
            if (valid && Ion.Services.Media.Playback.WaveFormat.PCM != formatTag && Ion.Services.Media.Playback.WaveFormat.ALAW != formatTag && Ion.Services.Media.Playback.WaveFormat.ULAW != formatTag)
            {
               // We only support PCM, ALAW or ULAW
               valid = false;
            }

            if (valid)
            {
               Sampling  = sampling;

               // Blocks times 1000 divided by the sample rate: 1,764,000 data bytes with 4-byte
               // blocks at 44100 Hz give 441,000 blocks and 10,000 ms. A zero block size or rate
               // throws and yields false.
               uint audioDurationMseconds = (uint)((dataSize / byteSize * 1000ul) / sampling);
               Duration  = TimeSpan.FromMilliseconds(audioDurationMseconds);
            }
         }
         catch (Exception exp)
         {
            m_Logger.Log(Framework.Logging.TraceModule.Hardware, exp);
            valid = false;
         }
         finally
         {
            // Closing the reader also closes the stream under it; the stream is closed directly
            // only when the reader was never created.
            if (null != binReader)
            {
               binReader.Close();
            }
            else if (null != fileStream)
            {
               fileStream.Close();
            }
         }

         return valid;
      }

      private bool GetAudioMp3FileInfo(string    Filename,
                                       out TimeSpan Duration,
                                       out uint  Sampling)
      {
         bool valid = true;
         Duration = new TimeSpan();
         Sampling = 0;

         FileInfo fileInfoObj = new FileInfo(Filename);

         FileStream fileStream = null;
         BinaryReader binReader = null;
         try
         {
            // Estimates the duration from the first frame's bitrate and the file size minus any
            // ID3 header, ID3v1 and TAG+ trailer and APE tag; the sample rate comes from the same
            // frame header.
            int idHeaderSize = 0;
            int idTagSize = 0;    // length of ID3v1 tag in bytes
            int pcoTagSize = 0;   // length of APE tag in bytes
            
            fileStream = File.OpenRead(Filename);
            binReader = new BinaryReader(fileStream);

            byte[] part = binReader.ReadBytes(3);

            // Check for Header Signature
            // Because we use Frame length, we don't care about the other header info
            // but we just need to see if the file has at the beginning our "ID3"
            // ID3 (TAG) data
            if (part[0] == 'I' && part[1] == 'D' && part[2] == '3')
            {
               fileStream.Seek(3, SeekOrigin.Current); // Skip version
               char[] bts = binReader.ReadChars(4);
               // Combines four 7-bit groups into the tag body size, and adds the 10-byte tag
               // header to skip to the first frame.
               int size = (bts[0] << 21) | (bts[1] << 14) | (bts[2] << 7) | bts[3];
               idHeaderSize = 10 + size;
            }

            fileStream.Seek(idHeaderSize, SeekOrigin.Begin);

            // Check first packed frame for header
            byte[] buf = binReader.ReadBytes(4);
            // The four bytes are assembled big-endian into one header word for
            // ParseMp3FrameHeader.
            uint header = ((uint)buf[0] << 24) | ((uint)buf[1] << 16) | ((uint)buf[2] << 8) | (uint)(buf[3] << 0);
            valid = ParseMp3FrameHeader(header, out Sampling, out uint bitrate);

            // The tag checks at the end run even when the header was invalid, and their result is
            // used only if it was valid.
            fileStream.Seek(-128, SeekOrigin.End);

            // Check if last 3 bytes are "TAG"
            part = binReader.ReadBytes(3);
            // A 128-byte trailer starting with TAG is counted, and a 227-byte TAG+ block placed
            // just before it is counted as well, for 355 bytes in total.
            if (part[0] == 'T' && part[1] == 'A' && part[2] == 'G')
            {
               // New tag found
               idTagSize = 128;

               // A TAG+ ,227 bytes before the end of the file,
               // starts after an ID3v1 tag if such a tag exists, and the MP3
               // player should check there first.
               fileStream.Seek(-227 - idTagSize, SeekOrigin.End);
               part = binReader.ReadBytes(4);
               if (part[0] == 'T' && part[1] == 'A' && part[2] == 'G' && part[3] == '+')
               {
                  // Extended TAG data
                  idTagSize += 227; // So total tag size will be (128 + 227) = 355
               }
            }

            // Read bytes 32 before, from the actual end of the valid data file
            // Check if its an APE tag footer (starts with APETAGEX)
            fileStream.Seek(-32 - idTagSize, SeekOrigin.End);
            // The APE footer is looked for in the last 32 bytes before any ID3v1 data; its
            // little-endian length at bytes 12 to 15, plus the 32-byte footer, is excluded from
            // the audio size.
            part = binReader.ReadBytes(32);
            if (part[0] == 'A' && part[1] == 'P' && part[2] == 'E' && part[3] == 'T' && part[4] == 'A' && part[5] == 'G' && part[6] == 'E' && part[7] == 'X')
            {
               // APE tag found
               uint len = (part[12] | ((uint)part[13] << 8) | ((uint)part[14] << 16) | ((uint)part[15] << 24));
               pcoTagSize = 32 + (int)len;
            }

            if (valid)
            {
               // Converts bits per second to bytes per millisecond: 128000 becomes 16.
               int sampling   = (int)(bitrate / 8 / 1000);
               // Audio bytes divided by bytes per millisecond: 4,000,000 bytes at 16 bytes per ms
               // give 250,000 ms, or 250 s.
               int audioDuration = (int)(fileInfoObj.Length - (idHeaderSize + idTagSize + pcoTagSize)) / sampling;
               Duration       = TimeSpan.FromMilliseconds(audioDuration);
            }
         }
         catch (Exception exp)
         {
            m_Logger.Log(Framework.Logging.TraceModule.Hardware, exp);
            valid = false;
         }
         finally
         {
            if (null != binReader)
            {
               binReader.Close();
            }
            else if (null != fileStream)
            {
               fileStream.Close();
            }
         }

         return valid;
      }

      /// <summary>
      /// Parse MP3 frame Header
      /// </summary>
      private bool ParseMp3FrameHeader(uint    Header,
                                       out uint Sampling,
                                       out uint Bitrate)
      {
         bool valid = true;
         Sampling = 0;
         Bitrate = 0;

         // Invalid 11 bits
         if ((Header & 0xffe00000) != 0xffe00000)
         {
            valid = false;
         }

         // The fields are extracted even when the check above failed, but they are used only while
         // valid stays true.
         uint layerIndex = (Header >> 17) & 0x03;
         uint bitrateIndex = (Header >> 12) & 0x0F;
         uint samplingRateIndex = (Header >> 10) & 0x03;     
         uint version = (Header >> 19) & 0x03;

         if (valid)
         {
            // Sample rate by rate index and version: index 0 gives 44100, 22050 or 11025 Hz; index
            // 3 and the unlisted version 1 are invalid.
            if (samplingRateIndex == 0)
            {
               if (version == VER_1) // MPEG 1
               {
                  Sampling = 44100;
               }
               else if (version == VER_2) // MPEG 2
               {
                  Sampling = 22050;
               }
               else if (version == VER_25) // MPEG 2.5
               {
                  Sampling = 11025;
               }
               else
               {
                  valid = false;
               }
            }
            else if (samplingRateIndex == 1)
            {
               if (version == VER_1) // MPEG 1
               {
                  Sampling = 48000;
               }
               else if (version == VER_2) // MPEG 2
               {
                  Sampling = 24000;
               }
               else if (version == VER_25) // MPEG 2.5
               {
                  Sampling = 12000;
               }
               else
               {
                  valid = false;
               }
            }
            else if (samplingRateIndex == 2)
            {
               if (version == VER_1) // MPEG 1
               {
                  Sampling = 32000;
               }
               else if (version == VER_2) // MPEG 2
               {
                  Sampling = 16000;
               }
               else if (version == VER_25) // MPEG 2.5
               {
                  Sampling = 8000;
               }
               else
               {
                  valid = false;
               }
            }
            else
            {
               valid = false;
            }
         }

         int index = 0;
         if (valid)
         {
            if (version == VER_1 && layerIndex == LAYER_I)
            {
               index = 0;
            }
            else if (version == VER_1 && layerIndex == LAYER_II)
            {
               index = 1;
            }
            else if (version == VER_1 && layerIndex == LAYER_III)
            {
               index = 2;
            }
            else if ((version == VER_2 || version == VER_25) && layerIndex == LAYER_I)
            {
               index = 3;
            }
            else if ((version == VER_2 || version == VER_25) && (layerIndex == LAYER_II || layerIndex == LAYER_III))
            {
               index = 4;
            }
            else
            {
               valid = false;
            }
         }

         // Bitrate indices 0 and 15 are rejected. For example, header 0xFFFB9064 has version 3,
         // layer 1 and bitrate index 9, so row 8 of column 2 gives 128000 with a 44100 Hz rate
         // index of 0.
         if (valid)
         {
            // Skip upper and lower bounds
            if (bitrateIndex == 0 || bitrateIndex == 15)
            {
               valid = false;
            }
            else
            {
               Bitrate = (uint)(MP3_BITRATE_INDEX[bitrateIndex - 1, index]);
            }
         }

         return valid;
      }


      #endregion

      #region IEventSubscribers

      /// <summary>
      /// Get the services event subscribers.
      /// </summary>
      /// <returns>
      /// A list of services event subscribers.
      /// </returns>
      public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
      {
         // Lists the same three topics and handlers that the EventSubscriber attributes on those
         // methods name.
         List<EventSubscriberAttribute> EventSubList = new List<EventSubscriberAttribute>();

         EventSubList.Add(new EventSubscriberAttribute("System/ActivateLog", OnActivateLog));
         EventSubList.Add(new EventSubscriberAttribute("System/OnServicesRegistered", OnServicesRegistered));
         EventSubList.Add(new EventSubscriberAttribute("InputPin/StateChange", OnInputStateChanged));

         return (EventSubList.GetEnumerator());
      }

      #endregion

      /// <summary>
      /// A file of the playlist with its duration in seconds.
      /// </summary>
      private class PlaylistEntry
      {
         public string Name;
         /// <summary>
         /// Whole seconds; InitializeDatabase truncates and GeneratePlaylistFromIndex rounds.
         /// </summary>
         public int Duration;
      }
   }
}
