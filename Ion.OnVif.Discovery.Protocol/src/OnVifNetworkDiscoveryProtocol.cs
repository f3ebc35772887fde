/*
 * Discovers ONVIF devices on the network and reads one device's identity, streaming profiles and
 * encoder options into discovery entries. StartDiscovery runs probing on a new thread through the
 * shared DiscoveryHelper, and this class relays its found and stopped notifications through its
 * own static events until probing stops. GetCapabilities and InitializeProtocolAndGetCapabilities
 * first resolve and ping the host. ExecuteCapabilitiesDiscovery then runs
 * RetrieveDeviceCapabilities and turns any exception left in the call context into a
 * DeviceCapabilityError. RetrieveDeviceCapabilities fills profiles through either the Media2
 * (profile T) path or the Media1 (profile S) path, with a fallback from S to T;
 * GetEncoderCapabilities is a separate path that returns null on any failure.
 */
namespace Ion.OnVif.Discovery.Protocol
{
  using Ion.Framework;
  using Ion.Framework.Http.Exceptions;
  using Ion.Framework.Helpers;
  using Ion.Framework.Logging;
  using Ion.Framework.UnitDiscovery;
  using Ion.OnVif.Client;
  using Ion.OnVif.Client.Media2;
  using Ion.Soap.Common;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Net;
  using System.Net.Sockets;
  using System.ServiceModel;
  using System.Threading;

  /// <summary>
  /// All members are static, so the registration flag, the profile G switch and both events are
  /// shared by every caller in the process.
  /// </summary>
  public class OnVifNetworkDiscoveryProtocol
  {
    #region Public embedded Properties...
    private static object s_LockObject = new Object();
    private static bool s_ForceProfileG = false;
    /// <summary>
    /// True while this class's handlers are attached to DiscoveryHelper's static events; it is set
    /// in DiscoveryThread and cleared when probing reports it has stopped, so each discovery run
    /// subscribes once.
    /// </summary>
    private static bool s_IsRegistered = false;

    /// <summary>
    /// Raised for each device DiscoveryHelper reports, with the information cast to
    /// OnVifUnitDiscoveryEntry; information of another type arrives as null.
    /// </summary>
    public static event DeviceDiscoveredHandler DeviceDiscovered;
    /// <summary>
    /// Raised once DiscoveryHelper reports that probing stopped, after this class has detached its
    /// own handlers.
    /// </summary>
    public static event DeviceDiscoveryStoppedHandler DeviceDiscoveryStopped;

    /// <summary>
    /// When true, every later capability retrieval marks the device as profile G capable, whatever
    /// its scopes list; the value is read once per device, after scope parsing.
    /// </summary>
    public static bool ForceProfileG
    {
      get { return s_ForceProfileG; }
      set { s_ForceProfileG = value; }
    }
    #endregion Public embedded Properties...

    #region Public embedded Methods...
    /// <summary>
    /// Returns at once; probing runs on a new thread, and results arrive only through the
    /// DeviceDiscovered and DeviceDiscoveryStopped events.
    /// </summary>
    public static void StartDiscovery(string filter, int timeout)
    {
      // Start probing in another thread...
      Thread discoveringThread = new Thread(new ParameterizedThreadStart(DiscoveryThread));
      OnVifDiscoveryInfo onVifInfo = new OnVifDiscoveryInfo { Filter = filter, Timeout = timeout };
      // The info object is passed as the thread parameter and unpacked in DiscoveryThread.
      discoveringThread.Start(onVifInfo);
    }

    public static void StopDiscovery()
    {
      // Only asks DiscoveryHelper to stop; handler removal and the DeviceDiscoveryStopped event
      // follow in DiscoveryHelper_DeviceDiscoveryStopped when the helper reports the stop.
      DiscoveryHelper.GetInstance().StopProbing();
    }

    /// <summary>
    /// Returns an entry in every case except one: failures are reported through DiscoveryError,
    /// DiscoveryException or the call context rather than thrown, apart from the port conversion.
    /// The protocol object is built only after the host resolves to IPv4 and answers ping, so an
    /// unreachable host returns an entry that was never assigned a CallContext.
    /// </summary>
    public static UnitDiscoveryEntry GetCapabilities(string host, int port, string username, string password, bool secured)
    {
      IonLogger.GetInstance().Log(TraceModule.NETWORK, TraceLevel.DEBUG, "GetCapabilities for camera: " + host);

      // Convert.ToUInt16 in the initializer throws OverflowException for a port outside 0 to
      // 65535, and that exception reaches the caller because no handler surrounds it.
      OnVifUnitDiscoveryEntry entry = new OnVifUnitDiscoveryEntry
      {
        DiscoveryProtocols = UnitDiscoveryProtocol.ONVIF,
        Host = host,
        Secured = secured,
        ApiPort = Convert.ToUInt16(port)
      };

      // A failed check skips protocol creation, and the entry carries the DiscoveryError set
      // during the check.
      if (ValidateHostReachability(entry))
      {
        // The device info takes entry.Address, read after ValidateHostReachability has filled
        // IpAddress, rather than the host string passed in.
        OnVifDeviceInfo onVifDeviceInfo = new OnVifDeviceInfo
        {
          Host = entry.Address,
          HttpPort = port,
          Username = username,
          Password = password,
          Secured = secured
        };

        OnVifNetworkProtocol networkProtocol = new OnVifNetworkProtocol(onVifDeviceInfo);
        // Assigns the protocol's call context to the entry; ExecuteCapabilitiesDiscovery records
        // exceptions through entry.CallContext and reads them back through np.CallContext.
        entry.CallContext = networkProtocol.CallContext;

        ExecuteCapabilitiesDiscovery(entry, networkProtocol);
      }

      return entry;
    }

    /// <summary>
    /// For callers that already built the protocol: the entry copies host, security flag, port and
    /// call context from it, then runs the same reachability check and capability retrieval as
    /// GetCapabilities.
    /// </summary>
    public static UnitDiscoveryEntry InitializeProtocolAndGetCapabilities(OnVifNetworkProtocol networkProtocol)
    {
      OnVifUnitDiscoveryEntry entry = new OnVifUnitDiscoveryEntry
      {
        DiscoveryProtocols = UnitDiscoveryProtocol.ONVIF,
        Host = networkProtocol.Device.Host,
        Secured = networkProtocol.Device.Secured,
        ApiPort = (ushort)networkProtocol.Device.HttpPort,
        CallContext = networkProtocol.CallContext
      };

      if (ValidateHostReachability(entry))
      {
        ExecuteCapabilitiesDiscovery(entry, networkProtocol);
      }

      return entry;
    }
    #endregion Public embedded Methods...

    #region Discovery Methods...
    /// <summary>
    /// Resolves the host, which may be a name or an address string, keeps the first IPv4 result and
    /// pings entry.Address. It returns false with INVALID_HOST when there is no IPv4 address or
    /// anything throws, and false with UNREACHABLE_HOST when the ping fails.
    /// </summary>
    private static bool ValidateHostReachability(OnVifUnitDiscoveryEntry entry)
    {
      try
      {
        // Check if we are using an IP or an URL and... Get IP
        IPAddress[] ips = Dns.GetHostAddresses(entry.Host);
        if (ips != null)
        {
          foreach (IPAddress ip in ips)
          {
            // IPv6 addresses are skipped, so a host that resolves only to IPv6 ends with
            // INVALID_HOST.
            if (ip.AddressFamily == AddressFamily.InterNetwork)
            {
              entry.IpAddress = ip;
              break;
            }
          }
        }

        // There is not IPv4 Address, return.
        if (entry.IpAddress == null)
        {
          entry.DiscoveryError = DeviceCapabilityError.INVALID_HOST;
          return false;
        }

        // PingHost gets the fixed arguments shown and reports progress through OnPingUpdate.
        IonPinger.OnPingUpdate onPingUpdate = OnPingUpdate;
        if (!IonPinger.PingHost(entry.Address, 3, 1000, onPingUpdate))
        {
          entry.DiscoveryError = DeviceCapabilityError.UNREACHABLE_HOST;
          return false;
        }
      }
      catch (Exception e)
      {
        // The exception is kept for callers; a resolution failure and a ping that throws both end
        // here as INVALID_HOST.
        entry.DiscoveryException = e;
        entry.DiscoveryError = DeviceCapabilityError.INVALID_HOST;
        return false;
      }

      return true;
    }

    /// <summary>
    /// Runs the retrieval, then classifies the failure, if there is one. A thrown exception is
    /// stored in the call context instead of propagating. The finally block then maps whatever
    /// exception the context holds to a DiscoveryError, whether that exception was thrown or
    /// recorded by a single call. When the context holds none, DiscoveryError keeps its previous
    /// value.
    /// </summary>
    private static void ExecuteCapabilitiesDiscovery(OnVifUnitDiscoveryEntry entry, OnVifNetworkProtocol np)
    {
      try
      {
        RetrieveDeviceCapabilities(entry, np);
      }
      catch (Exception e)
      {
        entry.CallContext.Exception = e;
      }
      finally
      {
        // Checks run in order: specific exception types first, then WebException details. Example:
        // a WebException whose response is HTTP 401 maps to UNAUTHORIZED even though its Status is
        // ProtocolError, because the response status is tested before Status.
        if (np.CallContext.Exception != null)
        {
          IonLogger.GetInstance().Log(TraceModule.NETWORK, TraceLevel.DEBUG, "ExecuteCapabilitiesDiscovery Exception: " + np.CallContext.Exception);
          if (np.CallContext.Exception is TimeoutException)
          {
            entry.DiscoveryError = DeviceCapabilityError.TIMEOUT;
          }
          else if (np.CallContext.Exception is EndpointNotFoundException)
          {
            entry.DiscoveryError = DeviceCapabilityError.UNREACHABLE_HOST;
          }
          else if (np.CallContext.Exception is UnauthorizedException)
          {
            entry.DiscoveryError = DeviceCapabilityError.UNAUTHORIZED;
          }
          else if (np.CallContext.Exception is SoapException)
          {
            entry.DiscoveryError = DeviceCapabilityError.PROTOCOL_ERROR;
          }
          else
          {
            WebException webEx = np.CallContext.Exception as WebException;

            if (webEx != null)
            {
              // Response is null for failures that produced no HTTP response, such as a connect
              // failure; those fall through to the Status checks.
              HttpWebResponse response = webEx.Response as HttpWebResponse;
              if (response != null && response.StatusCode == HttpStatusCode.Unauthorized)
              {
                entry.DiscoveryError = DeviceCapabilityError.UNAUTHORIZED;
              }
              else if (webEx.Status == WebExceptionStatus.ProtocolError || webEx.Status == WebExceptionStatus.ServerProtocolViolation || webEx.Status == WebExceptionStatus.UnknownError)
              {
                entry.DiscoveryError = DeviceCapabilityError.PROTOCOL_ERROR;
              }
              else if (webEx.Status == WebExceptionStatus.Timeout)
              {
                entry.DiscoveryError = DeviceCapabilityError.TIMEOUT;
              }
              else if (webEx.Status == WebExceptionStatus.ConnectionClosed)
              {
                entry.DiscoveryError = DeviceCapabilityError.UNREACHABLE_HOST;
              }
              else if (webEx.Status == WebExceptionStatus.ConnectFailure)
              {
                entry.DiscoveryError = DeviceCapabilityError.UNREACHABLE_HOST;
              }
              else
              {
                // Any other WebException status, for example NameResolutionFailure, maps to
                // UNKNOWN.
                entry.DiscoveryError = DeviceCapabilityError.UNKNOWN;
              }
            }
            else if (np.CallContext.Exception != null)
            {
              // Exceptions of any other type also map to UNKNOWN.
              entry.DiscoveryError = DeviceCapabilityError.UNKNOWN;
            }
          }
        }
      }
    }

    /// <summary>
    /// Returns false only for an update that does not start with "Pinging" while alive is true;
    /// every other update returns true.
    /// </summary>
    private static bool OnPingUpdate(string update, bool alive, bool fatal)
    {
      if (!update.StartsWith("Pinging") & alive)
      {
        return false;
      }

      return true;
    }

    /// <summary>
    /// Reads the device in a fixed order: date and time, device information, capabilities, MAC
    /// address, scopes, then profiles. Empty device information or capabilities ends the method by
    /// throwing the context's exception, which ExecuteCapabilitiesDiscovery catches and classifies.
    /// When Initialize returns false nothing is read and the entry is left untouched.
    /// </summary>
    private static void RetrieveDeviceCapabilities(OnVifUnitDiscoveryEntry entry, OnVifNetworkProtocol np)
    {
      // Tracks whether the profile S attempt completed; it is consulted only in the non-T branch.
      bool isCapabilitiesOk = true;

      if (np.Initialize())
      {
        DateTime localDateTime = DateTime.UtcNow;
        // GetDeviceDateTime assigns localDateTime through the out argument, so the UtcNow initial
        // value is replaced whenever the call returns.
        entry.DeviceDateTime = np.GetDeviceDateTime(out localDateTime);
        entry.LocalDateTime = localDateTime;

        IonLogger.GetInstance().Log(TraceModule.NETWORK, TraceLevel.DEBUG, "DateTime for camera: " + entry.Address + " done, device datetime: " + entry.DeviceDateTime.ToString("HH:mm:ssTdd-MM-yyyy", null) + ", local datetime: " + entry.LocalDateTime.ToString("HH:mm:ssTdd-MM-yyyy", null));

        // Getting Device Information...
        List<HttpProperty> info = np.GetDeviceInformation();
        // A null or empty list counts as failure. If the call left no exception in the context, a
        // SoapException is created so ExecuteCapabilitiesDiscovery maps it to PROTOCOL_ERROR; an
        // existing exception, such as a TimeoutException, is rethrown and keeps its own mapping.
        if ((info == null) || (info.Count == 0))
        {
          if (entry.CallContext?.Exception == null)
          {
            entry.CallContext.Exception = new SoapException("GetDeviceInformation", SoapErrorCode.OK, SoapErrorSubCode.Unknown, SoapErrorSubSubCode.Unknown, string.Empty, string.Empty);
          }
          throw (entry.CallContext.Exception);
        }
        // else continue to Header Capabilities...

        info.ForEach(x =>
        {
          // Names are matched exactly and case-sensitively, and unknown names are ignored.
          // Company, Model and Name get an empty string for a null value, while firmware, serial
          // number and UniqueId keep null.
          switch (x.Name)
          {
            case "Manufacturer":
              entry.Company = (x.Value == null) ? string.Empty : x.Value;
              break;
            case "Model":
              entry.Model = (x.Value == null) ? string.Empty : x.Value;
              break;
            case "FirmwareVersion":
              entry.FirmwareVersion = x.Value;
              break;
            case "SerialNumber":
              entry.SerialNumber = x.Value;
              break;
            case "Hardwareid":
              entry.UniqueId = x.Value;
              break;
            case "Name":
              entry.Name = (x.Value == null) ? string.Empty : x.Value;
              break;
            default:
              break;
          }
        });
        IonLogger.GetInstance().Log(TraceModule.NETWORK, TraceLevel.DEBUG, "GetDeviceInformation for camera: " + entry.Address + " - model: " + entry.Model + ", firmware: " + entry.FirmwareVersion + "  Done");

        // Getting Device Capabilities...
        List<HttpProperty> caps = np.GetDeviceCapabilities();
        // Same failure rule as the device information step, with the SoapException named after the
        // GetCapabilities request type.
        if ((caps == null) || (caps.Count == 0))
        {
          if (entry.CallContext?.Exception == null)
          {
            entry.CallContext.Exception = new SoapException(typeof(Ion.OnVif.Client.Device.GetCapabilities).Name, SoapErrorCode.OK, SoapErrorSubCode.Unknown, SoapErrorSubSubCode.Unknown, string.Empty, string.Empty);
          }
          throw (entry.CallContext.Exception);
        }

        caps.ForEach(x =>
        {
          switch (x.Name)
          {
            case "WebUri":
              Uri url = new Uri(x.Value);
              string baseUrl = string.Format("http://{0}:{1}", url.Host, url.Port);
              entry.Url = baseUrl;
              break;
            case "ProtocolVersion":
              entry.ProtocolVersion = x.Value;
              break;
            default:
              break;
          }
        });
        IonLogger.GetInstance().Log(TraceModule.NETWORK, TraceLevel.DEBUG, "GetDeviceCapabilities for camera: " + entry.Address + " - model: " + entry.Model + ", firmware: " + entry.FirmwareVersion + "  Done");

        entry.MacAddress = np.GetMacAddress();

        // Start the process to retrieve the capabilities.
        np.GetScopes().ForEach(x =>
        {
          // Matching is case-insensitive through ToLower and uses substring search, and a single
          // scope item sets at most one flag, with T checked before G. Example: a scope ending in
          // Profile/T sets only IsOnvifProfileTSupported.
          var scopeItem = x.ScopeItem.ToLower();
          if (scopeItem.Contains("profile/t"))
          {
            entry.IsOnvifProfileTSupported = true;
          }
          else if (scopeItem.Contains("profile/g"))
          {
            entry.IsOnvifProfileGSupported = true;
          }
        });

        if (ForceProfileG)
        {
          entry.IsOnvifProfileGSupported = true;
        }

        // Media2 support alone is enough to take the profile T path, even without a profile T
        // scope.
        if (!entry.IsOnvifProfileTSupported && np.IsMedia2Supported)
        {
          entry.IsOnvifProfileTSupported = true;
        }

        // Fake set as thruck if there's Media2 Supported...
        if (np.IsMedia2Supported && !entry.IsOnvifProfileTSupported)
        {
          entry.IsOnvifProfileTSupported = true;
        }

        // Force Profile S Behaviour for Minidome
        var boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.MINIDOME);
        if (BoardInfoBoardType.MICRODOME == boardType)
        {
          entry.IsOnvifProfileTSupported = false;
        }

        IonLogger.GetInstance().Log(TraceModule.NETWORK, TraceLevel.DEBUG, string.Format("GetScopes for camera: {0} Done Profile T: {1}, G: {2}", entry.Address, entry.IsOnvifProfileTSupported, entry.IsOnvifProfileGSupported));

        // The profile T path uses Media2 calls; otherwise profile S is tried first and its
        // exceptions are swallowed. When the S attempt throws, the T path runs as a fallback
        // except on MICRODOME boards. Profiles added by a partial S attempt are discarded, because
        // GetProfileTCapabilities clears the list first.
        if (entry.IsOnvifProfileTSupported)
        {
          GetProfileTCapabilities(entry, np);
        }
        else
        {
          isCapabilitiesOk = false;
          try
          {
            GetProfileSCapabilities(entry, np);
            isCapabilitiesOk = true;
          }
          catch {}

          if (!isCapabilitiesOk && boardType != BoardInfoBoardType.MICRODOME)
          {
            GetProfileTCapabilities(entry, np);                
          }
        }
      }
    }

    /// <summary>
    /// Fills entry.Profiles from Media2 profiles. Each usable profile gets unicast, RTSP-over-HTTP
    /// and snapshot URIs, multicast and RTSP-over-TCP URIs when the service capabilities allow
    /// them, PTZ data when configured, a 1-based source index and the encoder settings.
    /// </summary>
    private static void GetProfileTCapabilities(OnVifUnitDiscoveryEntry entry, OnVifNetworkProtocol np)
    {
      // Holds distinct video source configuration tokens in first-seen order, and a token's
      // position plus one becomes SourceIndex. Example: profiles with source tokens A, B, A get
      // indices 1, 2, 1.
      List<string> sourceTokens = new List<string>();

      var media2Capabilities = np.GetMedia2ServiceCapabilities();
      if (media2Capabilities != null)
      {
        // Multicast support is taken only when the device marks the field as specified. RTSP over
        // TCP is only ever set to true here, so a false value leaves whatever the entry already
        // held.
        if (media2Capabilities.StreamingCapabilities.RTPMulticastSpecified == true)
        {
          entry.SupportMulticast = media2Capabilities.StreamingCapabilities.RTPMulticast;
        }

        if (media2Capabilities.StreamingCapabilities.RTP_RTSP_TCP == true)
        {
          entry.SupportRTSPOverTCP = media2Capabilities.StreamingCapabilities.RTP_RTSP_TCP;
        }
      }

      // Cleared first so that the fallback from the S path starts from an empty list.
      entry.Profiles.Clear();
      np.GetProfiles2().ForEach(x =>
      {
        // Profiles without configurations, a video source or a video encoder are skipped; return
        // inside the lambda moves on to the next profile.
        if (x.Configurations == null ||
            x.Configurations.VideoSource == null || x.Configurations.VideoEncoder == null)
        {
          return;
        }

        // Parse profile...
        MediaUri rtsp = np.GetStreamingUri2(x.token, "RtspUnicast");
        MediaUri rtspHttp = np.GetStreamingUri2(x.token, "RtspOverHttp");
        MediaUri jpeg = np.GetSnapshotUri2(x.token);
        MediaUri multicast = null;
        if (entry.SupportMulticast)
        {
          multicast = np.GetStreamingUri2(x.token, "RtspMulticast");
        }
        MediaUri rtspTcp = null;
        if (entry.SupportRTSPOverTCP)
        {
          rtspTcp = np.GetStreamingUri2(x.token, "RTSP");
        }

        DiscoveryProfile discoveryProfile = new DiscoveryProfile();

        // Streaming information...
        if (x.Configurations.PTZ != null)
        {
          // Parse PTZ capabilities...
          PTZNode ptzNode = np.GetPtzNode(x.Configurations.PTZ.NodeToken);
          if (ptzNode != null)
          {
            discoveryProfile.PtzMaximumPresets = ptzNode.MaximumNumberOfPresets;
            discoveryProfile.PtzHomeSupported = ptzNode.HomeSupported;
            discoveryProfile.PtzNodeToken = ptzNode.token;
            discoveryProfile.PtzAuxiliaryCommands = ptzNode.AuxiliaryCommands;
          }

          discoveryProfile.PtzToken = x.Configurations.PTZ.token;
          // Each PTZ mode flag is true when the matching default space string is non-empty.
          discoveryProfile.PtzContinuousPanTilt = !string.IsNullOrEmpty(x.Configurations.PTZ.DefaultContinuousPanTiltVelocitySpace);
          discoveryProfile.PtzContinuousZoom = !string.IsNullOrEmpty(x.Configurations.PTZ.DefaultContinuousZoomVelocitySpace);
          discoveryProfile.PtzRelativePanTilt = !string.IsNullOrEmpty(x.Configurations.PTZ.DefaultRelativePanTiltTranslationSpace);
          discoveryProfile.PtzRelativeZoom = !string.IsNullOrEmpty(x.Configurations.PTZ.DefaultRelativeZoomTranslationSpace);
          discoveryProfile.PtzAbsolutePanTilt = !string.IsNullOrEmpty(x.Configurations.PTZ.DefaultAbsolutePantTiltPositionSpace);
          discoveryProfile.PtzAbsoluteZoom = !string.IsNullOrEmpty(x.Configurations.PTZ.DefaultAbsoluteZoomPositionSpace);
        }

        // Capabilities...
        if (x.Configurations.VideoSource != null)
        {
          if (!sourceTokens.Contains(x.Configurations.VideoSource.token))
          {
            sourceTokens.Add(x.Configurations.VideoSource.token);
          }
          discoveryProfile.SourceIndex = sourceTokens.IndexOf(x.Configurations.VideoSource.token) + 1;

          discoveryProfile.SourceConfigurationToken = x.Configurations.VideoSource.token;
          discoveryProfile.SourceConfigurationName = x.Configurations.VideoSource.Name;
          discoveryProfile.SourceToken = x.Configurations.VideoSource.SourceToken;
        }

        if (x.Configurations.VideoEncoder != null)
        {
          discoveryProfile.EncoderConfigurationToken = x.Configurations.VideoEncoder.token;
          discoveryProfile.EncoderConfigurationName = x.Configurations.VideoEncoder.Name;

          // Encoding strings are matched exactly; any value other than H264, MPEG4, JPEG or H265
          // is logged and the profile is dropped.
          if (x.Configurations.VideoEncoder.Encoding == "H264")
          {
            discoveryProfile.VideoEncoding = VideoSourceEncoding.H264;
          }
          else if (x.Configurations.VideoEncoder.Encoding == "MPEG4")
          {
            discoveryProfile.VideoEncoding = VideoSourceEncoding.MPEG4;
          }
          else if (x.Configurations.VideoEncoder.Encoding == "JPEG")
          {
            discoveryProfile.VideoEncoding = VideoSourceEncoding.JPEG;
          }
          else if (x.Configurations.VideoEncoder.Encoding == "H265")
          {
            discoveryProfile.VideoEncoding = VideoSourceEncoding.H265;
          }
          else
          {
            IonLogger.GetInstance().Log(TraceModule.NETWORK, TraceLevel.DEBUG, "GetCapabilities failed: Profile is not compatible: " + x.token + " - Ignore it");
            return;
          }

          discoveryProfile.Bitrate = x.Configurations.VideoEncoder.RateControl.BitrateLimit;
          discoveryProfile.Framerate = Convert.ToInt32(x.Configurations.VideoEncoder.RateControl.FrameRateLimit);
          discoveryProfile.Token = x.token;
          discoveryProfile.Name = x.Name;
          discoveryProfile.StreamingUri = (rtsp != null) ? rtsp.Uri : string.Empty;
          discoveryProfile.RtspHttpStreamingUri = (rtspHttp != null)? rtspHttp.Uri : string.Empty;
          discoveryProfile.RtspMulticastStreamingUri = (multicast != null) ? multicast.Uri : string.Empty;
          discoveryProfile.RtspTcpStreamingUri = (rtspTcp != null) ? rtspTcp.Uri : string.Empty;
          discoveryProfile.JpegUri = (jpeg != null) ? jpeg.Uri : string.Empty;
          // Written as width x height, for example 1920x1080.
          discoveryProfile.Resolution = string.Format("{0}x{1}", x.Configurations.VideoEncoder.Resolution.Width, x.Configurations.VideoEncoder.Resolution.Height);

          // A profile is added only if its URI and PTZ calls left no exception in the call
          // context. Otherwise the profile is dropped and the exception cleared, so the error does
          // not carry over to the next profile.
          if (entry.CallContext.Exception != null)
          {
            entry.CallContext.Exception = null;
          }
          else
          {
            entry.DiscoveryState = UnitDiscoveryState.NEW;

            entry.Profiles.Add(discoveryProfile);
            // Only the Media2 path marks the device protocol as Generic.
            entry.DeviceProtocols = DeviceProtocol.Generic;
          }
        }
      });
    }

    /// <summary>
    /// Fills entry.Profiles from Media1 profiles in the same shape as the profile T path, but
    /// accepts only H264, MPEG4 and JPEG and uses the helpers that clear invalid-token faults.
    /// Unlike the T path it does not check the call context for each profile, so a profile is added
    /// even when one of its URI calls returned nothing.
    /// </summary>
    private static void GetProfileSCapabilities(OnVifUnitDiscoveryEntry entry, OnVifNetworkProtocol np)
    {
      List<string> sourceTokens = new List<string>();

      Capabilities1 capabilities = np.GetMediaServiceCapabilities();
      if (capabilities != null)
      {
        if (capabilities.StreamingCapabilities.RTPMulticastSpecified == true)
        {
          entry.SupportMulticast = capabilities.StreamingCapabilities.RTPMulticast;
        }

        if (capabilities.StreamingCapabilities.RTP_RTSP_TCP == true)
        {
          entry.SupportRTSPOverTCP = capabilities.StreamingCapabilities.RTP_RTSP_TCP;
        }
      }

      entry.Profiles.Clear();

      // Media2 encoder configurations, used only to cross-check encodings by token.
      VideoEncoder2Configuration[] videoEncoder2ConfigurationsOrEmpty = np.GetVideoEncoder2ConfigurationsOrEmpty();

      // Profile Specific...
      foreach (Profile profile in np.GetProfiles())
      {
        if (profile.VideoSourceConfiguration != null && profile.VideoEncoderConfiguration != null)
        {
          // A profile whose Media1 encoding name differs from the Media2 encoding of the
          // configuration with the same token is skipped. Example: Media1 H264 against Media2
          // "H265" is skipped, and because the comparison is ordinal, "h264" would also count as a
          // mismatch. When no Media2 configuration has that token, the check is not applied.
          VideoEncoder2Configuration videoEncoder2Config = videoEncoder2ConfigurationsOrEmpty.FirstOrDefault(encoderConfig => encoderConfig.token == profile.VideoEncoderConfiguration.token);

          if (videoEncoder2Config != null &&
              !string.Equals(profile.VideoEncoderConfiguration.Encoding.ToString(), videoEncoder2Config.Encoding))
          {
            IonLogger.GetInstance().Log(TraceModule.NETWORK, TraceLevel.DEBUG, string.Format("Profile {0} Ignored - Encoding mismatch ({1} vs Media2:{2})", profile.token, profile.VideoEncoderConfiguration.Encoding, videoEncoder2Config.Encoding));
            continue;
          }

          // Parse profile...
          MediaUri rtsp = GetStreamingUri(np, profile.token, StreamType.RTP_Unicast, TransportProtocol.UDP);
          MediaUri rtspHttp = GetStreamingUri(np, profile.token, StreamType.RTP_Unicast, TransportProtocol.HTTP);
          MediaUri jpeg = GetSnapshotUri(np, profile.token);
          MediaUri multicast = null;
          if (entry.SupportMulticast)
          {
            multicast = GetStreamingUri(np, profile.token, StreamType.RTP_Multicast, TransportProtocol.UDP);
          }
          MediaUri rtspTcp = null;
          if (entry.SupportRTSPOverTCP)
          {
            rtspTcp = GetStreamingUri(np, profile.token, StreamType.RTP_Unicast, TransportProtocol.TCP);
          }

          DiscoveryProfile discoveryProfile = new DiscoveryProfile();

          // Streaming information...
          if (profile.PTZConfiguration != null)
          {
            // Parse PTZ capabilities...
            PTZNode ptzNode = np.GetPtzNode(profile.PTZConfiguration.NodeToken);
            if (ptzNode != null)
            {
              discoveryProfile.PtzMaximumPresets = ptzNode.MaximumNumberOfPresets;
              discoveryProfile.PtzHomeSupported = ptzNode.HomeSupported;
              discoveryProfile.PtzNodeToken = ptzNode.token;
              discoveryProfile.PtzAuxiliaryCommands = ptzNode.AuxiliaryCommands;
            }

            discoveryProfile.PtzToken = profile.PTZConfiguration.token;
            discoveryProfile.PtzContinuousPanTilt = !string.IsNullOrEmpty(profile.PTZConfiguration.DefaultContinuousPanTiltVelocitySpace);
            discoveryProfile.PtzContinuousZoom = !string.IsNullOrEmpty(profile.PTZConfiguration.DefaultContinuousZoomVelocitySpace);
            discoveryProfile.PtzRelativePanTilt = !string.IsNullOrEmpty(profile.PTZConfiguration.DefaultRelativePanTiltTranslationSpace);
            discoveryProfile.PtzRelativeZoom = !string.IsNullOrEmpty(profile.PTZConfiguration.DefaultRelativeZoomTranslationSpace);
            discoveryProfile.PtzAbsolutePanTilt = !string.IsNullOrEmpty(profile.PTZConfiguration.DefaultAbsolutePantTiltPositionSpace);
            discoveryProfile.PtzAbsoluteZoom = !string.IsNullOrEmpty(profile.PTZConfiguration.DefaultAbsoluteZoomPositionSpace);
          }

          // Capabilities...
          if (profile.VideoSourceConfiguration != null)
          {
            if (!sourceTokens.Contains(profile.VideoSourceConfiguration.token))
            {
              sourceTokens.Add(profile.VideoSourceConfiguration.token);
            }
            discoveryProfile.SourceIndex = sourceTokens.IndexOf(profile.VideoSourceConfiguration.token) + 1;

            discoveryProfile.SourceConfigurationToken = profile.VideoSourceConfiguration.token;
            discoveryProfile.SourceConfigurationName = profile.VideoSourceConfiguration.Name;
            discoveryProfile.SourceToken = profile.VideoSourceConfiguration.SourceToken;
          }

          if (profile.VideoEncoderConfiguration != null)
          {
            discoveryProfile.EncoderConfigurationToken = profile.VideoEncoderConfiguration.token;
            discoveryProfile.EncoderConfigurationName = profile.VideoEncoderConfiguration.Name;

            // H264 Specific...
            if (profile.VideoEncoderConfiguration.Encoding == VideoEncoding.H264)
            {
              discoveryProfile.VideoEncoding = VideoSourceEncoding.H264;
            }
            // MPEG4 Specific...
            else if (profile.VideoEncoderConfiguration.Encoding == VideoEncoding.MPEG4)
            {
              discoveryProfile.VideoEncoding = VideoSourceEncoding.MPEG4;
            }
            // JPEG Specific...
            else if (profile.VideoEncoderConfiguration.Encoding == VideoEncoding.JPEG)
            {
              discoveryProfile.VideoEncoding = VideoSourceEncoding.JPEG;
            }
            else
            {
              IonLogger.GetInstance().Log(TraceModule.NETWORK, TraceLevel.DEBUG, "GetCapabilities failed: Profile is not compatible: " + profile.token + " - Ignore it");
              continue;
            }

            discoveryProfile.Bitrate = profile.VideoEncoderConfiguration.RateControl.BitrateLimit;
            discoveryProfile.Framerate = Convert.ToInt32(profile.VideoEncoderConfiguration.RateControl.FrameRateLimit);
            discoveryProfile.Token = profile.token;
            discoveryProfile.Name = profile.Name;
            discoveryProfile.StreamingUri = (rtsp != null) ? rtsp.Uri : string.Empty;
            discoveryProfile.RtspHttpStreamingUri = (rtspHttp != null) ? rtspHttp.Uri : string.Empty;
            discoveryProfile.RtspMulticastStreamingUri = (multicast != null) ? multicast.Uri : string.Empty;
            discoveryProfile.RtspTcpStreamingUri = (rtspTcp != null) ? rtspTcp.Uri : string.Empty;
            discoveryProfile.JpegUri = (jpeg != null) ? jpeg.Uri : string.Empty;
            discoveryProfile.Resolution = string.Format("{0}x{1}", profile.VideoEncoderConfiguration.Resolution.Width, profile.VideoEncoderConfiguration.Resolution.Height);

            entry.DiscoveryState = UnitDiscoveryState.NEW;
            entry.Profiles.Add(discoveryProfile);
          }
        }
      }
    }

    /// <summary>
    /// Wraps a non-empty URI in a MediaUri. For an empty or null result it clears an invalid-token
    /// fault from the call context and returns null, which the caller stores as an empty string.
    /// </summary>
    static MediaUri GetStreamingUri(OnVifNetworkProtocol np, string token, StreamType streamType, TransportProtocol transportProtocol)
    {
      string uri = np.StreamingUri(token, streamType, transportProtocol);
      if (!string.IsNullOrEmpty(uri))
      {
        return new MediaUri
        {
          Uri = uri
        };
      }

      ClearInvalidStreamSetupException(np);
      return null;
    }

    static MediaUri GetSnapshotUri(OnVifNetworkProtocol np, string token)
    {
      string uri = np.SnapshotUri(token);
      if (!string.IsNullOrEmpty(uri))
      {
        return new MediaUri
        {
          Uri = uri
        };
      }

      ClearInvalidStreamSetupException(np);
      return null;
    }

    /// <summary>
    /// Clears both SoapException and Exception only when the fault's subcode is InvalidArgs and its
    /// sub-subcode is InvalidToken, so a profile lacking that stream type does not fail discovery;
    /// any other fault stays for ExecuteCapabilitiesDiscovery to classify.
    /// </summary>
    static void ClearInvalidStreamSetupException(OnVifNetworkProtocol np)
    {
      SoapException se = np.CallContext.SoapException as SoapException;
      if (se?.Subcode == SoapErrorSubCode.InvalidArgs && se.SubSubcode == SoapErrorSubSubCode.InvalidToken)
      {
        // Erasing the exception for continue the protocol without errors (Spec: Table 15 - Stream URI SOAP faults)
        np.CallContext.SoapException = null;
        np.CallContext.Exception = null;
      }
    }

    #endregion Discovery Methods...

    #region Encoders Discovery Methods...
    /// <summary>
    /// Reads encoder settings and option ranges for each profile whose video source configuration
    /// has a SourceToken equal to the token passed in. Unlike GetCapabilities it does no
    /// reachability check and sets no Secured flag. Returns null when initialization fails or
    /// anything throws, and an entry with no encoders when the token is null or empty or nothing
    /// matches.
    /// </summary>
    public static UnitDiscoveryEntry GetEncoderCapabilities(string host, int port, string username, string password, string videoSourceConfigToken)
    {
      UnitDiscoveryEntry entry = new UnitDiscoveryEntry();

      OnVifDeviceInfo onVifDeviceInfo = new OnVifDeviceInfo
      {
        Host = host,
        HttpPort = port,
        Username = username,
        Password = password
      };

      OnVifNetworkProtocol networkProtocol = new OnVifNetworkProtocol(onVifDeviceInfo);

      try
      {
        if (networkProtocol != null)
        {
          if (!networkProtocol.Initialize())
          {
            IonLogger.GetInstance().Log(TraceModule.NETWORK, TraceLevel.DEBUG, "GetEncoderCapabilities - Cannot initialize the OnVifNetworkProtocol: " + host);
            return null;
          }

          networkProtocol.GetSystemDateTime();

          if (!string.IsNullOrEmpty(videoSourceConfigToken))
          {
            foreach (Profile profile in networkProtocol.GetProfiles())
            {
              // Profiles without an encoder configuration are skipped; options are fetched for
              // each matching encoder token, and an encoder is added only when options come back.
              if (profile.VideoSourceConfiguration.SourceToken == videoSourceConfigToken &&
                  profile.VideoEncoderConfiguration != null)
              {
                // Now we need to retrieve all the supported features by the encoder...
                VideoEncoderConfigurationOptions options = networkProtocol.GetVideoEncoderConfigurationOptions(profile.VideoEncoderConfiguration.token);

                if (options != null)
                {
                  DiscoveryVideoEncoder videoEncoderCapabilities = new DiscoveryVideoEncoder();
                  videoEncoderCapabilities.Bitrate = profile.VideoEncoderConfiguration.RateControl.BitrateLimit;
                  videoEncoderCapabilities.Framerate = profile.VideoEncoderConfiguration.RateControl.FrameRateLimit;
                  videoEncoderCapabilities.Resolution = string.Format("{0}x{1}", profile.VideoEncoderConfiguration.Resolution.Width, profile.VideoEncoderConfiguration.Resolution.Height);
                  videoEncoderCapabilities.Token = profile.VideoEncoderConfiguration.token;
                  videoEncoderCapabilities.Name = profile.VideoEncoderConfiguration.Name;

                  // H265 shares the H264 option set, so its ranges and resolutions come from
                  // options.H264. The bitrate range is read from the extension and is 0 to 0 when
                  // there is none.
                  if ((profile.VideoEncoderConfiguration.Encoding == VideoEncoding.H264) ||
                      (profile.VideoEncoderConfiguration.Encoding == VideoEncoding.H265))
                  {
                    videoEncoderCapabilities.BitrateRange = new Int32Range { Min = options.Extension != null ? options.Extension.H264.BitrateRange.Min : 0, Max = options.Extension != null ? options.Extension.H264.BitrateRange.Max : 0 };
                    videoEncoderCapabilities.FramerateRange = new Int32Range { Min = options.H264.FrameRateRange.Min, Max = options.H264.FrameRateRange.Max };
                    videoEncoderCapabilities.VideoEncoding = (profile.VideoEncoderConfiguration.Encoding == VideoEncoding.H264) ? VideoSourceEncoding.H264 : VideoSourceEncoding.H265;

                    foreach (VideoResolution resolution in options.H264.ResolutionsAvailable)
                    {
                      // Each resolution is appended with a trailing comma, for example
                      // "1920x1080,1280x720," for two entries.
                      videoEncoderCapabilities.SupportedResolutions += string.Format("{0}x{1},", resolution.Width, resolution.Height);
                    }
                  }
                  else if (profile.VideoEncoderConfiguration.Encoding == VideoEncoding.JPEG)
                  {
                    videoEncoderCapabilities.BitrateRange = new Int32Range { Min = options.Extension != null ? options.Extension.JPEG.BitrateRange.Min : 0, Max = options.Extension != null ? options.Extension.JPEG.BitrateRange.Max : 0 };
                    videoEncoderCapabilities.FramerateRange = new Int32Range { Min = options.JPEG.FrameRateRange.Min, Max = options.JPEG.FrameRateRange.Max };
                    videoEncoderCapabilities.VideoEncoding = VideoSourceEncoding.JPEG;

                    foreach (VideoResolution resolution in options.JPEG.ResolutionsAvailable)
                    {
                      videoEncoderCapabilities.SupportedResolutions += string.Format("{0}x{1},", resolution.Width, resolution.Height);
                    }
                  }

                  // Other encodings are still added, with only the base fields set and no ranges
                  // or resolutions.
                  entry.VideoEncoders.Add(videoEncoderCapabilities);
                }
              }
            }
          }
        }
      }
      catch (TimeoutException)
      {
        // Timeouts, missing endpoints and any other exception all end in a null result.
        return null;
      }
      catch (EndpointNotFoundException)
      {
        return null;
      }
      catch (Exception)
      {
        return null;
      }

      return entry;
    }
    #endregion Encoders Discovery Methods...

    #region Private Embedded Methods...
    /// <summary>
    /// Runs on the thread created by StartDiscovery. Handlers are attached before probing starts,
    /// so no report is missed, and only when not already attached, so repeated starts do not attach
    /// them twice.
    /// </summary>
    private static void DiscoveryThread(object param)
    {
      OnVifDiscoveryInfo discoveryInfo = (OnVifDiscoveryInfo)param;

      if (!s_IsRegistered)
      {
        DiscoveryHelper.DeviceDiscovered += new DeviceDiscoveredHandler(DiscoveryHelper_DeviceDiscovered);
        DiscoveryHelper.DeviceDiscoveryStopped += new DeviceDiscoveryStoppedHandler(DiscoveryHelper_DeviceDiscoveryStopped);
        s_IsRegistered = true;
      }

      // Start probing
      DiscoveryHelper.GetInstance().StartProbing(discoveryInfo.Timeout);
    }

    private static void DiscoveryHelper_DeviceDiscoveryStopped(UnitDiscoveryProtocol protocol)
    {
      // Removing with new delegate instances works because delegates compare equal when they wrap
      // the same static method. Detaching and clearing the flag lets the next StartDiscovery
      // attach again.
      DiscoveryHelper.DeviceDiscovered -= new DeviceDiscoveredHandler(DiscoveryHelper_DeviceDiscovered);
      DiscoveryHelper.DeviceDiscoveryStopped -= new DeviceDiscoveryStoppedHandler(DiscoveryHelper_DeviceDiscoveryStopped);
      s_IsRegistered = false;

      // Checked first because raising an event with no subscribers would throw
      // NullReferenceException.
      if (DeviceDiscoveryStopped != null)
      {
        DeviceDiscoveryStopped(protocol);
      }
    }

    private static void DiscoveryHelper_DeviceDiscovered(IDeviceInformation deviceInformation)
    {
      if (DeviceDiscovered != null)
      {
        // The as cast yields null for information of any other type, and that null is still
        // raised.
        DeviceDiscovered((deviceInformation as OnVifUnitDiscoveryEntry));
      }
    }
    #endregion Private Embedded Methods...
  }
}
