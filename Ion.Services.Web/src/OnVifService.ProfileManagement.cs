/*
 * Keeps two profile stores in step with persisted profile configurations, with the RTSP server's
 * user media sessions and with the UseCount on each shared configuration. m_Profiles holds ONVIF
 * 1.x profiles and m_MediaProfiles holds ONVIF 2.0 media profiles, and each store has per-board
 * token indexes. Lookups and deletions take s_Lock, resolve the board from the call context and
 * work on that board's token index. A deletion removes the stored configuration in a transaction,
 * then the RTSP session, then releases each attached configuration and drops the profile from its
 * index and list. An update writes every configuration token back and re-creates the RTSP session
 * for non-fixed profiles, and media association handling swaps audio on fixed profiles while
 * moving UseCounts. The file also starts and stops on-demand recording.
 */
namespace Ion.Services.Web
{
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Services.Cloud.Common;
using Ion.Services.Media.Common;
using Ion.Services.Web.OnVif;
using Ion.Services.Web.OnVif.Common;
using Ion.Services.Web.OnVif.Media2.Common;
using Ion.Soap.Common;
public partial class OnVifService : Framework.Service.BaseService, IOnVifService, IOnVifServiceMedia,
                            IOnVifServicePtz, IOnVifServiceRecording, IOnVifServiceIo, IOnVifServiceAnalytic
{
  #region IOnVifRecording Interface

  /// <summary>
  /// Starts ("Active") or stops ("Idle") on-demand recording for a recording token. It first
  /// checks, in order, that recording is enabled, that the token has a recordmode property allowing
  /// on demand, and that the recorder service exists. Each failed check becomes a SOAP sender
  /// fault.
  /// </summary>
  public void StartStopRecording(string token, string mode, string clientAddr)
  {
    var sm = ServiceManager.GetInstance();
    // The property is read with a default of false, so an absent setting refuses recording with
    // NoRecording.
    var recorderEnabled = Convert.ToBoolean(sm.GetPropertyDescriptionValue("recorder.enabled", false, false));
    if (recorderEnabled == null || recorderEnabled == false)
      throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.Action, SoapErrorSubSubCode.NoRecording, SoapFaultDetail.NoRecording);
    RecordMode recordMode;
    // A missing recordmode property for the token means no recording job exists and throws
    // NoRecordingJob. A value that does not parse as RecordMode skips the mode check below and
    // carries on.
    if (Enum.TryParse(Convert.ToString((sm.GetPropertyDescription($"{token}.recording.recordmode") ?? throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.Action, SoapErrorSubSubCode.NoRecordingJob, SoapFaultDetail.NoRecordingJob)).Value), out recordMode))
    {
      // RecordMode is tested as flags. A mode with RecordOnDemand set among other bits passes, and
      // one without that bit throws BadMode.
      if ((recordMode & RecordMode.RecordOnDemand) != RecordMode.RecordOnDemand)
        throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.Action, SoapErrorSubSubCode.BadMode, SoapFaultDetail.BadMode);
    }
    // If the service manager returns no RecorderService, the cast yields null and NoRecordingJob
    // is thrown. This happens before mode is examined, so an unknown mode with no recorder reports
    // NoRecordingJob, not BadMode.
    var recorder = (IMediaRecorder) (ServiceManager.GetInstance().GetService("RecorderService")) ?? throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.Action, SoapErrorSubSubCode.NoRecordingJob, SoapFaultDetail.NoRecordingJob);
    // Mode matching is case-insensitive under the current culture, so "active" and "ACTIVE" both
    // start recording.
    if (string.Compare(mode, "Active", StringComparison.CurrentCultureIgnoreCase) == 0)
    {
      recorder.StartOnDemandRecording(token, clientAddr);
    }
    else if (string.Compare(mode, "Idle", StringComparison.CurrentCultureIgnoreCase) == 0)
    {
      // Only the stop path depends on the board. IDP and SDP boards call the three-argument
      // overload with true, and all other boards call the two-argument one.
      var boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.ThisBoard);
      if (boardType == BoardInfoBoardType.ION_BT_IDP || boardType == BoardInfoBoardType.ION_BT_SDP)
      {
        recorder.StopOnDemandRecording(token, clientAddr, true);
      }
      else
      {
        recorder.StopOnDemandRecording(token, clientAddr);
      }
    }
    else
    {
      // Any mode other than Active or Idle, including null, is rejected with BadMode.
      throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.Action, SoapErrorSubSubCode.BadMode, SoapFaultDetail.BadMode);
    }
  }

  #endregion

  #region IOnVifServiceMedia Interface

  /// <summary>
  /// Builds the media session path for an ONVIF 1.x profile from the first match of three pairs:
  /// video source with video encoder, then audio source with audio encoder, then video source with
  /// metadata. RTSP and UDP share the RTSP path form, while HTTP yields a page query that also
  /// carries the profile's board. A null profile, no matching pair or any other protocol gives
  /// string.Empty.
  /// </summary>
  public string GetMediaSessionUri(Profile profile, TransportProtocol protocol)
  {
    if (protocol == TransportProtocol.RTSP || protocol == TransportProtocol.UDP)
    {
      if (profile?.VideoSourceConfiguration != null && profile.VideoEncoderConfiguration != null)
        return GetRtspMediaSessionUriPath(profile.VideoSourceConfiguration.token, profile.VideoEncoderConfiguration.token.Split('.')[1]);
      if (profile?.AudioSourceConfiguration != null && profile.AudioEncoderConfiguration != null)
        return GetRtspMediaSessionUriPath(profile.AudioSourceConfiguration.token, profile.AudioEncoderConfiguration.token.Split('.')[1]);
      // Metadata has no encoder token of its own, so the video source token is paired with the
      // literal "metadata", which GetHttpMediaSessionUriPath also checks for.
      if (profile?.VideoSourceConfiguration != null && profile.MetadataConfiguration != null)
        return GetRtspMediaSessionUriPath(profile.VideoSourceConfiguration.token, "metadata");
    }
    else if (protocol == TransportProtocol.HTTP)
    {
      // The HTTP form adds the profile's BoardId, so the same source and codec on two boards give
      // distinct paths.
      if (profile?.VideoSourceConfiguration != null && profile.VideoEncoderConfiguration != null)
        return GetHttpMediaSessionUriPath(profile.VideoSourceConfiguration.token, profile.VideoEncoderConfiguration.token.Split('.')[1], profile.BoardId);
      if (profile?.AudioSourceConfiguration != null && profile.AudioEncoderConfiguration != null)
        return GetHttpMediaSessionUriPath(profile.AudioSourceConfiguration.token, profile.AudioEncoderConfiguration.token.Split('.')[1], profile.BoardId);
      if (profile?.VideoSourceConfiguration != null && profile.MetadataConfiguration != null)
        return GetHttpMediaSessionUriPath(profile.VideoSourceConfiguration.token, "metadata", profile.BoardId);
    }

    return string.Empty;
  }

  /// <summary>
  /// Makes the same pair selection as the Profile overload, but for ONVIF 2.0 media profiles keyed
  /// by protocol strings. "RtspUnicast", "RtspMulticast" and "RTSP" give the RTSP path, and
  /// "RtspOverHttp" gives the HTTP query form. Any other string, including one differing only in
  /// case, gives string.Empty.
  /// </summary>
  public string GetMediaSessionUri(MediaProfile profile, string protocol)
  {
    if (protocol == "RtspUnicast" || protocol == "RtspMulticast" || protocol == "RTSP")
    {
      if (profile?.Configurations?.VideoSource != null && profile.Configurations.VideoEncoder != null)
        return GetRtspMediaSessionUriPath(profile.Configurations.VideoSource.token, profile.Configurations.VideoEncoder.token.Split('.')[1]);
      if (profile?.Configurations.AudioSource != null && profile.Configurations.AudioEncoder != null)
        return GetRtspMediaSessionUriPath(profile.Configurations.AudioSource.token, profile.Configurations.AudioEncoder.token.Split('.')[1]);
      if (profile?.Configurations?.VideoSource != null && profile.Configurations.Metadata != null)
        return GetRtspMediaSessionUriPath(profile.Configurations.VideoSource.token, "metadata");
    }
    else if (protocol == "RtspOverHttp")
    {
      if (profile?.Configurations?.VideoSource != null && profile.Configurations.VideoEncoder != null)
        return GetHttpMediaSessionUriPath(profile.Configurations.VideoSource.token, profile.Configurations.VideoEncoder.token.Split('.')[1], profile.BoardId);
      if (profile?.Configurations.AudioSource != null && profile.Configurations.AudioEncoder != null)
        return GetHttpMediaSessionUriPath(profile.Configurations.AudioSource.token, profile.Configurations.AudioEncoder.token.Split('.')[1], profile.BoardId);
      if (profile?.Configurations?.VideoSource != null && profile.Configurations.Metadata != null)
        return GetHttpMediaSessionUriPath(profile.Configurations.VideoSource.token, "metadata", profile.BoardId);
    }

    return string.Empty;
  }

  private string GetRtspMediaSessionUriPath(string source, string encoder)
  {
    // Example: source "vs1" and encoder "h264" give "/vs1/h264/media.stm".
    return "/" + source + "/" + encoder + "/media.stm";
  }

  private string GetHttpMediaSessionUriPath(string source, string encoder, int boardId)
  {
    // Example: source "vs1", encoder "h264" and board 2 give
    // "media.ion?sel=media&source=vs1&codec=h264&board=2".
    var sel = "media";
    var page = "media.ion";
    // Encoder "metadata" switches both the page and the selector, giving
    // "system.ion?sel=metadata&source=vs1&codec=metadata&board=2". Values are inserted into the
    // query without escaping.
    if (encoder == "metadata")
    {
      sel = "metadata";
      page = "system.ion"; 
    }

    return $"{page}?sel={sel}&source={source}&codec={encoder}&board={boardId}";
  }

  public string GetUserMediaSessionUriToken(string token)
  {
    // Deletes every character that is not a word character, whitespace or hyphen, then lowercases
    // the result. For example "Profile_1.A" becomes "profile_1a".
    return System.Text.RegularExpressions.Regex.Replace(token, @"[^\w\s-]*", "").ToLower();
  }

  #endregion

  #region Rtsp user media construct

  /// <summary>
  /// Registers a user media session with the RTSP server under the profile's RTSP path. It passes
  /// the encoder and decoder tokens, which are null where absent, and whether metadata is attached.
  /// The path comes from GetMediaSessionUri, so it is empty when the profile has none of the source
  /// and encoder pairs.
  /// </summary>
  public void CreateRtspUserMediaSession(MediaProfile mediaProfile)
  {
    var service = (IRtspServer) ServiceManager.GetInstance().GetService("RtspServerService");
    var audioEncoderToken = mediaProfile?.Configurations?.AudioEncoder?.token;
    var audioDecoderToken = mediaProfile?.Configurations?.AudioDecoder?.token;
    var videoEncoderToken = mediaProfile?.Configurations?.VideoEncoder?.token;
    var hasMetadata = mediaProfile?.Configurations?.Metadata != null;
    var mediaSessionUri = GetMediaSessionUri(mediaProfile, "RTSP");
    service.CreateUserMediaSession(mediaSessionUri, audioEncoderToken, audioDecoderToken, videoEncoderToken, hasMetadata);
  }

  /// <summary>
  /// Does the same for ONVIF 1.x profiles, always passing string.Empty as the audio decoder token.
  /// </summary>
  public void CreateRtspUserMediaSession(Profile profile)
  {
    var service = (IRtspServer) ServiceManager.GetInstance().GetService("RtspServerService");
    var audioEncoderToken = profile?.AudioEncoderConfiguration?.token;
    var videoEncoderToken = profile?.VideoEncoderConfiguration?.token;
    var hasMetadata = profile?.MetadataConfiguration != null;
    var mediaSessionUri = GetMediaSessionUri(profile, TransportProtocol.RTSP);
    service.CreateUserMediaSession(mediaSessionUri, audioEncoderToken, string.Empty, videoEncoderToken, hasMetadata);
  }

  /// <summary>
  /// Removes the session by the same RTSP path that creation computed, so the profile's
  /// configurations must still be attached when this runs. DeleteMediaProfile calls it before
  /// clearing them.
  /// </summary>
  public void RemoveRtspUserMediaSession(MediaProfile mediaProfile)
  {
    var service = (IRtspServer) ServiceManager.GetInstance().GetService("RtspServerService");
    var sourceToken = mediaProfile?.Configurations.VideoSource?.token;
    var encoderToken = mediaProfile?.Configurations?.VideoEncoder?.token;
    var mediaSessionUri = GetMediaSessionUri(mediaProfile, "RTSP");
    service.RemoveUserMediaSession(mediaSessionUri);
  }

  /// <summary>
  /// Removes the session by the RTSP path computed from the profile's current configurations, so
  /// this must run while they are still attached, as DeleteProfile does.
  /// </summary>
  public void RemoveRtspUserMediaSession(Profile profile)
  {
    var service = (IRtspServer) ServiceManager.GetInstance().GetService("RtspServerService");
    var sourceToken = profile?.VideoSourceConfiguration?.token;
    var encoderToken = profile?.VideoEncoderConfiguration?.token;
    var mediaSessionUri = GetMediaSessionUri(profile, TransportProtocol.RTSP);
    service.RemoveUserMediaSession(mediaSessionUri);
  }

  #endregion

  #region Profile construct

  /// <summary>
  /// Returns a new list holding the same profile objects, taken under s_Lock so that membership is
  /// a consistent snapshot. Changes made to the profiles themselves are still shared with the
  /// store.
  /// </summary>
  public List<Profile> GetProfileList()
  {
    lock (s_Lock)
    {
      return m_Profiles.ToList();
    }
  }

  /// <summary>
  /// Board 0 means all boards, and any other value keeps only that board's profiles. Results are
  /// sorted case-insensitively by video source token, and profiles without a video source sort
  /// first under an empty key. The nested GetProfileList() call takes s_Lock again, which works
  /// because C# lock is re-entrant on the same thread.
  /// </summary>
  public List<Profile> GetProfileList(int boardId)
  {
    lock (s_Lock)
    {
      return boardId == 0
               ? GetProfileList().OrderBy(p => p.VideoSourceConfiguration != null ? p.VideoSourceConfiguration.token : string.Empty, StringComparer.InvariantCultureIgnoreCase).ToList()
               : m_Profiles.Where(p => p.BoardId == boardId).OrderBy(p => p.VideoSourceConfiguration != null ? p.VideoSourceConfiguration.token : string.Empty, StringComparer.InvariantCultureIgnoreCase).ToList();
    }
  }

  #endregion

  #region Media Profile (ONVIF 2.0) construct

  /// <summary>
  /// Returns a snapshot list of the media profiles, copied under s_Lock; the profile objects
  /// themselves are shared.
  /// </summary>
  public List<MediaProfile> GetMediaProfileList()
  {
    lock (s_Lock)
    {
      return m_MediaProfiles.ToList();
    }
  }

  /// <summary>
  /// Filters and orders media profiles the same way as GetProfileList(int). It reads Configurations
  /// without a null check, so every stored media profile is expected to have one.
  /// </summary>
  public List<MediaProfile> GetMediaProfileList(int boardId)
  {
    lock (s_Lock)
    {
      return boardId == 0
               ? GetMediaProfileList().OrderBy(p => p.Configurations.VideoSource != null ? p.Configurations.VideoSource.token : string.Empty, StringComparer.InvariantCultureIgnoreCase).ToList()
               : m_MediaProfiles.Where(p => p.BoardId == boardId).OrderBy(p => p.Configurations.VideoSource != null ? p.Configurations.VideoSource.token : string.Empty, StringComparer.InvariantCultureIgnoreCase).ToList();
    }
  }

  #endregion

  #region Profile Functions

  /// <summary>
  /// Looks the token up in the index of the board taken from the current call context. A null,
  /// empty or unknown token returns null rather than throwing, and an empty token returns before
  /// s_Lock is taken.
  /// </summary>
  public Profile GetProfile(string token)
  {
    Profile profile = null;
    if (!string.IsNullOrEmpty(token))
    {
      lock (s_Lock)
      {
        var boardId = GetCurrentBoardIdFromCallContext();
        GetProfilesIndexForBoard(boardId).TryGetValue(token, out profile);
      }
    }
    return profile;
  }

  /// <summary>
  /// Performs the same lookup as GetProfile, against the per-board media profile index.
  /// </summary>
  public MediaProfile GetMediaProfile(string token)
  {
    MediaProfile mediaProfile = null;
    if (!string.IsNullOrEmpty(token))
    {
      lock (s_Lock)
      {
        var boardId = GetCurrentBoardIdFromCallContext();
        GetMediaProfilesIndexForBoard(boardId).TryGetValue(token, out mediaProfile);
      }
    }

    return mediaProfile;
  }

  /// <summary>
  /// Deletes from the board of the current call context; the overload holds all the rules.
  /// </summary>
  public void DeleteProfile(string token)
  {
    var boardId = GetCurrentBoardIdFromCallContext();
    DeleteProfile(token, boardId);
  }

  /// <summary>
  /// Throws DeletionOfFixedProfile for a fixed profile and NoProfile for an unknown token. The
  /// stored configuration is removed first, so if that step fails nothing in memory has changed
  /// yet.
  /// </summary>
  public void DeleteProfile(string token, int boardId)
  {
    lock (s_Lock)
    {
      var idx = GetProfilesIndexForBoard(boardId);
      Profile profile;
      if (idx.TryGetValue(token, out profile))
      {
        if (profile.@fixed)
          throw new SoapException(nameof(DeleteProfile), SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.DeletionOfFixedProfile, SoapFaultDetail.DeletionOfFixedProfile);

        // The scope is completed only after Remove succeeds, and disposing it without Complete
        // rolls the enlisted change back. Any exception here, including a token missing from the
        // configuration index, becomes ResourceUnknownFault.
        using (var ts = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Required))
        {
          try
          {
            var config = GetProfilesConfigurationIndexForBoard(boardId)[profile.token];
            config.Enlist(true);
            config.Remove();
            ts.Complete();
          }
          catch
          {
            throw new SoapException(nameof(DeleteProfile), SoapErrorCode.Sender, SoapErrorSubCode.Unknown, SoapErrorSubSubCode.Unknown, SoapFaultDetail.ResourceUnknownFault);
          }
        }

        // This must come before the clearing below, because the session path is computed from the
        // profile's attached configurations.
        RemoveRtspUserMediaSession(profile);

        // Each attached configuration loses one use and is then detached. This keeps UseCount
        // equal to the number of profiles holding it, the same rule ReplaceConfiguration keeps.
        if (profile.AudioEncoderConfiguration != null)
        {
          profile.AudioEncoderConfiguration.UseCount--;
          profile.AudioEncoderConfiguration = null;
        }
        if (profile.AudioSourceConfiguration != null)
        {
          profile.AudioSourceConfiguration.UseCount--;
          profile.AudioSourceConfiguration = null;
        }
        if (profile.PTZConfiguration != null)
        {
          profile.PTZConfiguration.UseCount--;
          profile.PTZConfiguration = null;
        }
        if (profile.VideoEncoderConfiguration != null)
        {
          profile.VideoEncoderConfiguration.UseCount--;
          profile.VideoEncoderConfiguration = null;
        }
        if (profile.VideoSourceConfiguration != null)
        {
          profile.VideoSourceConfiguration.UseCount--;
          profile.VideoSourceConfiguration = null;
        }
        if (profile.VideoAnalyticsConfiguration != null)
        {
          profile.VideoAnalyticsConfiguration.UseCount--;
          profile.VideoAnalyticsConfiguration = null;
        }
        if (profile.MetadataConfiguration != null)
        {
          profile.MetadataConfiguration.UseCount--;
          profile.MetadataConfiguration = null;
        }
        // Audio output and decoder hang off Extension, which may be null; the Extension object
        // itself is kept.
        if (profile.Extension != null)
        {
          if (profile.Extension.AudioOutputConfiguration != null)
          {
            profile.Extension.AudioOutputConfiguration.UseCount--;
            profile.Extension.AudioOutputConfiguration = null;
          }
          if (profile.Extension.AudioDecoderConfiguration != null)
          {
            profile.Extension.AudioDecoderConfiguration.UseCount--;
            profile.Extension.AudioDecoderConfiguration = null;
          }
        }
        // The index is matched by TryGetValue, while the list is searched case-insensitively, and
        // only the first matching list entry is removed.
        idx.Remove(token);

        for (var i = 0; i < m_Profiles.Count; i++)
        {
          if (string.Compare(m_Profiles[i].token, token, StringComparison.CurrentCultureIgnoreCase) == 0)
          {
            m_Profiles.RemoveAt(i);
            break;
          }
        }
      }
      else
      {
        throw new SoapException(nameof(DeleteProfile), SoapErrorCode.Sender, SoapErrorSubCode.Action, SoapErrorSubSubCode.NoProfile, SoapFaultDetail.NoProfile);
      }
    }
  }

  /// <summary>
  /// Deletes a media profile from the board of the current call context; the overload holds all the
  /// rules.
  /// </summary>
  public void DeleteMediaProfile(string token)
  {
    var boardId = GetCurrentBoardIdFromCallContext();
    DeleteMediaProfile(token, boardId);
  }

  /// <summary>
  /// Applies the same checks and order as DeleteProfile to media profiles. Here the configuration
  /// index is chosen by the profile's own BoardId.
  /// </summary>
  public void DeleteMediaProfile(string token, int boardId)
  {
    lock (s_Lock)
    {
      var idx = GetMediaProfilesIndexForBoard(boardId);
      MediaProfile mediaProfile;
      if (idx.TryGetValue(token, out mediaProfile))
      {
        if (mediaProfile.@fixed)
          throw new SoapException("DeleteMediaProfile", SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.DeletionOfFixedProfile, SoapFaultDetail.DeletionOfFixedProfile);

        // If the configuration removal throws, the scope is left uncompleted so the change rolls
        // back, and the caller gets ResourceUnknownFault with the profile still present.
        using (var ts = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Required))
        {
          try
          {
            var config = GetMediaProfilesConfigurationIndexForBoard(mediaProfile.BoardId)[mediaProfile.token];
            config.Enlist(true);
            config.Remove();
            ts.Complete();
          }
          catch
          {
            throw new SoapException("DeleteMediaProfile", SoapErrorCode.Sender, SoapErrorSubCode.Unknown, SoapErrorSubSubCode.Unknown, SoapFaultDetail.ResourceUnknownFault);
          }
        }

        // This must precede the clearing below for the same reason as in DeleteProfile: the RTSP
        // path is derived from the attached configurations.
        RemoveRtspUserMediaSession(mediaProfile);

        if (mediaProfile.Configurations.AudioEncoder != null)
        {
          mediaProfile.Configurations.AudioEncoder.UseCount--;
          mediaProfile.Configurations.AudioEncoder = null;
        }
        if (mediaProfile.Configurations.AudioSource != null)
        {
          mediaProfile.Configurations.AudioSource.UseCount--;
          mediaProfile.Configurations.AudioSource = null;
        }
        if (mediaProfile.Configurations.PTZ != null)
        {
          mediaProfile.Configurations.PTZ.UseCount--;
          mediaProfile.Configurations.PTZ = null;
        }
        if (mediaProfile.Configurations.VideoEncoder != null)
        {
          mediaProfile.Configurations.VideoEncoder.UseCount--;
          mediaProfile.Configurations.VideoEncoder = null;
        }
        if (mediaProfile.Configurations.VideoSource != null)
        {
          mediaProfile.Configurations.VideoSource.UseCount--;
          mediaProfile.Configurations.VideoSource = null;
        }
        if (mediaProfile.Configurations.Analytics != null)
        {
          mediaProfile.Configurations.Analytics.UseCount--;
          mediaProfile.Configurations.Analytics = null;
        }
        if (mediaProfile.Configurations.Metadata != null)
        {
          mediaProfile.Configurations.Metadata.UseCount--;
          mediaProfile.Configurations.Metadata = null;
        }
        if (mediaProfile.Configurations.AudioOutput != null)
        {
          mediaProfile.Configurations.AudioOutput.UseCount--;
          mediaProfile.Configurations.AudioOutput = null;
        }
        if (mediaProfile.Configurations.AudioDecoder != null)
        {
          mediaProfile.Configurations.AudioDecoder.UseCount--;
          mediaProfile.Configurations.AudioDecoder = null;
        }
        // Index and list are updated only after all configurations are released, all inside
        // s_Lock, so readers never see a half-removed profile.
        idx.Remove(token);

        for (var i = 0; i < m_MediaProfiles.Count; i++)
        {
          if (string.Compare(m_MediaProfiles[i].token, token, StringComparison.CurrentCultureIgnoreCase) == 0)
          {
            m_MediaProfiles.RemoveAt(i);
            break;
          }
        }
      }
      else
      {
        throw new SoapException("DeleteMediaProfile", SoapErrorCode.Sender, SoapErrorSubCode.Action, SoapErrorSubSubCode.NoProfile, SoapFaultDetail.NoProfile);
      }
    }
  }

  /// <summary>
  /// Writes every configuration token of the profile into its persisted configuration. Absent slots
  /// are stored as string.Empty, so clearing a slot overwrites the old token. If no stored entry
  /// exists for the token, nothing is written and no error is raised. Non-fixed profiles then get
  /// their RTSP user session created from their current configurations.
  /// </summary>
  public void UpdateProfileConfiguration(Profile profile)
  {
    var token = profile.token;
    Data.OnVifProfilesConfiguration configuration;

    if (GetProfilesConfigurationIndexForBoard(profile.BoardId).TryGetValue(token, out configuration))
    {
      using (var ts = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Required))
      {
        try
        {
          // Enlisting before the writes ties them to the scope. Either all nine keys are written,
          // or on any exception none are and ResourceUnknownFault is thrown.
          configuration.Enlist(true);
          if (profile.AudioEncoderConfiguration != null)
          {
            configuration["AudioEncoderToken"] = profile.AudioEncoderConfiguration.token;
          }
          else
          {
            configuration["AudioEncoderToken"] = string.Empty;
          }

          if (profile.AudioSourceConfiguration != null)
          {
            configuration["AudioSourceToken"] = profile.AudioSourceConfiguration.token;
          }
          else
          {
            configuration["AudioSourceToken"] = string.Empty;
          }

          // Audio output and decoder live under Extension, which may be null; both that case and a
          // null slot store an empty token.
          if (profile.Extension != null && profile.Extension.AudioOutputConfiguration != null)
          {
            configuration["AudioOutputToken"] = profile.Extension.AudioOutputConfiguration.token;
          }
          else
          {
            configuration["AudioOutputToken"] = string.Empty;
          }

          if (profile.Extension != null && profile.Extension.AudioDecoderConfiguration != null)
          {
            configuration["AudioDecoderToken"] = profile.Extension.AudioDecoderConfiguration.token;
          }
          else
          {
            configuration["AudioDecoderToken"] = string.Empty;
          }

          if (profile.MetadataConfiguration != null)
          {
            configuration["MetadataToken"] = profile.MetadataConfiguration.token;
          }
          else
          {
            configuration["MetadataToken"] = string.Empty;
          }

          if (profile.PTZConfiguration != null)
          {
            configuration["PTZToken"] = profile.PTZConfiguration.token;
          }
          else
          {
            configuration["PTZToken"] = string.Empty;
          }

          if (profile.VideoAnalyticsConfiguration != null)
          {
            configuration["VideoAnalyticsToken"] = profile.VideoAnalyticsConfiguration.token;
          }
          else
          {
            configuration["VideoAnalyticsToken"] = string.Empty;
          }

          if (profile.VideoEncoderConfiguration != null)
          {
            configuration["VideoEncoderToken"] = profile.VideoEncoderConfiguration.token;
          }
          else
          {
            configuration["VideoEncoderToken"] = string.Empty;
          }

          if (profile.VideoSourceConfiguration != null)
          {
            configuration["VideoSourceToken"] = profile.VideoSourceConfiguration.token;
          }
          else
          {
            configuration["VideoSourceToken"] = string.Empty;
          }

          ts.Complete();
        }
        catch
        {
          throw new SoapException(nameof(UpdateProfileConfiguration), SoapErrorCode.Sender, SoapErrorSubCode.Unknown, SoapErrorSubSubCode.Unknown, SoapFaultDetail.ResourceUnknownFault);
        }
      }
    }

    // Fixed profiles never get a user media session here. The session is created after the
    // transaction, so it is created even when no stored entry matched.
    if (!profile.@fixed)
    {
      CreateRtspUserMediaSession(profile);
    }
  }

  /// <summary>
  /// Persists a media profile the same way, writing seven keys from Configurations, which must not
  /// be null. Non-fixed media profiles then get their RTSP session created.
  /// </summary>
  public void UpdateMediaProfileConfiguration(MediaProfile profile)
  {
    var token = profile.token;
    Data.OnVifMediaProfilesConfiguration configuration;

    if (GetMediaProfilesConfigurationIndexForBoard(profile.BoardId).TryGetValue(token, out configuration))
    {
      using (var ts = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Required))
      {
        try
        {
          // Enlistment makes the seven writes one unit; any failure leaves the stored
          // configuration unchanged and throws ResourceUnknownFault.
          configuration.Enlist(true);
          if (profile.Configurations.AudioEncoder != null)
          {
            configuration["AudioEncoderToken"] = profile.Configurations.AudioEncoder.token;
          }
          else
          {
            configuration["AudioEncoderToken"] = string.Empty;
          }

          if (profile.Configurations.AudioSource != null)
          {
            configuration["AudioSourceToken"] = profile.Configurations.AudioSource.token;
          }
          else
          {
            configuration["AudioSourceToken"] = string.Empty;
          }

          if (profile.Configurations.Metadata != null)
          {
            configuration["MetadataToken"] = profile.Configurations.Metadata.token;
          }
          else
          {
            configuration["MetadataToken"] = string.Empty;
          }

          if (profile.Configurations.PTZ != null)
          {
            configuration["PTZToken"] = profile.Configurations.PTZ.token;
          }
          else
          {
            configuration["PTZToken"] = string.Empty;
          }

          if (profile.Configurations.Analytics != null)
          {
            configuration["VideoAnalyticsToken"] = profile.Configurations.Analytics.token;
          }
          else
          {
            configuration["VideoAnalyticsToken"] = string.Empty;
          }

          if (profile.Configurations.VideoEncoder != null)
          {
            configuration["VideoEncoderToken"] = profile.Configurations.VideoEncoder.token;
          }
          else
          {
            configuration["VideoEncoderToken"] = string.Empty;
          }

          if (profile.Configurations.VideoSource != null)
          {
            configuration["VideoSourceToken"] = profile.Configurations.VideoSource.token;
          }
          else
          {
            configuration["VideoSourceToken"] = string.Empty;
          }

          ts.Complete();
        }
        catch
        {
          throw new SoapException(nameof(UpdateMediaProfileConfiguration), SoapErrorCode.Sender, SoapErrorSubCode.Unknown, SoapErrorSubSubCode.Unknown, SoapFaultDetail.ResourceUnknownFault);
        }
      }
    }

    // As in UpdateProfileConfiguration, the RTSP session is created only for non-fixed profiles
    // and after persistence.
    if (!profile.@fixed)
    {
      CreateRtspUserMediaSession(profile);
    }
  }
  #endregion

  #region Media Association Events

  /// <summary>
  /// Attaches to each fixed media profile the audio that the "&lt;video source&gt;.mediaassociation"
  /// property of its video source names (audioinput_x: source and encoder, audiooutput_x: output
  /// and decoder), keeping each configuration's UseCount equal to the number of profiles holding it.
  /// Returns true when a profile changed.
  /// </summary>
  public bool UpdateMediaProfilesFromMediaAssociation()
  {
    var ret = false;
    var sm = ServiceManager.GetInstance();
    // Iterates a ToList snapshot of the fixed media profiles that have a video source. A profile
    // whose video source has no mediaassociation property is skipped and keeps its current audio.
    foreach (var mp in m_MediaProfiles.Where(x => x.@fixed && x.Configurations?.VideoSource != null).ToList())
    {
      var pd = sm.GetPropertyDescription(mp.Configurations.VideoSource.token + ".mediaassociation");
      if (pd == null)
      {
        continue;
      }
      // Example: the association "audioinput_1, audiooutput_2" gives input "audioinput_1:0" and
      // output "audiooutput_2:0". The encoder and decoder are then looked up as
      // "audioinput_1:0.codec" and "audiooutput_2:0.codec".
      var input = GetMediaAssociationKey(Convert.ToString(pd.Value), "audioinput_");
      var output = GetMediaAssociationKey(Convert.ToString(pd.Value), "audiooutput_");

      AudioSourceConfiguration source = null;
      AudioEncoder2Configuration encoder = null;
      AudioOutputConfiguration audioOutput = null;
      AudioDecoderConfiguration decoder = null;
      // When a key is absent or a lookup fails, the variable stays null, and ReplaceConfiguration
      // then detaches the profile's current configuration of that kind.
      if (input != null)
      {
        m_AudioSources.TryGetValue(input, out source);
        m_AudioEncoders2.TryGetValue(input + ".codec", out encoder);
      }
      if (output != null)
      {
        m_AudioOutputs.TryGetValue(output, out audioOutput);
        m_AudioDecoders.TryGetValue(output + ".codec", out decoder);
      }

      var configurations = mp.Configurations;
      // The |= operator on bool does not short-circuit, so all four replacements run even after an
      // earlier one reported a change.
      ret |= ReplaceConfiguration(configurations.AudioSource, source, x => configurations.AudioSource = x);
      ret |= ReplaceConfiguration(configurations.AudioEncoder, encoder, x => configurations.AudioEncoder = x);
      ret |= ReplaceConfiguration(configurations.AudioOutput, audioOutput, x => configurations.AudioOutput = x);
      ret |= ReplaceConfiguration(configurations.AudioDecoder, decoder, x => configurations.AudioDecoder = x);
    }
    return ret;
  }

  /// <summary>
  /// Attaches to each fixed profile the audio its video source's media association names, as
  /// UpdateMediaProfilesFromMediaAssociation does for the media profiles. Returns true when a
  /// profile changed.
  /// </summary>
  public bool UpdateProfilesFromMediaAssociation()
  {
    var ret = false;
    var sm = ServiceManager.GetInstance();
    // Works like the media profile loop, but uses m_AudioEncoders and places output and decoder
    // under Extension.
    foreach (var profile in m_Profiles.Where(x => x.@fixed && x.VideoSourceConfiguration != null).ToList())
    {
      var pd = sm.GetPropertyDescription(profile.VideoSourceConfiguration.token + ".mediaassociation");
      if (pd == null)
      {
        continue;
      }
      var input = GetMediaAssociationKey(Convert.ToString(pd.Value), "audioinput_");
      var output = GetMediaAssociationKey(Convert.ToString(pd.Value), "audiooutput_");

      AudioSourceConfiguration source = null;
      AudioEncoderConfiguration encoder = null;
      AudioOutputConfiguration audioOutput = null;
      AudioDecoderConfiguration decoder = null;
      if (input != null)
      {
        m_AudioSources.TryGetValue(input, out source);
        m_AudioEncoders.TryGetValue(input + ".codec", out encoder);
      }
      if (output != null)
      {
        m_AudioOutputs.TryGetValue(output, out audioOutput);
        m_AudioDecoders.TryGetValue(output + ".codec", out decoder);
      }

      ret |= ReplaceConfiguration(profile.AudioSourceConfiguration, source, x => profile.AudioSourceConfiguration = x);
      ret |= ReplaceConfiguration(profile.AudioEncoderConfiguration, encoder, x => profile.AudioEncoderConfiguration = x);
      // Extension is created only when there is an output or decoder to attach. A profile without
      // one stays without an Extension, and the two replacements below are then skipped.
      if (profile.Extension == null && (audioOutput != null || decoder != null))
      {
        profile.Extension = new ProfileExtension();
      }
      if (profile.Extension != null)
      {
        ret |= ReplaceConfiguration(profile.Extension.AudioOutputConfiguration, audioOutput, x => profile.Extension.AudioOutputConfiguration = x);
        ret |= ReplaceConfiguration(profile.Extension.AudioDecoderConfiguration, decoder, x => profile.Extension.AudioDecoderConfiguration = x);
      }
    }
    return ret;
  }

  /// <summary>
  /// The key of the first entry of a media association ("audioinput_1" or "audioinput_1:2") that
  /// starts with the prefix, in the form the audio configurations are stored under ("audioinput_1:0"),
  /// or null when the association names none.
  /// </summary>
  private static string GetMediaAssociationKey(string mediaAssociation, string prefix)
  {
    // The association is split on commas, empty entries are dropped and each entry is trimmed, and
    // the first entry starting with the prefix wins. A null association behaves like an empty one
    // and gives null.
    var entry = (mediaAssociation ?? string.Empty).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
      .Select(x => x.Trim())
      .FirstOrDefault(x => x.StartsWith(prefix));
    if (entry == null)
    {
      return null;
    }
    var parts = entry.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
    var index = parts.Length == 2 ? Convert.ToInt32(parts[1]) : 0;
    // Example: the entry "audioinput_1" splits into one part, so the index is 0 and the key is
    // "audioinput_1:0".
    return string.Format("{0}:{1}", entry, index);
  }

  /// <summary>
  /// Puts the new configuration in place of the current one, moving both UseCounts; returns false
  /// when they are the same.
  /// </summary>
  private static bool ReplaceConfiguration<T>(T current, T replacement, Action<T> assign) where T : ConfigurationEntity
  {
    // Passing the same reference, including both null, counts as no change and leaves every
    // UseCount untouched.
    if (ReferenceEquals(current, replacement))
    {
      return false;
    }
    if (current != null)
    {
      // Example: current A with UseCount 2 and replacement B with 0 end as A 1 and B 1. assign
      // then stores B, or stores null to detach when the replacement is null.
      current.UseCount--;
    }
    if (replacement != null)
    {
      replacement.UseCount++;
    }
    assign(replacement);
    return true;
  }

  #endregion
}
}
