/*
 * Exposes a point-to-point audio output session's identity and settings as properties, several of
 * them tagged for an attribute service, with empty setters so writes have no effect. Session ids
 * come from a static counter shared by every instance and guarded by a lock. The Enabled setter
 * ties the keepalive timer and the audio output's enabled state to the flag once the connection
 * has started.
 */
using System;
using System.Collections.Generic;
using Ion.Services.Media.Audio.Decoding;
using Ion.Services.Media.Audio.DecodingProfiles;
using Ion.Services.Media.Common;
using Ion.Services.Ports.Common;
using Ion.Framework;
using Ion.Framework.Point_to_Point;
using Ion.Services.Media.Point_to_Point;
using Ion.Common;
using Ion.Services.Media.Video;
using Ion.Services.Core.TlvsWrapper;

namespace Ion.Services.Media.Audio
{
  public partial class P2PAudioOutputConnection : P2PMediaOutputConnection
  {
    #region Properties

    /// <summary>
    /// Next id to hand out, starting at 1; it is read and incremented only inside the lock on
    /// s_IdLockObj, so concurrent callers never receive the same value.
    /// </summary>
    public static int s_NextSessionId = 1;
    public static object s_IdLockObj = new object();

    public IAudioOutput AudioOutput
    {
      get { return n_AudioOutput; }
    }

    public int SessionId
    {
      get { return n_SessionId; }
    }

    public int GenerateNewSessionId()
    {
      int id;

      lock (s_IdLockObj)
      {
        id = s_NextSessionId++;
      }

      // A negative value is discarded by drawing again, so callers receive only non-negative ids.
      if (id < 0) id = GenerateNewSessionId();

      return id;
    }

    /// <summary>
    /// Same value as SessionId, so a session's unique id is its session id.
    /// </summary>
    public override int UniqueId
    {
      get { return n_SessionId; }
    }

    [PropertyAttribute(ComponentAttributeName = "#.enabled", IsPublic = true, ReadAccess = 4, HttpServiceName = "media", ServiceName = "AudioOutputManagerService", IsCodeDefined = true, IsExportable = false)]
    public override bool Enabled
    {
      get { return m_Enabled; }
      set
      {
        // Returning early on an unchanged value keeps repeated writes from touching the timer or
        // the output.
        if (m_Enabled == value) return;

        m_Enabled = value;

        // Before the connection starts, only the flag is stored, and AudioOutput is left unchanged
        // until a later write.
        if (Started == false)
          return;

        // The timer is started or stopped only when its current state differs from the new flag,
        // which avoids starting it twice or stopping it when it is idle.
        if (value == false && SessionKeepAliveTimed.Started == true)
          StopSessionKeepaliveTimed();
        else if (value == true && SessionKeepAliveTimed.Started == false)
          StartSessionKeepaliveTimed();
        //The KeepAlive has to work while inactive
        AudioOutput.Enabled = value;
      }
    }

    [PropertyAttribute(ComponentAttributeName = "#.backchannelcontrol", IsPublic = true, ReadAccess = 4, HttpServiceName = "media", ServiceName = "AudioOutputManagerService", IsCodeDefined = true, IsExportable = false)]
    public bool BackChannelControl
    {
      get { return m_BackChannelControl; }
      set { }
    }

    [PropertyAttribute(ComponentAttributeName = "#.instance", IsPublic = true, ReadAccess = 4, HttpServiceName = "media", ServiceName = "AudioOutputManagerService", IsCodeDefined = true, IsExportable = false)]
    public int Instance
    {
      get { return m_Instance; }
      set { }
    }

    public string InstanceName
    {
      get { return "AUDOUT" + Instance; }
    }

    public override string FullName
    {
      // For example, Instance 3 gives InstanceName "AUDOUT3" and FullName "audout3.sessionstatus".
      get { return InstanceName.ToLower() + ".sessionstatus"; }
    }

    [PropertyAttribute(MinSize = 0, MaxSize = 255, ComponentAttributeName = "#.description", IsPublic = true, ReadAccess = 4, HttpServiceName = "media", ServiceName = "AudioOutputManagerService", IsCodeDefined = true, IsExportable = false)]
    public string Description
    {
      get { return m_Description; }
      set { }
    }

    [PropertyAttribute(MinSize = 0, MaxSize = 15, ComponentAttributeName = "#.dstaddress", IsPublic = true, ReadAccess = 4, HttpServiceName = "media", ServiceName = "AudioOutputManagerService", IsCodeDefined = true, IsExportable = false)]
    public string DstAddress
    {
      get { return m_Address; }
      set { }
    }

    [PropertyAttribute(MinValue = 1, MaxValue = 65535, ComponentAttributeName = "#.dstport", IsPublic = true, ReadAccess = 4, HttpServiceName = "media", ServiceName = "AudioOutputManagerService", IsCodeDefined = true, IsExportable = false)]
    public ushort DstPort
    {
      get { return m_Port; }
      set { }
    }

    [PropertyAttribute(ComponentAttributeName = "#.dstoutput", IsPublic = true, ReadAccess = 4, HttpServiceName = "media", ServiceName = "AudioOutputManagerService", IsCodeDefined = true, IsExportable = false)]
    public string DstOutput
    {
      get { return m_DstOutput; }
      set { }
    }

    public string DstDecoder
    {
      get { return m_DstDecoder; }
    }

    public override List<P2PActiveClientSupportedCodec> SupportedCodecList
    {
      get
      {
        // Rebuilt on every read by filtering the complete profile list down to the profiles the
        // device supports.
        return
          DecodingProfiles.SDP.CodecFactory.DecodingProfilesSupportedByDevice(DecodingProfileManager.DecodingProfilesTotal);
      }
    }
    #endregion

    #region Methods

    private void CommonInit()
    {
    }
    #endregion
  }
}
