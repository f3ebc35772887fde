namespace Ion.Services.Web
{
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.SystemDataType;
using Ion.Framework.Events;
using Ion.Services.Cloud.Common;
using Ion.Services.Media.Common;
using Ion.Services.Web.OnVif;
using Ion.Services.Web.OnVif.Analytic.V1;
using Ion.Services.Web.OnVif.Common;
using Ion.Services.Web.OnVif.Device.V2;
using Ion.Services.Web.OnVif.Events.V1;
using Ion.Services.Web.OnVif.Io.V2;
using Ion.Services.Web.OnVif.Media.V1;
using Ion.Services.Web.OnVif.Media2.Common;
using Ion.Services.Web.OnVif.Ptz.V2;
using Ion.Services.Web.OnVif.Recording.V1;
using Ion.Services.Web.OnVif.Search.V1;
using Ion.Services.Web.OnVif.Video.V1;
using Ion.Soap.Common;
using Microsoft.Extensions.Logging;
public partial class OnVifService : Framework.Service.BaseService, IOnVifService, IOnVifServiceMedia,
                            IOnVifServicePtz, IOnVifServiceRecording, IOnVifServiceIo, IOnVifServiceAnalytic
{
  #region IOnVifRecording Interface

  /// <summary>
  /// Starts or stops on-demand recording for a recording token. Preconditions are checked in order:
  /// recorder enabled, a record mode configured for the token, on-demand mode allowed, and the
  /// recorder service present.
  /// </summary>
  public void StartStopRecording(string token, string mode, string clientAddr)
  {
    var sm = ServiceManager.GetInstance();
    // Reading the property with a default of false means a missing setting counts as disabled and
    // rejects the request.
    var recorderEnabled = Convert.ToBoolean(sm.GetPropertyDescriptionValue("recorder.enabled", false, false));
    if (recorderEnabled == null || recorderEnabled == false)
      throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.Action, SoapErrorSubSubCode.NoRecording, SoapFaultDetail.NoRecording);
    RecordMode recordMode;
    // A missing record-mode property is treated the same as having no recording job. A value that
    // does not parse as RecordMode skips the on-demand check and lets the request through.
    if (Enum.TryParse(Convert.ToString((sm.GetPropertyDescription($"{token}.recording.recordmode") ?? throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.Action, SoapErrorSubSubCode.NoRecordingJob, SoapFaultDetail.NoRecordingJob)).Value), out recordMode))
    {
      // RecordMode is tested as flags, so any mode that includes RecordOnDemand is accepted.
      if ((recordMode & RecordMode.RecordOnDemand) != RecordMode.RecordOnDemand)
        throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.Action, SoapErrorSubSubCode.BadModeRequest, SoapFaultDetail.BadMode);
    }
    // A missing RecorderService is reported as a missing recording job. A service that does not
    // implement IMediaRecorder throws InvalidCastException instead.
    var recorder = (IMediaRecorder) (ServiceManager.GetInstance().GetService("RecorderService")) ?? throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.Action, SoapErrorSubSubCode.NoRecordingJob, SoapFaultDetail.NoRecordingJob);
    // Mode matching ignores case and follows the current culture; only "Active" and "Idle" are
    // accepted, and anything else is rejected as a bad mode.
    if (string.Compare(mode, "Active", StringComparison.CurrentCultureIgnoreCase) == 0)
    {
      recorder.StartOnDemandRecording(token, clientAddr);
    }
    else if (string.Compare(mode, "Idle", StringComparison.CurrentCultureIgnoreCase) == 0)
    {
      var boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.ThisBoard);
      // IDP and SDP boards stop through the overload with the extra true flag; all other boards
      // use the two-argument form.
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
      throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.Action, SoapErrorSubSubCode.BadModeRequest, SoapFaultDetail.BadMode);
    }
  }

  #endregion

  #region IOnVifServiceMedia Interface

  public string GetMediaSessionUri(Profile profile, TransportProtocol protocol)
  {
    // Checks run in a fixed order: video source with video encoder wins over audio, and metadata
    // is used only when neither encoder pair is present. A profile matching none of them, or a
    // null profile, yields an empty string.
    if (protocol == TransportProtocol.RTSP || protocol == TransportProtocol.UDP)
    {
      if (profile?.VideoSourceConfiguration != null && profile.VideoEncoderConfiguration != null)
        return GetRtspMediaSessionUriPath(profile.VideoSourceConfiguration.token, profile.VideoEncoderConfiguration.token.Split('.')[1]);
      if (profile?.AudioSourceConfiguration != null && profile.AudioEncoderConfiguration != null)
        return GetRtspMediaSessionUriPath(profile.AudioSourceConfiguration.token, profile.AudioEncoderConfiguration.token.Split('.')[1]);
      if (profile?.VideoSourceConfiguration != null && profile.MetadataConfiguration != null)
        return GetRtspMediaSessionUriPath(profile.VideoSourceConfiguration.token, "metadata");
    }
    else if (protocol == TransportProtocol.HTTP)
    {
      if (profile?.VideoSourceConfiguration != null && profile.VideoEncoderConfiguration != null)
        return GetHttpMediaSessionUriPath(profile.VideoSourceConfiguration.token, profile.VideoEncoderConfiguration.token.Split('.')[1], profile.BoardId);
      if (profile?.AudioSourceConfiguration != null && profile.AudioEncoderConfiguration != null)
        return GetHttpMediaSessionUriPath(profile.AudioSourceConfiguration.token, profile.AudioEncoderConfiguration.token.Split('.')[1], profile.BoardId);
      if (profile?.VideoSourceConfiguration != null && profile.MetadataConfiguration != null)
        return GetHttpMediaSessionUriPath(profile.VideoSourceConfiguration.token, "metadata", profile.BoardId);
    }

    return string.Empty;
  }

  public string GetMediaSessionUri(MediaProfile profile, string protocol)
  {
    // Unicast, multicast and plain RTSP all share one path; only tunnelled RTSP over HTTP uses the
    // query form that carries the board id. Any other protocol string yields an empty string.
    if (protocol == "RtspUnicast" || protocol == "RtspMulticast" || protocol == "RTSP")
    {
      if (profile?.Configurations?.VideoSource != null && profile.Configurations.VideoEncoder != null)
        return GetRtspMediaSessionUriPath(profile.Configurations.VideoSource.token, profile.Configurations.VideoEncoder.token.Split('.')[1]);
      // Only the first segment of the chain is null-conditional here, so a non-null profile with
      // null Configurations throws NullReferenceException instead of falling through.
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
    // For source "videosource.1" and encoder "encoder_h264_1" this gives
    // "/videosource.1/encoder_h264_1/media.stm". The same path serves as the key when user
    // sessions are created and removed, so both sides must build it identically.
    return "/" + source + "/" + encoder + "/media.stm";
  }

  private string GetHttpMediaSessionUriPath(string source, string encoder, int boardId)
  {
    var sel = "media";
    var page = "media.ion";
    // Metadata streams are served by a different page with a different selector; every other
    // encoder name goes to the media page.
    if (encoder == "metadata")
    {
      sel = "metadata";
      page = "system.ion"; 
    }

    // Example: source "videosource.1", encoder "encoder_h264_1", board 2 gives
    // "media.ion?sel=media&source=videosource.1&codec=encoder_h264_1&board=2". Values are inserted
    // without URL encoding.
    return $"{page}?sel={sel}&source={source}&codec={encoder}&board={boardId}";
  }

  public string GetUserMediaSessionUriToken(string token)
  {
    // Removes every character that is not a word character, whitespace or hyphen, then lower-cases
    // the result, for example "Onvif.Playback_1" becomes "onvifplayback_1". A null token throws
    // from Regex.Replace.
    return System.Text.RegularExpressions.Regex.Replace(token, @"[^\w\s-]*", "").ToLower();
  }

  #endregion

  #region Rtsp user media construct

  /// <summary>
  /// Registers the profile's stream with the RTSP server under the same path that
  /// GetMediaSessionUri returns for RTSP. Missing configurations are passed as null tokens.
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

  public void CreateRtspUserMediaSession(Profile profile)
  {
    var service = (IRtspServer) ServiceManager.GetInstance().GetService("RtspServerService");
    var audioEncoderToken = profile?.AudioEncoderConfiguration?.token;
    var videoEncoderToken = profile?.VideoEncoderConfiguration?.token;
    var hasMetadata = profile?.MetadataConfiguration != null;
    var mediaSessionUri = GetMediaSessionUri(profile, TransportProtocol.RTSP);
    // Profiles of this kind have no audio decoder slot here, so an empty string is passed in its
    // place.
    service.CreateUserMediaSession(mediaSessionUri, audioEncoderToken, string.Empty, videoEncoderToken, hasMetadata);
  }

  /// <summary>
  /// Unregisters the RTSP session by the path derived from the profile's current configurations. It
  /// has to run before those configurations are cleared, or the path no longer matches the one used
  /// at creation.
  /// </summary>
  public void RemoveRtspUserMediaSession(MediaProfile mediaProfile)
  {
    var service = (IRtspServer) ServiceManager.GetInstance().GetService("RtspServerService");
    var sourceToken = mediaProfile?.Configurations.VideoSource?.token;
    var encoderToken = mediaProfile?.Configurations?.VideoEncoder?.token;
    var mediaSessionUri = GetMediaSessionUri(mediaProfile, "RTSP");
    service.RemoveUserMediaSession(mediaSessionUri);
  }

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
  /// Returns a snapshot copy taken under the lock, so callers may enumerate it while profiles are
  /// added or deleted.
  /// </summary>
  public List<Profile> GetProfileList()
  {
    lock (s_Lock)
    {
      return m_Profiles.ToList();
    }
  }

  public List<Profile> GetProfileList(int boardId)
  {
    lock (s_Lock)
    {
      // Board 0 means all boards. Profiles are sorted by video source token with invariant,
      // case-insensitive comparison, and a profile without a video source sorts as an empty token,
      // which places it first.
      return boardId == 0
               ? GetProfileList().OrderBy(p => p.VideoSourceConfiguration != null ? p.VideoSourceConfiguration.token : string.Empty, StringComparer.InvariantCultureIgnoreCase).ToList()
               : m_Profiles.Where(p => p.BoardId == boardId).OrderBy(p => p.VideoSourceConfiguration != null ? p.VideoSourceConfiguration.token : string.Empty, StringComparer.InvariantCultureIgnoreCase).ToList();
    }
  }

  #endregion

  #region Media Profile (ONVIF 2.0) construct

  public List<MediaProfile> GetMediaProfileList()
  {
    lock (s_Lock)
    {
      return m_MediaProfiles.ToList();
    }
  }

  public List<MediaProfile> GetMediaProfileList(int boardId)
  {
    lock (s_Lock)
    {
      // Sorting dereferences Configurations without a null check, so every stored media profile
      // must have a Configurations object.
      return boardId == 0
               ? GetMediaProfileList().OrderBy(p => p.Configurations.VideoSource != null ? p.Configurations.VideoSource.token : string.Empty, StringComparer.InvariantCultureIgnoreCase).ToList()
               : m_MediaProfiles.Where(p => p.BoardId == boardId).OrderBy(p => p.Configurations.VideoSource != null ? p.Configurations.VideoSource.token : string.Empty, StringComparer.InvariantCultureIgnoreCase).ToList();
    }
  }

  #endregion

  #region Profile Functions

  /// <summary>
  /// The lookup is limited to the board taken from the current call context. A null or empty token
  /// returns null, and a token that is not found also returns null without throwing.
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

  public void DeleteProfile(string token)
  {
    var boardId = GetCurrentBoardIdFromCallContext();
    DeleteProfile(token, boardId);
  }

  /// <summary>
  /// Deletes a non-fixed profile for the given board. The stored configuration is removed first,
  /// inside a transaction, and in-memory state is torn down only after that succeeds. A failure
  /// there becomes a ResourceUnknown fault and leaves memory unchanged.
  /// </summary>
  public void DeleteProfile(string token, int boardId)
  {
    lock (s_Lock)
    {
      var idx = GetProfilesIndexForBoard(boardId);
      Profile profile;
      if (idx.TryGetValue(token, out profile))
      {
        // Fixed profiles are built from the device's encoders and cannot be deleted by a client.
        if (profile.@fixed)
          throw new SoapException(nameof(DeleteProfile), SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.DeletionOfFixedProfile, SoapFaultDetail.DeletionOfFixedProfile);

        using (var ts = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Required))
        {
          try
          {
            // The indexer throws if the configuration index has no entry for this token; the catch
            // below turns that into a ResourceUnknown fault.
            var config = GetProfilesConfigurationIndexForBoard(boardId)[profile.token];
            config.Enlist(true);
            config.Remove();
            // Without Complete, disposing the scope rolls back the enlisted removal.
            ts.Complete();
          }
          catch
          {
            throw new SoapException(nameof(DeleteProfile), SoapErrorCode.Sender, SoapErrorSubCode.NONE, SoapErrorSubSubCode.NONE, SoapFaultDetail.ResourceUnknownFault);
          }
        }

        // The session path is derived from the configurations, so this must run before the
        // references below are cleared.
        RemoveRtspUserMediaSession(profile);

        // Each referenced configuration loses one use, and the reference is cleared so the profile
        // holds nothing afterwards. Together these keep UseCount equal to the number of profiles
        // that point at the configuration.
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
        // The board index key uses the caller's exact token, while the list below is matched
        // ignoring case and only the first match is removed.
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
        // An unknown token, or a token belonging to another board, is reported as a missing
        // profile.
        throw new SoapException(nameof(DeleteProfile), SoapErrorCode.Sender, SoapErrorSubCode.Action, SoapErrorSubSubCode.NoProfile, SoapFaultDetail.NoProfile);
      }
    }
  }

  public void DeleteMediaProfile(string token)
  {
    var boardId = GetCurrentBoardIdFromCallContext();
    DeleteMediaProfile(token, boardId);
  }

  /// <summary>
  /// Same teardown order as DeleteProfile: persist the removal, remove the RTSP session, release
  /// configuration use counts, then drop the profile from the index and the list.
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

        using (var ts = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Required))
        {
          try
          {
            // The configuration is looked up by the profile's own BoardId, while the profile
            // itself was found through the boardId argument.
            var config = GetMediaProfilesConfigurationIndexForBoard(mediaProfile.BoardId)[mediaProfile.token];
            config.Enlist(true);
            config.Remove();
            ts.Complete();
          }
          catch
          {
            throw new SoapException("DeleteMediaProfile", SoapErrorCode.Sender, SoapErrorSubCode.NONE, SoapErrorSubSubCode.NONE, SoapFaultDetail.ResourceUnknownFault);
          }
        }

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
  /// Writes every configuration slot's token back to the stored settings inside one transaction; an
  /// empty slot is written as an empty string so that older tokens do not persist. A profile with
  /// no stored configuration is skipped without error, but its RTSP session is still refreshed.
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
          // Enlisting before the writes makes all slot updates commit or roll back together.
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
          throw new SoapException(nameof(UpdateProfileConfiguration), SoapErrorCode.Sender, SoapErrorSubCode.NONE, SoapErrorSubSubCode.NONE, SoapFaultDetail.ResourceUnknownFault);
        }
      }
    }

    // Only user-created profiles get an RTSP user session; fixed profiles are served without one.
    if (!profile.@fixed)
    {
      CreateRtspUserMediaSession(profile);
    }
  }

  /// <summary>
  /// Same persistence rule as UpdateProfileConfiguration. This path writes no audio output or
  /// decoder tokens, so those stored values stay as they were.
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
          throw new SoapException(nameof(UpdateMediaProfileConfiguration), SoapErrorCode.Sender, SoapErrorSubCode.NONE, SoapErrorSubSubCode.NONE, SoapFaultDetail.ResourceUnknownFault);
        }
      }
    }

    if (!profile.@fixed)
    {
      CreateRtspUserMediaSession(profile);
    }
  }
  #endregion

  #region Media Association Events

  /// <summary>
  /// Rebuilds one fixed media profile for each video input that is routed to videooutput_1 and has
  /// a map entry and a media stream. Inputs that fail any of these checks are skipped, most of them
  /// with a logged error. The method always returns true.
  /// </summary>
  public bool UpdateMediaProfilesFromMediaAssociation()
  {
    var ret = true;
    var sm = ServiceManager.GetInstance();
    IPropertyManager sourceManager = null;
    sm.GetPropertyInstanceNames("videoinput_", true, true)
      .ForEach(alias =>
               {
                 var profileManager = sm.GetPropertyDescriptionValue(alias, null, true) as IPropertyManager;
                 if (profileManager != null)
                 {
                   if (!profileManager.HasAlias("videooutput_1", 1))
                   {
                     return;
                   }
                   var mediaEntity = profileManager.GetInstance<IMediaEntity>(1);
                   // The input must be both the entity's first video input and paired with
                   // videooutput_1. Other routings produce no profile.
                   if (!string.IsNullOrWhiteSpace(mediaEntity.VideoInputs[1]) && mediaEntity.VideoInputs[1] == alias && mediaEntity.VideoOutputs[1] == "videooutput_1")
                   {
                     var mapAlias = profileManager.GetPropertyInstanceNames("map_", true).FirstOrDefault();
                     if (mapAlias == null)
                     {
                       this.Logger.LogError("Unable to find map alias associated with {alias} to update OnVif Media Profiles. Unable to update profiles for this video input.", alias);
                       return;
                     }
                     var mapManager = profileManager.GetInstance<IPropertyManager>(mapAlias);
                     if (mapManager == null)
                     {
                       this.Logger.LogError("Unable to get map instance associated with {alias} to update OnVif Media Profiles. Unable to update profiles for this video input.", alias);
                       return;
                     }
                     var boardAlias = sm.GetPropertyInstanceNames("remoteboard_", true).FirstOrDefault(s =>
                                                                                                       {
                                                                                                         // Board 255 is excluded from the MAC match.
                                                                                                         if (string.Compare(s, "remoteboard_255", StringComparison.Ordinal) == 0)
                                                                                                           return false;
                                                                                                         var remoteBoardManager = sm.GetInstance<IPropertyManager>(s);
                                                                                                         return remoteBoardManager != null && remoteBoardManager.GetInstance<ICommissioning>().MacAddress == sm.GetInstance<IPropertyManager>(mapAlias).GetInstance<ICommissioning>().MacAddress;
                                                                                                       });
                     var boardId = sm.GetInstance<IPropertyManager>(mapAlias).InstanceId;
                     // Whatever the map's instance id is, the profile is always attributed to this
                     // board.
                     if (boardId != BoardInfoWrapper.ThisBoardId)
                     {
                       boardId = BoardInfoWrapper.ThisBoardId;
                     }

                     var mediaProfileManager = sm.GetInstance<IPropertyManager>(alias);
                     var mediaStreamEx = mediaProfileManager.GetInstance<IMediaStreamEx>(1);
                     if (mediaStreamEx == null)
                     {
                       this.Logger.LogError("Unable to get media stream  associated with {alias} to update OnVif Media Profiles. Unable to update profiles for this video input.", alias);
                       return;
                     }

                     var pms = mediaProfileManager.GetPropertyInstanceNames("playback_", true);
                     if (pms.Any())
                     {
                       // The playback alias is chosen in this order: "playback_1", then the one
                       // that matches the board id, then the first one found. It becomes part of
                       // the token, for example "onvif.playback_1.2".
                       var pa = pms.FirstOrDefault(s => string.Compare(s, "playback_1", StringComparison.OrdinalIgnoreCase) == 0) ??
                                pms.FirstOrDefault(s => string.Compare(s, $"playback_{boardId}", StringComparison.OrdinalIgnoreCase) == 0) ??
                                pms.First();
                       var pm = mediaProfileManager.GetInstance<IPropertyManager>(pa);
                       // "videoinput_3" gives the source token "videosource.3".
                       var mpSourceToken = $"videosource.{alias.Replace("videoinput_", string.Empty)}";
                       var mp = new MediaProfile
                       {
                         Name = pm.Name,
                         token = $"onvif.{pa}.{boardId}",
                         BoardId = boardId,
                         Configurations = new MediaProfileConfiguration
                         {
                           VideoSource = new VideoSourceConfiguration
                           {
                             Name = pm.Name,
                             token = mpSourceToken,
                             UseCount = 1,
                             SourceToken = alias,
                             Bounds = new IntRectangle
                             {
                               X = 0,
                               Y = 0,
                               Width = mediaStreamEx.ScreenWidth,
                               Height = mediaStreamEx.ScreenHeight
                             }
                           }
                         },
                         @fixed = true,
                         version = new Version("2.0.0")
                       };
                       // Enum.Parse throws if the stream reports an encoder name outside
                       // IMediaStreamEncoding, and that aborts the rest of the ForEach as well.
                       var enc = (IMediaStreamEncoding) Enum.Parse(typeof(IMediaStreamEncoding), mediaStreamEx.VideoEncoder);
                       // When several encoder instances of this type exist, each one overwrites
                       // VideoEncoder, so the last one enumerated is kept, although UpdateMap runs
                       // for every one of them.
                       sm.GetPropertyInstanceNames($"encoder_{enc}_", true, true)
                         .ForEach(a =>
                                  {
                                    sourceManager = sm.GetInstance<IPropertyManager>(a);
                                    VideoEncoderConfiguration vec = null;
                                    switch (enc)
                                    {
                                      case IMediaStreamEncoding.MPEG4:
                                        {
                                          var encoder = sourceManager.GetInstance<IMPEG4Encoder>(1);
                                          vec = new VideoEncoderConfiguration
                                          {
                                            Name = sourceManager.Name,
                                            UseCount = 1,
                                            token = "onvif." + a + "." + boardId,
                                            Encoding = IMediaStreamEncoding.MPEG4.ToString(),
                                            GovLength = encoder.GOV,
                                            Resolution = new VideoResolution
                                            {
                                              Width = encoder.ResolutionWidth,
                                              Height = encoder.ResolutionHeight
                                            },
                                            Quality = encoder.Quality / 100.0f,
                                            Profile = encoder.Profile
                                          };
                                          mp.Configurations.VideoEncoder = vec;
                                          break;
                                        }
                                      case IMediaStreamEncoding.H264:
                                        {
                                          var encoder = sourceManager.GetInstance<IH264Encoder>(1);
                                          vec = new VideoEncoderConfiguration
                                          {
                                            Name = sourceManager.Name,
                                            UseCount = 1,
                                            token = "onvif." + a + "." + boardId,
                                            Encoding = IMediaStreamEncoding.H264.ToString(),
                                            GovLength = encoder.GOV,
                                            Resolution = new VideoResolution
                                            {
                                              Width = encoder.ResolutionWidth,
                                              Height = encoder.ResolutionHeight
                                            },
                                            Quality = encoder.Quality / 100.0f,
                                            Profile = encoder.Profile
                                          };
                                          mp.Configurations.VideoEncoder = vec;
                                          break;
                                        }
                                      case IMediaStreamEncoding.MJPEG:
                                        {
                                          var encoder = sourceManager.GetInstance<IMJPEGEncoder>(1);
                                          vec = new VideoEncoderConfiguration
                                          {
                                            Name = sourceManager.Name,
                                            UseCount = 1,
                                            token = "onvif." + a + "." + boardId,
                                            Encoding = IMediaStreamEncoding.MJPEG.ToString(),
                                            GovLength = 1,
                                            Resolution = new VideoResolution
                                            {
                                              Width = mediaStreamEx.ScreenWidth,
                                              Height = mediaStreamEx.ScreenHeight
                                            },
                                            Quality = encoder.Quality / 100.0f,
                                            Profile = "MAIN"
                                          };
                                          mp.Configurations.VideoEncoder = vec;
                                          break;
                                        }
                                    }

                                    if (vec != null)
                                      UpdateMap(alias, mapManager, boardId, mpSourceToken, vec.token, vec);
                                  });
                       sm.GetPropertyInstanceNames("encoder_audio_", true, true)
                         .ForEach(a =>
                                  {
                                    // Only audio encoders whose MAC matches the map's commissioned
                                    // MAC are attached; the comparison ignores case.
                                    if (!mediaStreamEx.AudioEncoderMAC.Equals(mapManager.GetInstance<ICommissioning>().MacAddress, StringComparison.OrdinalIgnoreCase))
                                      return;
                                    sourceManager = sm.GetInstance<IPropertyManager>(a);
                                    var encoder = sourceManager.GetInstance<IAudioEncoder>(1);
                                    AudioEncoderConfiguration aec = null;
                                    // Encodings other than G711 A-law and µ-law leave the profile
                                    // without audio.
                                    switch (encoder.Encoding.ToLower())
                                    {
                                      case "g711a":
                                        aec = new AudioEncoderConfiguration
                                        {
                                          Name = sourceManager.Name,
                                          UseCount = 1,
                                          token = "onvif." + a + "." + boardId,
                                          Encoding = "G711A"
                                        };
                                        mp.Configurations.AudioEncoder = aec;
                                        break;
                                      case "g711u":
                                        aec = new AudioEncoderConfiguration
                                        {
                                          Name = sourceManager.Name,
                                          UseCount = 1,
                                          token = "onvif." + a + "." + boardId,
                                          Encoding = "G711U"
                                        };
                                        mp.Configurations.AudioEncoder = aec;
                                        break;
                                    }

                                    if (aec != null)
                                      UpdateMap(alias, mapManager, boardId, mpSourceToken, aec.token, aec);
                                  });
                       // Metadata is added only when the second archive source lies on another
                       // board. Its name comes from whichever manager was assigned last by the
                       // loops above, and if no encoder loop ran, that manager is still null and
                       // this throws.
                       if (mediaStreamEx.SecondArciveSrc != null && mediaStreamEx.SecondArciveSrc.source.BoardSerialNum != BoardInfoWrapper.ThisBoardSerialNum)
                       {
                         var md = new MetadataConfiguration
                         {
                           Name = sourceManager.Name,
                           UseCount = 1,
                           token = "onvif." + sourceManager.Name + "." + boardId,
                           AnalyticsEngineConfiguration = new MetadataAnalyticsEngineConfiguration
                           {
                             AnalyticsModule = new List<MetadataAnalyticsModule>()
                           }
                         };
                         mp.Configurations.Metadata = md;
                         UpdateMap(sourceManager.Name, mapManager, boardId, mpSourceToken, md.token, md);
                       }

                       UpdateMediaProfiles(mp);
                     }
                   }
                 }
               });
    return ret;
  }

  /// <summary>
  /// Builds the fixed profile for each eligible video input, then derives the media profile from
  /// it. The eligibility rules are the same as in UpdateMediaProfilesFromMediaAssociation.
  /// </summary>
  public bool UpdateProfilesFromMediaAssociation()
  {
    var ret = true;
    var sm = ServiceManager.GetInstance();
    IPropertyManager sourceManager = null;
    sm.GetPropertyInstanceNames("videoinput_", true, true)
      .ForEach(alias =>
               {
                 var profileManager = sm.GetPropertyDescriptionValue(alias, null, true) as IPropertyManager;
                 if (profileManager != null)
                 {
                   if (!profileManager.HasAlias("videooutput_1", 1))
                   {
                     return;
                   }
                   var mediaEntity = profileManager.GetInstance<IMediaEntity>(1);
                   if (!string.IsNullOrWhiteSpace(mediaEntity.VideoInputs[1]) && mediaEntity.VideoInputs[1] == alias && mediaEntity.VideoOutputs[1] == "videooutput_1")
                   {
                     var mapAlias = profileManager.GetPropertyInstanceNames("map_", true).FirstOrDefault();
                     if (mapAlias == null)
                     {
                       this.Logger.LogError("Unable to find map alias associated with {alias} to update OnVif Profiles. Unable to update profiles for this video input.", alias);
                       return;
                     }
                     var mapManager = profileManager.GetInstance<IPropertyManager>(mapAlias);
                     if (mapManager == null)
                     {
                       this.Logger.LogError("Unable to get map instance associated with {alias} to update OnVif Profiles. Unable to update profiles for this video input.", alias);
                       return;
                     }
                     var boardAlias = sm.GetPropertyInstanceNames("remoteboard_", true).FirstOrDefault(s =>
                                                                                                       {
                                                                                                         if (string.Compare(s, "remoteboard_255", StringComparison.Ordinal) == 0)
                                                                                                           return false;
                                                                                                         var remoteBoardManager = sm.GetInstance<IPropertyManager>(s);
                                                                                                         return remoteBoardManager != null && remoteBoardManager.GetInstance<ICommissioning>().MacAddress == sm.GetInstance<IPropertyManager>(mapAlias).GetInstance<ICommissioning>().MacAddress;
                                                                                                       });
                     var boardId = sm.GetInstance<IPropertyManager>(mapAlias).InstanceId;
                     if (boardId != BoardInfoWrapper.ThisBoardId)
                     {
                       boardId = BoardInfoWrapper.ThisBoardId;
                     }

                     var mediaProfileManager = sm.GetInstance<IPropertyManager>(alias);
                     var mediaStreamEx = mediaProfileManager.GetInstance<IMediaStreamEx>(1);
                     if (mediaStreamEx == null)
                     {
                       this.Logger.LogError("Unable to get media stream  associated with {alias} to update OnVif Profiles. Unable to update profiles for this video input.", alias);
                       return;
                     }

                     var pms = mediaProfileManager.GetPropertyInstanceNames("playback_", true);
                     if (pms.Any())
                     {
                       var pa = pms.FirstOrDefault(s => string.Compare(s, "playback_1", StringComparison.OrdinalIgnoreCase) == 0) ??
                                pms.FirstOrDefault(s => string.Compare(s, $"playback_{boardId}", StringComparison.OrdinalIgnoreCase) == 0) ??
                                pms.First();
                       var pm = mediaProfileManager.GetInstance<IPropertyManager>(pa);
                       var p = new Profile
                       {
                         Name = pm.Name,
                         token = $"onvif.{pa}.{boardId}",
                         BoardId = boardId,
                         VideoSourceConfiguration = new Framework.Service.VideoSourceConfiguration
                         {
                           Name = pm.Name,
                           token = $"videosource.{alias.Replace("videoinput_", string.Empty)}",
                           UseCount = 1,
                           SourceToken = alias,
                           Bounds = new Bounds
                           {
                             x = 0,
                             y = 0,
                             height = mediaStreamEx.ScreenHeight,
                             width = mediaStreamEx.ScreenWidth
                           }
                         },
                         @fixed = true,
                         version = new Version("1.0.0")
                       };
                       var enc = (IMediaStreamEncoding) Enum.Parse(typeof(IMediaStreamEncoding), mediaStreamEx.VideoEncoder);
                       sm.GetPropertyInstanceNames($"encoder_{enc}_", true, true)
                         .ForEach(a =>
                                  {
                                    sourceManager = sm.GetInstance<IPropertyManager>(a);
                                    switch (enc)
                                    {
                                      case IMediaStreamEncoding.MPEG4:
                                        {
                                          var encoder = sourceManager.GetInstance<IMPEG4Encoder>(1);
                                          p.VideoEncoderConfiguration = new VideoEncoderConfiguration
                                          {
                                            Name = sourceManager.Name,
                                            UseCount = 1,
                                            Quality = encoder.Quality / 100.0,
                                            token = $"onvif.{a}.{boardId}",
                                            SessionTimeout = encoder.SessionTimeout,
                                            MPEG4 = new Mpeg4Configuration
                                            {
                                              GovLength = encoder.GOV,
                                              Mpeg4Profile = encoder.Profile,
                                              ResolutionHeight = encoder.ResolutionHeight,
                                              ResolutionWidth = encoder.ResolutionWidth,
                                              FrameRateLimit = encoder.FrameRateLimit,
                                              ConstantBitRate = encoder.ConstantBitRate,
                                              BitrateLimit = encoder.BitrateLimit,
                                              EncodingInterval = encoder.EncodingInterval
                                            },
                                            RateControl = new VideoRateControl
                                            {
                                              BitrateLimit = encoder.BitrateLimit,
                                              ConstantBitRate = encoder.ConstantBitRate,
                                              EncodingInterval = encoder.EncodingInterval,
                                              FrameRateLimit = encoder.FrameRateLimit
                                            },
                                            SupportedResolutions = new List<VideoResolution>
                                            {
                                              new VideoResolution
                                              {
                                                Width = encoder.ResolutionWidth,
                                                Height = encoder.ResolutionHeight
                                              }
                                            }
                                          };
                                          break;
                                        }
                                      case IMediaStreamEncoding.H264:
                                        {
                                          var encoder = sourceManager.GetInstance<IH264Encoder>(1);
                                          p.VideoEncoderConfiguration = new VideoEncoderConfiguration
                                          {
                                            Name = sourceManager.Name,
                                            UseCount = 1,
                                            Quality = encoder.Quality / 100.0,
                                            token = $"onvif.{a}.{boardId}",
                                            SessionTimeout = encoder.SessionTimeout,
                                            H264 = new H264Configuration
                                            {
                                              GovLength = encoder.GOV,
                                              H264Profile = encoder.Profile,
                                              ResolutionHeight = encoder.ResolutionHeight,
                                              ResolutionWidth = encoder.ResolutionWidth,
                                              FrameRateLimit = encoder.FrameRateLimit,
                                              ConstantBitRate = encoder.ConstantBitRate,
                                              BitrateLimit = encoder.BitrateLimit,
                                              EncodingInterval = encoder.EncodingInterval
                                            },
                                            RateControl = new VideoRateControl
                                            {
                                              BitrateLimit = encoder.BitrateLimit,
                                              ConstantBitRate = encoder.ConstantBitRate,
                                              EncodingInterval = encoder.EncodingInterval,
                                              FrameRateLimit = encoder.FrameRateLimit
                                            },
                                            SupportedResolutions = new List<VideoResolution>
                                            {
                                              new VideoResolution
                                              {
                                                Width = encoder.ResolutionWidth,
                                                Height = encoder.ResolutionHeight
                                              }
                                            }
                                          };
                                          break;
                                        }
                                      case IMediaStreamEncoding.MJPEG:
                                        {
                                          var encoder = sourceManager.GetInstance<IMJPEGEncoder>(1);
                                          p.VideoEncoderConfiguration = new VideoEncoderConfiguration
                                          {
                                            Name = sourceManager.Name,
                                            UseCount = 1,
                                            Quality = encoder.Quality / 100.0,
                                            token = $"onvif.{a}.{boardId}",
                                            SessionTimeout = encoder.SessionTimeout,
                                            JPEG = new JpegConfiguration
                                            {
                                              FrameRateLimit = encoder.FrameRateLimit,
                                              GovLength = encoder.GOV,
                                              JpegProfile = encoder.Profile,
                                              ResolutionHeight = encoder.ResolutionHeight,
                                              ResolutionWidth = encoder.ResolutionWidth
                                            },
                                            RateControl = new VideoRateControl
                                            {
                                              BitrateLimit = Convert.ToInt32(encoder.FrameRateLimit),
                                              FrameRateLimit = Convert.ToInt32(encoder.FrameRateLimit)
                                            },
                                            SupportedResolutions = new List<VideoResolution>
                                            {
                                              new VideoResolution
                                              {
                                                Width = encoder.ResolutionWidth,
                                                Height = encoder.ResolutionHeight
                                              }
                                            }
                                          };
                                          break;
                                        }
                                    }
                                  });
                       sm.GetPropertyInstanceNames("encoder_audio_", true, true)
                         .ForEach(a =>
                                  {
                                    if (!mediaStreamEx.AudioEncoderMAC.Equals(mapManager.GetInstance<ICommissioning>().MacAddress, StringComparison.OrdinalIgnoreCase))
                                      return;
                                    sourceManager = sm.GetInstance<IPropertyManager>(a);
                                    var encoder = sourceManager.GetInstance<IAudioEncoder>(1);
                                    switch (encoder.Encoding.ToLower())
                                    {
                                      case "g711a":
                                        p.AudioEncoderConfiguration = new AudioEncoderConfiguration
                                        {
                                          Name = sourceManager.Name,
                                          UseCount = 1,
                                          token = $"onvif.{a}.{boardId}",
                                          Encoding = "G711"
                                        };
                                        break;
                                      case "g711u":
                                        p.AudioEncoderConfiguration = new AudioEncoderConfiguration
                                        {
                                          Name = sourceManager.Name,
                                          UseCount = 1,
                                          token = $"onvif.{a}.{boardId}",
                                          Encoding = "G711"
                                        };
                                        break;
                                    }
                                  });
                       if (mediaStreamEx.SecondArciveSrc != null && mediaStreamEx.SecondArciveSrc.source.BoardSerialNum != BoardInfoWrapper.ThisBoardSerialNum)
                       {
                         p.MetadataConfiguration = new MetadataConfiguration
                         {
                           Name = sourceManager.Name,
                           UseCount = 1,
                           token = $"onvif.{sourceManager.Name}.{boardId}",
                           AnalyticsEngineConfiguration = new MetadataAnalyticsEngineConfiguration
                           {
                             AnalyticsModule = new List<MetadataAnalyticsModule>()
                           }
                         };
                       }

                       // The fixed profile is stored first, then converted, and the conversion's
                       // source token is replaced with the video input alias so the media profile
                       // points at the physical input.
                       UpdateProfiles(p);
                       var mp = p.ToMediaProfile();
                       mp.Configurations.VideoSource.SourceToken = alias;
                       UpdateMediaProfiles(mp);
                     }
                   }
                 }
               });
    return ret;
  }

  #endregion
}
}
