/*
 * Builds and keeps in sync the in-memory ONVIF recording configurations, recording jobs, recording
 * tracks and text OSD settings of the service, using the service manager's property store and the
 * cached media profiles. Recording configurations come from the inputs reported by the video
 * archive index, and recording jobs come from the "videoinput_" property instances. Tracks come
 * from the video and audio encoders of each recording's media profile. Each of these is linked to
 * a profile through GetFixedMediaProfile, using the input's ".recording.encoderrecorded" value.
 * The shared dictionaries m_Recordings, m_RecordingJobs, m_RecordingTracks and m_OSDs are read and
 * written under s_Lock, and the nested Add calls inside the Update methods take the same lock
 * again, which C# lock allows on the same thread.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.OnVif.Client;
using Ion.Services.Cloud.Common;
using Ion.Services.Core.Common;
using Ion.Services.Media.Common;
using Ion.Services.Ports.Common;
using Ion.Services.Web.OnVif.Common;
using Ion.Services.Web.OnVif.Media2.Common;
using Ion.Services.Web.OnVif.Recording;
using Ion.Soap.Common;
using Ion.Services.Web.OnVif.Device;


namespace Ion.Services.Web
{
    public partial class OnVifService : BaseService, IOnVifService, IOnVifServiceMedia, IOnVifServicePtz, IOnVifServiceRecording, IOnVifServiceIo, IOnVifServiceAnalytic
    {
        #region Internal

        /// <summary>
        /// Creates a recording configuration for a token of at least three colon-separated parts
        /// and stores it in m_Recordings under the full token. The first two parts form the
        /// property prefix and the third must match the device serial number. Invalid tokens raise
        /// InvalidToken or NoConfig SOAP faults. When no fixed profile matches, nothing is stored
        /// and no error is raised.
        /// </summary>
        private void AddRecordingConfiguration(string token)
        {
            lock(s_Lock)
            {
                IServiceManager sm = ServiceManager.GetInstance();

                // RemoveEmptyEntries drops empty segments, so "a::b:c" yields three parts, not
                // four.
                string[] sp = token.Split(new Char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);

                if(sp.Length < 3)
                {
                    throw new SoapException("AddRecordingConfiguration", SoapErrorCode.Receiver, SoapErrorSubCode.ActionNotSupported, SoapErrorSubSubCode.InvalidToken, SoapFaultDetail.InvalidToken);
                }

                // The first two segments rejoined with ':' form the prefix of every per-input
                // property read below.
                string pValue = sp[0] + ":" + sp[1];

                PropertyDescription serialNum = sm.GetPropertyDescription("system.serialnum");
                // Case-insensitive compare, so a serial segment in lower case, as built for
                // recording job tokens, still matches.
                if(string.Compare(sp[2], Convert.ToString(serialNum.Value), true) != 0)
                {
                    throw new SoapException("AddRecordingConfiguration", SoapErrorCode.Receiver, SoapErrorSubCode.ActionNotSupported, SoapErrorSubSubCode.InvalidToken, SoapFaultDetail.InvalidToken);
                }

                // The ".enabled" property is only checked for existence; its value is not read.
                PropertyDescription recordingEnabled = sm.GetPropertyDescription(pValue + ".enabled");
                if(recordingEnabled == null)
                {
                    throw new SoapException("AddRecordingConfiguration", SoapErrorCode.Receiver, SoapErrorSubCode.ActionNotSupported, SoapErrorSubSubCode.InvalidToken, SoapFaultDetail.InvalidToken);
                }

                sp = token.Split(new Char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);

                if(sp.Length < 2)
                {
                    throw new SoapException("AddRecordingConfiguration", SoapErrorCode.Receiver, SoapErrorSubCode.ActionNotSupported, SoapErrorSubSubCode.ConfigModify, SoapFaultDetail.NoConfig);
                }

                // The encoderrecorded value names the encoder whose fixed profile becomes the
                // recording source.
                PropertyDescription recordingProfileRecord = sm.GetPropertyDescription(sp[0] + ":" + sp[1] + ".recording.encoderrecorded");
                if(recordingProfileRecord == null)
                {
                    throw new SoapException("AddRecordingConfiguration", SoapErrorCode.Receiver, SoapErrorSubCode.ActionNotSupported, SoapErrorSubSubCode.ConfigModify, SoapFaultDetail.NoConfig);
                }

                // Encoder token is prefix + "." + encoderrecorded value; for prefix "a:b" and
                // value "1" it is "a:b.1".
                string encoderToken = sp[0] + ":" + sp[1] + "." + Convert.ToString(recordingProfileRecord.Value);

                // A null profile ends the method silently, leaving the token out of m_Recordings.
                MediaProfile profile = GetFixedMediaProfile(encoderToken);
                if(profile != null)
                {
                    RecordingConfiguration recording = new RecordingConfiguration();

                    // SourceId holds the profile token, which UpdateTrackConfiguration later uses
                    // to fetch the profile from the media service.
                    recording.Source = new RecordingSourceInformation()
                    {
                        SourceId = profile.token,
                        Name = "Internal input " + sp[0],
                        Location = String.Empty,
                        Address = String.Empty,
                    };

                    recording.Source.Description = recording.Source.Name;

                    recording.Content = recording.Source.Name;

                    // "PT0S" is an ISO 8601 duration of zero seconds, used when no retention
                    // property exists.
                    string retentionTime = "PT0S";
                    PropertyDescription recordingRetention = sm.GetPropertyDescription(sp[0] + ":" + sp[1] + ".recording.retentiontime");

                    if(recordingRetention != null)
                    {
                        // The property value is taken as days: a value of 7 gives 7 * 86400 =
                        // 604800 and the string "PT604800S".
                        retentionTime = string.Format("PT{0}S", Convert.ToInt32(recordingRetention.Value) * 86400);
                    }

                    recording.MaximumRetentionTime = retentionTime;

                    // Dictionary.Add throws on a duplicate key, so callers first check with
                    // TryGetValue that the token is absent.
                    m_Recordings.Add(token, recording);
                }
            }
        }

        /// <summary>
        /// With an empty token, syncs m_Recordings against the inputs in the video archive index
        /// and refreshes retention on all of them. With a token, adds that recording if it is
        /// missing and refreshes only its retention.
        /// </summary>
        public void UpdateRecordingConfiguration(string token)
        {
            lock(s_Lock)
            {
                IServiceManager sm = ServiceManager.GetInstance();

                List<string> toUpdateRecordingConfigurationKeys = new List<string>();

                // Full sync path: gather the inputs, add new ones, then drop recordings whose
                // input was not reported.
                if(String.IsNullOrEmpty(token))
                {
                    List<string> inputs = new List<String>();

                    // A positive board id limits the query to that board's archive index;
                    // otherwise every archive index instance is queried.
                    int boardId = GetCurrentBoardIdFromCallContext();

                    if(boardId > 0)
                    {
                        IVideoArchiveIndexSearch videoArchiveIndex = Ion.Framework.VideoArchive.VideoArchiveIndex.GetArchiveIndexSearchInstance(boardId);

                        if(videoArchiveIndex != null)
                        {
                            inputs.AddRange(videoArchiveIndex.QueryVideoForInputs());
                        }
                    }
                    else
                    {
                        ///////////////////////////////////////////////////////
                        // Query all the possible devices and their properties
                        Ion.Framework.VideoArchive.VideoArchiveIndex.GetArchiveIndexSearchInstance()         
                        .ForEach(x => inputs.AddRange(x.QueryVideoForInputs()));
                    }
                                 
                    // Starts as every known recording token; each token still reported by an input
                    // is struck off, and what remains is deleted.
                    List<string> recordingsToRemove = new List<string>(m_Recordings.Keys);

                    inputs.ForEach
                    (
                        x =>
                        {
                            RecordingConfiguration recording;
                            // A SoapException from AddRecordingConfiguration for a bad input token
                            // propagates out of ForEach and stops the whole sync.
                            if(!m_Recordings.TryGetValue(x, out recording))
                            {
                                AddRecordingConfiguration(x);
                            }
                            else
                            {
                                recordingsToRemove.Remove(x);
                            }
                        }
                    );

                    // Keys are copied before the stale ones are removed, so the update loop below
                    // may see removed keys; its TryGetValue check skips them.
                    toUpdateRecordingConfigurationKeys.AddRange(m_Recordings.Keys);
                    // Removal runs after the ForEach over inputs, so the dictionary is not changed
                    // while its keys are being compared.
                    recordingsToRemove.ForEach(x => m_Recordings.Remove(x));
                }
                else
                {
                    RecordingConfiguration recording;
                    // The token is queued for the retention refresh even if adding failed to store
                    // it; the TryGetValue in the loop then skips it.
                    if(!m_Recordings.TryGetValue(token, out recording))
                    {
                        AddRecordingConfiguration(token);
                    }
                    toUpdateRecordingConfigurationKeys.Add(token);
                }

                /////////////////////////////////////////////////////////////
                // Now update all keys we chould have
                toUpdateRecordingConfigurationKeys.ForEach
                (
                   x =>
                   {
                       RecordingConfiguration recording;

                       // Every key in m_Recordings passed the three-part check in
                       // AddRecordingConfiguration, so sp[0] and sp[1] exist below.
                       if(m_Recordings.TryGetValue(x, out recording))
                       {
                           // Same days-to-seconds conversion as in AddRecordingConfiguration, so a
                           // changed retention property is reflected on refresh.
                           string[] sp = x.Split(new Char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);

                           string retentionTime = "PT0S";
                           PropertyDescription recordingRetention = sm.GetPropertyDescription(sp[0] + ":" + sp[1] + ".recording.retentiontime");

                           if(recordingRetention != null)
                           {
                               retentionTime = string.Format("PT{0}S", Convert.ToInt32(recordingRetention.Value) * 86400);
                           }

                           recording.MaximumRetentionTime = retentionTime;
                       }
                    }
                 );
            }
        }

        /// <summary>
        /// Dictionary.Remove returns false for an unknown token, so removing a missing recording is
        /// a no-op.
        /// </summary>
        private void RemoveRecordingConfiguration(string token)
        {
            lock(s_Lock)
            {
                m_Recordings.Remove(token);
            }
        }

        /// <summary>
        /// Returns the job stored under the input token, or null when none exists.
        /// </summary>
        public RecordingJobConfiguration GetRecordingJobConfiguration(string token)
        {
            RecordingJobConfiguration job = null;
            lock(s_Lock)
            {
                m_RecordingJobs.TryGetValue(token, out job);
            }
            return job;
        }

        /// <summary>
        /// Returns a new list so callers can enumerate the jobs after the lock is released.
        /// </summary>
        public List<RecordingJobConfiguration> GetRecordingJobConfigurations
        {
            get
            {
                lock(s_Lock)
                {
                    return new List<RecordingJobConfiguration>(m_RecordingJobs.Values);
                }
            }
        }

        /// <summary>
        /// Builds a state snapshot from the stored job in which every source and track state is set
        /// to the job's Mode ("Idle" or "Active").
        /// </summary>
        public RecordingJobStateInformation GetRecordingJobStateInformation(string token)
        {
            RecordingJobConfiguration job = GetRecordingJobConfiguration(token);

            // When no job exists, an empty state object is returned rather than null.
            RecordingJobStateInformation recordingJobStateInformation = new RecordingJobStateInformation();

            if(job != null)
            {
                // The Sources array is sized from job.Source, which holds one entry for jobs built
                // by AddRecordingJobConfiguration.
                recordingJobStateInformation = new RecordingJobStateInformation
                    {
                        RecordingToken = job.RecordingToken,
                        Sources = new RecordingJobStateSource[job.Source.Length],
                        State = job.Mode,
                    };

                // Mirrors each job source and each of its tracks one-to-one, keeping Destination
                // and SourceTag and leaving Error empty.
                for(int i = 0; i < recordingJobStateInformation.Sources.Length; i++)
                {
                    recordingJobStateInformation.Sources[i] = new RecordingJobStateSource()
                        {
                            SourceToken = job.Source[i].SourceToken,
                            State = job.Mode,
                            Tracks = new RecordingJobStateTracks()
                        };

                    recordingJobStateInformation.Sources[i].Tracks.Track = new RecordingJobStateTrack[job.Source[i].Tracks.Length];
                    
                    for(int ct = 0; ct < recordingJobStateInformation.Sources[i].Tracks.Track.Length; ct++)
                    {
                        recordingJobStateInformation.Sources[i].Tracks.Track[ct] = new RecordingJobStateTrack()
                            {
                                Destination = job.Source[i].Tracks[ct].Destination,
                                SourceTag = job.Source[i].Tracks[ct].SourceTag,
                                Error = string.Empty,
                                State = job.Mode,
                            };
                    }
                }            
            }

            return recordingJobStateInformation;
        }   

        /// <summary>
        /// Creates a recording job for one input only if its recordmode property parses to a
        /// RecordMode with the recorder flag set. It stores the job under the input token and then
        /// raises the job-state and recording-history events.
        /// </summary>
        private void AddRecordingJobConfiguration(string token)
        {
            lock(s_Lock)
            {
                IServiceManager sm = ServiceManager.GetInstance();

                // Returns quietly without a service manager, leaving m_RecordingJobs unchanged.
                if(sm == null)
                {
                    return;
                }

                PropertyDescription pd = sm.GetPropertyDescription(token + ".recording.recordmode");

                RecordMode recordMode;

                // Only inputs whose recordmode has the ZenlerexRecorderRecordingMode flag set get
                // a recording job. Other inputs are skipped without an error.
                if(pd != null && Enum.TryParse(Convert.ToString(pd.Value), out recordMode) && (recordMode & RecordMode.ZenlerexRecorderRecordingMode) == RecordMode.ZenlerexRecorderRecordingMode)
                {
                    // The job's Mode comes from a second property, recordingmode, reusing the same
                    // RecordMode variable.
                    pd = sm.GetPropertyDescription(token + ".recording.recordingmode");

                    if(Enum.TryParse(Convert.ToString(pd.Value), out recordMode))
                    {
                        RecordingJobConfiguration configuration = new RecordingJobConfiguration
                        {
                            Mode = "Idle",
                        };

                        // Any parsed value except NotRecorded makes the job "Active"; NotRecorded
                        // keeps it "Idle".
                        if(recordMode != RecordMode.NotRecorded)
                        {
                            configuration.Mode = "Active";
                        }

                        configuration.Priority = 1;

                        // The serial number is lowercased here; AddRecordingConfiguration compares
                        // it case-insensitively, so the two token forms still agree.
                        string serialNum = Convert.ToString(sm.GetPropertyDescription("system.serialnum").Value).ToLower();

                        // The recording token is the input token plus ":" and the serial, linking
                        // the job to its entry in m_Recordings.
                        configuration.RecordingToken = token + ":" + serialNum;

                        // A job always has exactly one source; UpdateRecordingJobConfiguration
                        // relies on this when it writes Source[0].
                        configuration.Source = new RecordingJobSource[1];
                        configuration.Source[0] = new RecordingJobSource();

                        configuration.Source[0].AutoCreateReceiver = false;
                        configuration.Source[0].AutoCreateReceiverSpecified = true;

                        pd = sm.GetPropertyDescription(token + ".recording.encoderrecorded");

                        string encoderToken = token + "." + Convert.ToString(pd.Value);

                        // When no fixed profile matches, the source keeps a null SourceToken and
                        // the track list below stays empty.
                        MediaProfile profile = GetFixedMediaProfile(encoderToken);
                        if(profile != null)
                        {
                            configuration.Source[0].SourceToken = new SourceReference();
                            configuration.Source[0].SourceToken.Token = profile.token;
                            configuration.Source[0].SourceToken.Type = "http://www.onvif.org/ver10/schema/Profile";
                            configuration.Source[0].AutoCreateReceiver = false;
                            configuration.Source[0].AutoCreateReceiverSpecified = true;
                        }

                        // Tracks are added in the order video encoder, then audio encoder, and
                        // only for the encoders the profile has.
                        List<RecordingJobTrack> tracks = new List<RecordingJobTrack>();

                        if(profile != null && profile.Configurations.VideoEncoder != null)
                        {
                            RecordingJobTrack track = new RecordingJobTrack();
                            track.Destination = profile.Configurations.VideoEncoder.token;
                            // SourceTag is recordingToken:encoderToken, so with recording token
                            // "r" and encoder "e1" it is "r:e1".
                            track.SourceTag = configuration.RecordingToken + ":" + profile.Configurations.VideoEncoder.token;
                            tracks.Add(track);
                        }
                        if(profile != null && profile.Configurations.AudioEncoder != null)
                        {
                            RecordingJobTrack track = new RecordingJobTrack();
                            track.Destination = profile.Configurations.AudioEncoder.token;
                            track.SourceTag = configuration.RecordingToken + ":" + profile.Configurations.AudioEncoder.token;
                            tracks.Add(track);
                        }

                        configuration.Source[0].Tracks = tracks.ToArray();

                        // The indexer overwrites any existing job under the same key instead of
                        // throwing as Add would.
                        m_RecordingJobs[token] = configuration;

                        GetRecordingJobStateInformation(token);

                        // Both events use the Mode just set; the history event receives true only
                        // for "Active", compared case-insensitively.
                        SendRecordingJobStateChangedEvent(token, configuration.Mode);
                        SendRecordingHistoryStateChangedEvent(configuration.RecordingToken, string.Compare(configuration.Mode, "active", true) == 0);
                    }
                }
            }
        }

        /// <summary>
        /// With an empty token, reconciles jobs against all "videoinput_" instances and refreshes
        /// every remaining job. With a token, adds that job if missing and refreshes only it. The
        /// refresh updates Mode and Source[0].SourceToken; tracks are left as built, and no events
        /// are sent.
        /// </summary>
        public void UpdateRecordingJobConfiguration(string token)
        {
            lock(s_Lock)
            {
                IServiceManager sm = ServiceManager.GetInstance();

                if(sm == null)
                {
                    return;
                }

                List<string> toUpdateRecordingJobConfigurationKeys = new List<string>();

                // Filled before the branch; only the full sync path uses it, for jobs to delete
                // once matching inputs are struck off.
                List<string> recordingJobsToRemove = new List<string>(m_RecordingJobs.Keys);

                // Full sync path: new inputs get a job, existing jobs stay only while their input
                // still has the recorder flag.
                if(String.IsNullOrEmpty(token))
                {
                    sm.GetPropertyInstanceNames("videoinput_", true, true).ForEach
                    (
                        x =>
                        {
                            RecordingJobConfiguration rjc;
                            // AddRecordingJobConfiguration may store nothing, for example when the
                            // recorder flag is off.
                            if(!m_RecordingJobs.TryGetValue(x, out rjc))
                            {
                                AddRecordingJobConfiguration(x);
                            }
                            else
                            {
                                //PROC-281
                                RecordMode recordingMode;
                                // An existing job is kept only if recordmode still parses and
                                // includes the recorder flag; otherwise it stays in the removal
                                // list.
                                if(Enum.TryParse(Convert.ToString(sm.GetPropertyDescription(x + ".recording.recordmode").Value), out recordingMode) && (recordingMode & RecordMode.ZenlerexRecorderRecordingMode) == RecordMode.ZenlerexRecorderRecordingMode)
                                {
                                    recordingJobsToRemove.Remove(x);
                                }
                                
                            }
                        }
                    );

                    //PROC-281 -- start 
                    // Don't remove recordingJobs that are still active only inactive ones
                    recordingJobsToRemove.ForEach
                    (
                        x =>
                        {                            
                                // Removes jobs whose flag was cleared and jobs whose input is no
                                // longer listed as a property instance.
                                m_RecordingJobs.Remove(x);
                            
                        }
                    );

                    //PROC-281 -- end 

                    toUpdateRecordingJobConfigurationKeys.AddRange(m_RecordingJobs.Keys);
                }
                else
                {
                    RecordingJobConfiguration rjc;

                    if(!m_RecordingJobs.TryGetValue(token, out rjc))
                    {
                        AddRecordingJobConfiguration(token);
                    }

                    toUpdateRecordingJobConfigurationKeys.Add(token);                    
                }

                // Refresh loop: TryGetValue skips a requested token whose job was never created.
                toUpdateRecordingJobConfigurationKeys.ForEach
                (
                   x =>
                   {
                       RecordingJobConfiguration rjc;

                       if(m_RecordingJobs.TryGetValue(x, out rjc))
                       {
                           PropertyDescription recordModeDesc = sm.GetPropertyDescription(x + ".recording.recordingmode");

                           RecordMode recordMode;

                           // An unparseable recordingmode leaves both the job's Mode and its
                           // source untouched.
                           if(Enum.TryParse(Convert.ToString(recordModeDesc.Value), out recordMode))
                           {
                               rjc.Mode = "Idle";

                               if(recordMode != RecordMode.NotRecorded)
                               {
                                   rjc.Mode = "Active";
                               }

                               recordModeDesc = sm.GetPropertyDescription(x + ".recording.encoderrecorded");
                               
                               string encoderToken = x + "." + Convert.ToString(recordModeDesc.Value);
                           
                               MediaProfile profile = GetFixedMediaProfile(encoderToken);

                               // With no matching fixed profile, the previous SourceToken stays in
                               // place.
                               if(profile != null)
                               {
                                   rjc.Source[0].SourceToken = new SourceReference();
                                   rjc.Source[0].SourceToken.Token = profile.token;
                                   rjc.Source[0].SourceToken.Type = "http://www.onvif.org/ver10/schema/Profile";
                               }
                           }
                        }
                    }
                 );
            }
        }

        /// <summary>
        /// Removes only the job; the matching recording configuration and tracks in the other
        /// dictionaries are kept.
        /// </summary>
        public void RemoveRecordingJobConfiguration(string token)
        {
            lock(s_Lock)
            {
                m_RecordingJobs.Remove(token);
            }
        }

        /// <summary>
        /// Looks up a track in two levels, recording token and then track token, returning null if
        /// either is unknown.
        /// </summary>
        public TrackConfiguration GetTrackConfiguration(string recordingToken, string trackToken)
        {
            TrackConfiguration track = null;
            lock(s_Lock)
            {
                Dictionary<string, TrackConfiguration> trackList;
                if(m_RecordingTracks.TryGetValue(recordingToken, out trackList))
                {
                    trackList.TryGetValue(trackToken, out track);
                }
            }
            return track;
        }

        /// <summary>
        /// Returns null, not an empty list, when the recording token has no track dictionary;
        /// otherwise it returns a copy.
        /// </summary>
        public List<TrackConfiguration> GetTrackConfigurations(string recordingToken)
        {
            List<TrackConfiguration> tracks = null;
            lock(s_Lock)
            {
                Dictionary<string, TrackConfiguration> trackList;
                if(m_RecordingTracks.TryGetValue(recordingToken, out trackList))
                {
                    tracks = new List<TrackConfiguration>(trackList.Values);
                }
            }
            return tracks;
        }

        /// <summary>
        /// Rebuilds the tracks of one recording from the encoders of its source profile, keyed by
        /// encoder token. Entries for current encoders are kept, new encoders get entries, and
        /// entries for encoders no longer in the profile are deleted.
        /// </summary>
        public void UpdateTrackConfiguration(string recordingToken)
        {
            lock(s_Lock)
            {
                // Makes sure the recording exists and its retention is current before its SourceId
                // is read.
                UpdateRecordingConfiguration(recordingToken);

                RecordingConfiguration recording  = GetRecordingConfiguration(recordingToken);

                var media = OnVifHelper.GetMediaInstance();

                // SourceId holds the profile token set in AddRecordingConfiguration; if the media
                // service returns no profile, the tracks are left as they were.
                MediaProfile profile = media.GetMediaProfile(recording.Source.SourceId);

                if(profile == null)
                {
                    return;
                }

                Dictionary<string, TrackConfiguration> trackList;
                // Existing tracks are reconciled in place; entries for the current encoders keep
                // their existing TrackConfiguration objects.
                if(m_RecordingTracks.TryGetValue(recordingToken, out trackList))
                {
                    // Starts with every existing track key; each encoder still in the profile is
                    // struck off, and what remains is deleted.
                    List<string> trackListToRemove = new List<string>(trackList.Keys);
                    if(profile.Configurations != null && profile.Configurations.VideoEncoder != null)
                    {
                        if(trackListToRemove.Contains(profile.Configurations.VideoEncoder.token))
                        {
                            trackListToRemove.Remove(profile.Configurations.VideoEncoder.token);
                        }
                        else
                        {
                            TrackConfiguration track = new TrackConfiguration
                            {
                                Description = "Encoder: " + profile.Configurations.VideoEncoder.token,
                                TrackType = TrackType.Video
                            };

                            trackList[profile.Configurations.VideoEncoder.token] = track;
                        }
                    }
                    if(profile.Configurations != null && profile.Configurations.AudioEncoder != null)
                    {
                        if(trackListToRemove.Contains(profile.Configurations.AudioEncoder.token))
                        {
                            trackListToRemove.Remove(profile.Configurations.AudioEncoder.token);
                        }
                        else
                        {
                            TrackConfiguration track = new TrackConfiguration
                            {
                                Description = "Encoder: " + profile.Configurations.AudioEncoder.token,
                                TrackType = TrackType.Audio
                            };

                            trackList[profile.Configurations.AudioEncoder.token] = track;
                        }
                    }

                    // For example, with tracks {v1, a1} and a profile that has only encoder v2, v2
                    // is added and v1 and a1 are removed.
                    trackListToRemove.ForEach(x => trackList.Remove(x));
                }
                else
                {
                    // First build for this recording: one track per encoder present, video and
                    // then audio.
                    trackList = new Dictionary<string, TrackConfiguration>();
                    if (profile.Configurations != null && profile.Configurations.VideoEncoder != null)
                    {
                        TrackConfiguration track = new TrackConfiguration
                        {
                            Description = "Encoder: " + profile.Configurations.VideoEncoder.token,
                            TrackType = TrackType.Video
                        };

                        trackList[profile.Configurations.VideoEncoder.token] = track;
                    }
                    if(profile.Configurations != null && profile.Configurations.AudioEncoder != null)
                    {
                        TrackConfiguration track = new TrackConfiguration
                        {
                            Description = "Encoder: " + profile.Configurations.AudioEncoder.token,
                            TrackType = TrackType.Audio
                        };

                        trackList[profile.Configurations.AudioEncoder.token] = track;
                    }
                }

                // In the reconcile branch this stores the same dictionary instance again; in the
                // first-build branch it registers the new one.
                m_RecordingTracks[recordingToken] = trackList;
            }
        }

        /// <summary>
        /// Returns the first fixed profile in m_MediaProfiles whose video encoder token equals
        /// encoderToken, or null. It does not take s_Lock.
        /// </summary>
        public MediaProfile GetFixedMediaProfile(string encoderToken)
        {
            MediaProfile profile = null;
            m_MediaProfiles.ForEach
            (
                prof =>
                {
                    // The profile == null test keeps the first match, because ForEach cannot stop
                    // early; short-circuit order reads the encoder token only on fixed profiles
                    // before a match.
                    if(prof.@fixed && profile == null && prof.Configurations.VideoEncoder.token == encoderToken)
                    {
                        profile = prof;
                    }
                 }
              );

            return profile;
        }

        /// <summary>
        /// Refreshes the text OSD from the input's ".text.*" properties: for the one OSD found by
        /// token, or for every "videoinput_" instance when the token is empty or unknown.
        /// </summary>
        public void UpdateOSDConfiguration(string token)
        {
            lock(s_Lock)
            {
                IServiceManager sm = ServiceManager.GetInstance();

                //add or update hard-coded osds for each video input
                List<string> osdTokens = null;
                OSDConfiguration osd = null;
                // An OSD found by token narrows the work to its own video source token; it is also
                // reused as the target below.
                if(!String.IsNullOrEmpty(token) && m_OSDs.TryGetValue(token, out osd))
                {
                    osdTokens = new List<string> { osd.VideoSourceConfigurationToken.Value };
                }

                // An empty or unknown token falls back to every video input instance.
                if(osdTokens == null)
                {
                    osdTokens = ServiceManager.GetInstance().GetPropertyInstanceNames(@"videoinput_", true, true);
                }

                osdTokens.ForEach
                (
                    input =>
                    {
                        OSDConfiguration current = osd;
                        if(current == null)
                        {
                            // Without a token match, each input must have an OSD whose video
                            // source token equals the input name, otherwise First throws
                            // InvalidOperationException.
                            current = m_OSDs.Values.First(x => x.VideoSourceConfigurationToken.Value == input);
                        }

                        // Type is forced to Text on every refresh, whatever it was before.
                        current.Type = OSDType.Text;

                        UpdateOSDTextConfiguration(input, current);
                    }
                );
            }
        }

        /// <summary>
        /// Copies text settings from the property store onto one OSD. It takes no lock itself;
        /// UpdateOSDConfiguration calls it inside s_Lock.
        /// </summary>
        private void UpdateOSDTextConfiguration(string input, OSDConfiguration osd)
        {
            IServiceManager sm = ServiceManager.GetInstance();

            if(osd.TextString == null)
            {
                osd.TextString = new OSDTextConfiguration();
            }

            osd.TextString.IsPersistentText = true;
            osd.TextString.IsPersistentTextSpecified = true;

            // A missing ".text.enabled" property leaves IsEnabled at its previous value.
            PropertyDescription isEnabled = sm.GetPropertyDescription(input + ".text.enabled");
            if(isEnabled != null)
            {
                osd.IsEnabled = Convert.ToBoolean(isEnabled.Value);
            }

            string plainText = string.Empty;
            PropertyDescription desc = sm.GetPropertyDescription(input + ".text.string1");
            if(desc != null)
            {
                plainText = Convert.ToString(desc.Value);
            }

            // "%d" and "%dz" map to date and time, "%t" and "%tz" to time only; any other string,
            // including the empty default, is shown as plain text.
            if(plainText == "%d" || plainText == "%dz")
            {
                osd.TextString.Type = "DateAndTime";
                osd.TextString.TimeFormat = "HH:mm:ss";
                osd.TextString.DateFormat = "yyyy-MM-dd";
            }
            else if(plainText == "%t" || plainText == "%tz")
            {
                osd.TextString.Type = "Time";
                osd.TextString.TimeFormat = "HH:mm:ss";
            }
            else
            {
                osd.TextString.Type = "Plain";
                osd.TextString.PlainText = plainText;
            }

            // Font size is set only when the size property exists; otherwise the previous FontSize
            // and FontSizeSpecified are kept.
            desc = sm.GetPropertyDescription(input + ".text.string1size");
            if(desc != null)
            {
                string fontSize = Convert.ToString(desc.Value);

                osd.TextString.FontSizeSpecified = true;

                // Exact, case-sensitive mapping: "small" gives 8, "medium" gives 14, and any other
                // value gives 24.
                if(fontSize == "small")
                {
                    osd.TextString.FontSize = 8;
                }
                else if(fontSize == "medium")
                {
                    osd.TextString.FontSize = 14;
                }
                else
                {
                    osd.TextString.FontSize = 24;
                }
            }

            // Position is read as "x,y", with both values converted from the 0..1 range to the
            // -1..1 range.
            desc = sm.GetPropertyDescription(input + ".text.string1position");
            if(desc != null)
            {
                string[] posPart = Convert.ToString(desc.Value).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                // Only exactly two non-empty comma parts are used; Convert.ToSingle follows the
                // current culture and throws FormatException on non-numeric text.
                if(posPart.Length == 2)
                {
                    float posX = Convert.ToSingle(posPart[0]);
                    float posY = Convert.ToSingle(posPart[1]);

                    // The transform is x' = 2x - 1 and y' = 1 - 2y, so the y axis is flipped:
                    // "0.25,0.75" gives x = -0.5 and y = -0.5, and "0,0" gives x = -1 and y = 1.
                    osd.Position = new OSDPosConfiguration
                    {
                        Pos = new Vector
                        {
                            x = posX * 2 - 1,
                            xSpecified = true,
                            y = posY * -2 + 1,
                            ySpecified = true
                        },
                        Type = "Custom"
                    };
                }
            }
        }

        #endregion

    }
}
